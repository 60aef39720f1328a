using AppodealAds.Unity.Common;
using AppodealAds.Unity.Android;

namespace AppodealAds.Unity
{
    #if UNITY_INTERSTITIAL_ANDROID && !UNITY_EDITOR
    class AppodealAdsClientFactory
    {
        internal static IAppodealAdsClient GetAppodealAdsClient()
        {
            return new AndroidAppodealClient();
        }
    }
    #endif
}
