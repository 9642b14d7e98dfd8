using System.Collections.ObjectModel;
using System.Windows.Input;

namespace DataUp.Excel.Addin
{
    /// <summary>
    /// The errors of one sheet in the task pane.
    /// </summary>
    public class SheetViewModel : ViewModelBase
    {
        string sheetName;
        int totalErrorCount;

        public SheetViewModel()
        {
            Errors = new ObservableCollection<ErrorDetailViewModel>();
            SelectErrorCommand = new DelegateCommand<ErrorDetailViewModel>(error => Controller.Instance.SelectError(error));
            RemoveSelectedCommand = new DelegateCommand(() => Controller.Instance.RemoveSelected(this));
        }

        public string SheetName
        {
            get { return sheetName; }
            set
            {
                sheetName = value;
                OnNotifyPropertyChanged("SheetName");
            }
        }

        public int TotalErrorCount
        {
            get { return totalErrorCount; }
            set
            {
                totalErrorCount = value;
                OnNotifyPropertyChanged("TotalErrorCount");
            }
        }

        public ObservableCollection<ErrorDetailViewModel> Errors { get; private set; }

        /// <summary>
        /// Goes to the error given as the parameter.
        /// </summary>
        public ICommand SelectErrorCommand { get; private set; }

        /// <summary>
        /// Removes the checked removable errors of this sheet.
        /// </summary>
        public ICommand RemoveSelectedCommand { get; private set; }
    }
}
