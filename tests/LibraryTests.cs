/*
 * Calls the common library's helpers and workbook extension methods the way the add-in calls them,
 * on workbooks built with Stubs.Excel. Most tests build a fresh workbook through NewWorkbook,
 * change it through the extension methods and then read the cells, shapes, tables and selection
 * back. Two tests change shared state: the add-in's registry key, the working directory, the units
 * file and the static trace source. Each of them undoes its changes in a finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DataUp.Excel.BizLogic;
using DataUp.Excel.Common;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using Stubs.Excel;
using Xunit;

namespace DataUp.Tests
{
    /// <summary>
    /// The common library's methods, called as the add-in calls them, on the Excel stand-in.
    /// </summary>
    public class LibraryTests
    {
        /// <summary>
        /// Registry key under the current user that the library reads for the add-in's manifest;
        /// the test below creates it and deletes it again.
        /// </summary>
        const string AddinKey = "Software\\Microsoft\\Office\\Excel\\Addins\\DataUp.Addin";

        /// <summary>
        /// A workbook whose Data sheet holds a header row and two rows of values.
        /// </summary>
        internal static ExcelWorkbook NewWorkbook(out ExcelWorksheet data)
        {
            var workbook = new ExcelApplication().AddWorkbook();
            data = workbook.Sheet("Sheet1");
            data.Name = "Data";
            data.Put("A1", "Site", "Depth").Put("A2", "North", 10).Put("A3", "South", 20);
            return workbook;
        }

        #region Helper, Logger, EnumExtensions, ObjectExtensions
        [Fact]
        public void ColumnNamesCountInBase26WithoutZero()
        {
            Assert.Equal("A", Helper.GetExcelColumnName(1));
            Assert.Equal("Z", Helper.GetExcelColumnName(26));
            // 28 is one full 26 plus 2, so "A" then "B"; there is no zero digit, and 0 gives an
            // empty name.
            Assert.Equal("AB", Helper.GetExcelColumnName(28));
            Assert.Equal(string.Empty, Helper.GetExcelColumnName(0));
        }

        [Fact]
        public void InstallationLocationAndStandardUnitsComeFromTheRegisteredManifest()
        {
            var folder = Path.GetDirectoryName(typeof(LibraryTests).Assembly.Location);
            Registry.CurrentUser.DeleteSubKeyTree(AddinKey, false);
            Environment.CurrentDirectory = Path.GetTempPath();
            try
            {
                // With the key deleted the library finds no install folder, so the test expects an
                // empty location and no units at all.
                Assert.Equal(string.Empty, Helper.GetAppInstallationLocation());
                Assert.Empty(Helper.GetStandardUnits());

                using (var key = Registry.CurrentUser.CreateSubKey(AddinKey))
                {
                    // The value wraps the folder in a "file:\\" prefix, a file name and a
                    // "|vstolocal" suffix; the next line expects all three stripped, leaving the
                    // bare folder.
                    key.SetValue("Manifest", "file:\\" + folder + "/DataUp.Excel.Addin.vsto|vstolocal");
                }
                Assert.Equal(folder, Helper.GetAppInstallationLocation());
                var units = Helper.GetStandardUnits();
                Assert.Contains("kg", units);
                // The installed units come back sorted and free of duplicates.
                Assert.Equal(units.OrderBy(u => u).Distinct(), units);

                Directory.CreateDirectory(Path.GetDirectoryName(Constants.StandardUnitsPath));
                File.WriteAllLines(Constants.StandardUnitsPath, new[] { " Kg", "kg", "M" });
                // This file takes over from the installed list: " Kg" and "kg" become one "kg" and
                // "M" becomes "m", trimmed, lower-cased and deduplicated.
                Assert.Equal(new[] { "kg", "m" }, Helper.GetStandardUnits());
            }
            finally
            {
                File.Delete(Constants.StandardUnitsPath);
                Environment.CurrentDirectory = folder;
                Registry.CurrentUser.DeleteSubKeyTree(AddinKey, false);
            }
        }

        [Fact]
        public void LoggerWritesMessageAndOneInnerMessageToTheTraceSource()
        {
            var writer = new StringWriter();
            var listener = new TextWriterTraceListener(writer);
            // The Error level lets the logged exception through the switch; the listener is
            // removed in finally because the trace source is static and other tests share it.
            Globals.AddinTraceSource.Switch.Level = SourceLevels.Error;
            Globals.AddinTraceSource.Listeners.Add(listener);
            try
            {
                Logger.LogException(new InvalidOperationException("outer", new Exception("inner", new Exception("deepest"))));
                // A null exception is passed too; the test requires only that it does not throw.
                Logger.LogException(null);
                listener.Flush();
            }
            finally
            {
                Globals.AddinTraceSource.Listeners.Remove(listener);
            }
            var text = writer.ToString();
            // The message and the first inner message are joined by " : ", and the inner
            // exception's own inner one is not written.
            Assert.Contains(" : outer : inner", text);
            Assert.DoesNotContain("deepest", text);
        }

        [Fact]
        public void ToEnumFallsBackToTheDefaultValue()
        {
            Assert.Equal(ErrorCategory.Mandatory, "mandatory".ToEnum(ErrorCategory.Suggestion));
            Assert.Equal(ErrorCategory.Suggestion, "nonsense".ToEnum(ErrorCategory.Suggestion));
            Assert.Equal(ErrorType.Sheet, ((string)null).ToEnum(ErrorType.Sheet));
            // For a type that is not an enum the default comes back, even though "3" is a number.
            Assert.Equal(7, "3".ToEnum(7));
        }

        [Fact]
        public void CheckNotNullThrowsWhenAnyValueIsNull()
        {
            var workbook = new object();
            workbook.CheckNotNull(() => new { workbook, name = "x" });
            // One null property of the anonymous object is enough: CheckNotNull throws a plain
            // Exception with this message.
            var error = Assert.Throws<Exception>(() => workbook.CheckNotNull(() => new { workbook, name = (string)null }));
            Assert.Equal("Item Not Exists", error.Message);
        }

        [Fact]
        public void SerializeObjectWritesXmlWithOrWithoutARootName()
        {
            var detail = new MetadataDetail { Name = "Title", Value = "Lakes" };
            // A root name replaces the element name; without one the type name is used, and a null
            // object gives null.
            Assert.StartsWith("<Field ", detail.SerializeObject("Field"));
            Assert.Contains("<Value>Lakes</Value>", detail.SerializeObject(null));
            Assert.StartsWith("<MetadataDetail ", detail.SerializeObject(null));
            Assert.Null(((MetadataDetail)null).SerializeObject("Field"));
        }
        #endregion

        #region Select
        [Fact]
        public void RangeSelectionsActivateTheSheetAndSelectTheAddress()
        {
            ExcelWorksheet data;
            var workbook = NewWorkbook(out data);
            var other = workbook.Sheet("Other");
            // All seven range selectors share one signature and behaviour, so one loop covers
            // them.
            Func<_Workbook, string, string, bool>[] selects =
            {
                WorkbookExtensions.XLSelectRange, WorkbookExtensions.XLSelectBlank, WorkbookExtensions.XLSelectColourCoded,
                WorkbookExtensions.XLSelectMixedType, WorkbookExtensions.XLSelectNonContiguous, WorkbookExtensions.XLSelectComma,
                WorkbookExtensions.XLSelectSpecialChar
            };
            foreach (var select in selects)
            {
                // Another sheet is made active first, so each call must itself activate Data.
                other.Activate();
                Assert.True(select(workbook, "A1,B2:B3", "Data"));
                Assert.Same(data, workbook.ActiveSheet);
                // Relative addresses come back absolute: "A1,B2:B3" selects "$A$1,$B$2:$B$3".
                Assert.Equal("$A$1,$B$2:$B$3", data.Selection);
                Assert.False(select(workbook, "A1", "Missing"));
            }
        }

        [Fact]
        public void ItemSelectionsShowTheNamedItem()
        {
            ExcelWorksheet data;
            var workbook = NewWorkbook(out data);
            data.AddComment("B2", "by hand");
            data.AddChart("Chart 1");
            data.AddShape("Picture 1", MsoShapeType.msoPicture);
            data.AddTable("Table1", "A1:B3");
            workbook.Sheet("Other").Activate();

            // Comments are found only by absolute address: "B2" misses the comment that "$B$2"
            // finds, and finding it also makes it visible.
            Assert.False(workbook.XLSelectComment("B2", "Data"));
            Assert.True(workbook.XLSelectComment("$B$2", "Data"));
            Assert.True(((ExcelComment)data.Comments[1]).Visible);
            // Charts are picked by their position given as text: "1" is the only chart, and "2"
            // finds none.
            Assert.True(workbook.XLSelectChart("1", "Data"));
            Assert.Equal("Chart 1", data.Selection);
            Assert.False(workbook.XLSelectChart("2", "Data"));
            Assert.True(workbook.XLSelectShape("Picture 1", "Data"));
            Assert.Equal("Picture 1", data.Selection);
            Assert.False(workbook.XLSelectShape("Picture 2", "Data"));
            Assert.True(workbook.XLSelectTables("Table1", "Data"));
            Assert.Equal("$A$1:$B$3", data.Selection);
            Assert.False(workbook.XLSelectTables("Table2", "Data"));
            Assert.True(workbook.XLSelectSheet("Other"));
            Assert.Equal("Other", workbook.ActiveSheet.Name);
            // Sheet names are matched with case here: "other" finds nothing.
            Assert.False(workbook.XLSelectSheet("other"));
        }
        #endregion

        #region Remove
        [Fact]
        public void SingleItemsAreRemoved()
        {
            ExcelWorksheet data;
            var workbook = NewWorkbook(out data);
            data.AddComment("A2", "one");
            data.AddComment("B2", "two");
            data.AddChart("Chart 1");
            data.AddChart("Chart 2");
            data.AddShape("Picture 1", MsoShapeType.msoPicture);
            data.AddTable("Table1", "A2:B3");
            data.Range("A1:B1").MergeCells = true;
            data.Range("A2").Interior.Color = 255;
            data.Range("A2").Font.Color = 255;
            workbook.Sheet("Empty");

            Assert.True(workbook.XLRemoveComment("$B$2", "Data"));
            // Only A2's comment remains; its parent cell's A1-style address is read back.
            Assert.Equal("$A$2", data.Comments[1].Parent is Range ? ((Range)data.Comments[1].Parent)[null, null, XlReferenceStyle.xlA1, null, null] : null);
            // Naming one cell of a merged area unmerges all of A1:B1.
            Assert.True(workbook.XLRemoveRange("A1", "Data"));
            Assert.False((bool)data.Range("A1:B1").MergeCells);
            Assert.True(workbook.XLRemoveColourCell("A2", "Data"));
            // Removing colour resets the font colour to 0 and the interior to xlColorIndexNone.
            Assert.Equal(0, data.Range("A2").Font.Color);
            Assert.Equal((int)XlColorIndex.xlColorIndexNone, data.Range("A2").Interior.Color);
            Assert.False(workbook.XLRemoveChart("x", "Data"));
            Assert.True(workbook.XLRemoveChart("2", "Data"));
            // Comments count as shapes: after removing B2's comment and Chart 2, shape 1 is A2's
            // comment and shape 2 is Chart 1.
            Assert.Equal("Chart 1", data.Shapes.Item(2).Name);
            Assert.True(workbook.XLRemoveShape("Picture 1", "Data"));
            Assert.False(workbook.XLRemoveShape("Picture 1", "Data"));
            Assert.True(workbook.XLRemoveTable("Table1", "Data"));
            Assert.Empty(data.ListObjects.Cast<object>());
            // Removing the table also clears its cells: A2 held "North" inside A2:B3.
            Assert.Null(data.Range("A2").Value2);
            Assert.True(workbook.XLRemoveSheet("Empty"));
            Assert.False(workbook.XLRemoveSheet("Empty"));
        }

        /// <summary>
        /// Gives each sheet a comment, a chart, a picture, a table, a merged area and colours.
        /// </summary>
        static void AddRemovableItems(params ExcelWorksheet[] sheets)
        {
            // Each sheet ends up with three shapes, since the comment counts beside the chart and
            // the picture.
            foreach (var sheet in sheets)
            {
                sheet.AddComment("A1", "note");
                sheet.AddChart("Chart 1");
                sheet.AddShape("Picture 1", MsoShapeType.msoPicture);
                sheet.AddTable("Table1", "C1:C2");
                sheet.Range("A3:B3").MergeCells = true;
                sheet.Range("A1").Interior.Color = 255;
                sheet.Range("A1").Font.Color = 255;
            }
        }

        [Fact]
        public void KindsAreRemovedFromValidSheetsOnly()
        {
            ExcelWorksheet data;
            var workbook = NewWorkbook(out data);
            // The value keeps the metadata sheet from being empty; it is the sheet that the
            // removals over all sheets are expected to skip.
            var metadata = (ExcelWorksheet)workbook.XLCreateMetadataWorksheet();
            metadata.Put("A1", "Title");
            AddRemovableItems(data, metadata);

            workbook.XLRemoveComments();
            workbook.XLRemoveColourCells();
            workbook.XLRemoveMergedCells();
            workbook.XLRemoveCharts();
            workbook.XLRemoveTables();
            workbook.XLRemoveShapes();

            Assert.Equal(0, data.Shapes.Count);
            Assert.Empty(data.ListObjects.Cast<object>());
            Assert.Equal(false, data.Range("A3:B3").MergeCells);
            Assert.Equal((int)XlColorIndex.xlColorIndexNone, data.Range("A1").Interior.Color);
            // The metadata sheet keeps its comment and chart as shapes 1 and 2, its table and its
            // merge.
            Assert.Equal(new[] { MsoShapeType.msoComment, MsoShapeType.msoChart }, new[] { metadata.Shapes.Item(1).Type, metadata.Shapes.Item(2).Type });
            Assert.Single(metadata.ListObjects.Cast<object>());
            Assert.Equal(true, metadata.Range("A3:B3").MergeCells);
        }

        [Fact]
        public void KindsAreRemovedFromOneNamedSheet()
        {
            ExcelWorksheet data;
            var workbook = NewWorkbook(out data);
            var other = workbook.Sheet("Other").Put("A1", "x");
            var metadata = (ExcelWorksheet)workbook.XLCreateMetadataWorksheet();
            metadata.Put("A1", "Title");
            AddRemovableItems(data, other, metadata);

            // "data" is expected to match Data regardless of case here; Other is never named and
            // keeps everything.
            foreach (var name in new[] { "data", "Metadata" })
            {
                workbook.XLRemoveComments(name);
                workbook.XLRemoveColourCells(name);
                workbook.XLRemoveMergedCells(name);
                workbook.XLRemoveCharts(name);
                workbook.XLRemoveTables(name);
                workbook.XLRemoveShapes(name);
            }

            Assert.Equal(0, data.Shapes.Count);
            Assert.Empty(data.ListObjects.Cast<object>());
            Assert.Equal(false, data.Range("A3:B3").MergeCells);
            Assert.Equal(0, data.Range("A1").Font.Color);
            Assert.Equal(3, other.Shapes.Count);
            // The named metadata sheet is expected to lose only one of its three shapes and to
            // keep its font colour.
            Assert.Equal(2, metadata.Shapes.Count);
            Assert.Equal(255, metadata.Range("A1").Font.Color);
        }
        #endregion

        #region Sheets
        [Fact]
        public void MetadataSheetIsCreatedAfterTheLastSheetAndFound()
        {
            ExcelWorksheet data;
            var workbook = NewWorkbook(out data);
            workbook.Sheet("Other");
            // Data is made active so that index 3, behind Data and Other, shows the new sheet goes
            // after the last sheet, not after the active one.
            data.Activate();
            Assert.Null(workbook.XLGetMetadataWorksheet());
            var metadata = workbook.XLCreateMetadataWorksheet();
            Assert.Equal(3, metadata.Index);
            Assert.Same(metadata, workbook.XLGetLastWorksheet());
            metadata.Name = "METADATA";
            // The metadata sheet is still found after its name changes case, while XLGetWorksheet
            // below matches case, and a null workbook gives null.
            Assert.Same(metadata, workbook.XLGetMetadataWorksheet());
            Assert.Same(data, workbook.XLGetWorksheet("Data"));
            Assert.Null(workbook.XLGetWorksheet("data"));
            Assert.Null(((_Workbook)null).XLGetWorksheet("Data"));
        }

        [Fact]
        public void DocumentPropertiesAreReadByName()
        {
            ExcelWorksheet data;
            var workbook = NewWorkbook(out data);
            workbook.SetProperty("Title", "Lakes");
            var properties = workbook.XLGetDocumentProperties();
            Assert.Equal("Lakes", properties["Title"]);
            // A property never set reads as an empty string.
            Assert.Equal(string.Empty, properties["Author"]);
        }

        [Fact]
        public void EmptySheetsAndTheMetadataSheetAreNotValid()
        {
            ExcelWorksheet data;
            var workbook = NewWorkbook(out data);
            var empty = workbook.Sheet("Empty");
            // A coloured cell is formatting only, so the sheet still counts as empty.
            empty.Range("B2").Interior.Color = 255;
            var metadata = workbook.XLCreateMetadataWorksheet();
            ((ExcelWorksheet)metadata).Put("A1", "Title");

            Assert.True(workbook.IsEmpty(empty));
            Assert.True(workbook.IsEmpty(empty.UsedRange));
            Assert.False(workbook.IsEmpty(data.Range("A1:A2")));
            Assert.True(workbook.IsEmpty((Range)null));
            Assert.True(workbook.IsValid(data));
            Assert.False(workbook.IsValid(empty));
            Assert.False(workbook.IsValid(metadata));
            // Keys are 1-based sheet indexes; Empty is listed but the metadata sheet at index 3 is
            // not, so this is more than the valid sheets.
            Assert.Equal(new[] { 1, 2 }, workbook.GetSheetNames().Keys);
            Assert.Equal(new[] { "Data", "Empty" }, workbook.GetSheetNames().Values);
        }

        [Fact]
        public void ValidRangeJoinsConstantsAndFormulas()
        {
            ExcelWorksheet data;
            var workbook = NewWorkbook(out data);
            data.Put("C1", "=A1");
            // Constant cells come first in row order, then the formula cell C1 is appended.
            Assert.Equal("$A$1,$B$1,$A$2,$B$2,$A$3,$B$3,$C$1", workbook.GetValidRange(data)[null, null, XlReferenceStyle.xlA1, null, null]);
            Assert.Equal("$C$1", workbook.GetValidRange(workbook.Sheet("Formulas").Put("C1", "=1"))[null, null, XlReferenceStyle.xlA1, null, null]);
            // A sheet with neither constants nor formulas gives null.
            Assert.Null(workbook.GetValidRange(workbook.Sheet("Empty")));
        }
        #endregion
    }
}
