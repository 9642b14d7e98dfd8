/*
 * Code-behind for the posting wizard window, bound through DataContext to a PostWizardViewModel.
 * Escape first dismisses the identifier view, and a second press closes the window. Tab clicks are
 * blocked while the metadata step holds invalid entries.
 */
using DataUp.Excel.BizLogic;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Diagnostics.CodeAnalysis;

namespace DataUp.Excel.Addin
{
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "This PostWizard window is opened inside Excel environment. It gets gets disposed when Excel closes.")]
    public partial class PostWizard : Window
    {
        /// <summary>
        /// Gets or sets the <see cref="PostWizardViewModel"/>.
        /// </summary>
        public PostWizardViewModel Model { get { return this.DataContext as PostWizardViewModel; } set { this.DataContext = value; } }
        public PostWizard()
        {
            
            this.InitializeComponent();
        }
        /// <summary>
        /// Setting DialogResult closes the modal window and makes ShowDialog return true. The close
        /// button and Escape leave it unset.
        /// </summary>
        internal void OnRequestClose(object sender, EventArgs e)
        {
            DialogResult = true;
        }
        void OnCloseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
        void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // While the identifier view is shown, Escape only hides it and the window stays
                // open.
                if (this.Model != null && this.Model.ShowIdentifier)
                {
                    this.Model.ShowIdentifier = false;
                    return;
                }
                 Close();                
            }
        }
        void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is TabItem)
            {
                TabItem item = sender as TabItem;
                if (Model.CurrentStep == WizardSteps.Metadata)
                {
                    // This is true for every tab except one whose Tag reads "0". On the metadata
                    // step, that tab is the only one that can be chosen regardless of validity.
                    if ((item.Tag != null && item.Tag.ToString() != "0") || (item.Tag == null))
                    {
                        if (!Model.MetadataListViewModel.IsValid())
                        {
                            // Marking the preview event handled stops the click before the TabItem
                            // sees it, so the selected tab does not change.
                            e.Handled = true;
                        }
                    }
                }
            }
        }
    }
}
