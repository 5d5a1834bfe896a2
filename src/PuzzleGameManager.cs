/*
 * Shows and builds groups of preset towers, one group per game wave, driven by the tower-defence
 * wave events. Awake hides every group after the first and flags its towers to wait, so only group
 * 0 builds itself when enabled. Each new-wave event runs a coroutine that reveals and builds the
 * group matching curWave, then advances curWave. Each wave-cleared event queues the group built
 * before. When the next group's flag asks for it, the handler also resets gold, unbuilds all
 * towers and hides the queued groups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TDTK;

    public class PuzzleGameManager : MonoBehaviour
    {
        public ListStaticTowers[] staticTowerWavesList;
        /// <summary>
        /// Counts new-wave events; the first only moves it from 0 to 1, so group i is built on wave
        /// event i+1.
        /// </summary>
        private int curWave = 0;

        private List<ListStaticTowers> listWavesWaitClear = new List<ListStaticTowers>();

        private void Awake()
        {
            // Starts at 1: group 0's towers stay unflagged, so their own OnEnable builds them.
            for (int i = 1; i < staticTowerWavesList.Length; i++)
            {
                staticTower[] staticTowers = staticTowerWavesList[i].staticTowers;
                foreach (staticTower item in staticTowers)
                    item.isWaitForPuzzleTurn = true;
                HideTowerWave(staticTowers);
            }
        }
        // Use this for initialization
        void Start()
        {
            
        }

        private void OnEnable()
        {
            TDTK.TDTK.onNewWaveE += TDTK_onNewWaveE;
            TDTK.TDTK.onWaveClearedE += TDTK_onWaveClearedE;
        }

        private void OnDisable()
        {
            TDTK.TDTK.onNewWaveE -= TDTK_onNewWaveE;
            TDTK.TDTK.onWaveClearedE -= TDTK_onWaveClearedE;
        }

        private void HideTowerWave(staticTower[] staticTowers)
        {
            if (staticTowers.Length > 0)
            {
                // Turns off the first tower's parent, which hides the whole group only if all its
                // towers share that parent.
                staticTowers[0].transform.parent.gameObject.SetActive(false);
            }
        }

        private void ShowTowerWave(staticTower[] staticTowers)
        {
            if (staticTowers.Length > 0)
                staticTowers[0].transform.parent.gameObject.SetActive(true);
        }

        private void TDTK_onWaveClearedE(int waveID)
        {
            if (staticTowerWavesList != null && curWave > 0 && curWave < staticTowerWavesList.Length)
            {
                // index is the group before the current one. For example, with curWave 2, group 1
                // is queued and group 2's flag decides whether to wipe.
                int index = curWave - 1;
                if (staticTowerWavesList[curWave].isClearLastWave)
                {
                    ResourceManager.SetRscGold(0);
                    listWavesWaitClear.Add(staticTowerWavesList[index]);
                    BuildManager.GetInstance().UnbuilAllCurrentTowers();
                    for (int i = 0; i < listWavesWaitClear.Count; i++)
                    {
                        HideTowerWave(listWavesWaitClear[i].staticTowers);
                    }
                    listWavesWaitClear.Clear();
                }
                else
                    listWavesWaitClear.Add(staticTowerWavesList[index]);
            }
        }

        private void TDTK_onNewWaveE(int waveID)
        {
            StartCoroutine(BuildNewTowerWave());
        }
        private IEnumerator BuildNewTowerWave()
        {
            if (staticTowerWavesList != null && curWave > 0 && curWave < staticTowerWavesList.Length)
            {
                // The range check runs before this wait and curWave++ after it, so in this branch
                // curWave changes half a second after the event.
                yield return MathUtils.GetWaitForSeconds(0.5f);
                staticTower[] curWaveTowers = staticTowerWavesList[curWave].staticTowers;
                ShowTowerWave(curWaveTowers);
                for (int j = 0; j < curWaveTowers.Length; j++)
                {
                    curWaveTowers[j].BuildTower();
                }
            }
            curWave++;
        }
    }

    [System.Serializable]
    public class ListStaticTowers
    {
        public staticTower[] staticTowers;
        public bool isClearLastWave = true;

        public ListStaticTowers()
        {
            isClearLastWave = true;
        }
    }
