using UnityEngine;
using System.Collections;

/// <summary>
/// Runs a hunt in the GamePlay scene: the pause state, the pause menu's replay and main buttons, and the end of
/// the game, which hands the result to the menu scene through the "GameStatus" pref.
/// </summary>
public class GamePlayController : MonoBehaviour
{
    // Static so the menu's result screen can clear it; GameUp sets it back to false on Collect or Continue.
    public static bool isOver;

    // The pause menu prefab, opened on pause; each of its buttons destroys it.
    public GameObject pauseMenu;

    bool isPaused;

    public bool getPauseStatus()
    {
        return isPaused;
    }

    public void setPauseStatus(bool pause)
    {
        isPaused = pause;
        Time.timeScale = pause ? 0 : 1;
        if (pause)
        {
            Instantiate(pauseMenu);
        }
    }

    public void pauseButtonsAction(string action)
    {
        if (action.Equals("replay"))
        {
            Application.LoadLevel("GamePlay");
        }
        else if (action.Equals("main"))
        {
            Application.LoadLevel(1);
        }
    }

    /// <summary>
    /// Started by a charging animal: the attack plays for two seconds before the game ends.
    /// </summary>
    public IEnumerator OnGameOver()
    {
        yield return new WaitForSeconds(2);
        GameOver();
    }

    public void GameOver()
    {
        // Runs once per game, however many attacks or bullets end it.
        if (isOver)
        {
            return;
        }
        isOver = true;
        PlayerPrefs.SetString("GameStatus", "GameOver");
        // The menu scene opens the result panel for "GameOver" in GameController.Start.
        Application.LoadLevel(1);
    }
}
