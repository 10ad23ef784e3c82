/*
 * Opens pages from the main screen's item list and checks which viewer form appears. An .htm page
 * opens in frmReader, whose contents popup lists the course's pages and opens another viewer when
 * a node is selected. A .png opens in frmImage.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace BRANELOR.Tests
{
    public class ViewerTests
    {
        [Fact]
        public void AnHtmlPageOpensInTheReaderWhoseContentsPopupListsTheProjectsPages()
        {
            using (ProgramFixture program = new ProgramFixture())
            {
                Form main = program.Start();
                Form reader = Screen.OpenFromList(main, ProgramFixture.Course, "welcome.htm");

                Assert.IsType<frmReader>(reader);
                Assert.True(reader.Visible);
                Assert.False(main.Visible);
                // The button with image 10 is the one that shows the contents panel.
                ProgramFixture.Click(reader, 10);
                Assert.True(ProgramFixture.Get<Panel>(reader, "panelPopup").Visible);
                TreeView contents = ProgramFixture.Get<TreeView>(reader, "treeViewNav");
                // Top-level pages in order, with Picture and Flash lesson nested under Welcome, as
                // in the Next and Previous tests.
                Assert.Equal(new[] { "Welcome", "Video", "Assessment" }, Texts(contents.Nodes));
                Assert.Equal(new[] { "Picture", "Flash lesson" }, Texts(contents.Nodes[0].Nodes));

                // Selecting a contents node moves to that page, and the picture makes the image
                // viewer current.
                contents.SelectedNode = contents.Nodes[0].Nodes[0];
                ProgramFixture.Pump();
                Assert.IsType<frmImage>(Screen.Current);
            }
        }

        [Fact]
        public void APictureOpensInTheImageViewerAtItsOwnSize()
        {
            using (ProgramFixture program = new ProgramFixture())
            {
                Form main = program.Start();
                Form viewer = Screen.OpenFromList(main, ProgramFixture.Course, "images\\picture.png");

                Assert.IsType<frmImage>(viewer);
                Assert.True(viewer.Visible);
                // The image keeps the sample file's own pixel size of 64 by 48.
                Assert.Equal(new Size(64, 48), ProgramFixture.Get<PictureBox>(viewer, "pictureBox").Image.Size);
            }
        }

        private static string[] Texts(TreeNodeCollection nodes)
        {
            string[] texts = new string[nodes.Count];
            for (int i = 0; i < texts.Length; i++) texts[i] = nodes[i].Text;
            return texts;
        }
    }
}
