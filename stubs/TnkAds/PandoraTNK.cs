// Stand-in for the TNK offerwall ad plug-in wrapper: opening the ad list succeeds and is
// recorded; no ad is shown and no reward comes of it.
using System.Collections.Generic;
using UnityEngine;

public class PandoraTNK
{
	static PandoraTNK _instance;

	public static PandoraTNK instance
	{
		get
		{
			if (_instance == null)
				_instance = new PandoraTNK();
			return _instance;
		}
	}

	/// <summary>The titles of the ad lists the game opened.</summary>
	public readonly List<string> openedAdLists = new List<string>();

	public void popupAdList(string title)
	{
		openedAdLists.Add(title);
		Debug.Log("[TNK] ad list " + title);
	}
}
