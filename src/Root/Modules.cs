using System;
using System.Collections.Generic;
using UnityEngine;

namespace Root
{
    public class JsonDotNetModule : IJsonService
    {
    }

    public class TimeModule : ITimeService
    {
    }

    /// <summary>
    /// Data kept in PlayerPrefs; saving writes the prefs out.
    /// </summary>
    public class PlayerPrefsModule : IDataService
    {
        public PlayerPrefsModule(IJsonService jsonService)
        {
        }

        public void Save()
        {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// The secure data service; it keeps its data in the same PlayerPrefs.
    /// </summary>
    public class SecurePlayerPrefsModule : IDataService
    {
        public SecurePlayerPrefsModule(IJsonService jsonService)
        {
        }

        public void Save()
        {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// In-app purchases. The store holds no purchases for this player, so a restore reports every
    /// product as not purchased.
    /// </summary>
    public class UMInAppPurchaseModule : IInAppPurchaseService
    {
        private bool isConnected;

        public UMInAppPurchaseModule(IDataService dataService)
        {
        }

        public void ConnectInit()
        {
            isConnected = true;
        }

        /// <summary>
        /// Answers only once connected: every callback gets false (not purchased).
        /// </summary>
        public void RestorePurchase(Dictionary<string, Action<bool>> callbacks)
        {
            if (!isConnected)
                return;

            foreach (Action<bool> callback in callbacks.Values)
            {
                callback(false);
            }
        }
    }
}
