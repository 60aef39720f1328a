/*
 * Keeps one ad object alive across scenes, starts the ad SDK once on its first Start and shows a
 * banner, then lets other code show an interstitial only when one is cached and check, show or
 * request caching of ad type 128.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;
using UnityEngine.UI;


public class AdMob : MonoBehaviour
{

    public static AdMob Instance;
	
    private void Awake()
    {
        // singleton
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject); // не уничтожать при переходе между сценами
    }
	
         private void Start () {
        string appKey = "YOUR_APPODEAL_APP_KEY";
            Appodeal.disableLocationPermissionCheck();
		// Auto caching is switched off for type 128, so RequestRewardedVideo must run before
		// IsRewardedVideoLoaded can return true.
		Appodeal.setAutoCache(128, false);
		Appodeal.initialize(appKey, 128+7);
                Appodeal.show(16); // Показывает баннер в верхней части
        }
	
        public void ShowAds()
        {
            // Проверяет, готов ли interstitial к показу, и показывает его
            if (Appodeal.isLoaded(3))
            {
                Appodeal.show(3);
            }

        }
        
        public bool IsRewardedVideoLoaded()
	{
		if(Appodeal.isLoaded(128)){
			return true;
		}
		return false;
	}

	public void ShowRewardedVideo()
	{
		Appodeal.show(128);	
	}

	public void RequestRewardedVideo()
	{
		Appodeal.cache(128);
	}
}
