/*
 * Holds fixed weather figures for three seasons (fog, humidity, temperature, visibility) and shows
 * them, along with a season image and a background, when the player picks spring, snow or autumn.
 * selectSeason stores the choice in PlayerPrefs "GPSeason", opens the "LevelSelection" menu
 * through GameController and has UIManager draw that season's sniper levels from the saved level
 * count. setValues builds the chosen season's data object and then calls setLevelUI, which reads
 * that same object. Awake and Start write PlayerPrefs defaults for the series, the season and the
 * lock states only where those keys are missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    private GameController GC;
    private UIManager uiManager;
    public Image LevelImage;
    public Sprite[] LevelSpritesBG;
    public AudioClip clicksound;
    [System.Serializable]
    public class missions
    {
        public int fog { get; set; }
        public int humidity { get; set; }
        public int temperature { get; set; }
        public int visibilty { get; set; }
        public Sprite image { get; set; }
    }
    /// <summary>
    /// Each stays null until setValues is called with that season, and setLevelUI depends on that
    /// having happened first.
    /// </summary>
    missions SpringSeason;
    missions SnowSeason;
    missions AutumnSeason;
    public Button snow;
    public Button spring;
    public string Season;
    public Sprite springImage;
    public Sprite snowImage;
    public Sprite autumnImage;
    public Image seasonImage;
    public Text temperatureText;
    public Text fogText;
    public Text humidityText;
    public Text visibilityText;
    /// <summary>
    /// Appended to the temperature, so snow's -17 displays as "-17° C".
    /// </summary>
    char degree = '°';

    /// <summary>
    /// Builds a fresh object with constant figures on every call. LevelSpritesBG needs at least
    /// three entries, indexed spring 0, snow 1, autumn 2. Any other name only sets Season, and
    /// setLevelUI then changes nothing.
    /// </summary>
    void setValues(string season)
    {
        Season = season;
        if (season.Equals("spring"))
        {
            SpringSeason = new missions();
            SpringSeason.fog = 10;
            SpringSeason.humidity = 40;
            SpringSeason.visibilty = 5;
            SpringSeason.temperature = 25;
            SpringSeason.image = springImage;

            LevelImage.GetComponent<Image>().sprite = LevelSpritesBG[0];
        }
        else if (season.Equals("snow"))
        {
            SnowSeason = new missions();
            SnowSeason.fog = 30;
            SnowSeason.humidity = 65;
            SnowSeason.visibilty = 2;
            SnowSeason.temperature = -17;
            SnowSeason.image = snowImage;

            LevelImage.sprite = LevelSpritesBG[1];
        } else if (season.Equals("autumn")) {
            AutumnSeason = new missions();
            AutumnSeason.fog = 3;
            AutumnSeason.humidity = 20;
            AutumnSeason.visibilty = 10;
            AutumnSeason.temperature = 30;
            AutumnSeason.image = autumnImage;

            LevelImage.sprite = LevelSpritesBG[2];
        }
        setLevelUI(season);

    }

    /// <summary>
    /// Formats the figures for the chosen season; for example, spring shows "25° C", "5 KM", "10 %"
    /// and "40 %".
    /// </summary>
    void setLevelUI(string season)
    {
        if (season.Equals("spring"))
        {
            seasonImage.sprite = SpringSeason.image;
            temperatureText.text = SpringSeason.temperature.ToString() + degree.ToString() + " C";
            visibilityText.text = SpringSeason.visibilty.ToString() + " KM";
            fogText.text = SpringSeason.fog.ToString() + " %";
            humidityText.text = SpringSeason.humidity.ToString() + " %";
        }
        else if (season.Equals("snow"))
        {
            seasonImage.sprite = SnowSeason.image;
            temperatureText.text = SnowSeason.temperature.ToString() + degree.ToString() + " C";
            visibilityText.text = SnowSeason.visibilty.ToString() + " KM";
            fogText.text = SnowSeason.fog.ToString() + " %";
            humidityText.text = SnowSeason.humidity.ToString() + " %";
        }
        else if (season.Equals("autumn"))
        {
            seasonImage.sprite = AutumnSeason.image;
            temperatureText.text = AutumnSeason.temperature.ToString() + degree.ToString() + " C";
            visibilityText.text = AutumnSeason.visibilty.ToString() + " KM";
            fogText.text = AutumnSeason.fog.ToString() + " %";
            humidityText.text = AutumnSeason.humidity.ToString() + " %";
        }

    }

    void Awake()
    {
        // Season values here are capitalised ("Spring"), while the lock-state keys in Start use
        // lowercase names.
        if (!PlayerPrefs.HasKey("GPSeries"))
        {
            PlayerPrefs.SetString("GPSeries", "Rifle");
        }
        if (!PlayerPrefs.HasKey("GPSeason"))
        {
            PlayerPrefs.SetString("GPSeason", "Spring");
        }
    }

    void Start()
    {
        GC = FindObjectOfType(typeof(GameController)) as GameController;
        uiManager = FindObjectOfType(typeof(UIManager)) as UIManager;
        // The screen always opens on spring, whatever season is saved in GPSeason.
        setValues("spring");
        // Lock states are stored as the strings "locked" or "unlocked" under each lowercase season
        // name. Only spring starts unlocked, and values that already exist are never overwritten.
        if (!PlayerPrefs.HasKey("autumn"))
        {
            PlayerPrefs.SetString("autumn", "locked");
        }
        if (!PlayerPrefs.HasKey("spring"))
        {
            PlayerPrefs.SetString("spring", "unlocked");
        }
        if (!PlayerPrefs.HasKey("snow"))
        {
            PlayerPrefs.SetString("snow", "locked");
        }
    }
    void sounds(AudioClip aud)
    {
        // Plays only when the saved Sounds setting is exactly the string "True".
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(clicksound);
        }

    }
    /// <summary>
    /// Every branch runs the same four steps. For example, "snow" saves "Snow" and then draws
    /// levels using the int stored under "SnowSniper_Level", which is 0 if it was never saved. Any
    /// other name only plays the click.
    /// </summary>
    public void selectSeason(string name)
    {
        sounds(clicksound);
        if (name == "spring")
        {
            this.setValues(name);
            PlayerPrefs.SetString("GPSeason", "Spring");
            GC.OpenMenu("LevelSelection");
            uiManager.DrawUI("Spring", "Sniper", PlayerPrefs.GetInt("SpringSniper_Level"));
        }
        else if (name == "snow")
        {
            this.setValues(name);
            PlayerPrefs.SetString("GPSeason", "Snow");
            GC.OpenMenu("LevelSelection");
            uiManager.DrawUI("Snow", "Sniper", PlayerPrefs.GetInt("SnowSniper_Level"));

        }
        else if (name == "autumn")
        {
            this.setValues(name);
            PlayerPrefs.SetString("GPSeason", "Autumn");
            GC.OpenMenu("LevelSelection");
            uiManager.DrawUI("Autumn", "Sniper", PlayerPrefs.GetInt("AutumnSniper_Level"));

        }
    }
}
