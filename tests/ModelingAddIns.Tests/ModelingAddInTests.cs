/*
 * Exercises ModelingAddIn and its options page against two test features: Search at the root and
 * Find below it. Instances of both record themselves in a static list while alive. xUnit builds a
 * fresh test class per test, so each test starts with a newly connected add-in and ends with it
 * disconnected and its page disposed. Tests run one at a time because the Loaded list and the
 * add-in registry are static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Extensibility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ModelingAddIns.Tests
{
    public abstract class TestFeature : IDisposable
    {
        /// <summary>
        /// Lets tests see which features the add-in has created and not yet disposed.
        /// </summary>
        public static readonly List<TestFeature> Loaded = new List<TestFeature>();
        protected TestFeature() { Loaded.Add(this); }
        public void Dispose() { Loaded.Remove(this); }
    }

    [Feature(typeof(GlobalContext), "&Search...", "Searches the model.")]
    public sealed class SearchFeature : TestFeature { }

    [Feature(typeof(SearchFeature), "Find && &Go", "Finds an element and goes to it.")]
    public sealed class FindFeature : TestFeature { }

    public sealed class TestAddIn : ModelingAddIn { }

    public sealed class TestOptions : ModelingAddInOptions { }

    public sealed class ModelingAddInTests : IDisposable
    {
        private readonly TestAddIn m_addIn = new TestAddIn();
        private readonly TestOptions m_page = new TestOptions();
        private Array m_custom;

        public ModelingAddInTests()
        {
            m_addIn.OnConnection(null, ext_ConnectMode.ext_cm_Startup, null, ref m_custom);
        }

        public void Dispose()
        {
            m_addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref m_custom);
            m_page.Dispose();
        }

        internal static T Find<T>(Control page, string name) where T : Control
        {
            // Searches nested controls too. A missing name makes the [0] index throw.
            return (T)page.Controls.Find(name, true)[0];
        }

        private TreeNode ShowSearchNode()
        {
            m_page.CreateControl();
            m_page.OnAfterCreated(null);
            // Nodes[0] is the root named after the assembly, and its first child is the Search
            // node.
            return Find<TreeView>(m_page, "treeView1").Nodes[0].Nodes[0];
        }

        [Fact]
        public void ConnectLoadsEnabledFeaturesAndDisconnectDisposesThem()
        {
            Assert.Same(m_addIn, ModelingAddIn.GetInstance(typeof(TestAddIn).Assembly));
            // The order is depth-first: Search is created before Load descends to its child Find.
            Assert.Equal(new[] { typeof(SearchFeature), typeof(FindFeature) }, TestFeature.Loaded.Select(f => f.GetType()));

            // Dispose disconnects again afterwards, and that second call finds nothing to unload
            // and nothing to unregister.
            m_addIn.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref m_custom);
            Assert.Null(ModelingAddIn.GetInstance(typeof(TestAddIn).Assembly));
            Assert.Empty(TestFeature.Loaded);
        }

        [Fact]
        public void ReloadSkipsAnEnabledFeatureUnderADisabledOne()
        {
            m_addIn.Store.FindMetaFeature(typeof(SearchFeature)).Enabled = false;
            // Find stays enabled but is skipped, because Load only descends into enabled features.
            m_addIn.Reload();
            Assert.Empty(TestFeature.Loaded);
            Assert.True(m_addIn.Store.FindMetaFeature(typeof(FindFeature)).Enabled);
        }

        [Fact]
        public void TreeShowsFeatureNamesAndTheSelectedDescription()
        {
            TreeNode search = ShowSearchNode();
            Assert.Equal(typeof(TestAddIn).Assembly.GetName().Name, search.Parent.Text);
            // The page shows "&Search..." as "Search" and "Find && &Go" as "Find & Go".
            Assert.Equal("Search", search.Text);
            Assert.Equal("Find & Go", search.Nodes[0].Text);

            search.TreeView.SelectedNode = search.Nodes[0];
            Assert.Equal("Finds an element and goes to it.", Find<Label>(m_page, "descriptionLabel").Text);
        }

        [Fact]
        public void OkDisablesTheUncheckedSubtreeAndReloads()
        {
            TreeNode search = ShowSearchNode();
            search.Checked = false;
            Assert.False(search.Nodes[0].Checked);

            m_page.Visible = false;  // the user has gone on to another options page
            m_page.OnOK();
            Assert.False(m_addIn.Store.FindMetaFeature(typeof(FindFeature)).Enabled);
            Assert.Empty(TestFeature.Loaded);
        }

        [Fact]
        public void OkWithNothingChangedDoesNotReload()
        {
            ShowSearchNode();
            List<TestFeature> loaded = new List<TestFeature>(TestFeature.Loaded);
            m_page.OnOK();
            // Assert.Equal compares the elements by reference here. A reload would create new
            // instances and make the assertion fail.
            Assert.Equal(loaded, TestFeature.Loaded);
        }
    }
}
