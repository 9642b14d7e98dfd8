using System.Linq;
using DataUp.Excel.Addin;
using Stubs.Excel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DataUp.Tests
{
    public class ControllerTests
    {
        [Fact]
        public void ValidateShowsSummaryThenSheets()
        {
            var app = new ExcelApplication();
            var workbook = app.AddWorkbook();
            workbook.Sheet("Sheet1").Put("A1", "a,b", "c").Put("A2", 1, "x");
            ThisAddIn.ExcelApplication = app;
            Controller.Instance.Validate();
            var pane = Controller.Instance.ErrorPaneViewModel;
            var summary = (SummaryViewModel)pane.SheetDetails[0];
            Assert.Equal(2, summary.TotalErrorCount);
        }
    }
}
