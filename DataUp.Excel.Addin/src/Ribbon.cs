/*
 * Defines the Excel ribbon for the add-in and turns its button clicks into internal events, raised
 * through OnFire, so the ribbon itself holds no workflow logic. Ribbon_Load builds the custom task
 * pane, stores the Excel application in ThisAddIn and hands the pane host's TaskPane and this
 * ribbon to Controller.Instance. The click handlers set the pane's visibility before raising their
 * events and dereference customTaskPane, so they assume loading has finished. Other code can hide
 * the pane or switch the pane-related buttons on and off through the internal methods.
 */
namespace DataUp.Excel.Addin
{
    using System;
    using Microsoft.Office.Tools.Ribbon;
    using System.Windows;
    using System.Diagnostics.CodeAnalysis;
    using DataUp.Excel.Common;

    public partial class Ribbon : RibbonBase
    {
        #region Design Generated Code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The suppression stops the unused-private-field analysis rule from flagging these
        /// designer-wired ribbon controls.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal RibbonGroup gpAbout;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal RibbonButton btnDemo;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal RibbonGroup dummyGroup;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal RibbonGroup gpDCXL;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal RibbonButton btnValidate;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal RibbonGroup gpMetadata;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal RibbonButton btnGenerateMetadata;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal RibbonGroup gpGenerateCitation;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal RibbonButton btnGenerateCitation;
        /// <summary>
        /// gpPostFile is public while the other controls are internal, so it alone is reachable
        /// from outside the assembly.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        public RibbonGroup gpPostFile;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal RibbonButton btnPostRepository;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal RibbonButton btnGenerateParaMetadata;

        /// <summary>
        /// Office ribbons are created through the add-in's ribbon factory, and InitializeComponent
        /// then sets up the designer-declared controls.
        /// </summary>
        public Ribbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        /// <summary>
        /// The designer container is released only on an explicit Dispose (disposing true) and only
        /// if it exists; RibbonBase then cleans up its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Variables...
        /// <summary>
        /// The hosting control used to embed WPF content into CustomTaskPane
        /// </summary>
        private CustomTaskPaneHost customTaskPaneHost;

        /// <summary>
        /// A CustomTaskPane instance used to let the UserControl act as UI for the Excel Addin
        /// </summary>
        private Microsoft.Office.Tools.CustomTaskPane customTaskPane;
        #endregion

        #region Events...
        /// <summary>
        /// Each event is raised by exactly one click handler below, with the clicked ribbon control
        /// passed as sender.
        /// </summary>
        internal event EventHandler ValidateClicked;
        internal event EventHandler FixAllErrorsClicked;
        internal event EventHandler GenerateMetadataClicked;
        internal event EventHandler GenerateParaMetaDataClicked;
        internal event EventHandler ClearParameterMetaDataClicked;
        internal event EventHandler ResetParameterMetaDataClicked;
        internal event EventHandler GenerateCitationClicked;
        internal event EventHandler PostToRepositoryClicked;
        #endregion

        #region Public Methods...
        /// <summary>
        /// Always false, so any caller that checks it never skips the CSV check.
        /// </summary>
        public bool IsSuppressCSVCheck
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Assumes Ribbon_Load has already built the task pane; before that, customTaskPane is
        /// null.
        /// </summary>
        internal void HideCustomTaskPane()
        {
            this.customTaskPane.Visible = false;
        }

        /// <summary>
        /// Turns off the five pane-related buttons and leaves the demo button usable.
        /// EnableCustomTaskPaneButtons reverses exactly the same set.
        /// </summary>
        internal void DisableCustomTaskPaneButtons()
        {
            this.btnValidate.Enabled = false;
            this.btnGenerateParaMetadata.Enabled = false;
            this.btnGenerateMetadata.Enabled = false;
            this.btnGenerateCitation.Enabled = false;
            this.btnPostRepository.Enabled = false;
        }

        internal void EnableCustomTaskPaneButtons()
        {
            this.btnValidate.Enabled = true;
            this.btnGenerateParaMetadata.Enabled = true;
            this.btnGenerateMetadata.Enabled = true;
            this.btnGenerateCitation.Enabled = true;
            this.btnPostRepository.Enabled = true;
        }

        #endregion

        #region Event Handlers...
        /// <summary>
        /// Order matters here: the task pane must exist before its host's TaskPane is passed on,
        /// and the Excel application is stored first so it is already set when the controller
        /// initializes.
        /// </summary>
        private void Ribbon_Load(object sender, RibbonUIEventArgs e)
        {
            this.InitializeCustomTaskPane();

            //set the excel application object
            ThisAddIn.ExcelApplication = Globals.ThisAddIn.Application;

            Controller.Instance.Initialize(this.customTaskPaneHost.TaskPane, this);
        }

        #region Button Click Event Handlers

        private void OnValidateClick(object sender, RibbonControlEventArgs e)
        {
            // Validate is the only action that shows the task pane; the metadata, citation and
            // posting actions hide it.
            this.customTaskPane.Visible = true;
            ValidateClicked.OnFire(sender, new System.EventArgs());
        }

        /// <summary>
        /// Only raises the event and leaves the pane's visibility as it is.
        /// </summary>
        private void OnFixAllErrorsClick(object sender, RibbonControlEventArgs e)
        {
            FixAllErrorsClicked.OnFire(sender, new System.EventArgs());
        }

        private void OnGenerateMetadataClick(object sender, RibbonControlEventArgs e)
        {
            // Hides the pane, raises the event, then keeps the ribbon tab visible; the parameter
            // metadata, citation and posting handlers repeat this sequence.
            this.customTaskPane.Visible = false;
            GenerateMetadataClicked.OnFire(sender, new System.EventArgs());
            this.ribbonTab.Visible = true;
        }

        private void OnGenerateParaMetadataClick(object sender, RibbonControlEventArgs e)
        {
            this.customTaskPane.Visible = false;
            GenerateParaMetaDataClicked.OnFire(sender, new System.EventArgs());
            this.ribbonTab.Visible = true;
        }

        /// <summary>
        /// Clear and reset only raise their events and leave the task pane untouched.
        /// </summary>
        private void OnClearParaMetadataClick(object sender, RibbonControlEventArgs e)
        {
            ClearParameterMetaDataClicked.OnFire(sender, new System.EventArgs());
        }

        private void OnResetParaMetadataClick(object sender, RibbonControlEventArgs e)
        {
            ResetParameterMetaDataClicked.OnFire(sender, new System.EventArgs());
        }

        private void OnGenerateCitationClick(object sender, RibbonControlEventArgs e)
        {
            this.customTaskPane.Visible = false;
            GenerateCitationClicked.OnFire(sender, new System.EventArgs());
            this.ribbonTab.Visible = true;
        }

        private void btnPostRepository_Click(object sender, RibbonControlEventArgs e)
        {
            this.customTaskPane.Visible = false;
            PostToRepositoryClicked.OnFire(sender, new System.EventArgs());
            this.ribbonTab.Visible = true;
        }

        private void btnDemo_Click(object sender, RibbonControlEventArgs e)
        {
            // Process.Start hands the constant to the system's default handler.
            System.Diagnostics.Process.Start(Constants.DemoVideoLink);
        }
        #endregion

        #endregion
    }
}
