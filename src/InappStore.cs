/*
 * Fills the in-app store screen from an XML resource and switches between its pack panels. Start
 * loads the CustomData/Inapp text asset, readingData parses it into four pack arrays and writes
 * each pack's value and dollar price into the UI Text slots at the same position, and then the
 * cash panel is shown. Three seconds later UpdatePrices overwrites labels with localized prices
 * from the Android purchase manager's inventory, pairing each label's GameObject name with a
 * product SKU. showPack acts as the tab switch, keyed by GameObject and Button names.
 */
using System.IO;
using System;
using System.Xml;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
 
public class InappStore : MonoBehaviour {
	private int total_packs;
	private int total_cash_packs;
	private int total_featured_packs;
	private int total_offer_packs;
	private int total_gold_packs;
	
	public GameController GC;
	/// <summary>
	/// Panels toggled by showPack, which picks one by comparing its GameObject name.
	/// </summary>
	public GameObject[] packs;
	
	public AudioClip clicksound;
	
	/// <summary>
	/// Tab buttons, highlighted when their name equals the panel name passed to showPack.
	/// </summary>
	public Button[] Btns;
	public Sprite selected;
	public Sprite unselected;
	
	/// <summary>
	/// Labels whose GameObject names must equal store SKUs to be updated by UpdatePrices; each
	/// needs a Text component.
	/// </summary>
	public GameObject[] PriceText;
	
	[System.Serializable]
	public class cash_UI {
		public Text UI_value;
		public Text UI_price;
	}
	[System.Serializable]
	public class gold_UI {
		public Text UI_value;
		public Text UI_price;
	}
	[System.Serializable]
	public class offer_UI {
		public Text UI_value;
		public Text UI_price;
	}
	[System.Serializable]
	public class featured_UI {
		public Text UI_value;
		public Text UI_price;
	}
	
	/// <summary>
	/// These UI arrays are indexed by pack position in the XML, so each needs at least as many
	/// entries as its XML group has packs.
	/// </summary>
	[Space(10)]
	[Header("	Cash Packs UI")]
	[Space(10)]
	public cash_UI[] CashUI;
	[Space(10)]
	[Header("	Gold Packs UI")]
	[Space(10)] 
	public gold_UI[] GoldUI;
	[Space(10)]
	[Header("	Offers Packs UI")]
	[Space(10)] 
	public offer_UI[] OfferUI;
	[Space(10)]
	[Header("	Featured Packs UI")]
	[Space(10)]
	public featured_UI[] FeaturedUI;
	
	[Space(10)]
	[Header("	Cash Packs")]
	[Space(10)]
	private cash_packs[] cash;
	[Space(10)]
	[Header("	Gold Packs")]
	[Space(10)]
	private gold_packs[] gold;
	[Space(10)]
	[Header("	Offers Packs")]
	[Space(10)]
	private offer_packs[] offer;
	[Space(10)]
	[Header("	Featured Packs")]
	[Space(10)]
	private featured_packs[] featured;

	public void sounds(){
		
		// Plays only when the stored string is exactly "True"; a missing key returns an empty
		// string and stays silent. Needs an AudioSource on this GameObject.
		if(PlayerPrefs.GetString("Sounds").Equals("True")){
			GetComponent<AudioSource>().PlayOneShot(clicksound);
		}
	}
	
	[Serializable]    
	public class cash_packs{
		public string _id {get; set; }
		public string _value {get; set; }
		public string _price	{get; set; }
	}
	[Serializable]    
	public class gold_packs{
		public string _id {get; set; }
		public string _value {get; set; }
		public string _price	{get; set; }
	}
	[Serializable]    
	public class offer_packs{
		public string _id {get; set; }
		public string _value {get; set; }
		public string _price	{get; set; }
	}
	[Serializable]    
	public class featured_packs{
		public string _id {get; set; }
		public string _value {get; set; }
		public string _price	{get; set; }
	}
	
	public void Start () {
		GC = FindObjectOfType(typeof(GameController)) as GameController;
		GC =  GC.GetComponent<GameController>();
		
		// Resources paths omit the file extension and are relative to a Resources folder.
		TextAsset asd  =  Resources.Load("CustomData/Inapp") as TextAsset;
		

		readingData(asd.text);
		showPack("CashPacks");
		
		
		// Runs once, three seconds after Start, not on every frame.
		Invoke("UpdatePrices",3f);
	}
	
	public void UpdatePrices(){
		
		foreach (GoogleProductTemplate tpl in SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.Products){
			
			
			
			Debug.Log(tpl.Title);
			Debug.Log(tpl.OriginalJson);
			
			
			foreach(GameObject price in PriceText){

				// A product updates every label named after its SKU; labels with no matching SKU
				// keep their XML price.
				if(price.name  == tpl.SKU){
					Debug.Log("Sku name "+tpl.SKU);
					price.GetComponent<Text>().text = 	tpl.LocalizedPrice; 
				}

			}
		
		}
		
		
		
	}
	
	
	public void showPack(string name){

		foreach(GameObject packss in packs){
			
			// Exactly the panels named like the argument end up active, so showPack("CashPacks")
			// hides every other panel.
			if(packss.name == name){
				packss.SetActive(true);
			}else{
				packss.SetActive(false);
			}
		}
		
		foreach(Button btn in Btns){
			
			if(btn.name == name){
				btn.image.sprite = selected;
			}else{
				btn.image.sprite = unselected;
			}
		}
	}
	
	private void checkFileExists(string file){
		// getPath adds no separator, so the name should begin with a slash; the .xml extension is
		// appended here.
		if (File.Exists(getPath(file)+".xml")){
			
			readingData( File.ReadAllText(getPath(file)+".xml") );
		}
	}
	
	private string getPath (string name) {
		return Application.persistentDataPath + name;
	}

	private string GetiPhoneDocumentsPath() {
		// Drops the last five characters, then everything from the last slash, e.g. "/a/b/c/Data"
		// becomes "/a/b/c", then "/a/b", returned as "/a/b/Documents".
		string path = Application.dataPath.Substring(0,Application.dataPath.Length - 5);
		path = path.Substring(0, path.LastIndexOf('/'));
		return path  +  "/Documents";
	}
	
	//reading the XML text into the pack variables and UI
	private void readingData (string file) {
		
		XmlDocument doc = new XmlDocument();
		// Without a resolver, external DTDs or entities named in the XML are not fetched.
		doc.XmlResolver = null;
		 
        doc.LoadXml(file);
		
		// The pack groups must be children of the last child of the document's last node, e.g.
		// cash_packs inside an element that is itself the last child of the root element.
		XmlNode root = doc.LastChild.LastChild; 
		
		int  total = root.ChildNodes.Count;
		
		total_packs = total;
		
		for(int i=0; i<total_packs; i++){
			
			XmlNode pack = root.ChildNodes.Item(i); 
			
			// Groups with other names are ignored; a repeated group name rebuilds the array and
			// replaces the earlier one.
			if(pack.Name == "cash_packs"){
				
				total_cash_packs = pack.ChildNodes.Count;
				cash = new cash_packs[total_cash_packs];

				for(int j=0; j<total_cash_packs; j++){
					
					XmlNode data = pack.ChildNodes.Item(j);
					
					int totalData = data.ChildNodes.Count;
					
					cash[j] = new cash_packs();
					
					// Only id, price and value children are read in any order; a missing one
					// leaves its property null and its UI text unchanged.
					for(int k=0; k<totalData; k++){
						XmlNode obj = data.ChildNodes.Item(k);
						
						if(obj.Name == "id"){
							cash[j]._id = obj.InnerText.ToString();
						}else if(obj.Name == "price"){
							cash[j]._price = obj.InnerText.ToString();
							
							// The price text is shown after a dollar sign as written, e.g. 0.99
							// becomes "$0.99".
							CashUI[j].UI_price.text = "$"+cash[j]._price;
							
						}else if(obj.Name == "value"){
							cash[j]._value = obj.InnerText.ToString();
							
							CashUI[j].UI_value.text = cash[j]._value;
						}
						
					}
				}
				

				
			}else if(pack.Name == "gold_packs"){
				
				total_gold_packs = pack.ChildNodes.Count;
				gold = new gold_packs[total_gold_packs];

				for(int j=0; j<total_gold_packs; j++){
					
					XmlNode data = pack.ChildNodes.Item(j);
					
					int totalData = data.ChildNodes.Count;
					
					gold[j] = new gold_packs();
					
					for(int k=0; k<totalData; k++){
						XmlNode obj = data.ChildNodes.Item(k);
						
						if(obj.Name == "id"){
							gold[j]._id = obj.InnerText.ToString();
						}else if(obj.Name == "price"){
							gold[j]._price = obj.InnerText.ToString();
							
							GoldUI[j].UI_price.text = "$"+gold[j]._price;
							
						}else if(obj.Name == "value"){
							gold[j]._value = obj.InnerText.ToString();
							
							GoldUI[j].UI_value.text = gold[j]._value;
						}
						
					}
				}
				

				
			}else if(pack.Name == "offer_packs"){
				
				total_offer_packs = pack.ChildNodes.Count;
				offer = new offer_packs[total_offer_packs];

				for(int j=0; j<total_offer_packs; j++){
					
					XmlNode data = pack.ChildNodes.Item(j);
					
					int totalData = data.ChildNodes.Count;
					
					offer[j] = new offer_packs();
					
					for(int k=0; k<totalData; k++){
						XmlNode obj = data.ChildNodes.Item(k);
						
						if(obj.Name == "id"){
							offer[j]._id = obj.InnerText.ToString();
						}else if(obj.Name == "price"){
							offer[j]._price = obj.InnerText.ToString();
							
							OfferUI[j].UI_price.text = "$"+offer[j]._price;
							
						}else if(obj.Name == "value"){
							offer[j]._value = obj.InnerText.ToString();
							
							OfferUI[j].UI_value.text = offer[j]._value;
						}
						
					}
				}
				

				
			}else if(pack.Name == "featured_packs"){
				
				total_featured_packs = pack.ChildNodes.Count;
				featured = new featured_packs[total_featured_packs];

				for(int j=0; j<total_featured_packs; j++){
					
					XmlNode data = pack.ChildNodes.Item(j);
					
					int totalData = data.ChildNodes.Count;
					
					featured[j] = new featured_packs();
					
					for(int k=0; k<totalData; k++){
						XmlNode obj = data.ChildNodes.Item(k);
						
						if(obj.Name == "id"){
							featured[j]._id = obj.InnerText.ToString();
						}else if(obj.Name == "price"){
							featured[j]._price = obj.InnerText.ToString();
							
							FeaturedUI[j].UI_price.text = "$"+featured[j]._price;
							
						}else if(obj.Name == "value"){
							featured[j]._value = obj.InnerText.ToString();
							
							FeaturedUI[j].UI_value.text = featured[j]._value;
						}
						
					}
				}
				

				
			}

		}
		
	}
}
