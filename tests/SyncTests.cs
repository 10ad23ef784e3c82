/*
 * Runs the sync screen against a ContentServer.Server on a loopback port. The server serves a copy
 * of the samples from the fixture's root, while the local content folder starts empty. xUnit makes
 * a new instance for each test, so the constructor and Dispose bracket every test. The constructor
 * sets up the fixture, the served copy, a free port, matching credentials and a running server.
 * Dispose stops the server before the fixture deletes the folders. The tests cover first download,
 * a repeat sync, forced download, a bad password, the update check and the notification.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace BRANELOR.Tests
{
    /// <summary>
    /// Against the content server stand-in on a loopback port, serving a copy of the samples.
    /// </summary>
    public class SyncTests : IDisposable
    {
        private ProgramFixture program = new ProgramFixture(false);
        private string served;
        private ContentServer.Server server;

        public SyncTests()
        {
            // Kept under the fixture's root, so the fixture's Dispose deletes it too.
            served = program.Root + "/Served";
            ProgramFixture.Copy(ProgramFixture.Samples, served);
            // Port 0 lets the system choose a free port. The listener is stopped again so the
            // server can bind that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            AppSettings.ServerName = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            AppSettings.UserName = "user";
            AppSettings.Password = "secret";
            // The server expects the same credentials that AppSettings holds, unless a test
            // changes AppSettings first.
            server = new ContentServer.Server(AppSettings.ServerName, served, "user", "secret");
            server.Start();
        }

        public void Dispose()
        {
            server.Stop();
            program.Dispose();
        }

        /// <summary>
        /// Presses Sync and waits until the download thread has handed back to the screen.
        /// </summary>
        private static string Sync(frmSync sync)
        {
            TextBox output = ProgramFixture.Get<TextBox>(sync, "output");
            // Cleared, so the text returned belongs to this sync alone.
            output.Text = "";
            ProgramFixture.Get<MenuItem>(sync, "menuSync").PerformClick();
            DateTime end = DateTime.Now.AddSeconds(30);
            // Waits until no download is running and OK is enabled again, for at most 30 seconds.
            // After that, whatever the output holds is returned, and the asserts fail on its text.
            while (DateTime.Now < end && (sync.serverSync.IsDownloading || !ProgramFixture.Get<MenuItem>(sync, "menuOK").Enabled))
                ProgramFixture.Pump(1);
            ProgramFixture.Pump();
            return output.Text;
        }

        [Fact]
        public void SyncDownloadsNewPackagesThenNothingUntilForcedAndTheListShowsThem()
        {
            Form main = program.Start();
            Program.FormController.OpenSync();
            frmSync sync = Program.FormController.FrmSync;
            Assert.True(sync.Visible);

            string first = Sync(sync);
            Assert.True(first.Contains("Download completed successfully"), first);
            string picture = "/" + ProgramFixture.Course + "/images/picture.png";
            Assert.Equal(File.ReadAllBytes(served + picture), File.ReadAllBytes(AppSettings.ContentLocation + picture));
            // Times within one second show the download gives local files the server's
            // modification time.
            Assert.True(Math.Abs((File.GetLastWriteTime(served + picture) - File.GetLastWriteTime(AppSettings.ContentLocation + picture)).TotalSeconds) < 1);
            Assert.True(File.Exists(AppSettings.ContentLocation + ProgramFixture.Module + "/intro.htm"));

            ProgramFixture.Call(sync, "menuOK_Click", null, null);
            ProgramFixture.Pump();
            Assert.True(main.Visible);
            TreeView tree = ProgramFixture.Get<TreeView>(main, "treeView1");
            Assert.Equal("Sample Module", Screen.Find(tree.Nodes, ProgramFixture.Module).Text);

            // The repeat sync finds nothing newer on the server.
            Assert.Contains("No downloads required", Sync(sync));

            // Forcing overwrite downloads the packages again even though they are unchanged.
            ProgramFixture.Get<CheckBox>(sync, "checkForceOverwrite").CheckState = CheckState.Checked;
            string forced = Sync(sync);
            Assert.Contains("Sample Course downloading", forced);
            Assert.Contains("Download completed successfully", forced);
        }

        [Fact]
        public void AWrongPasswordShowsTheServersMessage()
        {
            // Set before Start while the server still expects "secret".
            AppSettings.Password = "wrong";
            program.Start();
            Assert.Contains("Invalid user name or password", Sync(Program.FormController.FrmSync));
        }

        [Fact]
        public void AnUpdateIsAvailableOnlyWhileTheServerHasANewerPackage()
        {
            // Made with null and used without any screen.
            ServerSync check = new ServerSync(null);
            // The local copy matches the served one, so no update shows until the served version
            // changes.
            ProgramFixture.Copy(ProgramFixture.Samples, AppSettings.ContentLocation);
            program.Start();
            Assert.False(check.ContentUpdateAvailable());

            string manifest = served + "/" + ProgramFixture.Course + "/resourcemanifest.xml";
            // Raises the version only in the served copy of the course.
            File.WriteAllText(manifest, File.ReadAllText(manifest).Replace("version=\"1\"", "version=\"2\""));
            Assert.True(check.ContentUpdateAvailable());
        }

        [Fact]
        public void AnsweringTheNotificationOpensTheSyncScreen()
        {
            program.Start();
            frmSync sync = Program.FormController.FrmSync;
            Microsoft.WindowsCE.Forms.Notification notification = ProgramFixture.Get<Microsoft.WindowsCE.Forms.Notification>(sync, "notificationSync");
            notification.Visible = true;

            // Acts as the user answering the notification.
            notification.RaiseOnResponseSubmitted("notify?");

            Assert.True(sync.Visible);
            Assert.False(notification.Visible);
        }
    }
}
