/*
 * Loads a gun table from an XML text resource in Awake and turns it into AllGuns, a list of gun
 * types that each hold their guns. readingData makes one GunType for each child of the document's
 * last child's last child, and readingGun fills one Gun from its named child elements. AllGuns
 * stays empty until Awake has run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Reads the gun table from CustomData/Guns: gun types ("Sniper", "Rifle"), each with its guns, their price and
/// their stats on a 0..100 scale. GunStore looks guns up here by type, then by name.
/// </summary>
public class GameDataReader : MonoBehaviour
{
    [Serializable]
    public class Gun
    {
        public string Name;
        public int Price;
        public string PriceType;
        public int Range;
        public int Clip;
        public int Damage;
        public int Accuracy;
    }

    [Serializable]
    public class GunType
    {
        public string Name;
        public List<Gun> listOfGuns = new List<Gun>();
    }

    public List<GunType> AllGuns = new List<GunType>();

    void Awake()
    {
        // Resources.Load returns null when no asset exists at that path, and reading .text on it
        // then throws.
        TextAsset textAsset = (TextAsset)Resources.Load("CustomData/Guns");
        readingData(textAsset.text);
    }

    private void readingData(string file)
    {
        XmlDocument xmldoc = new XmlDocument();
        // With no resolver, the XmlDocument does not fetch external resources such as DTDs while
        // loading.
        xmldoc.XmlResolver = null;
        xmldoc.LoadXml(file);
        // Gun types sit under the document's last child's last child.
        XmlNode mainNode = xmldoc.LastChild.LastChild;
        // The list is replaced rather than appended to, so a second call does not duplicate the
        // types.
        AllGuns = new List<GunType>();
        for (int i = 0; i < mainNode.ChildNodes.Count; i++)
        {
            XmlNode typeNode = mainNode.ChildNodes.Item(i);
            GunType type = new GunType();
            for (int j = 0; j < typeNode.ChildNodes.Count; j++)
            {
                XmlNode node = typeNode.ChildNodes.Item(j);
                // Child names other than name and gun are ignored; a type with no name element
                // keeps a null Name.
                if (node.Name == "name")
                {
                    type.Name = node.InnerText;
                }
                else if (node.Name == "gun")
                {
                    type.listOfGuns.Add(readingGun(node));
                }
            }
            // Types are kept in document order.
            AllGuns.Add(type);
        }
    }

    private Gun readingGun(XmlNode gunNode)
    {
        Gun gun = new Gun();
        for (int k = 0; k < gunNode.ChildNodes.Count; k++)
        {
            XmlNode node = gunNode.ChildNodes.Item(k);
            if (node.Name == "name")
            {
                gun.Name = node.InnerText;
            }
            else if (node.Name == "price")
            {
                // A missing element leaves its number at 0, while non-numeric text makes int.Parse
                // throw and stops the whole load.
                gun.Price = int.Parse(node.InnerText);
            }
            else if (node.Name == "price_type")
            {
                gun.PriceType = node.InnerText;
            }
            else if (node.Name == "range")
            {
                gun.Range = int.Parse(node.InnerText);
            }
            else if (node.Name == "clip")
            {
                gun.Clip = int.Parse(node.InnerText);
            }
            else if (node.Name == "damage")
            {
                gun.Damage = int.Parse(node.InnerText);
            }
            else if (node.Name == "accuracy")
            {
                gun.Accuracy = int.Parse(node.InnerText);
            }
        }
        return gun;
    }
}
