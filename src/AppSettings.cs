using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace BRANELOR
{
    /// <summary>
    /// The program's settings, read from the appSettings of BRANELOR.exe.config. The folders end
    /// with a backslash; empty ones default to the Content and Data folders beside the executable.
    /// </summary>
    public static class AppSettings
    {
        private static string configFile = Assembly.GetExecutingAssembly().Location;

        public static string ContentLocation;
        public static string DataLocation;
        public static string ServerName;
        public static string UserName;
        public static string Password;
        public static bool CheckForContentUpdates;
        public static Guid StartProjectId;

        static AppSettings()
        {
            KeyValueConfigurationCollection settings = ConfigurationManager.OpenExeConfiguration(configFile).AppSettings.Settings;
            // Folders take the handheld's backslash form, as the program builds every path below
            // them with backslashes (MONO_IOMAP maps them).
            string folder = Path.GetDirectoryName(configFile) + "\\";
            ContentLocation = Read(settings, "ContentLocation", folder + "Content\\").Replace('/', '\\');
            DataLocation = Read(settings, "DataLocation", folder + "Data\\").Replace('/', '\\');
            ServerName = Read(settings, "ServerName", "");
            UserName = Read(settings, "UserName", "");
            Password = Read(settings, "Password", "");
            CheckForContentUpdates = Read(settings, "CheckForContentUpdates", "false").ToLower() == "true";
            string startProjectId = Read(settings, "StartProjectId", "");
            StartProjectId = Manifest.IsGuid(startProjectId) ? new Guid(startProjectId) : Guid.Empty;
        }

        private static string Read(KeyValueConfigurationCollection settings, string key, string defaultValue)
        {
            if (settings[key] == null || String.IsNullOrEmpty(settings[key].Value)) return defaultValue;
            return settings[key].Value;
        }

        /// <summary>
        /// Writes the settings a user changes in Options back to the program's .config.
        /// </summary>
        public static void Save()
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(configFile);
            Write(config, "ServerName", ServerName);
            Write(config, "UserName", UserName);
            Write(config, "Password", Password);
            Write(config, "CheckForContentUpdates", CheckForContentUpdates.ToString());
            config.Save(ConfigurationSaveMode.Modified);
        }

        private static void Write(Configuration config, string key, string value)
        {
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
        }
    }
}
