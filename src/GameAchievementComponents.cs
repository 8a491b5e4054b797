/*
 * Drives one achievement row in a Unity UI. It compares a stored progress count against a goal,
 * shows the ratio on a text and a fill bar, and pays a cash or gold reward once. kill_type picks
 * the source: ach_cash, ach_gold and ach_level read GameConstants totals, while deer, bear, rhino
 * and rabit read the lifetime kill counters. State lives in PlayerPrefs under the GameObject's
 * name and moves from NotDone to Done (goal met, set by the update methods) and then to Claimed
 * (set by ActionBtn). setReward must run before a claim so that TypeOfReward and RewardValue are
 * filled, and it redraws the row the same way Start and UpdateRecords do.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameAchievementComponents : MonoBehaviour
{
    public Text rewardText;
    public Text taskStatus;
    public Image bar;
    public Button btn;

    public Text TaskTitle;

    GameController GC;

    public Sprite icooGold;
    public Sprite iconCash;

    public Image RewardIcon;

    public AudioClip clicked;
    public AudioClip Completed;
    public AudioClip Collected;

    // Kills
    public string kill_type;
    /// <summary>
    /// Goal count for the four kill types; it divides the live count, so 3 kills toward a goal of
    /// 10 fills the bar to 0.3 and shows 3/10.
    /// </summary>
    public int totalKill;


    // level
    public int totalLevel;

    // Cash
    public int totalCash;

    // Gold
    public int totalGold;



    GoogleAnalyticsV4 googleAnalytics;
    /// <summary>
    /// Set once a kill goal is met so that later UpdateKillsAch calls skip the completion block;
    /// Start clears it again.
    /// </summary>
    bool isKilled;

    /// <summary>
    /// Written by setReward and read by ActionBtn; only the values cash and gold lead to a payout.
    /// </summary>
    public string TypeOfReward;
    public int RewardValue;

    /// <summary>
    /// Each time the row is enabled, the button goes back to an interactable In Progress state; the
    /// update methods then overwrite the label with Claim! or Claimed when the stored state calls
    /// for it.
    /// </summary>
    void OnEnable()
    {
        Text btn_text = btn.GetComponentInChildren<Text>();
        btn_text.text = "In Progress";
        btn.interactable = true;

        GC = FindObjectOfType<GameController>();

    }

    /// <summary>
    /// Unity calls Start only once per component, so this calls it by hand to refresh the row; it
    /// also clears isKilled, so a kill goal that is already met runs its completion block and sound
    /// again.
    /// </summary>
    public void UpdateRecords()
    {
        Start();
    }

    void Start()
    {
        // Looked up on every run; when no such object exists, the claim path skips the analytics
        // event.
        googleAnalytics = FindObjectOfType<GoogleAnalyticsV4>();

        isKilled = false;

        // An entry starts as NotDone, so a met goal can be promoted to Done and claimed.
        if (!PlayerPrefs.HasKey(gameObject.name))
        {
            PlayerPrefs.SetString(gameObject.name, "NotDone");
        }
        
            // Routes to the updater for this row's kind; setReward repeats the same dispatch.
            if (kill_type.Equals("ach_cash"))
            {
                updateCashAch();
            }
            else if (kill_type.Equals("ach_gold"))
            {
                updateGoldAch();
            }
            else if (kill_type.Equals("ach_level"))
            {
                updateLevelAch();
            }
            else if (kill_type.Equals("deer") || kill_type.Equals("bear") || kill_type.Equals("rhino") || kill_type.Equals("rabit"))
            {
                UpdateKillsAch();
            }

    }

    void Sound(AudioClip aud)
    {
        // Plays only when the Sounds preference holds exactly True; a missing key or any other
        // text stays silent. An AudioSource is expected on this same object.
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(aud);
        }         
    }

    void Update()
    {

    }


    public void UpdateKillsAch()
    {
        // A claimed row is frozen at full: goal/goal text, a Claimed label and a full bar, without
        // reading the counter.
        if (PlayerPrefs.GetString(gameObject.name).Equals("Claimed"))
        {
            taskStatus.text = totalKill.ToString() + "/" + totalKill.ToString();
            Text btn_text = btn.GetComponentInChildren<Text>();
            btn_text.text = "Claimed";
            bar.fillAmount = 1;
            return;

        }


        if (kill_type.Equals("deer"))
        {
            // The cast to float comes before the division so partial progress is not floored to
            // zero, e.g. 4 of 10 gives 0.4 instead of 0.
            bar.fillAmount = (float)(GameConstants.getGameDeer()) / totalKill;
            taskStatus.text = GameConstants.getGameDeer().ToString() + "/" + totalKill.ToString();

            // Once the count reaches the goal, e.g. 12 of 10, the text is pinned to 10/10 and the
            // bar to 1, so overshoot is never shown.
            if (GameConstants.getGameDeer() >= totalKill && !isKilled)
            {

                // Only NotDone is promoted; Start seeds it for a new entry.
                if (PlayerPrefs.GetString(gameObject.name).Equals("NotDone"))
                {
                    //if not done set to Done
                    PlayerPrefs.SetString(gameObject.name, "Done");
                }
                Sound(Completed);

                taskStatus.text = totalKill.ToString() + "/" + totalKill.ToString();
                Text btn_text = btn.GetComponentInChildren<Text>();
                btn_text.text = "Claim!";
                bar.fillAmount = 1;


                isKilled = true;

            }
        }
        else if (kill_type.Equals("rabit"))
        {
            // Same steps as the deer branch, reading the lifetime rabit counter.
            bar.fillAmount = (float)GameConstants.getGameRabit() / totalKill;
            taskStatus.text = GameConstants.getGameRabit().ToString() + "/" + totalKill.ToString();
            
            if (GameConstants.getGameRabit() >= totalKill && !isKilled)
            {
                if (PlayerPrefs.GetString(gameObject.name).Equals("NotDone"))
                {
                    PlayerPrefs.SetString(gameObject.name, "Done");
                }
                Sound(Completed);
                taskStatus.text = totalKill.ToString() + "/" + totalKill.ToString();
                Text btn_text = btn.GetComponentInChildren<Text>();
                btn_text.text = "Claim!";
                bar.fillAmount = 1;

                isKilled = true;

            }
        }
        else if (kill_type.Equals("rhino"))
        {
            bar.fillAmount = (float)(GameConstants.getGameRhino()) / totalKill;
            taskStatus.text = GameConstants.getGameRhino().ToString() + "/" + totalKill.ToString();

            if (GameConstants.getGameRhino() >= totalKill && !isKilled)
            {
                if (PlayerPrefs.GetString(gameObject.name).Equals("NotDone"))
                {
                    PlayerPrefs.SetString(gameObject.name, "Done");
                }
                Sound(Completed);
                taskStatus.text = totalKill.ToString() + "/" + totalKill.ToString();
                Text btn_text = btn.GetComponentInChildren<Text>();
                btn_text.text = "Claim!";
                bar.fillAmount = 1;

                isKilled = true;

            }
        }
        else if (kill_type.Equals("bear"))
        {
            bar.fillAmount =(float)(GameConstants.getGameBear()) / totalKill;
            taskStatus.text = GameConstants.getGameBear().ToString() + "/" + totalKill.ToString();

            if (GameConstants.getGameBear() >= totalKill && !isKilled)
            {
                if (PlayerPrefs.GetString(gameObject.name).Equals("NotDone"))
                {
                    PlayerPrefs.SetString(gameObject.name, "Done");
                }
                Sound(Completed);
                taskStatus.text = totalKill.ToString() + "/" + totalKill.ToString();
                Text btn_text = btn.GetComponentInChildren<Text>();
                btn_text.text = "Claim!";
                bar.fillAmount = 1;

                isKilled = true;

            }
        }
    }


    public void updateLevelAch()
    {
        if (PlayerPrefs.GetString(gameObject.name).Equals("Claimed"))
        {
            taskStatus.text = totalLevel.ToString() + "/" + totalLevel.ToString();
            Text btn_text = btn.GetComponentInChildren<Text>();
            btn_text.text = "Claimed";
            bar.fillAmount = 1;
            return;
        }
        
        // The same float cast as the kill branches; level 3 toward a goal of 5 fills the bar to
        // 0.6.
        bar.fillAmount = (float)GameConstants.getPlayerLevel() / totalLevel;
        taskStatus.text = GameConstants.getPlayerLevel().ToString() + "/" + totalLevel.ToString();

        // This check has no isKilled guard, so every call made while the goal is met repeats this
        // block.
        if (GameConstants.getPlayerLevel() >= totalLevel)
        {
            if (PlayerPrefs.GetString(gameObject.name).Equals("NotDone"))
            {
                PlayerPrefs.SetString(gameObject.name, "Done");
            }
            Sound(Completed);
            taskStatus.text = totalLevel.ToString() + "/" + totalLevel.ToString();
            Text btn_text = btn.GetComponentInChildren<Text>();
            btn_text.text = "Claim!";
            bar.fillAmount = 1;
        }

        print(PlayerPrefs.GetString(gameObject.name) + " Levels");
    }


    public void updateCashAch()
    {
        if (PlayerPrefs.GetString(gameObject.name).Equals("Claimed"))
        {
            taskStatus.text = totalCash.ToString() + "/" + totalCash.ToString();
            Text btn_text = btn.GetComponentInChildren<Text>();
            btn_text.text = "Claimed";
            bar.fillAmount = 1;
            return;
        }

        // The ratio follows whatever total_cash holds right now; once the state is Done, a later
        // drop below the goal leaves it Done, because nothing here moves a state back.
        bar.fillAmount = (float)GameConstants.getTotalCash() / totalCash;
        taskStatus.text = GameConstants.getTotalCash().ToString() + "/" + totalCash.ToString();

        if (GameConstants.getTotalCash() >= totalCash)
        {
            if (PlayerPrefs.GetString(gameObject.name).Equals("NotDone"))
            {
                PlayerPrefs.SetString(gameObject.name, "Done");
            }
            Sound(Completed);
            taskStatus.text = totalCash.ToString() + "/" + totalCash.ToString();
            Text btn_text = btn.GetComponentInChildren<Text>();
            btn_text.text = "Claim!";
            bar.fillAmount = 1;
        }

        print(PlayerPrefs.GetString(gameObject.name) + " Cash Ach");
    }

    public void updateGoldAch()
    {
        if (PlayerPrefs.GetString(gameObject.name).Equals("Claimed"))
        {
            taskStatus.text = totalGold.ToString() + "/" + totalGold.ToString();
            Text btn_text = btn.GetComponentInChildren<Text>();
            btn_text.text = "Claimed";
            bar.fillAmount = 1;
            return;
        }

        // Gold works like cash but reads total_gold against totalGold.
        bar.fillAmount = (float)GameConstants.getTotalGold() / totalGold;
        taskStatus.text = GameConstants.getTotalGold().ToString() + "/" + totalGold.ToString();

        if (GameConstants.getTotalGold() >= totalGold)
        {
            if (PlayerPrefs.GetString(gameObject.name).Equals("NotDone"))
            {
                PlayerPrefs.SetString(gameObject.name, "Done");
            }
            Sound(Completed);
            taskStatus.text = totalGold.ToString() + "/" + totalGold.ToString();
            Text btn_text = btn.GetComponentInChildren<Text>();
            btn_text.text = "Claim!";
            bar.fillAmount = 1;
        }

        print(PlayerPrefs.GetString(gameObject.name) + " Gold Ach");
    }

    /// <summary>
    /// Stores the reward for ActionBtn, shows it with the matching icon, then redraws progress. A
    /// type other than cash or gold is still stored but leaves the text and icon as they were.
    /// </summary>
    public void setReward(string type, int value)
    {
        if (type == "cash")
        {
            rewardText.text = "Cash " + value.ToString();
            RewardIcon.sprite = iconCash;
        }
        else if (type == "gold")
        {
            rewardText.text = "Gold " + value.ToString();
            RewardIcon.sprite = icooGold;
        }

        TypeOfReward = type;
        RewardValue = value;


        if (kill_type.Equals("ach_cash"))
        {
            updateCashAch();
        }
        else if (kill_type.Equals("ach_gold"))
        {
            updateGoldAch();
        }
        else if (kill_type.Equals("ach_level"))
        {
            updateLevelAch();
        }
        else if (kill_type.Equals("deer") || kill_type.Equals("bear") || kill_type.Equals("rhino") || kill_type.Equals("rabit"))
        {
            UpdateKillsAch();
        }
    }

    public void setTaskTitle(string title)
    {
        TaskTitle.text = title;
    }

    /// <summary>
    /// Claim button handler. Only "Done" pays out; NotDone and Claimed get their popups.
    /// </summary>
    public void ActionBtn()
    {
        // Each branch reads the state again, so the key must already exist (Start seeds it); with
        // no key, no branch runs and the click does nothing.
        if (PlayerPrefs.GetString(gameObject.name).Equals("NotDone"))
        {
            GameController GC = FindObjectOfType<GameController>();
            GameObject temp = GC.popup;
            // A new copy of the controller's popup object is made on every click.
            GameObject popup = (GameObject)Instantiate(temp);
            popup.GetComponent<PopUp>().setPopUp("In progress", "Complete it to claim your reward.", "OK", "ok");

            popup.name = "AchievementNotDone";
            // Passing false keeps the popup's local layout rather than its world position when it
            // is attached under the controller.
            popup.gameObject.transform.SetParent(GC.gameObject.transform, false);

        }
        else if (PlayerPrefs.GetString(gameObject.name).Equals("Claimed"))
        {
            GameController GC = FindObjectOfType<GameController>();

            GameObject temp = GC.popup;

            GameObject popup = (GameObject)Instantiate(temp);
            popup.GetComponent<PopUp>().setPopUp("Already Unlocked", "You have unlocked this Achievement.", "OK", "ok");

            popup.name = "AchievementClaimedDone";
            popup.gameObject.transform.SetParent(GC.gameObject.transform, false);

        }
        else if (PlayerPrefs.GetString(gameObject.name).Equals("Done"))
        {
            GameController GC = FindObjectOfType<GameController>();

            GameObject temp = GC.popup; 
           
            GameObject popup = (GameObject)Instantiate(temp);

            // The reward is credited through the controller before the row is marked as claimed.
            if (TypeOfReward == "cash")
            {
                GC.UpdateCash(RewardValue);
                string reward_desc = "Congrats! You got " + RewardValue.ToString() + " Cash Reward!";
                popup.GetComponent<PopUp>().setPopUp("Achievement Unlocked!", reward_desc, "CONTINUE", "ok");
            }
            else if (TypeOfReward == "gold")
            {
                GC.UpdateGold(RewardValue);
                string reward_desc = "Congrats! You got " + RewardValue.ToString() + " Gold Reward!";
                popup.GetComponent<PopUp>().setPopUp("Achievement Unlocked!", reward_desc, "CONTINUE", "ok");
            }

            popup.name = "AchievementDone";
            popup.gameObject.transform.SetParent(GC.gameObject.transform, false);

            // Writing Claimed sends any later click to the Already Unlocked popup, so each key
            // pays out once.
            PlayerPrefs.SetString(gameObject.name, "Claimed");

            // googleAnalytics is null when Start found no such object, and then no event is sent.
            if (googleAnalytics != null)
            {
                googleAnalytics.LogEvent(new EventHitBuilder()
                    .SetEventCategory("Acheivements Completed")
                    .SetEventAction("Completed"));
            }


            Sound(Collected);

            Text btn_text = btn.GetComponentInChildren<Text>();
            // This label carries an exclamation mark, while the redraw path writes Claimed without
            // one.
            btn_text.text = "Claimed!";

        }
    }
}
