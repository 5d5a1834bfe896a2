/*
 * Reveals a level's puzzle layout one wave group at a time, driven by TDTK wave events. Init shows
 * the first PuzzleWave, hides the others and marks their staticTowers as waiting. On each new-wave
 * event it waits half a second, shows the group at curWave, builds that group's towers, activates
 * its obstacles and unbuilds towers on their spots, then advances curWave. On each wave-cleared
 * event it queues the previous group, and when the upcoming group has isClearLastWave it zeroes
 * gold, unbuilds all towers and hides every queued group.
 */
using TDTK;
using UnityEngine;

public class PuzzleGameManager2 : MonoBehaviour
{
    /// <summary>
    /// Set in Init and used by the static OnRestartLevel to reach the live manager.
    /// </summary>
    public static PuzzleGameManager2 instance;

    public PuzzleWave[] waves;
    /// <summary>
    /// Index of the next group to reveal. BuildNewTowerWave increments it on every new-wave event,
    /// even when nothing is shown, so with three groups the first event only moves it from 0 to 1,
    /// the second reveals group 1 and the third reveals group 2.
    /// </summary>
    private int curWave;
    /// <summary>
    /// Previously revealed groups whose hiding waits for a group marked isClearLastWave; at that
    /// point they are all hidden together and the list is emptied.
    /// </summary>
    private System.Collections.Generic.List<PuzzleWave> listWavesWaitClear = new System.Collections.Generic.List<PuzzleWave>();

	#region MonoBehaviours

	private void Awake()
	{
        this.Init();
    }
	
    private void Init()
    {
        instance = this;
        curWave = 0;

        // Group 0 is visible from the start, and because the wave handlers act only while curWave
        // is above zero, its towers are not built by them.
        if (waves.Length > 0) ShowWave(waves[0].waveParentObject);
        for (int i = 1; i < waves.Length; i++)
        {
            staticTower[] staticTowers = GetComponentsFromChildren<staticTower>(waves[i].waveParentObject);
            // Later groups' towers are flagged while the group is still active, because
            // GetComponentsInChildren skips inactive objects by default.
            for (int j = 0; j < staticTowers.Length; j++) staticTowers[j].isWaitForPuzzleTurn = true;
            HideWave(waves[i].waveParentObject);
        }
    }

	private void Start() 
	{
		
	}

    #endregion
    
    static public void OnRestartLevel()
	{
		if(instance != null)
        {
            // Free-built towers are removed before Init restores the start-of-level visibility and
            // sets curWave back to 0.
            BuildManager.GetInstance().UnBuildAllCurrentFreeBuildTowers();

            instance.Init();
        }
	}

	private void OnEnable()
	{
        // Subscribing here and unsubscribing in OnDisable ties the TDTK handlers to the
        // component's enabled state.
        TDTK.TDTK.onNewWaveE += TDTK_onNewWaveE;
        TDTK.TDTK.onWaveClearedE += TDTK_onWaveClearedE;
    }
	
	private void OnDisable()
	{
        TDTK.TDTK.onNewWaveE -= TDTK_onNewWaveE;
        TDTK.TDTK.onWaveClearedE -= TDTK_onWaveClearedE;
    }

	#region Business

	void HideWave(GameObject waveParentObj)
	{
        waveParentObj.SetActive(false);
    }

    void ShowWave(GameObject waveParentObj)
    {
        waveParentObj.SetActive(true);
    }

    void HideTowerWave(staticTower[] staticTowers)
    {
        if (staticTowers.Length > 0) staticTowers[0].transform.parent.gameObject.SetActive(false);
    }

    void ShowTowerWave(staticTower[] staticTowers)
    {
        if (staticTowers.Length > 0) staticTowers[0].transform.parent.gameObject.SetActive(true);
    }

    #endregion

    #region Listener

    private void TDTK_onWaveClearedE(int waveID)
    {
        // At this point curWave - 1 is the group revealed most recently and curWave is the one the
        // next wave will reveal.
        if (waves != null && (curWave > 0 && curWave < waves.Length))
        {
            int lastWaveIndex = curWave - 1;

            // Example: if group 1 has the flag false and group 2 has it true, clearing at curWave
            // 1 queues group 0 only; clearing at curWave 2 queues group 1, zeroes gold, unbuilds
            // towers, and hides groups 0 and 1.
            if (waves[curWave].isClearLastWave)
            {
                ResourceManager.SetRscGold(0);

                listWavesWaitClear.Add(waves[lastWaveIndex]);

                BuildManager.GetInstance().UnbuilAllCurrentTowers();

                for (int i = 0; i < listWavesWaitClear.Count; i++)
                    HideWave(listWavesWaitClear[i].waveParentObject);

                listWavesWaitClear.Clear();
            }
            else listWavesWaitClear.Add(waves[lastWaveIndex]);
        }
    }

    private void TDTK_onNewWaveE(int waveID)
    {
        StartCoroutine(BuildNewTowerWave());
    }

    private System.Collections.IEnumerator BuildNewTowerWave()
    {
        if (waves != null && (curWave > 0 && curWave < waves.Length))
        {
            // curWave advances only after this wait, so a wave-cleared event fired during the half
            // second still sees the old index.
            yield return MathUtils.GetWaitForSeconds(0.5f);

            ShowWave(waves[curWave].waveParentObject);
            staticTower[] curWaveTowers = GetComponentsFromChildren<staticTower>(waves[curWave].waveParentObject);
            for (int j = 0; j < curWaveTowers.Length; j++) curWaveTowers[j].BuildTower();

            ObstaclesPuzzle[] curWaveObstacles = GetComponentsFromChildren<ObstaclesPuzzle>(waves[curWave].waveParentObject);
            for (int j = 0; j < curWaveObstacles.Length; j++)
            {
                curWaveObstacles[j].gameObject.SetActive(true);
                // Each obstacle is activated and any tower at its position is unbuilt, so the
                // obstacle takes that spot.
                BuildManager.GetInstance().UnbuildTowerAtNode(curWaveObstacles[j].gameObject.transform.position, false);
            }
        }

        curWave++;
    }

    #endregion

    private T[] GetComponentsFromChildren<T>(GameObject waveParentObj)
    {
        // A missing parent gives an empty array, so callers' loops simply skip it.
        if (waveParentObj == null) return new T[0];
        // Inactive children are skipped, so callers fetch only after the group has been shown, or
        // before it is hidden.
        return waveParentObj.transform.GetComponentsInChildren<T>();
    }
}

[System.Serializable]
public class PuzzleWave
{
    public GameObject waveParentObject;
    /// <summary>
    /// Defaults to true both here and in the constructor; the manager reads it on the group about
    /// to be revealed, not on the cleared one.
    /// </summary>
    public bool isClearLastWave = true;

    public PuzzleWave()
    {
        isClearLastWave = true;
    }
}
