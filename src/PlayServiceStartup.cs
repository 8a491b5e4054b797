/*
 * Connects to Google Play services at start-up when the network is reachable, and loads scene 1
 * once a connection succeeds.
 */
using UnityEngine;

public class PlayServiceStartup : MonoBehaviour {
	AsyncOperation load;
	void OnEnable () {
		
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
	}
	
	
	void Start () {
		if (Application.internetReachability != NetworkReachability.NotReachable) {

			// A saved "PlayerGPS" value containing "@" is passed to Connect; otherwise Connect
			// runs without it and scene 1 begins loading at once, without waiting for the result.
			if (PlayerPrefs.HasKey ("PlayerGPS") && PlayerPrefs.GetString ("PlayerGPS").Contains ("@")) {
				GooglePlayConnection.Instance.Connect (PlayerPrefs.GetString ("PlayerGPS")); 
		
			} else {
				GooglePlayConnection.Instance.Connect (); 
				load = Application.LoadLevelAsync (1);
			}
		}
	}
	
	
	
	// The start-up scene is gone once the menu loads; a later sign-in elsewhere must not load the menu again.
	void OnDisable () {
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
	}
	
	/// <summary>
	/// Success loads scene 1; a failure only logs its code and leaves the current scene in place.
	/// </summary>
	void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		if(result.IsSuccess) {
			Debug.Log("Connected!");
			Application.LoadLevel(1);
		} else {
			Debug.Log("Cnnection failed with code: " + result.code);
		}
	}
	
}
