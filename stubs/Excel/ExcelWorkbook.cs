/*
 * Stand-in for Microsoft Excel (the host application), which this machine lacks: an in-memory
 * application, workbook and worksheets that implement the local interop interfaces of
 * DataUp.Excel.Common. It keeps cell values, colours, merge areas, comments, shapes, charts, tables,
 * the active sheet and the selection, so the library's code runs against it as it would against
 * Excel. Members that no project code calls throw NotSupportedException.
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

    /// <summary>
    /// The Excel application: one active workbook, the worksheet functions and Union.
    /// </summary>
    public class ExcelApplication : Application, WorksheetFunction
    {
        public _Workbook ActiveWorkbook { get; set; }

        public WorksheetFunction WorksheetFunction
        {
            get { return this; }
        }

        /// <summary>
        /// Creates a workbook with one sheet, Sheet1, and makes it the active workbook.
        /// </summary>
        public ExcelWorkbook AddWorkbook()
        {
            var workbook = new ExcelWorkbook(this);
            ActiveWorkbook = workbook;
            return workbook;
        }

        public Range Union(Range Arg1, Range Arg2)
        {
            var first = (ExcelRange)Arg1;
            return new ExcelRange(first.Sheet, first.Areas.Concat(((ExcelRange)Arg2).Areas));
        }

        /// <summary>
        /// Counts the cells of a range that hold a value.
        /// </summary>
        public double CountA(object Arg1)
        {
            var range = (ExcelRange)Arg1;
            return range.CellKeys().Count(k => range.Sheet.GetValue(k.Item1, k.Item2) != null);
        }
    }

    public class ExcelWorkbook : _Workbook
    {
        readonly ExcelApplication application;
        readonly ExcelSheets sheets;
        readonly ExcelDocumentProperties properties = new ExcelDocumentProperties();

        public ExcelWorkbook(ExcelApplication application)
        {
            this.application = application;
            sheets = new ExcelSheets(this);
            ActiveSheet = sheets.Create("Sheet1", 0);
        }

        public Application Application
        {
            get { return application; }
        }

        public Sheets Worksheets
        {
            get { return sheets; }
        }

        public object BuiltinDocumentProperties
        {
            get { return properties; }
        }

        /// <summary>
        /// The sheet in front; set by Worksheet.Activate and by adding a sheet.
        /// </summary>
        public ExcelWorksheet ActiveSheet { get; internal set; }

        public void Activate()
        {
            application.ActiveWorkbook = this;
        }

        /// <summary>
        /// The worksheet with this name, created at the end when there is none.
        /// </summary>
        public ExcelWorksheet Sheet(string name)
        {
            return sheets.List.FirstOrDefault(s => s.Name == name) ?? sheets.Create(name, sheets.List.Count);
        }

        /// <summary>
        /// Sets a built-in document property such as Title or Author.
        /// </summary>
        public void SetProperty(string name, object value)
        {
            properties[name].Value = value;
        }

        internal void Remove(ExcelWorksheet sheet)
        {
            if (sheets.List.Count == 1)
            {
                throw new COMException("A workbook must contain at least one visible worksheet.");
            }
            sheets.List.Remove(sheet);
            if (ActiveSheet == sheet)
            {
                ActiveSheet = sheets.List[0];
            }
        }
    }

    public class ExcelSheets : Sheets
    {
        readonly ExcelWorkbook workbook;
        int created;

        internal ExcelSheets(ExcelWorkbook workbook)
        {
            this.workbook = workbook;
            List = new List<ExcelWorksheet>();
        }

        internal List<ExcelWorksheet> List { get; private set; }

        public int Count
        {
            get { return List.Count; }
        }

        internal ExcelWorksheet Create(string name, int position)
        {
            created++;
            var sheet = new ExcelWorksheet(workbook, name ?? "Sheet" + created);
            List.Insert(position, sheet);
            return sheet;
        }

        /// <summary>
        /// Adds a sheet after After, before Before, or else before the active sheet, and makes it
        /// the active sheet as Excel does.
        /// </summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            int position;
            if (After is ExcelWorksheet)
                position = List.IndexOf((ExcelWorksheet)After) + 1;
            else if (Before is ExcelWorksheet)
                position = List.IndexOf((ExcelWorksheet)Before);
            else
                position = List.IndexOf(workbook.ActiveSheet);
            var sheet = Create(null, position);
            workbook.ActiveSheet = sheet;
            return sheet;
        }

        public Worksheet this[object Index]
        {
            get
            {
                var name = Index as string;
                var sheet = name != null ? List.FirstOrDefault(s => s.Name == name) : List.ElementAtOrDefault(Convert.ToInt32(Index) - 1);
                if (sheet == null)
                {
                    throw new COMException("Invalid index.");
                }
                return sheet;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return List.ToList().GetEnumerator();
        }
    }

    /// <summary>
    /// The built-in document properties, read by position (1-based) or by name.
    /// </summary>
    public class ExcelDocumentProperties : DocumentProperties
    {
        readonly List<ExcelDocumentProperty> list = new[] { "Title", "Subject", "Author", "Keywords", "Comments", "Last Author", "Company" }
            .Select(n => new ExcelDocumentProperty { Name = n }).ToList();

        public DocumentProperty this[object Index]
        {
            get
            {
                var name = Index as string;
                return name != null ? list.First(p => p.Name == name) : list[Convert.ToInt32(Index) - 1];
            }
        }

        public int Count
        {
            get { return list.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    public class ExcelDocumentProperty : DocumentProperty
    {
        public string Name { get; set; }

        public object Value { get; set; }
    }
}
