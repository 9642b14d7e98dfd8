/*
 * Holds the total and mandatory error counts for the task pane; each setter stores the value and
 * then raises PropertyChanged with the property's name, so bound views refresh on every
 * assignment, even one that repeats the value.
 */
namespace DataUp.Excel.Addin
{
    /// <summary>
    /// The counts shown at the top of the task pane.
    /// </summary>
    public class SummaryViewModel : ViewModelBase
    {
        int totalErrorCount, mandatoryErrorCount;

        public int TotalErrorCount
        {
            get { return totalErrorCount; }
            set
            {
                totalErrorCount = value;
                OnNotifyPropertyChanged("TotalErrorCount");
            }
        }

        public int MandatoryErrorCount
        {
            get { return mandatoryErrorCount; }
            set
            {
                mandatoryErrorCount = value;
                OnNotifyPropertyChanged("MandatoryErrorCount");
            }
        }
    }
}
