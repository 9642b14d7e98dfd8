/*
 * Chooses the WPF data template for each error-pane item: a SummaryViewModel gets SummaryTemplate,
 * while any other item, null included, gets SheetTemplate, so both templates should be set before
 * items are shown.
 */
using System.Windows;
using System.Windows.Controls;

namespace DataUp.Excel.Addin
{
    public class ErrorPaneDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SummaryTemplate
        {
            get;
            set;
        }

        public DataTemplate SheetTemplate
        {
            get;
            set;
        }

        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            if (item is SummaryViewModel)
                return this.SummaryTemplate;

            return this.SheetTemplate;
        }
    }
}
