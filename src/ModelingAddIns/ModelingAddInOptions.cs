using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;

namespace ModelingAddIns
{
    /// <summary>
    /// Generates a Tools Options page for a Modeling add-in.
    /// The options page is accessible from the Tools | Options menu.
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    public abstract class ModelingAddInOptions : UserControl,IDTToolsOptionsPage
    {
        private TreeView treeView1;
        private GroupBox groupBox1;
        private Label descriptionLabel;
        private Label label1;
        private Label label2;
        private TableLayoutPanel tableLayoutPanel1;
        private IContainer components = null;

        /// <summary>
        /// Get a reference to the Modeling add-in.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ModelingAddIn AddIn
        {
            // The add-in is looked up by the assembly of the concrete subclass, so each derived
            // page binds to the add-in in its own assembly.
            [DebuggerStepThrough]
            get { return ModelingAddIn.GetInstance(GetType().Assembly); }
        }
        /// <summary>
        /// Get a reference to the feature store.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IMetaFeatureService Store
        {
            [DebuggerStepThrough]
            get
            {
                // Like AddIn, this returns null when no add-in instance is found, and Initialize
                // relies on that.
                ModelingAddIn addIn = AddIn;
                return addIn != null ? addIn.Store : null;
            }
        }
        /// <summary>
        /// Release all of the resources used by this options page.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Create the controls of the options page.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ModelingAddInOptions));
            this.treeView1 = new TreeView();
            this.groupBox1 = new GroupBox();
            this.descriptionLabel = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // treeView1
            this.treeView1.CheckBoxes = true;
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.Name = "treeView1";
            this.treeView1.AfterCheck += new TreeViewEventHandler(this.treeView1_AfterCheck);
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            // groupBox1
            this.groupBox1.Controls.Add(this.descriptionLabel);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MinimumSize = new Size(0, 62);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // descriptionLabel
            resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
            this.descriptionLabel.Name = "descriptionLabel";
            // label1
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // label2
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // tableLayoutPanel1
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.treeView1, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // ModelingAddInOptions
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ModelingAddInOptions";
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Initialize a new instance of a options page class.
        /// </summary>
        [DebuggerStepThrough]
        protected ModelingAddInOptions()
            : base()
        {
            InitializeComponent();
        }
        #region IDTToolsOptionsPage Members
        /// <summary>
        /// Gets the options page.
        /// </summary>
        public void GetProperties(ref object PropertiesObject)
        {
        }
        /// <summary>
        /// This method is called when an options page is created.
        /// </summary>
        public void OnAfterCreated(DTE DTEObject)
        {
            // The tree is rebuilt from the feature store each time the page is created, so it
            // starts from the stored state.
            Initialize();
        }
        /// <summary>
        /// This method is called when users cancels from the Tools Options dialog box.
        /// </summary>
        public void OnCancel()
        {
        }
        /// <summary>
        /// This method is called when user selects help.
        /// </summary>
        public void OnHelp()
        {
        }
        /// <summary>
        /// This method is called when an options page is closed.
        /// </summary>
        public void OnOK()
        {
            // The tree has no nodes when there is no store, and then there is nothing to save. Its
            // Visible is no guide: it is false too whenever the page itself is hidden.
            if (treeView1.Nodes.Count > 0)
            {
                // Nodes[0] is the GlobalContext root added by Initialize. Reload runs only when at
                // least one feature actually changed.
                if (UpdateFeatures(treeView1.Nodes[0], true))
                {
                    // One of the meta-features has changed
                    AddIn.Reload();
                }
            }
        }
        #endregion
        /// <summary>
        /// Initialize the features form.
        /// </summary>
        private void Initialize()
        {
            if (Store == null)
            {
                // Shows the message label in place of the tree when no feature store is available.
                label2.Visible = true;
                treeView1.Visible = false;
            }
            else
            {
                label2.Visible = false;
                treeView1.Visible = true;
                // Clears existing nodes so that building the tree again does not duplicate them.
                treeView1.Nodes.Clear();
                AddFeatures(null, Store.FindMetaFeature(typeof(GlobalContext)));
                treeView1.ExpandAll();
                treeView1.Nodes[0].EnsureVisible();
            }
            // Fills the page area that the Tools Options dialog gives the page.
            Dock = DockStyle.Fill;
        }
        // Insert a node and its children in the tree.
        private void AddFeatures(TreeNode parentNode, MetaFeature metaFeature)
        {
            TreeNode node = new TreeNode();
            // Drops "..." from the name, so "Search..." shows as "Search".
            string label = metaFeature.Name.Replace("...", "");
            // Removes a lone "&" and turns "&&" into a literal "&". The placeholder keeps "&&"
            // from being stripped too, so "Find && &Go" becomes "Find & Go".
            label = label.Replace("&&", "_~~_").Replace("&", "").Replace("_~~_", "&");
            node.Text = label;
            node.Checked = metaFeature.Enabled;
            node.Tag = metaFeature;
            if (parentNode == null)
                treeView1.Nodes.Add(node);
            else
                parentNode.Nodes.Add(node);
            foreach (MetaFeature childMetaFeature in Store.GetRolePlayers(metaFeature, MetaRelationshipKind.Child))
                AddFeatures(node, childMetaFeature);
        }
        // Update checked features.
        private bool UpdateFeatures(TreeNode node, bool parentEnabled)
        {
            MetaFeature metaFeature = node.Tag as MetaFeature;
            bool hasChanges = false;
            // The GlobalContext root is never enabled or disabled from this page.
            if (metaFeature != null && metaFeature.FeatureType != typeof(GlobalContext))
            {
                // A feature stays enabled only when its node is checked and its parent is enabled.
                bool enable = parentEnabled && node.Checked;
                if (metaFeature.Enabled != enable)
                {
                    metaFeature.Enabled = enable;
                    hasChanges = true;
                }
            }
            foreach (TreeNode childNode in node.Nodes)
            {
                // Each child is compared against its parent's state after that parent has been
                // updated, so a disabled parent disables its whole subtree even where child boxes
                // are checked.
                hasChanges |= UpdateFeatures(childNode, metaFeature.Enabled);
            }
            return hasChanges;
        }
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            MetaFeature metaFeature = e.Node.Tag as MetaFeature;
            if (metaFeature == null)
                this.descriptionLabel.Text = String.Empty;
            else
                this.descriptionLabel.Text = metaFeature.Description;
        }

        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Checking or unchecking a node applies the same state to every node below it.
            CheckChildren(e.Node, e.Node.Checked);
        }

        private void CheckChildren(TreeNode node, bool isChecked)
        {
            foreach (TreeNode childNode in node.Nodes)
            {
                childNode.Checked = isChecked;
                CheckChildren(childNode, isChecked);
            }
        }
    }
}
