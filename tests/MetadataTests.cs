/*
 * Exercises the Controller's metadata paths on a new workbook. Each test installs that workbook
 * through ActiveWorkbook, gets a view model from the Controller, edits it, runs its command and
 * then calls the Controller's save method. It then checks the workbook's Metadata sheet. Saving
 * takes two steps: the command only validates and raises RequestClose, and Controller.SaveMetadata
 * or SaveCitation does the writing. ThisAddIn.ExcelApplication is static, so each test must set it
 * before it calls the Controller.
 */
using System;
using System.Linq;
using DataUp.Excel.Addin;
using DataUp.Excel.BizLogic;
using DataUp.Excel.Common;
using Stubs.Excel;
using Xunit;

namespace DataUp.Tests
{
    /// <summary>
    /// File metadata, parameter metadata and the citation, through the Controller's plain methods.
    /// </summary>
    public class MetadataTests
    {
        /// <summary>
        /// Builds a workbook with one sheet holding a header row and one data row, plus one empty
        /// sheet. It stores the application in the static ThisAddIn.ExcelApplication so that later
        /// Controller calls run against this workbook.
        /// </summary>
        static ExcelWorkbook ActiveWorkbook()
        {
            var application = new ExcelApplication();
            var workbook = application.AddWorkbook();
            // Put fills cells to the right of the given address, so these calls write A1:B1 and
            // A2:B2.
            workbook.Sheet("Sheet1").Put("A1", "Site", "Depth").Put("A2", "North", 10);
            // The empty sheet adds no parameters, as the parameter test's expected list of only
            // Sheet1 headers shows.
            workbook.Sheet("Empty");
            ThisAddIn.ExcelApplication = application;
            return workbook;
        }

        /// <summary>
        /// Single throws if the name is missing or appears twice, so a change to the metadata field
        /// list makes the test fail here.
        /// </summary>
        static void Fill(MetadataListViewModel list, string name, string value)
        {
            list.Items.Single(m => m.Name == name).Value = value;
        }

        [Fact]
        public void FileMetadataDefaultsFromPropertiesThenIsSavedAndReadBack()
        {
            var workbook = ActiveWorkbook();
            workbook.SetProperty("Title", "Lakes");
            workbook.SetProperty("Author", "Ana");
            // false asks for file metadata, while the parameter test passes true for parameter
            // metadata.
            var model = Controller.Instance.GetMetadataViewPaneViewModel(false);
            var list = model.MetadataListViewModel;
            // Title and Author are taken from the workbook's document properties and the sixth
            // item defaults to the current year as text; the other four start empty, and the order
            // of the seven items is fixed.
            Assert.Equal(new[] { "Lakes", "Ana", string.Empty, string.Empty, string.Empty, DateTime.Now.Year.ToString(), string.Empty }, list.Items.Select(m => m.Value));
            // Five items are required, so a save with Description and Publisher still empty must
            // be refused.
            Assert.Equal(5, list.Items.Count(m => m.IsRequired));

            var closed = false;
            model.RequestClose += (sender, e) => closed = true;
            // Two required fields are blank, so the command does not raise RequestClose.
            model.SaveCommand.Execute(null);
            Assert.False(closed);

            Fill(list, "Description", "Depths of lakes");
            Fill(list, "Publisher", "Lab");
            model.SaveCommand.Execute(null);
            Assert.True(closed);
            // The command wrote nothing; SaveMetadata copies the model onto a new Metadata sheet.
            Controller.Instance.SaveMetadata(model);

            var metadata = workbook.Sheet("Metadata");
            // The new sheet follows the two existing ones, so its 1-based index is 3.
            Assert.Equal(3, metadata.Index);
            Assert.Equal("Lab", metadata.Range("B5").Value2);
            // Once the sheet exists, later reads take their values from it, so changing the Title
            // property afterwards leaves the reloaded values equal to the saved ones.
            workbook.SetProperty("Title", "Changed");
            Assert.Equal(list.Items.Select(m => m.Value), Controller.Instance.GetMetadataViewPaneViewModel(false).MetadataListViewModel.Items.Select(m => m.Value));
        }

        [Fact]
        public void ParameterMetadataComesFromHeadersThenIsSavedClearedAndReset()
        {
            var workbook = ActiveWorkbook();
            // true builds one parameter for each header cell of each data sheet, named by sheet
            // and header.
            var model = Controller.Instance.GetMetadataViewPaneViewModel(true);
            Assert.Equal(new[] { "Sheet1 Site", "Sheet1 Depth" }, model.Parameters.Select(p => p.EntityName + " " + p.Name));
            Assert.NotNull(model.StandardUnits);

            model.Parameters[1].Units = "m";
            model.Parameters[1].Type = "number";
            var closed = false;
            model.RequestClose += (sender, e) => closed = true;
            // No parameter field is required here, so the command closes at once.
            model.SaveCommand.Execute(null);
            Assert.True(closed);
            Controller.Instance.SaveMetadata(model);
            // Parameter metadata goes on the same sheet beside the file metadata, with its header
            // row starting at F1.
            Assert.Equal("Parameter Name", workbook.Sheet("Metadata").Range("F1").Value2);
            var saved = workbook.XLGetParameterMetadata();
            Assert.Equal("m", saved[1].Units);
            Assert.Equal("number", saved[1].Type);

            // A third header is added after saving, so the sheet and the saved parameters now
            // differ.
            workbook.Sheet("Sheet1").Put("C1", "Temperature");
            // Clearing empties the saved values (I3 becomes null), but reading back still yields
            // one parameter for each current header, three in all, including the new column.
            workbook.XLClearParameterMetadata();
            Assert.Null(workbook.Sheet("Metadata").Range("I3").Value2);
            Assert.Equal(3, workbook.XLGetParameterMetadata().Count);

            // Saving a model with one parameter removed leaves only one stored, so saving replaces
            // the stored list rather than merging into it.
            model.Parameters.RemoveAt(0);
            Controller.Instance.SaveMetadata(model);
            Assert.Single(workbook.XLGetParameterMetadata());
            // Reset rebuilds the list from the current headers in sheet order and drops earlier
            // edits, so Depth's units go back to empty.
            workbook.XLResetParameterMetadata();
            Assert.Equal(new[] { "Site", "Depth", "Temperature" }, workbook.XLGetParameterMetadata().Select(p => p.Name));
            Assert.Equal(string.Empty, workbook.XLGetParameterMetadata()[1].Units);
        }

        [Fact]
        public void CitationIsMadeFromTheMetadataAndItsIdentifierIsSaved()
        {
            var workbook = ActiveWorkbook();
            // Writes file metadata by name without a view model; only these four fields are given.
            workbook.XLSaveFileMetadata(new[]
            {
                new MetadataDetail { Name = "Title", Value = "Lakes" }, new MetadataDetail { Name = "Creator", Value = "Ana" },
                new MetadataDetail { Name = "Publisher", Value = "Lab" }, new MetadataDetail { Name = "PublicationYear", Value = "2020" }
            });
            var model = Controller.Instance.GetCitationViewModel();
            // The citation is built as Creator (PublicationYear): Title. Publisher.
            Assert.Equal("Ana (2020): Lakes. Lab.", model.Citation);

            // The command turns ShowIdentifier on, and setting Identifier appends it after the
            // publisher with one space.
            model.ShowIdentifierCommand.Execute(null);
            Assert.True(model.ShowIdentifier);
            model.Identifier = "ark:/1";
            Assert.Equal("Ana (2020): Lakes. Lab. ark:/1", model.Citation);
            var closed = false;
            model.RequestClose += (sender, e) => closed = true;
            model.OkCommand.Execute(null);
            Assert.True(closed);
            // OkCommand only closes the dialog; SaveCitation stores the identifier, so a view
            // model rebuilt from the workbook shows it again.
            Controller.Instance.SaveCitation(model);
            Assert.Equal("Ana (2020): Lakes. Lab. ark:/1", Controller.Instance.GetCitationViewModel().Citation);
        }
    }
}
