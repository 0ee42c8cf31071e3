/*
 * Drives one slot of the rune stone explore screen. SetData looks up the zone's entry, fills the
 * fixed labels, then Refresh shows the one panel and button set that matches the zone's status,
 * along with its price. While the zone explores, Update redraws the countdown once per second and
 * runs a full Refresh when the countdown reaches zero. Each button handler checks the status
 * again, stores the zone in the shared lastClickedCode, then opens a confirm or shop popup or
 * sends the request through NetworkManager.
 */
using lormevex;
using UnityEngine;

/// <summary>
/// One explore zone of the rune stone explore screen (UIPopupFindRuneStone), shown from its entry
/// in GAME_DATA.runeStoneZones. A locked zone offers to unlock it for its price; an open zone sends
/// rides exploring (the ride selection reads lastClickedCode); an exploring zone counts down and can
/// be finished at once for rubies; a finished one hands out its find.
/// Zone status: "LOCK", "EXPLORE", any other value is open. Lock type "GOLD" is paid in rubies,
/// "MONEY" in gold coins.
/// </summary>
public class RuneStoneFieldSlot : MonoBehaviour
{
	public const string STATUS_LOCK = "LOCK";
	public const string STATUS_EXPLORE = "EXPLORE";

	/// <summary>The zone whose button was pressed last.</summary>
	public static string lastClickedCode = string.Empty;

	public UILabel lblName;
	public UILabel lblInfo;
	public UILabel lblState;
	public UILabel lblPrice;
	public UILabel lblSale;
	public UISprite spZone;

	public GameObject pnlLock;
	public GameObject pnlOpen;
	public GameObject pnlExplore;
	public GameObject pnlComplete;

	public UIButton btnUnlock;
	public UIButton btnExplore;
	public UIButton btnInstantComplete;
	public UIButton btnFinish;

	/// <summary>
	/// Key into GAME_DATA.runeStoneZones; also used as the sprite name and as the fallback display
	/// name.
	/// </summary>
	private string _code = string.Empty;

	private RuneStoneZoneData _data;

	/// <summary>
	/// The last second count Update drew; -1 means none yet, so the first Update after SetData
	/// always redraws.
	/// </summary>
	private int _leftSec = -1;

	void Start()
	{
		if (btnUnlock != null)
		{
			// Plain assignment replaces any earlier handler, so handlers cannot stack.
			UIEventListener.Get(btnUnlock.gameObject).onClick = OnClickUnlock;
		}
		if (btnExplore != null)
		{
			UIEventListener.Get(btnExplore.gameObject).onClick = OnClickExplore;
		}
		if (btnInstantComplete != null)
		{
			UIEventListener.Get(btnInstantComplete.gameObject).onClick = OnClickInstantComplete;
		}
		if (btnFinish != null)
		{
			UIEventListener.Get(btnFinish.gameObject).onClick = OnClickFinish;
		}
	}

	public void SetData(string zoneCode_p)
	{
		_code = zoneCode_p;
		if (GAME_DATA.runeStoneZones == null || !GAME_DATA.runeStoneZones.TryGetValue(_code, out _data))
		{
			// When runeStoneZones is null, TryGetValue never runs, so without this line _data
			// would keep the previous zone.
			_data = null;
			gameObject.SetActive(false);
			return;
		}
		gameObject.SetActive(true);

		if (lblName != null)
		{
			lblName.text = GetZoneName();
		}
		if (lblInfo != null)
		{
			lblInfo.text = _data.text ?? string.Empty;
		}
		if (spZone != null)
		{
			spZone.spriteName = _code;
		}
		_leftSec = -1;
		Refresh();
	}

	private string GetZoneName()
	{
		TextDatas texts = TextDatas.GetInstance();
		if (texts != null && texts.RUNESTONE_ZONE_NAMES != null && texts.RUNESTONE_ZONE_NAMES.ContainsKey(_code))
		{
			return texts.RUNESTONE_ZONE_NAMES[_code];
		}
		return _code;
	}

	private bool IsLocked()
	{
		return _data.status == STATUS_LOCK;
	}

	private bool IsExploring()
	{
		return _data.status == STATUS_EXPLORE;
	}

	/// <summary>Seconds until the exploration ends; 0 once it has.</summary>
	private int GetLeftSec()
	{
		// Compares the stored expiry against local clock ticks and truncates to whole seconds; 90
		// seconds' worth of ticks (900,000,000) gives 90.
		int sec = (int)((_data.expiredTick - System.DateTime.Now.Ticks) / System.TimeSpan.TicksPerSecond);
		return sec > 0 ? sec : 0;
	}

	private bool IsFinished()
	{
		// A zone counts as finished only while its status is EXPLORE, either once the server flags
		// it complete or once the local countdown has run out.
		return IsExploring() && (_data.isComplete || GetLeftSec() <= 0);
	}

	/// <summary>Rubies to finish the exploration at once (the zone's FIN_GOLD, less its sale).</summary>
	private int GetInstantPrice()
	{
		int price = _data.fin_gold;
		if (_data.isSale && _data.salerate > 0)
		{
			// Integer math truncates: a fin_gold of 299 at a salerate of 20 gives 299 * 80 / 100 =
			// 239.
			price = price * (100 - _data.salerate) / 100;
		}
		return price;
	}

	private string GetCurrencyName()
	{
		switch (_data.locktype)
		{
		case "GOLD":
			return "루비";
		case "MONEY":
			return "골드";
		case "CP":
			return "CP";
		default:
			// Any other lock type shows its raw code as the currency label.
			return _data.locktype ?? string.Empty;
		}
	}

	private void Refresh()
	{
		if (_data == null)
		{
			return;
		}
		bool isLocked = IsLocked();
		bool isExploring = IsExploring();
		bool isFinished = IsFinished();

		// For every status exactly one panel is on: LOCK, open, exploring with time left, or
		// finished.
		SetActive(pnlLock, isLocked);
		SetActive(pnlOpen, !isLocked && !isExploring);
		SetActive(pnlExplore, isExploring && !isFinished);
		SetActive(pnlComplete, isFinished);
		SetActive(btnUnlock, isLocked);
		SetActive(btnExplore, !isLocked && !isExploring);
		SetActive(btnInstantComplete, isExploring && !isFinished);
		SetActive(btnFinish, isFinished);

		if (lblPrice != null)
		{
			if (isLocked)
			{
				// The unlock price uses the zone's own currency, but the instant-complete price
				// below is always in rubies.
				lblPrice.text = UIManager.GetCommaScore(_data.unlockvalue) + GetCurrencyName();
			}
			else if (isExploring && !isFinished)
			{
				lblPrice.text = UIManager.GetCommaScore(GetInstantPrice()) + "루비";
			}
			else
			{
				lblPrice.text = string.Empty;
			}
		}
		if (lblSale != null)
		{
			// On sale, the price before the sale is shown beside it.
			lblSale.text = isLocked && _data.isSale && _data.unlockvalueOP > 0 ? UIManager.GetCommaScore(_data.unlockvalueOP) : string.Empty;
		}
		RefreshState();
	}

	private void RefreshState()
	{
		if (lblState == null)
		{
			return;
		}
		if (IsFinished())
		{
			lblState.text = TextDatas.COMPLETE_EXPLORE;
		}
		else if (IsExploring())
		{
			int sec = GetLeftSec();
			// Hours are not capped at 24; for example, 3725 seconds shows 01:02:05.
			lblState.text = string.Format("{0:00}:{1:00}:{2:00}", sec / 3600, sec % 3600 / 60, sec % 60);
		}
		else
		{
			lblState.text = string.Empty;
		}
	}

	void Update()
	{
		if (_data == null || !IsExploring())
		{
			return;
		}
		int sec = GetLeftSec();
		if (sec == _leftSec)
		{
			return;
		}
		// The buttons change once the countdown reaches zero.
		bool isEnd = sec <= 0 && _leftSec != 0;
		_leftSec = sec;
		if (isEnd)
		{
			Refresh();
		}
		else
		{
			RefreshState();
		}
	}

	private static void SetActive(Component component, bool value)
	{
		if (component != null)
		{
			component.gameObject.SetActive(value);
		}
	}

	private static void SetActive(GameObject go, bool value)
	{
		if (go != null)
		{
			go.SetActive(value);
		}
	}

	private void OnClickUnlock(GameObject go)
	{
		if (_data == null || !IsLocked())
		{
			return;
		}
		// Recorded before the balance checks, so the code is set even when the shop popup opens
		// instead.
		lastClickedCode = _code;
		// Without enough rubies or gold the shop is offered instead.
		if (_data.locktype == "GOLD" && PlayerInfo.GetInstance().gold < _data.unlockvalue)
		{
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3, 0f, 0);
			return;
		}
		if (_data.locktype == "MONEY" && PlayerInfo.GetInstance().money < _data.unlockvalue)
		{
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopMoney, false, 2, 0f, 0);
			return;
		}
		UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_BUY_RUNESTONEZONE_UNLOCK, GetZoneName(), UIManager.GetCommaScore(_data.unlockvalue), GetCurrencyName()), "ok_cancel", SendUnlock);
	}

	private void SendUnlock()
	{
		// Sent only after the player confirms the popup.
		NetworkManager.GetInstance().SendBuyRuneStoneZone(_code);
	}

	private void OnClickExplore(GameObject go)
	{
		if (_data == null || IsLocked() || IsExploring())
		{
			return;
		}
		lastClickedCode = _code;
		// The ride selection reads lastClickedCode to learn which zone to explore.
		UIManager.GetInstance().popupFindRuneStone.popupSelectRide.Open();
	}

	private void OnClickInstantComplete(GameObject go)
	{
		if (_data == null || !IsExploring() || IsFinished())
		{
			return;
		}
		lastClickedCode = _code;
		if (PlayerInfo.GetInstance().gold < GetInstantPrice())
		{
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3, 0f, 0);
			return;
		}
		UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_BUY_RUNESTONEZONE_COMPLETE, GetInstantPrice()), "ok_cancel", SendInstantComplete);
	}

	private void SendInstantComplete()
	{
		// The price is computed again at the moment of confirmation, not carried over from the
		// earlier click.
		NetworkManager.GetInstance().SendInstantCompleteExploreRuneStoneZone(_code, GetInstantPrice());
	}

	private void OnClickFinish(GameObject go)
	{
		if (_data == null || !IsFinished())
		{
			return;
		}
		lastClickedCode = _code;
		// No confirmation and no balance check: collecting a finished zone is free.
		NetworkManager.GetInstance().SendFinishExploreRuneStoneZone(_code);
	}
}
