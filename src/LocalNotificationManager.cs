/*
 * Keeps local Android reminders pending only while the game is out of focus or closed. Losing
 * focus or quitting cancels all pending notifications and schedules three new ones; regaining
 * focus cancels them all.
 */
using UnityEngine;


public class LocalNotificationManager : MonoSingleton<LocalNotificationManager>
{
	public LocalNotificationManager()
	{

	}

	public override void Init()
	{
		base.Init();
		Init_Notification();
	}

	public void Init_Notification()
	{ 

	}

	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so it yields 0 to 3 and picks one of
	/// the four lines.
	/// </summary>
	string GetNotiString()
	{
		int randomIndex = Random.Range(0, 4);

		string retVal = string.Empty;

		switch (randomIndex)
		{
			case 0:
				retVal = "Huh? Whatchu lookin' at, buddy?";
				break;
			case 1:
				retVal = "First time seeing a zombie chewing gum?";
				break;
			case 2:
				retVal = "Feast your eyes on my strong jaws-- the impeccable mandibles of steel...flawless engine of CHEWING GUM!";
				break;
			case 3:
				retVal = "Uh oh, that gum-spitting zombie is at it again! Ugh...time to avoid the sticky projectile!";
				break;
		}

		return retVal;
	}

	void SetNotification()
	{ 
		Debug.Log("SetNotification");
		// The delays are 12, 24 and 36 hours in seconds, e.g. 60 * 60 * 12 = 43200. Each call
		// draws its own line.
		ScheduleNotification(1, "Gum Fly", "Gum Fly", GetNotiString(), 60 * 60 * 12);
		ScheduleNotification(2, "Gum Fly", "Gum Fly", GetNotiString(), 60 * 60 * 24);
		ScheduleNotification(3, "Gum Fly", "Gum Fly", GetNotiString(), 60 * 60 * 36);

	}

	public void ScheduleNotification(int id, string ticker, string title, string body, int second)
	{
		var notificationParams = new Assets.SimpleAndroidNotifications.NotificationParams
		{
			Id = Random.Range(0, int.MaxValue),
			Delay = System.TimeSpan.FromSeconds(second),
			Title = title,
			Message = body,
			Ticker = ticker,
			Sound = true,
			Vibrate = true,
			Light = true,
			SmallIcon = Assets.SimpleAndroidNotifications.NotificationIcon.Bell,
			SmallIconColor = new Color(0, 0.5f, 0),
			LargeIcon = "app_icon"
		};

		Assets.SimpleAndroidNotifications.NotificationManager.SendCustom(notificationParams);
	}

	public void CancelAllNotification()
	{
		Assets.SimpleAndroidNotifications.NotificationManager.CancelAll();
	}


	private void OnApplicationFocus(bool focusStatus)
	{
		Debug.Log("OnApplicationFocus / focusStatus / " + focusStatus);

		// Cancelling first keeps repeated focus losses from stacking extra reminders.
		if (focusStatus == false)
		{
			CancelAllNotification();
			SetNotification();
		}
		else
		{
			CancelAllNotification();
		}

	}

	void OnApplicationQuit()
	{
		CancelAllNotification();
		SetNotification();
	}
}
