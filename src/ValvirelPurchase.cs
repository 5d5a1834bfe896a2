/*
 * Unity-side bridge to a static Java class. Price, product and order calls are forwarded through
 * AndroidJavaClass.CallStatic, and OnPurchaseSuccess and OnPurchaseFailed dispatch results by
 * payMethod. Every Java call needs androidInstance, which Start assigns.
 */
using System;
using UnityEngine;

/// <summary>
/// Behaviour of the persistent "ValvirelPurchase" object. It forwards calls to the Java
/// PurchaseHelper class and routes purchase results to whichever callback set was registered last.
/// </summary>
public class ValvirelPurchase : MonoBehaviour
{
    private AndroidJavaClass androidInstance;

    private bool inited;

    private Action<int, int> intCallback;

    private Action<string> successCallback3;

    private Action<string> failedCallback3;

    public static float delayTime;

    /// <summary>
    /// Stays 1 until a delegate set is registered; while it is 1, purchase results reach no
    /// callback.
    /// </summary>
    private int payMethod = 1;

    public static ValvirelPurchase instance = null;

    private void Start()
    {
        instance = this;
        Debug.Log("ValvirelPurchase Start.");
        if (inited)
        {
            return;
        }
        androidInstance = new AndroidJavaClass("com.midavik.valvirel.PurchaseHelper");
        // Invoke calls init by name after delayTime seconds.
        Invoke("init", delayTime);
    }

    private void init()
    {
        androidInstance.CallStatic("initSdk");
    }

    public void checkOrders()
    {
        androidInstance.CallStatic("checkOrders");
    }

    public string getI18nPrice(string productId)
    {
        return androidInstance.CallStatic<string>("getI18nPrice", productId);
    }

    public string getI18nPriceI(int productId)
    {
        return androidInstance.CallStatic<string>("getI18nPrice", productId.ToString());
    }

    public string getI18nPriceGold(int productId)
    {
        // Queries the id shifted up by five: 1 asks for "6".
        return androidInstance.CallStatic<string>("getI18nPrice", (productId + 5).ToString());
    }

    public string getI18nPriceCash(int productId)
    {
        // Queries the id shifted down by one: 1 asks for "0".
        return androidInstance.CallStatic<string>("getI18nPrice", (productId - 1).ToString());
    }

    public int getProductValue(string productId)
    {
        return androidInstance.CallStatic<int>("getProductValue", productId);
    }

    /// <summary>
    /// Only logs; no order is placed.
    /// </summary>
    public void Pay()
    {
        Debug.Log("ValvirelPurchase Pay.");
    }

    public void InitDelegate3(Action<string> success, Action<string> failed)
    {
        successCallback3 = success;
        failedCallback3 = failed;
        // Switches routing to the string callbacks, replacing any integer routing set earlier.
        payMethod = 3;
    }

    public void InitDelegate2(Action<int, int> callback)
    {
        intCallback = callback;
        payMethod = 2;
    }

    public void Pay(string productId)
    {
        Debug.Log("ValvirelPurchase Pay " + productId);
        androidInstance.CallStatic("order", productId);
    }

    public void Exit()
    {
        androidInstance.CallStatic("exit");
    }

    public void Pay(int productId)
    {
        Pay(productId.ToString());
    }

    public void OnPurchaseSuccess(string productId)
    {
        if (payMethod == 3)
        {
            successCallback3(productId);
        }
        else if (payMethod == 2)
        {
            // Result code 1 means success; the id must parse as an integer, or int.Parse throws
            // before the callback runs.
            intCallback(1, int.Parse(productId));
        }
    }

    public void OnPurchaseFailed(string productId)
    {
        if (payMethod == 3)
        {
            failedCallback3(productId);
        }
        else if (payMethod == 2)
        {
            // Code 2 reports failure with the same parsed id.
            intCallback(2, int.Parse(productId));
        }
    }
}
