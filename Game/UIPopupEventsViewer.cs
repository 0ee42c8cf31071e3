using System.Collections.Generic;
using lormevex;
using UnityEngine;

/// <summary>
/// The event popup of the menu. It shows one event of GAME_DATA.eventDatas in the page its data
/// calls for: an attendance page (a slot per day, the days attended checked), a distance page (a
/// slot per step of the distance run, whose rewards are claimed in order with SendEventReward) or a
/// notice page (title, text and image). It also answers the santa (Christmas) checks and keeps the
/// player's event flags in step with the event data (RefreshIssue).
/// Event data keys it reads: ATTCNT (days attended) and DAY1..DAYn ("code:value" reward of each
/// day); DISTANCE (km run so far), RCVCNT (steps claimed) and STEP1..STEPn (EventDistanceSlot data
/// "N=name&amp;D=km&amp;R=code:value"); TITLE, CONTENT, IMAGE (picture URL) for any event.
/// </summary>
public class UIPopupEventsViewer : UIPopupBase
{
	public const int VIEW_ATTENDANCE = 0;
	public const int VIEW_DISTANCE = 1;
	public const int VIEW_NEW_ATTENDANCE = 2;
	public const int VIEW_RETURN_ATTENDANCE = 3;
	public const int VIEW_NOTICE = 4;

	public const string EVT_SANTA_GIFTS = "EVT_SANTA_GIFTS";
	public const string EVT_COLLECT_TAEGUKGI = "EVT_COLLECT_TAEGUKGI";
	public const string EVT_COLLECT_WORD = "EVT_COLLECT_WORD";

	/// <summary>Santa shoes a player may send in one day.</summary>
	public static int EVT_SEND_SANTA_MAX = 10;

	public UILabel lblTitle;
	public UILabel lblContent;
	public NoticeDownloader imgEvent;

	public GameObject pnlAttendance;
	public EventSlot_Attendance[] attendanceSlots;

	public GameObject pnlDistance;
	public EventDistanceSlot[] distanceSlots;
	public UILabel lblDistance;

	/// <summary>The tab of the bell (wind bell / songpyeon) collecting event.</summary>
	public GameObject pnlBellTab;
	public UILabel lblBellTab;

	/// <summary>The long and short bars of the Taegukgi event's flag, lit as they are collected.</summary>
	public UISprite[] sprTeagukgilong;
	public UISprite[] sprTeagukgishot;

	/// <summary>
	/// The summer event's word, one letter each, and how many of that letter come before it: a
	/// letter's place lights once more of it have been collected.
	/// </summary>
	public string[] strSummer = new string[] { "H", "A", "P", "P", "Y", "C", "O", "O", "L", "S", "U", "M", "M", "E", "R" };
	public int[] intSummer = new int[] { 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0 };

	private string _eventKey = string.Empty;

	private int _viewType = -1;

	/// <summary>The event's data as last drawn; a merge from the server replaces it.</summary>
	private Dictionary<string, string> _shownData;

	/// <summary>
	/// Shows the event eventKey_p; viewType_p picks the page (VIEW_*), -1 lets the data decide.
	/// Returns false, and shows nothing, for an event with nothing to show.
	/// </summary>
	public bool Open(string eventKey_p, int viewType_p = -1)
	{
		Dictionary<string, string> data = GetEventData(eventKey_p);
		if (data == null)
		{
			return false;
		}
		int viewType = viewType_p >= 0 ? viewType_p : GetViewType(data);
		if (viewType < 0)
		{
			return false;
		}

		_eventKey = eventKey_p;
		_viewType = viewType;
		base.Open();
		// Opened on the first menu of a new day (SceneManager.GoMenu): the arrival goes on to the
		// tutorial offer or the guide once it closes, as after the last-week ranking.
		if (GAME_DATA.isNewday)
		{
			OnCloseEvent -= OnCloseArrival;
			OnCloseEvent += OnCloseArrival;
		}
		gameObject.SetActive(true);
		Draw();
		return true;
	}

	private void OnCloseArrival()
	{
		UISystemPopup.OpenTutorial(false);
	}

	private static Dictionary<string, string> GetEventData(string eventKey)
	{
		if (string.IsNullOrEmpty(eventKey) || GAME_DATA.eventDatas == null || !GAME_DATA.eventDatas.ContainsKey(eventKey))
		{
			return null;
		}
		return GAME_DATA.eventDatas[eventKey];
	}

	private static int GetViewType(Dictionary<string, string> data)
	{
		if (data.ContainsKey("ATTCNT"))
		{
			return VIEW_ATTENDANCE;
		}
		if (data.ContainsKey("STEP1"))
		{
			return VIEW_DISTANCE;
		}
		if (data.ContainsKey("TITLE") || data.ContainsKey("CONTENT") || data.ContainsKey("IMAGE"))
		{
			return VIEW_NOTICE;
		}
		return -1;
	}

	private static string GetValue(Dictionary<string, string> data, string key)
	{
		string value;
		if (data != null && data.TryGetValue(key, out value) && value != null)
		{
			return value;
		}
		return string.Empty;
	}

	private static int GetInt(Dictionary<string, string> data, string key)
	{
		int value;
		int.TryParse(GetValue(data, key), out value);
		return value;
	}

	private void Draw()
	{
		_shownData = GetEventData(_eventKey);
		if (_shownData == null)
		{
			Close();
			return;
		}
		if (lblTitle != null)
		{
			lblTitle.text = GetValue(_shownData, "TITLE");
		}
		if (lblContent != null)
		{
			lblContent.text = GetValue(_shownData, "CONTENT");
		}
		if (imgEvent != null)
		{
			imgEvent.gameObject.SetActive(_shownData.ContainsKey("IMAGE"));
			if (_shownData.ContainsKey("IMAGE"))
			{
				imgEvent.StartDownLoad(_shownData["IMAGE"]);
			}
		}

		bool isAttendance = _viewType == VIEW_ATTENDANCE || _viewType == VIEW_NEW_ATTENDANCE || _viewType == VIEW_RETURN_ATTENDANCE;
		if (pnlAttendance != null)
		{
			pnlAttendance.SetActive(isAttendance);
		}
		if (pnlDistance != null)
		{
			pnlDistance.SetActive(_viewType == VIEW_DISTANCE);
		}
		if (isAttendance)
		{
			DrawAttendance();
		}
		else if (_viewType == VIEW_DISTANCE)
		{
			DrawDistance();
		}
	}

	/// <summary>
	/// Days up to ATTCNT are checked; the later days show their reward.
	/// </summary>
	private void DrawAttendance()
	{
		int attendCount = GetInt(_shownData, "ATTCNT");
		for (int i = 0; i < attendanceSlots.Length; i++)
		{
			if (attendanceSlots[i] == null)
			{
				continue;
			}
			string reward = GetValue(_shownData, "DAY" + (i + 1));
			if (i >= attendCount && reward == string.Empty)
			{
				attendanceSlots[i].gameObject.SetActive(false);
				continue;
			}
			attendanceSlots[i].gameObject.SetActive(true);
			if (i < attendCount)
			{
				attendanceSlots[i].SetChecked();
			}
			else if (reward.IndexOf(':') > 0)
			{
				attendanceSlots[i].SetReward(reward);
			}
			else
			{
				attendanceSlots[i].SetReward(reward + ":1");
			}
		}
	}

	/// <summary>
	/// Claimed steps are complete; a reached step can be claimed, but only the first unclaimed one.
	/// </summary>
	private void DrawDistance()
	{
		int distance = GetInt(_shownData, "DISTANCE");
		int received = GetInt(_shownData, "RCVCNT");
		if (lblDistance != null)
		{
			lblDistance.text = distance + "K";
		}
		for (int i = 0; i < distanceSlots.Length; i++)
		{
			if (distanceSlots[i] == null)
			{
				continue;
			}
			string step = GetValue(_shownData, "STEP" + (i + 1));
			if (step == string.Empty)
			{
				distanceSlots[i].gameObject.SetActive(false);
				continue;
			}
			distanceSlots[i].SetData(step, EventDistanceSlot.BUTTON_TYPE_NORMAL);
			if (i < received)
			{
				distanceSlots[i].RefreshBtn(EventDistanceSlot.BUTTON_TYPE_COMPLETE);
			}
			else if (distance >= distanceSlots[i].distance)
			{
				distanceSlots[i].RefreshBtn(EventDistanceSlot.BUTTON_TYPE_GETREWARD, i == received);
			}
			else
			{
				distanceSlots[i].RefreshBtn(EventDistanceSlot.BUTTON_TYPE_NORMAL);
			}
		}
	}

	void Update()
	{
		// The server merges a changed event as a new entry, so the page is drawn again when it
		// does (after a claimed reward, for one).
		if (_viewType >= 0 && !object.ReferenceEquals(GetEventData(_eventKey), _shownData))
		{
			Draw();
		}
	}

	/// <summary>
	/// Claims the next reward of the distance event shown.
	/// </summary>
	public void SendEventReward()
	{
		if (_viewType != VIEW_DISTANCE || _shownData == null)
		{
			return;
		}
		int step = GetInt(_shownData, "RCVCNT") + 1;
		((LormevexOrgServer)LormevexServer.instance).sendEvent(_eventKey, step);
	}

	/// <summary>
	/// True while the Christmas event runs, when the booster item of event runs is a santa shoe.
	/// </summary>
	public bool CheckSantaShoes()
	{
		return GAME_DATA.eventDatas != null && GAME_DATA.eventDatas.ContainsKey(EVT_SANTA_GIFTS);
	}

	/// <summary>
	/// True while santa shoes can be sent: the Christmas event runs and fewer than
	/// EVT_SEND_SANTA_MAX have been sent today (SANTAGIFT_TODAYCNT).
	/// </summary>
	public bool CheckSantaSend()
	{
		if (!CheckSantaShoes())
		{
			return false;
		}
		return GetInt(GAME_DATA.eventDatas[EVT_SANTA_GIFTS], "SANTAGIFT_TODAYCNT") < EVT_SEND_SANTA_MAX;
	}

	/// <summary>
	/// Shows the bell tab while a bell (wind bell or songpyeon) collecting event runs, with the
	/// text of that event.
	/// </summary>
	public void CheckBellTab()
	{
		PlayerInfo info = PlayerInfo.GetInstance();
		bool isBell = info.isEventWindBell || info.isEventSongpyeon;
		if (pnlBellTab != null)
		{
			pnlBellTab.SetActive(isBell);
		}
		if (lblBellTab != null)
		{
			lblBellTab.text = !isBell ? string.Empty : (info.isEventWindBell ? TextDatas.POPUP_EVENT_WINDBELL_COMM : TextDatas.POPUP_EVENT_SONGPYEON_COMM);
		}
	}

	/// <summary>
	/// Brings the player's event flags in line with the event data (the events the run shows:
	/// Christmas santa shoes, the Taegukgi flag, the new-year word), lights the collected flag bars
	/// and redraws the page shown.
	/// </summary>
	public void RefreshIssue()
	{
		PlayerInfo info = PlayerInfo.GetInstance();
		if (info != null)
		{
			Dictionary<string, string> word = GetEventData(EVT_COLLECT_WORD);
			info.isSantaShoes = CheckSantaShoes();
			info.isTaegukgi = GetEventData(EVT_COLLECT_TAEGUKGI) != null;
			info.isEventNewyear = word != null && word.ContainsKey("TYPE") && word.ContainsKey("COLLECTED");
			if (info.isTaegukgi || info.isEventNewyear)
			{
				info.isBigStarEvent = true;
			}
			RefreshTaegukgi();
		}
		CheckBellTab();
		if (gameObject.activeSelf && _viewType >= 0)
		{
			Draw();
		}
	}

	private void RefreshTaegukgi()
	{
		Dictionary<string, string> taegukgi = GetEventData(EVT_COLLECT_TAEGUKGI);
		LightBars(sprTeagukgilong, GetInt(taegukgi, "LONG_COUNT"));
		LightBars(sprTeagukgishot, GetInt(taegukgi, "SHORT_COUNT"));
	}

	private static void LightBars(UISprite[] bars, int count)
	{
		if (bars == null)
		{
			return;
		}
		for (int i = 0; i < bars.Length; i++)
		{
			if (bars[i] != null)
			{
				bars[i].alpha = i < count ? 1f : 0.25f;
			}
		}
	}
}
