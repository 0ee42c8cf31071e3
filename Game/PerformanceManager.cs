// The run's watch over the device and the player: the performance level the effects follow, the
// marking of a run as cheated, and the check for a rooted device or tampered values.
using System.IO;
using UnityEngine;

/// <summary>
/// Scene singleton; GetInstance is null before Awake. performanceLevel (1 lowest, 3 highest) is
/// static, so the effects can read it without the object.
/// A run marked as cheated gets a CHEATER entry in the run's log, which goes to the server with the
/// run's result.
/// </summary>
public class PerformanceManager : MonoBehaviour
{
	private const string LOG_CHEATER = "CHEATER";
	private const string LOG_ROOTING = "ROOTING";

	/// <summary>
	/// Where the su tools of a rooted Android device are found.
	/// </summary>
	private static readonly string[] ROOT_FILES = new string[] {
		"/system/bin/su",
		"/system/xbin/su",
		"/sbin/su",
		"/system/app/Superuser.apk"
	};

	private static PerformanceManager instance;

	public static int performanceLevel = 3;

	private bool _isCheater;
	private bool _isRootChecked;
	private bool _isRooted;

	public static PerformanceManager GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	public static void SetPerformanceLevel(int level_p)
	{
		performanceLevel = level_p;
	}

	public bool isCheater
	{
		get { return _isCheater; }
	}

	/// <summary>
	/// Marks the run as cheated; the log entry is written once.
	/// </summary>
	public void SetCheater()
	{
		if (_isCheater)
		{
			return;
		}
		_isCheater = true;
		Debug.Log("PerformanceManager: the run is marked as cheated");
		if (PlayerInfo.GetInstance() != null)
		{
			PlayerInfo.GetInstance().WriteLog(LOG_CHEATER, GameData.GetDistance());
		}
	}

	/// <summary>
	/// Run at the start of a run and when it pauses or resumes: values whose check failed mark the
	/// run as cheated, and a rooted device is told once that some options may be limited.
	/// </summary>
	public void CheckRoot()
	{
		if (SecurityNumber.errorCount > 0)
		{
			SetCheater();
		}

		if (_isRootChecked)
		{
			return;
		}
		_isRootChecked = true;
		_isRooted = IsRootedDevice();
		if (_isRooted)
		{
			if (PlayerInfo.GetInstance() != null)
			{
				PlayerInfo.GetInstance().WriteLog(LOG_ROOTING, GameData.GetDistance());
			}
			UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_SYSTEM_ROOTUSER, "ok");
		}
	}

	private static bool IsRootedDevice()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return false;
		}
		foreach (string path in ROOT_FILES)
		{
			if (File.Exists(path))
			{
				return true;
			}
		}
		return false;
	}
}
