using System;
using System.Linq;
using DataUp.Excel.Common;
using Stubs.Excel;

namespace DataUp.Example
{
    /// <summary>
    /// Builds a small workbook on the Excel stand-in, with a comment, a merged cell and a chart,
    /// and calls the common library on it.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var workbook = new ExcelApplication().AddWorkbook();
            // Sheet1 already exists from AddWorkbook, so this returns it rather than adding a
            // sheet.
            var sheet = workbook.Sheet("Sheet1");
            sheet.Put("A1", "Site", "Depth", "Temperature");
            sheet.Put("A2", "North", 10, 12.5);
            sheet.Put("A3", "South", 20, 11.0);
            sheet.AddComment("B2", "measured by hand");
            sheet.Range("A4:C4").MergeCells = true;
            sheet.AddChart("Chart 1");

            Console.WriteLine("Sheets: " + string.Join(", ", workbook.GetSheetNames().Select(s => s.Key + "=" + s.Value)));
            // With data in A1:C3 and the merge on row 4, the used range prints as $A$1:$C$4.
            Console.WriteLine("Used range: " + sheet.UsedRange[null, null, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, null, null]);
            Console.WriteLine("Select comment at $B$2: " + workbook.XLSelectComment("$B$2", "Sheet1"));
            Console.WriteLine("Select chart 1: " + workbook.XLSelectChart("1", "Sheet1") + ", selection " + sheet.Selection);
            Console.WriteLine("Merged before: " + sheet.Range("A4").MergeCells);
            workbook.XLRemoveMergedCells();
            workbook.XLRemoveComments();
            workbook.XLRemoveCharts();
            Console.WriteLine("Merged after: " + sheet.Range("A4").MergeCells + ", comments " + sheet.Comments.Count + ", charts " + sheet.Shapes.Count);
            // The existing metadata sheet is reused when found; only otherwise is one created.
            var metadata = workbook.XLGetMetadataWorksheet() ?? workbook.XLCreateMetadataWorksheet();
            Console.WriteLine("Metadata sheet: " + metadata.Name + " at position " + metadata.Index + ", valid " + workbook.IsValid(metadata));
            Console.WriteLine("Column 28: " + Helper.GetExcelColumnName(28));
        }
    }
}
