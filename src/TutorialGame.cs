/*
 * Runs a one-time tutorial saved in PlayerPrefs. On start it shows the step named step_1 unless
 * the saved flag is Done; later calls switch which step is visible or move named objects into a
 * step.
 */
using UnityEngine;

public class TutorialGame : MonoBehaviour   {
    public GameObject[] Objects;
    public GameObject[] Steps;
    // Use this for initialization
    void Start () {
        if(!PlayerPrefs.HasKey("Tutorial")){
            PlayerPrefs.SetString("Tutorial","NotDone");
        }
        if(!PlayerPrefs.GetString("Tutorial").Equals("Done")){
			OpenStep("step_1");
		}
		else{
			gameObject.SetActive(false);
		}

	}
    public void OpenStep(string name){
        // Passing End saves the Done flag, and it also hides every step unless one is named End.
        if(name.Equals("End")){
            PlayerPrefs.SetString("Tutorial","Done");
        }
        foreach (GameObject m in Steps){
			if(m.name.Equals(name)){
				m.SetActive(true);
			}
			else{
				m.SetActive(false);
			}
		}
    }
    public void setTutorial(string step, string obj){
    	foreach (GameObject m in Steps){
			if(m.name.Equals(step)){
				m.SetActive(true);
				foreach (GameObject k in Objects){
					if(k.name.Equals(obj)){
						// worldPositionStays false keeps the object's local layout values under
						// the new parent step.
						k.gameObject.transform.SetParent(m.transform, false);
					}
				}
			}
			else{
				m.SetActive(false);
			}
		}
    }
}
