/*
 * Checks the add-in's ribbon creation and view-model logic that runs without a workbook: grouping
 * errors by sheet, copying parameter details, and validating and caching repository credentials.
 * Host subclasses ThisAddIn so that CreateRibbonObjects can be called from the test. The last test
 * clears the static credential cache before and after its checks.
 */
using System.Linq;
using DataUp.Excel.Addin;
using DataUp.Excel.BizLogic;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;
using Stubs.Excel;
using Xunit;

namespace DataUp.Tests
{
    /// <summary>
    /// The add-in's start and the view models' own logic.
    /// </summary>
    public class ViewModelTests
    {
        /// <summary>
        /// Asks the add-in for its ribbons, as the host does.
        /// </summary>
        class Host : ThisAddIn
        {
            /// <summary>
            /// Each Host gets a new factory and application through the base constructor.
            /// </summary>
            public Host() : base(new ApplicationFactory(), new ExcelApplication())
            {
            }

            public IRibbonExtension[] Ribbons
            {
                // Each read calls CreateRibbonObjects again rather than returning a stored array.
                get { return CreateRibbonObjects(); }
            }
        }

        [Fact]
        public void HostGetsARibbonWithEveryButton()
        {
            var ribbon = (Ribbon)new Host().Ribbons.Single();
            // Cast throws if any group item is not a button, so the count of nine also asserts
            // that every item is a button.
            var buttons = ribbon.Tabs.Single().Groups.SelectMany(g => g.Items).Cast<RibbonButton>().ToList();
            Assert.Equal(9, buttons.Count);
            Assert.Contains(ribbon.btnFixAllErrors, buttons);
            Assert.Contains(ribbon.btnClearParaMetadata, buttons);
            Assert.Contains(ribbon.btnResetParaMetadata, buttons);
            // Disabling turns the Validate button off, and enabling turns the Post button back on.
            ribbon.DisableCustomTaskPaneButtons();
            Assert.False(ribbon.btnValidate.Enabled);
            ribbon.EnableCustomTaskPaneButtons();
            Assert.True(ribbon.btnPostRepository.Enabled);
        }

        [Fact]
        public void UpdateGroupsErrorsPerControlAndSheet()
        {
            // Sheet names match regardless of case, so the error on 'data' joins the Data sheet.
            // Gone is not in the sheet list and gets no entry, while Clean is listed and shows
            // zero errors.
            var pane = new ErrorPaneViewModel();
            pane.Update(new[]
            {
                new ErrorDetail { ControlName = "Blank Cells", SheetName = "Data", ErrorAddress = "$A$2" },
                new ErrorDetail { ControlName = "Comments", SheetName = "Data", ErrorAddress = "$B$1", IsRemovable = true },
                new ErrorDetail { ControlName = "Blank Cells", SheetName = "data", ErrorAddress = "$C$3" },
                new ErrorDetail { ControlName = "Comments", SheetName = "Gone", ErrorAddress = "$A$1", IsRemovable = true }
            }, new[] { "Data", "Clean" });

            // Remove-all is enabled because at least one listed error is removable.
            Assert.True(pane.EnableRemoveAll);
            var sheets = pane.SheetDetails.Cast<SheetViewModel>().ToList();
            Assert.Equal(new[] { "Data", "Clean" }, sheets.Select(s => s.SheetName));
            Assert.Equal(0, sheets[1].TotalErrorCount);
            var errors = sheets[0].Errors;
            Assert.Equal(new[] { "Comments", "Blank Cells", "Blank Cells" }, errors.Select(e => e.Title));
            // Errors of one control on one sheet are merged into a comma-separated address list,
            // and the display form drops the dollar signs.
            Assert.Equal("$A$2,$C$3", errors[1].ErrorAddress);
            Assert.Equal("A2,C3", errors[1].DisplayErrorAddress);

            // With no errors, remove-all turns off and the sheet list is rebuilt from the new
            // names only.
            pane.Update(new ErrorDetail[0], new[] { "Data" });
            Assert.False(pane.EnableRemoveAll);
            Assert.Single(pane.SheetDetails);
        }

        [Fact]
        public void SetValuesFromTrimsNamesAndCreatesAModel()
        {
            // SetValuesFrom is called on a null reference without throwing, so it is an extension
            // method that creates a model when it is given none. It trims the entity name and name
            // but keeps the description as given.
            var model = ((ParameterMetadataViewModel)null).SetValuesFrom(new ParameterDetail { EntityName = " Data ", Name = " Depth ", Description = " m below ", Type = "number", Units = "m" });
            Assert.Equal("Data", model.EntityName);
            Assert.Equal("Depth", model.Name);
            Assert.Equal(" m below ", model.Description);
            Assert.Equal("m", model.Units);
            // A null name stays null instead of becoming an empty string.
            Assert.Null(model.SetValuesFrom(new ParameterDetail()).Name);
        }

        [Fact]
        public void RepositoryDetailsNeedCredentialsOnlyWhenRequired()
        {
            // Without IsPasswordRequired, a name and an accepted agreement are enough, and the
            // indexer reports no error for UserName.
            var details = new RepositoryDetailsViewModel { RepositoryName = "Repo", IsAgreementAccepted = true };
            Assert.True(details.IsValid());
            Assert.Null(details["UserName"]);
            // Requiring a password makes user name and password both mandatory, and a password of
            // only a space counts as missing.
            details.IsPasswordRequired = true;
            Assert.False(details.IsValid());
            Assert.Equal("User name is required.", details["UserName"]);
            Assert.Equal("User password is required.", details["UserPassword"]);
            details.UserName = "user";
            details.UserPassword = " ";
            Assert.False(details.IsValid());
            details.UserPassword = "secret";
            Assert.True(details.IsValid());
            // The agreement must be accepted whatever the credentials are.
            details.IsAgreementAccepted = false;
            Assert.False(details.IsValid());
            details.RepositoryName = " ";
            Assert.Equal("Repository Name is required.", details["RepositoryName"]);
        }

        [Fact]
        public void RepositoryDetailsAreCachedByNameIgnoringCase()
        {
            // The cache is static, so it is emptied before and after the checks to keep other
            // tests independent.
            Controller.CacheRepositoryDetails.Clear();
            new RepositoryDetailsViewModel { RepositoryName = "Repo", RepositoryType = "T", UserName = "user", UserPassword = "secret", IsAgreementAccepted = true }.UpdateCache();
            // Entries are keyed by repository name ignoring case, so the second call replaces the
            // first, including its spelling of the name.
            new RepositoryDetailsViewModel { RepositoryName = "REPO", UserName = "other" }.UpdateCache();
            Assert.Single(Controller.CacheRepositoryDetails);
            Assert.Equal("REPO", Controller.CacheRepositoryDetails[0].RepositoryName);

            var details = new RepositoryDetailsViewModel { RepositoryName = "repo", IsPasswordRequired = true };
            // The lookup for 'repo' finds the replacing entry, and IsAgreementAccepted comes out
            // false like that entry, which never set it.
            details.LoadFromCache();
            Assert.Equal("other", details.UserName);
            Assert.False(details.IsAgreementAccepted);
            // Clear empties the credentials and the password requirement but keeps the repository
            // name.
            details.Clear();
            Assert.Equal("repo", details.RepositoryName);
            Assert.Equal(string.Empty, details.UserName);
            Assert.False(details.IsPasswordRequired);
            Controller.CacheRepositoryDetails.Clear();
        }
    }
}
