using System.Windows.Controls;

namespace DataUp.Excel.Addin
{
    /// <summary>
    /// Interaction logic for PostControl.xaml
    /// </summary>
    public partial class PostControl : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; the control has no logic.
        /// </summary>
        public PostControl()
        {
            InitializeComponent();
        }
    }
}
