/*
 * Checks that the dbml_search options page follows the add-in's connection. With no connected
 * add-in, the page shows a message label and hides the tree. Once Connect is connected, the tree
 * shows a single root named after the assembly, with no children.
 */
using System;
using System.Windows.Forms;
using dbml_search;
using Extensibility;
using Xunit;

namespace ModelingAddIns.Tests
{
    public sealed class DbmlSearchTests
    {
        [Fact]
        public void PageShowsTheRootWhenConnectedAndTheMessageWhenNot()
        {
            using (AddInOptions page = new AddInOptions())
            {
                page.OnAfterCreated(null);
                Assert.True(ModelingAddInTests.Find<Label>(page, "label2").Visible);
                Assert.False(ModelingAddInTests.Find<TreeView>(page, "treeView1").Visible);
                page.OnOK();  // without the add-in there is nothing to store

                // Connecting registers the add-in in the static per-assembly registry. The finally
                // block disconnects it so the entry does not outlive the test.
                Connect connect = new Connect();
                Array custom = null;
                connect.OnConnection(null, ext_ConnectMode.ext_cm_Startup, null, ref custom);
                try
                {
                    page.OnAfterCreated(null);
                    TreeView tree = ModelingAddInTests.Find<TreeView>(page, "treeView1");
                    Assert.True(tree.Visible);
                    Assert.False(ModelingAddInTests.Find<Label>(page, "label2").Visible);
                    Assert.Single(tree.Nodes);
                    TreeNode root = tree.Nodes[0];
                    Assert.Equal("dbml_search", root.Text);
                    Assert.Empty(root.Nodes);
                }
                finally
                {
                    connect.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
                }
            }
        }
    }
}
