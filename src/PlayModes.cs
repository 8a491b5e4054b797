/*
 * Loads the level tables of two series, rifle at index 0 and shotgun at index 1, from XML text
 * assets in Resources into parallel arrays. It then fills the level panel for the series saved in
 * PlayerPrefs. Progress is kept as 1-based level numbers under "CurrentRifleLevel" and
 * "CurrentShotgunLevel", and every array is read at index level minus one. PlayGame copies the
 * current level's cash, gold and XP rewards into PlayerPrefs and starts loading the "GamePlay"
 * scene. Start has to parse both series before Load or either DrawingUI method runs, because
 * parsing allocates the arrays they read.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using UnityEngine.UI;
using System.Text;


public class PlayModes : MonoBehaviour
{

    /// <summary>
    /// Level count from the most recent parse. Both parsers overwrite it, and DrawingUI_shotgun
    /// reads it.
    /// </summary>
    private int size;
	public AudioClip click;
    /// <summary>
    /// The inspector must supply at least two entries: index 0 is the rifle series and index 1 the
    /// shotgun series.
    /// </summary>
    public series[] GameSeries;
    public Button PlayGameBtn;
    public Sprite sunnyIcon,cloudyIcon;
    /// <summary>
    /// Holds one series' panel widgets together with its parsed level data. The level arrays are
    /// parallel, so index i describes the level at position i in the XML.
    /// </summary>
    [System.Serializable]
    public class series
    {
        public type Series_type;
        public Text panel_title_series;
        public Text panel_currentLevelText;
        public Text panel_currentObjText, panel_currentCashRewardText, panel_currentGoldRewardText, panel_currentGunText;
        public Image  weatherIcon;
        public Image panel_currentGun;
        public Sprite[] myGuns;
        public Sprite equip, equiped;
        public Button equipBtn;
        /// <summary>
        /// There is one value per series. Each level that has a weather element overwrites it, so
        /// the last such level in the file decides it.
        /// </summary>
        public string weatherName;
		public int[] xp;
        [Header("	Main Button")]
        [Space(10)]
        public Text currentLevel_info;
        public Sprite[] normalBtn;
        public Sprite[] pressedBtn;
        public Button mainButton;

        [Header("	XML data")]
        [Space(10)]
        public int[] level_number;
        public string[] level_objectives;
        public int[] level_reward_cash;
        public int[] level_reward_gold;
        public string[] level_gun_type;
        public enum type{
            Rifle,
            Shot_Gun
        }
    }
    public Button SniperSeriesBtn, AssaultSeriesBtn;
    public GunStore GS;
    public GameController GC;
    public GameObject LoadingObj;
    /// <summary>
    /// seriesName decides which series PlayGame rewards, and the DrawingUI methods set it. gunName
    /// is set only when the required gun still needs equipping.
    /// </summary>
    string gunName, seriesName;
	public void SoundsPlay(){
		if(PlayerPrefs.GetString("Sounds")=="True"){
		GetComponent<AudioSource>().PlayOneShot(click);
		}
}
    /// <summary>
    /// Seeds both progress keys to level 1, so the first level read is index 0.
    /// </summary>
    void Awake()
    {
        if (!PlayerPrefs.HasKey("CurrentRifleLevel"))
        {
            PlayerPrefs.SetInt("CurrentRifleLevel", 1);
        }
        
        if (!PlayerPrefs.HasKey("CurrentShotgunLevel"))
        {
			PlayerPrefs.SetInt("CurrentShotgunLevel", 1);
		}
    }
    public void Start()
    {
        // Both references are looked up at runtime and replace any set in the inspector.
        GS = FindObjectOfType<GunStore>().GetComponent<GunStore>();
        GC = FindObjectOfType<GameController>().GetComponent<GameController>();
		// Rifle is parsed first and shotgun second. As a result, size holds the shotgun level
		// count after Start.
		TextAsset textAsset = (TextAsset)Resources.Load("CustomData/RifleSeries");
		readingDataRifle(textAsset.text);
		TextAsset textAssetS = (TextAsset) Resources.Load("CustomData/ShotgunSeries");
		readingDataShotgun(textAssetS.text);
		if (!PlayerPrefs.HasKey("CurrentRifleLevel"))
        {
            PlayerPrefs.SetInt("CurrentRifleLevel", 1);
        }
        if (!PlayerPrefs.HasKey("CurrentShotgunLevel"))
        {
			PlayerPrefs.SetInt("CurrentShotgunLevel", 1);
		}
        print("Main Rifle "+PlayerPrefs.GetInt("CurrentRifleLevel"));
		print("Main Shotgun "+PlayerPrefs.GetInt("CurrentShotgunLevel"));
		print("Main "+PlayerPrefs.GetString("CurrentSeries"));
		print("shotgun  " + PlayerPrefs.GetString("current_shotgun"));
		print("rifle  " + PlayerPrefs.GetString("current_rifle"));
        // Falls back to the rifle series when none has been saved. seriesName must be set before
        // Load, because PlayGame reads it.
        if (!PlayerPrefs.HasKey("CurrentSeries"))
        {
            PlayerPrefs.SetString("CurrentSeries", "rifle");
        }
        seriesName = PlayerPrefs.GetString("CurrentSeries");
        Load();
   }
    /// <summary>
    /// Parses a file from persistent storage over the Resources data when it exists. getPath joins
    /// without a separator, so the name must begin with a slash.
    /// </summary>
    private void checkFileExists_rifle(string file)
    {
        if (System.IO.File.Exists(getPath(file) + ".xml"))
        {
            readingDataRifle(System.IO.File.ReadAllText(getPath(file) + ".xml"));
        }
    }
    private void checkFileExists_shotgun(string file)
    {
        if (System.IO.File.Exists(getPath(file) + ".xml"))
        {
            readingDataShotgun(System.IO.File.ReadAllText(getPath(file) + ".xml"));
        }
    }
    private string getPath(string name)
    {
        return Application.persistentDataPath + name;
    }
    /// <summary>
    /// Cuts the last five characters from dataPath, then everything from the last slash onwards,
    /// and appends "/Documents". For example, "/a/b/App/Data" becomes "/a/b/App", then "/a/b", then
    /// "/a/b/Documents".
    /// </summary>
    private string GetiPhoneDocumentsPath()
    {
        string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
        path = path.Substring(0, path.LastIndexOf('/'));
        return path + "/Documents";
    }

    /// <summary>
    /// Any saved series other than "rifle" or "shotgun" draws nothing.
    /// </summary>
    public void Load()
    {
        if (PlayerPrefs.GetString("CurrentSeries").Equals("rifle"))
        {
            DrawingUI_rifle();
        }
        else if (PlayerPrefs.GetString("CurrentSeries").Equals("shotgun"))
        {
            DrawingUI_shotgun();
        }
    }
    /// <summary>
    /// Expects the document's last node to be the root element, and the root's last child to be the
    /// container with one child per level. A level that lacks an element keeps 0 or null in that
    /// slot. Non-numeric text in a numeric element makes int.Parse throw.
    /// </summary>
    private void readingDataRifle(string file)
    {
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.LoadXml(file); // load the file.
        XmlNode mainNode = xmldoc.LastChild.LastChild; // series
        int Childnode = mainNode.ChildNodes.Count;
        size = Childnode;
        GameSeries[0].level_number = new int[size];
        GameSeries[0].level_objectives = new string[size];
        GameSeries[0].level_reward_cash = new int[size];
        GameSeries[0].level_reward_gold = new int[size];
        GameSeries[0].level_gun_type = new string[size];
		GameSeries[0].xp=new int[size];
        // Slots follow the order of the XML elements, not the values of their number elements.
        for (int i = 0; i < Childnode; i++)
        {
            XmlNode subMainNode = mainNode.ChildNodes.Item(i); // Serie
            int subChildnode = subMainNode.ChildNodes.Count;

            for (int x = 0; x < subChildnode; x++)
            {
                XmlNode subChildNode2 = subMainNode.ChildNodes.Item(x);
                if (subChildNode2.Name == "number")
                {
                    GameSeries[0].level_number[i] = int.Parse(subChildNode2.InnerText);
                }
                if (subChildNode2.Name == "objective")
                {
                    GameSeries[0].level_objectives[i] = subChildNode2.InnerText.ToString();
                }
                if (subChildNode2.Name == "reward_cash")
                {
                    GameSeries[0].level_reward_cash[i] = int.Parse(subChildNode2.InnerText);
                }
                if (subChildNode2.Name == "reward_gold")
                {
                    GameSeries[0].level_reward_gold[i] = int.Parse(subChildNode2.InnerText);
                }
                if (subChildNode2.Name == "gun")
                {
                    GameSeries[0].level_gun_type[i] = subChildNode2.InnerText.ToString();
                }
                if (subChildNode2.Name == "weather")
                {
                    GameSeries[0].weatherName = subChildNode2.InnerText.ToString();
                }
				if (subChildNode2.Name == "xp")
				{
					GameSeries[0].xp[i] = int.Parse(subChildNode2.InnerText);
				}
			}
        }
    }
	/// <summary>
	/// Only plays the click sound, under the same "Sounds" rule as SoundsPlay.
	/// </summary>
	public void BtnAction(){
		if(PlayerPrefs.GetString("Sounds")=="True"){
		GetComponent<AudioSource>().PlayOneShot(click);
		}
}
    /// <summary>
    /// Hides the banner first, then either asks about energy or starts the level.
    /// </summary>
    public void PlayGame()
    {
		if(PlayerPrefs.GetString("Sounds")=="True"){
		GetComponent<AudioSource>().PlayOneShot(click);
		}
		AllAds loadorNewAds = FindObjectOfType<AllAds>();
		loadorNewAds.hideBanner();
        // A missing "curr_energy" key reads as 0, so it also leads to the popup.
        if (PlayerPrefs.GetInt("curr_energy") <= 0)
        {
            GC = FindObjectOfType<GameController>().GetComponent<GameController>();
            GameObject popup = Instantiate(GC.popup) as GameObject;
            popup.GetComponent<PopUp>().setPopUp("Low Energy", "Do you want to Fill energy? or wait for 15 minutes!", "PURCHASE", "energyLowForPlay");
            // Passing false keeps the popup's local layout under GC's object instead of its world
            // position.
            popup.gameObject.transform.SetParent(GC.gameObject.transform, false);
        }
        else {
            // Saves the series now on screen, so the next Start reopens it.
            PlayerPrefs.SetString("CurrentSeries", seriesName);
            if (seriesName.Equals("rifle"))
            {
                
                // With CurrentRifleLevel at 3, this reads index 2 of each array. The saved level
                // must be between 1 and the parsed level count.
                PlayerPrefs.SetInt("CashReward", GameSeries[0].level_reward_cash[PlayerPrefs.GetInt("CurrentRifleLevel")-1]);
                PlayerPrefs.SetInt("GoldReward", GameSeries[0].level_reward_gold[PlayerPrefs.GetInt("CurrentRifleLevel") - 1]);
                PlayerPrefs.SetInt("XpReward", GameSeries[0].xp[PlayerPrefs.GetInt("CurrentRifleLevel") - 1]);
            }
            else if (seriesName.Equals("shotgun")) {

                PlayerPrefs.SetInt("CashReward", GameSeries[1].level_reward_cash[PlayerPrefs.GetInt("CurrentShotgunLevel")-1]);
                PlayerPrefs.SetInt("GoldReward", GameSeries[1].level_reward_gold[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1]);
                PlayerPrefs.SetInt("XpReward", GameSeries[1].xp[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1]);
            }
            GC.UpdateEnergy(1);
            GameObject Loading = Instantiate(LoadingObj) as GameObject;
            Loading.GetComponent<Loading>().levelName("GamePlay");
            Loading.gameObject.transform.SetParent(GC.gameObject.transform, false);

            // Adds the seconds spent in this scene to a running total kept in "Timer".
            PlayerPrefs.SetFloat("Timer", PlayerPrefs.GetFloat("Timer") + Time.timeSinceLevelLoad);
        }
    }

    
    /// <summary>
    /// Fills the rifle panel for the saved level. The counter reads "number/count": level number 4
    /// out of 20 parsed levels shows "4/20". The count comes from the rifle array's own length.
    /// </summary>
    public void DrawingUI_rifle()
    {
        int rifleSize = GameSeries[0].level_number.Length;
        GameSeries[0].panel_title_series.text = "Sniper Series";
        GameSeries[0].panel_currentLevelText.text = GameSeries[0].level_number[PlayerPrefs.GetInt("CurrentRifleLevel", 1) - 1] + "/" + rifleSize;
        GameSeries[0].currentLevel_info.text = GameSeries[0].level_number[PlayerPrefs.GetInt("CurrentRifleLevel", 1) - 1] + "/" + rifleSize;
        GameSeries[0].panel_currentObjText.text = GameSeries[0].level_objectives[PlayerPrefs.GetInt("CurrentRifleLevel", 1) - 1];
        GameSeries[0].panel_currentCashRewardText.text = GameSeries[0].level_reward_cash[PlayerPrefs.GetInt("CurrentRifleLevel", 1) - 1] + "";
        GameSeries[0].panel_currentGoldRewardText.text = GameSeries[0].level_reward_gold[PlayerPrefs.GetInt("CurrentRifleLevel", 1) - 1] + "";

        // A weather name other than "sunny" or "cloudy" leaves the icon unchanged.
        if (GameSeries[0].weatherName.Equals("sunny"))
        {
            GameSeries[0].weatherIcon.sprite = sunnyIcon;
        }
        else if (GameSeries[0].weatherName.Equals("cloudy"))
        {
            GameSeries[0].weatherIcon.sprite = cloudyIcon;
        }
        // Marks rifle as the shown series, which PlayGame will reward.
        seriesName = "rifle";
        // Looks for the sprite whose name equals the level's gun type. If none matches, the gun
        // panel, the equip button and PlayGameBtn are all left as they were.
        foreach (Sprite g in GameSeries[0].myGuns)
        {
            if (g.name.Equals(GameSeries[0].level_gun_type[PlayerPrefs.GetInt("CurrentRifleLevel") - 1]))
            {
                GameSeries[0].panel_currentGun.sprite = g;
                GameSeries[0].panel_currentGunText.text = "Required " + GameSeries[0].level_gun_type[PlayerPrefs.GetInt("CurrentRifleLevel") - 1];
                // Only the exact value "none" means no rifle is equipped. In that case the equip
                // button is enabled, play is disabled and the gun name is kept. Any other value
                // counts as equipped and enables play.
                if (!PlayerPrefs.GetString("current_rifle").Equals("none"))
                {
                    GameSeries[0].equipBtn.image.sprite = GameSeries[0].equiped;
                    GameSeries[0].equipBtn.interactable = false;
                    PlayGameBtn.interactable = true;
                }
                else {
                    GameSeries[0].equipBtn.image.sprite = GameSeries[0].equip;
                    GameSeries[0].equipBtn.interactable = true;
                    gunName = g.name;
                    PlayGameBtn.interactable = false;
                }
            }
        }
    }
    /// <summary>
    /// Same parse as readingDataRifle, but it fills GameSeries[1] and leaves size set to the
    /// shotgun level count.
    /// </summary>
    private void readingDataShotgun(string file)
    {
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.LoadXml(file); // load the file.
        XmlNode mainNode = xmldoc.LastChild.LastChild; // series
        int Childnode = mainNode.ChildNodes.Count;
        size = Childnode;
        GameSeries[1].level_number = new int[size];
        GameSeries[1].level_objectives = new string[size];
        GameSeries[1].level_reward_cash = new int[size];
        GameSeries[1].level_reward_gold = new int[size];
        GameSeries[1].level_gun_type = new string[size];
		GameSeries[1].xp=new int[size];
        for (int i = 0; i < Childnode; i++)
        {
            XmlNode subMainNode = mainNode.ChildNodes.Item(i); // Serie
            int subChildnode = subMainNode.ChildNodes.Count;

            for (int x = 0; x < subChildnode; x++)
            {
                XmlNode subChildNode2 = subMainNode.ChildNodes.Item(x);
                if (subChildNode2.Name == "number")
                {
                    GameSeries[1].level_number[i] = int.Parse(subChildNode2.InnerText);
                }
                if (subChildNode2.Name == "objective")
                {
                    GameSeries[1].level_objectives[i] = subChildNode2.InnerText.ToString();
                }
                if (subChildNode2.Name == "reward_cash")
                {
                    GameSeries[1].level_reward_cash[i] = int.Parse(subChildNode2.InnerText);
                }
                if (subChildNode2.Name == "reward_gold")
                {
                    GameSeries[1].level_reward_gold[i] = int.Parse(subChildNode2.InnerText);
                }
                if (subChildNode2.Name == "gun")
                {
                    GameSeries[1].level_gun_type[i] = subChildNode2.InnerText.ToString();
                }
                if (subChildNode2.Name == "weather")
                {
                    GameSeries[1].weatherName = subChildNode2.InnerText.ToString();
                }
				if (subChildNode2.Name == "xp")
				{
					GameSeries[1].xp[i] = int.Parse(subChildNode2.InnerText);
				}
			}
        }
    }
    /// <summary>
    /// Mirrors DrawingUI_rifle for GameSeries[1].
    /// </summary>
    public void DrawingUI_shotgun()
    {
        GameSeries[1].panel_title_series.text = "Assault Series";
        // The denominator is size, the count from the last parse. After Start that is the shotgun
        // level count, so a later rifle parse would change it.
        GameSeries[1].panel_currentLevelText.text = GameSeries[1].level_number[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1] + "/" + size;
        GameSeries[1].currentLevel_info.text = GameSeries[1].level_number[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1] + "/" + size;
        GameSeries[1].panel_currentObjText.text = GameSeries[1].level_objectives[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1];
        GameSeries[1].panel_currentCashRewardText.text = GameSeries[1].level_reward_cash[PlayerPrefs.GetInt("CurrentShotgunLevel") -1] + "";
        GameSeries[1].panel_currentGoldRewardText.text = GameSeries[1].level_reward_gold[PlayerPrefs.GetInt("CurrentShotgunLevel") -1] + "";

        if (GameSeries[1].weatherName.Equals("sunny"))
        {
            GameSeries[1].weatherIcon.sprite = sunnyIcon;
        }
        else if (GameSeries[1].weatherName.Equals("cloudy"))
        {
            GameSeries[1].weatherIcon.sprite = cloudyIcon;
        }
        // Marks shotgun as the series PlayGame will reward.
        seriesName = "shotgun";
        foreach (Sprite g in GameSeries[1].myGuns)
        {
            if (g.name.Equals(GameSeries[1].level_gun_type[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1]))
            {
                GameSeries[1].panel_currentGun.sprite = g;
                GameSeries[1].panel_currentGunText.text = "Required " + GameSeries[1].level_gun_type[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1];
                // As with the rifle, only "none" in "current_shotgun" blocks play until a gun is
                // equipped.
                if (!PlayerPrefs.GetString("current_shotgun").Equals("none"))
                {
                    GameSeries[1].equipBtn.image.sprite = GameSeries[1].equiped;
                    GameSeries[1].equipBtn.interactable = false;
                    PlayGameBtn.interactable = true;
                }
                else {
                    GameSeries[1].equipBtn.image.sprite = GameSeries[1].equip;
                    GameSeries[1].equipBtn.interactable = true;
                    gunName = g.name;
                    PlayGameBtn.interactable = false;
                }
            }
        }

    }
}
