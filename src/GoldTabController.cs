/*
 * Keeps the resource bar current with the player's gold, diamonds and stars earned against the
 * total, and lets its gold and diamond buttons open the shop. Awake stores a static instance so
 * other menus can show or fade the bar. A button click first hides whichever menu DataController
 * records as current, then asks newShop to open the matching tab.
 */
using UnityEngine;
using TMPro;
public class GoldTabController : MonoBehaviour
{
	public TextMeshProUGUI StarsText;
	public TextMeshProUGUI GoldText;
	public TextMeshProUGUI DiamondText;
	public TransitionalObject GoldTab;

	public static GoldTabController instance;

	protected void Awake()
	{
		instance = this;
	}

	public void Show()
	{
		GoldTab.TriggerTransition();
	}

	public void Hide()
	{
		GoldTab.TriggerFadeOut();
	}
	public void GoldButtonClick()
	{
		EVROVIA.TD.SoundManager.Instance.PlayNormalClick();
		HideCurrentMenuScene();
		newShop.instance.ShowGoldTab();
	}
	public void DiamondButtonClick()
	{
		EVROVIA.TD.SoundManager.Instance.PlayNormalClick();
		HideCurrentMenuScene();
		newShop.instance.ShowDiamondTab();
	}

	private void HideCurrentMenuScene()
	{
		// Only map select, confirm, shop and upgrade are hidden here; any other current scene
		// stays as it is while the shop opens.
		if (DataController.Instance().CurrentMenuScene == DataController.MenuScene.mapSelect)
		{
			MapSelectController.instance.Hide();
		}
		else if (DataController.Instance().CurrentMenuScene == DataController.MenuScene.confirm)
		{
			newConfirm.instance.Hide();
		}
		else if (DataController.Instance().CurrentMenuScene == DataController.MenuScene.shop)
		{
			newShop.instance.Hide();
		}
		else if (DataController.Instance().CurrentMenuScene == DataController.MenuScene.upgrade)
		{
			newUpgrade.instance.Hide();
		}
	}

	public void UpdateResource()
	{
		DataController dataCtrl = DataController.Instance();

		GoldText.text = MathUtils.GetIntString(dataCtrl._UserData.GoldCount);
		DiamondText.text = MathUtils.GetIntString(dataCtrl._UserData.DiamondCount);

		// Earned stars add StarPass over unlocked regular and bonus maps; for example, regular
		// maps with 3 and 2 plus a bonus map with 1 give 6, shown before the slash and TotalStars.
		int amoutStar = MapSelectController.TotalStars;
		int StarPass = 0;
		for (int i = 0; i < dataCtrl._ListMapDataUnlocked.Count; i++)
		{
			StarPass += dataCtrl._ListMapDataUnlocked[i].StarPass;
		}
		for (int i = 0; i < dataCtrl._ListMapBonusUnlocked.Count; i++)
		{
			StarPass += dataCtrl._ListMapBonusUnlocked[i].StarPass;
		}
		StarsText.text = StarPass+"/"+amoutStar;
	}





}
