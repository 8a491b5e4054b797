/*
 * Tracks the player's health, which drops by Damage when an object tagged EnemyBullet collides,
 * and mirrors it on the health bar. It also spends health packs and missiles, whose counts are
 * kept in PlayerPrefs. A missile strike lands three seconds after launch and kills every object
 * tagged EnemyBody. Each frame, Update recomputes the health-pack indicator and the missile button
 * from the stored counts.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerDamageController : MonoBehaviour
{
    public Image HealthBar;

    public GamePlayController gameplaycontroller;

    public FPSInputControllerMobile fps;

    bool isHealth;
    public GameObject HP;
    public Text Missile;

    public Button MissileButton;
    public GameObject Blast;
    public Transform[] BlastPos;
    public AudioSource source;
    public AudioClip[] Clip;
    public float PlayerHealth = 100;
    public float Damage = 10f;
    bool isPlayerdead;
    void Start()
    {
        Missile.text = PlayerPrefs.GetInt("Missile").ToString();
    }

    void Update()
    {
        CheckHP();
        CheckMissile();
    }

    private void OnCollisionEnter(Collision collision)
    {
        Debug.Log("Collision Name =" + collision.transform.name);
        if (collision.transform.tag == "EnemyBullet")
        {
            PlayerHealth = PlayerHealth - Damage;
            // Fill is health over 100, so one hit from 100 with Damage 10 gives 90 and a fill of
            // 0.9.
            HealthBar.fillAmount = (PlayerHealth * 1f) / 100f;
            // The flag makes GameOver run only once, even though later bullets keep lowering
            // health.
            if (PlayerHealth <= 0 && isPlayerdead == false)
            {
                isPlayerdead = true;
                Debug.Log("Game Over");
                gameplaycontroller.GameOver();
            }
        }
    }

    public void ResetPlayerHealth()
    {
        if (PlayerPrefs.GetInt("Healthpack") > 0)
        {
            PlayerHealth = 100;
            HealthBar.fillAmount = 1;
            PlayerPrefs.SetInt("Healthpack", PlayerPrefs.GetInt("Healthpack") - 1);
        }
    }
    public void MissileShoot()
    {
        // The button is disabled before the count check, so a tap with no missiles still turns it
        // off until CheckMissile runs next frame.
        MissileButton.interactable = false;
        if (PlayerPrefs.GetInt("Missile") > 0)
        {

            PlayerPrefs.SetInt("Missile", PlayerPrefs.GetInt("Missile") - 1);
            Missile.text = PlayerPrefs.GetInt("Missile").ToString();
            if (PlayerPrefs.GetString("Sounds").Equals("True"))
            {
                source.clip = Clip[0];
                source.Play();
            }
            // The method is invoked by name, so renaming EnemyDeath also breaks the IsInvoking
            // check in CheckMissile.
            Invoke("EnemyDeath", 3f);
        }
    }
    public void EnemyDeath()
    {
        GameObject[] someObjects = GameObject.FindGameObjectsWithTag("EnemyBody");

        foreach (GameObject someObject in someObjects)
        {
            Debug.Log("Name =" + someObject.transform.name);
            if (someObject != null)
                someObject.GetComponent<Enemy_Controller>().Die();

        }
        // fps.tempo must be a valid index into BlastPos.
        GameObject e = Instantiate(Blast, BlastPos[fps.tempo].position, Quaternion.identity) as GameObject;
        if (PlayerPrefs.GetInt("Missile") > 0)
        {
            MissileButton.interactable = true;
        }
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            source.clip = Clip[1];
            source.Play();
        }
        Destroy(e, 3.0f);
    }
    public void ArmourAvail()
    {

    }
    public void CheckHP()
    {
        if (PlayerPrefs.GetInt("Healthpack") > 0)
        {
            // The indicator shows only below half health, for example at a fill of 0.4.
            if (HealthBar.fillAmount < 0.5f)
            {
                HP.SetActive(true);
            }
            else
            {
                HP.SetActive(false);
            }
        }
        else
        {
            HP.SetActive(false);
        }
    }
    public void CheckMissile()
    {
        // The button state is recomputed every frame from the stored missile count, and stays off
        // while a strike is on its way.
        MissileButton.interactable = (PlayerPrefs.GetInt("Missile") > 0 && !IsInvoking("EnemyDeath") ? true : false);
    }
}
