using System.Configuration;
using System.Reflection;

namespace TorleRo
{
    public static class ConfigHelper
    {
        /// <summary>
        /// The app setting of that key, or null when it is absent.
        /// </summary>
        public static string GetAppConfig(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// Writes the app setting into the program's config file; GetAppConfig reads it at once.
        /// </summary>
        public static void SetAppConfig(string key, string value)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            // Mono's RefreshSection renews nothing: its configuration system keeps the file as it
            // read it first (field cfg), so that copy is dropped and the next read takes the file.
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
            system?.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(system, null);
        }
    }
}
