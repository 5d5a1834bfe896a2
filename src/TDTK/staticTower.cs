/*
 * Places one preset tower at this object's position through the BuildManager, after delayTime
 * seconds. It builds whenever the object is enabled and not flagged to wait, and BuildTower starts
 * the same build on request. The build clears any tower at that node, registers the tower prefab,
 * and builds it at the given level with the upgrade flag. It keeps the built tower so UnBuildTower
 * can remove it later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TDTK;

namespace TDTK
{
    public class staticTower : MonoBehaviour
    {
        public TowerMapData data;
        public PlatformTD _platform;
        public int level;
        public bool isCanUpgrade;
        private UnitTower _unitTower;
        [HideInInspector]
        public bool isWaitForPuzzleTurn;
        public float delayTime = 1f;

        // Use this for initialization
        void Start()
        {


        }
        private void OnEnable()
        {
            if (!isWaitForPuzzleTurn)
                BuildTower();
        }
        private IEnumerator BuildThisTower()
        {
            yield return MathUtils.GetWaitForSeconds(delayTime);
            // With no platform assigned, the first PlatformTD found in the scene is used.
            if (_platform == null)
            {
                _platform = FindObjectOfType<PlatformTD>();
            }
            BuildInfo info = new BuildInfo();
            info.status = _TileStatus.Available;
            info.position = transform.localPosition;
            info.platform = _platform;
            BuildManager.GetInstance().UnbuildTowerAtNode(info.position, false);
            BuildManager.AddNewTower(data._UnitTower);
            int id = BuildManager.GetIDfromPrefabID(data._UnitTower.prefabID);
            BuildManager.BuildTowerImmediately(id, info, -1, false, true, isCanUpgrade, level);
            _unitTower = BuildManager.lastTowerBuilt;
        }
        public void BuildTower()
        {
            StartCoroutine(BuildThisTower());
        }
        public void UnBuildTower()
        {
            if (_unitTower != null)
            {
                _unitTower.UnBuild(false);
            }
        }
    }
}
