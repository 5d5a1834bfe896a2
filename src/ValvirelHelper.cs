/*
 * Lazily creates the single persistent ValvirelPurchase object and registers either string or
 * integer purchase callbacks on it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ValvirelHelper
{
    private bool isInited;

    public ValvirelPurchase valvirel;

    public static ValvirelHelper instance = new ValvirelHelper();

    /// <summary>
    /// The SDK starts once: InitSdk shares isInited. A later call, from the shop of a reloaded
    /// menu, only hands the results to its new callbacks.
    /// </summary>
    public void InitSdk2(Action<string> success, Action<string> failed)
    {
        if (isInited)
        {
            valvirel.InitDelegate3(success, failed);
            return;
        }
        // Zero delay makes the Java SDK init run without waiting once the new component starts.
        ValvirelPurchase.delayTime = 0f;
        isInited = true;
        GameObject purchaseObject = GameObject.Find("ValvirelPurchase");
        // The object is created and callbacks registered only when no object with this name
        // exists; otherwise valvirel stays as it was.
        if (purchaseObject == null)
        {
            purchaseObject = new GameObject("ValvirelPurchase");
            purchaseObject.AddComponent<ValvirelPurchase>();
            // Keeps the object, and its callback routing, alive across scene loads.
            UnityEngine.Object.DontDestroyOnLoad(purchaseObject);
            valvirel = purchaseObject.GetComponent<ValvirelPurchase>();
            valvirel.InitDelegate3(success, failed);
        }
    }

    public void InitSdk(Action<int, int> callback)
    {
        // Unlike InitSdk2, a repeat call registers no new callback.
        if (isInited)
        {
            return;
        }
        isInited = true;
        GameObject purchaseObject = GameObject.Find("ValvirelPurchase");
        if (purchaseObject == null)
        {
            purchaseObject = new GameObject("ValvirelPurchase");
            purchaseObject.AddComponent<ValvirelPurchase>();
            UnityEngine.Object.DontDestroyOnLoad(purchaseObject);
            valvirel = purchaseObject.GetComponent<ValvirelPurchase>();
            valvirel.InitDelegate2(callback);
        }
    }
}
