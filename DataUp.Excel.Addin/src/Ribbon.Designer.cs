namespace DataUp.Excel.Addin
{
    using Microsoft.Office.Tools.Ribbon;

    public partial class Ribbon
    {
        internal RibbonTab ribbonTab;
        internal RibbonButton btnFixAllErrors;
        internal RibbonButton btnClearParaMetadata;
        internal RibbonButton btnResetParaMetadata;

        /// <summary>
        /// Builds the ribbon tab, its groups and buttons, and wires their handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.ribbonTab = this.Factory.CreateRibbonTab();
            this.ribbonTab.Label = "DataUp";
            this.gpDCXL = this.CreateGroup("Best Practices");
            this.btnValidate = this.CreateButton(this.gpDCXL, "Check for Best Practices", this.OnValidateClick);
            this.btnFixAllErrors = this.CreateButton(this.gpDCXL, "Fix All", this.OnFixAllErrorsClick);
            this.gpMetadata = this.CreateGroup("Metadata");
            this.btnGenerateMetadata = this.CreateButton(this.gpMetadata, "Add Metadata", this.OnGenerateMetadataClick);
            this.btnGenerateParaMetadata = this.CreateButton(this.gpMetadata, "Add Parameter Metadata", this.OnGenerateParaMetadataClick);
            this.btnClearParaMetadata = this.CreateButton(this.gpMetadata, "Clear Parameter Metadata", this.OnClearParaMetadataClick);
            this.btnResetParaMetadata = this.CreateButton(this.gpMetadata, "Reset Parameter Metadata", this.OnResetParaMetadataClick);
            this.gpGenerateCitation = this.CreateGroup("Citation");
            this.btnGenerateCitation = this.CreateButton(this.gpGenerateCitation, "Generate Citation", this.OnGenerateCitationClick);
            this.gpPostFile = this.CreateGroup("Post");
            this.btnPostRepository = this.CreateButton(this.gpPostFile, "Post to Repository", this.btnPostRepository_Click);
            this.dummyGroup = this.CreateGroup(string.Empty);
            this.gpAbout = this.CreateGroup("About");
            this.btnDemo = this.CreateButton(this.gpAbout, "Demo", this.btnDemo_Click);
            this.Tabs.Add(this.ribbonTab);
            this.Load += this.Ribbon_Load;
        }

        private RibbonGroup CreateGroup(string label)
        {
            var group = this.Factory.CreateRibbonGroup();
            group.Label = label;
            this.ribbonTab.Groups.Add(group);
            return group;
        }

        private RibbonButton CreateButton(RibbonGroup group, string label, RibbonControlEventHandler click)
        {
            var button = this.Factory.CreateRibbonButton();
            button.Label = label;
            button.Click += click;
            group.Items.Add(button);
            return button;
        }

        /// <summary>
        /// Creates the task pane that lists the best-practice errors, hidden until a check runs.
        /// </summary>
        private void InitializeCustomTaskPane()
        {
            this.customTaskPaneHost = new CustomTaskPaneHost();
            this.customTaskPane = Globals.ThisAddIn.CustomTaskPanes.Add(this.customTaskPaneHost, "DataUp");
        }
    }
}
