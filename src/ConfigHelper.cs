using System.Configuration;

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
    }
}
