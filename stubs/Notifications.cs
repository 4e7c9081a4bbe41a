// Stand-in for the device's local notification plug-in: keeps and prints what is scheduled and
// cancelled.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification {
	internal static readonly Dictionary<int, string> scheduled = new Dictionary<int, string>();

	public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message, Color32 bgColor,
			bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "") {
		scheduled[id] = message;
		Engine.Log("[notification] #" + id + " in " + delay + " s, every " + timeout + " s: " + message);
	}

	public static void CancelNotification(int id) {
		scheduled.Remove(id);
		Engine.Log("[notification] #" + id + " cancelled");
	}
}
