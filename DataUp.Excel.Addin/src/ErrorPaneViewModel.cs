using System.Collections.ObjectModel;
using System.Windows.Input;

namespace DataUp.Excel.Addin
{
    /// <summary>
    /// The task pane: a summary followed by the errors of each sheet.
    /// </summary>
    public class ErrorPaneViewModel : ViewModelBase
    {
        bool enableRemoveAll;

        public ErrorPaneViewModel()
        {
            SheetDetails = new ObservableCollection<ViewModelBase>();
            RemoveAllCommand = new DelegateCommand(() => Controller.Instance.FixAllErrors());
        }

        /// <summary>
        /// True while there are errors; the remove-all button's IsEnabled binds to it.
        /// </summary>
        public bool EnableRemoveAll
        {
            get { return enableRemoveAll; }
            set
            {
                enableRemoveAll = value;
                OnNotifyPropertyChanged("EnableRemoveAll");
            }
        }

        /// <summary>
        /// The SummaryViewModel first, then one SheetViewModel per sheet.
        /// </summary>
        public ObservableCollection<ViewModelBase> SheetDetails { get; private set; }

        public ICommand RemoveAllCommand { get; private set; }
    }
}
