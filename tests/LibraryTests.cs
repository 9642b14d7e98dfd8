using DataUp.Excel.Common;
using Stubs.Excel;
using Xunit;

namespace DataUp.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void SelectCommentShowsItOnTheActiveSheet()
        {
            var workbook = new ExcelApplication().AddWorkbook();
            var sheet = workbook.Sheet("Data").Put("A1", "x");
            sheet.AddComment("B2", "note");
            Assert.True(workbook.XLSelectComment("$B$2", "Data"));
            Assert.Same(sheet, workbook.ActiveSheet);
            Assert.True(((ExcelComment)sheet.Comments[1]).Visible);
        }
    }
}
