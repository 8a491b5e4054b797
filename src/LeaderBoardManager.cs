/*
 * Shows the signed-in Google Play player's name and icon on a panel and submits the saved
 * "player_score" to one fixed leaderboard. Connection events are only handled while the panel is
 * enabled, so Start first brings the panel in line with the current connection state. The connect
 * and disconnect handlers set actionType, and actionOfProfile reads it to decide whether the
 * profile button opens the leaderboards or starts a connection. A failed connection result opens
 * an "Alert" popup under the GameController, unless one already exists.
 */
using UnityEngine;
using UnityEngine.UI;


public class LeaderBoardManager : MonoBehaviour {
	const string LEADERBOARD_NAME = "leaderboard_leaderboard_of_jungle_deer_hunt_2016";
	public Image UserIcon;
	public Text UserName;
	public Texture2D defaultTexture;
	Texture2D texture;
	/// <summary>
	/// Starts as "connect", switches to "profile" in OnPlayerConnected and goes back in
	/// OnPlayerDisconnected.
	/// </summary>
	string actionType = "connect";
    public GameController GC;
	
	/// <summary>
	/// Handlers are added here and removed in OnDisable, so they are held once, and only while the
	/// panel is enabled.
	/// </summary>
	void OnEnable() {
		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
	}
	
	void Start() {

        GC = FindObjectOfType<GameController>();
		// Start reads the state directly because a connection made before OnEnable ran raised its
		// event while no handler was attached.
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			OnPlayerConnected();
		} else {
			OnPlayerDisconnected();
		}
	}
	
	void OnDisable() {
		GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
	}

	public void showLeaderBoardsUI() {
		// The saved score is submitted each time the leaderboards are opened, as well as on every
		// connect.
		GooglePlayManager.instance.SubmitScore(LEADERBOARD_NAME, PlayerPrefs.GetInt("player_score"));
		GooglePlayManager.instance.ShowLeaderBoardsUI();
	}

	void OnPlayerDisconnected() {
		UserName.text = "Player Disconnected";
		// With overrideSprite cleared, the Image falls back to its own sprite, and the material
		// shows the default texture.
		UserIcon.overrideSprite = null;
		UserIcon.material.mainTexture = defaultTexture;
		actionType = "connect";
		Debug.Log ("Connection Failed");
	}
	
	void OnPlayerConnected() {
		actionType = "profile";
		
		UserName.text = GooglePlayManager.instance.player.name;
		if(GooglePlayManager.instance.player.icon != null) {
			texture = GooglePlayManager.instance.player.icon;
            // The sprite spans the whole icon texture, with its pivot centred and 100 pixels per
            // unit.
            UserIcon.overrideSprite = UnityEngine.Sprite.Create(texture, new UnityEngine.Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);
			UserIcon.material.mainTexture = GooglePlayManager.instance.player.icon;
		}		
		GooglePlayManager.instance.SubmitScore(LEADERBOARD_NAME, PlayerPrefs.GetInt("player_score"));
        Debug.Log("Connection Succeeded");
		
	}

	void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		if (result.IsSuccess) {
			Debug.Log ("Connected!");
		} else {
			Debug.Log ("C0nnection failed with code: " + result.code.ToString());
			// The popup is looked up by name, and each new one is named "Alert" below, so repeated
			// failures do not stack popups.
			if (!GameObject.Find ("Alert")) {
                GameObject NewObj = (GameObject)Instantiate(GC.popup); //Create GameObject instance
                NewObj.name = "Alert";
                NewObj.GetComponent<PopUp>().setPopUp("Login Failed", "Internet Connection Failed to Login!\n" + result.code.ToString(), "OK", "ok");
                // Passing false keeps the popup's local layout values relative to the controller
                // instead of its world position.
                NewObj.transform.SetParent(GC.gameObject.transform, false);

            }
		}
	}

	public void actionOfProfile () {
		if (actionType.Equals ("profile")) {
            showLeaderBoardsUI();
		} else if (actionType.Equals ("connect")) {
			// This text stays until a connected or disconnected event overwrites it.
			UserName.text = "Connecting...";
			GooglePlayConnection.instance.Connect();
		}
		print (actionType);
	}
}
