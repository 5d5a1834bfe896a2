// Stands in for the TDTK tower-defense toolkit: its static game events, raised by the host.
using System;
using System.Collections.Generic;

namespace TDTK
{
    public static class TDTK
    {
        public static event Action<bool> onGameOverE;
        public static event Action<int> onLifeE;
        public static event Action<int> onNewWaveE;
        public static event Action<int> onWaveClearedE;
        public static event Action<int> onNewSubaveE;
        public static event Action<UnitTower> onTowerStartConstructE;
        public static event Action<UnitTower> onTowerConstructingE;
        public static event Action<UnitTower> onTowerUpgradingE;
        public static event Action<UnitTower> onTowerSellingE;
        public static event Action<UnitCreep> onCreepDestroyedE;
        public static event Action<UnitCreep> onCreepDestinationE;
        /// <summary>Each resource's change, gold first.</summary>
        public static event Action<List<int>> onRscChangedE;

        public static void OnGameOver(bool playerWon) { onGameOverE?.Invoke(playerWon); }
        public static void OnLife(int value) { onLifeE?.Invoke(value); }
        public static void OnNewWave(int waveID) { onNewWaveE?.Invoke(waveID); }
        public static void OnWaveCleared(int waveID) { onWaveClearedE?.Invoke(waveID); }
        public static void OnNewSubWave(int waveID) { onNewSubaveE?.Invoke(waveID); }
        public static void OnTowerStartConstruct(UnitTower tower) { onTowerStartConstructE?.Invoke(tower); }
        public static void OnTowerConstructing(UnitTower tower) { onTowerConstructingE?.Invoke(tower); }
        public static void OnTowerUpgrading(UnitTower tower) { onTowerUpgradingE?.Invoke(tower); }
        public static void OnTowerSelling(UnitTower tower) { onTowerSellingE?.Invoke(tower); }
        public static void OnCreepDestroyed(UnitCreep creep) { onCreepDestroyedE?.Invoke(creep); }
        public static void OnCreepDestination(UnitCreep creep) { onCreepDestinationE?.Invoke(creep); }
        public static void OnRscChanged(List<int> valueChangedList) { onRscChangedE?.Invoke(valueChangedList); }
    }
}
