/*
 * Extension methods on an Excel workbook that find a worksheet by name and then select, show or
 * delete one flagged item in it: a cell range, a comment, a chart, a table, a shape or the sheet
 * itself, returning true when something was found and acted on. The whole-workbook and per-sheet
 * cleanup methods loop over the worksheets and use IsValid to skip empty sheets and the sheet
 * named Metadata. Each remaining sheet goes to worksheet-level removal methods of the same names.
 * Another group finds or creates that Metadata sheet after the last sheet, lists sheet names by
 * position and reads the built-in document properties into a dictionary. IsEmpty and GetValidRange
 * rely on Excel's own CountA and SpecialCells to decide which cells hold data.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataUp.Excel.Common
{
    /// <summary>
    /// Methods prefixed XL act on the one workbook passed as this, look sheets up by name on every
    /// call and keep no state beyond the shared missing value.
    /// </summary>
    public static class WorkbookExtensions
    {
        #region Starting with XL word is for single workbook environment
        /// <summary>
        /// Show the comment at the given address in the specific worksheet of the workbook
        /// </summary>
        /// <param name="commentAddress">Cell address of the comment e.g., $A$1</param>
        /// <param name="sheetName"></param>
        public static bool XLSelectComment(this _Workbook workbook, String commentAddress, String sheetName)
        {
            // Stays false when the workbook is null, the sheet isn't found, or no comment sits at
            // the given address.
            var toReturn = false;
            if (workbook != null)
            {
                var sheet = workbook.XLGetWorksheet(sheetName);
                if (sheet != null)
                {
                    // Excel's Comments collection is 1-based, so the loop runs from 1 to Count
                    // inclusive, and the first match ends it.
                    for (int i = 1; i <= sheet.Comments.Count; i++)
                    {
                        var cmt = sheet.Comments[i];
                        // A comment's Parent is the cell it is attached to; the as-cast yields
                        // null instead of throwing when the parent isn't a Range.
                        var range = sheet.Comments[i].Parent as Range;
                        // With the absolute flags left missing, Excel returns an absolute A1
                        // address such as $B$4, so the comparison below only matches callers that
                        // pass that same form; "B4" would not match.
                        var address = range != null ? range[missing, missing, XlReferenceStyle.xlA1, missing, missing] : null;
                        if (cmt != null && range != null && address == commentAddress)
                        {
                            // The sheet is brought to the front before the comment is made visible
                            // so the user sees it; Visible is left true afterwards.
                            sheet.ActivateSheet(workbook);
                            cmt.Visible = true;
                            toReturn = true;
                            break;
                        }
                    }
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Select range in the default workbook and the specific worksheet in the 1st parameter
        /// </summary>
        /// <param name="errorAddress">Cell address to select e.g., A1</param>
        /// <param name="sheetName"></param>
        public static bool XLSelectRange(this _Workbook workbook, String errorAddress, String sheetName)
        {
            // Sheet names are compared with ==, so the match is exact and case-sensitive, unlike
            // the per-sheet removal methods further down, which ignore case.
            var toReturn = false;
            if (workbook != null)
            {
                //Get the correct worksheet
                foreach (_Worksheet sheet in workbook.Worksheets)
                {
                    if (sheet != null && sheet.Name == sheetName)
                    {
                        //Get the correct range from the correct worksheet
                        var range = sheet.get_Range(errorAddress, missing);
                        if (range != null)
                        {
                            // The sheet is activated first because Excel can only select a range
                            // on the active sheet.
                            sheet.ActivateSheet(workbook);
                            range.Select();
                            toReturn = true;
                            break;
                        }
                    }
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Select range in the default workbook and the specific worksheet in the 1st parameter
        /// </summary>
        /// <param name="errorAddress">Cell address to select e.g., A1</param>
        /// <param name="sheetName"></param>
        public static bool XLSelectBlank(this _Workbook workbook, String errorAddress, String sheetName)
        {
            // Follows the same steps as XLSelectRange: find the sheet by exact name, activate it,
            // select the address and stop at the first match.
            var toReturn = false;
            foreach (_Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && sheet.Name == sheetName)
                {
                    var range = sheet.get_Range(errorAddress, missing);
                    if (range != null)
                    {
                        sheet.ActivateSheet(workbook);
                        range.Select();
                        toReturn = true;
                        break;
                    }
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Same lookup and selection as XLSelectRange; a comma-separated address such as A1,C5
        /// selects all the listed cells together.
        /// </summary>
        public static bool XLSelectColourCoded(this _Workbook workbook, String errorAddress, String sheetName)
        {
            var toReturn = false;
            foreach (_Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && sheet.Name == sheetName)
                {
                    var range = sheet.get_Range(errorAddress, missing);
                    if (range != null)
                    {
                        sheet.ActivateSheet(workbook);
                        range.Select();
                        toReturn = true;
                        break;
                    }
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Selects the cells reported as holding mixed types, with the same name match and
        /// activation order as XLSelectRange.
        /// </summary>
        public static bool XLSelectMixedType(this _Workbook workbook, String errorAddress, String sheetName)
        {
            var toReturn = false;
            foreach (_Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && sheet.Name == sheetName)
                {
                    var range = sheet.get_Range(errorAddress, missing);
                    if (range != null)
                    {
                        sheet.ActivateSheet(workbook);
                        range.Select();
                        toReturn = true;
                        break;
                    }
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Selects the given address on the named sheet; an address with several areas, such as
        /// A1:A3,C1:C3, is selected as one multi-area selection.
        /// </summary>
        public static bool XLSelectNonContiguous(this _Workbook workbook, String errorAddress, String sheetName)
        {
            var toReturn = false;
            foreach (_Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && sheet.Name == sheetName)
                {
                    var range = sheet.get_Range(errorAddress, missing);
                    if (range != null)
                    {
                        sheet.ActivateSheet(workbook);
                        range.Select();
                        toReturn = true;
                        break;
                    }
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Selection works as in XLSelectRange, but the loop goes on after a match; since sheet
        /// names are unique within a workbook, no second sheet can match.
        /// </summary>
        public static bool XLSelectComma(this _Workbook workbook, String errorAddress, String sheetName)
        {
            var toReturn = false;
            foreach (_Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && sheet.Name == sheetName)
                {
                    var range = sheet.get_Range(errorAddress, missing);
                    if (range != null)
                    {
                        sheet.ActivateSheet(workbook);
                        range.Select();
                        toReturn = true;
                    }
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Same steps as XLSelectComma, used for cells flagged for special characters.
        /// </summary>
        public static bool XLSelectSpecialChar(this _Workbook workbook, String errorAddress, String sheetName)
        {
            var toReturn = false;
            foreach (_Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && sheet.Name == sheetName)
                {
                    var range = sheet.get_Range(errorAddress, missing);
                    if (range != null)
                    {
                        sheet.ActivateSheet(workbook);
                        range.Select();
                        toReturn = true;
                    }
                }
            }
            return toReturn;
        }

        public static bool XLSelectShape(this _Workbook workbook, String pictureName, String sheetName)
        {
            var toReturn = false;
            foreach (_Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && sheet.Name == sheetName)
                {
                    // The sheet is activated before the shapes are searched, so it comes to the
                    // front even when no shape has the given name.
                    sheet.ActivateSheet(workbook);
                    var shapes = sheet.Shapes;
                    // Shapes is 1-based; shapes are matched by their Name, and the first match is
                    // selected.
                    for (int i = 1; i <= shapes.Count; i++)
                    {
                        var shape = shapes.Item(i);
                        if (shape != null)
                        {
                            if (shape.Name == pictureName)
                            {
                                shape.Select(missing);
                                toReturn = true;
                                break;
                            }
                        }
                    }
                }
            }
            return toReturn;
        }

        public static bool XLSelectChart(this _Workbook workbook, String errorAddress, String sheetName)
        {
            int index = 0;
            var toReturn = false;
            foreach (_Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && sheet.Name == sheetName)
                {
                    // errorAddress carries the chart's 1-based position as text, e.g. "2" for the
                    // second chart; if the text isn't a number, TryParse leaves index at 0.
                    int.TryParse(errorAddress, out index);
                    // Called with missing, ChartObjects returns the collection of all embedded
                    // charts on the sheet rather than a single chart.
                    var chartObjects = (ChartObjects)sheet.ChartObjects(missing);
                    // Charts are found by position, not by name, and a position past the last
                    // chart is rejected here.
                    if (chartObjects.Count > 0 && index <= chartObjects.Count)
                    {
                        var chartObj = (ChartObject)chartObjects.Item(index);
                        if (chartObj != null)
                        {
                            sheet.ActivateSheet(workbook);
                            // Activating the ChartObject after its sheet makes that chart the
                            // active element the user sees.
                            chartObj.Activate();
                            toReturn = true;
                            break;
                        }
                    }
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Missing.Value leaves an optional COM argument unset so Excel applies its own default;
        /// the interop signatures require every optional parameter to be passed.
        /// </summary>
        private static readonly object missing = System.Reflection.Missing.Value;

        public static bool XLSelectTables(this _Workbook workbook, String tableName, String sheetName)
        {
            var toReturn = false;
            foreach (Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && sheet.Name == sheetName)
                {
                    // Tables are matched by their exact Name; the table's Range covers the whole
                    // table, header row included.
                    foreach (ListObject listObject in sheet.ListObjects)
                    {
                        if (listObject.Name == tableName)
                        {
                            sheet.ActivateSheet(workbook);
                            listObject.Range.Select();
                            toReturn = true;
                            // Break leaves only the table loop; the sheet loop goes on, but no
                            // other sheet can share this sheet's name.
                            break;
                        }
                    }
                }
            }
            return toReturn;
        }

        public static bool XLSelectSheet(this _Workbook workbook, String sheetName)
        {
            var toReturn = false;
            foreach (_Worksheet sheet in workbook.Worksheets)
            {
                // The sheet is matched by exact name and activated, and true is returned on the
                // first match.
                if (sheet.Name == sheetName)
                {
                    sheet.ActivateSheet(workbook);
                    toReturn = true;
                    break;
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Finds the comment the same way as XLSelectComment, using the same absolute address form
        /// such as $A$1, and deletes only that one comment.
        /// </summary>
        public static bool XLRemoveComment(this _Workbook workbook, String commentAddress, String sheetName)
        {
            var toReturn = false;
            if (workbook != null)
            {
                var sheet = workbook.XLGetWorksheet(sheetName);
                if (sheet != null)
                {
                    for (int i = 1; i <= sheet.Comments.Count; i++)
                    {
                        var cmt = sheet.Comments[i];
                        var range = sheet.Comments[i].Parent as Range;
                        var address = range != null ? range[missing, missing, XlReferenceStyle.xlA1, missing, missing] : null;
                        if (cmt != null && range != null && address == commentAddress)
                        {
                            // Deleting changes the collection's count and indexes, so the loop
                            // breaks right after the delete.
                            cmt.Delete();
                            toReturn = true;
                            break;
                        }
                    }
                }
            }
            return toReturn;
        }

        public static bool XLRemoveRange(this _Workbook workbook, String errorAddress, String sheetName)
        {
            var toReturn = false;
            foreach (_Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && sheet.Name == sheetName)
                {
                    var range = sheet.get_Range(errorAddress, missing);
                    if (range != null)
                    {
                        // UnMerge splits any merged area in the address back into separate cells;
                        // true means the named sheet was found, whether or not the range was
                        // merged.
                        range.UnMerge();
                        toReturn = true;
                        break;
                    }
                }
            }
            return toReturn;
        }

        public static bool XLRemoveColourCell(this _Workbook workbook, String errorAddress, String sheetName)
        {
            var toReturn = false;
            foreach (_Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && sheet.Name == sheetName)
                {
                    var range = sheet.get_Range(errorAddress, missing);
                    // ToOle turns Color.Black into the OLE colour value that Font.Color takes.
                    range.Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black);
                    // The fill is set to the value of the xlColorIndexNone constant, and true is
                    // returned as soon as the named sheet is processed.
                    range.Interior.Color = (int)XlColorIndex.xlColorIndexNone;
                    toReturn = true;
                    break;
                }
            }
            return toReturn;
        }

        public static bool XLRemoveChart(this _Workbook workbook, String errorAddress, String sheetName)
        {
            var toReturn = false;
            foreach (Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && sheet.Name == sheetName)
                {
                    var index = 0;
                    // errorAddress holds the chart's 1-based position, e.g. "3" deletes the third
                    // chart; a non-number leaves index at 0, which no loop position matches, so
                    // nothing is deleted and false is returned.
                    int.TryParse(errorAddress, out index);

                    ChartObjects chartObjs = (ChartObjects)sheet.ChartObjects(missing);
                    // After a delete, the later charts move down one position, so a caller that
                    // removes several charts by position should remove the highest position first.
                    for (int i = 1; i <= chartObjs.Count; i++)
                    {
                        if (i == index)
                        {
                            var chartObj = (ChartObject)chartObjs.Item(i);
                            if (chartObj != null)
                            {
                                chartObj.Delete();
                                toReturn = true;
                                break;
                            }
                        }
                    }

                }
            }
            return toReturn;
        }

        public static bool XLRemoveTable(this _Workbook workbook, String tableName, String sheetName)
        {
            var toReturn = false;
            foreach (Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && sheet.Name == sheetName)
                {
                    foreach (ListObject listObject in sheet.ListObjects)
                    {
                        if (listObject.Name == tableName)
                        {
                            // ListObject.Delete removes the table together with its cell data, not
                            // just its table formatting.
                            listObject.Delete();
                            toReturn = true;
                            break;
                        }
                    }
                }
            }
            return toReturn;
        }

        public static bool XLRemoveShape(this _Workbook workbook, String pictureName, String sheetName)
        {
            var toReturn = false;
            foreach (_Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && sheet.Name == sheetName)
                {
                    var shapes = sheet.Shapes;
                    // Shapes are scanned by 1-based index, and the first whose Name equals
                    // pictureName is deleted; the loop breaks at once because the delete renumbers
                    // the later shapes.
                    for (int i = 1; i <= shapes.Count; i++)
                    {
                        var shape = shapes.Item(i);
                        if (shape != null)
                        {
                            if (shape.Name == pictureName)
                            {
                                shape.Delete();
                                toReturn = true;
                                break;
                            }
                        }
                    }
                }
            }
            return toReturn;
        }

        public static bool XLRemoveSheet(this _Workbook workbook, String sheetName)
        {
            var toReturn = false;
            foreach (_Worksheet sheet in workbook.Worksheets)
            {
                if (sheet.Name == sheetName)
                {
                    // The sheet is deleted inside the foreach, so the loop breaks straight away
                    // rather than going on over a changed collection.
                    sheet.Delete();
                    toReturn = true;
                    break;
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Returns the first worksheet whose name matches exactly and case-sensitively, or null
        /// when the workbook is null or no sheet has that name; XLSelectComment and XLRemoveComment
        /// rely on that null to return false.
        /// </summary>
        public static _Worksheet XLGetWorksheet(this _Workbook workbook, String sheetName)
        {
            _Worksheet toReturn = null;
            if (workbook != null)
            {
                foreach (Worksheet sheet in workbook.Worksheets)
                {
                    if (sheet != null && sheet.Name == sheetName)
                    {
                        toReturn = sheet;
                        break;
                    }
                }
            }
            return toReturn;
        }
        #endregion

        #region Comments
        public static void XLRemoveComments(this _Workbook workbook)
        {
            foreach (Worksheet worksheet in workbook.Worksheets)
            {
                // IsValid skips sheets with no non-empty cells and the sheet named Metadata, so
                // the add-in's metadata is never cleaned; every other sheet goes to the
                // worksheet-level XLRemoveComments.
                if (workbook.IsValid(worksheet))
                {
                    worksheet.XLRemoveComments();
                }
            }
        }
        #endregion

        #region Colour Coded Cells
        /// <summary>
        /// Clears colour coding sheet by sheet on every sheet IsValid accepts, through the
        /// worksheet-level method.
        /// </summary>
        public static void XLRemoveColourCells(this _Workbook workbook)
        {
            foreach (Worksheet worksheet in workbook.Worksheets)
            {
                if (workbook.IsValid(worksheet))
                {
                    worksheet.XLRemoveColourCells();
                }
            }
        }
        #endregion

        #region Merged Cells
        /// <summary>
        /// Same pattern for merged cells: each non-empty sheet other than Metadata is passed on.
        /// </summary>
        public static void XLRemoveMergedCells(this _Workbook workbook)
        {
            foreach (_Worksheet worksheet in workbook.Worksheets)
            {
                if (workbook.IsValid(worksheet))
                {
                    worksheet.XLRemoveMergedCells();
                }
            }
        }
        #endregion

        #region Charts
        /// <summary>
        /// Removes charts from every non-empty sheet other than Metadata.
        /// </summary>
        public static void XLRemoveCharts(this _Workbook workbook)
        {
            foreach (Worksheet worksheet in workbook.Worksheets)
            {
                if (workbook.IsValid(worksheet))
                {
                    worksheet.XLRemoveCharts();
                }
            }
        }
        #endregion

        #region Tables
        /// <summary>
        /// Removes tables from every non-empty sheet other than Metadata.
        /// </summary>
        public static void XLRemoveTables(this _Workbook workbook)
        {
            foreach (Worksheet worksheet in workbook.Worksheets)
            {
                if (workbook.IsValid(worksheet))
                {
                    worksheet.XLRemoveTables();
                }
            }
        }
        #endregion

        #region Shapes
        public static void XLRemoveShapes(this _Workbook workbook)
        {
            foreach (_Worksheet worksheet in workbook.Worksheets)
            {
                // Unlike the other whole-workbook removals, this passes every sheet on without the
                // IsValid check, so empty sheets and the Metadata sheet are included.
                worksheet.XLRemoveShapes();
            }
        }
        #endregion

        #region Custom Functions
        public static void XLRemoveComments(this _Workbook workbook, String sheetName)
        {
            foreach (Worksheet sheet in workbook.Worksheets)
            {
                // string.Compare with ignoreCase set to true makes the name match
                // case-insensitive, so "data" finds a sheet named Data.
                if (sheet != null && string.Compare(sheet.Name, sheetName, true) == 0)
                {
                    // A matching sheet that is empty or is the Metadata sheet ends the search with
                    // nothing removed; names are unique, so no later sheet could match anyway.
                    if (!workbook.IsValid(sheet))
                        break;
                    sheet.XLRemoveComments();
                    break;
                }
            }
        }

        /// <summary>
        /// Same case-insensitive lookup and IsValid guard as the comment removal above, followed by
        /// the worksheet-level colour clearing.
        /// </summary>
        public static void XLRemoveColourCells(this _Workbook workbook, String sheetName)
        {
            foreach (Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && string.Compare(sheet.Name, sheetName, true) == 0)
                {
                    if (!workbook.IsValid(sheet))
                        break;
                    sheet.XLRemoveColourCells();
                    break;
                }
            }
        }

        /// <summary>
        /// Same lookup and guard, then the matching sheet's merged cells are handled by the
        /// worksheet-level method.
        /// </summary>
        public static void XLRemoveMergedCells(this _Workbook workbook, String sheetName)
        {
            foreach (_Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && string.Compare(sheet.Name, sheetName, true) == 0)
                {
                    if (!workbook.IsValid(sheet))
                        break;
                    sheet.XLRemoveMergedCells();
                    break;
                }
            }
        }

        /// <summary>
        /// Same lookup and guard, then the matching sheet's charts are removed.
        /// </summary>
        public static void XLRemoveCharts(this _Workbook workbook, String sheetName)
        {
            foreach (Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && string.Compare(sheet.Name, sheetName, true) == 0)
                {
                    if (!workbook.IsValid(sheet))
                        break;
                    sheet.XLRemoveCharts();
                    break;
                }
            }
        }

        /// <summary>
        /// Same lookup and guard, then the matching sheet's tables are removed.
        /// </summary>
        public static void XLRemoveTables(this _Workbook workbook, String sheetName)
        {
            foreach (Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && string.Compare(sheet.Name, sheetName, true) == 0)
                {
                    if (!workbook.IsValid(sheet))
                        break;
                    sheet.XLRemoveTables();
                    break;
                }
            }
        }

        public static void XLRemoveShapes(this _Workbook workbook, String sheetName)
        {
            foreach (_Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && string.Compare(sheet.Name, sheetName, true) == 0)
                {
                    // The matching sheet is passed on without the IsValid check, so shapes are
                    // removed even from an empty sheet or the Metadata sheet.
                    sheet.XLRemoveShapes();
                    break;
                }
            }
        }
        #endregion

        #region Export Methods
        public static _Worksheet XLGetMetadataWorksheet(this _Workbook workbook)
        {
            _Worksheet toReturn = null;
            if (workbook != null)
            {
                foreach (Worksheet sheet in workbook.Worksheets)
                {
                    // The name is matched case-insensitively, so a sheet named METADATA or
                    // metadata also counts; null is returned when no such sheet exists.
                    if (sheet != null && string.Compare(sheet.Name, "Metadata", true) == 0)
                    {
                        toReturn = sheet;
                        break;
                    }
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Adds a new sheet without looking for an existing one; Excel rejects a second sheet with
        /// the same name, so callers should try XLGetMetadataWorksheet first.
        /// </summary>
        public static _Worksheet XLCreateMetadataWorksheet(this _Workbook workbook)
        {
            _Worksheet toReturn = null;
            if (workbook != null)
            {
                //Get the last worksheet to put data after it
                var lastSheet = workbook.XLGetLastWorksheet();
                // Worksheets.Add takes Before, After, Count and Type; passing the last sheet as
                // After puts the new sheet at the end, while all-missing arguments let Excel
                // insert it before the active sheet.
                if (lastSheet == null)
                    toReturn = (_Worksheet)workbook.Worksheets.Add(missing, missing, missing, missing);
                else
                    toReturn = (_Worksheet)workbook.Worksheets.Add(missing, lastSheet, missing, missing);
                // This name is what lets XLGetMetadataWorksheet, IsValid and GetSheetNames
                // recognise the sheet later.
                toReturn.Name = "Metadata";
            }
            return toReturn;
        }

        public static _Worksheet XLGetLastWorksheet(this _Workbook workbook)
        {
            _Worksheet toReturn = null;
            if (workbook != null)
            {
                // Worksheets is 1-based, so Count is the index of the last sheet, e.g. 4 with four
                // sheets; the indexer takes either an index or a name.
                toReturn = workbook.Worksheets[workbook.Worksheets.Count];
            }
            return toReturn;
        }

        public static Dictionary<string, string> XLGetDocumentProperties(this _Workbook workbook)
        {
            Dictionary<string, string> toReturn = new Dictionary<string, string>();
            // BuiltinDocumentProperties comes back as a late-bound object and is cast to Office's
            // DocumentProperties so it can be walked by 1-based index.
            var props = (Microsoft.Office.Core.DocumentProperties)workbook.BuiltinDocumentProperties;
            for (int i = 1; i <= props.Count; i++)
            {
                var prop = props[i];
                // Reading Value for a built-in property that has no value in the document can
                // raise an exception, and Add throws on a repeated name; the empty catch drops
                // only that property and the loop goes on.
                try
                {
                    // A null value is stored as an empty string, so every kept key maps to text.
                    toReturn.Add(prop.Name, prop.Value != null ? prop.Value.ToString() : string.Empty);
                }
                catch (Exception) { }
            }
            return toReturn;
        }
        #endregion

        #region Empty Sheet Functions
        public static bool IsEmpty(this _Workbook workbook, Range range)
        {
            var toReturn = true;
            if (workbook != null && range != null)
            {
                // CountA counts cells that are not empty, so a count of 0 means empty; e.g. a
                // range with three filled cells gives 3 and returns false, while a null workbook
                // or range is reported as empty.
                toReturn = workbook.Application.WorksheetFunction.CountA(range) == 0;
            }
            return toReturn;
        }

        public static bool IsEmpty(this _Workbook workbook, _Worksheet sheet)
        {
            var toReturn = true;
            if (workbook != null && sheet != null)
            {
                // UsedRange can include cells that only carry formatting; CountA ignores those, so
                // a sheet with formatting but no values still counts as empty.
                toReturn = workbook.Application.WorksheetFunction.CountA(sheet.UsedRange) == 0;
            }
            return toReturn;
        }

        public static bool IsValid(this _Workbook workbook, _Worksheet sheet)
        {
            var toReturn = false;
            if (workbook != null && sheet != null)
            {
                // Both conditions must hold: the sheet has at least one non-empty cell, and its
                // name is not Metadata in any letter case; a null workbook or sheet is invalid.
                toReturn = !workbook.IsEmpty(sheet) && string.Compare(sheet.Name, "Metadata", true) != 0;
            }
            return toReturn;
        }
        public static IDictionary<int, string> GetSheetNames(this _Workbook workbook)
        {
            var toReturn = new Dictionary<int, string>();
            foreach (_Worksheet sheet in workbook.Worksheets)
            {
                if (sheet != null && string.Compare(sheet.Name, "Metadata", true) != 0)
                {
                    // Keys are each sheet's Index, its 1-based tab position, so with Metadata
                    // second of three sheets the keys are 1 and 3; keys cannot clash because
                    // positions are distinct.
                    toReturn.Add(sheet.Index, sheet.Name);
                }
            }
            return toReturn;
        }
        #endregion

        #region Select Range
        /// <summary>
        /// Returns the sheet's cells that hold constants or formulas as one range, or null when
        /// there are none; the workbook is used only to reach Application.Union.
        /// </summary>
        public static Range GetValidRange(this _Workbook workbook, Worksheet sheet)
        {
            Range constantRange = null, formulaRange = null;
            try
            {
                // SpecialCells raises an exception when the used range has no cells of the
                // requested type, so each call has its own try and leaves its range null on
                // failure.
                constantRange = sheet.UsedRange.SpecialCells(XlCellType.xlCellTypeConstants);
            }
            catch
            {
            }
            try
            {
                formulaRange = sheet.UsedRange.SpecialCells(XlCellType.xlCellTypeFormulas);
            }
            catch { }

            // The two parts are joined with Union only when both exist, since Union takes actual
            // ranges; the result may have several areas, e.g. constants in A1:B5 and formulas in
            // C1:C5.
            Range validRange = null;
            if (constantRange != null && formulaRange != null)
                validRange = workbook.Application.Union(constantRange, formulaRange);
            else if (constantRange != null)
                validRange = constantRange;
            else if (formulaRange != null)
                validRange = formulaRange;
            return validRange;
        }
        #endregion

    }
}
