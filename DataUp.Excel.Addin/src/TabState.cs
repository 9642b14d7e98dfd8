using DataUp.Excel.BizLogic;
namespace DataUp.Excel.Addin
{
    /// <summary>
    /// Defines the step of the process for posting a worksheet.
    /// </summary>
    public class TabState : ViewModelBase
    {
        /// <summary>
        /// These flags only drive the wizard buttons and step header; changing one never changes
        /// another.
        /// </summary>
        bool showPost, showNext, showCancel, showBack, isEnabled, isComplete, isCurrent;
        /// <summary>
        /// Whether the Next button is shown while this step is current.
        /// </summary>
        public bool ShowNext
        {
            get { return showNext; }
            set
            {
                showNext = value;
                OnNotifyPropertyChanged("ShowNext");
            }
        }
        public bool ShowCancel
        {
            get { return showCancel; }
            set
            {
                showCancel = value;
                OnNotifyPropertyChanged("ShowCancel");
            }
        }
        public bool ShowBack
        {
            get { return showBack; }
            set
            {
                showBack = value;
                OnNotifyPropertyChanged("ShowBack");
            }
        }
        /// <summary>
        /// Whether the Post button is shown while this step is current.
        /// </summary>
        public bool ShowPost
        {
            get { return showPost; }
            set
            {
                showPost = value;
                OnNotifyPropertyChanged("ShowPost");
            }
        }
        /// <summary>
        /// Gets or sets whether the step is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                isEnabled = value;
                // Each setter raises a change notice even when the value is unchanged, so bindings
                // refresh on every assignment.
                OnNotifyPropertyChanged("IsEnabled");
            }
        }
        /// <summary>
        /// Gets or sets whether the step is completed.
        /// </summary>
        public bool IsComplete
        {
            get
            {
                return isComplete;
            }
            set
            {
                isComplete = value;
                OnNotifyPropertyChanged("IsComplete");
            }
        }              
        /// <summary>
        /// Gets or sets true if the current step is selected.
        /// </summary>
        public bool IsCurrent
        {
            // Nothing here keeps IsCurrent exclusive; the owner of the step list must clear it on
            // the other steps.
            get
            {
                return isCurrent;
            }
            set
            {
                isCurrent = value;
                OnNotifyPropertyChanged("IsCurrent");
            }
        }
    }
}
