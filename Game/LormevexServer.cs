// LormevexServer: the static way in to the one game-server client (LormevexOrgServer) for the
// scenes (SceneManager, Main, UIBoss, ResourceManager, NetworkManager...).
using UnityEngine;

public static class LormevexServer
{
	private static LormevexOrgServer _instance;

	/// <summary>
	/// The LormevexOrgServer of the loaded scene (found on first use, and again once it is gone).
	/// </summary>
	public static LormevexOrgServer instance
	{
		get
		{
			if (_instance == null)
				_instance = (LormevexOrgServer)Object.FindObjectOfType(typeof(LormevexOrgServer));
			return _instance;
		}
		set
		{
			_instance = value;
		}
	}
}
