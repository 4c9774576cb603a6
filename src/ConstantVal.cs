namespace TorleRo
{
    public static class ConstantVal
    {
        /// <summary>
        /// Read from the app settings key Lan on every access; null when the key is absent.
        /// </summary>
        public static string MulLan
        {
            get
            {
                return System.Configuration.ConfigurationManager.AppSettings[Lan];
            }
        }

        public static string TimeShort = "yyyy-MM-dd";
        public static string TimeLong = "yyyy-MM-dd HH:mm:ss";
        public static string TimeHMS = "HH:mm:ss";
        public static readonly float AdjustParam = 0.815661f;
        public static readonly string SuffixPst = ".PST";
        public static readonly string SuffixPsd = ".PSD";
        public static readonly string SuffixPss = ".PSS";
        public static readonly string SuffixPsr = ".PSR";
        /// <summary>
        /// Same key name that MulLan reads.
        /// </summary>
        public static readonly string Lan = "MultLan";
    }
}
