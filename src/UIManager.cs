using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level screen header: the chosen season, the series and the saved level.
/// </summary>
public class UIManager : MonoBehaviour
{
    public Text seasonText;
    public Text seriesText;
    public Text levelText;

    public void DrawUI(string season, string series, int level)
    {
        seasonText.text = season;
        seriesText.text = series;
        levelText.text = level.ToString();
    }
}
