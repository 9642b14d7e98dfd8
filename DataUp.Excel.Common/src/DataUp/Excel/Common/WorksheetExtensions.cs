/*
 * Extension methods on one Excel worksheet: bring it to the front, and remove one kind of flagged
 * item (comments, colour coding, merged cells, charts, tables, shapes) from the whole sheet. The
 * workbook-level methods of the same names call these for each sheet they accept.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System.Linq;

namespace DataUp.Excel.Common
{
    public static class WorksheetExtensions
    {
        /// <summary>
        /// Brings the workbook, then the sheet, to the front so a selection on it can be seen.
        /// </summary>
        public static void ActivateSheet(this _Worksheet sheet, _Workbook workbook)
        {
            workbook.Activate();
            sheet.Activate();
        }

        /// <summary>
        /// Deletes every comment; Excel collections are 1-based and renumber on delete, so the
        /// loop runs from the last one down.
        /// </summary>
        public static void XLRemoveComments(this _Worksheet sheet)
        {
            for (int i = sheet.Comments.Count; i >= 1; i--)
            {
                sheet.Comments[i].Delete();
            }
        }

        /// <summary>
        /// Sets the font of the used range to black and its fill to none, as XLRemoveColourCell
        /// does for one cell.
        /// </summary>
        public static void XLRemoveColourCells(this _Worksheet sheet)
        {
            var range = sheet.UsedRange;
            range.Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black);
            range.Interior.Color = (int)XlColorIndex.xlColorIndexNone;
        }

        /// <summary>
        /// Splits every merged area of the used range back into separate cells.
        /// </summary>
        public static void XLRemoveMergedCells(this _Worksheet sheet)
        {
            sheet.UsedRange.UnMerge();
        }

        /// <summary>
        /// Deletes every embedded chart, from the last one down.
        /// </summary>
        public static void XLRemoveCharts(this _Worksheet sheet)
        {
            var chartObjects = (ChartObjects)sheet.ChartObjects(System.Reflection.Missing.Value);
            for (int i = chartObjects.Count; i >= 1; i--)
            {
                ((ChartObject)chartObjects.Item(i)).Delete();
            }
        }

        /// <summary>
        /// Deletes every table; the tables are listed first so the collection is not changed while
        /// it is walked.
        /// </summary>
        public static void XLRemoveTables(this _Worksheet sheet)
        {
            foreach (var listObject in sheet.ListObjects.Cast<ListObject>().ToList())
            {
                listObject.Delete();
            }
        }

        /// <summary>
        /// Deletes the shapes that are neither charts nor comments, such as pictures, from the last
        /// one down.
        /// </summary>
        public static void XLRemoveShapes(this _Worksheet sheet)
        {
            var shapes = sheet.Shapes;
            for (int i = shapes.Count; i >= 1; i--)
            {
                var shape = shapes.Item(i);
                if (shape.Type != MsoShapeType.msoChart && shape.Type != MsoShapeType.msoComment)
                {
                    shape.Delete();
                }
            }
        }
    }
}
