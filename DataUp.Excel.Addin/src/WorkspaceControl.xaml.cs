using System.Windows.Controls;

namespace DataUp.Excel.Addin
{
    /// <summary>
    /// Interaction logic for WorkspaceControl.xaml
    /// </summary>
    public partial class WorkspaceControl : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; the control has no logic of its own.
        /// </summary>
        public WorkspaceControl()
        {
            this.InitializeComponent();
        }
    }
}
