/*
 * Unity component for a Google Play sign-in panel. It switches between the connect and connected
 * UI groups, shows the player's name and icon, and submits a saved score to a leaderboard. Start
 * subscribes to the connection's connected and disconnected events, and OnDestroy removes those
 * handlers. The button methods either start a connection or end one.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayServiceExample : AndroidNativeExampleBase{
    private const string LEADERBOARD_NAME = "leaderboard_leaderborad";
    public  Text UserName = null;
    public  RawImage UserImage = null;
    public GameObject ConnectionObj;
    public GameObject ConnectedObj;
	public  Texture defaulttexture;
	private int score = 100;

	public PlayServiceExample()
	{
	}

	public bool getStatus()
	{
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			return true;
		}
		return false;
	}

    private void Start() {
		// Saves the image's starting texture so OnPlayerDisconnected can put it back after the
		// player icon has replaced it.
		defaulttexture = this.UserImage.material.mainTexture;
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;

        // The events only report later changes, so a session that was already connected is shown
        // by calling the handler here.
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
            OnPlayerConnected();
        }



    }



    private void OnDestroy() {
        // Handlers are only removed while the connection object still exists, so it is never
        // touched after being destroyed.
        if (!GooglePlayConnection.IsDestroyed) {
            GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
            GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
        }
        if (!GooglePlayManager.IsDestroyed) {

        }
    }

    public void ConnectUser()
		{ 
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			OnPlayerConnected ();
		} else {
	
			GooglePlayConnection.Instance.Connect ();
		}
	}
		
		
    public void ConncetButtonPress() {
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
            UserName.text = "Disconnecting from Play Service...";
            GooglePlayConnection.Instance.Disconnect();
			submitScore ();
				
		}
        else {
			UserName.text = "Connecting to Play Service...";
            GooglePlayConnection.Instance.Connect();
        }
    }


    public void showLeaderBoardsUI() {
        GooglePlayManager.Instance.ShowLeaderBoardsUI();
    }


	private void submitScore()
	{
		// PlayerPrefs.GetInt returns 0 when "player_score" has not been saved, so in that case a
		// score of 0 is submitted.
		GooglePlayManager.Instance.SubmitScore (LEADERBOARD_NAME, PlayerPrefs.GetInt ("player_score"));
	}

    public void OnPlayerDisconnected() {
		ConnectionObj.SetActive (true);
		ConnectedObj.SetActive (false);

		UserName.text = "Player Disconnected";
		UserImage.material.mainTexture = defaulttexture;
    }


    public void OnPlayerConnected() {
		ConnectionObj.SetActive (false);
		ConnectedObj.SetActive (true);


		UserName.text = GooglePlayManager.Instance.player.name;
		// This shared material texture stays in place until OnPlayerDisconnected restores
		// defaulttexture.
		UserImage.material.mainTexture = GooglePlayManager.Instance.player.icon;
		submitScore ();

	}

}
