using UnityEngine;

public class Enemy_Controller : MonoBehaviour
{
    /// <summary>
    /// Called for each enemy body when the missile strike lands.
    /// </summary>
    public void Die()
    {
        Destroy(gameObject);
    }
}
