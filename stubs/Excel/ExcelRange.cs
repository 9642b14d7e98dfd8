/*
 * Stand-in for an Excel range (part of the Excel stand-in, see ExcelWorkbook.cs): one or more
 * blocks of cells on a worksheet, with their values, colours, merge state, selection and
 * SpecialCells. A value that starts with "=" counts as a formula.
 */
namespace Stubs.Excel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Microsoft.Office.Interop.Excel;

    public class ExcelRange : Range, Font, Interior
    {
        internal ExcelRange(ExcelWorksheet sheet, IEnumerable<Area> areas)
        {
            Sheet = sheet;
            Areas = areas.ToList();
        }

        public ExcelWorksheet Sheet { get; private set; }

        internal List<Area> Areas { get; private set; }

        internal IEnumerable<Tuple<int, int>> CellKeys()
        {
            return Areas.SelectMany(a => a.Keys()).Distinct();
        }

        IEnumerable<Cell> AllCells()
        {
            return CellKeys().Select(k => Sheet.Cell(k.Item1, k.Item2)).ToList();
        }

        Cell First
        {
            get { return Sheet.Cell(Row, Column); }
        }

        public object get__Default(object RowIndex, object ColumnIndex)
        {
            throw new NotSupportedException();
        }

        public void set__Default(object RowIndex, object ColumnIndex, object value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The absolute A1 address, areas joined by commas, e.g. $A$1:$B$2,$D$4.
        /// </summary>
        public string this[object RowAbsolute, object ColumnAbsolute, XlReferenceStyle ReferenceStyle, object External, object RelativeTo]
        {
            get { return string.Join(",", Areas); }
        }

        public Range Cells
        {
            get { return this; }
        }

        public int Count
        {
            get { return CellKeys().Count(); }
        }

        public object Delete(object Shift)
        {
            throw new NotSupportedException();
        }

        public Range EntireColumn
        {
            get { throw new NotSupportedException(); }
        }

        public Range Rows
        {
            get { throw new NotSupportedException(); }
        }

        public Font Font
        {
            get { return this; }
        }

        public Interior Interior
        {
            get { return this; }
        }

        /// <summary>
        /// Font.Color: the first cell's colour; setting it colours every cell.
        /// </summary>
        object Font.Color
        {
            get { return First.FontColor; }
            set { foreach (var cell in AllCells()) cell.FontColor = value; }
        }

        object Interior.Color
        {
            get { return First.InteriorColor; }
            set { foreach (var cell in AllCells()) cell.InteriorColor = value; }
        }

        /// <summary>
        /// Removes every merge area that touches the range.
        /// </summary>
        public void UnMerge()
        {
            Sheet.MergeAreas.RemoveAll(m => Areas.Any(a => a.Intersects(m)));
        }

        /// <summary>
        /// True when every cell lies in a merge area, false when none does, else null as in Excel.
        /// Setting true merges each area, keeping the value of its first cell only.
        /// </summary>
        public object MergeCells
        {
            get
            {
                var merged = CellKeys().Select(k => Sheet.MergeAreas.Any(m => m.Contains(k.Item1, k.Item2))).Distinct().ToList();
                return merged.Count == 1 ? (object)merged[0] : null;
            }
            set
            {
                UnMerge();
                if (Convert.ToBoolean(value))
                {
                    foreach (var area in Areas)
                    {
                        foreach (var key in area.Keys().Skip(1))
                        {
                            Sheet.Cell(key.Item1, key.Item2).Value = null;
                        }
                        Sheet.MergeAreas.Add(area);
                    }
                }
            }
        }

        public object Select()
        {
            Sheet.SelectAs(this[null, null, XlReferenceStyle.xlA1, null, null]);
            return true;
        }

        /// <summary>
        /// The cells of the range holding constants, formulas or nothing; Excel throws when no
        /// such cell is found.
        /// </summary>
        public Range SpecialCells(XlCellType Type, object Value)
        {
            var found = CellKeys().Where(k =>
            {
                var value = Sheet.GetValue(k.Item1, k.Item2);
                var isFormula = value is string && ((string)value).StartsWith("=");
                switch (Type)
                {
                    case XlCellType.xlCellTypeConstants: return value != null && !isFormula;
                    case XlCellType.xlCellTypeFormulas: return isFormula;
                    case XlCellType.xlCellTypeBlanks: return value == null;
                }
                throw new NotSupportedException(Type.ToString());
            }).ToList();
            if (found.Count == 0)
            {
                throw new COMException("No cells were found.");
            }
            return new ExcelRange(Sheet, found.Select(k => new Area(k.Item1, k.Item2, k.Item1, k.Item2)));
        }

        /// <summary>
        /// One cell gives its value; several give a 1-based [row, column] array of the first area.
        /// Setting a single value fills every cell with it.
        /// </summary>
        public object get_Value(object RangeValueDataType)
        {
            var area = Areas[0];
            if (Count == 1)
            {
                return First.Value;
            }
            var values = (object[,])Array.CreateInstance(typeof(object), new[] { area.Bottom - area.Top + 1, area.Right - area.Left + 1 }, new[] { 1, 1 });
            foreach (var key in area.Keys())
            {
                values[key.Item1 - area.Top + 1, key.Item2 - area.Left + 1] = Sheet.GetValue(key.Item1, key.Item2);
            }
            return values;
        }

        public void set_Value(object RangeValueDataType, object value)
        {
            foreach (var cell in AllCells())
            {
                cell.Value = value;
            }
        }

        public int Row
        {
            get { return Areas[0].Top; }
        }

        public int Column
        {
            get { return Areas[0].Left; }
        }

        public object Value2
        {
            get { return get_Value(null); }
            set { set_Value(null, value); }
        }

        /// <summary>
        /// The first cell's value as shown.
        /// </summary>
        public object Text
        {
            get { return Convert.ToString(First.Value, System.Globalization.CultureInfo.CurrentCulture); }
        }

        public Worksheet Worksheet
        {
            get { return Sheet; }
        }

        /// <summary>
        /// Walks the cells one by one, each as a range of its own.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return CellKeys().Select(k => (Range)new ExcelRange(Sheet, new[] { new Area(k.Item1, k.Item2, k.Item1, k.Item2) })).ToList().GetEnumerator();
        }
    }
}
