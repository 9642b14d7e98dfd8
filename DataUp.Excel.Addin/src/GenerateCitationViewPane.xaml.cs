/*
 * Code-behind for a citation window that keeps its view model as the DataContext and can be
 * dragged by the left mouse button. Escape is handled in two stages: if the model is showing its
 * identifier, the first press only hides it, and a later press closes the window. OnRequestClose
 * sets DialogResult to true, which ends a ShowDialog call with success.
 */
using System;
using System.Windows.Input;
using System.Windows;

namespace DataUp.Excel.Addin
{
    /// <summary>
    /// Interaction logic for GenerateCitationViewPane.xaml
    /// </summary>
    public partial class GenerateCitationViewPane : Window
    {
        public GenerateCitationPaneViewModel Model
        {
            // Yields null when the DataContext holds any other type, which is why OnKeyDown checks
            // Model for null.
            get { return this.DataContext as GenerateCitationPaneViewModel; }
            set { this.DataContext = value; }
        }

        public GenerateCitationViewPane()
        {
            InitializeComponent();
        }

        internal void OnRequestClose(object sender, EventArgs e)
        {
            this.DialogResult = true;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                if (Model != null && Model.ShowIdentifier)
                {
                    Model.ShowIdentifier = false;
                }
                else
                {
                    this.Close();
                }
            }
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
