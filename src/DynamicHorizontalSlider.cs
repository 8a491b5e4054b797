/*
 * Builds a horizontal list each time the component is enabled. It clears earlier clones, clones a
 * template item under the scroll content once per requested item, and then sets the content width
 * from the resulting child count.
 */
using UnityEngine;
using UnityEngine.UI;

public class DynamicHorizontalSlider : MonoBehaviour
{
    public int noOfItems;
    public GameObject item;
    public GridLayoutGroup gridLayout;
    public RectTransform scrollContent;
    public ScrollRect scrollRect;
    public Rect cellPos;
    void OnEnable()
    {
        InitializeList();
    }
    /// <summary>
    /// Destroy is deferred to the end of the frame, so the index loop still reaches every child;
    /// DetachChildren then sets the count to zero at once, so the new items and the width count
    /// start fresh.
    /// </summary>
    void ClearOldElement()
    {
        for (int i = 0; i < scrollContent.transform.childCount; i++)
        {
            Destroy(scrollContent.transform.GetChild(i).gameObject);
        }
        scrollContent.transform.DetachChildren();
    }
    public void SetContentHeight()
    {
        // Each child after the first adds 200 units, so 5 children give 800; the value is written
        // to the x size and y is kept.
        float scrollContentHeight = (scrollContent.transform.childCount - 1) * 200;
        Debug.Log("scrollContentHeight = " + scrollContentHeight);
        scrollContent.sizeDelta = new Vector2(scrollContentHeight, scrollContent.sizeDelta.y);
    }
    void InitializeList()
    {
        ClearOldElement();
        for (int i = 0; i < noOfItems; i++)
        {
            // Names run from "1" up to noOfItems, and ScrollItem shows them as labels.
            InitializeNewItem(string.Empty + (i + 1));
        }
        SetContentHeight();
    }
    void InitializeNewItem(string name)
    {
        GameObject newItem = Instantiate<GameObject>(item);
        // If the template is inactive, the name is set before the activation below, so the clone's
        // OnEnable sees it.
        newItem.name = name;
        newItem.transform.parent = scrollContent.transform;
        newItem.GetComponent<RectTransform>().rect.Set(cellPos.x, cellPos.y, cellPos.width, cellPos.height);
        newItem.SetActive(true);


    }
    // Use this for initialization
    void Start()
    {


        SetContentHeight();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
