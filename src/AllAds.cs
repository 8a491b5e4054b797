/*
 * Keeps one ad manager alive across scenes that starts Unity Ads, Heyzap, Google Analytics and
 * AdMob, then sends show requests to them. Start sets up each network in turn and ends by
 * preloading an AdMob interstitial and showing a bottom banner. Most non-rewarded show calls
 * return early when the PlayerPrefs string "NoAds" equals "true". Rewarded calls pick a network at
 * random and report the outcome by cloning GameController's popup prefab under the GameController
 * object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Heyzap;

public class AllAds : MonoBehaviour
{
	private const string MY_BANNERS_AD_UNIT_ID 			= "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	private const string MY_INTERSTISIALS_AD_UNIT_ID 	= "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
	
	public GoogleMobileAdBanner banner;
	public GoogleAnalyticsV4 GA;
	/// <summary>
	/// Static, so it outlives scene loads: the first Awake sets it, and any AllAds created later,
	/// such as by reloading the starting scene, destroys itself.
	/// </summary>
	static public bool isLoaded 				= false;
	protected static AllAds _instance;

	public static AllAds Instance
	{
		get {
			if (_instance == null)
			{
				// Unity's == null is also true for a destroyed object, so a stale cached reference
				// triggers a fresh scene search.
				_instance =  _instance = FindObjectOfType(typeof(AllAds)) as AllAds;
			}
			return _instance;
		}
	}
	
    public bool isBannerOnScreen(){
		// Expects banner to have been made by createBanner or createBannerNew first.
		return banner.IsOnScreen;
	}
    

	void Awake()
	{
		if( !isLoaded )
		{
			// Only the first instance is kept across scene changes.
			DontDestroyOnLoad(gameObject);
    		isLoaded = true;
		}
		else
		{
           Destroy(gameObject);
    	}
	}

	public void Start(){
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		HeyzappFetch ();
		GA = FindObjectOfType<GoogleAnalyticsV4> ();
		if( GA != null)
		{
			GA.StartSession();
			GA.LogScreen( "Home Screen" );
		}

		
		// AdMob must be initialised with the banner unit before the interstitial unit, targeting,
		// banner and interstitial calls below use the controller.
		SA_Singleton<AndroidAdMobController>.instance.Init( MY_BANNERS_AD_UNIT_ID );
		SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID( MY_INTERSTISIALS_AD_UNIT_ID );
		
		// Targeting values set here are applied by the controller to later ad requests.
		SA_Singleton<AndroidAdMobController>.instance.SetGender( GoogleGender.Male );
		SA_Singleton<AndroidAdMobController>.instance.AddKeyword("game");
		SA_Singleton<AndroidAdMobController>.instance.SetBirthday(1989, AndroidMonth.MARCH, 18);
		SA_Singleton<AndroidAdMobController>.instance.TagForChildDirectedTreatment( false );


		StartInterstitialAd ();

		createBanner ();
		showBanner ();

		// Keeps the device screen from dimming or sleeping for the rest of the session.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	public void createBanner () {
		
		// The null check makes repeat calls reuse the first banner rather than creating another.
		if (banner == null) {
			banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
			Debug.Log ("createBanner Banner");
		}
	}

	/// <summary>
	/// Creates a banner unconditionally and replaces the stored reference.
	/// </summary>
	public void createBannerNew(){
		banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
	}

	public void showBanner () {
		// With "NoAds" set, the method returns before the log line, so nothing is logged.
		if (PlayerPrefs.GetString ("NoAds") == "true") {
			return;
		} else {
			banner.Show ();
		}
		
		Debug.Log ("Showing Banner");
	}

	public void showBannerNew(){
		// When no banner exists, this call only creates one. It is shown on a later call, and
		// "NoAds" is not checked here.
		if (banner == null) {
			createBanner();
		}else{
			banner.Show ();
		}
		
		Debug.Log ("Showing Banner");
	}
	
	public void hideBanner () {
		Debug.Log ("hideBanner Banner");
		banner.Hide ();
	}

   
	private void StartInterstitialAd () {
		
		// The interstitial is started before the first load request.
		SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();
		LoadInterstitialAd ();
		
	}
	
	void LoadInterstitialAd () {
		
		SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
	}
	
	public void ShowInterstitialAd () {
		if (PlayerPrefs.GetString ("NoAds") == "true") {
			return;
		} else {
			
			SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
			// Requests the next interstitial right after showing one, so a later call has one
			// ready.
			LoadInterstitialAd ();
		}
	}

	public void RandomAdsShow(){
		// Range(0, 6) on ints yields 0 to 5. The values 1, 2 and 3 pick Unity Ads (3 in 6), while
		// 0, 4 and 5 pick Heyzap.
		int randomIndex = UnityEngine.Random.Range (0, 6);
		if (randomIndex > 0 && randomIndex < 4) {
			ShowUnityAds();
		}else{
			ShowHeyzApp();
		}
	}

	public void RandomIncentivizedAdsShow(){
		int randomIndex = UnityEngine.Random.Range (0, 6);
		
		if (randomIndex > 0 && randomIndex < 4) {
			showUnityAdRewarded();
		}else{
			IncentivizedHeyApp();
		}
	}
	
	public void ShowUnityAds () {
		if (PlayerPrefs.GetString ("NoAds") == "true") {
			return;
		} else {
			Advertisement.Show ();
		}
	}

	public void showUnityAdRewarded(){  
     Advertisement.Show("rewardedVideoZone", new ShowOptions {
        resultCallback = result => {
				// The result is matched by its enum name. Each of the three outcomes clones the
				// same popup prefab with its own text.
				if (result.ToString() == "Finished") {
					GameController v = GameObject.FindObjectOfType<GameController>();
					GameObject popup = v.popup;
					GameObject popupCompleted = (GameObject)GameObject.Instantiate (popup);
					// "addreward" is the action passed to PopUp for a finished video, while
					// skipped and failed videos pass "ok".
					popupCompleted.GetComponent<PopUp>().setPopUp( "Video Reward", "You have been rewarded with 100 Cash.", "CONTINUE", "addreward");
					popupCompleted.name = "VideoCompleted";
					// Passing false keeps the popup's local layout when it is parented under the
					// GameController.
					popupCompleted.gameObject.transform.SetParent (v.gameObject.transform, false);
				}
				
				if (result.ToString() == "Skipped") {
					GameController v = GameObject.FindObjectOfType<GameController>();
					GameObject popup = v.popup;
					GameObject popupSkipped = (GameObject)GameObject.Instantiate (popup);
					popupSkipped.GetComponent<PopUp> ().setPopUp ("Video Skipped", "You have skipped the video.", "CONTINUE", "ok");
					popupSkipped.name = "VideoSkipped";
					popupSkipped.gameObject.transform.SetParent (v.gameObject.transform, false);
				}
				
				if (result.ToString() == "Failed") {
					GameController v = GameObject.FindObjectOfType<GameController>();
					GameObject popup = v.popup;
					GameObject popupFailed = (GameObject)GameObject.Instantiate (popup);
					popupFailed.GetComponent<PopUp> ().setPopUp ("Connection Failure", "Check your internet connection!", "CONTINUE", "ok");
					popupFailed.name = "VideoFailure";
					popupFailed.gameObject.transform.SetParent (v.gameObject.transform, false);
				}
         }
      });
   }

	public void HeyzappFetch(){
		// Only video and incentivized ads are fetched, and the interstitial shown by ShowHeyzApp
		// is not.
		HZVideoAd.Fetch ();
		HZIncentivizedAd.Fetch ();
	}
	
	public void ShowHeyzApp () {
		if (PlayerPrefs.GetString ("NoAds") == "true") {
			return;
		} else {
			HZInterstitialAd.show ();
		}
	}

	public void HZVidoAdsShow(){
		// Shows only when a video is already fetched, so an unavailable video does nothing.
		// "NoAds" is not checked.
		if (HZVideoAd.IsAvailable ()) {
			HZVideoAd.Show ();
		}
	}
	
	public void IncentivizedHeyApp () {
		if (HZIncentivizedAd.isAvailable()) {
			HZIncentivizedAd.show();
			// The listener is built and registered after show is called. Its state strings decide
			// which popup appears.
			HZIncentivizedAd.AdDisplayListener listener = (adState,adTag) => {
				if(adState.Equals("fetched_failed")){
					GameController v = GameObject.FindObjectOfType<GameController>();
					GameObject popup = v.popup;
					GameObject popupTaskCompleted = (GameObject)GameObject.Instantiate (popup);
					popupTaskCompleted.GetComponent<PopUp> ().setPopUp ("Connection Failure", "Check your internet connection!", "CONTINUE", "ok");
					popupTaskCompleted.name = "VideoFailure";
					popupTaskCompleted.gameObject.transform.SetParent (v.gameObject.transform, false);
				}
				if (adState.Equals ("incentivized_result_complete")) {
					GameController v = GameObject.FindObjectOfType<GameController>();
					GameObject popup = v.popup;
					GameObject popupTaskCompleted = (GameObject)GameObject.Instantiate (popup);
					popupTaskCompleted.GetComponent<PopUp> ().setPopUp ("Video Reward", "You have been rewarded with 100 Cash.", "CONTINUE", "addreward");
					popupTaskCompleted.name = "VideoCompleted";
					popupTaskCompleted.gameObject.transform.SetParent (v.gameObject.transform, false);
				}
				
				if (adState.Equals ("incentivized_result_incomplete")) {
					GameController v = GameObject.FindObjectOfType<GameController>();
					GameObject popup = v.popup;
					GameObject popupSkipped = (GameObject)GameObject.Instantiate (popup);
					popupSkipped.GetComponent<PopUp> ().setPopUp ("Video Skipped", "You have skipped the video.", "CONTINUE", "ok");
					popupSkipped.name = "VideoSkipped";
					popupSkipped.gameObject.transform.SetParent (v.gameObject.transform, false);
				}
			};
			HZIncentivizedAd.setDisplayListener(listener);
			
		}else{
			// When no incentivized ad is ready, the player is told to retry instead of being sent
			// to another network.
			GameController v = GameObject.FindObjectOfType<GameController>();
			GameObject popup = v.popup;
			GameObject popupNotAvailable = (GameObject)GameObject.Instantiate (popup);
			popupNotAvailable.GetComponent<PopUp> ().setPopUp ("Video Unavailable", "Check your internet connection or Try again later.", "OK", "ok");
			popupNotAvailable.name = "VideoNotAvailable";
			popupNotAvailable.gameObject.transform.SetParent (v.gameObject.transform, false);
		}
		
		// Runs whether or not an ad was shown, requesting the next incentivized ad.
		HZIncentivizedAd.fetch();
	}
}
