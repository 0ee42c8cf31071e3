/*
 * Opens the rune stone zone screen. Open closes other popups, hides the four sub-popups and closes
 * itself again if no zone data exists. Otherwise it binds the shop and explain buttons and calls
 * RefreshAll, which fills the fixed slot array from the zone keys and updates the four currency
 * viewers. RefreshZones places keys from startIndex onward into consecutive slots and hides the
 * slots left over. Prev and next buttons are hidden on every refresh.
 */
using UnityEngine;

public class UIPopupFindRuneStone : UIPopupBase
{
	public UIPopupFindRuneStone_SelectChar popupSelectChar;

	public UIPopupFindRuneStone_SelectRide popupSelectRide;

	public UIPopupFindRuneStone_Result popupResult;

	public UIPopupFossilLevelup popupFossilLevelup;

	public RuneStoneFieldSlot[] runeStoneFieldSlots;

	public UIMoneyViewer viewerMoney;

	public UIMoneyViewer viewerGold;

	public UIMoneyViewer viewerShoes;

	public UIMoneyViewer viewerCP;

	public UIButton btnGoGoldShop;

	public UIButton btnGoMoneyShop;

	public UIButton btnGoShoesShop;

	public UIButton btnPrev;

	public UIButton btnNext;

	public UIButton[] btnExplain;

	public UILabel lblEventTitle;

	private int totalCount;

	/// <summary>
	/// Index of the first zone key shown in slot 0; Open resets it to 0.
	/// </summary>
	private int startIndex;

	public override void Open()
	{
		UIManager.GetInstance().CloseAllPopups();
		base.Open();
		base.gameObject.SetActive(true);
		this.popupSelectChar.gameObject.SetActive(false);
		this.popupSelectRide.gameObject.SetActive(false);
		this.popupResult.gameObject.SetActive(false);
		this.popupFossilLevelup.gameObject.SetActive(false);
		// The null check comes after the sub-popups are hidden, so they stay hidden even when the
		// screen closes at once.
		if (lormevex.GAME_DATA.runeStoneZones == null)
		{
			this.Close();
			return;
		}
		// Plain assignment replaces any earlier handler, so repeated Open calls do not stack
		// handlers.
		UIEventListener.Get(this.btnGoGoldShop.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnGoGoldShop);
		UIEventListener.Get(this.btnGoMoneyShop.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnGoMoneyShop);
		UIEventListener.Get(this.btnGoShoesShop.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnGoShoesShop);
		// Needs at least three explain buttons; buttons 0, 1 and 2 map to the normal, rare and
		// unique explanations.
		UIEventListener.Get(this.btnExplain[0].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickExplain0);
		UIEventListener.Get(this.btnExplain[1].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickExplain1);
		UIEventListener.Get(this.btnExplain[2].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickExplain2);
		// Keeps x and y but sets z to -310.
		this.popupResult.transform.localPosition = new Vector3(this.popupResult.transform.localPosition.x, this.popupResult.transform.localPosition.y, -310f);
		this.startIndex = 0;
		this.totalCount = lormevex.GAME_DATA.runeStoneZones.Count;
		this.lblEventTitle.text = lormevex.GAME_DATA.titleTextRuneStone;
		this.RefreshAll();
		UISystemPopup.GetInstance().popupTutorialGuide.SetStopStep(UIPopupTutorialGuide.TYPE_RELIC_ADVENTURE, 0.1f);
	}

	private void OnGoGoldShop(GameObject go)
	{
		UISystemPopup.GetInstance().OnGoGoldShop();
	}

	private void OnGoMoneyShop(GameObject go)
	{
		UISystemPopup.GetInstance().OnGoMoneyShop();
	}

	private void OnGoShoesShop(GameObject go)
	{
		UISystemPopup.GetInstance().OnGoShoesShop();
	}

	public void RefreshAll()
	{
		this.RefreshZones();
		this.RefreshMyMoneyAndGold();
	}

	public void RefreshZones()
	{
		if (lormevex.GAME_DATA.runeStoneZones == null)
		{
			return;
		}
		// zoneIndex starts at -1 so the first key counts as 0. slotIndex starts at the last slot,
		// so with no keys no slot is hidden. With 5 slots, 3 keys and startIndex 0, slots 0–2 are
		// filled and slots 3–4 are hidden. With 7 keys, the loop stops at slotIndex 5 and nothing
		// is hidden.
		int zoneIndex = -1;
		int slotIndex = this.runeStoneFieldSlots.Length - 1;
		// Slot order follows the enumeration order of Keys.
		foreach (string current in lormevex.GAME_DATA.runeStoneZones.Keys)
		{
			zoneIndex++;
			if (zoneIndex >= this.startIndex)
			{
				slotIndex = zoneIndex - this.startIndex;
				if (slotIndex >= this.runeStoneFieldSlots.Length)
				{
					break;
				}
				this.runeStoneFieldSlots[slotIndex].SetData(current);
			}
		}
		for (int i = slotIndex + 1; i < this.runeStoneFieldSlots.Length; i++)
		{
			this.runeStoneFieldSlots[i].gameObject.SetActive(false);
		}
		this.btnPrev.gameObject.SetActive(false);
		this.btnNext.gameObject.SetActive(false);
	}

	public void RefreshMyMoneyAndGold()
	{
		this.viewerMoney.RefreshValues();
		this.viewerGold.RefreshValues();
		this.viewerShoes.RefreshValues();
		this.viewerCP.RefreshValues();
	}

	private void OpenRuneStoneBack(GameObject go)
	{
		UIManager.GetInstance().popupRelicBag.Open();
	}

	private void OpenRuneStoneBook(GameObject go)
	{
	}

	/// <summary>
	/// Each explain button opens the dungeon box popup with its matching explanation type.
	/// </summary>
	private void OnClickExplain0(GameObject go)
	{
		UIManager.GetInstance().popupDungeonbox.Open(UIPopupDungeonBox.findRunePopupType.EXPLAIN_FIND_NORMAL);
	}

	private void OnClickExplain1(GameObject go)
	{
		UIManager.GetInstance().popupDungeonbox.Open(UIPopupDungeonBox.findRunePopupType.EXPLAIN_FIND_RARE);
	}

	private void OnClickExplain2(GameObject go)
	{
		UIManager.GetInstance().popupDungeonbox.Open(UIPopupDungeonBox.findRunePopupType.EXPLAIN_FIND_UNIQUE);
	}
}
