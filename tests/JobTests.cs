/*
 * Runs the program end to end and checks navigation: the project tree and item list on the main
 * form, the viewers reached from them with their toolbars and contents tree, FormController's
 * history, and the video and Flash players inside the viewers. Most tests start the program inside
 * a using block, reach a screen through the tree or Screen.OpenFromList, then act with
 * ProgramFixture.Click, Call and Pump and assert on Screen.Current and FormController. The Flash
 * tests raise the movie's FSCommand events on the player control themselves and read back the
 * variables the program sets.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace BRANELOR.Tests
{
    /// <summary>
    /// The jobs whose code the first commit holds, each through the program's own join.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// With StartProjectId set before Start, the first screen is the project's reader at
        /// welcome.htm with no history behind it. Click 12 moves on, and Click 4 from there returns
        /// to this same reader, whereas in the toolbar test Click 4 from the video viewer goes to
        /// frmMain.
        /// </summary>
        [Fact]
        public void StartingStraightIntoAProjectOpensItsFirstPageWithNowhereToGoBack()
        {
            using (ProgramFixture program = new ProgramFixture())
            {
                AppSettings.StartProjectId = new Guid(ProgramFixture.Course);
                Form first = program.Start();

                Assert.IsType<frmReader>(first);
                Assert.Equal("welcome.htm", Program.FormController.CurrentFilename);
                Assert.False(Program.FormController.CanGoBack);
                ProgramFixture.Click(first, 12);
                ProgramFixture.Click(Screen.Current, 4);
                Assert.Same(first, Screen.Current);
                Assert.Equal("welcome.htm", Program.FormController.CurrentFilename);
            }
        }

        /// <summary>
        /// Click 4 shows the item list and a second Click 4 hides it. The course's pages come in
        /// depth-first order with image indexes by file type: 0 for the .htm and .aml pages, 1 for
        /// the picture, 3 for the Flash lesson and 2 for the video.
        /// </summary>
        [Fact]
        public void SelectingAProjectListsItsPagesDepthFirstWithAnIconByFileType()
        {
            using (ProgramFixture program = new ProgramFixture())
            {
                Form main = program.Start();
                ListView list = ProgramFixture.Get<ListView>(main, "ProjectItemListView");
                ProgramFixture.Click(main, 4);
                Assert.True(list.Visible);
                TreeView tree = ProgramFixture.Get<TreeView>(main, "treeView1");
                tree.SelectedNode = Screen.Find(tree.Nodes, ProgramFixture.Course);

                string[] titles = new string[list.Items.Count];
                int[] icons = new int[list.Items.Count];
                for (int i = 0; i < titles.Length; i++)
                {
                    titles[i] = list.Items[i].Text;
                    icons[i] = list.Items[i].ImageIndex;
                }
                Assert.Equal(new[] { "Welcome", "Picture", "Flash lesson", "Video", "Assessment" }, titles);
                Assert.Equal(new[] { 0, 1, 3, 2, 0 }, icons);

                // The Details view must survive Main_Activated and a change of selection: the
                // module then lists Introduction first, under Name and Date Modified columns.
                ProgramFixture.Call(main, "listContextDetails_Click", null, null);
                Assert.Equal(View.Details, list.View);
                ProgramFixture.Call(main, "Main_Activated", null, null);
                tree.SelectedNode = Screen.Find(tree.Nodes, ProgramFixture.Module);
                Assert.Equal(new[] { "Name", "Date Modified" }, new[] { list.Columns[0].Text, list.Columns[1].Text });
                Assert.Equal("Introduction", list.Items[0].Text);
                ProgramFixture.Click(main, 4);
                Assert.False(list.Visible);
            }
        }

        [Fact]
        public void SelectingAProjectWhileTheListIsHiddenOpensItsDefaultPageAndBackReturnsToTheList()
        {
            using (ProgramFixture program = new ProgramFixture())
            {
                Form main = program.Start();
                TreeView tree = ProgramFixture.Get<TreeView>(main, "treeView1");
                tree.SelectedNode = Screen.Find(tree.Nodes, ProgramFixture.Course);
                // The reader appears some time after the selection changes, so messages are pumped
                // in short steps for up to five seconds until main is no longer current; on
                // timeout the type assert fails.
                DateTime end = DateTime.Now.AddSeconds(5);
                while (Screen.Current == main && DateTime.Now < end) ProgramFixture.Pump(1);

                Form reader = Screen.Current;
                Assert.IsType<frmReader>(reader);
                Assert.Equal("welcome.htm", Program.FormController.CurrentFilename);
                // Click 1 goes back: main is shown again and the reader is hidden.
                ProgramFixture.Click(reader, 1);
                Assert.Same(main, Screen.Current);
                Assert.True(main.Visible);
                Assert.False(reader.Visible);
            }
        }

        [Fact]
        public void TheToolbarFollowsHistoryAndManifestOrderAcrossViewers()
        {
            using (ProgramFixture program = new ProgramFixture())
            {
                Form reader = Screen.OpenFromList(program.Start(), ProgramFixture.Course, "welcome.htm");
                // Each viewer has its own toolbar images: the reader at welcome.htm has 13 where
                // the picture viewer has 14, and the Flash viewer adds 7 and has 11 in place of
                // 12.
                Assert.Equal(new[] { 1, 2, 4, 13, 12, 10 }, ProgramFixture.Images(reader));

                // Click 12 steps to the next page in the item list's order: welcome.htm, then the
                // picture, then the Flash lesson.
                ProgramFixture.Click(reader, 12);
                Form image = Screen.Current;
                Assert.IsType<frmImage>(image);
                Assert.Equal(new[] { 1, 2, 4, 14, 12, 10 }, ProgramFixture.Images(image));
                ProgramFixture.Click(image, 12);
                Form flash = Screen.Current;
                Assert.IsType<frmFlash>(flash);
                Assert.Equal(new[] { 1, 2, 4, 7, 14, 11, 10 }, ProgramFixture.Images(flash));

                // Clicks 1 and 3 move back and forward through history, while 14 on the Flash
                // viewer steps to the previous page in list order, landing on images\picture.png.
                ProgramFixture.Click(flash, 1);
                Assert.Same(image, Screen.Current);
                ProgramFixture.Click(image, 3);
                Assert.Same(flash, Screen.Current);
                ProgramFixture.Click(flash, 14);
                Assert.Same(image, Screen.Current);
                Assert.Equal("images\\picture.png", Program.FormController.CurrentFilename);

                // Click 10 opens the contents tree, whose second node is the video here just as
                // from the assessment.
                ProgramFixture.Click(image, 10);
                TreeView contents = ProgramFixture.Get<TreeView>(image, "treeViewNav");
                contents.SelectedNode = contents.Nodes[1];
                ProgramFixture.Pump();
                Assert.IsType<frmVideo>(Screen.Current);

                ProgramFixture.Click(Screen.Current, 4);
                Assert.IsType<frmMain>(Screen.Current);
            }
        }

        /// <summary>
        /// Pages opened are welcome, video and quiz; two GoBacks reach welcome with forward
        /// history, and opening the picture there drops video and quiz, so there is no forward
        /// history left. GoDefault then shows welcome.htm, and OpenProject with true starts the
        /// project at welcome.htm with no forward history.
        /// </summary>
        [Fact]
        public void HistoryDropsWhatLayAheadWhenAPageIsOpenedAfterGoingBack()
        {
            using (ProgramFixture program = new ProgramFixture())
            {
                Screen.OpenFromList(program.Start(), ProgramFixture.Course, "welcome.htm");
                FormController controller = Program.FormController;
                controller.Open("media\\video.wmv");
                controller.Open("quiz.aml");
                controller.GoBack();
                controller.GoBack();
                Assert.True(controller.CanGoForward);

                controller.Open("images\\picture.png");
                Assert.False(controller.CanGoForward);
                controller.GoBack();
                Assert.Equal("welcome.htm", controller.CurrentFilename);
                controller.GoForward();
                Assert.Equal("images\\picture.png", controller.CurrentFilename);
                controller.GoDefault();
                Assert.Equal("welcome.htm", controller.CurrentFilename);

                controller.OpenProject(new Guid(ProgramFixture.Course), true);
                Assert.Equal("welcome.htm", controller.CurrentFilename);
                Assert.False(controller.CanGoForward);
            }
        }

        /// <summary>
        /// The player URL is CurrentProjectDirectory followed directly by media\video.wmv, and
        /// setting it leaves the player playing. Click 7 sets fullScreen, and Click 12 pauses the
        /// player and opens the next page, the assessment.
        /// </summary>
        [Fact]
        public void TheVideoPlayerGetsTheFilePausesWhenLeftAndGoesFullScreen()
        {
            using (ProgramFixture program = new ProgramFixture())
            {
                Form video = Screen.OpenFromList(program.Start(), ProgramFixture.Course, "media\\video.wmv");
                Assert.IsType<frmVideo>(video);
                AxWMPLib.AxWindowsMediaPlayer player = ProgramFixture.Get<AxWMPLib.AxWindowsMediaPlayer>(video, "Player");
                Assert.Equal(Program.FormController.CurrentProjectDirectory + "media\\video.wmv", player.URL);
                Assert.Equal(WMPLib.WMPPlayState.wmppsPlaying, player.playState);

                ProgramFixture.Click(video, 7);
                Assert.True(player.fullScreen);
                ProgramFixture.Click(video, 12);
                Assert.Equal(WMPLib.WMPPlayState.wmppsPaused, player.playState);
                Assert.IsType<frmAssessment>(Screen.Current);
            }
        }

        /// <summary>
        /// Raises an FSCommand on the viewer's FlashPlayer as the movie would, then pumps messages
        /// so the viewer has responded before the caller asserts.
        /// </summary>
        private static void FSCommand(Form flash, string command, string args)
        {
            ProgramFixture.Get<AxShockwaveFlashObjects.AxShockwaveFlash>(flash, "FlashPlayer").RaiseOnFSCommand(command, args);
            ProgramFixture.Pump();
        }

        /// <summary>
        /// The viewer sets the player's Movie some time after opening, so this waits up to five
        /// seconds for it; the form is returned either way, and the callers' asserts catch a movie
        /// that was never set.
        /// </summary>
        private static Form OpenLesson(ProgramFixture program)
        {
            Form flash = Screen.OpenFromList(program.Start(), ProgramFixture.Course, "media\\lesson.swf");
            DateTime end = DateTime.Now.AddSeconds(5);
            while (ProgramFixture.Get<AxShockwaveFlashObjects.AxShockwaveFlash>(flash, "FlashPlayer").Movie == null && DateTime.Now < end)
                ProgramFixture.Pump(1);
            return flash;
        }

        [Fact]
        public void AFlashLessonGetsItsRootAndLessonFromTheWrapperAndItsCommandsAct()
        {
            using (ProgramFixture program = new ProgramFixture())
            {
                Form flash = OpenLesson(program);
                AxShockwaveFlashObjects.AxShockwaveFlash player = ProgramFixture.Get<AxShockwaveFlashObjects.AxShockwaveFlash>(flash, "FlashPlayer");
                Assert.EndsWith("wrapper.swf", player.Movie);

                FSCommand(flash, "__branelor_playerready", "");
                Assert.Equal("file://" + Program.FormController.CurrentProjectDirectory, player.GetVariable("__branelor_projectRoot"));
                Assert.Equal("file://" + Program.FormController.CurrentProjectDirectory + "media\\lesson.swf", player.GetVariable("__branelor_loadMovie"));

                // __branelor_fullscreen takes away the menu and the toolbar, and __branelor_fit
                // brings the menu back.
                FSCommand(flash, "__branelor_fullscreen", "");
                Assert.Null(flash.Menu);
                Assert.DoesNotContain(ProgramFixture.Get<ToolBar>(flash, "toolBar1"), flash.Controls.Cast());
                FSCommand(flash, "__branelor_fit", "");
                Assert.NotNull(flash.Menu);

                // Navigation commands: open goes to the named page and goforward redoes it after a
                // GoBack. godefault leaves the Flash viewer current with forward history kept,
                // goback returns to the main form the lesson was opened from, and gohome also
                // reaches frmMain.
                FSCommand(flash, "__branelor_open", "quiz.aml");
                Assert.IsType<frmAssessment>(Screen.Current);
                Program.FormController.GoBack();
                FSCommand(flash, "__branelor_goforward", "");
                Assert.IsType<frmAssessment>(Screen.Current);
                Program.FormController.GoBack();
                FSCommand(flash, "__branelor_godefault", "");
                Assert.Same(flash, Screen.Current);
                Assert.True(Program.FormController.CanGoForward);
                FSCommand(flash, "__branelor_goback", "");
                Assert.IsType<frmMain>(Screen.Current);
                Program.FormController.GoForward();
                FSCommand(flash, "__branelor_gohome", "");
                Assert.IsType<frmMain>(Screen.Current);
            }
        }

        [Fact]
        public void FlashFileCommandsWorkOnTheDataFolder()
        {
            using (ProgramFixture program = new ProgramFixture())
            {
                Form flash = OpenLesson(program);
                AxShockwaveFlashObjects.AxShockwaveFlash player = ProgramFixture.Get<AxShockwaveFlashObjects.AxShockwaveFlash>(flash, "FlashPlayer");
                // The argument is name|text: after "my.notes/1|a|b" and then "my.notes/1|c", the
                // file holds a|bc, so each write appends the text after the first bar. The file is
                // named mynotes1, so dots and slashes are dropped from the name.
                FSCommand(flash, "__branelor_file_write", "my.notes/1|a|b");
                FSCommand(flash, "__branelor_file_write", "my.notes/1|c");
                Assert.Equal("a|bc", File.ReadAllText(AppSettings.DataLocation + "mynotes1"));

                // Read takes file|variable and copies the file's text into that player variable; a
                // missing file leaves the variable as it was.
                FSCommand(flash, "__branelor_file_read", "mynotes1|notes");
                Assert.Equal("a|bc", player.GetVariable("notes"));
                FSCommand(flash, "__branelor_file_read", "missing|notes");
                Assert.Equal("a|bc", player.GetVariable("notes"));

                // Delete takes a bare name, cleaned the same way: my.notes1 removes mynotes1.
                FSCommand(flash, "__branelor_file_delete", "my.notes1");
                Assert.False(File.Exists(AppSettings.DataLocation + "mynotes1"));
            }
        }

        /// <summary>
        /// Once shown and pumped, the About box must show the assembly version, and that version
        /// must not be 0.0.0.0.
        /// </summary>
        [Fact]
        public void AboutShowsTheAssemblyVersion()
        {
            using (frmAbout about = new frmAbout())
            {
                about.Show();
                ProgramFixture.Pump();
                Assert.Equal("Version: " + typeof(AppSettings).Assembly.GetName().Version, ProgramFixture.Get<Label>(about, "labelVersion").Text);
                Assert.NotEqual("0.0.0.0", typeof(AppSettings).Assembly.GetName().Version.ToString());
            }
        }

        /// <summary>
        /// After the reader is opened from main and the next page is opened from it, closing the
        /// reader and pumping must leave no open forms, with main disposed.
        /// </summary>
        [Fact]
        public void ClosingAViewerClosesEveryScreen()
        {
            using (ProgramFixture program = new ProgramFixture())
            {
                Form main = program.Start();
                Form reader = Screen.OpenFromList(main, ProgramFixture.Course, "welcome.htm");
                ProgramFixture.Click(reader, 12);

                reader.Close();
                ProgramFixture.Pump();
                Assert.Empty(Application.OpenForms);
                Assert.True(main.IsDisposed);
            }
        }
    }

    internal static class ControlsExtensions
    {
        /// <summary>
        /// Yields each control of the collection as an IEnumerable&lt;Control&gt;, which the
        /// generic Assert.DoesNotContain in the Flash test takes.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Control> Cast(this Control.ControlCollection controls)
        {
            foreach (Control control in controls) yield return control;
        }
    }
}
