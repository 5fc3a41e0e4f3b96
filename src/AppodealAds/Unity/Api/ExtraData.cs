/*
 * Defines the key string used for an AppsFlyer identifier in extra data.
 */
namespace AppodealAds.Unity.Api
{
    public class ExtraData
    {
        public static string APPSFLYER_ID = "appsflyer_id";
    }
}
