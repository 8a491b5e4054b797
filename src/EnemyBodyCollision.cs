using UnityEngine;

public class EnemyBodyCollision : MonoBehaviour {
    public GameObject Enemy;
    public GameObject Player;
    public Enemy_Controller EC;
    public int Health;
	// Use this for initialization
	void Start ()
    {
        // Find returns null when no active object is named "Player".
        Player = GameObject.Find("Player");
        // Enemy must be assigned before Start runs, or this throws.
        EC = Enemy.GetComponent<Enemy_Controller>();
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}
}
