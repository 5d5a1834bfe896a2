/*
 * Scene-inspection and UI-patching helpers reached through the shared static instance. The path
 * loggers climb a Transform's parents to build a root-first path. They log it for every active
 * GameObject or for each descendant of a given Transform. The other methods find an object by name
 * with GameObject.Find or take it directly. They then hide it, rewrite its Text or TextMeshPro
 * label, copy a sprite or attach a Text child, and most return quietly when the object or
 * component is missing.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PrintHelper
{
    public static PrintHelper instance = new PrintHelper();

    /// <summary>
    /// Prepends each level while climbing, so the result reads root first with the seed string at
    /// the end: seeding "==/" on Btn under Panel under Canvas gives "/Canvas/Panel/Btn==/".
    /// Recursion stops at the root's null parent.
    /// </summary>
    public void GetParentNames(Transform tran, ref string name)
    {
        if (tran == null)
        {
            return;
        }
        name = "/" + tran.gameObject.name + name;
        GetParentNames(tran.parent, ref name);
    }

    public void FindAllUI()
    {
        Debug.Log("__++++++++++++");
        // Finds only active objects in loaded scenes, so inactive UI is not logged.
        GameObject[] allObjects = UnityEngine.Object.FindObjectsOfType<GameObject>();
        for (int i = 0; i < allObjects.Length; i++)
        {
            string path = "==/";
            GetParentNames(allObjects[i].transform, ref path);
            Debug.Log(path);
        }
    }

    /// <summary>
    /// Depth-first: logs each child's full path, then recurses into it; obj itself is not logged.
    /// </summary>
    public void FindAllUIByTranform(Transform obj)
    {
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            string path = "==/";
            GetParentNames(obj.transform.GetChild(i), ref path);
            Debug.Log(path);
            FindAllUIByTranform(obj.transform.GetChild(i));
        }
    }

    public void HideByName(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target)
        {
            target.SetActive(false);
        }
    }

    public void ReplaceTextBuyToGet(string name)
    {
        ReplaceTextBuyToGetByObj(GameObject.Find(name));
    }

    public void ReplaceTextBuyToGetByObj(GameObject obj)
    {
        if (obj != null)
        {
            // Takes the first Text on obj or any descendant, so only one label is rewritten.
            Text label = obj.GetComponentInChildren<Text>();
            if (label != null)
            {
                string content = label.text;
                // Only these three casings change; mixed forms like "bUY" stay, and substrings
                // change too, so "Buyer" becomes "Geter".
                content = content.Replace("BUY", "GET");
                content = content.Replace("buy", "get");
                content = content.Replace("Buy", "Get");
                label.text = content;
            }
        }
    }

    public void ReplaceTextBuyToGetByObjs(GameObject[] objs)
    {
        foreach (GameObject obj in objs)
        {
            ReplaceTextBuyToGetByObj(obj);
        }
    }

    public void HideButtonImage(string name)
    {
        HideButtonImageObj(GameObject.Find(name));
    }

    public void HideButtonImageObj(GameObject obj)
    {
        if (obj != null)
        {
            Image image = obj.GetComponent<Image>();
            if (image != null)
            {
                // Disables just this renderer; the object and its children stay active.
                image.enabled = false;
            }
        }
    }

    public void changeText(string name, string text)
    {
        // Routes to the TextMeshPro variant, not the legacy Text one.
        changeTextSmall(GameObject.Find(name), text);
    }

    public void changeTextOrigin(GameObject obj, string text)
    {
        if (obj != null)
        {
            Text label = obj.GetComponent<Text>();
            if (label != null)
            {
                label.text = text;
            }
        }
    }

    public void changeTextSmall(GameObject obj, string text)
    {
        if (obj != null)
        {
            TextMeshProUGUI label = obj.GetComponent<TextMeshProUGUI>();
            if (label != null)
            {
                label.text = text;
            }
        }
    }

    /// <summary>
    /// Copies sourceObj's sprite onto targetObj. Both objects must carry an Image.
    /// </summary>
    public void ReplaceImage(GameObject targetObj, GameObject sourceObj)
    {
        if (targetObj != null && sourceObj != null)
        {
            Image target = targetObj.GetComponent<Image>();
            Image source = sourceObj.GetComponent<Image>();
            if (target != null && source != null)
            {
                target.sprite = source.sprite;
            }
        }
    }

    public void AddGetText(GameObject obj)
    {
        if (obj != null)
        {
            Image image = obj.GetComponent<Image>();
            if (image)
            {
                // Blacks out the image so the white label added below stands out.
                image.color = Color.black;
            }
        }
        GameObject textObject = new GameObject("text");
        Text label = textObject.AddComponent<Text>();
        // Lets clicks pass through the label to the object underneath.
        label.raycastTarget = false;
        label.text = "Get";
        label.fontSize = 24;
        label.color = Color.white;
        label.font = Font.CreateDynamicFontFromOSFont("Arial", 16);
        label.alignment = TextAnchor.MiddleCenter;
        label.rectTransform.sizeDelta = new Vector2(50f, 30f);
        // worldPositionStays false keeps the 50x30 size and zero local position relative to obj.
        textObject.transform.SetParent(obj.transform, false);
    }

    public void AddPriceText(string objName, string text)
    {
        AddPriceText(GameObject.Find(objName), text);
    }

    public void AddPriceText(GameObject obj, string text)
    {
        if (obj != null)
        {
            // The child name acts as a marker, so repeat calls add no second label and leave an
            // existing label's text unchanged.
            Transform existing = obj.transform.Find("ValvirelPriceText");
            if (existing != null)
            {
                return;
            }
            GameObject textObject = new GameObject("ValvirelPriceText");
            Text label = textObject.AddComponent<Text>();
            label.text = text;
            label.color = Color.white;
            label.fontSize = 18;
            label.alignment = TextAnchor.MiddleCenter;
            label.rectTransform.sizeDelta = new Vector2(200f, 36f);
            // Set before parenting; with worldPositionStays false the label lands 30 units below
            // obj's pivot.
            label.rectTransform.localPosition = new Vector3(0f, -30f, 0f);
            textObject.transform.SetParent(obj.transform, false);
            label.font = Font.CreateDynamicFontFromOSFont("Arial", 18);
        }
    }
}
