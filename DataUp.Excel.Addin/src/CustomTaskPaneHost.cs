using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace DataUp.Excel.Addin
{
    /// <summary>
    /// The Windows Forms control that a custom task pane takes; it hosts the WPF task pane.
    /// </summary>
    public class CustomTaskPaneHost : UserControl
    {
        public CustomTaskPaneHost()
        {
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = new WorkspaceControl() });
        }

        public WorkspaceControl TaskPane
        {
            get { return (WorkspaceControl)((ElementHost)Controls[0]).Child; }
        }
    }
}
