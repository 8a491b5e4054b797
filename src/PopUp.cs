/*
 * Drives a single popup: setPopUp fills its three labels and stores an action key, and the popup's
 * button calls PopUpAction, which matches that key against a fixed list of keys and performs the
 * matching game step, usually ending with closePopUp. Most branches read or write PlayerPrefs, and
 * they reach other controllers by finding them in the scene at call time. A key that matches no
 * branch does nothing and leaves the popup open.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUp : MonoBehaviour {

	public Text title, msg, buttonText;
	/// <summary>
	/// Key read by PopUpAction and closePopUp. It must be non-null before the button is pressed,
	/// because both methods call Equals on it.
	/// </summary>
	public string action;
	public AudioClip clicked,popupSound;
	
	// Use this for initialization
	void Start () {
	// Plays the appear sound once, when the popup object starts.
	Sound(popupSound);

	}
	void Sound(AudioClip aud)
	{
		// The comparison is exact and case-sensitive, so only the stored text True turns sounds
		// on.
		if(PlayerPrefs.GetString("Sounds").Equals("True"))
		{
			// Needs an AudioSource on the same GameObject.
			GetComponent<AudioSource>().PlayOneShot(aud);
		}
	}
	/// <summary>
	/// Calling this again on an open popup swaps its texts and key in place, as the energyPurchase
	/// branch does.
	/// </summary>
	public void setPopUp(string label, string des,string btnText,string act)
	{
		action = act;
		title.text = label;
		msg.text = des;
		buttonText.text = btnText;
	}
	public void PopUpAction()
	{
		Sound(clicked);
		if(action.Equals("quit"))
		{
			// Schedules the notification and stores the current time under NowDate, as a DateTime
			// binary value written as a decimal string. Both happen before Application.Quit.
			GameObject.FindObjectOfType<NotificationManager>().LaunchNotification();
			PlayerPrefs.SetString("NowDate",System.DateTime.Now.ToBinary().ToString() );
			closePopUp();
			Application.Quit();
		}
		else if(action.Equals("review"))
		{
			// Stores a Done flag under Review, then opens the store page.
			PlayerPrefs.SetString("Review","Done");
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Developer");
			closePopUp();
		}
		else if(action.Equals("RewardedVideo"))
		{
			AllAds.Instance.RandomIncentivizedAdsShow();	
			closePopUp();
		}
		else if(action.Equals("energyLowForPlay"))
		{
			GameObject.FindObjectOfType<GameController>().PurchaseEnergy();			
			closePopUp();
		}
		else if(action.Equals("hint"))
		{
			PlayerPrefs.SetString("Hint","Done");
			closePopUp();
		}
		else if( action.Equals("sens"))
		{		
			// Unpauses gameplay. closePopUp unpauses again for this same key, so the call runs
			// twice.
			GameObject.FindObjectOfType<GamePlayController>().setPauseStatus(false); 
			closePopUp();
		}	
		else if (action.Equals("ok"))
		{
			closePopUp();
		}
		else if (action.Equals("energyPurchase"))
		{
			// Needs at least 100 cash. If energy is already 10 or more, no charge is made and the
			// popup is reused as an OK message with the ok key. Otherwise 100 cash buys one
			// energy. With less than 100 cash nothing happens and the popup stays open.
			if(PlayerPrefs.GetInt("total_cash")>=100)
			{
				if(PlayerPrefs.GetInt("curr_energy")>=10)
				{
					setPopUp("Energy FULL", "Complete Your Mission Now!","OK" ,"ok");
				}
				else
				{
					GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateCash(-100);
					GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().EnergyAdd(1);
					closePopUp();	
				}
			}
		}
		else if(action.Equals("nogold"))
		{
			GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().OpenMenu("GameStore");
			GameObject.FindObjectOfType<InappStore>().GetComponent<InappStore>().showPack("GoldPacks");
			closePopUp();
		}
		else if(action.Equals("addreward"))
		{
			GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateCash(100);
			closePopUp();
		}
	
		else if(action.Equals("nocash"))
		{
			GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().OpenMenu("GameStore");
			GameObject.FindObjectOfType<InappStore>().GetComponent<InappStore>().showPack("CashPacks");
			closePopUp();
		}
		else if(action.Equals("purchaseSeasonAutumn"))
		{
			// Costs 200 gold. The stored total_gold is checked before UpdateGold deducts the
			// amount, and on success the season is stored as unlocked under its own key.
			if(PlayerPrefs.GetInt("total_gold")>=200)
			{
				GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateGold(-200);
				PlayerPrefs.SetString("autumn","unlocked");
				closePopUp();
			}
			else
			{
				// Without enough gold, a new popup is cloned from the GameController's popup
				// prefab and given the nogold key. It is parented to the GameController with
				// worldPositionStays false, so it keeps its local layout, and then this popup
				// closes.
				GameObject gamePopUp = Instantiate(GameObject.FindObjectOfType<GameController>().popup) as GameObject;
				gamePopUp.GetComponent<PopUp>().setPopUp("Not Enough Gold","Do you want to purchase Gold packs?","YES","nogold");
				gamePopUp.transform.SetParent( GameObject.FindObjectOfType<GameController>().gameObject.transform,false);
				closePopUp();									
			}			
		}
		else if(action.Equals("purchaseSeasonSnow"))
		{
			if(PlayerPrefs.GetInt("total_gold")>=200)
			{
				GameObject.FindObjectOfType<GameController>().UpdateGold(-200);
				PlayerPrefs.SetString("snow","unlocked");
				closePopUp();
			}
			else
			{
				GameObject gamePopUp = Instantiate(GameObject.FindObjectOfType<GameController>().popup) as GameObject;
				gamePopUp.GetComponent<PopUp>().setPopUp("Not Enough Gold","Do you want to purchase Gold packs?", "YES" ,"nogold");
				gamePopUp.transform.SetParent( GameObject.FindObjectOfType<GameController>().gameObject.transform,false);
				closePopUp();									
			}			
		}		
		else if(action.Equals("addcash200"))
		{
			// Each addcash branch grants the amount named in its key and resets the Login flag to
			// NotDone; the seven branches differ only in the amount.
			GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateCash(200);
			PlayerPrefs.SetString("Login","NotDone");
			closePopUp();
		}
		else if(action.Equals("addcash400"))
		{
			GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateCash(400);
			PlayerPrefs.SetString("Login","NotDone");
			closePopUp();
		}
		else if(action.Equals("addcash600"))
		{
			GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateCash(600);
			PlayerPrefs.SetString("Login","NotDone");
			closePopUp();
		}
		else if(action.Equals("addcash800"))
		{
			GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateCash(800);
			PlayerPrefs.SetString("Login","NotDone");
			closePopUp();
		}
		else if(action.Equals("addcash1000"))
		{
			GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateCash(1000);
			PlayerPrefs.SetString("Login","NotDone");
			closePopUp();
		}
		else if(action.Equals("addcash1200"))
		{
			GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateCash(1200);
			PlayerPrefs.SetString("Login","NotDone");
			closePopUp();
		}
		else if(action.Equals("addcash1400"))
		{
			GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateCash(1400);
			PlayerPrefs.SetString("Login","NotDone");
			closePopUp();
		}
		
		else if(action.Equals("AK 47")||action.Equals("M 16")||action.Equals("HK MP5")||action.Equals("M 107")||action.Equals("MK 11")||action.Equals("M4A 1"))
		{		
			// For these keys the action is the gun name itself. The gun store opens and receives
			// the stored GPSeries value together with that name.
			GameObject.FindObjectOfType<GameController>().OpenMenu("GunStore");
			GameObject.FindObjectOfType<GunStore>().getDataForGun(PlayerPrefs.GetString("GPSeries"),action);
			closePopUp();
		}
		else if(action.Equals("hp1"))
		{
			// Health, armor and missile packs share one pattern. If the stored total_cash covers
			// the price, the item count and the cash are changed directly in PlayerPrefs, and the
			// controller is told how many were added. For example, hp2 with 1600 cash leaves 100
			// cash and adds 3 health packs. When cash is short nothing is bought, yet the popup
			// still closes.
			if(PlayerPrefs.GetInt("total_cash")>=500)
			{				
				PlayerPrefs.SetInt("Healthpack",PlayerPrefs.GetInt("Healthpack")+1);
				PlayerPrefs.SetInt("total_cash",PlayerPrefs.GetInt("total_cash")-500);
				GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateHp(1);
			}
			// Logs the resulting count whether or not the purchase went through.
			Debug.Log("HealthPack  ="+ PlayerPrefs.GetInt("Healthpack"));
			closePopUp();
		}
		else if(action.Equals("hp2"))
		{
			if(PlayerPrefs.GetInt("total_cash")>=1500)
			{				
				PlayerPrefs.SetInt("Healthpack",PlayerPrefs.GetInt("Healthpack")+3);
				PlayerPrefs.SetInt("total_cash",PlayerPrefs.GetInt("total_cash")-1500);
				GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateHp(3);
			}
			Debug.Log("HealthPack  ="+ PlayerPrefs.GetInt("Healthpack"));
			closePopUp();
		}
		else if(action.Equals("hp3"))
		{
			if(PlayerPrefs.GetInt("total_cash")>=2500)
			{				
				PlayerPrefs.SetInt("Healthpack",PlayerPrefs.GetInt("Healthpack")+5);
				PlayerPrefs.SetInt("total_cash",PlayerPrefs.GetInt("total_cash")-2500);
				GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateHp(5);
			}
			Debug.Log("HealthPack  ="+ PlayerPrefs.GetInt("Healthpack"));
			closePopUp();
		}
		else if(action.Equals("Ar1"))
		{
			// Armor costs 500, 1000 and 2000 for 1, 3 and 5 units; the missile branches below use
			// the same prices.
			if(PlayerPrefs.GetInt("total_cash")>=500)
			{				
				PlayerPrefs.SetInt("Armor",PlayerPrefs.GetInt("Armor")+1);
				PlayerPrefs.SetInt("total_cash",PlayerPrefs.GetInt("total_cash")-500);
				GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateArm(1);
			}
			Debug.Log("Armor  ="+ PlayerPrefs.GetInt("Armor"));
			closePopUp();
		}
		else if(action.Equals("Ar2"))
		{
			if(PlayerPrefs.GetInt("total_cash")>=1000)
			{				
				PlayerPrefs.SetInt("Armor",PlayerPrefs.GetInt("Armor")+3);
				PlayerPrefs.SetInt("total_cash",PlayerPrefs.GetInt("total_cash")-1000);
				GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateArm(3);
			}
			Debug.Log("Armor  ="+ PlayerPrefs.GetInt("Armor"));
			closePopUp();
		}
		else if(action.Equals("Ar3"))
		{
			if(PlayerPrefs.GetInt("total_cash")>=2000)
			{				
				PlayerPrefs.SetInt("Armor",PlayerPrefs.GetInt("Armor")+5);
				PlayerPrefs.SetInt("total_cash",PlayerPrefs.GetInt("total_cash")-2000);
				GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateArm(5);
			}
			Debug.Log("Armor  ="+ PlayerPrefs.GetInt("Armor"));
			closePopUp();
		}
		else if(action.Equals("Mp1"))
		{
			if(PlayerPrefs.GetInt("total_cash")>=500)
			{				
				PlayerPrefs.SetInt("Missile",PlayerPrefs.GetInt("Missile")+1);
				PlayerPrefs.SetInt("total_cash",PlayerPrefs.GetInt("total_cash")-500);
				GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateMissile(1);
			}
			Debug.Log("Missile  ="+ PlayerPrefs.GetInt("Missile"));
			closePopUp();
		}
		else if(action.Equals("Mp2"))
		{
			if(PlayerPrefs.GetInt("total_cash")>=1000)
			{				
				PlayerPrefs.SetInt("Missile",PlayerPrefs.GetInt("Missile")+3);
				PlayerPrefs.SetInt("total_cash",PlayerPrefs.GetInt("total_cash")-1000);
				GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateMissile(3);
			}
			Debug.Log("Missile  ="+ PlayerPrefs.GetInt("Missile"));
			closePopUp();
		}
		else if(action.Equals("Mp3"))
		{
			if(PlayerPrefs.GetInt("total_cash")>=2000)
			{				
				PlayerPrefs.SetInt("Missile",PlayerPrefs.GetInt("Missile")+5);
				PlayerPrefs.SetInt("total_cash",PlayerPrefs.GetInt("total_cash")-2000);
				GameObject.FindObjectOfType<GameController>().GetComponent<GameController>().UpdateMissile(5);
			}
			Debug.Log("Missile  ="+ PlayerPrefs.GetInt("Missile"));
			closePopUp();

		}
	
	}
	public void closePopUp()
	{
		// For the sens key gameplay is unpaused here as well, so closing by any path resumes play.
		if( action.Equals("sens")){
			GameObject.FindObjectOfType<GamePlayController>().setPauseStatus(false);
			// The 0.2 second delay keeps this object, and the click sound its AudioSource is
			// playing, alive briefly before it is removed.
			Destroy(this.gameObject ,0.2f);
		}
		else{
			Destroy(this.gameObject ,0.2f);
		}
	}	
}
