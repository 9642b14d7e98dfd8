/*
 * Code-behind for the credentials dialog, whose DataContext is its RepositoryViewModel;
 * OnRequestClose fits the model's RequestClose event and sets DialogResult to true, which is valid
 * only when the window was shown with ShowDialog.
 */
using System;
using System.Windows;

namespace DataUp.Excel.Addin
{
    /// <summary>
    /// Interaction logic for UserCredentials.xaml
    /// </summary>
    public partial class UserCredentials : Window
    {
        public RepositoryViewModel Model
        {
            get { return this.DataContext as RepositoryViewModel; }
            set { this.DataContext = value; }
        }

        public UserCredentials()
        {
            InitializeComponent();
        }

        internal void OnRequestClose(object sender, EventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
