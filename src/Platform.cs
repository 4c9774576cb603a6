/*
 * Turns the integer in the platform app setting into a service endpoint and a display name. Both
 * methods read the setting on each call and switch on the same ids, so a new id needs a case in
 * each.
 */
namespace TorleRo
{
    public class Platform
    {
        public static string GetPlatformURL()
        {
            string platform = ConfigHelper.GetAppConfig("platform");
            int platformId = -1;
            // A setting that is not an integer returns an empty string; any integer other than 1
            // to 3 falls back to the same endpoint as 0.
            if (int.TryParse(platform, out platformId))
            {
                switch (platformId)
                {
                    case 0:
                        return "http://tms.vendor.example/tms_api_jc/public/v1/monitor/pst";
                    case 1:
                        return "http://inspection.example:2000/tms_api_jc/public/v1/monitor/pst";
                    case 2:
                        return "http://tms.vendor.example/tms_api_jc_v2/public/v1/monitor/pst";
                    case 3:
                        return "http://www.cloudplatform.example/api/jc_api_zz/public/v1/monitor/pst";
                    default:
                        return "http://tms.vendor.example/tms_api_jc/public/v1/monitor/pst";
                }
            }
            return "";
        }

        public static string GetPlatformName()
        {
            string platform = ConfigHelper.GetAppConfig("platform");
            int platformId = -1;
            if (int.TryParse(platform, out platformId))
            {
                switch (platformId)
                {
                    // Ids 0 and 2 and any unlisted integer share the Platform_0 name, even though
                    // 2 has its own endpoint; id 3 reads Platform_2.
                    case 0:
                        return Properties.Resources.Platform_0;
                    case 1:
                        return Properties.Resources.Platform_1;
                    case 2:
                        return Properties.Resources.Platform_0;
                    case 3:
                        return Properties.Resources.Platform_2;
                    default:
                        return Properties.Resources.Platform_0;
                }
            }
            return "";
        }
    }
}
