using System.Collections.Generic;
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
}
