/*
 * Holds the repositories offered to the user and the one repository whose details are being
 * edited. LoadValues rebuilds the list from the controller and refreshes the edited entry, whose
 * name is kept across the refresh. Assigning that entry loads its saved type, user name, password
 * and agreement state from the controller's cache.
 */
using System.Collections.ObjectModel;
using System.Linq;
using DataUp.Excel.BizLogic;

namespace DataUp.Excel.Addin
{
    public class RepositoryDetailListViewModel : ViewModelBase
    {
        #region Fields
        ObservableCollection<RepositoryDetailsViewModel> repositoryList;
        RepositoryDetailsViewModel repositoryDetailsViewModel; 
        #endregion
        #region Properties
        /// <summary>
        /// The setter raises its change notice before loading cached values. Bindings therefore
        /// switch to the new object first, then receive each cached field through that property's
        /// own notice.
        /// </summary>
        public RepositoryDetailsViewModel RepositoryDetailsViewModel 
        {
            get
            {
                return repositoryDetailsViewModel;
            }
            set
            {
                repositoryDetailsViewModel = value;
                OnNotifyPropertyChanged("RepositoryDetailsViewModel");
                if (this.RepositoryDetailsViewModel != null)
                {
                    this.RepositoryDetailsViewModel.LoadFromCache();
                }
            }
        }
        public ObservableCollection<RepositoryDetailsViewModel> RepositoryList
        {
            get { return repositoryList; }
            set
            {
                repositoryList = value;
                OnNotifyPropertyChanged("RepositoryList");
            } 
        } 
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes new instance of <see cref="RepositoryDetailListViewModel"/> 
        /// </summary>
        public RepositoryDetailListViewModel()
        {
            RepositoryDetailsViewModel = new RepositoryDetailsViewModel();
            RepositoryList = new ObservableCollection<RepositoryDetailsViewModel>();
        }        
        #endregion

        #region Methods
        public void LoadValues()
        {
            // Clearing and refilling the same collection, instead of assigning a new one, keeps
            // existing bindings on RepositoryList attached to it.
            this.RepositoryList.Clear();            
            foreach (RepositoryModel r in Controller.Instance.GetRepositories())
            {
                // List entries carry only the name, the type and the password flag; user names and
                // passwords come from the cache.
                this.RepositoryList.Add(new RepositoryDetailsViewModel { IsPasswordRequired = r.IsPasswordRequired, RepositoryName = r.RepositoryName, RepositoryType = r.RepositoryType });
            }
            if (this.RepositoryDetailsViewModel != null)
            {
                // Clear leaves RepositoryName as it is, so the following cache load restores the
                // last entries for the same repository; whether it needs credentials comes from
                // the list, as the cache does not hold it.
                var listed = this.RepositoryList.FirstOrDefault(r => string.Compare(r.RepositoryName, this.RepositoryDetailsViewModel.RepositoryName, true) == 0);
                this.RepositoryDetailsViewModel.Clear();
                this.RepositoryDetailsViewModel.LoadFromCache();
                // When no listed repository has the kept name, the flag ends up false.
                this.RepositoryDetailsViewModel.IsPasswordRequired = listed != null && listed.IsPasswordRequired;
            }
            else
            {
                // Assigning through the property raises the change notice, so bound views pick up
                // the new object.
                this.RepositoryDetailsViewModel = new RepositoryDetailsViewModel();
                this.RepositoryDetailsViewModel.LoadFromCache();
            }
        } 
        #endregion
    }
}
