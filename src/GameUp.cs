/*
 * Shows the end-of-round results panel for a won level or a game over, driven by reward, score and
 * XP values left in PlayerPrefs and a "GameStatus" key. Start fills the texts, logs an analytics
 * event and, on a win, applies XP and score to GameController and arms the XP bar animation that
 * Update runs. collectReward or Continue pays out through GameController, clears
 * GamePlayController.isOver and calls reset. reset broadcasts record updates, deletes the round's
 * keys, may open a review prompt, then destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUp : MonoBehaviour {

  public GameController GameC;

  public Text LevelRewardCash, LevelRewardGold, BonusRewardCash,XPReward,XPNeededTxt;

  public Text LvLTxt;

  public Text ScoreTxt;

  public int cashreward, goldreward, bonus, xp, score;

  string series;

  public Image xpBar;

  public GameObject CollectButtton;

  public ParticleSystem LvLParticles;

  /// <summary>
  /// xpBoost is the XP count shown on the bar, rising from its starting value; targetXp is the XP
  /// earned this round, where the count stops.
  /// </summary>
  public int xpBoost, targetXp;

  bool isBoost;

  GoogleAnalyticsV4 googleAnalytics;

  private void OnEnable() {

  }

  // Use this for initialization
  void Start () 
  {
        // Seeds the review keys so the check in reset always reads a set value.
        if (!PlayerPrefs.HasKey("Review")) {
            PlayerPrefs.SetString("Review", "NotDone");
        }
        if (!PlayerPrefs.HasKey("ReviewCount")) {
            PlayerPrefs.SetInt("ReviewCount", 0);
        }
        GameC = FindObjectOfType<GameController>();
        googleAnalytics = FindObjectOfType<GoogleAnalyticsV4>();
        // Any status other than these two leaves the texts and Collect button as they are, though
        // ReviewCount still increments.
        if (PlayerPrefs.GetString("GameStatus").Equals("GameUp")) {
            LevelRewardCash.text = PlayerPrefs.GetInt("CashReward").ToString();
            LevelRewardGold.text = PlayerPrefs.GetInt("GoldReward").ToString();
            BonusRewardCash.text = PlayerPrefs.GetInt("LevelBonus").ToString();
            ScoreTxt.text = PlayerPrefs.GetInt("PlayerGameScore").ToString();
            // The level number is read from a key built as GPSeason + GPSeries + "_Level".
            if (googleAnalytics != null) { googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Game Completed  " + PlayerPrefs.GetString("GPSeries") + " Level " + PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level").ToString()).SetEventAction("Completed")); }
            // XP and score are applied here at once; the bar animation only replays the gain.
            GameC.UpdateXP(PlayerPrefs.GetInt("XpReward"));
            GameC.UpdateScore(PlayerPrefs.GetInt("PlayerGameScore"));
            // Starts the XP bar animation in Update; Collect stays hidden until xpBoost reaches
            // targetXp or the level target.
            isBoost = true;
            targetXp = PlayerPrefs.GetInt("XpReward");
            XPNeededTxt.text = PlayerPrefs.GetInt("XpReward").ToString() + "/" + GameC.nextTargetXp.ToString();
            CollectButtton.SetActive(false);
        } else if(PlayerPrefs.GetString("GameStatus").Equals("GameOver")) {
            BonusRewardCash.text = PlayerPrefs.GetInt("LevelBonus").ToString();
            ScoreTxt.text = PlayerPrefs.GetInt("PlayerGameScore").ToString();
            // A game over shows Collect straight away, with no XP animation.
            CollectButtton.SetActive(true);
            if (googleAnalytics != null) { googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Game Over  " + PlayerPrefs.GetString("GPSeries") + " Level " + PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level").ToString()).SetEventAction("Failed")); }
        }
        // Counts each panel opening; reset shows the review prompt once this exceeds 2, then sets
        // it back to 0.
        PlayerPrefs.SetInt("ReviewCount", PlayerPrefs.GetInt("ReviewCount") + 1);
  }

  /// <summary>
  /// Never reset, so after the first half second xpBoost rises by one every frame rather than every
  /// half second.
  /// </summary>
  float timer;

    // Update is called once per frame
    void Update()
    {
        if (isBoost) {
            timer += Time.deltaTime;
            if (timer >= 0.5f) {
                xpBoost ++;
                // The 1f forces float division, e.g. xpBoost 30 and nextTargetXp 120 give a fill
                // of 0.25.
                xpBar.fillAmount = (xpBoost * 1f) / GameC.nextTargetXp;
                XPReward.text = "LvL " + GameC.currentLvl.ToString();
                XPNeededTxt.text = xpBoost.ToString() + "/" + GameC.nextTargetXp.ToString();
                // Filling to nextTargetXp stops the count at the level boundary even if targetXp
                // is larger, and Collect then appears.
                if (xpBoost >= GameC.nextTargetXp) {
                    xpBar.fillAmount = 1;
                    isBoost = false;
                    LvLParticles.Play(true);
                    XPReward.text = "LvL " + GameC.currentLvl.ToString();
                    CollectButtton.SetActive(true);
                }
                else {
                    LvLParticles.Stop(true);
                }
                // Clamps to the earned XP, e.g. targetXp 40 and nextTargetXp 100 stop at 40 with a
                // fill of 0.4.
                if (xpBoost >= targetXp) {
                    xpBoost = targetXp;
                    isBoost = false;
                    CollectButtton.SetActive(true);
                }
            }
        }
    }

    public void collectReward() {
        // Pays the level reward plus bonus cash and gold; score was already added in Start.
        GameC.UpdateCash(PlayerPrefs.GetInt("CashReward") + PlayerPrefs.GetInt("LevelBonus"));
        GameC.UpdateGold(PlayerPrefs.GetInt("GoldReward"));
        GamePlayController.isOver = false;
        reset();
    }

    public void Continue() {
        // The game-over path pays only the bonus, and adds the score that Start skipped for a game
        // over.
        GameC.UpdateCash(PlayerPrefs.GetInt("LevelBonus"));
        GameC.UpdateScore(PlayerPrefs.GetInt("PlayerGameScore"));
        GamePlayController.isOver = false;
        reset();
    }

    void reset() {
        // Broadcasts before the keys below are deleted; RequireReceiver makes Unity log an error
        // if no object under GameController handles UpdateRecords.
        updateAchAndTasks();
        PlayerPrefs.DeleteKey("CashReward");
        PlayerPrefs.DeleteKey("GoldReward");
        PlayerPrefs.DeleteKey("LevelBonus");
        PlayerPrefs.DeleteKey("GameStatus");
        PlayerPrefs.DeleteKey("XpReward");
        PlayerPrefs.DeleteKey("PlayerGameScore");
        if (PlayerPrefs.GetString("Review") == "NotDone" && PlayerPrefs.GetInt("ReviewCount") > 2) {
            GameObject popUp = Instantiate(GameC.popup) as GameObject;
            popUp.GetComponent<PopUp>().setPopUp("Do you like the game?", "Please take a minute of your time to Review our game on the Google Playstore!", "REVIEW", "review");
            popUp.gameObject.transform.SetParent(GameC.gameObject.transform, false);
            PlayerPrefs.SetInt("ReviewCount", 0);
        }
        // The 0.2 second delay lets the review popup attach and the button press finish first.
        Destroy(gameObject, 0.2f);
    }

    void updateAchAndTasks() {
        GameC.gameObject.BroadcastMessage("UpdateRecords", SendMessageOptions.RequireReceiver);
    }
}
