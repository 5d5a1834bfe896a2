/*
 * Persistent singleton that shows local notifications and popups through
 * UM_NotificationController. It keeps the id returned by the latest scheduling call in
 * LastNotificationId.
 */
using UnityEngine;

public class NotificationManager : MonoBehaviour 
{
    static NotificationManager _instance;

    int LastNotificationId = 0;


    public NotificationManager()
    {

    }

    public static NotificationManager Instance()
    {
        return _instance;
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

	void Start () 
    {
	}


	public void TestNotify(){

		// Schedules a sample notification with a delay of 5 and overwrites the stored id.
		LastNotificationId = UM_NotificationController.Instance.ScheduleLocalNotification ("Hello Local", "Hale Example", 5);
		
	}


    public void ShowNotiAvailableDailyGift(int delaytime)
    {
        // Every pending local notification is cancelled before the daily-gift one is scheduled.
        UM_NotificationController.Instance.CancelAllLocalNotifications();
        LastNotificationId = UM_NotificationController.Instance.ScheduleLocalNotification("Daily gift available!", "Daily gift available! Claim your bounty!", delaytime);

    }

    public void ShowNotiWhenUnlockHardMode()
    {
        // Shows a popup; unlike the scheduling methods, it stores no id.
        UM_NotificationController.Instance.ShowNotificationPoup("New mode unlocked!", "Hard mode is now available!");
    }
}
