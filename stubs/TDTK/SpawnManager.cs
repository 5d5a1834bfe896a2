// Stands in for the TDTK toolkit's SpawnManager: the level's waves and their sub-waves.
using System.Collections.Generic;
using UnityEngine;

namespace TDTK
{
    public class SpawnManager : MonoBehaviour
    {
        public static SpawnManager instance;
        public List<Wave> waveList = new List<Wave>();

        protected void Awake() { instance = this; }
    }

    [System.Serializable]
    public class Wave
    {
        public List<SubWave> subWaveList = new List<SubWave>();
    }

    [System.Serializable]
    public class SubWave
    {
        public GameObject unit;
    }
}
