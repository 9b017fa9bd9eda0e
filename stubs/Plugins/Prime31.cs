// Stand-in for the notification and utility plug-ins: EtceteraAndroid keeps the scheduled local
// notifications (nothing is shown) and cancels them by id; Utils.logObject logs a list.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class EtceteraAndroid
{
	public class Notification
	{
		public int id, secondsFromNow;
		public string text;
	}

	public static readonly List<Notification> Scheduled = new List<Notification>();
	static int nextId = 1;

	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData)
	{
		var n = new Notification { id = nextId++, secondsFromNow = (int)secondsFromNow, text = subtitle };
		Scheduled.Add(n);
		return n.id;
	}

	public static void cancelNotification(int notificationId)
	{
		Scheduled.RemoveAll(n => n.id == notificationId);
	}
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			var parts = new List<string>();
			if (obj is IEnumerable e) foreach (var o in e) parts.Add("" + o);
			Debug.Log("[" + string.Join(", ", parts) + "]");
		}
	}
}

namespace Holoville.HOTween
{
	public static class HOTween
	{
		public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager) { }
	}
}
