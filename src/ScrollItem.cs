/*
 * Labels a list entry with its object name; removal destroys it immediately so the slider's
 * recount leaves it out.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollItem : MonoBehaviour {
    public Text indexText;
    public DynamicHorizontalSlider dynamicScrollView;
	void OnEnable()
	{
		indexText.text = transform.name;
	}
    public void OnRemoveMe()
    {
        DestroyImmediate(gameObject);
        dynamicScrollView.SetContentHeight();
    }
}
