// Stand-in for the device, push and ad parts of the phone's activity: GCM push registration and
// local notifications (kept in a list, never shown), the device info, the echo, the Cyronex
// launcher check and CPA calls (recorded) and the ad banner (its state kept, nothing shown).
using System.Collections.Generic;

public static partial class Phone
{
	public static class Push
	{
		public class Notification
		{
			public string title;
			public string message;
			/// <summary>Milliseconds from now.</summary>
			public long msec;
		}

		/// <summary>The registration id setGCM answers with.</summary>
		public static string registrationId;
		public static bool enabled;
		/// <summary>The local notifications booked and not cancelled.</summary>
		public static List<Notification> notifications = new List<Notification>();
		public static int cancelCount { get; private set; }

		internal static void reset()
		{
			registrationId = "local-gcm-registration-0001";
			enabled = true;
			notifications.Clear();
			cancelCount = 0;
		}

		static Push()
		{
			reset();
		}

		internal static void register()
		{
			calls["setGCM"] = a => answer("pushRegID", registrationId);
			calls["gcmEnable"] = a => enabled = a.Length > 0 && a[0] is bool && (bool)a[0];
			calls["setLocalNotification"] = a => notifications.Add(new Notification { title = str(a, 0), message = str(a, 1), msec = a.Length > 2 && a[2] != null ? System.Convert.ToInt64(a[2]) : 0 });
			calls["cancelNotification"] = a =>
			{
				notifications.Clear();
				cancelCount++;
			};
		}
	}

	public static class Device
	{
		public static string deviceName;
		public static string osVersion;
		public static string macAddress;
		public static string googleAccount;
		public static string packageName;
		public static string androidId;
		/// <summary>What checkCyronex answers: whether the Cyronex launcher is installed.</summary>
		public static bool cyronexInstalled;

		/// <summary>The messages given to echoMessage.</summary>
		public static List<string> echoes = new List<string>();
		/// <summary>goCyronex and startCPA calls, as "goCyronex(gameCode, platform, userID)" / "startCPA(appID)".</summary>
		public static List<string> launches = new List<string>();
		/// <summary>The ad networks registered, as "kind:id".</summary>
		public static List<string> ads = new List<string>();
		public static bool adStarted { get; private set; }
		public static bool adShown { get; private set; }

		internal static void reset()
		{
			deviceName = "Stand-in phone";
			osVersion = "4.4.2";
			macAddress = "02:00:00:00:00:00";
			googleAccount = "tester@example.com";
			packageName = "com.lormevex.game";
			androidId = "0123456789abcdef";
			cyronexInstalled = false;
			echoes.Clear();
			launches.Clear();
			ads.Clear();
			adStarted = false;
			adShown = false;
		}

		static Device()
		{
			reset();
		}

		internal static void register()
		{
			// device|os|address|googleAccount|packageName|android_ID
			calls["getDeviceInfo"] = a => answer("setDeviceInfo", string.Join("|", deviceName, osVersion, macAddress, googleAccount, packageName, androidId));
			calls["echoMessage"] = a =>
			{
				echoes.Add(str(a, 0));
				answer("AndroidLog", str(a, 0));
			};
			calls["checkCyronex"] = a => answer("checkCyronexComplete", cyronexInstalled ? "true" : "false");
			calls["goCyronex"] = a => launches.Add("goCyronex(" + str(a, 0) + ", " + str(a, 1) + ", " + str(a, 2) + ")");
			calls["startCPA"] = a => launches.Add("startCPA(" + str(a, 0) + ")");
			calls["regAd"] = a => ads.Add(str(a, 0) + ":" + str(a, 1));
			calls["startAd"] = a =>
			{
				adStarted = true;
				adShown = true;
			};
			calls["hideAd"] = a => adShown = false;
			calls["showAd"] = a => adShown = true;
		}
	}
}
