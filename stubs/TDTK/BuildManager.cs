// Stands in for the TDTK toolkit's BuildManager: buildable towers and the towers built on nodes.
using System.Collections.Generic;
using UnityEngine;

namespace TDTK
{
    public enum _TileStatus { Available }

    public class BuildInfo
    {
        public _TileStatus status;
        public Vector3 position;
        public PlatformTD platform;
    }

    public class PlatformTD : MonoBehaviour { }

    public class BuildManager : MonoBehaviour
    {
        private static BuildManager instance;
        // Kept by the toolkit itself, not set in a scene.
        internal List<UnitTower> towerList = new List<UnitTower>();
        internal List<UnitTower> builtTowers = new List<UnitTower>();
        public static UnitTower lastTowerBuilt;

        protected void Awake() { instance = this; }
        public static BuildManager GetInstance() { return instance; }

        public static void AddNewTower(UnitTower prefab)
        {
            if (GetIDfromPrefabID(prefab.prefabID) == -1) instance.towerList.Add(prefab);
        }

        public static int GetIDfromPrefabID(int prefabID)
        {
            return instance.towerList.FindIndex(t => t.prefabID == prefabID);
        }

        public static void BuildTowerImmediately(int ID, BuildInfo info, int pointerID, bool useRsc, bool isFreeBuild, bool canUpgrade, int level)
        {
            GameObject obj = Instantiate(instance.towerList[ID].gameObject, info.position, Quaternion.identity);
            UnitTower tower = obj.GetComponent<UnitTower>();
            tower.level = level;
            tower.canUpgrade = canUpgrade;
            tower.isFreeBuild = isFreeBuild;
            instance.builtTowers.Add(tower);
            lastTowerBuilt = tower;
        }

        public void UnbuildTowerAtNode(Vector3 pos, bool sell)
        {
            foreach (UnitTower t in builtTowers.ToArray())
                if (t.transform.position == pos) t.UnBuild(sell);
        }

        public void UnbuilAllCurrentTowers()
        {
            foreach (UnitTower t in builtTowers.ToArray()) t.UnBuild(false);
        }

        public void UnBuildAllCurrentFreeBuildTowers()
        {
            foreach (UnitTower t in builtTowers.ToArray())
                if (t.isFreeBuild) t.UnBuild(false);
        }
    }
}
