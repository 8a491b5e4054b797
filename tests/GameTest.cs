using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the engine over, with a PlayerPrefs folder of its own, and joins the scripts through the
// example's scenes, as the program does.
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", prefs);
        // The more-games download goes to a closed port here, and fails at once.
        Environment.SetEnvironmentVariable("WWW_ORIGIN", "http://127.0.0.1:1");
        UnityHost.Reset();
        AllAds.isLoaded = false;
        NotificationManager.isLoaded = false;
        GamePlayController.isOver = false;
        Scenes.Register();
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", null);
        Environment.SetEnvironmentVariable("WWW_ORIGIN", null);
        Environment.SetEnvironmentVariable("NOTIFICATION_LAUNCH_ID", null);
        if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
    }

    protected static void Open(int scene)
    {
        UnityHost.LoadScene(scene);
        UnityHost.Run(0.5f);
    }

    protected static float Alpha(string menu) => GameObject.Find(menu).GetComponent<CanvasGroup>().alpha;

    protected static string Title(PopUp p) => p == null ? null : p.title.text;

    protected static bool Logged(string line) => UnityHost.Log.Contains(line);

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    // The popup that the scripts opened last under the menu's GameController.
    protected static PopUp LastPopUp()
    {
        var gc = Find<GameController>().transform;
        for (int i = gc.childCount - 1; i >= 0; i--)
            if (gc.GetChild(i).GetComponent<PopUp>() is PopUp p) return p;
        return null;
    }
}
