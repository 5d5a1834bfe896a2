/*
 * Shows one creep icon in a map info list. SetCreepData sets the icon at native size, scales
 * Common-rank icons to 80% and toggles the "new" marker. Clicking opens the creep's info, and the
 * first time a creep ID is seen it is recorded as unlocked and the marker is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using TDTK;
using EVROVIA.TD;

public class newCreepData : MonoBehaviour {
    public RawImage image;
    public GameObject NewText;
    public CreepMapDataBlock data;

    public void SetCreepData(CreepMapDataBlock _data, bool isNew = false)
    {
        data = _data;

        image.texture = data.Icon;
        image.SetNativeSize();
        if (data.Rank == CreepMapDataBlock.RankType.Common)
        {
            // The scale is set only for Common rank; other ranks keep whatever scale the image
            // already has.
            image.transform.localScale = 0.8f * Vector3.one;
        }

        if (isNew)
        {
            NewText.SetActive(true);
        }
        else
        {
            NewText.SetActive(false);
        }
    }

    public void ButtonInfoClick()
    {
        SoundManager.Instance.PlayNormalClick();
        newMapInfo.instance.ShowCreepInfo(data);
        // The Contains check keeps duplicate IDs out of the unlocked list, so the confirm refresh
        // runs only on the first view.
        if (!DataController.Instance()._UserData.CreepIDUnlocked.Contains(data.PrefabID))
        {
            DataController.Instance()._UserData.CreepIDUnlocked.Add(data.PrefabID);
            newConfirm.instance.InitNewInMapInfo();
            NewText.SetActive(false);
        }
    }
}
