/*
 * Shows the dialog announcing towers the player has just unlocked, with a hologram and the tower
 * name, and hands off to the map scroll once confirmed. Show matches each pending unlock id
 * against the tower data by prefab id, then empties the pending list, so a second Show has nothing
 * to repeat. Hide destroys the hologram and fades the dialog out.
 */
using UnityEngine;
using UnityEngine.UI;
using TDTK;

public class UnlockNewItemController : MonoBehaviour {

    public TransitionalObject transitUnlockNewItemDialog;
    public Text textInfo;
    public Transform ItemPos;
    public MapScrollController mapScrollController;
    private GameObject holoObject;
    private string newItemMessage = "A new Item is now available in the laboratory: ";
    private Vector3 scaleTower = new Vector3(10f,10f,10f);
    private Vector3 angleTower = new Vector3(0, 222, 0);
    // Use this for initialization
    void Start () {
		
	}

    public void Show()
    {
        transitUnlockNewItemDialog.TriggerTransition();
        // This text stays only when no pending id matches any tower.
        textInfo.text = "abc";
        DataController data = DataController.Instance();
        // Each matching tower replaces holoObject (destroying the previous hologram) and textInfo,
        // so the dialog shows and names the last match.
        for (int i = 0; i < data.CurrentUnlockTowerID.Count; i++)
        {
            Debug.Log(data.CurrentUnlockTowerID[i]);
            for (int j = 0; j < data.MapsFixedDataBlock.TowersData.Count; j++)
            {
                if (data.MapsFixedDataBlock.TowersData[j]._UnitTower.prefabID == data.CurrentUnlockTowerID[i])
                {
                    Destroy(holoObject);
                    holoObject = Instantiate(data.MapsFixedDataBlock.TowersData[j].PrefabHologram);
                    holoObject.transform.SetParent(ItemPos);
                    holoObject.transform.localPosition = Vector3.zero;
                    // Places the hologram at ItemPos's origin at ten times scale.
                    holoObject.transform.localScale = scaleTower;
                    holoObject.GetComponent<HoloController>().ShowHolo(0, 0.5f);
                    textInfo.text = newItemMessage + "\n<size=30><b><color=#00ff00ff>" + data.MapsFixedDataBlock.TowersData[j].NameInGame + "</color></b></size>";
                }
            }
        }
        data.CurrentUnlockTowerID.Clear();
    }
    public void OkButtonClick()
    {
        // Hide runs first, so the hologram is gone before the map is shown.
        Hide();
        Debug.Log("OkButtonClick");
        mapScrollController.Show();
    }
    public void Hide()
    {
        Destroy(holoObject);
        transitUnlockNewItemDialog.TriggerFadeOut();
    }
}
