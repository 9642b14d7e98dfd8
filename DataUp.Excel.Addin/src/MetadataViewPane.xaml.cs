/*
 * Code-behind for a dialog window bound through DataContext to a MetadataViewPaneViewModel. The
 * user can drag it by pressing the left mouse button on it and can close it with Escape.
 */
using DataUp.Excel.BizLogic;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Diagnostics.CodeAnalysis;

namespace DataUp.Excel.Addin
{
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "This MetadataViewPane window is opened inside Excel environment. It gets gets disposed when Excel closes.")]
    public partial class MetadataViewPane : Window
    {
        /// <summary>
        /// Gets or sets the <see cref="MetadataViewPaneViewModel"/>.
        /// </summary>
        public MetadataViewPaneViewModel Model { get { return this.DataContext as MetadataViewPaneViewModel; } set { this.DataContext = value; } }
        public MetadataViewPane()
        {   
            this.InitializeComponent();
        }
        /// <summary>
        /// Setting DialogResult closes a window opened with ShowDialog and makes that call return
        /// true. Escape instead closes the window without a result.
        /// </summary>
        internal void OnRequestClose(object sender, EventArgs e)
        {
            DialogResult = true;
        }
        void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }
        void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left mouse button held down, which is the case inside this
            // handler.
            this.DragMove();
        }
    }
}
