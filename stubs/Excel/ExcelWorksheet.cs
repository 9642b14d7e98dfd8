/*
 * Stand-in for an Excel worksheet (part of the Excel stand-in, see ExcelWorkbook.cs): cells with
 * values and colours, merge areas, and the shapes on the sheet (comments, charts, pictures) and its
 * tables. The Add* methods set a sheet up for tests and the example, as a user would in Excel.
 */
namespace Stubs.Excel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Excel;

    public class ExcelWorksheet : Worksheet
    {
        /// <summary>
        /// Excel's colour of black text and of a cell with no fill.
        /// </summary>
        public const int Black = 0, White = 16777215;

        readonly Dictionary<Tuple<int, int>, Cell> cells = new Dictionary<Tuple<int, int>, Cell>();
        internal readonly List<ExcelShape> ShapeList = new List<ExcelShape>();
        internal readonly List<ExcelListObject> Tables = new List<ExcelListObject>();
        internal readonly List<Area> MergeAreas = new List<Area>();

        internal ExcelWorksheet(ExcelWorkbook workbook, string name)
        {
            Workbook = workbook;
            Name = name;
        }

        public ExcelWorkbook Workbook { get; private set; }

        public string Name { get; set; }

        /// <summary>
        /// The address, or shape name, last selected or activated on this sheet.
        /// </summary>
        public string Selection { get; internal set; }

        public int Index
        {
            get { return ((ExcelSheets)Workbook.Worksheets).List.IndexOf(this) + 1; }
        }

        /// <summary>
        /// Removes the sheet without the confirmation prompt that Excel shows while DisplayAlerts
        /// is on.
        /// </summary>
        public void Delete()
        {
            Workbook.Remove(this);
        }

        public void Activate()
        {
            Workbook.ActiveSheet = this;
        }

        public Comments Comments
        {
            get { return new ExcelComments(ShapeList.OfType<ExcelComment>().ToList()); }
        }

        public Shapes Shapes
        {
            get { return new ExcelShapes(ShapeList.ToList()); }
        }

        public object ChartObjects(object Index)
        {
            var charts = new ExcelChartObjects(ShapeList.OfType<ExcelChartObject>().ToList());
            return Index is System.Reflection.Missing ? charts : charts.Item(Index);
        }

        public ListObjects ListObjects
        {
            get { return new ExcelListObjects(Tables.ToList()); }
        }

        /// <summary>
        /// The smallest block holding every cell with a value or a format, and every merge area;
        /// A1 on a sheet with none.
        /// </summary>
        public Range UsedRange
        {
            get
            {
                var keys = cells.Where(c => !c.Value.IsBlank).Select(c => c.Key)
                    .Concat(MergeAreas.SelectMany(a => a.Keys())).ToList();
                if (keys.Count == 0)
                {
                    return Range("A1");
                }
                return new ExcelRange(this, new[] { new Area(keys.Min(k => k.Item1), keys.Min(k => k.Item2), keys.Max(k => k.Item1), keys.Max(k => k.Item2)) });
            }
        }

        public Range get_Range(object Cell1, object Cell2)
        {
            // Only a single address string is handled; a second cell argument throws here, unlike
            // Excel, which returns the block spanning both cells.
            if (!(Cell2 is System.Reflection.Missing) && Cell2 != null)
            {
                throw new NotSupportedException("Range with two cells");
            }
            return Range((string)Cell1);
        }

        /// <summary>
        /// The range at an A1 address such as A1, $A$1, A1:B5 or A1,C5.
        /// </summary>
        public ExcelRange Range(string address)
        {
            return new ExcelRange(this, address.Split(',').Select(Area.Parse));
        }

        #region Set-up helpers
        /// <summary>
        /// Writes values row by row from the given cell, e.g. Put("A1", "Name", "Age").
        /// </summary>
        public ExcelWorksheet Put(string address, params object[] values)
        {
            var start = Area.Parse(address);
            for (int i = 0; i < values.Length; i++)
            {
                Cell(start.Top, start.Left + i).Value = values[i];
            }
            return this;
        }

        public ExcelComment AddComment(string address, string text)
        {
            var comment = new ExcelComment(this, Range(address), text);
            ShapeList.Add(comment);
            return comment;
        }

        public ExcelChartObject AddChart(string name)
        {
            var chart = new ExcelChartObject(this, name);
            ShapeList.Add(chart);
            return chart;
        }

        public ExcelShape AddShape(string name, MsoShapeType type)
        {
            var shape = new ExcelShape(this, name, type);
            ShapeList.Add(shape);
            return shape;
        }

        public ExcelListObject AddTable(string name, string address)
        {
            var table = new ExcelListObject(this, name, Range(address));
            Tables.Add(table);
            return table;
        }
        #endregion

        internal Cell Cell(int row, int column)
        {
            Cell cell;
            var key = Tuple.Create(row, column);
            if (!cells.TryGetValue(key, out cell))
            {
                cell = new Cell();
                cells.Add(key, cell);
            }
            return cell;
        }

        internal object GetValue(int row, int column)
        {
            Cell cell;
            return cells.TryGetValue(Tuple.Create(row, column), out cell) ? cell.Value : null;
        }

        internal void SelectAs(string selection)
        {
            if (Workbook.ActiveSheet != this)
            {
                throw new COMException("Select method failed: the sheet is not active.");
            }
            Selection = selection;
        }
    }

    internal class Cell
    {
        public object Value;
        public object FontColor = ExcelWorksheet.Black;
        public object InteriorColor = ExcelWorksheet.White;

        public bool IsBlank
        {
            get { return Value == null && Equals(FontColor, ExcelWorksheet.Black) && Equals(InteriorColor, ExcelWorksheet.White); }
        }
    }

    /// <summary>
    /// A block of cells from (Top, Left) to (Bottom, Right), 1-based.
    /// </summary>
    internal class Area
    {
        public readonly int Top, Left, Bottom, Right;

        public Area(int top, int left, int bottom, int right)
        {
            Top = Math.Min(top, bottom);
            Left = Math.Min(left, right);
            Bottom = Math.Max(top, bottom);
            Right = Math.Max(left, right);
        }

        public static Area Parse(string text)
        {
            var parts = text.Trim().Replace("$", string.Empty).Split(':');
            var first = ParseCell(parts[0]);
            var last = parts.Length > 1 ? ParseCell(parts[1]) : first;
            return new Area(first.Item1, first.Item2, last.Item1, last.Item2);
        }

        static Tuple<int, int> ParseCell(string text)
        {
            // Only plain cell references with up to three letters parse, so whole columns or rows
            // such as A:A or 1:1 and defined names throw here, and columns past XFD are accepted,
            // whereas Excel takes the former and rejects the latter.
            var match = System.Text.RegularExpressions.Regex.Match(text, "^([A-Za-z]{1,3})([0-9]+)$");
            if (!match.Success)
            {
                throw new COMException("Exception from HRESULT: 0x800A03EC");
            }
            var column = match.Groups[1].Value.ToUpperInvariant().Aggregate(0, (n, c) => n * 26 + c - 'A' + 1);
            return Tuple.Create(int.Parse(match.Groups[2].Value), column);
        }

        public IEnumerable<Tuple<int, int>> Keys()
        {
            for (int row = Top; row <= Bottom; row++)
                for (int column = Left; column <= Right; column++)
                    yield return Tuple.Create(row, column);
        }

        public bool Contains(int row, int column)
        {
            return row >= Top && row <= Bottom && column >= Left && column <= Right;
        }

        public bool Intersects(Area other)
        {
            return Top <= other.Bottom && other.Top <= Bottom && Left <= other.Right && other.Left <= Right;
        }

        public override string ToString()
        {
            var first = "$" + ColumnName(Left) + "$" + Top;
            return Top == Bottom && Left == Right ? first : first + ":$" + ColumnName(Right) + "$" + Bottom;
        }

        static string ColumnName(int column)
        {
            var name = string.Empty;
            for (; column > 0; column = (column - 1) / 26)
            {
                name = (char)('A' + (column - 1) % 26) + name;
            }
            return name;
        }
    }

    public class ExcelShape : Shape
    {
        internal ExcelShape(ExcelWorksheet sheet, string name, MsoShapeType type)
        {
            Sheet = sheet;
            Name = name;
            Type = type;
        }

        public ExcelWorksheet Sheet { get; private set; }

        public string Name { get; private set; }

        public MsoShapeType Type { get; private set; }

        public void Select(object Replace)
        {
            // Replace is ignored and the selection always becomes this shape alone, whereas Excel
            // with Replace false adds the shape to the current selection.
            Sheet.SelectAs(Name);
        }

        public void Delete()
        {
            Sheet.ShapeList.Remove(this);
        }
    }

    public class ExcelComment : ExcelShape, Comment
    {
        internal ExcelComment(ExcelWorksheet sheet, Range cell, string text)
            : base(sheet, "Comment " + (sheet.ShapeList.Count + 1), MsoShapeType.msoComment)
        {
            Parent = cell;
            Text = text;
        }

        public object Parent { get; private set; }

        public string Text { get; private set; }

        public bool Visible { get; set; }
    }

    public class ExcelChartObject : ExcelShape, ChartObject
    {
        internal ExcelChartObject(ExcelWorksheet sheet, string name)
            : base(sheet, name, MsoShapeType.msoChart)
        {
        }

        object ChartObject.Delete()
        {
            Delete();
            return true;
        }

        /// <summary>
        /// Makes the chart the active element of its sheet, which must be in front.
        /// </summary>
        public object Activate()
        {
            Sheet.SelectAs(Name);
            return true;
        }
    }

    public class ExcelListObject : ListObject
    {
        readonly ExcelWorksheet sheet;

        internal ExcelListObject(ExcelWorksheet sheet, string name, Range range)
        {
            this.sheet = sheet;
            Name = name;
            Range = range;
        }

        public string Name { get; set; }

        public Range Range { get; private set; }

        /// <summary>
        /// Removes the table together with the values of its cells.
        /// </summary>
        public void Delete()
        {
            Range.set_Value(System.Reflection.Missing.Value, null);
            sheet.Tables.Remove(this);
        }
    }

    /// <summary>
    /// A snapshot of a sheet's collection, 1-based like Excel's.
    /// </summary>
    public class ExcelCollection<T> : IEnumerable
    {
        protected readonly List<T> Items;

        internal ExcelCollection(List<T> items)
        {
            Items = items;
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    public class ExcelComments : ExcelCollection<ExcelComment>, Comments
    {
        internal ExcelComments(List<ExcelComment> items) : base(items) { }

        public Comment this[int Index]
        {
            // A position outside 1..Count throws ArgumentOutOfRangeException from the list, where
            // Excel throws a COMException.
            get { return Items[Index - 1]; }
        }
    }

    public class ExcelShapes : ExcelCollection<ExcelShape>, Shapes
    {
        internal ExcelShapes(List<ExcelShape> items) : base(items) { }

        public Shape Item(object Index)
        {
            var name = Index as string;
            // An unknown name throws InvalidOperationException from First and a bad position
            // ArgumentOutOfRangeException, where Excel throws a COMException.
            return name != null ? Items.First(s => s.Name == name) : Items[Convert.ToInt32(Index) - 1];
        }
    }

    public class ExcelChartObjects : ExcelCollection<ExcelChartObject>, ChartObjects
    {
        internal ExcelChartObjects(List<ExcelChartObject> items) : base(items) { }

        /// <summary>
        /// Excel refuses a position outside 1..Count.
        /// </summary>
        public object Item(object Index)
        {
            // A name such as "Chart 1" makes Convert.ToInt32 throw FormatException, whereas
            // Excel's Item also finds a chart by name.
            var position = Convert.ToInt32(Index);
            if (position < 1 || position > Items.Count)
            {
                throw new COMException("Unable to get the Item property of the ChartObjects class");
            }
            return Items[position - 1];
        }
    }

    public class ExcelListObjects : ExcelCollection<ExcelListObject>, ListObjects
    {
        internal ExcelListObjects(List<ExcelListObject> items) : base(items) { }
    }
}
