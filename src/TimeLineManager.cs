/*
 * Builds a row of creep icons on the TimeLine UI object, one per subwave of every wave in
 * SpawnManager.instance.waveList, stepping leftward from the Minestone position. Icons are stored
 * per wave index in timelineDic, so Init must run after the wave list is filled. On each new-wave
 * event, that wave's icons slide right, fade and are destroyed. The remaining waves are then
 * re-laid out from the Minestone. OnRestartLevel destroys the icons.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TDTK;
using UnityEngine.UI;


public class TimeLineManager : MonoBehaviour
{
    public GameObject TimeLine;
    public GameObject Minestone;
    public GameObject TimelineObjectPrefab;
    public GameObject WaveObject;

    /// <summary>
    /// Key is the zero-based wave index; the list holds that wave's icons in subwave order.
    /// </summary>
    public Dictionary<int, List<GameObject>> timelineDic = new Dictionary<int, List<GameObject>>();
    /// <summary>
    /// Gap between waves, added on top of the subwave gap, in local x units.
    /// </summary>
    private float distanceXperObj = 50;
    private float distanceXpersubObj = 30;

    private float timeMove = 3f;

    public static TimeLineManager instance;
    protected void Awake()
    {
        instance = this;
    }

    public void Init()
    {
        timelineDic.Clear();
        float widthTimeline = TimeLine.GetComponent<RectTransform>().rect.width;
        Vector3 previousPos = Minestone.transform.localPosition;
        int count = 0;
        for (int i = 0; i < SpawnManager.instance.waveList.Count; i++)
        {
            Wave wave = SpawnManager.instance.waveList[i];
            if(i!=0)
            {
                // With the Minestone at x=0, wave 0's subwaves sit at 0 and -30, and wave 1 starts
                // at -80, then -110.
                previousPos = new Vector3(previousPos.x - distanceXperObj, previousPos.y ,previousPos.z);
            }
            List<GameObject> listSubWaveObject = new List<GameObject>();
            for (int j = 0; j < wave.subWaveList.Count; j++)
            {
                if (j!=0)
                {
                    previousPos = new Vector3(previousPos.x - distanceXpersubObj, previousPos.y, previousPos.z);
                }
                SubWave subWave = wave.subWaveList[j];
                UnitCreep creep = subWave.unit.GetComponent<UnitCreep>();
               
                GameObject timeObject = this.CloneTineLineObject(creep.name, TimeLine.transform, previousPos, creep);
                count++;
                
               
                listSubWaveObject.Add(timeObject);
            }
            timelineDic.Add(i, listSubWaveObject);
            // Moving WaveObject to the last sibling makes the UI draw it over the icons added so
            // far.
            WaveObject.transform.SetAsLastSibling();
        }
        updatePosAllObjects();
    }
    public void OnRestartLevel()
    {
        for (int i = 0; i < timelineDic.Count; i++)
        {
            for (int j = 0; j < timelineDic[i].Count; j++)
            {
                // The dictionary keeps its keys here; Init clears it before refilling.
                Destroy(timelineDic[i][j]);
            }
        }
    }
    GameObject CloneTineLineObject(string text, Transform parent, Vector3 localPos, UnitCreep creep)
    {
        GameObject clone = Instantiate(TimelineObjectPrefab);
        clone.transform.SetParent(parent);
        clone.transform.localPosition = localPos;
        clone.transform.localScale = Vector3.one;
        clone.GetComponent<Image>().sprite = creep.iconSprite;
        clone.GetComponent<Image>().SetNativeSize();
        // The icon shows at half its sprite's native pixel size.
        clone.transform.localScale = Vector3.one * 0.5f;
        return clone;
    }

   
    protected void OnEnable()
    {
        TDTK.TDTK.onNewWaveE += OnNewWave;
    }


    protected void OnDisable()
    {
        TDTK.TDTK.onNewWaveE -= OnNewWave;
    }

    private void OnNewWave(int waveID)
    {
        // waveID is treated as one-based, so wave 1 maps to key 0; the entry stays in the
        // dictionary after its icons are destroyed.
        for (int i = 0; i < timelineDic[waveID - 1].Count; i++)
        {
           
            Vector3 targetPos = timelineDic[waveID - 1][i].transform.localPosition + new Vector3(100,0,0);
            // Copying the icon into a local gives each completion callback its own object to
            // destroy.
            GameObject icon = timelineDic[waveID - 1][i];
            timelineDic[waveID - 1][i].transform.DOLocalMove(targetPos, timeMove).OnComplete(()=> 
            {
                Destroy(icon);
            }


            );
            timelineDic[waveID - 1][i].transform.GetComponent<Image>().DOFade(0f, timeMove);
        }
        // Layout starts at key waveID, the wave after the one just removed, so that wave moves up
        // to the Minestone.
        updatePosAllObjects(waveID); 
    }

        private void updatePosAllObjects(int waveID = 0)
        {
            
        Vector3 previousPos = Minestone.transform.localPosition;
        for (int i = waveID; i < timelineDic.Count; i++)
        {
            if (i != waveID)
            {
                previousPos = new Vector3(previousPos.x - distanceXperObj, previousPos.y, previousPos.z);
            }

            for (int j = 0; j < timelineDic[i].Count; j++)
            {
                if (j != 0)
                {
                    previousPos = new Vector3(previousPos.x - distanceXpersubObj, previousPos.y, previousPos.z);
                }
                // Only icons that are out of place get a tween, which takes 2 seconds.
                if (timelineDic[i][j].transform.localPosition != previousPos)
                {
                    timelineDic[i][j].transform.DOLocalMove(previousPos, 2);
                }
            }
        }
    }
}
