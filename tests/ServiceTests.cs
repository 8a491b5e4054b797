/*
 * Exercise ads, Play Games sign-in and leaderboards, energy refill, reminders, the launch bonus
 * and the more-games download. Each test sets the values these services read, such as
 * Advertisement.result, GooglePlayConnection.FailConnections, NOTIFICATION_LAUNCH_ID and
 * WWW_ORIGIN, then checks popups, prefs and log lines. Time away is simulated by writing NowDate a
 * given number of minutes in the past. The more-games tests point WWW_ORIGIN either at a local
 * HTTP listener that answers once or, by default, at a closed port.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ServiceTests : GameTest
{
    [Fact]
    public void AdsShowNothingAndRewardedVideosReportTheirResult()
    {
        Open(Scenes.Menu);
        var ads = Find<AllAds>();
        ads.hideBanner();
        Assert.False(ads.isBannerOnScreen());
        // Either network's failure line is accepted here, because RandomAdsShow may use either
        // one.
        ads.RandomAdsShow();
        Assert.Contains(UnityHost.Log, l => l == "Unity Ads: video Failed" || l == "Heyzap: no interstitial available");

        // With no result set, the rewarded video reports Connection Failure. Setting Skipped or
        // Finished on Advertisement changes the outcome, and the popup for a finished video adds
        // 100 cash, from 500 to 600.
        ads.showUnityAdRewarded();
        Assert.Equal("Connection Failure", Title(LastPopUp()));
        ads.IncentivizedHeyApp();
        Assert.Equal("Video Unavailable", Title(LastPopUp()));
        Advertisement.result = ShowResult.Skipped;
        ads.showUnityAdRewarded();
        Assert.Equal("Video Skipped", Title(LastPopUp()));
        Advertisement.result = ShowResult.Finished;
        ads.showUnityAdRewarded();
        Assert.Equal("addreward", LastPopUp().action);
        LastPopUp().PopUpAction();
        UnityHost.Run(1);
        Assert.Equal(600, PlayerPrefs.GetInt("total_cash"));

        // The PopUpBeforeVideo button asks first. Confirming plays a rewarded video whose popup
        // may carry either title.
        Find<ButtonClickActions>().actionOfButton("PopUpBeforeVideo");
        Assert.Equal("RewardedVideo", LastPopUp().action);
        LastPopUp().PopUpAction();
        Assert.Contains(Title(LastPopUp()), new[] { "Video Reward", "Video Unavailable" });
    }

    [Fact]
    public void NoAdsKeepsBannerInterstitialAndVideosOff()
    {
        // NoAds is read as the string "true". With it set, none of the three show calls writes to
        // the log.
        PlayerPrefs.SetString("NoAds", "true");
        Open(Scenes.Menu);
        var ads = Find<AllAds>();
        Assert.False(ads.isBannerOnScreen());
        UnityHost.Log.Clear();
        ads.ShowInterstitialAd();
        ads.ShowUnityAds();
        ads.ShowHeyzApp();
        Assert.Empty(UnityHost.Log);
    }

    [Fact]
    public void LeaderboardPanelSignsInShowsTheProfileAndSubmitsTheScore()
    {
        PlayerPrefs.SetInt("player_score", 250);
        Open(Scenes.Menu);
        var board = Find<LeaderBoardManager>();
        // Before sign-in the name reads Player Disconnected. The first profile action signs in and
        // submits the saved score of 250, and the second shows the leaderboard with that score.
        Assert.Equal("Player Disconnected", board.UserName.text);
        board.actionOfProfile();
        Assert.Equal(Environment.UserName, board.UserName.text);
        Assert.True(Logged("Play Games: score 250 submitted to leaderboard_leaderboard_of_jungle_deer_hunt_2016"));
        board.actionOfProfile();
        Assert.True(Logged("Leaderboard leaderboard_leaderboard_of_jungle_deer_hunt_2016: " + Environment.UserName + " 250"));
    }

    [Fact]
    public void FailedSignInShowsOneLoginFailedPopup()
    {
        // With connections set to fail with a network error, two profile actions must leave a
        // single Alert popup titled Login Failed, and the name stays at Connecting....
        GooglePlayConnection.FailConnections(GP_ConnectionResultCode.NETWORK_ERROR);
        Open(Scenes.Menu);
        var board = Find<LeaderBoardManager>();
        board.actionOfProfile();
        board.actionOfProfile();
        Assert.Equal("Login Failed", Title(LastPopUp()));
        Assert.Equal("Alert", LastPopUp().name);
        var gc = Find<GameController>().transform;
        Assert.Single(System.Linq.Enumerable.Range(0, gc.childCount), i => gc.GetChild(i).name == "Alert");
        Assert.Equal("Connecting...", board.UserName.text);
    }

    [Fact]
    public void PlayGamesScreenConnectsDisconnectsSubmitsAndShows()
    {
        PlayerPrefs.SetInt("player_score", 70);
        UnityHost.LoadScene(Scenes.StartUp);
        // The start-up object is switched off and on before running. The leaderboard button then
        // opens the Play Games screen, connected and showing the user name.
        var startUp = GameObject.Find("PlayServiceStartup");
        startUp.SetActive(false);
        startUp.SetActive(true);
        UnityHost.Run(1.5f);
        Find<ButtonClickActions>().actionOfButton("leaderboard");
        UnityHost.Run(0.5f);
        var screen = Find<PlayServiceExample>();
        Assert.True(screen.ConnectedObj.activeSelf && !screen.ConnectionObj.activeSelf);
        Assert.Equal(Environment.UserName, screen.UserName.text);
        // The connect button toggles the connection. Pressed while connected, it disconnects and
        // submits the score of 70; pressed again, it reconnects and leaves the Play Games scene
        // loaded.
        screen.ConncetButtonPress();
        Assert.False(screen.getStatus());
        Assert.True(screen.ConnectionObj.activeSelf && !screen.ConnectedObj.activeSelf);
        Assert.True(Logged("Play Games: score 70 submitted to leaderboard_leaderborad"));
        screen.ConncetButtonPress();
        UnityHost.Run(0.5f);
        Assert.Equal(Scenes.PlayGames, UnityHost.LoadedScene);
        Assert.True(screen.getStatus() && screen.ConnectedObj.activeSelf);
        screen.showLeaderBoardsUI();
        Assert.True(Logged("Leaderboard leaderboard_leaderborad: " + Environment.UserName + " 70"));
    }

    /// <summary>
    /// NowDate holds DateTime.ToBinary as a decimal string, here set the given number of minutes in
    /// the past.
    /// </summary>
    static void SetNowDate(double minutesAgo) =>
        PlayerPrefs.SetString("NowDate", DateTime.Now.AddMinutes(-minutesAgo).ToBinary().ToString());

    /// <summary>
    /// Twenty minutes away refills 5 energy to 10 and shows Energy FULL. Ten minutes away leaves 5
    /// energy and shows no popup.
    /// </summary>
    [Theory]
    [InlineData(20, 10)]
    [InlineData(10, 5)]
    public void EnergyRefillsOnlyAfterFifteenMinutesAway(double minutesAway, int energy)
    {
        SetNowDate(minutesAway);
        PlayerPrefs.SetInt("curr_energy", 5);
        Open(Scenes.Menu);
        Assert.Equal(energy, PlayerPrefs.GetInt("curr_energy"));
        Assert.Equal(energy == 10 ? "Energy FULL" : null, Title(LastPopUp()));
    }

    [Fact]
    public void LeavingSchedulesRemindersAndComingBackCancelsThem()
    {
        PlayerPrefs.SetInt("curr_energy", 4);
        Open(Scenes.Menu);
        SetNowDate(60);
        // Pausing with 4 energy schedules eight reminders and resets NowDate to the current time.
        // Resuming cancels every reminder, and quitting resets NowDate again.
        UnityHost.Pause(true);
        var device = AndroidNotificationManager.instance;
        Assert.Equal(8, device.scheduled.Count);
        Assert.Contains(device.scheduled, n => n.id == 8 && n.time == 900);
        Assert.Contains(device.scheduled, n => n.id == 3 && n.message.Contains("600"));
        var left = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("NowDate")));
        Assert.True((DateTime.Now - left).TotalSeconds < 5);
        UnityHost.Pause(false);
        Assert.Empty(device.scheduled);
        SetNowDate(60);
        Application.Quit();
        Assert.True((DateTime.Now - DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("NowDate")))).TotalSeconds < 5);
    }

    [Fact]
    public void LaunchingNotificationGivesItsDailyBonusOnce()
    {
        // Launching from notification 3 gives a Daily Bonus popup with the action addcash600. Its
        // action brings cash from 500 to 1100, and a later Open shows no popup.
        Environment.SetEnvironmentVariable("NOTIFICATION_LAUNCH_ID", "3");
        Open(Scenes.Menu);
        var bonus = LastPopUp();
        Assert.Equal("Daily Bonus", Title(bonus));
        Assert.Equal("addcash600", bonus.action);
        bonus.PopUpAction();
        UnityHost.Run(3);
        Assert.Equal(1100, PlayerPrefs.GetInt("total_cash"));
        Open(Scenes.Menu);
        Assert.Null(LastPopUp());
    }

    [Fact]
    public void MoreGamesListIsDownloadedIntoPrefs()
    {
        // A listener bound to port 0 obtains a free port, which is then released and given to the
        // HTTP listener.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using var server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        // The listener serves one request for MoreGames.xml. The featured game's links are stored
        // without a number and the other games' links as PlayStoreLink1, PlayStoreLink2, IconLink1
        // and so on, in order.
        server.GetContextAsync().ContinueWith(t =>
        {
            Assert.Equal("/MoreGames.xml", t.Result.Request.Url.AbsolutePath);
            var body = Encoding.UTF8.GetBytes("<MoreGames><FeaturedGame><PlayStoreLink>https://store.example/f</PlayStoreLink><IconLink>https://img.example/f.png</IconLink></FeaturedGame>"
                + "<Game><PlayStoreLink>https://store.example/1</PlayStoreLink><IconLink>https://img.example/1.png</IconLink></Game>"
                + "<Game><PlayStoreLink>https://store.example/2</PlayStoreLink><IconLink>https://img.example/2.png</IconLink></Game></MoreGames>");
            t.Result.Response.OutputStream.Write(body);
            t.Result.Response.Close();
        });
        Environment.SetEnvironmentVariable("WWW_ORIGIN", "http://127.0.0.1:" + port);
        Open(Scenes.Menu);
        UnityHost.Run(1);
        Assert.Equal("https://store.example/f", PlayerPrefs.GetString("PlayStoreLink"));
        Assert.Equal("https://store.example/2", PlayerPrefs.GetString("PlayStoreLink2"));
        Assert.Equal("https://img.example/1.png", PlayerPrefs.GetString("IconLink1"));
    }

    [Fact]
    public void FailedMoreGamesDownloadIsLoggedAndWritesNothing()
    {
        // The closed-port origin from the base class makes the download fail, logging an ERROR
        // line and writing none of the link prefs.
        Open(Scenes.Menu);
        UnityHost.Run(1);
        Assert.Contains(UnityHost.Log, l => l.StartsWith("ERROR: "));
        Assert.False(PlayerPrefs.HasKey("PlayStoreLink") || PlayerPrefs.HasKey("PlayStoreLink1"));
    }
}
