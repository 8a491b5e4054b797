/*
 * Moves one wild animal around the NavMesh as a small state machine. Start sets the wander radius
 * from the saved series, tints deer, and launches move. move picks a NavMesh point through getPos,
 * waits, then clears isStop so that Update walks the animal there. Update switches the animation
 * and agent speed between idle and walk, and, once the static Alert flag is raised, between
 * charging and fleeing. Because Alert is static, raising it affects every Animal at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Animal : MonoBehaviour {

	/// <summary>
	/// All instances share this flag, and each Start resets it to false.
	/// </summary>
	public static bool Alert;
	public Animals TypeOfAnimal;
	private Animation anim;
	public bool isStop ;
	public string[] walkAnim;
	public string[] runAnim;
	public string[] idleAnim;
	public string attackAnim;
	public Vector3 currTarget;
	public NavMeshAgent agent;
	private NavMeshPath path;
	public float walkRadius = 5;
	public Material[] Mats;
	public SkinnedMeshRenderer Skin;
	public GameObject player;
	private GamePlayController GPC;
	int indexOfWalk;
	int indexOfRun;
	int indexOfIdle;
	public enum Animals{Deer,Bear,Rhino,Rabit}
	void Start(){
		GPC = FindObjectOfType<GamePlayController>();
		// The series key "rifle" gives a 30-unit wander radius and "shotgun" gives 15. Any other
		// value keeps the inspector value.
		if(PlayerPrefs.GetString("CurrentSeries")=="rifle") {
			walkRadius = 30;
		}
		else if(PlayerPrefs.GetString("CurrentSeries")=="shotgun"){
			walkRadius =15;
		}
		agent = gameObject.GetComponent<NavMeshAgent>();
		agent.updateRotation = true;
		Alert = false;
		path = agent.path;
		player = GameObject.FindWithTag ("Player");
		anim = GetComponent<Animation>();
		if(TypeOfAnimal.Equals(Animals.Deer)){
			Material[] currMats = Skin.materials;
			// Only slot 0 is swapped. Assigning the edited array back is what applies it to the
			// renderer.
			currMats[0]= Mats[Random.Range(0,Mats.Length)];
			Skin.materials = currMats;
		}
		StartCoroutine(move());
	}
	public Vector3 getPos(){
		NavMeshHit hit; 
		Vector3 finalPos;
		// This offset lies within walkRadius of zero. The branches below move it onto the animal
		// or the player; for any other series it stays around the world origin.
		Vector3 randomPos = Random.insideUnitSphere * walkRadius;
		if(PlayerPrefs.GetString("CurrentSeries")=="rifle") {
			randomPos += transform.position;
		}
		else if(PlayerPrefs.GetString("CurrentSeries")=="shotgun"){
			print ("Distance : " + Vector3.Distance(player.transform.position,transform.position));
			// Example: under shotgun with the player 50 units away, the point is sampled within 25
			// units of the player, which draws the animal toward them. Within 40 units it wanders
			// up to 15 units from itself.
			if(Vector3.Distance(player.transform.position,transform.position) > 40f ) {
				walkRadius = 25;
				randomPos += player.transform.position;
			}
			else{
				walkRadius = 15;
				randomPos += transform.position;
			}
		}

		// Snaps the point to the nearest NavMesh position within walkRadius, using area mask 1.
		// The call's result is not checked here.
		NavMesh.SamplePosition (randomPos, out hit, walkRadius, 1);
		finalPos = hit.position;
		return finalPos;
	}

	IEnumerator LetsChange(){
		if(Alert){
			yield return new WaitForSeconds(2);
			currTarget = getPos();
			agent.SetDestination(currTarget);
		}
		else{
		indexOfIdle = Random.Range(0,idleAnim.Length);
		indexOfWalk = Random.Range(0,walkAnim.Length);
		indexOfRun = Random.Range(0,runAnim.Length);
		isStop =false;
		currTarget = getPos();
		agent.SetDestination(currTarget);
		yield return new WaitForSeconds(5);
		isStop = true;
		}
	}
	IEnumerator move(){
		path = new NavMeshPath();
		currTarget = getPos();
		// A point with infinite x is treated as no NavMesh hit, and move restarts itself to try
		// another point.
		if(currTarget.x!=Mathf.Infinity){
			agent.SetDestination(currTarget);
			indexOfIdle = Random.Range(0,idleAnim.Length);
			indexOfWalk = Random.Range(0,walkAnim.Length);
			indexOfRun = Random.Range(0,runAnim.Length);
			// Alerted animals wait only 0.1 s before isStop clears. Calm ones wait 5 s, which
			// keeps them idle while isStop is true.
			if (Alert) {
				yield return new WaitForSeconds(0.1f);
			}
			else{
				yield return new WaitForSeconds(5);
			}
		isStop =false;
		}
		else
			StartCoroutine(move()); 
	}
	




	void Update(){
		// Bears and rhinos charge the player. Every other type flees to new points from getPos.
		if(Alert){
			if(TypeOfAnimal.Equals(Animals.Bear) || TypeOfAnimal.Equals(Animals.Rhino))
        	{
			agent.SetDestination(player.transform.position);
			if (!anim.IsPlaying (runAnim [indexOfRun])) {
					anim.clip = anim.GetClip (runAnim [indexOfRun]);
					anim.CrossFade (runAnim [indexOfRun]);
				}
			agent.acceleration = 2;
			agent.speed = Random.Range(2f,3f);
			// Within 3 units the agent stops, and starting the attack clip also starts game over
			// through GamePlayController.
			if(Vector3.Distance (gameObject.transform.position, player.transform.position) < 3f) {
					agent.acceleration = 60;
					agent.speed = 0;
						if(!anim.IsPlaying(attackAnim)){
							anim.CrossFade(attackAnim);
							StartCoroutine(GPC.OnGameOver());
						}
				}
			}
			else{
				if (!anim.IsPlaying (runAnim [indexOfRun])) {
											anim.clip = anim.GetClip (runAnim [indexOfRun]);
											anim.CrossFade (runAnim [indexOfRun]);
											agent.acceleration = 2;
											if(TypeOfAnimal.Equals(Animals.Deer))
												agent.speed = Random.Range(2.5f,3.5f);
											else if (TypeOfAnimal.Equals(Animals.Rabit))
												agent.speed = Random.Range(.5f,1.5f);
										}
										// Once within 2 units of the flee point, a new move picks
										// the next one.
										if(agent.remainingDistance < 2f)
											StartCoroutine(move());
			}
		}
		else{
		if(isStop){
			if(!anim.IsPlaying(idleAnim[indexOfIdle])){
				anim.clip = anim.GetClip(idleAnim[indexOfIdle]);
				anim.CrossFade(idleAnim[indexOfIdle]);
			}
			agent.acceleration = 60;
			agent.speed = 0;
		}
		else {
			if(!anim.IsPlaying(walkAnim[indexOfWalk])){
				anim.clip = anim.GetClip(walkAnim[indexOfWalk]);
				anim.CrossFade(walkAnim[indexOfWalk]);
		}
				agent.acceleration = 2;
				if(TypeOfAnimal.Equals(Animals.Bear))
				agent.speed = 1;
				else if (TypeOfAnimal.Equals(Animals.Rhino))
				agent.speed = 1;
				else if (TypeOfAnimal.Equals(Animals.Deer))
					agent.speed = .4f;
				else if (TypeOfAnimal.Equals(Animals.Rabit))
					agent.speed = 0.35f;
			// Arriving within 5 units switches the animal to idle. Because isStop is then true,
			// this branch does not run again until move clears it.
			if(agent.remainingDistance < 5f){
				isStop = true;	
				StartCoroutine(move());
			}
		}
		}
	}
}
