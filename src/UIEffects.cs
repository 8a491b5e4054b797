/*
 * Plays cash, gold or energy particle effects on request. Update stops gold and cash after about
 * one second of accumulated frame time, and energy has no timer here. Enabling the component stops
 * all three.
 */
using UnityEngine;

public class UIEffects : MonoBehaviour {
    public ParticleSystem CashEffect;
    public ParticleSystem GoldEffect;
    public ParticleSystem EnergyEffect;
    private bool isGoldEffect;
    private bool isCashEffect;
    private float timerCash;
    private float timerGold;
	// Use this for initialization
	void Start () {
	
	}
    void OnEnable(){
        CashEffect.Stop();
        GoldEffect.Stop();
        EnergyEffect.Stop(true);
    }
	// Update is called once per frame
	void Update () {
        if (isGoldEffect)
        {
            timerGold+=Time.deltaTime;
            // The timer resets only when it runs out, so the next Show starts a fresh one-second
            // window.
            if (timerGold >= 1.0f) {
              timerGold = 0;
              GoldEffect.Stop();
              isGoldEffect=false;
            } 
        }
        if (isCashEffect)
        {
            timerCash += Time.deltaTime;
            if (timerCash >= 1.0f)
            {
                timerCash = 0;
                CashEffect.Stop();
                isCashEffect = false;
            }
        }
	}
    public void Show(string typeOfEffect)
    {
        // Matching is exact and case-sensitive, so an unknown string plays nothing. A repeat call
        // while an effect is running does not reset its timer, so it still stops one second after
        // the first call.
        if (typeOfEffect.Equals("gold"))
        {
            GoldEffect.Play();
            isGoldEffect = true;
        }
        if (typeOfEffect.Equals("cash"))
        {
            CashEffect.Play();
            isCashEffect = true;
        }
        if (typeOfEffect.Equals("energy"))
        {
            EnergyEffect.Play(true);
        }
    }
}
