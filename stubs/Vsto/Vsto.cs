/*
 * Stand-in for the Visual Studio Tools for Office runtime, the host that loads the add-in into
 * Excel, which this machine lacks: just the ribbon, task-pane and add-in types that the add-in
 * calls. Nothing here draws anything; the host would show the ribbon and the task panes.
 */
namespace Microsoft.Office.Tools
{
    using System.Collections.Generic;
    using Microsoft.Office.Tools.Ribbon;

    /// <summary>
    /// Base of the add-in class that the host creates; the host asks it for its ribbons.
    /// </summary>
    public abstract class AddInBase
    {
        protected internal virtual IRibbonExtension[] CreateRibbonObjects()
        {
            return new IRibbonExtension[0];
        }
    }

    public class CustomTaskPane
    {
        internal CustomTaskPane(System.Windows.Forms.UserControl control, string title)
        {
            Control = control;
            Title = title;
        }

        public System.Windows.Forms.UserControl Control { get; private set; }

        public string Title { get; private set; }

        public bool Visible { get; set; }
    }

    public class CustomTaskPaneCollection : List<CustomTaskPane>
    {
        public CustomTaskPane Add(System.Windows.Forms.UserControl control, string title)
        {
            var pane = new CustomTaskPane(control, title);
            base.Add(pane);
            return pane;
        }
    }
}

namespace Microsoft.Office.Tools.Excel
{
    using Microsoft.Office.Tools.Ribbon;

    public class ApplicationFactory
    {
        readonly RibbonFactory ribbonFactory = new RibbonFactory();

        public RibbonFactory GetRibbonFactory()
        {
            return ribbonFactory;
        }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    using System;
    using System.Collections.Generic;

    public interface IRibbonExtension
    {
    }

    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public class RibbonUIEventArgs : EventArgs
    {
    }

    public class RibbonControlEventArgs : EventArgs
    {
    }

    public class RibbonFactory
    {
        public RibbonTab CreateRibbonTab()
        {
            return new RibbonTab();
        }

        public RibbonGroup CreateRibbonGroup()
        {
            return new RibbonGroup();
        }

        public RibbonButton CreateRibbonButton()
        {
            return new RibbonButton();
        }
    }

    public abstract class RibbonBase : System.ComponentModel.Component, IRibbonExtension
    {
        protected RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            Tabs = new List<RibbonTab>();
        }

        public RibbonFactory Factory { get; private set; }

        public IList<RibbonTab> Tabs { get; private set; }

        /// <summary>
        /// Raised by the host once the ribbon is shown.
        /// </summary>
        public event RibbonUIEventHandler Load;
    }

    public abstract class RibbonControl
    {
        protected RibbonControl()
        {
            Enabled = true;
            Visible = true;
        }

        public string Label { get; set; }

        public bool Enabled { get; set; }

        public bool Visible { get; set; }
    }

    public class RibbonTab : RibbonControl
    {
        internal RibbonTab()
        {
            Groups = new List<RibbonGroup>();
        }

        public IList<RibbonGroup> Groups { get; private set; }
    }

    public class RibbonGroup : RibbonControl
    {
        internal RibbonGroup()
        {
            Items = new List<RibbonControl>();
        }

        public IList<RibbonControl> Items { get; private set; }
    }

    public class RibbonButton : RibbonControl
    {
        internal RibbonButton()
        {
        }

        public event RibbonControlEventHandler Click;
    }
}
