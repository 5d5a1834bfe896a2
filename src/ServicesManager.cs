/*
 * Builds and holds the game's shared services, creating each concrete module on first Init and
 * exposing it through an interface. Init runs lazily from Start or from any public method, wiring
 * JSON into both storage modules and secure storage into purchases before connecting purchases.
 * Data is saved when the app pauses or quits.
 */
using System;
using System.Collections.Generic;
using Root;
using UnityEngine;

public class ServicesManager : Singleton<ServicesManager>
{
    [SerializeField]
    private string iapNoAdsID = "iapNoAdsID";

    [SerializeField]
    private string leaderBoardId = "LeaderBoard";

    /// <summary>
    /// Guards Init so the services are built and the purchase connection is opened only once.
    /// </summary>
    private bool isInit;

    public IDataService dataNormalService
    {
        get;private set;
    }

    public IDataService dataSecureService
    {
        get;private set;
    }

    public IJsonService jsonService
    {
        get;private set;
    }

    public ITimeService timeService
    {
        get;private set;
    }

    public IInAppPurchaseService iapService
    {
        get; private set;
    }

    /// <summary>
    /// SetRestorePurchaseActions replaces this whole dictionary, and RestorePurchase passes it to
    /// the purchase service.
    /// </summary>
    private Dictionary<string, Action<bool>> restorePurchaseAcions;

    public void Init()
    {
        if (isInit)
            return;

        isInit = true;
        
        InitBindingInjection();

        iapService.ConnectInit();

        // Starts empty; SetRestorePurchaseActions calls Init first, so this reset never overwrites
        // callbacks set later.
        restorePurchaseAcions = new Dictionary<string, Action<bool>>();

    }

    private void InitBindingInjection()
    {
        this.jsonService = new JsonDotNetModule();

        this.timeService= new TimeModule();

        this.dataNormalService = new PlayerPrefsModule(jsonService);

        this.dataSecureService = new SecurePlayerPrefsModule(jsonService);

        // Order matters because each constructor takes a service built above it: JSON before
        // storage, and secure storage before purchases.
        iapService = new UMInAppPurchaseModule(dataSecureService);

    }

    private void Start()
    {
        Init();
    }

    private void OnApplicationPause(bool isPaused)
    {
        if (isPaused)
        {
            SaveData();
        }

    }

    private void OnApplicationQuit()
    {
        SaveData();
    }

    public void SetRestorePurchaseActions(Dictionary<string,Action<bool>> callbacks)
    {
        Init();

        restorePurchaseAcions = callbacks;

    }

    public void RestorePurchase()
    {
        Init();

        iapService.RestorePurchase(restorePurchaseAcions);
    }

    public void SaveData()
    {
        Init();

        dataNormalService.Save();
        dataSecureService.Save();
    }

    public void ClearData()
    {
        Init();

        // Deletes every PlayerPrefs key directly, without going through either data service.
        UnityEngine.PlayerPrefs.DeleteAll();

    }


}
