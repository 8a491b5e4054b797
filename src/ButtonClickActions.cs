/*
 * Handles menu-button clicks and the sound and music settings, with both settings stored in
 * PlayerPrefs as the strings "True" or "False". Awake applies the saved settings to the toggles
 * and music source. The toggles' handlers (setSound, setMusic) write the settings back.
 * actionOfButton maps a button's string id to a click sound, an optional analytics screen log, and
 * a call on the GameController found in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickActions : MonoBehaviour
{

    public GameController GC;

    public Toggle Sounds;
    public Toggle Musics;
    public AudioSource MusicSource;

    public AudioClip ClickSound;
    public GoogleAnalyticsV4 googleAnalytics;

    /// <summary>
    /// Seeding missing keys with "True" means sound and music start on, since the Equals("True")
    /// checks would otherwise fail on the empty string GetString returns. This runs before Start,
    /// so MusicSource and both toggles must already be assigned in the inspector.
    /// </summary>
    void Awake()
    {
        if (!PlayerPrefs.HasKey("Sounds"))
        {
            PlayerPrefs.SetString("Sounds", "True");
        }
        if (!PlayerPrefs.HasKey("Musics"))
        {
            PlayerPrefs.SetString("Musics", "True");
        }
        musicSetting();
        soundSetting();
    }

    // Use this for initialization
    void Start()
    {
        // Replaces any inspector value; if no GameController exists this is null and later GC
        // calls throw.
        GC = FindObjectOfType<GameController>();
        googleAnalytics = FindObjectOfType<GoogleAnalyticsV4>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The setting is read on every click, so a change made through setSound takes effect on the
    /// next click without reapplying anything. It needs an AudioSource on this same GameObject.
    /// </summary>
    public void click()
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(ClickSound);
        }
    }

    void musicSetting()
    {
        if (PlayerPrefs.GetString("Musics").Equals("True"))
        {
            MusicSource.Play();
            Musics.isOn = true;
        }
        else
        {
            MusicSource.Stop();
            Musics.isOn = false;
        }
    }

    void soundSetting()
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            Sounds.isOn = true;
        }
        else
        {
            Sounds.isOn = false;
        }
    }

    /// <summary>
    /// bool.ToString gives "True" or "False", matching the string checks elsewhere.
    /// </summary>
    public void setSound(bool s)
    {
        PlayerPrefs.SetString("Sounds", s.ToString());
        print("Sound is " + s.ToString());
    }

    /// <summary>
    /// Unlike setSound, this reapplies right away, starting or stopping MusicSource.
    /// </summary>
    public void setMusic(bool m)
    {
        PlayerPrefs.SetString("Musics", m.ToString());
        musicSetting();
        print("Music is " + m.ToString());
    }

    /// <summary>
    /// An id that matches no branch does nothing. The analytics screen is logged only when an
    /// analytics component was found in Start.
    /// </summary>
    public void actionOfButton(string btn_type)
    {
        if (btn_type == "Spin")
        {
            if (googleAnalytics != null) { googleAnalytics.LogScreen("Daily Spin"); }
            click();
            GC.OpenMenu("DailySpin");
        }
        // "Spin" is tested by its own if, so a "Spin" id still runs through this chain, but no
        // branch below matches it.
        if (btn_type == "Moregames")
        {
            if (googleAnalytics != null) { googleAnalytics.LogScreen("More Games"); }
            click();
            GC.OpenMenu("MoreGames");
        }
        else if (btn_type == "store")
        {
            if (googleAnalytics != null) { googleAnalytics.LogScreen("Store Screen"); }
            click();
            GC.OpenMenu("GameStore");
        }
        else if (btn_type == "HP")
        {
            if (googleAnalytics != null) { googleAnalytics.LogScreen("Health Pack Screen"); }
            click();
            GC.OpenMenu("HealthPacks");
        }
        else if (btn_type == "play_to_levels")
        {
            if (googleAnalytics != null) { googleAnalytics.LogScreen("Season Selection Screen"); }
            click();
            GC.OpenMenu("SeasonSelection");
        }
        else if (btn_type == "game_tasks")
        {
            // Opens the Tasks menu, then selects the daily tasks inside it, with no analytics log.
            click();
            GC.OpenMenu("Tasks");
            GC.OpenTask("DailyTasks");
        }
        else if (btn_type == "achievements")
        {
            if (googleAnalytics != null) { googleAnalytics.LogScreen("Game Achevements Screen"); }
            click();
            GC.OpenTask("GameAch");
        }
        else if (btn_type == "leaderboard")
        {
            click();
            // Loads the scene at build index 3, replacing the current scene.
            Application.LoadLevel(3);
        }
        else if (btn_type == "daily_tasks")
        {
            if (googleAnalytics != null) { googleAnalytics.LogScreen("Daily Task Screen"); }
            click();
            GC.OpenTask("DailyTasks");
        }
        else if (btn_type == "back_to_main")
        {
            if (googleAnalytics != null) { googleAnalytics.LogScreen("Home Screen"); }
            click();
            GC.OpenMenu("MainMenu");
        }
        else if (btn_type == "GunStore")
        {
            if (googleAnalytics != null) { googleAnalytics.LogScreen("Gun Store Screen"); }
            click();
            GC.OpenMenu("GunStore");
        }
        else if (btn_type == "settings")
        {
            // The menu opens before the click sound, and a random ad may then be shown.
            GC.OpenMenu("Settings");
            click();
            AllAds.Instance.RandomAdsShow();

        }
        else if (btn_type == "cash")
        {
            // These four currency and stat branches add fixed amounts (50 cash, 100 gold, 10 XP, 1
            // energy) with no click sound.
            GC.UpdateCash(50);
        }
        else if (btn_type == "gold")
        {
            GC.UpdateGold(100);
        }
        else if (btn_type == "xp")
        {
            GC.UpdateXP(10);
        }
        else if (btn_type == "energy")
        {
            GC.UpdateEnergy(1);
        }
        else if (btn_type == "back")
        {
            Debug.Log("Back Clicked");
            click();
            GC.Back();
        }
        else if (btn_type == "SpinBack")
        {
            // Goes back first, then shows an interstitial ad, the same as "MoreBack".
            click();
            GC.Back();
            AllAds.Instance.ShowInterstitialAd();
        }
        else if (btn_type == "MoreBack")
        {
            click();
            GC.Back();
            AllAds.Instance.ShowInterstitialAd();
        }
        else if (btn_type == "PopUpBeforeVideo")
        {
            click();
            // Builds a new popup from GC.popup each time, names it, and passes "RewardedVideo" as
            // its button action. Parenting with worldPositionStays false keeps the prefab's local
            // layout under the controller's transform.
            GameObject Pop = (GameObject)Instantiate(GC.popup);
            Pop.name = "WatchVideo";
            Pop.GetComponent<PopUp>().setPopUp("Watch Video!", "Watch Video and get reward of 100 Cash", "Watch Now", "RewardedVideo");
            Pop.gameObject.transform.SetParent(GC.gameObject.transform, false);
        }
        else if (btn_type == "rateus")
        {
            // Each of these four link branches plays the click and then opens an external store
            // page.
            click();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.rategame");
        }
        else if (btn_type == "Link1")
        {
            click();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promo.one");
        }
        else if (btn_type == "Link2")
        {
            click();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promo.two");
        }
        else if (btn_type == "Link3")
        {
            click();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promo.three");
        }
    }
}
