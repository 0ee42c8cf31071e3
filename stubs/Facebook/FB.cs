// Stand-in for the Facebook SDK for Unity (FB, Facebook.InitDelegate): initialising succeeds
// and calls back in the next frame; ActivateApp is counted. Nothing is sent anywhere.
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);
}

public static class FB
{
	public static bool IsInitialized { get; private set; }

	public static int activateCount;

	public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity, string authResponse)
	{
		Engine.Post(() =>
		{
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete();
		});
	}

	public static void ActivateApp()
	{
		activateCount++;
	}
}
