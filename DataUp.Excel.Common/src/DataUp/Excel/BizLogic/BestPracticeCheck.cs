/*
 * Runs the best-practice rules over every worksheet of a workbook and collects each finding as an
 * ErrorDetail in one list. A sheet that IsValid rejects gets at most an empty-sheet finding and no
 * other rule. Other sheets are checked for comments, charts, tables and other shapes, then cell by
 * cell, then by column for mixed types and by row and column for gaps. The first row of the used
 * range is taken as the header row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataUp.Excel.Common;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

namespace DataUp.Excel.BizLogic
{
    /// <summary>
    /// Checks a workbook against the best practices for sharing data. The data of a sheet is its
    /// used range, whose first row is the header row. Sheets that IsValid rejects are skipped,
    /// except by the empty-sheet rule.
    /// </summary>
    public static class BestPracticeCheck
    {
        #region Rule names
        public const string Comments = "Comments";
        public const string MergedCells = "Merged Cells";
        public const string ColourCodedCells = "Colour Coded Cells";
        public const string Charts = "Charts";
        public const string Tables = "Tables";
        public const string Pictures = "Pictures";
        public const string BlankCells = "Blank Cells";
        public const string MixedTypes = "Mixed Types";
        public const string NonContiguousData = "Non Contiguous Data";
        public const string Commas = "Commas";
        public const string SpecialCharacters = "Special Characters";
        public const string EmptySheet = "Empty Sheet";
        #endregion

        /// <summary>
        /// Passed for optional COM arguments so Excel applies its own defaults.
        /// </summary>
        private static readonly object missing = System.Reflection.Missing.Value;

        /// <summary>
        /// Returns one ErrorDetail per finding on every sheet of the workbook.
        /// </summary>
        public static List<ErrorDetail> Check(this _Workbook workbook)
        {
            var errors = new List<ErrorDetail>();
            foreach (Worksheet sheet in workbook.Worksheets)
            {
                // The helper captures the current sheet, so every finding carries that sheet's
                // name; its arguments follow the ErrorDetail fields in order: rule, type,
                // category, removable, address, description, recommendation.
                Action<string, ErrorType, ErrorCategory, bool, string, string, string> add = (rule, type, category, removable, address, description, recommendation) =>
                    errors.Add(new ErrorDetail { ControlName = rule, SheetName = sheet.Name, Error = type, Category = category, IsRemovable = removable, ErrorAddress = address, Description = description, Recommendation = recommendation });

                if (!workbook.IsValid(sheet))
                {
                    // IsValid also rejects the Metadata sheet, which must not be reported as
                    // empty, so that sheet gets no findings at all.
                    if (string.Compare(sheet.Name, "Metadata", true) != 0)
                    {
                        add(EmptySheet, ErrorType.Sheet, ErrorCategory.Suggestion, true, sheet.Name, "The sheet holds no data.", "Remove the empty sheet.");
                    }
                    continue;
                }

                for (int i = 1; i <= sheet.Comments.Count; i++)
                {
                    add(Comments, ErrorType.Data, ErrorCategory.Suggestion, true, Address((Range)sheet.Comments[i].Parent), "The cell has a comment.", "Move the comment into the metadata or a column of its own.");
                }

                var charts = (ChartObjects)sheet.ChartObjects(missing);
                for (int i = 1; i <= charts.Count; i++)
                {
                    // The address is the chart's 1-based position as text, e.g. "2", which
                    // XLSelectChart and XLRemoveChart parse back.
                    add(Charts, ErrorType.Data, ErrorCategory.Suggestion, true, i.ToString(), "The sheet holds a chart.", "Remove the chart, or keep it in another file.");
                }

                foreach (ListObject table in sheet.ListObjects)
                {
                    add(Tables, ErrorType.Data, ErrorCategory.Suggestion, true, table.Name, "The data is formatted as a table.", "Convert the table to a plain range.");
                }

                var shapes = sheet.Shapes;
                for (int i = 1; i <= shapes.Count; i++)
                {
                    var shape = shapes.Item(i);
                    // Charts and comments also appear in Shapes; leaving out those types keeps
                    // them from being reported a second time as pictures.
                    if (shape.Type != MsoShapeType.msoChart && shape.Type != MsoShapeType.msoComment)
                    {
                        add(Pictures, ErrorType.Data, ErrorCategory.Suggestion, true, shape.Name, "The sheet holds a picture or shape.", "Remove the picture or shape.");
                    }
                }

                var cells = sheet.UsedRange.Cast<Range>().ToList();
                // IsValid has already found at least one filled cell, so the used range has cells
                // and Min has a value to return.
                var headerRow = cells.Min(c => c.Row);
                foreach (var cell in cells)
                {
                    var text = Convert.ToString(cell.Value2);
                    if (true.Equals(cell.MergeCells))
                    {
                        add(MergedCells, ErrorType.Data, ErrorCategory.Mandatory, true, Address(cell), "The cell is merged.", "Unmerge the cells.");
                    }
                    // A cell counts as colour coded when its fill is not one of the two listed
                    // values or its font colour is not 0; a null colour counts as plain.
                    if (!IsColour(cell.Interior.Color, (int)XlColorIndex.xlColorIndexNone, 16777215) || !IsColour(cell.Font.Color, 0))
                    {
                        add(ColourCodedCells, ErrorType.Data, ErrorCategory.Suggestion, true, Address(cell), "The cell is colour coded.", "Put the meaning of the colour into a column of its own.");
                    }
                    // Blank cells anywhere in the used range are reported, header row included,
                    // and are marked as not removable.
                    if (string.IsNullOrEmpty(text))
                    {
                        add(BlankCells, ErrorType.Data, ErrorCategory.Suggestion, false, Address(cell), "The cell is blank.", "Fill the cell, or use a missing-value code.");
                    }
                    if (text.Contains(","))
                    {
                        add(Commas, ErrorType.Data, ErrorCategory.Suggestion, false, Address(cell), "The cell holds a comma.", "Remove the comma; it breaks comma-separated files.");
                    }
                    // Only header cells are checked; e.g. "Depth (m)" is flagged for its
                    // parentheses, while "Depth_m 2" passes.
                    if (cell.Row == headerRow && text.Any(c => !char.IsLetterOrDigit(c) && c != ' ' && c != '_'))
                    {
                        add(SpecialCharacters, ErrorType.Headers, ErrorCategory.Suggestion, false, Address(cell), "The header holds special characters.", "Use only letters, digits, spaces and underscores in headers.");
                    }
                }

                // Header cells and blanks are left out, so a column is judged only on its filled
                // data cells.
                foreach (var column in cells.Where(c => c.Row != headerRow && IsFilled(c)).GroupBy(c => c.Column))
                {
                    // Value2 gives text as string and numbers, dates and booleans as other types;
                    // a column holding both 4.2 and "n/a" gives one finding whose address lists
                    // every filled data cell, e.g. $B$2,$B$3.
                    if (column.Any(c => c.Value2 is string) && column.Any(c => !(c.Value2 is string)))
                    {
                        add(MixedTypes, ErrorType.Data, ErrorCategory.Mandatory, false, string.Join(",", column.Select(Address)), "The column mixes numbers and text.", "Keep one type of value in each column.");
                    }
                }

                // Every row and every column of the used range is tested, and one with no filled
                // cell is reported by its first and last cell, e.g. an empty row 3 in a used range
                // A1:C5 gives $A$3:$C$3.
                foreach (var line in cells.GroupBy(c => c.Row).Concat(cells.GroupBy(c => c.Column)))
                {
                    if (!line.Any(IsFilled))
                    {
                        add(NonContiguousData, ErrorType.Data, ErrorCategory.Mandatory, false, Address(line.First()) + ":" + Address(line.Last()), "The data has an empty row or column inside it.", "Remove the empty row or column.");
                    }
                }
            }
            return errors;
        }

        private static string Address(Range range)
        {
            // The indexer call returns the absolute A1 address such as $B$4, the form the
            // workbook's comment and range lookups compare against.
            return range[missing, missing, XlReferenceStyle.xlA1, missing, missing];
        }

        private static bool IsFilled(Range cell)
        {
            return !string.IsNullOrEmpty(Convert.ToString(cell.Value2));
        }

        /// <summary>
        /// Whether a Color value is one of the given plain colours; an unset (null) colour is.
        /// </summary>
        private static bool IsColour(object color, params long[] plain)
        {
            // Convert.ToInt64 turns the numeric Color value into a long so it can be compared with
            // the listed values.
            return color == null || plain.Contains(Convert.ToInt64(color));
        }
    }
}
