/*
 * Keeps one Facebook SDK component alive across scenes and sends gameplay App Events through it.
 * Awake keeps the first instance and makes it persist across scene loads, destroys any later copy,
 * and then calls Init. Init starts the SDK with InitCallback and OnHideUnity, or logs an app
 * activation at once if the SDK is already up. Most Log methods return early off mobile platforms,
 * pass the measured number as the event's value and put names such as the map in a parameter
 * dictionary.
 */
#define UNITY_4_4_OR_NEWER

using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class FbTracking : MonoBehaviour
{

    static FbTracking _instance;

    public FbTracking()
    {
    }

    /// <summary>
    /// Returns null until an instance's Awake has run.
    /// </summary>
    public static FbTracking Instance()
    {
        return _instance;
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
            // Returning here keeps the duplicate from calling Init a second time or marking itself
            // persistent.
            return;
        }
        DontDestroyOnLoad(gameObject);
        Init();
    }

    private void Init()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// The SDK calls this when its UI hides or shows the game; a timeScale of 0 stops time-scaled
    /// updates until it is set back to 1.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Sends eventName with no value and a single parameter; unlike the Log methods, it has no
    /// platform check.
    /// </summary>
    public void PushEventFbTracking(string eventName, string paramName, string param)
    {
        FB.LogAppEvent(eventName, null, new Dictionary<string, object>
        {
            {paramName, param}
        });
    }

    public void LogUseSkillEvent(string nameSkill, string mapName, float timeInMap)
    {
        if(!Application.isMobilePlatform){
            return;
        }
        var parameters = new Dictionary<string, object>();
        parameters["skill_name"] = nameSkill;
        parameters["map_name"] = mapName;
        FB.LogAppEvent("skill_event_time_in_map",timeInMap,parameters);
    }

    /// <summary>
    /// All three events share one dictionary, so each carries the same map name and end status.
    /// Only the value changes: hp base, then completion time, then play count.
    /// </summary>
    public void LogCompletedMapEvent(string mapName, string endStatus, int hpBase, float timeCompleted, int numberTimePlayed)
    {
        if(!Application.isMobilePlatform){
            return;
        }
        var parameters = new Dictionary<string, object>();
        parameters["map_name"] = mapName;
        parameters["end_status"] = endStatus;
        FB.LogAppEvent("completed_event_hp_base",hpBase,parameters);
        FB.LogAppEvent("completed_event_time_completed", timeCompleted, parameters);
        FB.LogAppEvent("completed_event_number_of_time_completed", numberTimePlayed, parameters);
    }

    public void LogPlayMapEvent(int IDMap, string mapName, int timePlayed)
    {
        if(!Application.isMobilePlatform){
            return;
        }
        // The map id goes in as an int parameter, and timePlayed becomes the event's value.
        var parameters = new Dictionary<string, object>();
        parameters["map_name"] = mapName;
        parameters["id_map"] = IDMap;
        FB.LogAppEvent("begin_map_event_number_of_time",timePlayed, parameters);
    }

    public void LogUnlockTowerEvent(string TowerName, int level, string currentMap, float currentGold)
    {
        if(!Application.isMobilePlatform){
            return;
        }
        var parameters = new Dictionary<string, object>();
        parameters["tower_name"] = TowerName;
        parameters["tower_level"] = level;
        parameters["map_name"] = currentMap;
        // The gold amount is sent as the event's value, and the tower's name, level and map go in
        // as parameters.
        FB.LogAppEvent("unlock_tower_event_current_gold",currentGold,parameters);
    }

    public void LogWatchAdsEvent()
    {
    }

    public void LogSpentCreditEvent()
    {
    }
}
