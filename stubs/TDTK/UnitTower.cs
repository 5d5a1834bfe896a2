// Stands in for the TDTK toolkit's UnitTower: a tower type with one stats entry per level.
using System.Collections.Generic;
using UnityEngine;

namespace TDTK
{
    public enum _TowerType { Arrow, SlowTower, Support }

    [System.Serializable]
    public class UnitStat
    {
        public float damageMax, aoeRadius, range, stunTime, slowEffect, buffDamage, costShop;
    }

    public class UnitTower : Unit
    {
        public int prefabID;
        public _TowerType type;
        public List<UnitStat> stats = new List<UnitStat>();
        public int level;
        public bool canUpgrade, isFreeBuild;

        // A level past the last entry reads the last one, so a maxed tower shows its final stats.
        private UnitStat Stat(int lv) { return stats[Mathf.Clamp(lv, 0, stats.Count - 1)]; }

        public float GetDamageMaxWithLevel(int lv) { return Stat(lv).damageMax; }
        public float GetAOERadius(int lv) { return Stat(lv).aoeRadius; }
        public float GetRange(int lv) { return Stat(lv).range; }
        public float GetStunTime(int lv) { return Stat(lv).stunTime; }
        public float GetSlowEffect(int lv) { return Stat(lv).slowEffect; }
        public float GetBuffDamge(int lv) { return Stat(lv).buffDamage; }
        public float GetCostShop(int lv) { return Stat(lv).costShop; }

        public void UnBuild(bool sell)
        {
            BuildManager.GetInstance().builtTowers.Remove(this);
            Destroy(gameObject);
        }
    }
}
