using System.Windows.Controls;

namespace DataUp.Excel.Addin
{
    /// <summary>
    /// Interaction logic for SheetControl.xaml
    /// </summary>
    public partial class SheetControl : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; the control has no logic of its own.
        /// </summary>
        public SheetControl()
        {
            InitializeComponent();
        }
    }
}
