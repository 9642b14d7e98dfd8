using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;

namespace DataUp.Excel.Addin
{
    /// <summary>
    /// The add-in as the host creates it when Excel starts: it hands the host its ribbon.
    /// </summary>
    public partial class ThisAddIn : AddInBase
    {
        public ThisAddIn(ApplicationFactory factory, Microsoft.Office.Interop.Excel.Application application)
        {
            Globals.Factory = factory;
            Globals.ThisAddIn = this;
            Application = application;
            CustomTaskPanes = new CustomTaskPaneCollection();
        }

        /// <summary>
        /// The Excel application the add-in acts on; set when the ribbon loads.
        /// </summary>
        public static Microsoft.Office.Interop.Excel.Application ExcelApplication { get; set; }

        public Microsoft.Office.Interop.Excel.Application Application { get; private set; }

        public CustomTaskPaneCollection CustomTaskPanes { get; private set; }

        protected override IRibbonExtension[] CreateRibbonObjects()
        {
            return new IRibbonExtension[] { new Ribbon() };
        }
    }

    /// <summary>
    /// The running add-in and the host's factory.
    /// </summary>
    internal static class Globals
    {
        public static ThisAddIn ThisAddIn { get; set; }

        public static ApplicationFactory Factory { get; set; }
    }
}
