/*
 * Keeps an Inspector-assigned GameController reference and declares no behaviour.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

    public GameController GameC;
}
