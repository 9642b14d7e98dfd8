using DataUp.Excel.BizLogic;

namespace DataUp.Excel.Addin
{
    /// <summary>
    /// Represents a best practice error.
    /// </summary>
    public class ErrorDetailViewModel : ViewModelBase
    {
        #region Private members
        /// <summary>
        /// One instance stands for every error of the same control on one sheet, grouped by
        /// ErrorPaneViewModelExtension.Update.
        /// </summary>
        ErrorType error;
        ErrorCategory category;
        string title;
        string description;
        string recommendation;
        /// <summary>
        /// May hold several cell addresses joined by commas, for example "$A$1,$B$2", with the
        /// dollar signs kept.
        /// </summary>
        string errorAddress;
        /// <summary>
        /// The same list as ErrorAddress with the dollar signs removed, for example "A1,B2".
        /// </summary>
        string displayErrorAddress;
        string sheetName;
        /// <summary>
        /// IsChecked is only meaningful when IsRemovable is true; the error pane lists removable
        /// errors first.
        /// </summary>
        bool isRemovable, isChecked;
        #endregion
        #region Public  members
        /// <summary>
        /// Gets or sets the error type i.e. Data, Headers etc.
        /// </summary>
        public ErrorType Error
        {
            get { return error; }
            set
            {
                error = value;
                OnNotifyPropertyChanged("Error");
            }
        }
        /// <summary>
        /// Gets or sets the category of error i.e. Mandatory, Suggestion.
        /// </summary>
        public ErrorCategory Category
        {
            get { return category; }
            set
            {
                category = value;
                OnNotifyPropertyChanged("Category");
            }
        }
        
        /// <summary>
        /// Gets or sets the name of the control/error.
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
                // Title is filled from the control name with its dollar signs stripped, so it may
                // differ from the raw name.
                OnNotifyPropertyChanged("Title");
            }
        }
        /// <summary>
        /// Gets or sets the description of the error.
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            } 
            set
            {
                description = value;
                OnNotifyPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Gets or sets the recommendation to correct the error.
        /// </summary>
        public string Recommendation
        {
            get
            {
                return recommendation;
            }
            set
            {
                recommendation = value;
                OnNotifyPropertyChanged("Recommendation");
            }
        }

        /// <summary>
        /// Gets or sets the address of the error i.e. Cell address.
        /// </summary>
        public string ErrorAddress
        {
            get
            {
                return errorAddress;
            } 
            set
            {
                errorAddress = value;
                OnNotifyPropertyChanged("ErrorAddress");
            }
        }

        /// <summary>
        /// Gets or sets the user friendly address of the error i.e. Cell address.
        /// </summary>
        public string DisplayErrorAddress
        {
            get
            {
                return displayErrorAddress;
            }
            set
            {
                displayErrorAddress = value;
                OnNotifyPropertyChanged("DisplayErrorAddress");
            }
        }
        /// <summary>
        /// Gets or sets the worksheet name.
        /// </summary>
        public string SheetName
        {
            get
            {
                return sheetName;
            } 
            set
            {
                sheetName = value;
                // Sheet names are matched to this value ignoring case when errors are grouped per
                // sheet.
                OnNotifyPropertyChanged("SheetName");
            }
        }
        /// <summary>
        /// Gets or sets whether the error is removable.
        /// </summary>
        public bool IsRemovable
        {
            get
            {
                return isRemovable;
            }
            set
            {
                isRemovable = value;
                OnNotifyPropertyChanged("IsRemovable");
            }
        }
        /// <summary>
        /// Gets or sets whether the error is checked to be removed.
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                OnNotifyPropertyChanged("IsChecked");
            }
        }
        #endregion
    }
}
