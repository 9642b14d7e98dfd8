/*
 * View model for the repository form: it holds the chosen repository name and type, the user's
 * credentials and the agreement state. It also exposes a command that fetches the repository's
 * user agreement text from the controller. LoadFromCache and UpdateCache copy the type, user name,
 * password and agreement flag between this object and the controller's shared cache list, matching
 * entries by repository name ignoring case. IsValid decides whether the form is complete, while
 * the IDataErrorInfo indexer gives per-field messages to bindings. The password flag is not kept
 * in the cache, so callers set it from elsewhere.
 */
using System;
using System.ComponentModel;
using DataUp.Excel.BizLogic;
using System.Windows.Input;

namespace DataUp.Excel.Addin
{
    public class RepositoryDetailsViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Fields
        string repositoryName;
        string repositoryType;
        string userName;
        string userPassword;
        /// <summary>
        /// Starts false, so only the agreement and the repository name are needed until a caller
        /// marks the repository as needing credentials.
        /// </summary>
        bool isPasswordRequired = false;
        bool isAgreementAccepted;
        bool showUserAgreement;
        string userAgreement;
        ICommand getUserAgreementCommand; 
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the repository name.
        /// </summary>
        public string RepositoryName
        {
            get { return repositoryName; }
            set
            {
                repositoryName = value;
                OnNotifyPropertyChanged("RepositoryName");
            }
        }
        /// <summary>
        /// Gets or sets the repository type.
        /// </summary>
        public string RepositoryType
        {
            get { return repositoryType; }
            set
            {
                repositoryType = value;
                OnNotifyPropertyChanged("RepositoryType");
            }
        }
        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                OnNotifyPropertyChanged("UserName");
            }
        }
        /// <summary>
        /// Gets or sets the user password.
        /// </summary>
        public string UserPassword
        {
            get { return userPassword; }
            set
            {
                userPassword = value;
                OnNotifyPropertyChanged("UserPassword");
            }
        }
        /// <summary>
        /// Gets or sets whether password is required.
        /// </summary>
        public bool IsPasswordRequired
        {
            get { return isPasswordRequired; }
            set
            {
                isPasswordRequired = value;
                OnNotifyPropertyChanged("IsPasswordRequired");
            }
        }
        /// <summary>
        /// Gets or sets whether the user agreement is accepted.
        /// </summary>
        public bool IsAgreementAccepted
        {
            get { return isAgreementAccepted; }
            set
            {
                isAgreementAccepted = value;
                OnNotifyPropertyChanged("IsAgreementAccepted");
            }
        }
        /// <summary>
        /// Gets or sets whether to show the user agreement.
        /// </summary>
        public bool ShowUserAgreement
        {
            get { return showUserAgreement; }
            set
            {
                showUserAgreement = value;
                OnNotifyPropertyChanged("ShowUserAgreement");
            }
        }

        /// <summary>
        /// Gets or sets the repository user agrreement.
        /// </summary>
        public string UserAgreement
        {
            get { return userAgreement; }
            set
            {
                userAgreement = value;
                OnNotifyPropertyChanged("UserAgreement");
            }
        }
        public ICommand GetUserAgreementCommand
        {
            get { return getUserAgreementCommand; }
            set
            {
                // Notifies only when a different command instance is assigned.
                if (getUserAgreementCommand != value)
                {
                    getUserAgreementCommand = value;
                    OnNotifyPropertyChanged("GetUserAgreementCommand");
                }
            }
        }
        #endregion
        #region Constructors
        public RepositoryDetailsViewModel()
        {
            // Creating the command here puts it in place before any view binds to the new
            // instance.
            InitCommands();
        }
        #endregion
        #region Methods
        /// <summary>
        /// Initiates the commands used in view model.
        /// </summary>
        private void InitCommands()
        {
            this.GetUserAgreementCommand = new DelegateCommand(GetUserAgreement);
        }
        /// <summary>
        /// Gets repository user agreement.
        /// </summary>
        private void GetUserAgreement()
        {
            // With a blank name nothing is fetched and the agreement panel stays hidden. Otherwise
            // the text is set before the panel is shown, so the panel appears already filled.
            if (!string.IsNullOrWhiteSpace(this.RepositoryName))
            {
                this.UserAgreement = Controller.Instance.GetUserAgreement(this.RepositoryName);
                ShowUserAgreement = true;
            }
        }
        /// <summary>
        /// Load repository from cache data.
        /// </summary>
        public void LoadFromCache()
        {
            // RepositoryName is only read here, and IsPasswordRequired and ShowUserAgreement are
            // left alone. When no entry matches, every field keeps its current value.
            var details = Controller.CacheRepositoryDetails.Find(c => String.Compare(c.RepositoryName, RepositoryName, true) == 0);
            if (details != null)
            {
                RepositoryType = details.RepositoryType;
                UserName = details.UserName;
                UserPassword = details.UserPassword;
                IsAgreementAccepted = details.IsAgreementAccepted;
            }
        }
        /// <summary>
        /// Clears all the values in this <see cref="RepositoryDetailsViewModel"/>.
        /// </summary>
        public void Clear()
        {
            // RepositoryName and UserAgreement are kept, so a later LoadFromCache can still find
            // the entry for the same repository.
            this.RepositoryType = string.Empty;
            this.UserName = string.Empty;
            this.UserPassword = string.Empty;
            this.IsAgreementAccepted = false;
            this.IsPasswordRequired = false;
            this.ShowUserAgreement = false;
        }
        /// <summary>
        /// Updates the cached repository with the user entered values.
        /// </summary>
        public void UpdateCache()
        {
            var cachedRepository = Controller.CacheRepositoryDetails.Find(c => string.Compare(c.RepositoryName, this.RepositoryName, true) == 0);
            // A repository not yet cached gets a new entry appended to the shared list. Later
            // LoadFromCache calls for that name will then find it.
            if (cachedRepository == null)
            {
                cachedRepository = new RepositoryModel();
                Controller.CacheRepositoryDetails.Add(cachedRepository);
            }
            cachedRepository.RepositoryName = this.RepositoryName;
            // Reads the field directly; it holds the same value as the RepositoryType property.
            cachedRepository.RepositoryType = repositoryType;
            cachedRepository.UserName = this.UserName;
            cachedRepository.UserPassword = this.UserPassword;
            cachedRepository.IsAgreementAccepted = this.IsAgreementAccepted;
        }
        /// <summary>
        ///  Gets whether repository details is valid or not.
        /// </summary>
        /// <returns>true, if repository detais are valid; otherwise, false.</returns>
        public bool IsValid()
        {
            bool valid = false;
            // For example, take credentials required, the agreement accepted, and a name and user
            // name set, but a password of only spaces: the result is false. Without credentials
            // required, the same object is valid.
            if (IsPasswordRequired)
            {
                valid = IsAgreementAccepted && !string.IsNullOrWhiteSpace(RepositoryName) && !string.IsNullOrWhiteSpace(UserName) && !string.IsNullOrWhiteSpace(UserPassword);
            }
            else
            {
                valid = IsAgreementAccepted && !string.IsNullOrWhiteSpace(RepositoryName);
            }
            return valid;
        } 
        #endregion

        public string Error
        {
            get
            {
                // An empty string tells bindings there is no object-level error; only the indexer
                // reports problems.
                return string.Empty;
            }
        }

        public string this[string columnName]
        {
            get
            {
                // Null means no error. Any other property name also gets null, including
                // IsAgreementAccepted, which only IsValid checks.
                string result = null;
                switch (columnName)
                {
                    case "RepositoryName":
                        if (String.IsNullOrWhiteSpace(this.RepositoryName))
                            result = "Repository Name is required.";
                        break;
                    case "UserName":
                        // User name and password are reported missing only when the repository
                        // needs credentials, matching IsValid.
                        if (this.IsPasswordRequired&&String.IsNullOrWhiteSpace(this.UserName))
                            result = "User name is required.";
                        break;
                    case "UserPassword":
                        if (this.IsPasswordRequired&&String.IsNullOrWhiteSpace(this.UserPassword))
                            result = "User password is required.";
                        break;
                }
                return result;
            }
        }
         
    }
}
