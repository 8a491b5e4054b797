/*
 * Downloads an XML games list when the component starts and saves links from it in PlayerPrefs.
 * Start waits for the download, then passes featured entries to ProcessIDS and ordinary entries to
 * ProcessGames. The three public methods only write to the log.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

//In the loadgame XML, add new games on top to show on first.

public class LoadXML: MonoBehaviour
{
    /// <summary>
    /// Numbers stored games from 1 and is never reset, so it keeps counting across entries.
    /// </summary>
    int counter;
    void OnEnable()
    {
    }

    public void ChangeOnClick()
    {
        Debug.Log("Change On Click");
    }

    public void ChangeText(string text)
    {
       Debug.Log("ChangeText =" +text);
    }

    public void AddTwo(int a, int b)
    {
        Debug.Log("AddTwo =" + (a+b));
    }

    IEnumerator Start() {
            string url = "https://moregames.example/MoreGames.xml";
            WWW www = new WWW(url);
            // Execution resumes here once the download has finished or failed.
            yield return www;

			if (www.error == null) {
				Debug.Log ("Loaded following XML " + www.data);
				XmlDocument xmlDoc = new XmlDocument ();
                // With no resolver, the parser fetches no external resources the document refers
                // to.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(www.data);

                XmlNodeList nodeS = xmlDoc.SelectNodes("MoreGames/FeaturedGame");
                ProcessIDS(nodes: nodeS);

                XmlNodeList nodes = xmlDoc.SelectNodes("MoreGames/Game");
                ProcessGames(nodes: nodes);

            } else {
				Debug.Log ("ERROR: " + www.error);
			}
    }

    void ProcessIDS(XmlNodeList nodes)
    {
        foreach (XmlNode node in nodes)
        {
            Debug.Log("AdmobBannerID = " + node.SelectSingleNode("PlayStoreLink").InnerText);
            // Featured entries share unnumbered keys, so if there are several, the last one wins.
            PlayerPrefs.SetString("PlayStoreLink", node.SelectSingleNode("PlayStoreLink").InnerText);
            PlayerPrefs.SetString("IconLink", node.SelectSingleNode("IconLink").InnerText);
        }
    }

    void ProcessGames(XmlNodeList nodes)
    {
        foreach (XmlNode node in nodes)
        {
            counter++;
            Debug.Log ("AdmobBannerID = " + node.SelectSingleNode ("PlayStoreLink").InnerText);
            // For example, the second Game node writes PlayStoreLink2 and IconLink2.
            PlayerPrefs.SetString("PlayStoreLink" + counter, node.SelectSingleNode("PlayStoreLink").InnerText);
            PlayerPrefs.SetString("IconLink" + counter, node.SelectSingleNode("IconLink").InnerText);
        }
    }

   
}
