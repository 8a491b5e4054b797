/*
 * Shows one pack at a time by name: showPack activates the matching GameObject and highlights the
 * matching Button, hiding and unhighlighting the rest, and Start opens "HP". ScoreSet shows a
 * named power-up's sprite and saved count.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthPacks : MonoBehaviour {

	public GameObject[] packs;
	public Button[] Btns;
	public AudioClip clicksound;
	public Sprite selected;
	public Sprite unselected;
	public Sprite[] PowerUpsSprite;
	public Image PowerUpsImage;
	public Text PowerUpCounter;

	public void sounds()
	{
		// Plays only when the saved "Sounds" string is exactly "True".
		if (PlayerPrefs.GetString("Sounds").Equals("True"))
			GetComponent<AudioSource> ().PlayOneShot (clicksound);
	}

	void Start () {
		showPack ("HP");
	}

	public void showPack(string name)
	{
		Debug.Log ("ShowPack =" + name);
		foreach (GameObject item in packs) 
		{
			if (item.name == name) {
				item.SetActive (true);
				
			} else {
				item.SetActive (false);
			}
		}

		foreach (Button item in Btns) 
		{
			if (item.name == name) {
				item.image.sprite = selected;
			} else {
				item.image.sprite = unselected;
			}
		}

	}

	public void ScoreSet(string name)
	{
		foreach (Sprite item in PowerUpsSprite) 
		{
			if (item.name == name) {
				PowerUpsImage.sprite = item;
				// The count is kept in PlayerPrefs under the sprite's name, and GetInt returns 0
				// when unset.
				PowerUpCounter.text = PlayerPrefs.GetInt (item.name).ToString ();
			}
		}
	}

	void Update () {
	
	}
}
