/*
 * Runs the shop screen: three item categories, a preview of the player's character setup, and
 * several status badges. Start wires the slot and button click handlers, and OpenShop then
 * refreshes the preview, money, item lists and selected-item info. A slot click reads its index
 * from the last character of the clicked object's name and stores it in _selectedItemSlot.
 * RefreshSelectedItemInfo, RefreshMyItems and OnClickBuyItem each read that index together with
 * category. Update does its work only after network init: it moves the dash preview, sets badges
 * from event time windows and scrolls the preview background.
 */
using UnityEngine;
using System;

public class UIShopPanel : MonoBehaviour {
	/// <summary>
	/// Compared against category to choose which panel, info layout and purchase request are used.
	/// </summary>
	public const string CATE_NORAMAL		= "normal";
	public const string CATE_CPMARKET		= "cp";
	public const string CATE_PREMIUMMARKET  = "premium";

	/// <summary>
	/// refreshBoostItems loops indexes 0 to 3 over itemSlots, itemNums, coinIcons and the matching
	/// shop and bought-item data, so these arrays must keep at least four entries in the same slot
	/// order.
	/// </summary>
	public UICheckbox[] itemSlots = new UICheckbox[4];
	public UISprite[] backPanels = new UISprite[4];
	public UISprite[] coinIcons = new UISprite[4];
	public UILabel[] itemNums = new UILabel[4];
	
	/// <summary>
	/// RefreshMyItems indexes these three arrays with _selectedItemSlot, so a selected CP index
	/// must be valid for all of them.
	/// </summary>
	public UICheckbox[] itemSlots_cp = new UICheckbox[1];
	public UILabel[] itemNums_cp = new UILabel[1];
	public UILabel[] itemAmounts_cp = new UILabel[1];

	/// <summary>
	/// Entries may be left null; Start and RefreshMyItems skip null slots.
	/// </summary>
	public UICheckbox[] itemSlots_premium = new UICheckbox[2];
	public UILabel[] itemNums_premium = new UILabel[2];
	public UILabel[] itemAmounts_premium = new UILabel[2];

	public UILabel lblItemInfo;
	public UILabel lblItemName;
	public UILabel lblItemInfoD;
	public UILabel lblItemNameD;
	public UILabel lblItemMoney;

	public UIMoneyViewer viewerMoney;
	public UIMoneyViewer viewerGold;

	public UISprite pnlOpLine;

	public UILabel lblMagnet;
	public UILabel lblBridge;
	public UILabel lblWingCoin;
	public UILabel lblBig;
	public UILabel lblBooster;	
	
	public UISlider sldMagnet;
	public UISlider sldBridge;
	public UISlider sldWingCoin;
	public UISlider sldBig;
	public UISlider sldBooster;
	public UISprite pnlPetIssue;
	public UISprite pnlBuyButton;
	public UISprite pnlRuneStoneIssue;
	public UISprite pnlCharIssue;
	public UISprite pnlHybridizationIssueInRanking;
	
	public GameObject[] pnlCategories;

	public GameObject itemInfoPanel;
	public GameObject itemInfoPanelDefault;
	
	public GameObject arrow;
	
	public string category = CATE_NORAMAL;

	public int premiumMarketShopPetBuyNum;

	public UIButton btnRuneStone;
	public UIButton btnBuyItem;
	public UIButton btnChangeCharacter;
	public UIButton btnChangeVehicle;
	public UIButton btnChangePet;
	public UIButton btnAdventure;
	
	public UISprite[] pnlNews;

	public UILabel[] lblInfos;

	public UISprite iconMoney;
	public UISprite iconGold;
	public UISprite iconCP;

	public UISprite pnlItemBuy;
	public UISprite pnlItemOpen;

	/// <summary>
	/// Index of the selected slot within the current category, with -1 meaning none; Start sets -1,
	/// OpenShop turns -1 into 0, and a CP slot with no cost sets it back to -1.
	/// </summary>
	private int _selectedItemSlot;

	/// <summary>
	/// While true, Update moves the player and vehicle up and down around _basePlayerY, driven by
	/// _dashFrameCount.
	/// </summary>
	private bool _isDash;
	private int _dashFrameCount;
	private float _basePlayerY;

	public FieldObject particleDash;
	public FieldObject particleDashPetSky;
	public FieldObject particleDashPetLand;
	public FieldObject particleDashLast;
	public FieldObject particleShield;

	/// <summary>
	/// Counts Update calls after the preview deadline has passed; once it reaches 10, each later
	/// pass calls ResetPrevItemEffect.
	/// </summary>
	int Update_delayCount = 0;

	/// <summary>
	/// Time.time after which the preview effect may be reset; -1 turns the check in Update off.
	/// </summary>
	private float _effectPreViewTime = 0f;

	[Header("PREVIEW")]
	public Player displayPlayer;
	public Vehicle displayVehicle;
	public PetLand displayPetLand;
	public PetSky displayPetSky;
	public CharacterPerview charPreview;

	public UIButton btnPreviewMain;
	public UIButton btnPreviewSub;

	public UISprite backSprite;
	public UISprite sprBonusGold;
	public UILabel lblBonusGold;
	public UILabel lblClassBonus;

	public UIButton btnGoGoldShop;
	public UIButton btnGoMoneyShop;
	public UIButton btnShoesShop;

	public Transform tranPreviewbg;

	[Header("EXP BOOSTER")]
	public UIButton BtnExpBooster;
	public UILabel lblExpBooster1;
	public UILabel lblExpBooster2;
	public UISprite sprExpBooster1;
	public UISprite sprExpBooster2;

	public UISprite sprExpbSale;
	public UISprite sprExpbFree;
	
	public GameObject effExpBooster1;
	public GameObject effExpBooster2;

	private Vector3 vec3;

	/// <summary>
	/// Keeps Main's run type while RefreshMyLevel briefly switches it to CHAMPION to read the class
	/// bonus.
	/// </summary>
	private Main.RUNTYPE backupRunType = Main.RUNTYPE.NORMAL;

	public bool isSelectedPremiumPet = false;
	public bool isSelectedBestPet = false;//prob had been selected

	/// <summary>
	/// Chooses between the main and relay character for the preview; strPreviewType holds the
	/// matching "M" or "R" key for the equipped-item dictionaries.
	/// </summary>
	private bool isPreviewMain = true;
	private string strPreviewType = "M";


	void Start() 
	{
		// The fixed bound of 4 requires itemSlots to hold at least four slots; the CP and premium
		// loops use their array lengths instead.
		for(int i = 0; i<4; i++)
		{
			UIEventListener.Get(itemSlots[i].gameObject).onClick += new UIEventListener.VoidDelegate(OnClickItemSlot);
		}
		for(int i = 0; i<itemSlots_cp.Length; i++)
		{
			UIEventListener.Get(itemSlots_cp[i].gameObject).onClick += new UIEventListener.VoidDelegate(OnClickCPItemSlot);
		}
		for(int i=0; i<itemSlots_premium.Length; i++)
		{
			if(itemSlots_premium[i] != null) UIEventListener.Get(itemSlots_premium[i].gameObject).onClick += new UIEventListener.VoidDelegate(OnClickPremiumItemSlot);
		}

		itemInfoPanel.SetActive(false);

		// No slot is selected until OpenShop runs or a slot is clicked.
		_selectedItemSlot = -1;

		// Stores the rest height that the dash movement offsets from and that ResetPrevItemEffect
		// returns to.
		_basePlayerY = displayPlayer.y;

		// Cleared here because Update writes the SP event text only into an empty label, so the
		// first frame inside an event window fills it.
		UIManager.GetInstance().lblBonusSP.text = string.Empty;

		// ADD - Event //
		UIEventListener.Get(btnGoGoldShop.gameObject).onClick = new UIEventListener.VoidDelegate(OnGoGoldShop);
		// These handlers are assigned with = rather than +=, which replaces any handler already on
		// these buttons.
		UIEventListener.Get(btnGoMoneyShop.gameObject).onClick = new UIEventListener.VoidDelegate(OnGoMoneyShop);
		UIEventListener.Get(btnShoesShop.gameObject).onClick = new UIEventListener.VoidDelegate(OnGoShoesShop);

		UIEventListener.Get(BtnExpBooster.gameObject).onClick = new UIEventListener.VoidDelegate(OnOpenExpbooster);

		UIEventListener.Get(btnPreviewMain.gameObject).onClick = new UIEventListener.VoidDelegate(OnClickPreviewMain);
		UIEventListener.Get(btnPreviewSub.gameObject).onClick = new UIEventListener.VoidDelegate(OnClickPreviewSub);
	}

	public void OpenShop()
	{
		// In the normal category this panel is hidden again by RefreshMyItems and
		// RefreshSelectedItemInfo, which show the default info panel instead.
		itemInfoPanel.SetActive(true);

		if(_selectedItemSlot == -1)
		{
			_selectedItemSlot = 0;
		}

		// Removing and then adding keeps exactly one OnClickBuyItem subscription however often the
		// shop is opened; removing a delegate that is not subscribed does nothing.
		UIEventListener.Get(btnBuyItem.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClickBuyItem);
		UIEventListener.Get(btnBuyItem.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickBuyItem);

		// RefreshMyLevel also calls addEvent, so the change and rune buttons and the sale badges
		// are rebound and updated on every open.
		RefreshMyLevel();
		RefreshMyMoneyAndGold();
		RefreshMyItems();
		RefreshShoesNum();
		RefreshSelectedItemInfo();


		// the relay slot stays unselected without a relay character //
		if( PlayerInfo.GetInstance().relayReadyCharacter == string.Empty )
		{
			SetItemSelectNone(1);
		}
	}

	/// <summary>
	/// Unchecks one normal slot, saves local data so the cleared state persists, then redraws slot
	/// backgrounds so sprites match the checkboxes.
	/// </summary>
	private void SetItemSelectNone(int idx)
	{
		itemSlots[idx].isChecked = false;

		PlayerInfo.GetInstance().SaveLocalDatas();

		refreshbackPanels();
	}

	public void addEvent()
	{
		// Each button uses remove-then-add, because addEvent runs on every RefreshMyLevel and
		// would otherwise stack duplicate handlers.
		UIEventListener.Get(btnChangeCharacter.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClickChangeCharacter);
		UIEventListener.Get(btnChangeCharacter.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickChangeCharacter);
		
		UIEventListener.Get(btnChangeVehicle.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClickChangeVehicle);
		UIEventListener.Get(btnChangeVehicle.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickChangeVehicle);

		UIEventListener.Get(btnChangePet.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClickChangePet);
		UIEventListener.Get(btnChangePet.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickChangePet);

		UIEventListener.Get(btnRuneStone.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClickRuneStone);
		UIEventListener.Get(btnRuneStone.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickRuneStone);
		
		// btnAdventure is optional; without it the adventure popup is not wired.
		if (btnAdventure != null) UIEventListener.Get(btnAdventure.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClickAdventure);
		if (btnAdventure != null) UIEventListener.Get(btnAdventure.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickAdventure);

		
		// SET NEW & SALE //
		UIManager.GetInstance().sprSale.gameObject.SetActive(false);
		// Both badges are hidden first, and each later condition overwrites the sprite, so sale
		// beats event and event beats special product; with special products and saleAll both
		// present, the badge ends as icon_sale.
		UIManager.GetInstance().sprSale2.gameObject.SetActive(false);

		if (lormevex.Shop.cashSpecialProduct.Count > 0)
		{
			UIManager.GetInstance().sprSale.gameObject.SetActive(true);
			UIManager.GetInstance().sprSale2.gameObject.SetActive(true);
			UIManager.GetInstance().sprSale.spriteName = UIManager.GetInstance().sprSale2.spriteName = "icon_special";
		}
		
		if (lormevex.Shop.eventAll)
		{
			UIManager.GetInstance().sprSale.gameObject.SetActive(true);
			UIManager.GetInstance().sprSale2.gameObject.SetActive(true);
			UIManager.GetInstance().sprSale.spriteName = UIManager.GetInstance().sprSale2.spriteName = "icon_event";
		}
		
		if (lormevex.Shop.saleAll)
		{
			UIManager.GetInstance().sprSale.gameObject.SetActive(true);
			UIManager.GetInstance().sprSale2.gameObject.SetActive(true);
			UIManager.GetInstance().sprSale.spriteName = UIManager.GetInstance().sprSale2.spriteName = "icon_sale";
		}
		
		// newIcons is indexed in step with pnlNews, so it needs at least pnlNews.Length entries;
		// null panels are skipped.
		for(int i=0; i<pnlNews.Length; i++)
		{
			if(lormevex.GAME_DATA.newIcons[i])
			{
				if(pnlNews[i] != null) pnlNews[i].gameObject.SetActive(true);
			}
			else
			{
				if(pnlNews[i] != null) pnlNews[i].gameObject.SetActive(false);
			}
		}
	}

	void OnGoGoldShop(GameObject go)
	{
		UISystemPopup.GetInstance().OnGoGoldShop();
	}
	
	void OnGoMoneyShop(GameObject go)
	{
		UISystemPopup.GetInstance().OnGoMoneyShop();
	}

	void OnGoShoesShop(GameObject go)
	{
		UISystemPopup.GetInstance().OnGoShoesShop();
	}	
	
	public void RefreshShoesNum()
	{
	}

	void OnClickLuckyPotion(GameObject go)
	{
		NetworkManager.GetInstance().SendBuyItem(6, 1);
	}

	/// <summary>
	/// In the normal and premium categories the slot index is sent as the item id with quantity 1;
	/// other categories send nothing from here.
	/// </summary>
	void OnClickBuyItem(GameObject go)
	{
		if(category == CATE_NORAMAL)
		{
			NetworkManager.GetInstance().SendBuyItem(_selectedItemSlot, 1);
		} 
		else if(category == CATE_PREMIUMMARKET)
		{
			// Premium slots 0 to 3 are blocked while changePerk is non-null, and a popup is shown
			// instead of sending the purchase.
			if((_selectedItemSlot == 0 || _selectedItemSlot == 1 || _selectedItemSlot == 2 || _selectedItemSlot == 3)
				&& lormevex.GAME_DATA.changePerk != null)
			{
				UISystemPopup.OpenPopup(string.Empty, "마법변경을 완료 하지 않은 소환수가 있어 소환서 구매가 불가능 합니다.\n소환수 창에서 마법변경을 완료해주세요.", "ok");
			}
			else
			{
				NetworkManager.GetInstance().SendBuyPremiumItem(_selectedItemSlot, 1);
			}
		}
	}

	void OnClickChangeCharacter(GameObject go)
	{
		UIManager.GetInstance().popupChangeChar.Open();
	}
	
	void OnClickChangeVehicle(GameObject go)
	{
		UIManager.GetInstance().popupChangeVehicle.Open();
	}

	void OnClickChangePet(GameObject go)
	{
		UIManager.GetInstance().popupChangePet.Open();
	}
	
	void OnClickLevelUpChar(GameObject go)
	{
	}

	void OnClickLevelUpVehicle(GameObject go)
	{
		NetworkManager.GetInstance().SendLevelUp(PlayerInfo.GetInstance().vehicle);
	}

	void OnClickEvolution(GameObject go)
	{
		UIManager.GetInstance().popupEvolution.Open(PlayerInfo.GetInstance().vehicle);
	}

	void OnClickRuneStone(GameObject go)
	{
		UIManager.GetInstance().popupRelicBag.Open();
	}

	void OnClickAdventure(GameObject go)
	{
		UIManager.GetInstance().popupFindRuneStone.Open();
	}

	/// <summary>
	/// Handles a click on a normal-shop slot: checks the relay rule, selects the slot, refreshes
	/// the info and preview arrow, and saves the checkbox state.
	/// </summary>
	void OnClickItemSlot(GameObject go)
	{
		ShopDatas sd = ShopDatas.GetInstance();


		// The index is the last character of the object name, so "Slot2" gives 2; only 0 to 9 are
		// possible, and a name ending in a non-digit makes int.Parse throw.
		int idx = int.Parse(go.name.Substring(go.name.Length-1));
		
		// Slot 1 needs a relay character; without one its checkbox is cleared and a popup offers
		// to open the character-change popup. Execution continues, so slot 1 still becomes the
		// selected index for the info text.
		if(idx==1 && PlayerInfo.GetInstance().relayReadyCharacter == string.Empty)
		{
			// relay 캐릭터가 없으면 선택을 막습니다. //
			
			SetItemSelectNone(1);
			
			UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_NOTSET_RELEAY, "ok_cancel", UIManager.GetInstance().popupChangeChar.Open);
		}

		_selectedItemSlot = idx;

		RefreshSelectedItemInfo();
		SetPrevItemEffect(idx);
		refreshbackPanels();
		refreshBoostItems();

		// Saves the toggled checkbox state, since slot checks are part of the local data.
		PlayerInfo.GetInstance().SaveLocalDatas();
	}
	/// <summary>
	/// Uses the _2 background for checked slots and _1 for unchecked ones; it indexes itemSlots by
	/// backPanels.Length, so itemSlots needs at least as many entries.
	/// </summary>
	public void refreshbackPanels(){
		for(int i=0; i<backPanels.Length; i++){
			if(itemSlots[i].isChecked){
				backPanels[i].spriteName = "bg_itemCheck_2";
			} else{
				backPanels[i].spriteName = "bg_itemCheck_1";
			}
		}
	}

	/// <summary>
	/// Handles a click on a CP slot, reading its index from the last character of the object name.
	/// </summary>
	void OnClickCPItemSlot(GameObject go)
	{
		ShopDatas sd = ShopDatas.GetInstance();


		int idx = int.Parse(go.name.Substring(go.name.Length-1));
		// Costs are looked up in the normal shopItems list at the same index; when both are zero
		// the slot is deselected and the info panel hidden.
		if(sd.shopItems[idx].cost_money == 0 && sd.shopItems[idx].cost_gold == 0)
		{
			itemInfoPanel.SetActive(false);
			_selectedItemSlot = -1;
		}
		else
		{
			_selectedItemSlot = idx;

			RefreshSelectedItemInfo();
		}
	}

	/// <summary>
	/// Premium slots take any parsed index without checking it against shopPremiumItems.
	/// </summary>
	void OnClickPremiumItemSlot(GameObject go)
	{
		ShopDatas sd = ShopDatas.GetInstance();


		int idx = int.Parse(go.name.Substring(go.name.Length-1));

		_selectedItemSlot = idx;

		RefreshSelectedItemInfo();
	}

	/// <summary>
	/// Stops all five preview particle systems, then moves the arrow to a fixed x for the slot
	/// while keeping its y. Slot 3 sits at 378.5, between slots 1 and 2, so x does not rise with
	/// the index. Indexes outside 0 to 3 leave the arrow where it was.
	/// </summary>
	private void SetPrevItemEffect(int index_p)
	{
		PlayerInfo PI = PlayerInfo.GetInstance();
		
		particleDash.particle.Stop();
		particleDashPetSky.particle.Stop();
		particleDashPetLand.particle.Stop();
		particleShield.particle.Stop();
		particleDashLast.particle.Stop();

		switch(index_p)
		{
		case 0:
			arrow.gameObject.transform.localPosition = new Vector3(140.5f, arrow.gameObject.transform.localPosition.y, 0f);
			break;
		case 1:
			arrow.gameObject.transform.localPosition = new Vector3(255.5f, arrow.gameObject.transform.localPosition.y, 0f);
			break;
		case 2:
			arrow.gameObject.transform.localPosition = new Vector3(500.5f, arrow.gameObject.transform.localPosition.y, 0f);
			break;
		case 3:
			arrow.gameObject.transform.localPosition = new Vector3(378.5f, arrow.gameObject.transform.localPosition.y, 0f);
			break;
		}

	}

	/// <summary>
	/// Stops the particles, turns the deadline off with -1, ends the dash, returns player and
	/// vehicle to the stored base height, and puts the preview back into the run animation.
	/// </summary>
	public void ResetPrevItemEffect()
	{
		particleDash.particle.Stop();
		particleDashPetSky.particle.Stop();
		particleDashPetLand.particle.Stop();
		particleShield.particle.Stop();
		particleDashLast.particle.Stop();

		_effectPreViewTime = -1f;
		_isDash = false;
		displayPlayer.y = _basePlayerY;
		displayPlayer.RenderPosition();
		displayVehicle.y = _basePlayerY;
		displayVehicle.RenderPosition();
		charPreview.SetDisplayCharacterMotion("run", Epic.ConstantDatas.CharacterAnimationType.RUN);
	}

	/// <summary>
	/// Fills the info panel for the selected slot of the current category, then updates the normal
	/// slot labels; both premium pet flags start false on every call.
	/// </summary>
	public void RefreshSelectedItemInfo()
	{
		isSelectedPremiumPet = false;
		isSelectedBestPet = false;
		
		if(category == CATE_NORAMAL)
		{
			pnlItemBuy.gameObject.SetActive(true);
			pnlItemOpen.gameObject.SetActive(false);
			
			itemInfoPanel.SetActive(false);
			itemInfoPanelDefault.SetActive(true);

			if(_selectedItemSlot >= 0)
			{
				ShopDatas sd = ShopDatas.GetInstance();


				lblItemNameD.text = sd.shopItems[_selectedItemSlot].name;
				lblItemInfoD.text = sd.shopItems[_selectedItemSlot].info;
				
				// Money takes precedence over gold. The price turns red when the player can't
				// afford it, and a positive original price is put in front and the strike line
				// shown. Example: cost 900, original 1200, money 500 gives "1200 [FF0000]"
				// followed by GetCommaScore(900).
				int money = sd.shopItems[_selectedItemSlot].cost_money;
				int gold = sd.shopItems[_selectedItemSlot].cost_gold;
				int orginalPrice  = sd.shopItems[_selectedItemSlot].originalPrice;
				
				pnlBuyButton.spriteName = "button_shop_buy";
				
				int myMoney = (int)PlayerInfo.GetInstance().money;
				int myGold = (int)PlayerInfo.GetInstance().gold;

				iconMoney.gameObject.SetActive(false);
				iconGold.gameObject.SetActive(false);
				iconCP.gameObject.SetActive(false);
				pnlOpLine.gameObject.SetActive(false);

				string colorTag = string.Empty;

				if(money > 0)
				{
					iconMoney.gameObject.SetActive(true);

					if(myMoney < money)
						colorTag = "[FF0000]";

					if(orginalPrice > 0)
					{
						pnlOpLine.gameObject.SetActive(true);
						colorTag = orginalPrice.ToString() + " "+ colorTag;
					}

					lblItemMoney.text = colorTag + UIManager.GetCommaScore(money);

				} else if(gold > 0) {

					iconGold.gameObject.SetActive(true);

					if(myGold < gold)
						colorTag = "[FF0000]";

					if(orginalPrice > 0)
					{
						pnlOpLine.gameObject.SetActive(true);
						colorTag = orginalPrice.ToString() + " "+ colorTag;
					}

					lblItemMoney.text = colorTag + UIManager.GetCommaScore(gold);

				} else {
					// An item with no money or gold cost shows an empty price.
					lblItemMoney.text = string.Empty;
				}
			}
		}
		else if(category == CATE_CPMARKET)
		{
			pnlItemBuy.gameObject.SetActive(false);
			pnlItemOpen.gameObject.SetActive(true);
			iconMoney.gameObject.SetActive(false);
			iconGold.gameObject.SetActive(false);
			iconCP.gameObject.SetActive(false);
			pnlOpLine.gameObject.SetActive(false);
			
			itemInfoPanel.SetActive(true);
			itemInfoPanelDefault.SetActive(false);
			
			lblItemName.text = string.Empty;
			lblItemInfo.text = string.Empty;
			lblItemMoney.text = string.Empty;

			if(_selectedItemSlot > -1)
			{
				// Parses an entry such as "TITLE:Box;TEXT:Opens" into name "Box" and info "Opens"
				// with a colour prefix. Other keys are ignored, a matching tag must have a value
				// after its colon because vals[1] is read, and only the text up to any second
				// colon is used.
				string[] tags = lormevex.GAME_DATA.cpMarketDatas[_selectedItemSlot].Split(new char[] {';'});
				
				for(int i=0; i<tags.Length; i++)
				{
					string[] vals = tags[i].Split(new char[] {':'});
					
					switch(vals[0])
					{
					case "TITLE":
						lblItemName.text = vals[1];
						break;
					case "TEXT":
						lblItemInfo.text = "[672D07]" + vals[1];
						break;
					}
				}
			}
		}
		else if(category == CATE_PREMIUMMARKET)
		{
			ShopDatas sd = ShopDatas.GetInstance();
			
			itemInfoPanel.SetActive(true);
			itemInfoPanel.SetActive(true);
			itemInfoPanelDefault.SetActive(false);

			// In the premium category shopPremiumItems is indexed before the check further down,
			// so the selected index must be 0 or more here. Slots 8 and 7 use the server
			// description when it is non-empty, and the static info otherwise.
			if(_selectedItemSlot == 8)
			{
				lblItemName.text = sd.shopPremiumItems[_selectedItemSlot].name;
				
				if(string.IsNullOrEmpty(lormevex.Shop.sGradeRidePrice_description))
					lblItemInfo.text = sd.shopPremiumItems[_selectedItemSlot].info;
				else 
					lblItemInfo.text = lormevex.Shop.sGradeRidePrice_description;
			}
			else if(_selectedItemSlot == 7)
			{
				lblItemName.text = sd.shopPremiumItems[_selectedItemSlot].name;
				
				if(string.IsNullOrEmpty(lormevex.Shop.bGradeRidePrice_description))
					lblItemInfo.text = sd.shopPremiumItems[_selectedItemSlot].info;
				else 
					lblItemInfo.text = lormevex.Shop.bGradeRidePrice_description;
			}
			else
			{
				lblItemName.text = sd.shopPremiumItems[_selectedItemSlot].name;
				lblItemInfo.text = sd.shopPremiumItems[_selectedItemSlot].info;
			}
			
			pnlItemBuy.gameObject.SetActive(true);
			pnlItemOpen.gameObject.SetActive(false);
			iconMoney.gameObject.SetActive(false);
			iconGold.gameObject.SetActive(false);
			iconCP.gameObject.SetActive(false);
			pnlOpLine.gameObject.SetActive(false);
			
			if(_selectedItemSlot > -1)
			{
				int selIdx = _selectedItemSlot;
				int money = sd.shopPremiumItems[selIdx].cost_money;
				int gold = sd.shopPremiumItems[selIdx].cost_gold;
				int originalPrice  = sd.shopPremiumItems[selIdx].originalPrice;
				
				pnlBuyButton.spriteName = "button_shop_buy";
				
				int myMoney = (int)PlayerInfo.GetInstance().money;
				int myGold = (int)PlayerInfo.GetInstance().gold;
				
				iconMoney.gameObject.SetActive(false);
				iconGold.gameObject.SetActive(false);
				iconCP.gameObject.SetActive(false);
				
				string colorTag = string.Empty;
				
				// Same pricing rule as the normal category: money first, red when unaffordable,
				// original price in front with the strike line.
				if(money > 0)
				{
					iconMoney.gameObject.SetActive(true);
					
					if(myMoney < money)
						colorTag = "[FF0000]";

					if(originalPrice > 0)
					{
						pnlOpLine.gameObject.SetActive(true);
						colorTag = originalPrice.ToString() + " "+ colorTag;
					}

					lblItemMoney.text = colorTag + UIManager.GetCommaScore(money);
					
				} else if(gold > 0) {
					iconGold.gameObject.SetActive(true);
					
					if(myGold < gold)
						colorTag = "[FF0000]";

					if(originalPrice > 0)
					{
						pnlOpLine.gameObject.SetActive(true);
						colorTag = originalPrice.ToString() + " "+ colorTag;
					}

					lblItemMoney.text = colorTag + UIManager.GetCommaScore(gold);
				}

			}
		}
		refreshBoostItems();
	}

	void Update()
	{
		// Nothing per frame happens until NetworkManager has finished init.
		if(!NetworkManager.isInit) return;
		
		if(_isDash)
		{
			// The counter grows by about 800 per second, truncated per frame, so at 60 fps it
			// rises by 13 each frame. Its MathDatas.Sin value scaled by 25 is the shared height
			// offset.
			_dashFrameCount += (int)(800 * Time.deltaTime);
			
			float verticalMove = MathDatas.Sin(_dashFrameCount) * 25;
			displayPlayer.y = _basePlayerY + verticalMove;
			displayPlayer.RenderPosition();

			displayVehicle.y = _basePlayerY + verticalMove;
			displayVehicle.RenderPosition();

			// The dash particles follow the player's bobbed height.
			particleDash.y = displayPlayer.y;
			particleDash.RenderPosition();
			
			particleDashLast.y = displayPlayer.y;
			particleDashLast.RenderPosition();
		}

		if(_effectPreViewTime > -1f && Time.time > _effectPreViewTime)
		{
			// Waits ten further Update calls after the deadline before resetting the preview.
			if(Update_delayCount<10)
			{
				Update_delayCount ++;
			}
			else
			{
				ResetPrevItemEffect();
			}

		}

		// Badge visibility is copied from these flags on every frame.
		pnlRuneStoneIssue.gameObject.SetActive(PlayerInfo.GetInstance().isRuneStoneProductIssue);
		pnlPetIssue.gameObject.SetActive(UIManager.GetInstance().popupChangePet.ticketAllCount > 0);
		pnlCharIssue.gameObject.SetActive(UIManager.GetInstance().popupChangeChar.ticketAllCount > 0);

		// ADD - BONUS TO SPRITE //
		if (lormevex.GAME_DATA.goldEventRate > 0 &&
		    DateTime.Now > lormevex.GAME_DATA.goldEventBegin &&
		    DateTime.Now < lormevex.GAME_DATA.goldEventEnd)
		{

			// The gold bonus shows only while the rate is positive and the current time is
			// strictly between begin and end; the text goes to both this panel's label and
			// UIManager's label.
			UIManager.GetInstance().sprBonusGold.gameObject.SetActive(true);
			sprBonusGold.gameObject.SetActive(true);
			UIManager.GetInstance().lblBonusGold.text = lblBonusGold.text = TextDatas.GOLD_BONUS + lormevex.GAME_DATA.goldEventRateStr;
		}
		else
		{
			UIManager.GetInstance().sprBonusGold.gameObject.SetActive(false);
			sprBonusGold.gameObject.SetActive(false);
			UIManager.GetInstance().lblBonusGold.text = lblBonusGold.text = string.Empty;
		}

		//클랜 보너스 표기 숨김
		if( UIManager.GetInstance().sprBonusClans != null ){
			UIManager.GetInstance().sprBonusClans.gameObject.SetActive(false);
		}
		if( UIManager.GetInstance().lblBonusClans != null ){
			UIManager.GetInstance().lblBonusClans.text = string.Empty;
		}

		if ( lormevex.GAME_DATA.spEventRate > 0 &&
		     DateTime.Now > lormevex.GAME_DATA.spEventBegin &&
		     DateTime.Now < lormevex.GAME_DATA.spEventEnd )
		{
			// Writing only into an empty label keeps the text from being rebuilt every frame;
			// outside the window the label is cleared and its parent hidden.
			if( UIManager.GetInstance().lblBonusSP.text == string.Empty )
			{
				UIManager.GetInstance().lblBonusSP.text = string.Format(TextDatas.SPEVENT, lormevex.GAME_DATA.spEventRate);
				UIManager.GetInstance().lblBonusSP.transform.parent.gameObject.SetActive(true);
			}
		} else {
			UIManager.GetInstance().lblBonusSP.text = string.Empty;
			UIManager.GetInstance().lblBonusSP.transform.parent.gameObject.SetActive(false);
		}

		//exboost_sale
		if((lormevex.Shop.boostPriceList["STD"].dc != "" && lormevex.Shop.boostPriceList["STD"].dc != null) || 
			(lormevex.Shop.boostPriceList["ADV"].dc != "" && lormevex.Shop.boostPriceList["ADV"].dc != null))
		{
			// Indexing boostPriceList needs both STD and ADV keys. The sale badge shows when
			// either entry has a non-empty dc, and activeSelf checks skip redundant SetActive
			// calls.
			if(!sprExpbSale.gameObject.activeSelf)
			{
				sprExpbSale.gameObject.SetActive(true);
			}
		}
		else if(sprExpbSale.gameObject.activeSelf)
		{
			sprExpbSale.gameObject.SetActive(false);
		}
		//exboost_free
		if((lormevex.GAME_DATA.timeExpboostSTD.Ticks < DateTime.Now.Ticks) ||
				(lormevex.GAME_DATA.timeExpboostADV.Ticks < DateTime.Now.Ticks))
		{
			// If either booster time is already past, the free badge shows and the sale badge is
			// hidden, so free wins over sale.
			if( sprExpbSale.gameObject.activeSelf)
			{
				sprExpbSale.gameObject.SetActive(false);
			}
			if( !sprExpbFree.gameObject.activeSelf)
			{
				sprExpbFree.gameObject.SetActive(true);
			}
		}
		else if(sprExpbFree.gameObject.activeSelf)
		{
			sprExpbFree.gameObject.SetActive(false);
		}

		// Moves the background left one unit per frame and wraps to 0 past -320, so the speed
		// depends on frame rate; it resets after 321 frames from 0.
		vec3 = tranPreviewbg.localPosition;
		vec3.x -= 1f;
		if(vec3.x < -320f) vec3.x = 0f;

		tranPreviewbg.localPosition = vec3;
	}
	
	/// <summary>
	/// Rebuilds the preview for the main or relay character, the booster counters and the class
	/// bonus; the relay case needs relayReadyCharacter to resolve.
	/// </summary>
	public void RefreshMyLevel ()
	{
		PlayerInfo PI = PlayerInfo.GetInstance();
		CharacterData cd = PI.GetCharacterData(PI.type);
		
		if(!isPreviewMain)
		{
			cd = PI.GetCharacterData(PI.relayReadyCharacter);
		}	
		
		// A missing character falls back to a new CharacterData, so Init gets default code and
		// grade rather than null.
		if(cd == null)
		{
			cd = new CharacterData();		
		}


		strPreviewType = isPreviewMain ? "M" : "R";

		// 배치된 룬스톤 / 순서로 배치된 악세사리를 구합니다 //
		string runeStoneType = null;
		// The rune type is found in two steps: equippedRunes maps the preview key to an id, and
		// runeStoneDatas maps that id to its data. Any missing dictionary or key leaves it null.
		if(lormevex.GAME_DATA.equippedRunes != null && lormevex.GAME_DATA.runeStoneDatas != null &&
		   lormevex.GAME_DATA.equippedRunes.ContainsKey(strPreviewType) &&
		   lormevex.GAME_DATA.runeStoneDatas.ContainsKey(lormevex.GAME_DATA.equippedRunes[strPreviewType])
		   ) {
			runeStoneType = lormevex.GAME_DATA.runeStoneDatas[lormevex.GAME_DATA.equippedRunes[strPreviewType]].type;
		}

		// 악세사리 리소스는 'R' 이런타입이고 '.' 으로 되어있지 않는 형태입니다 //
		string accessoryRes = null; 
		if (lormevex.GAME_DATA.equippedAccessorys != null && lormevex.GAME_DATA.accessoryDatas != null &&
		    lormevex.GAME_DATA.equippedAccessorys.ContainsKey(strPreviewType) &&
		    lormevex.GAME_DATA.accessoryDatas.ContainsKey(lormevex.GAME_DATA.equippedAccessorys[strPreviewType]))
		{
			// Prefixing with "" turns the value into a string; the magic and ancient lookups below
			// follow the same two-step, null-on-miss pattern through PlayerInfo's dictionaries.
			accessoryRes = "" + lormevex.GAME_DATA.accessoryDatas[lormevex.GAME_DATA.equippedAccessorys[strPreviewType]].t;
		}

		string equipMagicRes	= null;
		if( lormevex.GAME_DATA.equippedMagics != null && PlayerInfo.GetInstance().magicDataDic != null && 
			PlayerInfo.GetInstance().magicDataDic.dic != null && lormevex.GAME_DATA.equippedMagics.ContainsKey(strPreviewType) &&
		   PlayerInfo.GetInstance().magicDataDic.dic.ContainsKey(lormevex.GAME_DATA.equippedMagics[strPreviewType]))
		{
			equipMagicRes = "" + PlayerInfo.GetInstance().magicDataDic.dic[lormevex.GAME_DATA.equippedMagics[strPreviewType]].code;
		}

		string equipAncientRes	= null;
		if( lormevex.GAME_DATA.equippedAncients != null && PlayerInfo.GetInstance().ancientDataDic != null && 
		   PlayerInfo.GetInstance().ancientDataDic.dic != null && lormevex.GAME_DATA.equippedAncients.ContainsKey(strPreviewType) &&
		   PlayerInfo.GetInstance().ancientDataDic.dic.ContainsKey(lormevex.GAME_DATA.equippedAncients[strPreviewType]))
		{
			equipAncientRes = "" + PlayerInfo.GetInstance().ancientDataDic.dic[lormevex.GAME_DATA.equippedAncients[strPreviewType]].code;
		}

		// The main preview uses the current vehicle and pets, and the relay preview uses the relay
		// ones.
		if(isPreviewMain)
			charPreview.Init(cd.code, cd.grade, PI.vehicle, PI.petData, PI.petData2, runeStoneType, accessoryRes,equipMagicRes,equipAncientRes);
		else
			charPreview.Init(cd.code, cd.grade, PI.relayVehicle, PI.relayPetData, PI.relayPetData2, runeStoneType, accessoryRes,equipMagicRes,equipAncientRes);

		charPreview.RefreshDisplay();

		for(int i=0; i<lblInfos.Length; i++)
		{
			lblInfos[i].text = string.Empty;
		}

		// With boosts left the icon is fully opaque, and its effect is switched off and back on
		// only while rankPointExpMin differs from rankPointExpMax, which restarts it.
		if(lormevex.GAME_DATA.expBoost.expBoostStd > 0)
		{
			sprExpBooster1.alpha = 1f;
			if( effExpBooster1.gameObject.activeSelf ) effExpBooster1.gameObject.SetActive(false);
			if( PI.rankPointExpMin != PI.rankPointExpMax && !effExpBooster1.gameObject.activeSelf )
			{
				effExpBooster1.gameObject.SetActive(true);
			}
		}
		if(lormevex.GAME_DATA.expBoost.expBoostAdv > 0)
		{
			sprExpBooster2.alpha = 1f;
			if( effExpBooster2.gameObject.activeSelf ) effExpBooster2.gameObject.SetActive(false);
			if( PI.rankPointExpMin != PI.rankPointExpMax && !effExpBooster2.gameObject.activeSelf )
			{
				effExpBooster2.gameObject.SetActive(true);
			}
		}

		// Zero or fewer boosts gives a red prefix and half alpha, and reaching the maximum gives a
		// white prefix, which wins when both apply. Example: 0 of 3 gives "[d30000]0[-]/3", where
		// [-] closes the colour.
		lblExpBooster1.text = string.Empty;
		if(lormevex.GAME_DATA.expBoost.expBoostStd <= 0)
		{
			lblExpBooster1.text = "[d30000]";
			sprExpBooster1.alpha = .5f;
			if( effExpBooster1.gameObject.activeSelf ) effExpBooster1.gameObject.SetActive(false);
		}
		if(lormevex.GAME_DATA.expBoost.expBoostStd >= lormevex.GAME_DATA.expBoost.maxBoostStd)
		{
			lblExpBooster1.text = "[ffffff]";
		}
		lblExpBooster1.text += lormevex.GAME_DATA.expBoost.expBoostStd + "[-]/" + lormevex.GAME_DATA.expBoost.maxBoostStd;
		
		lblExpBooster2.text = string.Empty;
		if(lormevex.GAME_DATA.expBoost.expBoostAdv <= 0)
		{
			lblExpBooster2.text = "[d30000]";
			sprExpBooster2.alpha = .5f;
			if( effExpBooster2.gameObject.activeSelf ) effExpBooster2.gameObject.SetActive(false);
		}
		if(lormevex.GAME_DATA.expBoost.expBoostAdv >= lormevex.GAME_DATA.expBoost.maxBoostAdv)
		{
			lblExpBooster2.text = "[ffffff]";
		}
		lblExpBooster2.text += lormevex.GAME_DATA.expBoost.expBoostAdv + "[-]/" + lormevex.GAME_DATA.expBoost.maxBoostAdv;

		addEvent();
	
		PI.UpdateLevelInfo();

		// previewbefore
		string ptMain = PlayerInfo.GetInstance().nowPlayingChar;
		// Saves the current selection and, for the relay preview, switches PlayerInfo to the relay
		// character, vehicle and pets. The class bonus can then be read for that setup under the
		// CHAMPION run type. Everything is restored after the read, so the order must stay.
		string _type = PI.type;
		string _vehicle = PI.vehicle;
		string _pet = PI.pet;
		string _pet2 = PI.pet2;

		PlayerInfo.GetInstance().nowPlayingChar = PI.type;

		if(!isPreviewMain)
		{
			PlayerInfo.GetInstance().nowPlayingChar = PI.relayReadyCharacter;
			PI.type = PI.relayReadyCharacter;
			PI.vehicle = PI.relayVehicle;
			PI.pet = PI.relayPet;
			PI.pet2 = PI.relayPet2;
			PI.SelectVehicle(PI.vehicle);
			PI.petData = PI.GetPetData(PI.pet);
			PI.petData2 = PI.GetPetData(PI.pet2);
		}
		backupRunType = Main.GetInstance().m_runType;
		Main.GetInstance().m_runType = Main.RUNTYPE.CHAMPION;

		PlayerInfo.GetInstance().fossilDataDic.InitFossilScore();
		// The bonus percent is rounded to one decimal place, so 7.26 shows as 7.3.
		lblClassBonus.text =string.Format("[FFFFFF]클래스 보너스 [FDC31F]+{0}%",System.Math.Round((decimal)PlayerInfo.GetInstance().nowPlayingRankPointBonusPercent , 1));

		Main.GetInstance().m_runType = backupRunType;

		PlayerInfo.GetInstance().nowPlayingChar = ptMain;
		PI.type = _type;
		PI.vehicle = _vehicle;
		PI.pet = _pet;
		PI.pet2 = _pet2;
		// Restoring the names is not enough; the vehicle is reselected and pet data looked up
		// again so the derived fields match.
		PI.SelectVehicle(PI.vehicle);
		PI.petData = PI.GetPetData(PI.pet);
		PI.petData2 = PI.GetPetData(PI.pet2);
	}

	private string getPetGrade(string before)
	{
		switch (before)
		{
		// Maps a one-letter grade code to a coloured grade label; unknown codes give a red L.
		case "M" :
			return "[982AC1]S+";
		case "P" :
			return "[FFE000]S";
		case "L" :
			return "[E5F7FF]A";
		case "S" :
			return "[953D08]B";
		case "R" :
			return "[316511]C";
		case "N" :
			return "[03619C]D";
		case "U" :
			return "[FFFC18]SS";
		case "T" :
			return "[03619C]T";
		default :
			return "[FF0000]L";
		}
	}

	/// <summary>
	/// Owned slots show their count and hide the coin icon. Unowned slots show their money cost,
	/// which counts toward the total only when the slot is checked. Every unowned label then gets
	/// red if the total is more than money, and gold otherwise. Example: checked costs 300 and 500
	/// with money 700 give red and false.
	/// </summary>
	public bool refreshBoostItems(){
		PlayerInfo PI = PlayerInfo.GetInstance();
		int total = 0;
		for(int i=0; i<4;i++){
			if(PI.boughtItems[i] > 0){
				itemNums[i].text= PI.boughtItems[i].ToString()+"개";
				coinIcons[i].gameObject.SetActive(false);
			} else{
				coinIcons[i].gameObject.SetActive(true);
				itemNums[i].text=ShopDatas.GetInstance().shopItems[i].cost_money.ToString();
				if(itemSlots[i].isChecked){
					total += ShopDatas.GetInstance().shopItems[i].cost_money;
				}
			}
		}
		
		
		if( total > PlayerInfo.GetInstance().money)
		{
			for(int i=0; i<4;i++){
				if(PI.boughtItems[i] == 0){
					itemNums[i].text= "[FF0000]"+itemNums[i].text;
				}
			}
			return false;
		} 
		else 
		{
			for(int i=0; i<4;i++){
				if(PI.boughtItems[i] == 0){
					itemNums[i].text= "[FFC82B]"+itemNums[i].text;
				}
			}
			return true;
		}

	}

	public void RefreshMyItems()
	{
		// Every category panel is hidden first, then the one for the current category is shown, so
		// pnlCategories needs at least three entries.
		for(int i=0; i<pnlCategories.Length; i++)
		{
			pnlCategories[i].gameObject.SetActive(false);
		}
		
		if(category == CATE_NORAMAL)
		{
			itemInfoPanel.gameObject.SetActive(false);
			pnlCategories[0].gameObject.SetActive(true);
			refreshBoostItems();
		}
		else if(category == CATE_CPMARKET)
		{
			btnBuyItem.gameObject.SetActive(true);
			pnlCategories[1].gameObject.SetActive(true);
			
			// Marks the selected CP slot and clears its number and amount labels.
			if(_selectedItemSlot > -1)
			{
				itemSlots_cp[_selectedItemSlot].isChecked = true;
				
				itemNums_cp[_selectedItemSlot].text = string.Empty;
				itemAmounts_cp[_selectedItemSlot].text = string.Empty;
			}
		}
		else if(category == CATE_PREMIUMMARKET)
		{
			btnBuyItem.gameObject.SetActive(true);
			pnlCategories[2].gameObject.SetActive(true);
			
			for(int i=0; i<itemSlots_premium.Length; i++)
			{
				if(itemSlots_premium[i] == null) continue;
				
				// Premium checkboxes follow _selectedItemSlot so exactly the selected non-null
				// slot is checked.
				if(i == _selectedItemSlot)
					itemSlots_premium[i].isChecked = true;
				else
					itemSlots_premium[i].isChecked = false;
				
				// Slot 6 shows the first bought premium item count; the other number labels are
				// cleared.
				if(i == 0)
					itemNums_premium[i].text = string.Empty;
				else if(i == 6)
					itemNums_premium[i].text = PlayerInfo.GetInstance().boughtPremiumItems[0].ToString();
				else
					itemNums_premium[i].text = string.Empty;
				
				// Slot 1 always shows a fixed amount of ten.
				if(i == 1)
					itemAmounts_premium[i].text = "x10"; // 정해진 수량
				else
					itemAmounts_premium[i].text = string.Empty;
				
				// Ride slots 8 and 7 are hidden and disabled when both their gold and money prices
				// are zero or less.
				if( i == 8 )
				{
					if( lormevex.Shop.sGradeRidePrice_gold <= 0 && lormevex.Shop.sGradeRidePrice_money <= 0 )
					{
						itemSlots_premium[8].enabled = false;
						itemSlots_premium[8].gameObject.SetActive(false);
					}
					else
					{
						itemSlots_premium[8].enabled = true;
						itemSlots_premium[8].gameObject.SetActive(true);
					}
				}
				else if( i == 7 )
				{
					if( lormevex.Shop.bGradeRidePrice_gold <= 0 && lormevex.Shop.bGradeRidePrice_money <= 0 )
					{
						itemSlots_premium[7].enabled = false;
						itemSlots_premium[7].gameObject.SetActive(false);
					}
					else
					{
						itemSlots_premium[7].enabled = true;
						itemSlots_premium[7].gameObject.SetActive(true);
					}
				}
			}
		}
		
		bool isStartPack = (!string.IsNullOrEmpty(lormevex.Shop.startPackA.code) || !string.IsNullOrEmpty(lormevex.Shop.startPackB.code));
	}
	
	/// <summary>
	/// Has both viewers reread their values so the shown totals follow purchases.
	/// </summary>
	public void RefreshMyMoneyAndGold()
	{
		viewerMoney.RefreshValues();
		viewerGold.RefreshValues();
	}

	public void OnOpenExpbooster(GameObject go)
	{
		UIManager.GetInstance().popupExpbooster.Open();
	}

	/// <summary>
	/// The _s sprite marks the active tab; switching tabs rebuilds the preview for the chosen
	/// character.
	/// </summary>
	public void OnClickPreviewMain(GameObject go)
	{
		btnPreviewMain.spText.spriteName = "btn_profile_main_s";
		btnPreviewSub.spText.spriteName = "btn_profile_relay";
		isPreviewMain = true;
		RefreshMyLevel();
	}

	public void OnClickPreviewSub(GameObject go)
	{
		btnPreviewMain.spText.spriteName = "btn_profile_main";
		btnPreviewSub.spText.spriteName = "btn_profile_relay_s";
		isPreviewMain = false;
		RefreshMyLevel();
	}
}
