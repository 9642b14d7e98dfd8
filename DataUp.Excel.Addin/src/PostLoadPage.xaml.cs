using System.Windows.Controls;

namespace DataUp.Excel.Addin
{
    /// <summary>
    /// Interaction logic for PostLoadPage.xaml
    /// </summary>
    public partial class PostLoadPage : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; the control has no logic of its own.
        /// </summary>
        public PostLoadPage()
        {
            this.InitializeComponent();
        }
    }
}
