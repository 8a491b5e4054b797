/*
 * Runs a gun shop screen. Start seeds PlayerPrefs defaults for each gun's purchase status and for
 * the current gun type and name, then shows that gun. getDataForGun is the central path: it
 * switches the sniper/rifle tab, finds the gun in GunData.AllGuns by category and then by name,
 * and fills the name, price, price icon, stat bars, image and buy button. buyGun then acts on the
 * state left by the last lookup (Name, priceType, TypeOfGun and the shown price text): it charges
 * cash or gold through GameController, reports the result in a popup, or equips the gun. Ownership
 * is kept in PlayerPrefs under "<gun>_status", "CurrentGunType", "CurrentGunName" and
 * "<type>_Gun".
 */
using UnityEngine;
using UnityEngine.UI;
public class GunStore : MonoBehaviour
{
    [Header("\tUI")]
    [Space(10)]
    public Text CurrentGunName;                              //Gun name text
    public Text CurrentGunPrice;                             //Gun price text
    public Image priceIcon;                                  //Gun price type sprite                          
    public Sprite cashIcon;
    public Sprite goldIcon;
    public Button buyBtn;                                     //Gun Button for buy / equip
    public Sprite buySprite;
    public Sprite equipSprite;
    public Sprite equippedSprite;
    public AudioClip clicksound;
    public GameObject RifleContent;
    public GameObject SniperContent;
    public GameDataReader GunData;
    public GameController GC;
    /// <summary>
    /// priceType, priceOfGun, Name and TypeOfGun are written by getDataForGun and read by buyGun,
    /// so buyGun always acts on the gun shown last.
    /// </summary>
    public string priceType;
    public string priceOfGun;
    public string Name;
    public string TypeOfGun;
    [Header("\tUI Values")]
    [Space(10)]
    public Image rangeBar;
    public Image clipBar;
    public Image accuracyBar;
    public Image damageBar;
    public Image GunImg;
    /// <summary>
    /// Each sprite's name must equal a gun name in GunData, because it keys both the shown image
    /// and the "&lt;name&gt;_status" PlayerPrefs entry.
    /// </summary>
    public Sprite[] GunSprites;
    public Sprite selected;
    public Sprite unselected;
    public Button RifleGuns;
    public Button SniperGuns;

    /// <summary>
    /// Plays only when the "Sounds" preference is exactly "True"; a missing key reads as an empty
    /// string, so sound stays off. Needs an AudioSource on this object.
    /// </summary>
    public void sounds()
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(clicksound);
        }
    }

    private void Start()
    {
        // Both lookups take the first active instance in the scene; buyGun needs GC to be found.
        GunData = FindObjectOfType<GameDataReader>();
        GC = FindObjectOfType<GameController>();
        foreach (Sprite item in GunSprites)
        {
            // Only missing keys are seeded, so guns already bought or equipped keep their status
            // across launches.
            if (!PlayerPrefs.HasKey(item.name + "_status"))
            {
                PlayerPrefs.SetString(item.name + "_status", "unpurchased");
            }
        }
        if (!PlayerPrefs.HasKey("CurrentGunType"))
        {
            PlayerPrefs.SetString("CurrentGunType", "Sniper");
        }

        if (!PlayerPrefs.HasKey("CurrentGunName"))
        {
            PlayerPrefs.SetString("CurrentGunName", "M 107");
        }

        // On first run this shows the "Sniper" category with "M 107" selected.
        getDataForGun(PlayerPrefs.GetString("CurrentGunType"), PlayerPrefs.GetString("CurrentGunName"));
    }

    /// <summary>
    /// Any string other than "Sniper" or "Rifle" does nothing; each tab opens on a fixed first gun
    /// of its category.
    /// </summary>
    public void openGunType(string gunType)
    {
        if (gunType.Equals("Sniper"))
        {
            PlayerPrefs.SetString("CurrentGunType", "Sniper");
            openGunName("M 107");
        }else if (gunType.Equals("Rifle"))
        {
            PlayerPrefs.SetString("CurrentGunType", "Rifle");
            openGunName("AK 47");
        }
    }

    public void openGunName(string gunName)
    {
        // Uses the stored type, so it relies on Start or openGunType having set "CurrentGunType"
        // first.
        getDataForGun(PlayerPrefs.GetString("CurrentGunType"), gunName);
    }
    // Update is called once per frame
    void Update()
    {
    }

    public void getDataForGun(string gunType, string gunName)
    {
        TypeOfGun = gunType;
        // The type is stored before the lookup, so it changes even if no gun in GunData matches.
        PlayerPrefs.SetString("CurrentGunType", TypeOfGun);
        Name = gunName;
      
        // An unknown type leaves both tab contents and tab sprites as they were.
        if (TypeOfGun.Equals("Sniper"))
        {
            SniperContent.SetActive(true);
            RifleContent.SetActive(false);
            SniperGuns.image.sprite = selected;
            RifleGuns.image.sprite = unselected;
        }
        else if (TypeOfGun.Equals("Rifle"))
        {
            SniperContent.SetActive(false);
            RifleContent.SetActive(true);
            SniperGuns.image.sprite = unselected;
            RifleGuns.image.sprite = selected;
        }


        var gunData = GunData.AllGuns;
        for (int i = 0; i < gunData.Count; i++)
        {
            // Category entries are matched by their Name against the type string, then guns inside
            // by name; if nothing matches, the shown values stay as they were.
            if (gunData[i].Name.Equals(gunType))
            {
                var gunsData = gunData[i].listOfGuns;
                for (int l = 0; l < gunsData.Count; l++)
                {
                    if (gunsData[l].Name.Equals(gunName))
                    {
                        var gun = gunsData[l];
                        CurrentGunName.text = gun.Name;
                        CurrentGunPrice.text = gun.Price.ToString();
                        priceOfGun = gun.Price.ToString();
                        // A price type other than "cash" or "gold" keeps the previous icon, but
                        // priceType is still overwritten.
                        if (gun.PriceType.Equals("cash"))
                        {
                            priceIcon.sprite = cashIcon;
                        }else if (gun.PriceType.Equals("gold"))
                        {
                            priceIcon.sprite = goldIcon;
                        }
                        priceType = gun.PriceType;
                        // Stats are read as percentages: a Range of 75 gives 0.75 fill.
                        // Image.fillAmount clamps to 0..1, so values above 100 show a full bar.
                        rangeBar.fillAmount = (gun.Range * 1.0f) / 100.0f;
                        clipBar.fillAmount = (gun.Clip * 1.0f) / 100.0f; ;
                        damageBar.fillAmount = (gun.Damage * 1.0f) / 100.0f; ;
                        accuracyBar.fillAmount = (gun.Accuracy * 1.0f) / 100.0f; ;
                        foreach (Sprite item in GunSprites)
                        {
                            if(item.name == Name)
                            {
                                GunImg.sprite = item;
                                print(PlayerPrefs.GetString("CurrentGunName")+" Gun Name : "+ Name);
                                // Any status other than "unpurchased" counts as owned; an owned
                                // gun shows "equipped" only when it is the saved CurrentGunName,
                                // otherwise "equip".
                                if(PlayerPrefs.GetString(item.name+"_status") == "unpurchased")
                                {
                                    buyBtn.GetComponent<Image>().sprite = buySprite;
                                }else if(PlayerPrefs.GetString("CurrentGunName") == item.name)
                                {
                                    buyBtn.GetComponent<Image>().sprite = equippedSprite;
                                }
                                else
                                {
                                    buyBtn.GetComponent<Image>().sprite = equipSprite;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void buyGun()
    {
        // The price comes from the displayed text, so int.Parse throws if that text is not a plain
        // integer.
        if (PlayerPrefs.GetString(Name + "_status") == "unpurchased")
        {
            if (priceType.Equals("cash"))
            {
                // GC.buyFromCash returns whether the purchase went through; only then is the gun
                // marked bought.
                if (GC.buyFromCash(int.Parse(CurrentGunPrice.text)))
                {
                    // cash Enough, Unlock Gun
                    GameObject popObj = Instantiate(GC.popup);
                    popObj.GetComponent<PopUp>().setPopUp("Congratulations!", "You have successfully purchased\n" + CurrentGunName.text, "OK", "ok");
                    // Passing false keeps the popup's own local layout under the GameController's
                    // transform instead of its world position.
                    popObj.transform.SetParent(GC.gameObject.transform, false);
                    PlayerPrefs.SetString(CurrentGunName.text + "_status", "purchased");
                    // Also records that at least one gun of this category has been bought.
                    PlayerPrefs.SetString(TypeOfGun + "_Gun", "Unlocked");
                    buyBtn.GetComponent<Image>().sprite = equipSprite;
                    
                    // cash not Enough, Popup not enough cash and notify 
                }
                else
                {

                    GameObject popObj = Instantiate(GC.popup);
                    popObj.name = "NotEnoughCash";
                    popObj.GetComponent<PopUp>().setPopUp("Not Enough Cash", "You have insufficient 'Cash'!\nBuy Some Cash from Store.", "Store", "nocash");
                    popObj.gameObject.transform.SetParent(GC.gameObject.transform, false);
                    buyBtn.GetComponent<Image>().sprite = buySprite;
                }
            }else if (priceType.Equals("gold"))
            {
                if (GC.buyFromGold(int.Parse(CurrentGunPrice.text)))
                {
                    // gold Enough, Unlock Gun
                    GameObject popObj = Instantiate(GC.popup);
                    popObj.GetComponent<PopUp>().setPopUp("Congratulations!", "You have successfully purchased\n" + CurrentGunName.text, "OK", "ok");
                    popObj.transform.SetParent(GC.gameObject.transform, false);
                    PlayerPrefs.SetString(CurrentGunName.text + "_status", "purchased");
                    buyBtn.GetComponent<Image>().sprite = equipSprite;
                    PlayerPrefs.SetString(TypeOfGun + "_Gun", "Unlocked");
                }
                else
                {
                    GameObject popObj = Instantiate(GC.popup);
                    popObj.name = "NotEnoughGold";
                    popObj.GetComponent<PopUp>().setPopUp("Not Enough Gold", "You have insufficient 'Gold'!\nDo you want to purchase Gold Packs?", "Store", "nogold");
                    popObj.gameObject.transform.SetParent(GC.gameObject.transform, false);
                    buyBtn.GetComponent<Image>().sprite = buySprite;
                }
            }
        }else if (PlayerPrefs.GetString("CurrentGunName") == CurrentGunName.text)
        {
            GameObject popObj = Instantiate(GC.popup);
            popObj.name = "NotEnoughGold";
            popObj.GetComponent<PopUp>().setPopUp("Already Equiped", CurrentGunName.text+" is already equiped", "OK", "ok");
            popObj.gameObject.transform.SetParent(GC.gameObject.transform, false);
            buyBtn.GetComponent<Image>().sprite = equippedSprite;
        }else
        {
            // Equipping stores "equiped" as status and makes this gun the saved current gun; the
            // previous gun's status entry is left unchanged.
            PlayerPrefs.SetString(CurrentGunName.text + "_status", "equiped");
            buyBtn.GetComponent<Image>().sprite = equippedSprite;
            PlayerPrefs.SetString("CurrentGunName", CurrentGunName.text);
        }
    }
}
