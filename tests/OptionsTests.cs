/*
 * Opens the options screen over a started program, fills in its fields, and presses OK by calling
 * the form's private handler. It then checks the values in AppSettings, the values written to the
 * assembly's .config file, and that the main form is shown again. Because the test writes a real
 * config file, the file's earlier contents are kept and put back in finally.
 */
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace BRANELOR.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void OkStoresAndSavesTheSettingsAndReturnsToTheScreenTheUserCameFrom()
        {
            // This is the file that ConfigurationManager.OpenExeConfiguration reads for the same
            // assembly path.
            string configFile = typeof(AppSettings).Assembly.Location + ".config";
            // Null records that no file existed, so finally deletes the one that OK created
            // instead of writing text back.
            string saved = File.Exists(configFile) ? File.ReadAllText(configFile) : null;
            try
            {
                using (ProgramFixture program = new ProgramFixture())
                {
                    Form main = program.Start();
                    // Set before opening, so the check below shows the form fills its fields from
                    // AppSettings.
                    AppSettings.UserName = "before";
                    Program.FormController.OpenOptions();
                    frmOptions options = Program.FormController.FrmOptions;
                    Assert.True(options.Visible);
                    Assert.False(main.Visible);
                    Assert.Equal("before", ProgramFixture.Get<TextBox>(options, "textUserName").Text);

                    ProgramFixture.Get<TextBox>(options, "textServer").Text = "http://127.0.0.1:8731";
                    ProgramFixture.Get<TextBox>(options, "textUserName").Text = "ann";
                    ProgramFixture.Get<TextBox>(options, "textPassword").Text = "pw";
                    ProgramFixture.Get<CheckBox>(options, "checkContentUpdates").Checked = true;
                    // The handler is private, so it is invoked by reflection with a null sender
                    // and null event args.
                    ProgramFixture.Call(options, "menuOK_Click", null, null);

                    Assert.Equal("ann", AppSettings.UserName);
                    Assert.True(AppSettings.CheckForContentUpdates);
                    // The settings are read again from disk, which proves OK saved them and did
                    // not just set them in memory.
                    KeyValueConfigurationCollection settings = ConfigurationManager.OpenExeConfiguration(typeof(AppSettings).Assembly.Location).AppSettings.Settings;
                    Assert.Equal("http://127.0.0.1:8731", settings["ServerName"].Value);
                    Assert.Equal("ann", settings["UserName"].Value);
                    Assert.Equal("pw", settings["Password"].Value);
                    // The flag is stored as bool.ToString gives it, "True".
                    Assert.Equal("True", settings["CheckForContentUpdates"].Value);
                    Assert.True(main.Visible);
                    Assert.False(options.Visible);
                }
            }
            finally
            {
                if (saved == null) File.Delete(configFile); else File.WriteAllText(configFile, saved);
                // This static value is not part of the config file that was restored, so it is
                // reset here for later tests.
                AppSettings.CheckForContentUpdates = false;
            }
        }
    }
}
