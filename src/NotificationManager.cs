/*
 * Schedules Android local notifications when the app is paused and turns the notification that
 * launched the app into an in-game reward. On pause it queues seven cash-bonus notifications (ids
 * 1 to 7) and, if energy is below 10, an energy-refill one (id 8), then saves the pause time under
 * "NowDate". On resume it cancels them all. At start, the saved time is compared with now to
 * refill energy after a long enough absence. Popups are built from the GameController's popup
 * prefab, so a GameController must be in the scene.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class NotificationManager : MonoBehaviour
{
	public DateTime CurrentTime;
	public DateTime PreviousTime;
	DateTime OldDate;
	DateTime currentDate ;
	/// <summary>
	/// Elapsed time from the saved "NowDate" to now, set by checkDay and Start.
	/// </summary>
	TimeSpan Difference;
	/// <summary>
	/// Static, so it is shared by every instance and stays true for the rest of the process once
	/// the first instance has woken.
	/// </summary>
	public static bool isLoaded = false;
	
	/// <summary>
	/// Computes and logs whole days since the saved time; when nothing is saved yet it first stores
	/// now, so the difference comes out near zero.
	/// </summary>
	void checkDay(){
		
	
		if (!PlayerPrefs.HasKey ("NowDate")) {
						PlayerPrefs.SetString ("NowDate", DateTime.Now.ToBinary ().ToString ());
				}
		currentDate = DateTime.Now;
		// "NowDate" holds DateTime.ToBinary written as a decimal string, so it is parsed back to
		// Int64 before FromBinary rebuilds the date.
		Int64 dateInt = Convert.ToInt64 (PlayerPrefs.GetString ("NowDate")); 
		DateTime oldDate = DateTime.FromBinary (dateInt); 
		print ("oldDate: " + oldDate);

		Difference = currentDate.Subtract (oldDate);
		print ("Difference: " + Difference.Days); 

	}

	void Awake(){
		// The static flag keeps the first instance alive across scene loads, and any later copy is
		// destroyed. The first instance handles the notification that launched the app.
		if (!isLoaded) {

			DontDestroyOnLoad (this.gameObject);
			isLoaded = true;
				// The handler is attached before the launch id is requested, so a result delivered
				// during the request still reaches it.
				AndroidNotificationManager.instance.OnNotificationIdLoaded +=  OnNotificationIdLoaded;
				AndroidNotificationManager.instance.LocadAppLaunchNotificationId();
						
				} else {
			Destroy(this.gameObject);
				

			}
	}

	void OnNotificationIdLoaded (int notificationid)
	{

		// Ids 1 to 7 are the daily bonuses and pay id times 200, so id 3 gives 600 cash, the
		// amount named in that notification's text in LaunchNotification.
		if (notificationid > 0 && notificationid < 8) {
			GameObject newPopup = Instantiate(FindObjectOfType<GameController>().popup);
			newPopup.name = "DailyBonus";
			newPopup.gameObject.transform.SetParent(FindObjectOfType<GameController>().gameObject.transform, false);
			PopUp pop = newPopup.GetComponent<PopUp>();
			pop.setPopUp("Daily Bonus","You got a daily bonus of " + (notificationid*200).ToString()+" Cash.\nCome back tomorrow for more...","COLLECT REWARD","addcash"+(notificationid*200).ToString());
		}
		// Id 8 is the energy-refill notification.
		if(notificationid.Equals(8))
		{
			EnergyFullNotification();
		}
		// Every id that reaches here is then passed to CancelLocalNotification, even one outside 1
		// to 8.
		AndroidNotificationManager.Instance.CancelLocalNotification(notificationid, true);
		
	}

	public void EnergyFullNotification(){
		// Energy is set to 10, the same cap tested in Start and LaunchNotification, before the
		// GameController's UpdateEnergy is called with 0.
		int curr_energy = 10;
		PlayerPrefs.SetInt ("curr_energy", curr_energy);
		FindObjectOfType<GameController>().UpdateEnergy (0);
		GameObject newPopup = Instantiate(FindObjectOfType<GameController>().popup);
		
		newPopup.gameObject.transform.SetParent(FindObjectOfType<GameController>().gameObject.transform, false);
		PopUp pop = newPopup.GetComponent<PopUp>();
		pop.setPopUp("Energy FULL","Get Back into the Action.","OK","ok");
		
	}

	void Start () {
		
		if (!PlayerPrefs.HasKey ("NowDate")) {
						PlayerPrefs.SetString ("NowDate", DateTime.Now.ToBinary ().ToString ());
				}
				currentDate = DateTime.Now;
				Int64 dateInt = Convert.ToInt64 (PlayerPrefs.GetString ("NowDate")); 
				DateTime oldDate = DateTime.FromBinary (dateInt); 
				print ("oldDate: " + oldDate); 

		Difference = currentDate.Subtract (oldDate);

		// More than 900 seconds away with energy under 10 refills it: 901 seconds at energy 4
		// gives 10, while exactly 900 does nothing. A missing "curr_energy" key reads as 0, so it
		// refills too.
		if (Difference.TotalSeconds > 900 && PlayerPrefs.GetInt("curr_energy")<10) {
						int curr_energy = 10;
						PlayerPrefs.SetInt ("curr_energy", curr_energy);
						FindObjectOfType<GameController>().UpdateEnergy (0);
						GameObject newPopup = Instantiate (FindObjectOfType<GameController>().popup);
						
						newPopup.gameObject.transform.SetParent (FindObjectOfType<GameController>().gameObject.transform, false);
						PopUp pop = newPopup.GetComponent<PopUp>();
						pop.setPopUp("Energy FULL","Get Back into the Action.","OK","ok");
				}
		print ("diff in T Seconds :  " + Difference.TotalSeconds);
	}

	public void LaunchNotification(){
		// The fourth argument grows by 86400 per id, so bonus n gets n times 86400, and its text
		// names n times 200 cash, which is what OnNotificationIdLoaded pays for id n.
		AndroidNotificationBuilder bonus1 = new AndroidNotificationBuilder (1, Application.productName, "Free 200 Cash Bonus! Claim your Reward!", 86400);
		AndroidNotificationBuilder bonus2 = new AndroidNotificationBuilder (2, Application.productName, "Free 400 Cash Bonus! Claim your Reward!", 172800);
		AndroidNotificationBuilder bonus3 = new AndroidNotificationBuilder (3, Application.productName, "Free 600 Cash Bonus! Claim your Reward!", 259200);
		AndroidNotificationBuilder bonus4 = new AndroidNotificationBuilder (4, Application.productName, "Free 800 Cash Bonus! Claim your Reward!", 345600);
		AndroidNotificationBuilder bonus5 = new AndroidNotificationBuilder (5, Application.productName, "Free 1000 Cash Bonus! Claim your Reward!", 432000);
		AndroidNotificationBuilder bonus6 = new AndroidNotificationBuilder (6, Application.productName, "Free 1200 Cash Bonus! Claim your Reward!", 518400);
		AndroidNotificationBuilder bonus7 = new AndroidNotificationBuilder (7, Application.productName, "Free 1400 Cash Bonus! Claim your Reward!", 604800);
		
		bonus1.SetIconName ("notification_icon_name");
		bonus1.SetSoundName("sound_notify");
		bonus1.SetVibration (true); 
		
		bonus2.SetIconName ("notification_icon_name");
		bonus2.SetSoundName("sound_notify");
		bonus2.SetVibration (true);
		
		bonus3.SetIconName ("notification_icon_name");
		bonus3.SetSoundName("sound_notify");
		bonus3.SetVibration (true);
		
		bonus4.SetIconName ("notification_icon_name");
		bonus4.SetSoundName("sound_notify");
		bonus4.SetVibration (true);
		
		bonus5.SetIconName ("notification_icon_name");
		bonus5.SetSoundName("sound_notify");
		bonus5.SetVibration (true);
		
		bonus6.SetIconName ("notification_icon_name");
		bonus6.SetSoundName("sound_notify");
		bonus6.SetVibration (true);

		bonus7.SetIconName ("notification_icon_name");
		bonus7.SetSoundName("sound_notify");
		bonus7.SetVibration (true);
		AndroidNotificationManager.instance.ScheduleLocalNotification (bonus1);
		AndroidNotificationManager.instance.ScheduleLocalNotification (bonus2);
		AndroidNotificationManager.instance.ScheduleLocalNotification (bonus3);
		AndroidNotificationManager.instance.ScheduleLocalNotification (bonus4);
		AndroidNotificationManager.instance.ScheduleLocalNotification (bonus5);
		AndroidNotificationManager.instance.ScheduleLocalNotification (bonus6);
		AndroidNotificationManager.instance.ScheduleLocalNotification (bonus7);
		// The refill notice, id 8, uses 900, the same threshold Start checks, and is only
		// scheduled while energy is below 10.
		if (PlayerPrefs.GetInt ("curr_energy") < 10) {
			AndroidNotificationBuilder energyFull = new AndroidNotificationBuilder(8, "Energy Filled!","You Energy is refilled! Get Back for the Action", 900);
			energyFull.SetIconName ("notification_icon_name");
			energyFull.SetSoundName("sound_notify");
			energyFull.SetVibration (true);
			AndroidNotificationManager.instance.ScheduleLocalNotification (energyFull);
		}
		
		
	}

	void OnApplicationPause (bool pause)
	{

		Debug.Log ("Paused");
				// Notifications are scheduled and the time saved on pause; on resume every pending
				// notification is cancelled, so they can only fire while the app stays in the
				// background.
				if (pause) {
			LaunchNotification ();
			PlayerPrefs.SetString ("NowDate", DateTime.Now.ToBinary ().ToString ());
				} else {
			AndroidNotificationManager.Instance.CancelAllLocalNotifications ();
		}
	}

	void OnApplicationQuit(){
		
		// Saving the quit time lets the next Start measure the time away from this moment.
		PlayerPrefs.SetString ("NowDate",DateTime.Now.ToBinary ().ToString());
	}

}
