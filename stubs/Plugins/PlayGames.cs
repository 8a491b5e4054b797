// Stand-in for Play Games sign-in through the Android native plugin (GooglePlayConnection, GooglePlayManager):
// no Google service here. Connect signs in a local player named after the account given, or the system user, and
// raises the events; only a test's own call to FailConnections makes a connection fail. SubmitScore keeps the best
// score per leaderboard, and ShowLeaderBoardsUI prints them.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }
public enum GP_ConnectionResultCode { SUCCESS, NETWORK_ERROR, SIGN_IN_FAILED }

public class GooglePlayConnectionResult
{
    public GP_ConnectionResultCode code;
    public bool IsSuccess => code == GP_ConnectionResultCode.SUCCESS;
}

public class GooglePlayerTemplate
{
    public string name;
    public Texture2D icon;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static GPConnectionState State { get; private set; } = GPConnectionState.STATE_DISCONNECTED;
    public static event Action ActionPlayerConnected;
    public static event Action ActionPlayerDisconnected;
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
    static GP_ConnectionResultCode failure;

    public static void FailConnections(GP_ConnectionResultCode code) => failure = code;

    internal static void ResetState()
    {
        State = GPConnectionState.STATE_DISCONNECTED;
        ActionPlayerConnected = ActionPlayerDisconnected = null;
        ActionConnectionResultReceived = null;
        failure = GP_ConnectionResultCode.SUCCESS;
    }

    public void Connect() => Connect(Environment.UserName);

    public void Connect(string accountName)
    {
        if (State == GPConnectionState.STATE_CONNECTED) return;
        var result = new GooglePlayConnectionResult { code = failure };
        if (result.IsSuccess)
        {
            State = GPConnectionState.STATE_CONNECTED;
            GooglePlayManager.instance.player = new GooglePlayerTemplate { name = accountName };
        }
        Debug.Log("Play Games: connection " + result.code);
        ActionConnectionResultReceived?.Invoke(result);
        if (result.IsSuccess) ActionPlayerConnected?.Invoke();
    }

    public void Disconnect()
    {
        State = GPConnectionState.STATE_DISCONNECTED;
        Debug.Log("Play Games: disconnected");
        ActionPlayerDisconnected?.Invoke();
    }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    internal static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
    public GooglePlayerTemplate player;

    public void SubmitScore(string leaderboardName, long score)
    {
        if (!scores.TryGetValue(leaderboardName, out var best) || score > best) scores[leaderboardName] = score;
        Debug.Log("Play Games: score " + score + " submitted to " + leaderboardName);
    }

    public void ShowLeaderBoardsUI()
    {
        foreach (var board in scores) Debug.Log("Leaderboard " + board.Key + ": " + (player?.name ?? "player") + " " + board.Value);
    }
}
