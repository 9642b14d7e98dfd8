/*
 * Drives the best-practice check and the Controller against one workbook, built by DirtyWorkbook
 * with one case of every rule. DirtyWorkbook also makes that workbook's application the add-in's
 * Excel application, so the Controller works on it. Each test runs Validate or a pane command,
 * then reads the result back through ErrorPaneViewModel. ThisAddIn.ExcelApplication and
 * Controller.Instance are static and shared by every test, which is why the assembly turns off
 * parallel test runs.
 */
using System.Linq;
using DataUp.Excel.Addin;
using DataUp.Excel.BizLogic;
using Microsoft.Office.Core;
using Stubs.Excel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DataUp.Tests
{
    /// <summary>
    /// The best-practice check and the task pane's commands, through the Controller as the ribbon
    /// and the task pane call it.
    /// </summary>
    public class ControllerTests
    {
        /// <summary>
        /// A workbook with one case of every rule on its Data sheet, a clean sheet, an empty sheet
        /// and a Metadata sheet; it is the add-in's active workbook.
        /// </summary>
        internal static ExcelWorkbook DirtyWorkbook()
        {
            var application = new ExcelApplication();
            var workbook = application.AddWorkbook();
            var data = workbook.Sheet("Sheet1");
            data.Name = "Data";
            // Row 4 is skipped and row 5 stops at column B, giving a fully blank row 4 (blank A4
            // to C4 and non-contiguous $A$4:$C$4) and a blank C5. Column B mixes 10, "deep" and 5
            // for mixed types, "Depth (m)" has special characters and "a,b" has a comma.
            data.Put("A1", "Site", "Depth (m)", "Note").Put("A2", "North", 10, "a,b").Put("A3", "South", "deep", "x").Put("A5", "East", 5).Put("A6", "merged");
            data.Range("A6:B6").MergeCells = true;
            data.Range("C3").Interior.Color = 255;
            data.AddComment("A2", "by hand");
            data.AddChart("Chart 1");
            data.AddTable("Table1", "E1:E2");
            data.AddShape("Picture 1", MsoShapeType.msoPicture);
            // Clean, and Metadata despite its comma and comment, are expected to give no errors at
            // all.
            workbook.Sheet("Clean").Put("A1", "Site", "Depth").Put("A2", "North", 10);
            workbook.Sheet("Empty");
            workbook.Sheet("Metadata").Put("A1", "Title,", "x").AddComment("A1", "kept");
            ThisAddIn.ExcelApplication = application;
            return workbook;
        }

        static SheetViewModel PaneSheet(string name)
        {
            // Single fails the test unless the pane holds exactly one sheet entry with that name.
            return Controller.Instance.ErrorPaneViewModel.SheetDetails.OfType<SheetViewModel>().Single(s => s.SheetName == name);
        }

        [Fact]
        public void EachRuleFindsItsCaseAndSkipsCleanEmptyAndMetadataSheets()
        {
            var errors = DirtyWorkbook().Check();
            var expected = new[]
            {
                "Comments $A$2", "Merged Cells $A$6", "Merged Cells $B$6", "Colour Coded Cells $C$3", "Charts 1", "Tables Table1",
                "Pictures Picture 1", "Blank Cells $A$4", "Blank Cells $B$4", "Blank Cells $C$4", "Blank Cells $C$5", "Blank Cells $B$6",
                "Blank Cells $C$6", "Mixed Types $B$2,$B$3,$B$5", "Non Contiguous Data $A$4:$C$4", "Commas $C$2", "Special Characters $B$1"
            };
            // Both sides are sorted, so only the set of kind-and-address pairs matters, not the
            // order of the check's report.
            Assert.Equal(expected.OrderBy(e => e), errors.Where(e => e.SheetName == "Data").Select(e => e.ControlName + " " + e.ErrorAddress).OrderBy(e => e));
            var emptySheet = errors.Single(e => e.SheetName != "Data");
            Assert.Equal("Empty Sheet Empty", emptySheet.ControlName + " " + emptySheet.ErrorAddress);
            Assert.Equal(ErrorType.Sheet, emptySheet.Error);
            Assert.True(emptySheet.IsRemovable);
            var mixed = errors.Single(e => e.ControlName == BestPracticeCheck.MixedTypes);
            Assert.Equal(ErrorCategory.Mandatory, mixed.Category);
            Assert.False(mixed.IsRemovable);
            Assert.Equal(ErrorType.Headers, errors.Single(e => e.ControlName == BestPracticeCheck.SpecialCharacters).Error);
        }

        [Fact]
        public void ValidateShowsSummaryThenSheets()
        {
            DirtyWorkbook();
            Controller.Instance.Validate();
            var pane = Controller.Instance.ErrorPaneViewModel;
            var summary = (SummaryViewModel)pane.SheetDetails[0];
            // 18 is the 17 Data errors above plus the Empty sheet's one; the summary sits at index
            // 0, ahead of the sheets.
            Assert.Equal(18, summary.TotalErrorCount);
            Assert.Equal(4, summary.MandatoryErrorCount);
            // Clean is listed though it has no errors, while Metadata is left out.
            Assert.Equal(new[] { "Data", "Clean", "Empty" }, pane.SheetDetails.Skip(1).Cast<SheetViewModel>().Select(s => s.SheetName));
            // The pane holds one entry per kind: the 17 Data errors fall into 11 kinds.
            Assert.Equal(11, PaneSheet("Data").Errors.Count);
            Assert.True(pane.EnableRemoveAll);
        }

        [Fact]
        public void SelectErrorGoesToTheErrorOfItsKind()
        {
            var workbook = DirtyWorkbook();
            var data = workbook.Sheet("Data");
            Controller.Instance.Validate();
            var errors = PaneSheet("Data").Errors;
            foreach (var error in errors)
            {
                Assert.True(Controller.Instance.SelectError(error), error.Title);
            }
            Assert.True(((ExcelComment)data.Comments[1]).Visible);
            PaneSheet("Data").SelectErrorCommand.Execute(errors.Single(e => e.Title == BestPracticeCheck.BlankCells));
            // A kind with several addresses selects them all at once, in the order the check found
            // them.
            Assert.Equal("$A$4,$B$4,$C$4,$C$5,$B$6,$C$6", data.Selection);
            Assert.True(Controller.Instance.SelectError(PaneSheet("Empty").Errors.Single()));
            Assert.Equal("Empty", workbook.ActiveSheet.Name);
        }

        [Fact]
        public void RemoveSelectedRemovesTheCheckedKindsAndChecksAgain()
        {
            var workbook = DirtyWorkbook();
            Controller.Instance.Validate();
            var sheet = PaneSheet("Data");
            // Comments and charts can be removed; blank cells are checked too, to show that a kind
            // that can't be removed survives.
            foreach (var error in sheet.Errors.Where(e => e.Title == BestPracticeCheck.Comments || e.Title == BestPracticeCheck.Charts || e.Title == BestPracticeCheck.BlankCells))
            {
                error.IsChecked = true;
            }
            sheet.RemoveSelectedCommand.Execute(null);
            PaneSheet("Empty").Errors.Single().IsChecked = true;
            Controller.Instance.RemoveSelected(PaneSheet("Empty"));

            // PaneSheet is read again rather than reusing sheet, since removal is expected to
            // check the workbook again and fill the pane anew.
            var titles = PaneSheet("Data").Errors.Select(e => e.Title).ToList();
            Assert.DoesNotContain(BestPracticeCheck.Comments, titles);
            Assert.DoesNotContain(BestPracticeCheck.Charts, titles);
            Assert.Contains(BestPracticeCheck.BlankCells, titles);
            Assert.Contains(BestPracticeCheck.Pictures, titles);
            Assert.DoesNotContain("Empty", workbook.Worksheets.Cast<ExcelWorksheet>().Select(s => s.Name));
        }

        [Fact]
        public void FixAllRemovesEveryRemovableKindAndChecksAgain()
        {
            var workbook = DirtyWorkbook();
            // Validate is not called first: the command is expected to run the check itself before
            // removing and checking again.
            Controller.Instance.ErrorPaneViewModel.RemoveAllCommand.Execute(null);
            var titles = PaneSheet("Data").Errors.Select(e => e.Title).Distinct().OrderBy(t => t);
            // Only the five kinds that cannot be removed remain.
            Assert.Equal(new[] { BestPracticeCheck.BlankCells, BestPracticeCheck.Commas, BestPracticeCheck.MixedTypes, BestPracticeCheck.NonContiguousData, BestPracticeCheck.SpecialCharacters }, titles);
            // Metadata's comment survives, so fixing all leaves that sheet alone.
            Assert.Equal(1, workbook.Sheet("Metadata").Comments.Count);
        }
    }
}
