/*
 * Carries out the add-in's commands on Excel's active workbook, which the Workbook property reads
 * again on each use. Ribbon clicks, wired in Initialize, and view-model commands, which reach the
 * shared object through Instance, end in methods here that call extension methods on the workbook.
 * Validate rebuilds the task pane's error list after any removal. The metadata and citation
 * windows get a model, have its RequestClose hooked to the window, and are saved only when the
 * modal dialog returns true. Repository lookups merge the entries of Repositories.xml with the
 * static cache of details entered this session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using DataUp.Excel.BizLogic;
using DataUp.Excel.Common;
using Microsoft.Office.Interop.Excel;

namespace DataUp.Excel.Addin
{
    /// <summary>
    /// Carries out the ribbon's and the task pane's commands on the active workbook. The windows
    /// are only touched in the Show methods; the work behind them is in plain methods.
    /// </summary>
    public class Controller
    {
        #region Fields
        /// <summary>
        /// Created on the first read of Instance and kept after that; the view models reach the
        /// controller only through that property.
        /// </summary>
        private static Controller instance;
        /// <summary>
        /// Static, so it outlives any one Controller; GetRepository finds entries here by name,
        /// ignoring case, and copies their credentials and agreement flag onto what it returns.
        /// </summary>
        private static readonly List<RepositoryModel> cacheRepositoryDetails = new List<RepositoryModel>();
        private readonly ErrorPaneViewModel errorPaneViewModel = new ErrorPaneViewModel();
        private Ribbon ribbon;
        #endregion

        #region Properties
        public static Controller Instance
        {
            get { return instance ?? (instance = new Controller()); }
        }

        /// <summary>
        /// The repository details the user has entered in this session.
        /// </summary>
        public static List<RepositoryModel> CacheRepositoryDetails
        {
            get { return cacheRepositoryDetails; }
        }

        public ErrorPaneViewModel ErrorPaneViewModel
        {
            get { return errorPaneViewModel; }
        }

        /// <summary>
        /// Because this is read on each use, a command acts on whichever workbook is active at that
        /// moment.
        /// </summary>
        private static _Workbook Workbook
        {
            get { return ThisAddIn.ExcelApplication.ActiveWorkbook; }
        }
        #endregion

        /// <summary>
        /// Binds the task pane to the error pane and the ribbon's events to their commands.
        /// </summary>
        internal void Initialize(WorkspaceControl taskPane, Ribbon ribbon)
        {
            taskPane.DataContext = this.errorPaneViewModel;
            // Until this runs the ribbon is null: EnableButtons then does nothing, and Post always
            // runs its mandatory-error check.
            this.ribbon = ribbon;
            // Each handler reads Workbook when it fires, so it acts on the workbook active at
            // click time.
            ribbon.ValidateClicked += (sender, e) => Validate();
            ribbon.FixAllErrorsClicked += (sender, e) => FixAllErrors();
            ribbon.GenerateMetadataClicked += (sender, e) => ShowMetadata(false);
            ribbon.GenerateParaMetaDataClicked += (sender, e) => ShowMetadata(true);
            ribbon.ClearParameterMetaDataClicked += (sender, e) => Workbook.XLClearParameterMetadata();
            ribbon.ResetParameterMetaDataClicked += (sender, e) => Workbook.XLResetParameterMetadata();
            ribbon.GenerateCitationClicked += (sender, e) => ShowCitation();
            ribbon.PostToRepositoryClicked += (sender, e) => ShowPostWizard();
        }

        #region Best practices
        /// <summary>
        /// Checks the workbook and shows its errors, a summary first, in the task pane.
        /// </summary>
        public void Validate()
        {
            // Buttons go off for the check and come back in the finally block, so they return even
            // when Check throws.
            EnableButtons(false);
            try
            {
                var errors = Workbook.Check();
                // The summary is inserted at index 0 after Update runs, so it sits at the top of
                // SheetDetails whatever Update put there. For 5 errors of which 2 are Mandatory,
                // it shows 5 and 2.
                errorPaneViewModel.Update(errors, Workbook.GetSheetNames().Values);
                errorPaneViewModel.SheetDetails.Insert(0, new SummaryViewModel
                {
                    TotalErrorCount = errors.Count,
                    MandatoryErrorCount = errors.Count(e => e.Category == ErrorCategory.Mandatory)
                });
            }
            finally
            {
                EnableButtons(true);
            }
        }

        /// <summary>
        /// Goes to an error: a kind that names one item gets the first address of the group.
        /// </summary>
        public bool SelectError(ErrorDetailViewModel error)
        {
            // Split yields at least one element, so [0] does not throw for a non-null address:
            // "A1,B2,C3" gives "A1". Only comments, charts, tables and pictures use this first
            // item; the other kinds get the whole address, and an empty sheet gets only the sheet
            // name.
            var first = error.ErrorAddress.Split(',')[0];
            switch (error.Title)
            {
                case BestPracticeCheck.Comments: return Workbook.XLSelectComment(first, error.SheetName);
                case BestPracticeCheck.MergedCells: return Workbook.XLSelectRange(error.ErrorAddress, error.SheetName);
                case BestPracticeCheck.ColourCodedCells: return Workbook.XLSelectColourCoded(error.ErrorAddress, error.SheetName);
                case BestPracticeCheck.Charts: return Workbook.XLSelectChart(first, error.SheetName);
                case BestPracticeCheck.Tables: return Workbook.XLSelectTables(first, error.SheetName);
                case BestPracticeCheck.Pictures: return Workbook.XLSelectShape(first, error.SheetName);
                case BestPracticeCheck.BlankCells: return Workbook.XLSelectBlank(error.ErrorAddress, error.SheetName);
                case BestPracticeCheck.MixedTypes: return Workbook.XLSelectMixedType(error.ErrorAddress, error.SheetName);
                case BestPracticeCheck.NonContiguousData: return Workbook.XLSelectNonContiguous(error.ErrorAddress, error.SheetName);
                case BestPracticeCheck.Commas: return Workbook.XLSelectComma(error.ErrorAddress, error.SheetName);
                case BestPracticeCheck.SpecialCharacters: return Workbook.XLSelectSpecialChar(error.ErrorAddress, error.SheetName);
                case BestPracticeCheck.EmptySheet: return Workbook.XLSelectSheet(error.SheetName);
            }
            // A title matching no case selects nothing and reports false.
            return false;
        }

        /// <summary>
        /// Removes each checked removable kind of error from the sheet, then checks again.
        /// </summary>
        public void RemoveSelected(SheetViewModel sheet)
        {
            // Only errors that are both checked and removable are taken, copied to a list before
            // the loop. Each removal is given just the sheet name, not the error's addresses, and
            // a checked error of a kind with no case here is left alone.
            foreach (var error in sheet.Errors.Where(e => e.IsChecked && e.IsRemovable).ToList())
            {
                switch (error.Title)
                {
                    case BestPracticeCheck.Comments: Workbook.XLRemoveComments(sheet.SheetName); break;
                    case BestPracticeCheck.MergedCells: Workbook.XLRemoveMergedCells(sheet.SheetName); break;
                    case BestPracticeCheck.ColourCodedCells: Workbook.XLRemoveColourCells(sheet.SheetName); break;
                    case BestPracticeCheck.Charts: Workbook.XLRemoveCharts(sheet.SheetName); break;
                    case BestPracticeCheck.Tables: Workbook.XLRemoveTables(sheet.SheetName); break;
                    case BestPracticeCheck.Pictures: Workbook.XLRemoveShapes(sheet.SheetName); break;
                    case BestPracticeCheck.EmptySheet: Workbook.XLRemoveSheet(sheet.SheetName); break;
                }
            }
            // Runs once, after all removals, so the pane lists what remains.
            Validate();
        }

        /// <summary>
        /// Removes every removable kind of error from the whole workbook, then checks again.
        /// </summary>
        public void FixAllErrors()
        {
            // Read once so all six removals act on the same workbook; unlike RemoveSelected, this
            // leaves empty sheets in place.
            var workbook = Workbook;
            workbook.XLRemoveComments();
            workbook.XLRemoveColourCells();
            workbook.XLRemoveMergedCells();
            workbook.XLRemoveCharts();
            workbook.XLRemoveTables();
            workbook.XLRemoveShapes();
            Validate();
        }

        private void EnableButtons(bool enabled)
        {
            if (ribbon == null)
                return;
            if (enabled)
                ribbon.EnableCustomTaskPaneButtons();
            else
                ribbon.DisableCustomTaskPaneButtons();
        }
        #endregion

        #region Metadata
        /// <summary>
        /// The metadata window's model: the file metadata, or the parameter metadata with the
        /// standard units.
        /// </summary>
        public MetadataViewPaneViewModel GetMetadataViewPaneViewModel(bool parameters)
        {
            // Only one half is filled. In parameter mode MetadataListViewModel stays null, which
            // is why MetadataViewPaneViewModel.Save tests IsParameterMetadata before calling
            // IsValid on it.
            var model = new MetadataViewPaneViewModel { IsParameterMetadata = parameters };
            if (parameters)
            {
                model.StandardUnits = Helper.GetStandardUnits();
                foreach (var parameter in Workbook.XLGetParameterMetadata())
                {
                    model.Parameters.Add(new ParameterMetadataViewModel().SetValuesFrom(parameter));
                }
            }
            else
            {
                model.MetadataListViewModel = new MetadataListViewModel(Workbook.XLGetFileMetadata());
            }
            return model;
        }

        /// <summary>
        /// Saves what the metadata window holds to the Metadata sheet.
        /// </summary>
        public void SaveMetadata(MetadataViewPaneViewModel model)
        {
            if (model.IsParameterMetadata)
            {
                // Copies the six edited fields of each row into a new ParameterDetail; Select is
                // lazy, so the copying runs only when the sequence is enumerated.
                Workbook.XLSaveParameterMetadata(model.Parameters.Select(p => new ParameterDetail
                {
                    EntityName = p.EntityName,
                    EntityDescription = p.EntityDescription,
                    Name = p.Name,
                    Description = p.Description,
                    Type = p.Type,
                    Units = p.Units
                }));
            }
            else
            {
                Workbook.XLSaveFileMetadata(model.MetadataListViewModel.Items);
            }
        }

        private void ShowMetadata(bool parameters)
        {
            var model = GetMetadataViewPaneViewModel(parameters);
            var window = new MetadataViewPane { Model = model };
            // Hooked before ShowDialog, which blocks until the window closes; the model's
            // SaveCommand closes the window through this event.
            model.RequestClose += window.OnRequestClose;
            // ShowDialog returns a nullable bool; only true saves, so a window closed any other
            // way discards the edits.
            if (window.ShowDialog() == true)
            {
                SaveMetadata(model);
            }
        }
        #endregion

        #region Citation
        public GenerateCitationPaneViewModel GetCitationViewModel()
        {
            // The model keeps this list itself, so edits made through its Identifier land in the
            // list SaveCitation writes back.
            return new GenerateCitationPaneViewModel(Workbook.XLGetFileMetadata());
        }

        /// <summary>
        /// Saves the citation window's identifier into the file metadata.
        /// </summary>
        public void SaveCitation(GenerateCitationPaneViewModel model)
        {
            Workbook.XLSaveFileMetadata(model.FileMetadata);
        }

        private void ShowCitation()
        {
            var model = GetCitationViewModel();
            var window = new GenerateCitationViewPane { Model = model };
            model.RequestClose += window.OnRequestClose;
            if (window.ShowDialog() == true)
            {
                SaveCitation(model);
            }
        }
        #endregion

        #region Repositories and post
        /// <summary>
        /// The repositories listed in Repositories.xml beside the add-in.
        /// </summary>
        public List<RepositoryModel> GetRepositories()
        {
            // RepositoryClient.GetRepositories is called anew each time, with the file taken from
            // the folder of the add-in's own assembly; nothing is kept here between calls.
            var folder = Path.GetDirectoryName(typeof(Controller).Assembly.Location);
            return RepositoryClient.GetRepositories(Path.Combine(folder, "Repositories.xml"));
        }

        /// <summary>
        /// The user agreement of the named repository, or the reason it could not be fetched.
        /// </summary>
        public string GetUserAgreement(string repositoryName)
        {
            try
            {
                // Only WebException is caught. Its message is logged and returned in place of the
                // agreement, so callers get a string either way; other exceptions reach the
                // caller.
                return RepositoryClient.GetAgreement(GetRepository(repositoryName));
            }
            catch (WebException exception)
            {
                Logger.LogException(exception);
                return exception.Message;
            }
        }

        public PostWizardViewModel GetPostWizardViewModel()
        {
            var repositories = new RepositoryDetailListViewModel();
            repositories.LoadValues();
            return new PostWizardViewModel(repositories, new MetadataListViewModel(Workbook.XLGetFileMetadata()));
        }

        /// <summary>
        /// Posts the workbook to the repository chosen in the wizard: OK with the new identifier
        /// stored in the file metadata and shown; Unauthorized for wrong credentials;
        /// PreconditionFailed while mandatory best-practice errors remain.
        /// </summary>
        public HttpStatusCode Post(PostWizardViewModel model)
        {
            // The finally block turns the buttons back on at every exit, including the early
            // PreconditionFailed return.
            EnableButtons(false);
            try
            {
                // The check is skipped only when a ribbon exists and IsSuppressCSVCheck is set. A
                // single Mandatory error stops the post before anything is saved or sent.
                if ((ribbon == null || !ribbon.IsSuppressCSVCheck) && Workbook.Check().Any(e => e.Category == ErrorCategory.Mandatory))
                {
                    model.Message = "Fix the mandatory best-practice errors before posting.";
                    return HttpStatusCode.PreconditionFailed;
                }
                // Saved before XLGetPostDetail reads the workbook, so the posted file carries the
                // wizard's metadata. After the repository answers, the returned identifier is
                // written in and saved a second time.
                Workbook.XLSaveFileMetadata(model.MetadataListViewModel.Items);
                model.Identifier = RepositoryClient.Post(GetRepository(model.RepositoryDetailListViewModel.RepositoryDetailsViewModel.RepositoryName), Workbook.XLGetPostDetail());
                // First needs an item named exactly Identifier. Without one it throws
                // InvalidOperationException, which the WebException handler does not catch, though
                // the finally block still runs.
                model.MetadataListViewModel.Items.First(m => m.Name == "Identifier").Value = model.Identifier;
                Workbook.XLSaveFileMetadata(model.MetadataListViewModel.Items);
                // Clears the message of an earlier refused attempt, such as an Unauthorized one
                // that PostFile retried.
                model.Message = null;
                model.ShowIdentifier = true;
                return HttpStatusCode.OK;
            }
            catch (WebException exception)
            {
                Logger.LogException(exception);
                // A WebException carrying an HTTP response yields that status, for example 401
                // Unauthorized, which makes PostFile ask for credentials. One with no response, as
                // when no connection is made, yields ServiceUnavailable.
                var response = exception.Response as HttpWebResponse;
                model.Message = exception.Message;
                return response != null ? response.StatusCode : HttpStatusCode.ServiceUnavailable;
            }
            finally
            {
                EnableButtons(true);
            }
        }

        /// <summary>
        /// The credentials window's model, filled from the cached details of the repository.
        /// </summary>
        public RepositoryViewModel GetRepositoryViewModel(string repositoryName)
        {
            var model = new RepositoryViewModel { Repositories = GetRepositories().Select(r => r.RepositoryName).ToList() };
            model.Update(GetRepository(repositoryName));
            return model;
        }

        /// <summary>
        /// Stores the credentials entered in the credentials window in the cache.
        /// </summary>
        public void UpdateCache(RepositoryViewModel model)
        {
            var details = new RepositoryDetailsViewModel { RepositoryName = model.RepositoryName };
            // LoadFromCache runs before the two assignments, so the user name and password just
            // entered win over whatever it loads.
            details.LoadFromCache();
            details.UserName = model.UserName;
            details.UserPassword = model.UserPassword;
            details.UpdateCache();
        }

        /// <summary>
        /// A repository of Repositories.xml, with the details cached for it.
        /// </summary>
        private RepositoryModel GetRepository(string repositoryName)
        {
            // Names match ignoring case, so "repo" finds an entry listed as "REPO". A name that is
            // not listed gives a new model holding only that name, so the result is never null.
            var repository = GetRepositories().Find(r => string.Compare(r.RepositoryName, repositoryName, true) == 0) ?? new RepositoryModel { RepositoryName = repositoryName };
            var cached = CacheRepositoryDetails.Find(c => string.Compare(c.RepositoryName, repositoryName, true) == 0);
            // The cached user name, password and agreement flag replace the listed entry's own;
            // with no cache entry the file's values stand.
            if (cached != null)
            {
                repository.UserName = cached.UserName;
                repository.UserPassword = cached.UserPassword;
                repository.IsAgreementAccepted = cached.IsAgreementAccepted;
            }
            return repository;
        }

        private void ShowPostWizard()
        {
            var model = GetPostWizardViewModel();
            var window = new PostWizard { Model = model };
            model.RequestClose += window.OnRequestClose;
            // The result is ignored because posting happens from the wizard's PostCommand while
            // the dialog is open.
            window.ShowDialog();
        }

        /// <summary>
        /// Posts, asking for the credentials again while the repository refuses them.
        /// </summary>
        internal void PostFile(PostWizardViewModel model)
        {
            // Repeats while the repository answers Unauthorized. Any other result, OK and
            // PreconditionFailed included, ends the loop and leaves its outcome in the model's
            // Message and ShowIdentifier. Cancelling the credentials window also ends it, with the
            // Unauthorized message still shown.
            while (Post(model) == HttpStatusCode.Unauthorized)
            {
                var credentials = GetRepositoryViewModel(model.RepositoryDetailListViewModel.RepositoryDetailsViewModel.RepositoryName);
                var window = new UserCredentials { Model = credentials };
                credentials.RequestClose += window.OnRequestClose;
                if (window.ShowDialog() != true)
                    break;
                // Cached before the loop posts again for the same repository name.
                UpdateCache(credentials);
            }
        }
        #endregion
    }
}
