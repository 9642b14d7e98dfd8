using System.Windows.Controls;

namespace DataUp.Excel.Addin
{
    /// <summary>
    /// Interaction logic for workspaeControl.xaml
    /// </summary>
    public partial class WorkspaeControl : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; the control has no logic of its own.
        /// </summary>
        public WorkspaeControl()
        {
            this.InitializeComponent();
        }
    }
}
