using UnityEngine;

public class FPSInputControllerMobile : MonoBehaviour
{
    /// <summary>
    /// Index of the player's current firing position; PlayerDamageController drops the missile blast at
    /// BlastPos[tempo].
    /// </summary>
    public int tempo;
}
