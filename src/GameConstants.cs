/*
 * Wraps PlayerPrefs keys for kill counters and progress totals behind static getters and setters.
 * There are two sets of four kill counters, daily and lifetime. Creating an instance seeds any
 * missing counter to 0; the daily setters add a given amount, the lifetime setters add one, and
 * resetDailyPrefs zeroes the daily set. Cash, gold and level are only read here, and the
 * achievement rows compare them against their goals.
 */
using UnityEngine;

public class GameConstants
{

    /// <summary>
    /// Only missing keys are written, so constructing another instance never clears existing
    /// progress.
    /// </summary>
    public GameConstants()
    {

        if (!PlayerPrefs.HasKey("Daily_Deer_kills"))
            PlayerPrefs.SetInt("Daily_Deer_kills", 0);

        if (!PlayerPrefs.HasKey("Daily_Bear_kills"))
            PlayerPrefs.SetInt("Daily_Bear_kills", 0);

        if (!PlayerPrefs.HasKey("Daily_Rhino_kills"))
            PlayerPrefs.SetInt("Daily_Rhino_kills", 0);

        if (!PlayerPrefs.HasKey("Daily_Rabit_kills"))
            PlayerPrefs.SetInt("Daily_Rabit_kills", 0);


        if (!PlayerPrefs.HasKey("Game_Deer_kills"))
            PlayerPrefs.SetInt("Game_Deer_kills", 0);

        if (!PlayerPrefs.HasKey("Game_Bear_kills"))
            PlayerPrefs.SetInt("Game_Bear_kills", 0);

        if (!PlayerPrefs.HasKey("Game_Rhino_kills"))
            PlayerPrefs.SetInt("Game_Rhino_kills", 0);

        if (!PlayerPrefs.HasKey("Game_Rabit_kills"))
            PlayerPrefs.SetInt("Game_Rabit_kills", 0);

    }

    // DAILY

    public static int getDailyDeer()
    {
        return PlayerPrefs.GetInt("Daily_Deer_kills");
    }

    /// <summary>
    /// Adds inc to the stored count instead of replacing it; a negative inc subtracts.
    /// </summary>
    public static void setDailyDeer(int inc)
    {

        PlayerPrefs.SetInt("Daily_Deer_kills", getDailyDeer() + inc);

    }

    public static int getDailyBear()
    {
        return PlayerPrefs.GetInt("Daily_Bear_kills");   
    }
    public static void setDailyBear(int inc)
    {
        PlayerPrefs.SetInt("Daily_Bear_kills", getDailyBear() + inc);
    }

    public static int getDailyRhino()
    {
        return PlayerPrefs.GetInt("Daily_Rhino_kills");
    }
    public static void setDailyRhino(int inc)
    {
        PlayerPrefs.SetInt("Daily_Rhino_kills", getDailyRhino() + inc);
    }

    public static int getDailyRabit()
    {
        return PlayerPrefs.GetInt("Daily_Rabit_kills");
    }
    public static void setDailyRabit(int inc)
    {
        PlayerPrefs.SetInt("Daily_Rabit_kills", getDailyRabit() + inc);
    }

    public static void resetDailyPrefs()
    {
        // Adding the negated count brings each counter to zero, e.g. 7 plus -7 gives 0.
        setDailyBear(getDailyBear() * (-1));

        setDailyDeer(getDailyDeer() * (-1));

        setDailyRhino(getDailyRhino() * (-1));

        setDailyRabit(getDailyRabit() * (-1));

        // Also marks the shared DailyTaskAll entry as NotDone.
        PlayerPrefs.SetString("DailyTaskAll", "NotDone");
    }


    public static int getGameDeer()
    {
        return PlayerPrefs.GetInt("Game_Deer_kills");
    }

    /// <summary>
    /// Takes no argument and adds exactly one per call; achievement rows read the result through
    /// getGameDeer.
    /// </summary>
    public static void setGameDeer()
    {
        PlayerPrefs.SetInt("Game_Deer_kills", getGameDeer() + 1);
    }

    public static int getGameBear()
    {
        return PlayerPrefs.GetInt("Game_Bear_kills");
    }
    public static void setGameBear()
    {
        PlayerPrefs.SetInt("Game_Bear_kills", getGameBear() + 1);
    }

    public static int getGameRhino()
    {
        return PlayerPrefs.GetInt("Game_Rhino_kills");
    }
    public static void setGameRhino()
    {
        PlayerPrefs.SetInt("Game_Rhino_kills", getGameRhino() + 1);
    }

    public static int getGameRabit()
    {
        return PlayerPrefs.GetInt("Game_Rabit_kills");
    }
    public static void setGameRabit()
    {
        PlayerPrefs.SetInt("Game_Rabit_kills", getGameRabit() + 1);
    }



    /// <summary>
    /// This key is never written in this class; PlayerPrefs.GetInt returns 0 when it is absent.
    /// </summary>
    public static int getTotalCash()
    {
        return PlayerPrefs.GetInt("total_cash");
    }

    public static int getTotalGold()
    {
        return PlayerPrefs.GetInt("total_gold");
    }

    public static int getPlayerLevel()
    {
        return PlayerPrefs.GetInt("curr_lvl");
    }
}
