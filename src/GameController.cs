/*
 * Runs the menu scene's header and navigation, with progress kept in PlayerPrefs. Level, XP, cash,
 * gold, energy and score live in PlayerPrefs, and setHeaderUI is the one place that changes them
 * and redraws the header. XP needed per level comes from an XML resource read by readingXmlData.
 * Cash and gold rewards count up over several frames in Update and are written to PlayerPrefs only
 * when the count ends. OpenMenu and OpenTask show one panel at a time through CanvasGroups, and
 * Back maps each menu to the menu it returns to.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using System.Xml;

/// <summary>
/// Start needs every Inspector reference (texts, bars, popup prefab, effects, menu and task arrays)
/// assigned, since they are used without null checks.
/// </summary>
public class GameController : MonoBehaviour {

    public Text callback;
    public GameObject popup;
    public GameObject Claim;

    public Text PowerUpText;

    [Header("	UI Level & XP ")]
    [Space(10)]
    public Text lvlTxt; public int currentLvl;
    /// <summary>
    /// nextTargetXp is copied from xpNeeded on each XP update, so it follows whatever
    /// readingXmlData last loaded.
    /// </summary>
    public Text xpText; public int currentXp; public int nextTargetXp;
    public Image xpBar;

    [Space(10)]
    [Header("	UI Energy ")]
    public int currentEnergy;
    public int TotalEnergy;
    public Image energyBar;

    [Space(10)]
    [Header("	UI Assets ")]
    public Text goldTxt;
    public Text cashTxt;
    public Text scoreTxt;

    public Text backBtnTxt;

    [Space(10)]
    [Header("	UI Menues ")]
    public GameObject GameUp;
    public GameObject GameOver;
    public GameObject[] Tasks;
    /// <summary>
    /// OpenMenu and Back find menus by GameObject name, so names such as "MainMenu" and
    /// "LevelSelection" must match the strings used here exactly.
    /// </summary>
    public GameObject[] Menues;    
    public GameObject LiveDeerObj;

    /// <summary>
    /// xpNeeded and levelNo keep their previous values if the XML has no entry for the current
    /// level.
    /// </summary>
    public int xpNeeded;
    public int levelNo;

    /// <summary>
    /// Per-frame timers that Update adds Time.deltaTime to while isCounter is set. Each is reset to
    /// zero when its counter steps.
    /// </summary>
    float timerCash;
    float timerGold;

    public ParticleSystem CashEffect;
    public ParticleSystem GoldEffect;
    /// <summary>
    /// kills counts hunts since this component was created. The persistent total is the "hunt"
    /// PlayerPrefs key.
    /// </summary>
    int kills = 0;

    /// <summary>
    /// cashCurrent is the number shown while counting. cashValue is the reward still waiting to be
    /// saved. cashTarget is the stored total plus cashValue.
    /// </summary>
    int cashTarget;
    int cashCurrent;
    int cashValue;

    /// <summary>
    /// Gold uses the same count-up scheme as the cash fields above.
    /// </summary>
    int goldTarget;
    int goldCurrent;
    int goldValue;

    int xpTarget;
    int xpCurrent;
    int xpValue;

    int lvlTarget;
    int lvlCurrent;
    int lvlValue;

    /// <summary>
    /// isCounter is set on the first reward and never cleared here. Each currency's own flag
    /// decides whether it is still counting.
    /// </summary>
    bool isCounter;
    bool isCashUpdated;
    bool isGoldUpdated;
    bool isXpUpdated;
    bool isLevelUpdated;

    /// <summary>
    /// Finds the child named "xp_&lt;curr_lvl&gt;" under the last child of the document's last
    /// node, then reads its xp_need and player_level values. curr_lvl must already be set, which
    /// Start ensures by calling setDefaultGamePrefs first.
    /// </summary>
    void readingXmlData(string file)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // With a null XmlResolver, external DTDs and entities in the text are not fetched.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(file);
        XmlNode xmlnode = xmlDoc.LastChild.LastChild;
        int nodecount = xmlnode.ChildNodes.Count;

        for (int i = 0; i < nodecount; i++)
        {
            XmlNode node = xmlnode.ChildNodes.Item(i);

            if (node.Name.Equals("xp_" + PlayerPrefs.GetInt("curr_lvl").ToString()))
            {
                for (int j = 0; j < node.ChildNodes.Count; j++)
                {
                    XmlNode node1 = node.ChildNodes.Item(j);
                    if (node1.Name == "xp_need")
                    {
                        // int.Parse throws on non-numeric text, so the XML must hold plain
                        // integers.
                        xpNeeded = int.Parse(node1.InnerText);
                    }
                    else if (node1.Name == "player_level")
                    {
                        levelNo = int.Parse(node1.InnerText);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Example: a dataPath of "/a/b/App.app/Data" loses its last 5 characters to give
    /// "/a/b/App.app". Cutting at the last '/' gives "/a/b", and the method returns
    /// "/a/b/Documents". It assumes dataPath ends in "/Data".
    /// </summary>
    string GetiPhoneDocumentsPath()
    {
        // Strip "/Data" from path
        string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
        // Strip application name
        path = path.Substring(0, path.LastIndexOf('/'));
        return path + "/Documents";
    }

    /// <summary>
    /// Only missing keys are written, so saved progress is never overwritten. This must run before
    /// anything reads these keys.
    /// </summary>
    void setDefaultGamePrefs()
    {
        if (!PlayerPrefs.HasKey("hunt"))
        {
            PlayerPrefs.SetInt("hunt", 0);
        }

        if (!PlayerPrefs.HasKey("total_gold"))
        {
            PlayerPrefs.SetInt("total_gold", 20);
        }

        if (!PlayerPrefs.HasKey("total_cash"))
        {
            PlayerPrefs.SetInt("total_cash", 500);
        }

        if (!PlayerPrefs.HasKey("total_energy"))
        {
            PlayerPrefs.SetInt("total_energy", 10);
        }

        if (!PlayerPrefs.HasKey("curr_energy"))
        {
            PlayerPrefs.SetInt("curr_energy", 10);
        }

        if (!PlayerPrefs.HasKey("curr_xp"))
        {
            PlayerPrefs.SetInt("curr_xp", 0);
        }

        if (!PlayerPrefs.HasKey("curr_lvl"))
        {
            PlayerPrefs.SetInt("curr_lvl", 1);
        }
    }

    /// <summary>
    /// Adds value to the stored stat named by type, then redraws its header element. Calling it
    /// with 0 only refreshes the UI. The checks are separate ifs, and an unknown type does nothing.
    /// </summary>
    void setHeaderUI(string type, int value)
    {
        if (type == "lvl")
        {
            PlayerPrefs.SetInt("curr_lvl", (PlayerPrefs.GetInt("curr_lvl") + value));

            currentLvl = PlayerPrefs.GetInt("curr_lvl");
            lvlTxt.text = currentLvl.ToString();
        }

        if (type == "xp")
        {
            PlayerPrefs.SetInt("curr_xp", (PlayerPrefs.GetInt("curr_xp") + value));

            currentXp = PlayerPrefs.GetInt("curr_xp");
            nextTargetXp = xpNeeded;
            xpText.text = currentXp.ToString() + "/" + nextTargetXp.ToString();
            // The cast to float keeps the division from truncating. For example, 30/100 gives a
            // fill of 0.3 rather than 0.
            xpBar.fillAmount = (float)currentXp / nextTargetXp;

            // Overflow carries into the next level. With 100 needed, 90 stored and 30 gained, the
            // total is 120. That leaves 20 stored, adds one level and reloads the XML for the new
            // level's requirement.
            if (currentXp >= nextTargetXp)
            {
                int rem = currentXp - nextTargetXp;
                PlayerPrefs.SetInt("curr_xp", rem);

                currentXp = PlayerPrefs.GetInt("curr_xp");

                // The level must go up before readingXmlData runs, because the lookup key is built
                // from curr_lvl.
                setHeaderUI("lvl", 1);

                TextAsset txt = Resources.Load("CustomData/PlayerLevels") as TextAsset;
                readingXmlData(txt.text);

                // The recursive call with 0 redraws the XP text. If the leftover still meets the
                // new requirement, it levels up again.
                setHeaderUI("xp", 0);

                nextTargetXp = xpNeeded;
                xpText.text = currentXp.ToString() + "/" + nextTargetXp.ToString();
                xpBar.fillAmount = (float)currentXp / nextTargetXp;
            }
        }

        if (type == "gold")
        {
            PlayerPrefs.SetInt("total_gold", (PlayerPrefs.GetInt("total_gold") + value));

            goldTxt.text = PlayerPrefs.GetInt("total_gold").ToString();
        }

        if (type == "cash")
        {
            PlayerPrefs.SetInt("total_cash", (PlayerPrefs.GetInt("total_cash") + value));

            cashTxt.text = PlayerPrefs.GetInt("total_cash").ToString();
        }

        // Energy is subtracted, so a positive value spends energy.
        if (type == "energy")
        {
            PlayerPrefs.SetInt("curr_energy", (PlayerPrefs.GetInt("curr_energy") - value));

            currentEnergy = PlayerPrefs.GetInt("curr_energy");
            TotalEnergy = PlayerPrefs.GetInt("total_energy");
            
        
            // Going below zero resets stored energy to 10. The recursive call with 0 then redraws
            // from that value.
            if (currentEnergy < 0)
            {
                PlayerPrefs.SetInt("curr_energy", 10);

                currentEnergy = PlayerPrefs.GetInt("curr_energy");

                setHeaderUI("energy", 0);
            }

            energyBar.fillAmount = (float)currentEnergy / TotalEnergy;
        }

        if (type == "score")
        {
            // GetInt returns 0 for a missing key, so the score starts at 0 without a default.
            PlayerPrefs.SetInt("player_score", (PlayerPrefs.GetInt("player_score") + value));
            scoreTxt.text = PlayerPrefs.GetInt("player_score").ToString();
        }
        // The three power-up branches ignore value. They only redisplay the stored count and cash,
        // which the caller is expected to have changed already.
        if (type == "HP")
        {
            PowerUpText.text = PlayerPrefs.GetInt("Healthpack").ToString();
            cashTxt.text = PlayerPrefs.GetInt("total_cash").ToString();

        }
        if (type == "Armor")
        {
            PowerUpText.text = PlayerPrefs.GetInt("Armor").ToString();
            cashTxt.text = PlayerPrefs.GetInt("total_cash").ToString();

        }
        if (type == "Missile")
        {
            PowerUpText.text = PlayerPrefs.GetInt("Missile").ToString();
            cashTxt.text = PlayerPrefs.GetInt("total_cash").ToString();

        }
    }

    // Use this for initialization
    void Start() {
        GameConstants GC = new GameConstants();

        // Defaults must exist before the XML lookup and the header refreshes below read
        // PlayerPrefs.
        setDefaultGamePrefs();

        TextAsset txt = Resources.Load("CustomData/PlayerLevels") as TextAsset;
        readingXmlData(txt.text);

        // An empty name matches no task, so every task panel starts hidden.
        OpenTask(string.Empty);
        OpenMenu("MainMenu");
        // Each call passes 0, which only loads stored values into the header.
        setHeaderUI("cash", 0);
        setHeaderUI("gold", 0);
        setHeaderUI("xp", 0);
        setHeaderUI("energy", 0);
        setHeaderUI("lvl", 0);
        setHeaderUI("score", 0);

        // GameStatus decides whether to return to level selection with a result panel on top. The
        // panel is parented to this object, keeping its local layout.
        if (PlayerPrefs.GetString("GameStatus").Equals("GameUp"))
        {
            OpenMenu("LevelSelection");
            GameObject click = Instantiate(GameUp);
            click.name = "GameUp Menu";
            click.transform.SetParent(this.gameObject.transform, false);
        }

        else if (PlayerPrefs.GetString("GameStatus").Equals("GameOver"))
        {
            OpenMenu("LevelSelection");
            GameObject click = Instantiate(GameOver);
            click.name = "GameUp Menu";
            click.transform.SetParent(this.gameObject.transform, false);
        }

        // With vSyncCount 0, Unity paces frames by Application.targetFrameRate instead of the
        // display refresh.
        QualitySettings.vSyncCount = 0;

        AllAds.Instance.showBanner();
    }

    void OnEnable()
    {
        // Both effects stay stopped until a reward count starts, and Update stops them again when
        // it ends.
        CashEffect.Stop();
        GoldEffect.Stop();
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // The name check, together with naming the new popup "Exit", stops repeated Escape
            // presses from stacking popups.
            if (GameObject.Find("Exit") == null)
            {
                GameObject clicked = Instantiate(popup);
                clicked.name = "Exit";
                clicked.GetComponent<PopUp>().setPopUp("Exit", "Do you want to exit?", "Yes", "quit");
                clicked.GetComponent<RectTransform>().SetParent(this.transform, false);
                FindObjectOfType<AllAds>().RandomAdsShow();
            }
        }

        if (isCounter)
        {
            timerCash += Time.deltaTime;
            timerGold += Time.deltaTime;

            if (isCashUpdated)
            {
                // This threshold is below any normal frame time, so cash steps by 10 about once
                // per frame. Gold steps by 1 every 0.1 seconds.
                if (timerCash >= 0.0001f)
                {
                    timerCash = 0;
                    cashCurrent += 10;
                    cashTxt.color = Color.cyan;
                    cashTxt.text = cashCurrent.ToString();
                }
                // The text may overshoot the target, since it steps by 10. setHeaderUI then saves
                // the exact total and redraws it.
                if (cashCurrent >= cashTarget)
                {
                    isCashUpdated = false;
                    setHeaderUI("cash", cashValue);
                    cashTxt.color = Color.white;
                    cashTarget = 0;
                    cashValue = 0;
                    CashEffect.Stop();
                }
            }

            if (isGoldUpdated)
            {
                if (timerGold >= 0.1f)
                {
                    timerGold = 0;
                    goldCurrent++;
                    goldTxt.color = Color.cyan;
                    goldTxt.text = goldCurrent.ToString();
                }
                if (goldCurrent >= goldTarget)
                {
                    isGoldUpdated = false;
                    setHeaderUI("gold", goldValue);
                    goldTxt.color = Color.white;
                    goldTarget = 0;
                    goldValue = 0;
                    GoldEffect.Stop();
                }
            }
        }

    }

    /// <summary>
    /// Uses CanvasGroup alpha, interactable and blocksRaycasts instead of SetActive. Hidden tasks
    /// stay active but are invisible and take no clicks. Each entry needs a CanvasGroup.
    /// </summary>
    public void OpenTask(string name)
    {
        foreach (GameObject g in Tasks)
        {
            if (g.name == name)
            {
                CanvasGroup p = g.GetComponent<CanvasGroup>();
                p.alpha = 1;
                p.interactable = true;
                p.blocksRaycasts = true;
            }
            else
            {
                CanvasGroup p = g.GetComponent<CanvasGroup>();
                p.alpha = 0;
                p.interactable = false;
                p.blocksRaycasts = false;
            }

        }

    }

    /// <summary>
    /// Shows the menu whose name matches and hides the rest in the same way as OpenTask. The
    /// back-button label and LiveDeerObj change only when a menu matches, so an unknown name hides
    /// every menu and leaves both unchanged.
    /// </summary>
    public void OpenMenu(string name)
    {
        foreach (GameObject g in Menues)
        {
            if (g.name == name)
            {
                CanvasGroup cg = g.GetComponent<CanvasGroup>();
                cg.alpha = 1;
                cg.interactable = true;
                cg.blocksRaycasts = true;

                if (g.name == "MainMenu")
                {
                    backBtnTxt.text = "Exit";
                }
                else
                {
                    backBtnTxt.text = "Back";
                }

                if (g.name == "LevelSelection")
                {
                    LiveDeerObj.SetActive(true);                    
                }
                else
                {
                    LiveDeerObj.SetActive(false);
                }

            }
            else
            {
                CanvasGroup cg = g.GetComponent<CanvasGroup>();
                cg.alpha = 0;
                cg.interactable = false;
                cg.blocksRaycasts = false;
            }

        }
    }

    public void Back()
    {
        foreach (GameObject go in Menues)
        {
            // The test compares alpha with exactly 1, which works because OpenMenu only ever sets
            // 0 or 1. The first visible menu decides the action, and each handled case breaks out.
            if (go.GetComponent<CanvasGroup>().alpha == 1)
            {
                Debug.Log("Yess hogya kam");
                if (go.name == "MainMenu")
                {
                   
                    // If an exit popup already exists, it is found by name and set up again
                    // instead of being duplicated.
                    if (GameObject.Find("Exit") == null)
                    {
                        GameObject clicked = Instantiate(popup);
                        clicked.name = "Exit";
                        clicked.GetComponent<RectTransform>().SetParent(this.transform, false);
                        clicked.GetComponent<PopUp>().setPopUp("Exit", "Do you want to exit?", "Yes", "quit");
                        FindObjectOfType<AllAds>().RandomAdsShow();
                        Claim.SetActive(false);
                        AllAds.Instance.ShowUnityAds();
                    }
                    else
                    {
                        GameObject clicked = GameObject.Find("Exit");
                        clicked.name = "Exit";
                        clicked.GetComponent<RectTransform>().SetParent(this.transform, false);
                        clicked.GetComponent<PopUp>().setPopUp("Exit", "Do you want to exit?", "Yes", "quit");
                        Claim.SetActive(false);
                        AllAds.Instance.ShowUnityAds();
                    }
                    break;
                }
                   
                else if (go.name == "SeasonSelection")
                {
                    OpenMenu("MainMenu");
                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("Home Screen");                                                          
                    break;
                }
                else if (go.name == "LevelSelection")
                {
                    OpenMenu("SeasonSelection");
                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("Season Screen");
                    break;
                }
                else if (go.name == "Tasks")
                {
                    OpenMenu("MainMenu");
                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("Home Screen");                                                           
                    break;
                }
                else if (go.name == "GunStore")
                {
                    OpenMenu("LevelSelection");
                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("Level Selection Screen");
                    break;
                }
                else if (go.name == "GameStore")
                {
                    OpenMenu("MainMenu");
                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("Home Screen");                                                          
                    
                    break;
                }
                else if (go.name == "HealthPacks")
                {
                    OpenMenu("MainMenu");
                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("Home Screen");                                                          
                    break;
                }
                else if (go.name == "Settings")
                {
                    OpenMenu("MainMenu");
                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("Home Screen");                                                          
                    break;
                }
                else if (go.name == "DailySpin")
                {
                    OpenMenu("MainMenu");
                    Claim.SetActive(false);
                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("Home Screen");                                                          
                    break;
                }
                else if (go.name == "MoreGames")
                {
                    OpenMenu("MainMenu");
                    SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("Home Screen");                                                          
                    break;
                }
            }
        }
    }

    public void Hunt()
    {
        PlayerPrefs.SetInt("hunt", PlayerPrefs.GetInt("hunt") + 1);
        kills += 1;
        callback.text = "Killed : " + kills.ToString();
        // BroadcastMessage sends the persistent total to this object and all its children.
        // DontRequireReceiver lets it pass objects without an UpdateKills method.
        BroadcastMessage("UpdateKills", PlayerPrefs.GetInt("hunt"), SendMessageOptions.DontRequireReceiver);
    }

    public void UpdateHp(int inc)
    {
        int newval = PlayerPrefs.GetInt("HealthPack") + inc;
        setHeaderUI("HP", inc);
    }
    public void UpdateArm(int inc)
    {
        int newval = PlayerPrefs.GetInt("Armor") + inc;
        setHeaderUI("Armor", inc);
    }

    public void UpdateMissile(int inc)
    {
        int newval = PlayerPrefs.GetInt("HealthPack") + inc;
        setHeaderUI("Missile", inc);
    }

    public void UpdateCash(int inc)
    {
        isCounter = true;

        // The animation starts from the stored total, and the new amount is added to cashValue
        // until Update writes it.
        cashCurrent = PlayerPrefs.GetInt("total_cash");
        // cashValue builds up across calls, so two rewards made during one count are both saved
        // when it ends.
        cashValue += inc;
        // Example: a total of 500 and an inc of 25 give a target of 525. The display shows 510,
        // 520 and 530, then the total is saved as 525 and the text is redrawn.
        cashTarget = PlayerPrefs.GetInt("total_cash") + cashValue;
        isCashUpdated = true;
        CashEffect.Play();
    }

    public void UpdateGold(int inc)
    {
        isCounter = true;

        // Gold counts one unit per 0.1 seconds from the stored total up to the stored total plus
        // the pending goldValue.
        goldCurrent = PlayerPrefs.GetInt("total_gold");
        goldValue += inc;
        goldTarget = PlayerPrefs.GetInt("total_gold") + goldValue;
        isGoldUpdated = true;
        GoldEffect.Play();
    }

    public void UpdateEnergy(int inc)
    {
        setHeaderUI("energy", inc);
    }

    /// <summary>
    /// This method only opens a popup. The action string passed to PopUp ("energyPurchase",
    /// "nocash" or "ok") decides what happens on confirm, and no cash is taken here.
    /// </summary>
    public void PurchaseEnergy()
    {
        // The limit is the fixed number 10, not the stored total_energy.
        if (PlayerPrefs.GetInt("curr_energy") < 10)
        {
            print("Energy : " + PlayerPrefs.GetInt("curr_energy"));
            if (PlayerPrefs.GetInt("total_cash") >= 100)
            {
                GameObject clicked = Instantiate(popup);
                clicked.name = "EnergyPurchase";
                clicked.GetComponent<PopUp>().setPopUp("Purchase Energy", "Click 'OK' to purchase 1 Energy for 100 Cash.", "OK", "energyPurchase");
                clicked.gameObject.transform.SetParent(this.gameObject.transform, false);
            }
            else
            {
                GameObject clicked = Instantiate(popup);
                clicked.name = "NotEnoughCash";
                clicked.GetComponent<PopUp>().setPopUp("Insufficient Cash", "Do you want to purchase Cash Packs?", "Store", "nocash");
                clicked.gameObject.transform.SetParent(this.gameObject.transform, false);
            }
        }
        else
        {
            GameObject clicked = Instantiate(popup);
            clicked.name = "EnergyPurchase";
            clicked.GetComponent<PopUp>().setPopUp("Energy FULL", "Get Back into the Action!", "OK", "ok");
            clicked.gameObject.transform.SetParent(this.gameObject.transform, false);
        }
    }

    public void EnergyAdd(int inc)
    {
        // Adds one energy point, then refreshes the bar through setHeaderUI with 0.
        PlayerPrefs.SetInt("curr_energy", PlayerPrefs.GetInt("curr_energy") + 1);
        setHeaderUI("energy", 0);
    }

    public void UpdateXP(int inc)
    {
        setHeaderUI("xp", inc);
    }

    public void UpdateLevel(int inc)
    {
        callback.text = "Level " + inc + " Up";
        setHeaderUI("lvl", inc);
    }
    public void UpdateScore(int inc)
    {
        setHeaderUI("score", inc);
    }
    /// <summary>
    /// Spends cash at once, with no count animation. A cost equal to the balance is allowed. When
    /// the balance is too low, nothing is stored and it returns false.
    /// </summary>
    public bool buyFromCash(int cost)
    {
        if (cost <= PlayerPrefs.GetInt("total_cash"))
        {
            PlayerPrefs.SetInt("total_cash", (PlayerPrefs.GetInt("total_cash") - cost));
            setHeaderUI("cash", 0);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// This is the gold version of buyFromCash. It deducts immediately and returns whether the
    /// purchase went through.
    /// </summary>
    public bool buyFromGold(int cost)
    {
        if (cost <= PlayerPrefs.GetInt("total_gold"))
        {
            PlayerPrefs.SetInt("total_gold", PlayerPrefs.GetInt("total_gold") - cost);
            setHeaderUI("gold", 0);
            return true;
        }
        else
        {
            return false;
        }
    }

}
