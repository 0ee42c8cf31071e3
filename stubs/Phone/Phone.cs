// Stand-in for the phone side of the game's platform layer: Unity's Android activity
// (com.unity3d.player.UnityPlayer.currentActivity) with the Java plug-ins built into it, which
// PandoraManager calls by method name. Each call goes to the part that stands in for it (Kakao
// sign-in, store and billing, push, device); the answers go back as Android's UnitySendMessage
// does, to the object named by Phone.receiver, at the start of the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Phone
{
	public const string UnityPlayerClass = "com.unity3d.player.UnityPlayer";
	public const string ActivityClass = "com.unity3d.player.UnityPlayerActivity";

	/// <summary>The name of the object the plug-ins answer (the one holding PandoraManager).</summary>
	public static string receiver = "PandoraManager";

	/// <summary>Calls the game made that no plug-in here knows: "method(args)".</summary>
	public static List<string> unknownCalls = new List<string>();

	static Dictionary<string, Action<object[]>> calls = new Dictionary<string, Action<object[]>>();

	/// <summary>Makes the activity reachable through AndroidJavaClass("com.unity3d.player.UnityPlayer").</summary>
	public static void Install()
	{
		if (calls.Count == 0)
		{
			Kakao.register();
			Store.register();
			Push.register();
			Device.register();
		}
		AndroidJavaObject activity = AndroidJavaRuntime.Wrap(ActivityClass, call);
		AndroidJavaRuntime.Register(UnityPlayerClass, args => (name, a) =>
		{
			if (name == "currentActivity")
				return activity;
			return unknown(UnityPlayerClass + "." + name, a);
		});
	}

	/// <summary>Back to the first settings with nothing recorded (tests). The sign-in kept in the
	/// game's data folder stays: Kakao.Forget() drops it.</summary>
	public static void Reset()
	{
		receiver = "PandoraManager";
		unknownCalls.Clear();
		Kakao.reset();
		Store.reset();
		Push.reset();
		Device.reset();
	}

	static object call(string method, object[] args)
	{
		Action<object[]> handler;
		if (!calls.TryGetValue(method, out handler))
			return unknown(method, args);
		Debug.Log("[Phone] " + describe(method, args));
		handler(args ?? new object[0]);
		return null;
	}

	static object unknown(string method, object[] args)
	{
		string text = describe(method, args);
		unknownCalls.Add(text);
		Debug.LogWarning("[Phone] unknown call " + text);
		return null;
	}

	static string describe(string method, object[] args)
	{
		List<string> parts = new List<string>();
		if (args != null)
			foreach (object a in args)
				parts.Add(a == null ? "null" : a.ToString());
		return method + "(" + string.Join(", ", parts) + ")";
	}

	/// <summary>Android's UnitySendMessage to the receiver.</summary>
	static void answer(string method, string message)
	{
		AndroidJavaRuntime.UnitySendMessage(receiver, method, message);
	}

	static string str(object[] args, int index)
	{
		if (index >= args.Length || args[index] == null)
			return string.Empty;
		return Convert.ToString(args[index], System.Globalization.CultureInfo.InvariantCulture);
	}
}
