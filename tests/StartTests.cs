/*
 * Starts the program over the samples and checks the main form: a single "Projects" root with the
 * course under it and the module under the course, a manifest.xml written during start-up, and a
 * layout with the tree above the toolbar.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace BRANELOR.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_ShowsTheProjectTreeWithTheSubProjectUnderItsParent()
        {
            using (ProgramFixture program = new ProgramFixture())
            {
                Form main = program.Start();
                Assert.IsType<frmMain>(main);
                TreeView tree = ProgramFixture.Get<TreeView>(main, "treeView1");
                TreeNode root = tree.Nodes[0];
                Assert.Equal("Projects", root.Text);
                Assert.Single(root.Nodes);
                Assert.Equal("Sample Course", root.Nodes[0].Text);
                Assert.Equal("Sample Module", root.Nodes[0].Nodes[0].Text);
                Assert.True(File.Exists(AppSettings.ContentLocation + "manifest.xml"));
                ToolBar toolBar = ProgramFixture.Get<ToolBar>(main, "toolBar1");
                // The tree ends at or above the toolbar's top, and the toolbar lies wholly inside
                // the client area, so neither overlaps nor is cut off.
                Assert.True(tree.Bottom <= toolBar.Top && toolBar.Bottom <= main.ClientSize.Height);
            }
        }
    }
}
