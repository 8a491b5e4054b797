/*
 * Loads a scene asynchronously, shows its progress on a fill bar, and shows one interstitial ad
 * partway through.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
    public Image bar;
    AsyncOperation async;
    bool isAdd;

    void Start ()
    {
    }
	
    public void levelName (string level)
    {
        async = Application.LoadLevelAsync(level);
    }

    void Update ()
    {
        bar.fillAmount = async.progress;

        // isAdd limits the ad to a single call per load.
        if (async.progress > 0.5f && !isAdd) {
            isAdd = true;

            AllAds ads = FindObjectOfType<AllAds>();
            if (ads != null)
                ads.ShowInterstitialAd();
        }

        if (async.isDone) {
            Destroy(gameObject);
        }
    }
}
