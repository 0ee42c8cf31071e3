/*
 * Shows the result of a shop purchase of accessories, magic weapons or ancient weapons. One of the
 * three Open methods parses a comma-separated id list and calls SetList. For a single id, SetList
 * hands off to the relic info popup. For several, it fills a fixed pool of slots, and InitPosition
 * lays them out and skins the title for the type. The link button closes the shop and opens the
 * relic bag on the matching list.
 */
using lormevex;
using System;
using UnityEngine;

public class UIPopupShopRelicList : MonoBehaviour
{
	private enum TYPE
	{
		ACC,
		MAGIC,
		ANCIENT
	}

	private UIPopupShopRelicList.TYPE m_type;

	public GameObject PrefabSlot;

	private RuneStoneSlot[] slots;

	public UIButton btnClose;

	public UIButton btnLink;

	public UISprite spPlus;

	public UISprite spTitle;

	public UISprite spLink;

	public Transform tranList;

	public ParticleSystem particle;

	/// <summary>
	/// Ids from the last Open call; every index is checked against its length, so the last id's
	/// slot gets the highlighted position.
	/// </summary>
	private string[] ids;

	private bool lastA;

	/// <summary>
	/// Creates the fixed pool of 12 hidden slots under tranList, wires the buttons, and starts the
	/// popup hidden. SetList writes slots by index, so it can place at most 12 ids.
	/// </summary>
	private void Awake()
	{
		this.slots = new RuneStoneSlot[12];
		for (int i = 0; i < 12; i++)
		{
			this.slots[i] = ((GameObject)UnityEngine.Object.Instantiate(this.PrefabSlot)).GetComponent<RuneStoneSlot>();
			this.slots[i].gameObject.SetActive(false);
			this.slots[i].transform.parent = this.tranList;
		}
		UIEventListener.Get(this.btnClose.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickClose);
		UIEventListener.Get(this.btnClose.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickClose);
		UIEventListener.Get(this.btnLink.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickLink);
		UIEventListener.Get(this.btnLink.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickLink);
		this.OnClickClose(null);
	}

	private void InitPosition()
	{
		for (int i = 0; i < this.slots.Length; i++)
		{
			switch (this.m_type)
			{
			case UIPopupShopRelicList.TYPE.ACC:
				// Accessories use a grid of five columns, 120 apart from x=-300, with rows 110
				// apart going down from y=130. Index 7, for example, lands at column 2 and row 1,
				// which is (-60, 20).
				this.slots[i].transform.localPosition = new Vector3(-300f + Mathf.Floor((float)(i % 5)) * 120f, 130f + Mathf.Floor((float)(i / 5)) * -110f, -20f);
				// The slot at the last id's index is moved to a separate spot below the grid;
				// SetList puts the first grade-A item there.
				if (i == this.ids.Length - 1)
				{
					this.slots[i].transform.localPosition = new Vector3(0f, -90f, -20f);
				}
				break;
			case UIPopupShopRelicList.TYPE.MAGIC:
			case UIPopupShopRelicList.TYPE.ANCIENT:
				// Magic and ancient weapons use one row, 120 apart from x=-300.
				this.slots[i].transform.localPosition = new Vector3(-300f + (float)i * 120f, 100f, -20f);
				if (i == this.ids.Length - 1)
				{
					this.slots[i].transform.localPosition = new Vector3(0f, -30f, -20f);
				}
				break;
			}
			// Slots past the number of ids are hidden, so pool entries left from an earlier,
			// larger result do not show.
			if (this.ids.Length <= i)
			{
				this.slots[i].gameObject.SetActive(false);
			}
		}
		switch (this.m_type)
		{
		case UIPopupShopRelicList.TYPE.MAGIC:
			this.spTitle.spriteName = "text_magic";
			this.spLink.spriteName = "btn_text_magicGo";
			this.spPlus.transform.localPosition = new Vector3(-55f, -85f, -41f);
			break;
		case UIPopupShopRelicList.TYPE.ACC:
			this.spTitle.spriteName = "text_acc";
			this.spLink.spriteName = "btn_text_accGo";
			this.spPlus.transform.localPosition = new Vector3(-55f, -145f, -41f);
			break;
		case UIPopupShopRelicList.TYPE.ANCIENT:
			this.spTitle.spriteName = "text_act";
			this.spLink.spriteName = "btn_text_actGo";
			this.spPlus.transform.localPosition = new Vector3(-55f, -85f, -41f);
			break;
		}
		this.spTitle.MakePixelPerfect();
		this.spLink.MakePixelPerfect();
	}

	public void OpenMagic(string str)
	{
		this.m_type = UIPopupShopRelicList.TYPE.MAGIC;
		// Splitting an empty string gives one empty element, which sends SetList down the
		// single-item path.
		this.ids = str.Split(new char[]
		{
			','
		});
		this.SetList();
	}

	public void OpenAcc(string str)
	{
		this.m_type = UIPopupShopRelicList.TYPE.ACC;
		this.ids = str.Split(new char[]
		{
			','
		});
		this.SetList();
	}

	public void OpenAncient(string str)
	{
		this.m_type = UIPopupShopRelicList.TYPE.ANCIENT;
		this.ids = str.Split(new char[]
		{
			','
		});
		this.SetList();
	}

	/// <summary>
	/// The order matters: SetData fills the slots first, then InitPosition places them and hides
	/// the ones not used.
	/// </summary>
	public void SetList()
	{
		base.gameObject.SetActive(true);
		this.particle.Stop();
		this.lastA = false;
		// A single id skips the list and opens that item in the relic info popup, then hides this
		// one again.
		if (this.ids.Length == 1)
		{
			switch (this.m_type)
			{
			case UIPopupShopRelicList.TYPE.ACC:
				UISystemPopup.GetInstance().relicInfo.Open(this.ids[0], UIPopupRelicInfo.TYPE.accessory, true, true);
				break;
			case UIPopupShopRelicList.TYPE.MAGIC:
				UISystemPopup.GetInstance().relicInfo.Open(this.ids[0], UIPopupRelicInfo.TYPE.magic, true, true);
				break;
			case UIPopupShopRelicList.TYPE.ANCIENT:
				UISystemPopup.GetInstance().relicInfo.Open(this.ids[0], UIPopupRelicInfo.TYPE.ancient, true, true);
				break;
			}
			base.gameObject.SetActive(false);
			return;
		}
		if (this.ids.Length > 1)
		{
			SoundManager.GetInstance().missionSuccess.PlaySound();
			int num = 0;
			bool flag = false;
			for (int i = 0; i < this.ids.Length; i++)
			{
				switch (this.m_type)
				{
				case UIPopupShopRelicList.TYPE.ACC:
					// The first grade-A item goes into the last slot and skips the num increment,
					// so the rest fill slots from 0 in order. For ids [x, yA, z]: x goes to slot
					// 0, z to slot 1, and yA to slot 2. The dictionary indexer throws if an id is
					// not owned.
					if (PlayerInfo.GetInstance().accessoryDataDic.dic[this.ids[i]].m_grade == AccessoryData.GRADE.A && !flag)
					{
						flag = true;
						this.slots[this.ids.Length - 1].SetData(this.ids[i], "TYPE_LIST_ALL_ACC", false);
						continue;
					}
					this.slots[num].SetData(this.ids[i], "TYPE_LIST_ALL_ACC", false);
					break;
				case UIPopupShopRelicList.TYPE.MAGIC:
					if (PlayerInfo.GetInstance().magicDataDic.dic[this.ids[i]].m_grade == MagicData.GRADE.A && !flag)
					{
						flag = true;
						this.slots[this.ids.Length - 1].SetData(this.ids[i], "TYPE_LIST_ALL_MAGIC", false);
						continue;
					}
					this.slots[num].SetData(this.ids[i], "TYPE_LIST_ALL_MAGIC", false);
					break;
				case UIPopupShopRelicList.TYPE.ANCIENT:
					if (PlayerInfo.GetInstance().ancientDataDic.dic[this.ids[i]].m_grade == MagicData.GRADE.A && !flag)
					{
						flag = true;
						this.slots[this.ids.Length - 1].SetData(this.ids[i], "TYPE_LIST_ALL_ANCIENT", false);
						continue;
					}
					this.slots[num].SetData(this.ids[i], "TYPE_LIST_ALL_ANCIENT", false);
					break;
				}
				num++;
			}
		}
		this.InitPosition();
	}

	public void OnClickClose(GameObject go)
	{
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Closes this popup and any open shop, clearing isOpenShop, then opens the relic bag on the
	/// list for the current type.
	/// </summary>
	public void OnClickLink(GameObject go)
	{
		this.OnClickClose(null);
		if (UISystemPopup.isOpenShop)
		{
			UISystemPopup.GetInstance().CloseShop();
			UISystemPopup.isOpenShop = false;
		}
		switch (this.m_type)
		{
		case UIPopupShopRelicList.TYPE.MAGIC:
			UIManager.GetInstance().popupRelicBag.Open("TYPE_LIST_ALL_MAGIC");
			break;
		case UIPopupShopRelicList.TYPE.ANCIENT:
			UIManager.GetInstance().popupRelicBag.Open("TYPE_LIST_ALL_ANCIENT");
			break;
		case UIPopupShopRelicList.TYPE.ACC:
			UIManager.GetInstance().popupRelicBag.Open("TYPE_LIST_ALL_ACC");
			break;
		}
	}
}
