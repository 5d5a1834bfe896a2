/*
 * Runs the daily gift chest. A start time stored as text in user data marks when a gift was last
 * taken, and a coroutine counts down four hours from it while showing the time left. When the
 * countdown ends, the timestamp is cleared and a sign shows that the gift is ready. TakeGift opens
 * the panel only while the countdown text is hidden. Show starts a new countdown and then plays a
 * timed chest animation that displays the gold amount, adds it to the user's gold and reveals the
 * buttons. Hide closes the panel and kills the effect tweens.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class dailyGiftController : MonoBehaviour
{
	public GameObject GiftPanel;
	public GameObject GoldTabPanel;
	public Transform[] PosDiamondAndGold;
	public TransitionalObject BlackBG;
	public GameObject CloseChest;
	public GameObject OpenChest;
	public GameObject LightEffects;
	public DOTweenAnimation[] Effects;
	public TextMeshProUGUI GoldText;

	public GameObject DiamondPrefab;

	public Transform DiamondBarPos;

	public static dailyGiftController instance;
	public DOTweenPath[] DiamondTweenPaths;
	public DOTweenPath[] GoldTweenPaths;
	public GameObject[] Buttons;

	protected void Awake()
	{
		instance = this;
	}


	// Use this for initialization
	void Start ()
	{
		Hide();


		LoadData();
		
		PrintHelper.instance.HideByName("New UI/Canvas W/Panel Gift/Button X2");
	}
	void LoadData()
	{
		// A non-empty timestamp means a countdown is still running, for example after a restart,
		// so it resumes; an empty one means the gift is available.
		if(DataController.Instance()._UserData.TimeStartGift!=string.Empty)
		{
			textPro.gameObject.SetActive(true);
			SignObject.SetActive(false);
			StartCoroutine(_countdown());
		}
		else
		{
			AvailableGift();
		}
	}

	public void Show()
	{
		GiftPanel.transform.localPosition = Vector3.zero;
		GiftPanel.SetActive(true);

		// The countdown restarts as soon as the panel opens, before the gold is credited at the
		// end of the animation.
		NewCountDown();

		StartCoroutine(giftDiamondRoutine());

	}

	IEnumerator giftDiamondRoutine()
	{
		// Users with unlocked content get 100 gold instead of the default 50 set on goldGift.
		if (DataController.Instance()._UserData.isBoughtUnlockContent)
		{
			goldGift = 100;
		}

		BlackBG.TriggerTransition();

		// Timing: 0.3 s after the background transition the chest animates for 2 s and opens, then
		// 2 s later the gold is credited, about 4.3 s after Show.
		yield return new WaitForSeconds(0.3f);

		CloseChest.SetActive(true);
		OpenChest.SetActive(false);
		CloseChest.GetComponent<DOTweenAnimation>().DOPlay();
		yield return new WaitForSeconds(2f);

		CloseChest.GetComponent<DOTweenAnimation>().DOKill();
		CloseChest.SetActive(false);
		OpenChest.SetActive(true);

		LightEffects.SetActive(true);
		for (int i = 0; i < Effects.Length; i++)
		{
			Effects[i].DOPlay();
		}

		GoldText.SetText(goldGift + "<sprite=4>");
		GoldText.gameObject.SetActive(true);
		DOTween.To(() => GoldText.color, x => GoldText.color = x, Color.white, 1f);


		yield return MathUtils.GetWaitForSeconds(2f);


		takeGift();

		for (int i = 0; i < Buttons.Length; i++)
		{
			Buttons[i].SetActive(true);
			Image buttonImage = Buttons[i].GetComponent<Image>();
			DOTween.To(() => buttonImage.color, x => buttonImage.color = x, Color.white, 1f);

			// For users with unlocked content, Buttons[0] is turned back off after the i = 0 pass
			// activates it; the check has no effect on the other buttons.
			if (DataController.Instance()._UserData.isBoughtUnlockContent)
			{
				Buttons[0].SetActive(false);
			}
		}
	}



	public void Hide()
	{
		GiftPanel.SetActive(false);
		LightEffects.SetActive(false);
		for (int i= 0; i < Effects.Length; i++)
		{
			Effects[i].DOKill();
		}
	}

	public bool isCountDown()
	{
		return DataController.Instance()._UserData.TimeStartGift != string.Empty;
	}

	public void TakeGift()
	{
		// A visible countdown text means the timer is still running, so no gift is given.
		if(!textPro.gameObject.activeSelf)
		{
			Show();
		}
	}

    public GameObject SignObject;

	public void NewCountDown()
	{
        textPro.gameObject.SetActive(true);
		SignObject.SetActive(false);
		// The time is stored as local time in the current culture's text format; _countdown parses
		// it back with Convert.ToDateTime, which also uses the current culture.
		DataController.Instance()._UserData.TimeStartGift = System.DateTime.Now.ToString();
		StartCoroutine(_countdown());
	}

	public TMPro.TextMeshProUGUI textPro;

	System.DateTime targetTime;
	System.TimeSpan timespan;
	float fixTimeLeft = 3600; // 1 * 60 * 60 (1 hour fix)
	System.Text.StringBuilder sbTimer = new System.Text.StringBuilder(512);
	string _timeSplit = ":";
	WaitForSeconds wait = new WaitForSeconds(1f);
	Vector3 DiamondOriginPos = new Vector3(41.2f, -277.8f, 0f);



	IEnumerator _countdown()
	{
		System.DateTime startTime = System.Convert.ToDateTime(DataController.Instance()._UserData.TimeStartGift);
		// The gift unlocks four hours after the stored start; for example, a start at 10:00 gives
		// 14:00, so at 11:30 the timespan is 2:30:00.
		targetTime = startTime + System.TimeSpan.FromHours(4);
		timespan = targetTime - System.DateTime.Now;

		// Passes the remaining whole seconds to the notification manager once, when the countdown
		// starts.
		NotificationManager.Instance().ShowNotiAvailableDailyGift((int)timespan.TotalSeconds);

		while (timespan.TotalSeconds > 0)
		{
			timespan = targetTime - System.DateTime.Now;

			// Only the hour, minute and second parts are shown, which is enough for a window under
			// a day; 2 h 30 min displays as "02:30:00".
			textPro.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timespan.Hours, timespan.Minutes, timespan.Seconds);
			yield return wait;
		}
		// When the time is up, the stored timestamp is cleared, so LoadData on the next start
		// treats the gift as available.
		AvailableGift();
		yield return null;
	}
	void AvailableGift()
	{
		DataController.Instance()._UserData.TimeStartGift = string.Empty;
		textPro.gameObject.SetActive(false);
		SignObject.SetActive(true);
	}

	public void DoubleGoldButtonClick()
	{
		ShowRewardedAd();
	}
	void takeGift()
	{
		// Adds goldGift to the saved gold total and refreshes the gold display.
		DataController.Instance()._UserData.GoldCount += goldGift;
		GoldTabController.instance.UpdateResource();
	}
	public void OkayButtonClick()
	{
		Hide();
	}

    int goldGift = 50;
    float timeMove = 0.5f;
    public void ShowRewardedAd()
    {
    }

    /// <summary>
    /// Only a finished ad credits the gift a second time and closes the panel; a skipped or failed
    /// ad only logs.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                takeGift();
                Hide();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

}
