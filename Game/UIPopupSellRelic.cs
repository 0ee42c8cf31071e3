/*
 * Builds the sell or dismantle panel of the relic bag for rune stones, magic weapons, accessories
 * and ancient weapons. The mode comes from popupRelicBag.pageType, read again on every call, so
 * the same item list is priced and sent differently per page. Items are tracked by id in
 * sellItems. AddSell and RemoveSell change the list, and each change triggers Refresh, which
 * recomputes the whole price from the shop tables. OnPressSell asks for confirmation and hands
 * SendSell to the popup, which sends the comma-joined ids to the matching network call.
 */
using lormevex;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIPopupSellRelic : MonoBehaviour
{
	public const int MAXSELL = 20;

	public UIButton btnSell;

	public UILabel lblSell;

	public UILabel lblInfo;

	public UILabel lblTitle;

	public UILabel lblDetail1;

	public UILabel lblDetail2;

	public RuneStoneSlot slot;

	public UISprite sprSell;

	/// <summary>
	/// Ids picked for sale; Open and Reset replace it with a new list, and AddSell keeps it free of
	/// duplicates.
	/// </summary>
	private List<string> sellItems;

	/// <summary>
	/// Total for the current sellItems: gold for sales, powder for accessory dismantling. Refresh
	/// rebuilds it from zero each time.
	/// </summary>
	private int price;

	private Vector3 vec3;

	private void Start()
	{
		UIEventListener.Get(this.btnSell.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnPressSell);
		this.slot.btnClick.isEnabled = false;
	}

	/// <summary>
	/// Starts a new selection, preloads the item currently shown in popupRelicInfo, then sets
	/// title, prompt and button sprites for the page type.
	/// </summary>
	public void Open()
	{
		base.gameObject.SetActive(true);
		this.sellItems = new List<string>();
		string pageType = UIManager.GetInstance().popupRelicBag.pageType;
		switch (pageType)
		{
		case "TYPE_LIST_SELL_RUNESTONE":
			this.AddSell(UIManager.GetInstance().popupRelicBag.popupRelicInfo.GetTartgetCode());
			this.lblTitle.text = "선택 룬스톤";
			this.lblInfo.text = "판매할 [FFFFFF]룬스톤[-]을 선택해주세요.";
			this.sprSell.spriteName = "btn_sale";
			UIManager.GetInstance().popupRelicBag.sprTitleFont.spriteName = "title_text_sale_rune";
			break;
		case "TYPE_LIST_SELL_MAGIC":
			this.AddSell(UIManager.GetInstance().popupRelicBag.popupRelicInfo.GetMagicTartgetCode());
			this.lblTitle.text = "선택 마법무기";
			this.lblInfo.text = "판매할 [FFFFFF]마법무기[-]를 선택해주세요.";
			this.sprSell.spriteName = "btn_sale";
			UIManager.GetInstance().popupRelicBag.sprTitleFont.spriteName = "title_text_sale_magic";
			break;
		case "TYPE_LIST_SELL_ACC":
			this.AddSell(UIManager.GetInstance().popupRelicBag.popupRelicInfo.GetAccTargetCod());
			this.lblTitle.text = "선택 액세서리";
			this.lblInfo.text = "분해할 [FFFFFF]액세서리[-]를 선택해주세요.";
			this.sprSell.spriteName = "btn_break";
			UIManager.GetInstance().popupRelicBag.sprTitleFont.spriteName = "title_text_sale_acc";
			break;
		case "TYPE_LIST_SELL_ANCIENT":
			// The ancient page takes its target from the same getter as the magic page.
			this.AddSell(UIManager.GetInstance().popupRelicBag.popupRelicInfo.GetMagicTartgetCode());
			this.lblTitle.text = "선택 고대병기";
			this.lblInfo.text = "판매할 [FFFFFF]고대병기[-]를 선택해주세요.";
			this.sprSell.spriteName = "btn_sale";
			UIManager.GetInstance().popupRelicBag.sprTitleFont.spriteName = "text_ancient_sell";
			break;
		}
		UIManager.GetInstance().popupRelicBag.sprTitleFont.MakePixelPerfect();
		// Rune stones show no second detail block, so the slot and first detail label move down to
		// close the gap; other types keep room for the bless lines.
		if (UIManager.GetInstance().popupRelicBag.pageType == "TYPE_LIST_SELL_RUNESTONE")
		{
			this.lblDetail2.text = string.Empty;
			this.ChangeY(this.slot.gameObject, 45f);
			this.ChangeY(this.lblDetail1.gameObject, -10f);
		}
		else
		{
			this.ChangeY(this.slot.gameObject, 90f);
			this.ChangeY(this.lblDetail1.gameObject, 34f);
		}
	}

	/// <summary>
	/// Transform.localPosition returns a Vector3 copy, and C# rejects setting its y directly, so
	/// the value goes through the vec3 field and is written back whole.
	/// </summary>
	private void ChangeY(GameObject go, float value)
	{
		this.vec3 = go.transform.localPosition;
		this.vec3.y = value;
		go.transform.localPosition = this.vec3;
	}

	/// <summary>
	/// Adding an id already in the list does nothing, so neither the slot nor the price changes.
	/// </summary>
	public void AddSell(string value)
	{
		if (!this.sellItems.Contains(value))
		{
			this.sellItems.Add(value);
			this.slot.gameObject.SetActive(true);
			this.Refresh(value);
		}
	}

	/// <summary>
	/// Refresh runs first to reprice the shorter list, but it also reactivates the slot, so hiding
	/// the slot and clearing the details must follow it.
	/// </summary>
	public void RemoveSell(string value)
	{
		this.sellItems.Remove(value);
		this.Refresh(value);
		this.slot.gameObject.SetActive(false);
		this.lblDetail1.text = string.Empty;
		this.lblDetail2.text = string.Empty;
	}

	public bool CheckSell(string value)
	{
		return this.sellItems.Contains(value);
	}

	public int CountSell()
	{
		return this.sellItems.Count;
	}

	public void Reset()
	{
		this.sellItems = new List<string>();
		this.slot.gameObject.SetActive(false);
		this.lblDetail1.text = string.Empty;
		this.lblDetail2.text = string.Empty;
		this.price = 0;
		this.lblSell.text = UIManager.GetCommaScore((long)this.price);
		this.btnSell.isEnabled = false;
	}

	/// <summary>
	/// Recomputes price over all of sellItems for the current page; a non-empty value also loads
	/// that item into the slot and its detail labels. With the default empty value, only the total
	/// and the button state change.
	/// </summary>
	public void Refresh(string value = "")
	{
		this.price = 0;
		int sellPrice = 0;
		string key = string.Empty;
		this.slot.gameObject.SetActive(true);
		string pageType = UIManager.GetInstance().popupRelicBag.pageType;
		switch (pageType)
		{
		case "TYPE_LIST_SELL_RUNESTONE":
			if (value != string.Empty)
			{
				this.slot.SetData(value, "TYPE_LIST_ALL_RUNESTONE", false);
				this.lblDetail1.text = UIManager.GetInstance().popupRelicBag.popupRelicInfo.GetCommentRuneStone(value);
			}
			foreach (string current in this.sellItems)
			{
				// The indexer throws if an id is missing from runeStoneDatas, unlike the other
				// branches, which check with ContainsKey first.
				key = GAME_DATA.runeStoneDatas[current].type;
				// Type strings other than POWER and SUPER that are five or more characters long
				// reduce to their single character at index 4; shorter ones are used whole as the
				// price key.
				if (key != "POWER" && key != "SUPER" && key.Length >= 5)
				{
					key = key.Substring(4, 1);
				}
				// TryGetValue leaves keys that are not in runestoneSellPrice out of the total
				// instead of throwing.
				if (Shop.runestoneSellPrice.TryGetValue(key, out sellPrice))
				{
					this.price += sellPrice;
				}
			}
			break;
		case "TYPE_LIST_SELL_MAGIC":
			if (value != string.Empty)
			{
				this.slot.SetData(value, "TYPE_LIST_ALL_MAGIC", false);
				if (PlayerInfo.GetInstance().magicDataDic.dic.ContainsKey(value))
				{
					MagicData data = PlayerInfo.GetInstance().magicDataDic.dic[value];
					this.lblDetail1.text = UIManager.GetInstance().popupRelicBag.popupRelicInfo.GetCommentMagic(data, value);
					// The color tag opens the block, and each non-empty entry of the three bless
					// slots adds a line starting with "*". With no blesses, the label holds only
					// the tag.
					this.lblDetail2.text = "[b96dff]";
					if (data.bless[0] != string.Empty)
					{
						UILabel label = this.lblDetail2;
						label.text = label.text + "*" + PlayerInfo.GetInstance().magicDataDic.getBlessText(data.bless[0], false) + "\n";
					}
					if (data.bless[1] != string.Empty)
					{
						UILabel label = this.lblDetail2;
						label.text = label.text + "*" + PlayerInfo.GetInstance().magicDataDic.getBlessText(data.bless[1], false) + "\n";
					}
					if (data.bless[2] != string.Empty)
					{
						UILabel label = this.lblDetail2;
						label.text = label.text + "*" + PlayerInfo.GetInstance().magicDataDic.getBlessText(data.bless[2], false) + "\n";
					}
				}
			}
			foreach (string current in this.sellItems)
			{
				if (PlayerInfo.GetInstance().magicDataDic.dic.ContainsKey(current))
				{
					// Price is looked up by grade and then by level, both as strings; a missing
					// pair in magicweaponSellPrice throws.
					this.price += Shop.magicweaponSellPrice[PlayerInfo.GetInstance().magicDataDic.dic[current].m_grade.ToString()][PlayerInfo.GetInstance().magicDataDic.dic[current].lv.ToString()];
				}
			}
			break;
		case "TYPE_LIST_SELL_ACC":
			if (value != string.Empty)
			{
				this.slot.SetData(value, "TYPE_LIST_ALL_ACC", false);
				if (PlayerInfo.GetInstance().accessoryDataDic.dic.ContainsKey(value))
				{
					AccessoryData data2 = PlayerInfo.GetInstance().accessoryDataDic.dic[value];
					this.lblDetail1.text = UIManager.GetInstance().popupRelicBag.popupRelicInfo.GetCommentAccessory(data2, value, false);
					this.lblDetail2.text = string.Empty;
					this.lblDetail2.text = UIManager.GetInstance().popupRelicBag.popupRelicInfo.AccAddAbility(ref data2, value, string.Empty);
					if (data2.bless != string.Empty)
					{
						UILabel label = this.lblDetail2;
						label.text = label.text + "\n\n[b96dff]*" + PlayerInfo.GetInstance().magicDataDic.getBlessText(data2.bless, false);
					}
				}
			}
			foreach (string current in this.sellItems)
			{
				if (PlayerInfo.GetInstance().accessoryDataDic.dic.ContainsKey(current))
				{
					// Only grades A, B and C add their powder value from accessoryToPowderList;
					// any other grade adds nothing.
					switch (PlayerInfo.GetInstance().accessoryDataDic.dic[current].m_grade)
					{
					case AccessoryData.GRADE.A:
						this.price += Shop.accessoryToPowderList["A"];
						break;
					case AccessoryData.GRADE.B:
						this.price += Shop.accessoryToPowderList["B"];
						break;
					case AccessoryData.GRADE.C:
						this.price += Shop.accessoryToPowderList["C"];
						break;
					}
				}
			}
			break;
		case "TYPE_LIST_SELL_ANCIENT":
			if (value != string.Empty)
			{
				this.slot.SetData(value, "TYPE_LIST_ALL_ANCIENT", false);
				if (PlayerInfo.GetInstance().ancientDataDic.dic.ContainsKey(value))
				{
					MagicData data3 = PlayerInfo.GetInstance().ancientDataDic.dic[value];
					this.lblDetail1.text = UIManager.GetInstance().popupRelicBag.popupRelicInfo.GetCommentAncient(data3, value);
					this.lblDetail2.text = "[b96dff]";
					if (data3.bless[0] != string.Empty)
					{
						UILabel label = this.lblDetail2;
						label.text = label.text + "*" + PlayerInfo.GetInstance().ancientDataDic.getBlessText(data3.bless[0], false) + "\n";
					}
					if (data3.bless[1] != string.Empty)
					{
						UILabel label = this.lblDetail2;
						label.text = label.text + "*" + PlayerInfo.GetInstance().ancientDataDic.getBlessText(data3.bless[1], false) + "\n";
					}
					if (data3.bless[2] != string.Empty)
					{
						UILabel label = this.lblDetail2;
						label.text = label.text + "*" + PlayerInfo.GetInstance().ancientDataDic.getBlessText(data3.bless[2], false) + "\n";
					}
				}
			}
			foreach (string current in this.sellItems)
			{
				if (PlayerInfo.GetInstance().ancientDataDic.dic.ContainsKey(current))
				{
					// Ancient weapons use the magic weapon price table, keyed the same way by
					// grade and level.
					this.price += Shop.magicweaponSellPrice[PlayerInfo.GetInstance().ancientDataDic.dic[current].m_grade.ToString()][PlayerInfo.GetInstance().ancientDataDic.dic[current].lv.ToString()];
				}
			}
			break;
		}
		this.lblSell.text = UIManager.GetCommaScore((long)this.price);
		// A zero total, from an empty list or from items with no price entry, blanks the label and
		// disables the sell button.
		if (this.price == 0)
		{
			this.lblSell.text = string.Empty;
			this.btnSell.isEnabled = false;
		}
		else
		{
			this.btnSell.isEnabled = true;
		}
	}

	public void OnPressSell(GameObject go)
	{
		string value = string.Empty;
		string pageType = UIManager.GetInstance().popupRelicBag.pageType;
		switch (pageType)
		{
		case "TYPE_LIST_SELL_RUNESTONE":
			value = string.Format("{0}골드에\n룬스톤을 판매하시겠습니까?", this.price);
			break;
		case "TYPE_LIST_SELL_MAGIC":
			value = string.Format("{0}골드에\n마법무기를 판매하시겠습니까?", this.price);
			break;
		case "TYPE_LIST_SELL_ACC":
			value = string.Format("액세서리를 분해하시겠습니까?\n\n획득 마법의 가루 : {0}개", this.price);
			break;
		case "TYPE_LIST_SELL_ANCIENT":
			value = string.Format("{0}골드에\n고대병기를 판매하시겠습니까?", this.price);
			break;
		}
		// SendSell is passed as the after-close callback of the ok/cancel popup, so no request is
		// made here.
		UISystemPopup.OpenPopup(string.Empty, value, "ok_cancel", new UISystemPopup.ExcuteAfterClose(this.SendSell));
	}

	public void SendSell()
	{
		string text = string.Empty;
		// Joins ids with commas and no trailing separator: ["a","b","c"] gives "a,b,c", and an
		// empty list gives an empty string.
		for (int i = 0; i < this.sellItems.Count; i++)
		{
			if (i != 0)
			{
				text += ",";
			}
			text += this.sellItems[i];
		}
		string pageType = UIManager.GetInstance().popupRelicBag.pageType;
		switch (pageType)
		{
		case "TYPE_LIST_SELL_RUNESTONE":
			NetworkManager.GetInstance().SendSellRuneStone(text);
			break;
		case "TYPE_LIST_SELL_MAGIC":
			NetworkManager.GetInstance().SendMagicWeaponSell(text);
			break;
		case "TYPE_LIST_SELL_ANCIENT":
			NetworkManager.GetInstance().SendAncientSell(text);
			break;
		case "TYPE_LIST_SELL_ACC":
			NetworkManager.GetInstance().SendDecomposeAccessory(text);
			break;
		}
	}
}
