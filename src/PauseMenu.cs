/*
 * Lets the player change mouse sensitivity and resume, restart or leave the game from the pause
 * screen. Sensitivity is stored in PlayerPrefs under "sens". Each button press destroys the menu
 * object.
 */
using UnityEngine;
using UnityEngine.UI;


public class PauseMenu : MonoBehaviour
{	public AudioClip click;
	public Slider SensitivitySlider;
    public MouseLooking Mouse;
    /// <summary>
    /// Reads the current sensitivity from the scene's MouseLooking each time the menu is shown, so
    /// the slider matches it. The value is saved back straight away, even if the player changes
    /// nothing.
    /// </summary>
    void OnEnable()
    {
		Mouse=FindObjectOfType<MouseLooking>();
        SensitivitySlider.value = Mouse.sensitivityX;
        PlayerPrefs.SetFloat("sens", SensitivitySlider.value);
    }
    public void setValue(float value)
    {
        // One slider value sets both axes, so they always match after a change.
        Mouse.sensitivityX = value;
        Mouse.sensitivityY = value;
        PlayerPrefs.SetFloat("sens", value);

    }
    public void ClickButton(string name)
    {	
		// The click sound plays only when the "Sounds" preference is the exact string "True".
		if(PlayerPrefs.GetString("Sounds")=="True"){
		GetComponent<AudioSource>().PlayOneShot(click);
		}
        if (name.Equals("resume"))
        {
            FindObjectOfType<GamePlayController>().setPauseStatus(false);
            Time.timeScale = 1;

        }
        else if (name.Equals("replay"))
        {
            // Time scale is set back to 1 before the scene change is handed to the controller, so
            // the next scene does not start frozen.
            Time.timeScale = 1;
			FindObjectOfType<GamePlayController>().GetComponent<GamePlayController>().pauseButtonsAction("replay");

			AllAds.Instance.ShowInterstitialAd();

        }
        else if (name.Equals("main"))
        {
            Time.timeScale = 1;
			FindObjectOfType<GamePlayController>().GetComponent<GamePlayController>().pauseButtonsAction("main");

			AllAds.Instance.ShowInterstitialAd();

        }
        // This runs for every name, including ones not matched above, so the menu always closes.
        Destroy(this.gameObject);
    }
}
