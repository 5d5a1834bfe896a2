using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace AlienDemons.Data
{
    /// <summary>
    /// Field initializers give the values a brand-new player starts with.
    /// </summary>
    [System.Serializable]
    public class UserData {
        public bool isDoubleGold;
        public bool isBoughtPack1;
        public bool isBoughtPack2;
        public bool isBoughtPack3;
        public bool isBoughtAds;
        public bool isVibrate = true;
        public bool isBoughtUnlockContent;
        public bool isUnlockHard;

        public int GoldCount;
        public int DiamondCount = 20;
        public int SlotTowerCount = 1;
        public int SkillCount = 2;

        public string TimeStartGift = string.Empty;

        public List<int> CreepIDUnlocked = new List<int>();
        public List<int> TowerCanBuy = new List<int>();
        public List<TowerData> TowerUnlocked = new List<TowerData>();

        public List<bool> TutorialPassID = new List<bool>();
    }
    [System.Serializable]
    public class TowerData
    {
        public int IDPrefab;
        /// <summary>
        /// -1 means not in any confirm-screen slot; 0 and up is an index into the slot list.
        /// </summary>
        public int SlotNumber = -1;
        public int UnlockLevel;
        public int TimeSelected;
        public bool isBoughtFullLevel = false;

    }
    /// <summary>
    /// Everything kept between runs. Field initializers give a brand-new player: map 1 unlocked
    /// and not yet passed.
    /// </summary>
    [System.Serializable]
    public class Data
    {
        public List<MapData> ListMapDataUnlocked = new List<MapData> { new MapData() };
        public List<MapData> ListMapBonusUnlocked = new List<MapData>();
        public UserData ThisUserData = new UserData();
    }
    [System.Serializable]
    public class MapData
    {
        public int StarPass;
        /// <summary>
        /// -1 means the map has not been passed yet.
        /// </summary>
        public float TimePass = -1;
        public int TimePlayed;
    }
    /// <summary>
    /// Keeps Data in PlayerPrefs, binary-serialized under one key, so clearing the prefs (settings
    /// reset, clear all data) starts a new player.
    /// </summary>
    public class DataManager
    {
        private const string Key = "Data";
        private static DataManager _instance;

        public static DataManager Instance()
        {
            if (_instance == null)
            {
                _instance = new DataManager();
            }
            return _instance;
        }

        /// <summary>
        /// With nothing saved yet (first start) a new player's Data is returned.
        /// </summary>
        public Data LoadData()
        {
            string saved = PlayerPrefs.GetString(Key, string.Empty);
            if (saved == string.Empty)
            {
                return new Data();
            }
            using (MemoryStream stream = new MemoryStream(System.Convert.FromBase64String(saved)))
            {
                return (Data)new BinaryFormatter().Deserialize(stream);
            }
        }

        /// <summary>
        /// Overwrites the saved Data.
        /// </summary>
        public void SaveData(Data data)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, data);
                PlayerPrefs.SetString(Key, System.Convert.ToBase64String(stream.ToArray()));
            }
            PlayerPrefs.Save();
        }
    }
}
