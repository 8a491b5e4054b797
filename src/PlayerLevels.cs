/*
 * Looks up XP data for the player's current level from the "CustomData/PlayerLevels" XML at Start.
 * It finds the entry named "xp_" plus the saved "curr_lvl" and copies its "xp_need" and
 * "player_level" values into public fields for other scripts to read.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using UnityEngine.UI;


public class PlayerLevels : MonoBehaviour
{

    private int size;
    /// <summary>
    /// Both fields stay at 0 until Start runs, and stay 0 if no entry matches.
    /// </summary>
    public int xpNeeded;
    public int levelNo;

    private void checkFileExists(string file)
    {
        if (System.IO.File.Exists(getPath(file) + ".xml"))
        {
            readingData(System.IO.File.ReadAllText(getPath(file) + ".xml"));
        }
    }
    private string getPath(string name)
    {
        return Application.persistentDataPath + name;
    }
    private string GetiPhoneDocumentsPath()
    {
        string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
        path = path.Substring(0, path.LastIndexOf('/'));
        return path + "/Documents";
    }

    void Start()
    {

		TextAsset textAsset = (TextAsset)Resources.Load("CustomData/PlayerLevels");
		readingData(textAsset.text);
    }

    private void readingData(string file)
    {
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.LoadXml(file); // load the file.
        XmlNode mainNode = xmldoc.LastChild.LastChild;
        int Childnode = mainNode.ChildNodes.Count;
        for (int i = 0; i < Childnode; i++)
        {
            XmlNode subMainNode = mainNode.ChildNodes.Item(i);
            // With curr_lvl at 5, this matches an element named "xp_5". A missing key reads as 0
            // and matches "xp_0". If several entries match, the last one wins.
            if (subMainNode.Name.Equals("xp_"+PlayerPrefs.GetInt("curr_lvl").ToString()))
            {
                for (int x = 0; x < subMainNode.ChildNodes.Count; x++)
                {

                    XmlNode subChildNode2 = subMainNode.ChildNodes.Item(x);
                    // Child elements with any other name are ignored.
                    if (subChildNode2.Name == "xp_need")
                    {
                        xpNeeded = int.Parse(subChildNode2.InnerText);
                    }
                    else if (subChildNode2.Name == "player_level")
                    {
                        levelNo = int.Parse(subChildNode2.InnerText);
                    }
                }
            }
            
        }
    }
}
