/*
 * Replaces the daily reminder. enableNotifications(true) cancels the stored notification and, if
 * Configuration allows notifications, schedules a new one 24 hours ahead and stores its id.
 * enableNotifications(false) only cancels.
 */
using UnityEngine;

public class LocalNotificationsOperations : MonoBehaviour {

	public static LocalNotificationsOperations instance;

	void Awake()
	{
		if (instance)
		{
			print("Only one instance of the PushNotificationOperations script in a scene is allowed");
			return;
		}
		
		// Cache the instance of our script
		instance = this;
	}

	void localisationLoaded(){
      
			System.DateTime date = System.DateTime.Now;
			date = date.AddHours (24);
			// The offset is 24 hours, about 86400 seconds, and is passed as the delay in whole
			// seconds.
			System.TimeSpan difference = date.Subtract(System.DateTime.Now);
			
			EtceteraAndroid.cancelNotification(Configuration.currentNotifIdAndroid());

			if(Configuration.notifications()){
				int notificationId = EtceteraAndroid.scheduleNotification((int)(difference.TotalSeconds), Configuration.APP_NAME, Localizer.getString("notif1"), Localizer.getString("notif1"),string.Empty);
				Configuration.currentNotifIdAndroid(notificationId);
			}
	}

	public void enableNotifications(bool status){
		if(status){
			localisationLoaded();
		}else{
			EtceteraAndroid.cancelNotification(Configuration.currentNotifIdAndroid());
		}
	}

}
