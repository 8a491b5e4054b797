/*
 * Check the menu scene's header counters, navigation, popups, settings, tutorial, effects and
 * scroll list, as well as the start-up scene's sign-in and its hand-off to the menu. Each test
 * opens the scene with fresh PlayerPrefs, so the header starts at 500 cash, 20 gold, level 1, full
 * energy and 0/100 XP. Counters and effects run over time, so the tests step frames or run for
 * seconds before they read results.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Theory]
    [InlineData(null)]
    [InlineData("hunter@example.com")]
    public void StartUpSignsInAndGoesOnToTheMenu(string savedAccount)
    {
        // With no saved account the start-up scene is expected to show the machine's user name
        // once signed in. A saved PlayerGPS value is shown instead when there is one.
        if (savedAccount != null) PlayerPrefs.SetString("PlayerGPS", savedAccount);
        Open(Scenes.StartUp);
        // One second after the start-up scene loads, Play Games is expected to be connected and
        // the menu loaded.
        UnityHost.Run(1);
        Assert.Equal(Scenes.Menu, UnityHost.LoadedScene);
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
        Assert.Equal(savedAccount ?? System.Environment.UserName, Find<LeaderBoardManager>().UserName.text);
    }

    [Fact]
    public void MenuOpensWithSeededHeaderAndMainMenu()
    {
        Open(Scenes.Menu);
        var gc = Find<GameController>();
        Assert.Equal("500", gc.cashTxt.text);
        Assert.Equal("20", gc.goldTxt.text);
        Assert.Equal("1", gc.lvlTxt.text);
        Assert.Equal(1f, gc.energyBar.fillAmount);
        Assert.Equal("0/100", gc.xpText.text);
        Assert.Equal(1f, Alpha("MainMenu"));
        Assert.Equal(0f, Alpha("GunStore"));
        // The banner is expected on screen whenever NoAds is not set.
        Assert.True(Find<AllAds>().isBannerOnScreen());
    }

    [Fact]
    public void ButtonsOpenMenusAndBackWalksUpToTheExitPopup()
    {
        Open(Scenes.Menu);
        var clicks = Find<ButtonClickActions>();
        var gc = Find<GameController>();
        // Each button name opens its menu. Inside Tasks, "achievements" hides the daily tasks page
        // and shows the game achievements page.
        clicks.actionOfButton("game_tasks");
        Assert.Equal(1f, Alpha("Tasks"));
        Assert.Equal(1f, Alpha("DailyTasks"));
        clicks.actionOfButton("achievements");
        Assert.Equal(0f, Alpha("DailyTasks"));
        Assert.Equal(1f, Alpha("GameAch"));
        clicks.actionOfButton("GunStore");
        // Back leads from GunStore to LevelSelection, showing the live deer, and then to
        // SeasonSelection, hiding it. Once MainMenu is reached the back button reads Exit, and one
        // more Back opens the exit popup with the action quit.
        Assert.Equal("Back", gc.backBtnTxt.text);
        gc.Back();
        Assert.Equal(1f, Alpha("LevelSelection"));
        Assert.True(gc.LiveDeerObj.activeSelf);
        gc.Back();
        Assert.Equal(1f, Alpha("SeasonSelection"));
        Assert.False(gc.LiveDeerObj.activeSelf);
        clicks.actionOfButton("back");
        Assert.Equal(1f, Alpha("MainMenu"));
        Assert.Equal("Exit", gc.backBtnTxt.text);
        gc.Back();
        Assert.Equal("quit", GameObject.Find("Exit").GetComponent<PopUp>().action);
    }

    [Fact]
    public void ButtonsAndTheResultPanelWorkWithoutAnAnalyticsObject()
    {
        PlayerPrefs.SetString("GameStatus", "GameOver");
        UnityHost.LoadScene(Scenes.Menu);
        // The analytics object is destroyed after the scene loads but before any time is run, so
        // the buttons and the loss panel must work without it.
        UnityEngine.Object.DestroyImmediate(GameObject.Find("GoogleAnalytics"));
        UnityHost.Run(0.5f);
        Assert.True(Find<GameUp>().CollectButtton.activeSelf);
        var clicks = Find<ButtonClickActions>();
        clicks.actionOfButton("play_to_levels");
        Assert.Equal(1f, Alpha("SeasonSelection"));
        clicks.actionOfButton("GunStore");
        Assert.Equal(1f, Alpha("GunStore"));
        clicks.actionOfButton("back_to_main");
        Assert.Equal(1f, Alpha("MainMenu"));
    }

    [Fact]
    public void EscapeOpensOneExitPopupAtATime()
    {
        Open(Scenes.Menu);
        // Escape is pressed twice while the first popup is still open, and only one Exit popup may
        // result.
        UnityHost.PressKey(KeyCode.Escape);
        UnityHost.Run(0.1f);
        UnityHost.PressKey(KeyCode.Escape);
        UnityHost.Run(0.1f);
        var gc = Find<GameController>().transform;
        Assert.Single(Enumerable.Range(0, gc.childCount), i => gc.GetChild(i).name == "Exit");
        Assert.Equal("Do you want to exit?", LastPopUp().msg.text);
    }

    [Fact]
    public void SoundAndMusicSettingsAreKeptAndApplied()
    {
        Open(Scenes.Menu);
        var clicks = Find<ButtonClickActions>();
        Assert.True(clicks.Musics.isOn && clicks.MusicSource.isPlaying);
        // click logs its sound only while sounds are on. The settings are stored as strings, so
        // "False" is read back on the next Open and sounds stay off.
        clicks.click();
        Assert.True(Logged("Sound: ButtonClickActions plays click"));
        clicks.setSound(false);
        clicks.setMusic(false);
        Assert.Equal("False", PlayerPrefs.GetString("Sounds"));
        Assert.False(clicks.Musics.isOn || clicks.MusicSource.isPlaying);
        Open(Scenes.Menu);
        clicks = Find<ButtonClickActions>();
        UnityHost.Log.Clear();
        clicks.click();
        Assert.False(Logged("Sound: ButtonClickActions plays click"));
        Assert.False(clicks.Sounds.isOn);
    }

    [Fact]
    public void CountersCountUpAndLevelUpFromTheTable()
    {
        Open(Scenes.Menu);
        var gc = Find<GameController>();
        // UpdateCash counts the display upward over frames. One frame in, the display shows 510
        // while total_cash still holds 500; after a second both read 525.
        gc.UpdateCash(25);
        UnityHost.Frame();
        Assert.Equal("510", gc.cashTxt.text);
        Assert.Equal(500, PlayerPrefs.GetInt("total_cash"));
        UnityHost.Run(1);
        Assert.Equal("525", gc.cashTxt.text);
        Assert.Equal(525, PlayerPrefs.GetInt("total_cash"));
        gc.UpdateGold(5);
        UnityHost.Run(1);
        Assert.Equal("25", gc.goldTxt.text);
        // Calls made while a count is running all take effect: 525 + 10 + 20 = 555 cash and 25 + 1
        // + 2 = 28 gold.
        gc.UpdateCash(10);
        gc.UpdateCash(20);
        gc.UpdateGold(1);
        gc.UpdateGold(2);
        UnityHost.Run(1);
        Assert.Equal(new[] { 555, 28 }, new[] { PlayerPrefs.GetInt("total_cash"), PlayerPrefs.GetInt("total_gold") });
        // 120 XP at level 1 passes the threshold of 100 and leaves 20 of 200 at level 2, a fill of
        // 0.1. Adding 380 gives 400, which passes 200 and leaves 200 of 350 at level 3.
        gc.UpdateXP(120);
        Assert.Equal("2", gc.lvlTxt.text);
        Assert.Equal("20/200", gc.xpText.text);
        Assert.Equal(0.1f, gc.xpBar.fillAmount, 3);
        gc.UpdateXP(380);
        Assert.Equal(new[] { "3", "200/350" }, new[] { gc.lvlTxt.text, gc.xpText.text });
        // Hunt counts one kill, both in the callback text and in the hunt pref.
        gc.Hunt();
        Assert.Equal("Killed : 1", gc.callback.text);
        Assert.Equal(1, PlayerPrefs.GetInt("hunt"));
    }

    [Fact]
    public void EnergyIsSpentAndRefilledBelowZero()
    {
        Open(Scenes.Menu);
        var gc = Find<GameController>();
        // Spending 3 of 10 leaves 7, a fill of 0.7. Spending 8 of 7 would go below zero, so energy
        // is refilled to 10 instead.
        gc.UpdateEnergy(3);
        Assert.Equal(7, PlayerPrefs.GetInt("curr_energy"));
        Assert.Equal(0.7f, gc.energyBar.fillAmount, 3);
        gc.UpdateEnergy(8);
        Assert.Equal(10, PlayerPrefs.GetInt("curr_energy"));
        Assert.Equal(1f, gc.energyBar.fillAmount);
    }

    [Fact]
    public void EnergyPurchaseChargesCashOrPointsToTheStore()
    {
        Open(Scenes.Menu);
        var gc = Find<GameController>();
        // A full bar refuses the purchase. With 9 energy, the purchase popup's action charges 100
        // cash, from 500 to 400, and refills energy to 10.
        gc.PurchaseEnergy();
        Assert.Equal("Energy FULL", Title(LastPopUp()));
        gc.UpdateEnergy(1);
        gc.PurchaseEnergy();
        Assert.Equal("Purchase Energy", Title(LastPopUp()));
        LastPopUp().PopUpAction();
        UnityHost.Run(1);
        Assert.Equal(400, PlayerPrefs.GetInt("total_cash"));
        Assert.Equal(10, PlayerPrefs.GetInt("curr_energy"));

        gc.UpdateEnergy(1);
        // buyFromCash succeeds while the price fits the cash: 400 − 350 leaves 50, and 51 is
        // refused with the cash unchanged. At 50 cash the energy purchase fails, and its popup
        // opens the game store on the cash packs.
        Assert.True(gc.buyFromCash(350));
        Assert.False(gc.buyFromCash(51));
        Assert.Equal("50", gc.cashTxt.text);
        gc.PurchaseEnergy();
        Assert.Equal("Insufficient Cash", Title(LastPopUp()));
        LastPopUp().PopUpAction();
        Assert.Equal(1f, Alpha("GameStore"));
        Assert.True(GameObject.Find("CashPacks").activeSelf);
    }

    [Fact]
    public void TutorialStepsThroughAndEndsForGood()
    {
        Open(Scenes.Menu);
        var tutorial = Find<TutorialGame>();
        // Only the first step shows at the start. OpenStep shows just the named step, setTutorial
        // moves the named object under its step, and End hides every step and keeps the tutorial
        // away on the next Open.
        Assert.Equal(new[] { true, false, false }, tutorial.Steps.Select(s => s.activeSelf));
        tutorial.OpenStep("step_2");
        Assert.Equal(new[] { false, true, false }, tutorial.Steps.Select(s => s.activeSelf));
        tutorial.setTutorial("step_3", "Hand");
        Assert.Equal(tutorial.Steps[2].transform, tutorial.Objects[0].transform.parent);
        tutorial.OpenStep("End");
        Assert.DoesNotContain(tutorial.Steps, s => s.activeSelf);
        Open(Scenes.Menu);
        UnityHost.Run(0.5f);
        Assert.Null(Find<TutorialGame>());
    }

    [Fact]
    public void EffectsPlayAndStopAfterASecond()
    {
        Open(Scenes.Menu);
        var effects = Find<UIEffects>();
        // Both effects start together. The cash effect is still playing at 0.5 seconds and has
        // stopped by 1.1, while the energy effect is still expected to be playing.
        effects.Show("cash");
        effects.Show("energy");
        Assert.True(effects.CashEffect.isPlaying);
        UnityHost.Run(0.5f);
        Assert.True(effects.CashEffect.isPlaying);
        UnityHost.Run(0.6f);
        Assert.False(effects.CashEffect.isPlaying);
        Assert.True(effects.EnergyEffect.isPlaying);
    }

    [Fact]
    public void ScrollListMakesItemsAndShrinksWhenOneIsRemoved()
    {
        Open(Scenes.Menu);
        var slider = Find<DynamicHorizontalSlider>();
        var content = slider.scrollContent;
        // Items are numbered from 1, and removing one narrows the content by 200. Turning the
        // slider off and on rebuilds all three items within a frame and restores the width.
        Assert.Equal(new[] { "1", "2", "3" }, Enumerable.Range(0, 3).Select(i => content.GetChild(i).GetComponent<ScrollItem>().indexText.text));
        float width = content.sizeDelta.x;
        content.GetChild(1).GetComponent<ScrollItem>().OnRemoveMe();
        Assert.Equal(2, content.childCount);
        Assert.Equal(width - 200, content.sizeDelta.x);
        slider.gameObject.SetActive(false);
        slider.gameObject.SetActive(true);
        UnityHost.Frame();
        Assert.Equal(3, content.childCount);
        Assert.Equal(width, content.sizeDelta.x);
    }

    [Fact]
    public void LevelTableGivesTheSavedLevelsThreshold()
    {
        // curr_lvl 3 is expected to select the 350 XP threshold from the level table, which the
        // header shows as 0/350.
        PlayerPrefs.SetInt("curr_lvl", 3);
        Open(Scenes.Menu);
        var levels = Find<PlayerLevels>();
        Assert.Equal(350, levels.xpNeeded);
        Assert.Equal(3, levels.levelNo);
        Assert.Equal("0/350", Find<GameController>().xpText.text);
    }
}
