/*
 * Drive the menu scene's season, series, loading, result-panel and achievement scripts by seeding
 * PlayerPrefs before Open, calling the scripts' public methods, and reading back both their UI
 * fields and the prefs they write. UnityHost.Run advances the clock so that timed work, such as
 * the XP fill, the count-ups and the scene switch, can finish before asserting. Expected totals
 * are the menu's starting 500 cash and 20 gold plus the rewards seeded in each test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void SeasonFillsTheWeatherPanelAndTheLevelHeader()
    {
        // Level 3 of the snow sniper series is seeded so that the header's level text can be
        // checked as "3" once the season is picked.
        PlayerPrefs.SetInt("SnowSniper_Level", 3);
        Open(Scenes.Menu);
        var seasons = Find<LevelSelection>();
        // The panel shows 25° C before any season is chosen. Selecting "snow" changes the
        // temperature, visibility and background, stores "Snow" under GPSeason and makes the level
        // selection menu fully visible.
        Assert.Equal("25° C", seasons.temperatureText.text);
        seasons.selectSeason("snow");
        Assert.Equal("-17° C", seasons.temperatureText.text);
        Assert.Equal("2 KM", seasons.visibilityText.text);
        Assert.Equal("SnowBackground", seasons.LevelImage.sprite.name);
        Assert.Equal("Snow", PlayerPrefs.GetString("GPSeason"));
        Assert.Equal(1f, Alpha("LevelSelection"));
        var header = Find<UIManager>();
        Assert.Equal(new[] { "Snow", "Sniper", "3" }, new[] { header.seasonText.text, header.seriesText.text, header.levelText.text });
        // Seasons not yet reached are expected to be stored as "locked".
        Assert.Equal("locked", PlayerPrefs.GetString("autumn"));
    }

    [Fact]
    public void SeriesAreDrawnFromTheirXmlAndPlayChargesEnergy()
    {
        // The shotgun series is seeded at level 2, so its panel reads 2/4, while the rifle panel
        // has no saved level and reads 1/4.
        PlayerPrefs.SetInt("CurrentShotgunLevel", 2);
        Open(Scenes.Menu);
        var modes = Find<PlayModes>();
        var rifle = modes.GameSeries[0];
        Assert.Equal(new[] { "Sniper Series", "1/4", "Hunt 2 deer", "200", "Required M 107" },
            new[] { rifle.panel_title_series.text, rifle.panel_currentLevelText.text, rifle.panel_currentObjText.text, rifle.panel_currentCashRewardText.text, rifle.panel_currentGunText.text });
        Assert.Equal("Sunny", rifle.weatherIcon.sprite.name);
        // Load is called again after CurrentSeries changes, so the panels are expected to read
        // their series data again.
        PlayerPrefs.SetString("CurrentSeries", "shotgun");
        modes.Load();
        var shotgun = modes.GameSeries[1];
        Assert.Equal("Assault Series", shotgun.panel_title_series.text);
        Assert.Equal("2/4", shotgun.currentLevel_info.text);
        Assert.Equal("Cloudy", shotgun.weatherIcon.sprite.name);

        // Playing the shotgun series is expected to copy its rewards into CashReward, GoldReward
        // and XpReward, take one energy from the full 10, show the loading screen and hide the
        // banner.
        modes.PlayGame();
        Assert.Equal(350, PlayerPrefs.GetInt("CashReward"));
        Assert.Equal(4, PlayerPrefs.GetInt("GoldReward"));
        Assert.Equal(100, PlayerPrefs.GetInt("XpReward"));
        Assert.Equal(9, PlayerPrefs.GetInt("curr_energy"));
        Assert.NotNull(Find<Loading>());
        Assert.False(Find<AllAds>().isBannerOnScreen());
    }

    [Fact]
    public void NoEnergyOffersThePurchaseInsteadOfPlaying()
    {
        // With no energy, PlayGame must stop before it writes any reward prefs or creates the
        // loading screen. The Low Energy popup's action then opens the purchase popup.
        PlayerPrefs.SetInt("curr_energy", 0);
        Open(Scenes.Menu);
        Find<PlayModes>().PlayGame();
        Assert.Equal("Low Energy", Title(LastPopUp()));
        Assert.Null(Find<Loading>());
        Assert.False(PlayerPrefs.HasKey("CashReward"));
        LastPopUp().PopUpAction();
        Assert.Equal("Purchase Energy", Title(LastPopUp()));
    }

    [Fact]
    public void LoadingFillsItsBarShowsOneInterstitialAndSwitchesToGamePlay()
    {
        Open(Scenes.Menu);
        Find<PlayModes>().PlayGame();
        var loading = Find<Loading>();
        // Two frames after PlayGame the bar is expected at exactly a quarter. One more second
        // finishes the load and switches to the gameplay scene.
        UnityHost.Frame();
        UnityHost.Frame();
        Assert.Equal(0.25f, loading.bar.fillAmount);
        UnityHost.Run(1);
        Assert.Equal(Scenes.GamePlay, UnityHost.LoadedScene);
        // Exactly one interstitial attempt is expected during the load, and the ads object is
        // expected to survive the scene change.
        Assert.Single(UnityHost.Log, l => l == "AdMob: no interstitial loaded");
        Assert.NotNull(Find<AllAds>());
    }

    [Fact]
    public void WinPanelFillsTheXpBarAndCollectsTheRewards()
    {
        // GameStatus "GameUp" makes the menu open on the win panel, which shows the rewards seeded
        // here and later pays them.
        PlayerPrefs.SetString("GameStatus", "GameUp");
        PlayerPrefs.SetInt("CashReward", 200);
        PlayerPrefs.SetInt("GoldReward", 3);
        PlayerPrefs.SetInt("LevelBonus", 50);
        PlayerPrefs.SetInt("XpReward", 30);
        PlayerPrefs.SetInt("PlayerGameScore", 120);
        PlayerPrefs.SetInt("ReviewCount", 2);
        Open(Scenes.Menu);
        var up = Find<GameUp>();
        Assert.Equal("GameUp Menu", up.name);
        Assert.Equal(new[] { "200", "3", "50", "120" }, new[] { up.LevelRewardCash.text, up.LevelRewardGold.text, up.BonusRewardCash.text, up.ScoreTxt.text });
        // The collect button stays hidden until the XP bar has filled. Three seconds are enough
        // for 30 of 100 XP, a fill of 0.3.
        Assert.False(up.CollectButtton.activeSelf);
        Assert.Equal(1f, Alpha("LevelSelection"));
        UnityHost.Run(3);
        Assert.Equal("30/100", up.XPNeededTxt.text);
        Assert.Equal(0.3f, up.xpBar.fillAmount, 3);
        Assert.True(up.CollectButtton.activeSelf);
        Assert.Equal("30/100", Find<GameController>().xpText.text);

        GamePlayController.isOver = true;
        up.collectReward();
        UnityHost.Run(2);
        // The expected totals are 500 + 200 + 50 = 750 cash and 20 + 3 = 23 gold. The result prefs
        // are removed and the panel is destroyed, and with ReviewCount at 2 the review popup
        // follows.
        Assert.Equal(750, PlayerPrefs.GetInt("total_cash"));
        Assert.Equal(23, PlayerPrefs.GetInt("total_gold"));
        Assert.Equal(120, PlayerPrefs.GetInt("player_score"));
        Assert.False(GamePlayController.isOver);
        Assert.False(PlayerPrefs.HasKey("GameStatus") || PlayerPrefs.HasKey("CashReward"));
        Assert.Null(Find<GameUp>());
        Assert.Equal("Do you like the game?", Title(LastPopUp()));

        // A second win brings 250 XP, more than the 200 needed at the next level. The counter is
        // expected to stop at a full 200/200 and still show the collect button.
        PlayerPrefs.SetString("GameStatus", "GameUp");
        PlayerPrefs.SetInt("XpReward", 250);
        Open(Scenes.Menu);
        UnityHost.Run(8);
        Assert.Equal("200/200", Find<GameUp>().XPNeededTxt.text);
        Assert.True(Find<GameUp>().CollectButtton.activeSelf);
    }

    [Fact]
    public void LossPanelOffersContinueWithTheBonusOnly()
    {
        // A loss uses the same panel with a GameOver component added. Only the 40 bonus is paid,
        // so cash ends at 500 + 40 = 540 and the 200 cash reward is ignored.
        PlayerPrefs.SetString("GameStatus", "GameOver");
        PlayerPrefs.SetInt("CashReward", 200);
        PlayerPrefs.SetInt("LevelBonus", 40);
        Open(Scenes.Menu);
        var up = Find<GameUp>();
        Assert.NotNull(up.GetComponent<GameOver>());
        Assert.True(up.CollectButtton.activeSelf);
        Assert.Equal("40", up.BonusRewardCash.text);
        up.Continue();
        UnityHost.Run(2);
        Assert.Equal(540, PlayerPrefs.GetInt("total_cash"));
        // ReviewCount goes from absent to 1 without opening the review popup. The analytics line
        // must match exactly, including its double space.
        Assert.Equal(1, PlayerPrefs.GetInt("ReviewCount"));
        Assert.Null(LastPopUp());
        Assert.Contains("Analytics: event Game Over  Rifle Level 0 / Failed", UnityHost.Log);
    }

    static GameAchievementComponents Entry(string name) => GameObject.Find(name).GetComponent<GameAchievementComponents>();

    [Fact]
    public void AchievementPaysOnceWhenItsGoalIsMet()
    {
        // Ten deer kills meet the deer goal of 10, so the entry offers Claim!.
        PlayerPrefs.SetInt("Game_Deer_kills", 10);
        Open(Scenes.Menu);
        var deer = Entry("DeerKills");
        Assert.Equal("Claim!", deer.btn.GetComponentInChildren<UnityEngine.UI.Text>().text);
        Assert.Equal("10/10", deer.taskStatus.text);
        // Claiming marks the entry Claimed at once and pays after the popup, taking cash from 500
        // to 1000. A second claim only shows Already Unlocked and pays nothing.
        deer.ActionBtn();
        Assert.Equal("Achievement Unlocked!", Title(LastPopUp()));
        Assert.Equal("Claimed", PlayerPrefs.GetString("DeerKills"));
        UnityHost.Run(3);
        Assert.Equal(1000, PlayerPrefs.GetInt("total_cash"));
        deer.ActionBtn();
        Assert.Equal("Already Unlocked", Title(LastPopUp()));
        UnityHost.Run(1.5f);
        Assert.Equal(1000, PlayerPrefs.GetInt("total_cash"));
        // UpdateRecords redraws the button from the stored Claimed state.
        deer.UpdateRecords();
        Assert.Equal("Claimed", deer.btn.GetComponentInChildren<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void AchievementInProgressShowsProgressAndRefusesTheClaim()
    {
        // Three of ten kills give 3/10 and a fill of 0.3. A claim is refused and the stored state
        // stays NotDone.
        PlayerPrefs.SetInt("Game_Deer_kills", 3);
        PlayerPrefs.SetInt("curr_lvl", 5);
        Open(Scenes.Menu);
        var deer = Entry("DeerKills");
        Assert.Equal("3/10", deer.taskStatus.text);
        Assert.Equal(0.3f, deer.bar.fillAmount, 3);
        Assert.Equal("In Progress", deer.btn.GetComponentInChildren<UnityEngine.UI.Text>().text);
        deer.ActionBtn();
        Assert.Equal("In progress", Title(LastPopUp()));
        Assert.Equal("NotDone", PlayerPrefs.GetString("DeerKills"));
        // Player level 5 is expected to mark the level achievement Done, while the cash entry
        // shows the starting 500 against its goal of 5000.
        Assert.Equal("Done", PlayerPrefs.GetString("LevelAchievement"));
        Assert.Equal("500/5000", Entry("CashAchievement").taskStatus.text);
    }

    [Fact]
    public void KillCountersAreSeededAddedAndResetDaily()
    {
        // Constructing GameConstants adds the counters that are missing but keeps the existing
        // bear count of 4.
        PlayerPrefs.SetInt("Game_Bear_kills", 4);
        new GameConstants();
        Assert.Equal(4, GameConstants.getGameBear());
        Assert.True(PlayerPrefs.HasKey("Daily_Rabit_kills") && PlayerPrefs.HasKey("Game_Rhino_kills"));
        // Daily setters add to the stored count, so 3 + 2 = 5. resetDailyPrefs zeroes the daily
        // counts and sets DailyTaskAll to NotDone.
        GameConstants.setDailyDeer(3);
        GameConstants.setDailyDeer(2);
        GameConstants.setDailyBear(1);
        Assert.Equal(5, GameConstants.getDailyDeer());
        GameConstants.resetDailyPrefs();
        Assert.Equal(0, GameConstants.getDailyDeer() + GameConstants.getDailyBear());
        Assert.Equal("NotDone", PlayerPrefs.GetString("DailyTaskAll"));
        // Each game setter adds one: deer goes from 0 to 1 and bear from 4 to 5.
        GameConstants.setGameDeer();
        GameConstants.setGameBear();
        Assert.Equal(1, GameConstants.getGameDeer());
        Assert.Equal(5, GameConstants.getGameBear());
    }
}
