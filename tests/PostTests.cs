/*
 * Drives the post wizard and the repository calls against a RepositoryServer created for each test
 * instance and disposed in Dispose, together with the folder it writes posts to. xUnit makes a new
 * class instance for each test, so each test gets a fresh server, a fresh workbook and an emptied
 * Controller.CacheRepositoryDetails. That cache is static and would otherwise carry credentials
 * from one test to the next. A test picks the single listed repository, enters credentials and
 * accepts the agreement, then steps through Metadata to Post. It then calls Controller.Post and
 * checks the status code, the wizard's identifier and what the server stored.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using DataUp.Excel.Addin;
using DataUp.Excel.Common;
using Stubs.Excel;
using Stubs.Repository;
using Xunit;

namespace DataUp.Tests
{
    /// <summary>
    /// Posting to the repository stand-in, which listens where Repositories.xml points.
    /// </summary>
    public class PostTests : IDisposable
    {
        /// <summary>
        /// The port and credentials must match the repository the Controller lists and what the
        /// tests type in; a new Guid in the folder name keeps runs from sharing files.
        /// </summary>
        readonly RepositoryServer server = new RepositoryServer(8765, "user", "secret", Path.Combine(Path.GetTempPath(), "dataup-posts-" + Guid.NewGuid()));
        readonly ExcelWorkbook workbook;

        public PostTests()
        {
            // Clearing the static cache first keeps credentials saved by another test out of this
            // wizard.
            Controller.CacheRepositoryDetails.Clear();
            var application = new ExcelApplication();
            workbook = application.AddWorkbook();
            // The comma inside the first data value checks that the posted CSV quotes it.
            workbook.Sheet("Sheet1").Put("A1", "Site", "Depth").Put("A2", "North, upper", 10);
            // These properties feed the default file metadata; Company supplies the publisher, as
            // the B5 check in the post test shows.
            workbook.SetProperty("Title", "Lakes");
            workbook.SetProperty("Author", "Ana");
            workbook.SetProperty("Comments", "Depths");
            workbook.SetProperty("Company", "Lab");
            ThisAddIn.ExcelApplication = application;
        }

        public void Dispose()
        {
            server.Dispose();
            // The folder and its contents are deleted after the server is disposed.
            Directory.Delete(server.Folder, true);
            Controller.CacheRepositoryDetails.Clear();
        }

        /// <summary>
        /// Walks the wizard to its Post step with the given password.
        /// </summary>
        static PostWizardViewModel WizardAtPost(string password)
        {
            var wizard = Controller.Instance.GetPostWizardViewModel();
            var list = wizard.RepositoryDetailListViewModel;
            list.RepositoryDetailsViewModel = list.RepositoryList.Single();
            list.RepositoryDetailsViewModel.UserName = "user";
            list.RepositoryDetailsViewModel.UserPassword = password;
            list.RepositoryDetailsViewModel.IsAgreementAccepted = true;
            // The first Next leaves Repository and the second leaves Metadata; a wrong password
            // still passes both, because it is only checked when Post contacts the server.
            wizard.NextCommand.Execute(null);
            wizard.NextCommand.Execute(null);
            Assert.Equal(WizardSteps.Post, wizard.CurrentStep);
            return wizard;
        }

        [Fact]
        public void RepositoriesAreListedAndTheirAgreementFetched()
        {
            // Single also asserts that exactly one repository is configured.
            var repository = Controller.Instance.GetRepositories().Single();
            Assert.Equal("Local Repository", repository.RepositoryName);
            Assert.True(repository.IsPasswordRequired);
            // The agreement is found even though the name given here differs from the listed one
            // in case.
            Assert.Equal(RepositoryServer.Agreement, Controller.Instance.GetUserAgreement("local repository"));

            var details = new RepositoryDetailsViewModel { RepositoryName = "Local Repository" };
            // The command fetches the agreement for its RepositoryName and turns ShowUserAgreement
            // on.
            details.GetUserAgreementCommand.Execute(null);
            Assert.True(details.ShowUserAgreement);
            Assert.Equal(RepositoryServer.Agreement, details.UserAgreement);
        }

        [Fact]
        public void WizardMovesOnOnlyFromCompleteSteps()
        {
            var wizard = Controller.Instance.GetPostWizardViewModel();
            var list = wizard.RepositoryDetailListViewModel;
            Assert.True(wizard.Steps[0].IsCurrent);
            // The first step offers Next but not Back, and the third step offers Post.
            Assert.True(wizard.Steps[0].ShowNext && !wizard.Steps[0].ShowBack && wizard.Steps[2].ShowPost);
            list.RepositoryDetailsViewModel = list.RepositoryList.Single();
            // LoadValues runs with the cache empty, so no user name or password gets filled in.
            list.LoadValues();
            list.RepositoryDetailsViewModel.IsAgreementAccepted = true;
            // The repository requires a password, so Next stays on Repository and the metadata
            // step stays disabled.
            wizard.NextCommand.Execute(null);
            Assert.Equal(WizardSteps.Repository, wizard.CurrentStep);
            Assert.False(wizard.Steps[1].IsEnabled);

            list.RepositoryDetailsViewModel.UserName = "user";
            list.RepositoryDetailsViewModel.UserPassword = "secret";
            wizard.NextCommand.Execute(null);
            Assert.Equal(WizardSteps.Metadata, wizard.CurrentStep);
            Assert.True(wizard.Steps[0].IsComplete && wizard.Steps[1].IsEnabled && wizard.Steps[1].IsCurrent && !wizard.Steps[0].IsCurrent);
            // Leaving the Repository step stored the entered credentials in the static cache.
            Assert.Equal("user", Controller.CacheRepositoryDetails.Single().UserName);

            // A Publisher of only a space counts as missing, so Next stays on Metadata.
            wizard.MetadataListViewModel.Items.Single(m => m.Name == "Publisher").Value = " ";
            wizard.NextCommand.Execute(null);
            Assert.Equal(WizardSteps.Metadata, wizard.CurrentStep);
            wizard.MetadataListViewModel.Items.Single(m => m.Name == "Publisher").Value = "Lab";
            wizard.NextCommand.Execute(null);
            Assert.Equal(WizardSteps.Post, wizard.CurrentStep);
            // Back moves one step without any validation.
            wizard.BackCommand.Execute(null);
            Assert.Equal(WizardSteps.Metadata, wizard.CurrentStep);
        }

        [Fact]
        public void PostStoresTheWorkbookAndSavesTheReturnedIdentifier()
        {
            var wizard = WizardAtPost("secret");
            // Post returns the server's status code; on OK the wizard takes the returned
            // identifier and shows it.
            Assert.Equal(HttpStatusCode.OK, Controller.Instance.Post(wizard));
            Assert.Equal("ark:/99999/local1", wizard.Identifier);
            Assert.True(wizard.ShowIdentifier);
            // The identifier is also written to B7 of the Metadata sheet, next to the file
            // metadata taken from the properties.
            Assert.Equal("ark:/99999/local1", workbook.Sheet("Metadata").Range("B7").Value2);
            Assert.Equal("Lab", workbook.Sheet("Metadata").Range("B5").Value2);

            // The server keeps the first post as 1.xml; gathering every element's text lets these
            // checks find the CSV body, the title and the header without relying on the layout.
            var stored = XDocument.Load(Path.Combine(server.Folder, "1.xml")).Descendants().Select(e => e.Value).ToList();
            // Rows are joined with CRLF and the value holding a comma is quoted.
            Assert.Contains("Site,Depth\r\n\"North, upper\",10", stored);
            Assert.Contains("Lakes", stored);
            Assert.Contains("Depth", stored);
        }

        [Fact]
        public void PostIsRefusedWhileMandatoryErrorsRemain()
        {
            // Text placed below the number in the Depth column creates the error that blocks this
            // post.
            workbook.Sheet("Sheet1").Put("B3", "deep");
            var wizard = WizardAtPost("secret");
            // PreconditionFailed comes from the add-in before anything is sent: the server folder
            // stays empty and the wizard carries a message.
            Assert.Equal(HttpStatusCode.PreconditionFailed, Controller.Instance.Post(wizard));
            Assert.NotNull(wizard.Message);
            Assert.Empty(Directory.GetFiles(server.Folder));
        }

        [Fact]
        public void WrongCredentialsAreAnswered401ThenNewOnesPost()
        {
            var wizard = WizardAtPost("wrong");
            // The server rejects the wrong password and no identifier is shown.
            Assert.Equal(HttpStatusCode.Unauthorized, Controller.Instance.Post(wizard));
            Assert.False(wizard.ShowIdentifier);

            // The credentials view model is loaded from the cache, so it still holds the wrong
            // password, and it lists the repository names.
            var credentials = Controller.Instance.GetRepositoryViewModel("Local Repository");
            Assert.Equal("wrong", credentials.UserPassword);
            Assert.Equal(new[] { "Local Repository" }, credentials.Repositories);
            credentials.UserPassword = "secret";
            var closed = false;
            credentials.RequestClose += (sender, e) => closed = true;
            // The command only closes the dialog; UpdateCache then stores the new password, so the
            // same wizard posts successfully.
            credentials.PostFileCommand.Execute(null);
            Assert.True(closed);
            Controller.Instance.UpdateCache(credentials);
            Assert.Equal(HttpStatusCode.OK, Controller.Instance.Post(wizard));
        }
    }
}
