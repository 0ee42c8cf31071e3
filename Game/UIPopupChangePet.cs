/*
 * Drives one popup that lists the player's pets in pages, shows the equipped and relay pets, and
 * hosts ticket summoning, a catalogue view and the combine/unseal screen. A string mode picks the
 * layout. Code that switches mode sets isChangedMode and calls RefreshMyPets, which rebuilds the
 * sky, earth and stone lists from PlayerInfo only while that flag is set; otherwise it just
 * redraws the current page of pooled slots. Paging handlers only move page counters and redraw.
 * The combine screen keeps the target in petCombineBefore, a preview in petCombineAfter and the
 * chosen material petIDs in selectPet, which RefrashExp folds into the preview and the send
 * handlers pass to NetworkManager.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Awake builds the fixed slots and hooks up click handlers, while the pooled page slots are
/// created lazily on the first RefreshMyPets call.
/// </summary>
public class UIPopupChangePet : UIPopupBase
{
	// Open은 처음 팝업 열때, Refresh는 열린상태일때
	
	public const string MODE_LIST = "MODE_LIST";
	public const string MODE_COMBINE = "MODE_COMBINE";
	public const string MODE_COMBINE_LIST1 = "MODE_COMBINE_LIST1";
	public const string MODE_COMBINE_LIST2 = "MODE_COMBINE_LIST2";
	public const string MODE_PETLIST = "MODE_PETLIST";
	public const string MODE_TICKET = "MODE_TICKET";
	public const string MODE_TICKET2 = "MODE_TICKET2";
	
	public int absoluteBuyAmount = 1;
	
	/// <summary>
	/// Open hides this detail panel, OnBtnEnchant reads its _nowSelectPetData as the combine
	/// target, and every list redraw hides its two perk subpopups.
	/// </summary>
	public UIPopupPetDetailSummon popupDetail = null;
	
	/// <summary>
	/// Set in Awake from the cloned shop buttons: viewerMoney comes from the btnGoGoldShop clone
	/// and viewerGold from the btnGoMoneyShop clone. RefreshMyMoneyAndGold null-checks both.
	/// </summary>
	public UIMoneyViewer viewerMoney = null;
	public UIMoneyViewer viewerGold = null;
	/// <summary>
	/// The inspector values are templates. Awake overwrites each of these two fields with an
	/// instantiated copy parented beside lblHasPet, so after Awake they refer to the clones.
	/// </summary>
	public UIButton btnGoGoldShop = null;
	public UIButton btnGoMoneyShop = null;
	
	public UIButton btnSlotUP = null;
	public UISprite sprSlotupSale = null;
	
	/// <summary>
	/// btnTicket, lbTicketCount and sprTicket are indexed in step with arrTicketName, so each needs
	/// at least eight entries. Awake wires btnTicket[0] to btnTicket[7] to OnClickTicket0 to
	/// OnClickTicket7.
	/// </summary>
	public UIButton[] btnTicket = null;
	
	public UILabel[] lbTicketCount = null;	
	
	public UISprite[] sprTicket = null;
	
	/// <summary>
	/// Fixed slots created in Awake: petSky and petEarth show the equipped pets, relayPetSky and
	/// relayPetEarth the relay pets, and petCombineBefore and petCombineAfter the combine target
	/// and its result preview.
	/// </summary>
	public PetSlot petSky = null;
	public PetSlot petEarth = null;
	public PetSlot petCombineBefore = null;
	public PetSlot petCombineAfter = null;
	public PetSlot relayPetSky = null;
	public PetSlot relayPetEarth = null;
	/// <summary>
	/// Parent transform for the four equipped and relay slots.
	/// </summary>
	public Transform TranList2 = null;
	public UIButton btnBuyPetTicket0 = null;
	public UIButton btnBuyPetTicket1 = null;
	
	public GameObject objBuyPetTicket0 = null;
	public GameObject objBuyPetTicket1 = null;
	
	public GameObject objSale = null;
	
	public UIButton btnPrevPageSky = null;
	public UIButton btnNextPageSky = null;
	public UIButton btnPrevPageEarth = null;
	public UIButton btnNextPageEarth = null;
	public UIButton btnPrevPageStone = null;
	public UIButton btnNextPageStone = null;
	
	public GameObject objPrevPageSky = null;
	public GameObject objNextPageSky = null;
	public GameObject objPrevPageEarth = null;
	public GameObject objNextPageEarth = null;
	public GameObject objPrevPageStone = null;
	public GameObject objNextPageStone = null;
	
	public UIButton btnPetCancel = null;
	public GameObject objPetCancel = null;
	
	public UIButton btnAllListClose = null;
	public UIButton btnListClose = null;
	public UIButton btnBuyCombine = null;
	public UIButton btnCombineSend = null;
	public UIButton btnUnsealSend = null;
	public UIButton btnAuto = null;
	public UIButton btnAutoHelp = null;
	
	public GameObject objCombine = null;
	public GameObject objUnseal = null;
	
	public UIButton btnCloseCombine = null;
	public UIButton btnCloseCombineList = null;
	public UIButton btnSelectCombinePetTarget = null;
	public UIButton btnSelectCombinePetMaterial = null;
	
	public GameObject goHasPet = null;
	
	public UILabel lblHasPet = null;
	public UILabel lblHasMagicPowder = null;
	public UILabel lblPleaseSelect = null;
	public UILabel lblCombineMoney = null;
	public UILabel lblCombineSuccessInfo = null;
	
	public UIPanel pnlList = null;
	public UIPanel pnlList2 = null;
	public UIPanel pnlList3 = null;
	public UIPanel pnlList4 = null;
	
	public UIPanel pnlTicket = null;
	
	public UIPanel pnlPetList = null;
	public UIButton btnPetList = null;
	public UIButton btnPetShop = null;
	
	public UIPanel pnlPetStatus = null;
	
	/// <summary>
	/// Template cloned for every slot this popup creates, both fixed and pooled.
	/// </summary>
	public PetSlot slotPrefab = null;
	
	/// <summary>
	/// Pooled page slots, created on the first RefreshMyPets rather than in Awake, so GetSkyPet and
	/// the other accessors need that refresh to have run first. slotsSky always has 18 entries,
	/// enough for the 6 by 3 catalogue grid.
	/// </summary>
	private PetSlot[] slotsSky = null;
	private PetSlot[] slotsEarth = null;
	private PetSlot[] slotsStone = null;
	
	/// <summary>
	/// Parent of all pooled page slots; the Start* paging helpers play their slide animations on
	/// it.
	/// </summary>
	public GameObject slotField = null;
	
	/// <summary>
	/// Current layout, one of the MODE_ constants. Changing it alone leaves the lists as they are
	/// until isChangedMode is also set and RefreshMyPets runs.
	/// </summary>
	public string mode;
	
	/// <summary>
	/// Rebuild flag: when true, the next RefreshMyPets clears and refills the three lists,
	/// recomputes the page counts, then resets it to false. Paging leaves it false, so only the
	/// visible window moves.
	/// </summary>
	public bool isChangedMode = false;
	
	/// <summary>
	/// Zero-based current page per row. The OnBtn paging handlers keep it within 0 to the matching
	/// _page_max value, and PageReset plus most mode switches set it back to 0.
	/// </summary>
	private int _page_Sky = 0;
	private int _page_Earth = 0;
	private int _page_Stone = 0;
	
	/// <summary>
	/// Last page index, computed on each rebuild as ceil(count / slots per page) - 1. An empty list
	/// gives -1, which the next-page guards treat like having no further page.
	/// </summary>
	private int _page_max_Sky = 0;
	private int _page_max_Earth = 0;
	private int _page_max_Stone = 0;
	
	/// <summary>
	/// Local position of the first slot in each row. Slots step 112 right per column and, for sky
	/// only, 120 down per grid row. These persist across modes, so a mode that does not set them
	/// reuses the last values.
	/// </summary>
	private float _position_Sky_x = -120f;
	private float _position_Sky_y = 75f;
	private float _position_Earth_x = -120f;
	private float _position_Earth_y = -130f;
	private float _position_Stone_x = -120f;
	private float _position_Stone_y = -130f;
	
	/// <summary>
	/// Slots per row and rows per page. Each rebuild resets them to 5 and 1, and the catalogue and
	/// second ticket modes raise them to 6 and 3 for an 18-slot sky grid. Earth and stone always
	/// draw a single row.
	/// </summary>
	private int maxSlot = 5;
	private int maxSlotY = 1;
	
	private string _combineClass;
	
	/// <summary>
	/// Data behind the three slot rows. The mode's branch decides which pets land in each, and the
	/// slot loops read from them by page offset.
	/// </summary>
	private List<PetData> listSky = null;
	private List<PetData> listEarth = null;
	private List<PetData> listStone = null;
	
	/// <summary>
	/// petIDs of the pets chosen as combine or unseal material. RefrashExp and setCombineButton
	/// read its count and contents, and the send handlers pass the list as is.
	/// </summary>
	public List<string> selectPet;
	
	public string shopMode = string.Empty;
	
	public string summonTitle = string.Empty;
	
	/// <summary>
	/// Ticket keys in button order: entry N is looked up in GAME_DATA.petTicket for label N and
	/// sent by OnClickTicketN.
	/// </summary>
	private string[] arrTicketName = {"FAIRY", "M", "P", "L", "S", "R", "BEST", "PRM"};
	
	/// <summary>
	/// Sum of every ticket count found, recomputed by RefreshMyMoneyAndGold. MODE_LIST shows the
	/// ticket buy buttons only when it is above zero.
	/// </summary>
	public int ticketAllCount = 0;
	
	/// <summary>
	/// petIDs whose slots get the pnlIssue marker. Open clears it, and the slot loops test each
	/// displayed pet against it.
	/// </summary>
	public List<string> newList;
	
	public GameObject pnlNoticeImage = null;
	public NoticeDownloader imgNotice = null;

	public GameObject titleCombine = null;
	public GameObject titleUnseal = null;

	public UILabel lblCombine = null;

	public UIButton btnCloseTicket = null;
	public UIButton btnHelp = null;
	/// <summary>
	/// Type letter that filters the catalogue views, matched as "_" + letter + "_" inside pet
	/// codes. It starts as "U" and is changed by OnCbxTypes.
	/// </summary>
	private string petListType = "U";
	/// <summary>
	/// Mode restored when the ticket panel is closed, set by the two buy-ticket handlers.
	/// </summary>
	string oldMode = string.Empty;
	
	public UISprite sprClass = null;
	
	public UIButton btnClosePetList = null;
	public UICheckbox[] cbxTypes = null;
	
	public UILabel lblPetListCount = null;
	
	/// <summary>
	/// Catalogue counters shown as petListCount/petListCountMax in lblPetListCount. Only the
	/// MODE_PETLIST branch recomputes them, so MODE_TICKET2 shows whatever the last catalogue build
	/// left.
	/// </summary>
	int petListCount  = 0;
	int petListCountMax  = 0;
	
	/// <summary>
	/// Selected and unselected grade sprites, indexed like cbxTypes. setSpriteCheckGrade leaves
	/// exactly one selected sprite visible.
	/// </summary>
	public UISprite[] spCheckGradeArr=null;
	public UISprite[] spUnCheckGradeArr=null;

	override protected void Awake()
	{
		base.Awake();
		
		// Allocated once here; later code only clears and refills these lists and never reassigns
		// them.
		listSky = new List<PetData>();
		listEarth = new List<PetData>();
		listStone = new List<PetData>();
		selectPet = new List<string>();
		newList = new List<string>();
																
		// The equipped and relay slots go under TranList2 with selection and clicks on. The two
		// combine slots further down are placed under the combine button's parent with clicks off.
		CreatePetSlot(ref petSky, TranList2, new Vector3(-207f, 137f, 0f));
		petSky.isSelect = true;
		petSky.isClick = true;
		petSky.isMax = false;
		petSky.isBefore = true;
		
		CreatePetSlot(ref petEarth, TranList2, new Vector3(-207f, -28f, 0f));
		petEarth.isSelect = true;
		petEarth.isClick = true;
		petEarth.isMax = false;
		petEarth.isBefore = true;
		
		
		CreatePetSlot(ref relayPetSky, TranList2, new Vector3(-85f, 137f, 0f));
		relayPetSky.isSelect = true;
		relayPetSky.isClick = true;
		relayPetSky.isMax = false;
		relayPetSky.isBefore = true;
		
		CreatePetSlot(ref relayPetEarth, TranList2, new Vector3(-85f, -28f, 0f));
		relayPetEarth.isSelect = true;
		relayPetEarth.isClick = true;
		relayPetEarth.isMax = false;
		relayPetEarth.isBefore = true;
		
		CreatePetSlot(ref petCombineBefore, btnCombineSend.transform.parent, new Vector3(-290f, 115f, 0f));
		petCombineBefore.isSelect = true;
		petCombineBefore.isClick = false;
		petCombineBefore.isMax = false;
		petCombineBefore.isBefore = true;
		
		CreatePetSlot(ref petCombineAfter, btnCombineSend.transform.parent, new Vector3(-154f, -57f, 0f));
		petCombineAfter.isSelect = true;
		petCombineAfter.isClick = false;
		petCombineAfter.isMax = false;
		petCombineAfter.isBefore = true;
		
		// Instantiate returns a new object, so the field is replaced by the clone; from here on
		// this class only uses the clone.
		btnGoGoldShop = (UIButton)GameObject.Instantiate(btnGoGoldShop);
		btnGoGoldShop.transform.localScale = Vector3.one;
		btnGoGoldShop.transform.parent = lblHasPet.transform.parent;
		btnGoGoldShop.transform.localPosition = new Vector3(305f, 225f, -27f);
		viewerMoney = btnGoGoldShop.GetComponentInChildren<UIMoneyViewer>();
		
		btnGoMoneyShop = (UIButton)GameObject.Instantiate(btnGoMoneyShop);
		btnGoMoneyShop.transform.localScale = Vector3.one;
		btnGoMoneyShop.transform.parent = lblHasPet.transform.parent;
		btnGoMoneyShop.transform.localPosition = new Vector3(495f, 225f, -25f);
		viewerGold = btnGoMoneyShop.GetComponentInChildren<UIMoneyViewer>();

		UIEventListener.Get(btnAllListClose.gameObject).onClick += OnBtnAllLIstClose;
		UIEventListener.Get(btnAllListClose.gameObject).onClick += OnBtnAllLIstClose;
		
		UIEventListener.Get(btnListClose.gameObject).onClick += OnBtnAllLIstClose;
		UIEventListener.Get(btnListClose.gameObject).onClick += OnBtnAllLIstClose;
		
		// Plain assignment replaces any handler already on this listener, unlike the += wiring
		// around it.
		UIEventListener.Get(btnSlotUP.gameObject).onClick = OnPressSlotUP;
		
		UIEventListener.Get(btnCloseTicket.gameObject).onClick += OnBtnCloseTicket;
		UIEventListener.Get(btnCloseTicket.gameObject).onClick += OnBtnCloseTicket;

		UIEventListener.Get(btnClosePetList.gameObject).onClick += OnBtnClosePetList;
		UIEventListener.Get(btnClosePetList.gameObject).onClick += OnBtnClosePetList;

		// Removing the handler before adding it means it is attached once even if the listener
		// already carried it.
		UIEventListener.Get(btnBuyPetTicket0.gameObject).onClick -= OnBtnBuyPetBest;
		UIEventListener.Get(btnBuyPetTicket0.gameObject).onClick += OnBtnBuyPetBest;
		UIEventListener.Get(btnBuyPetTicket1.gameObject).onClick -= OnBtnBuyPetBest2;
		UIEventListener.Get(btnBuyPetTicket1.gameObject).onClick += OnBtnBuyPetBest2;

		UIEventListener.Get(btnPrevPageSky.gameObject).onClick -= OnBtnPrevPageSky;
		UIEventListener.Get(btnPrevPageSky.gameObject).onClick += OnBtnPrevPageSky;
		
		UIEventListener.Get(btnNextPageSky.gameObject).onClick -= OnBtnNextPageSky;
		UIEventListener.Get(btnNextPageSky.gameObject).onClick += OnBtnNextPageSky;
		
		UIEventListener.Get(btnPrevPageEarth.gameObject).onClick -= OnBtnPrevPageEarth;
		UIEventListener.Get(btnPrevPageEarth.gameObject).onClick += OnBtnPrevPageEarth;
		
		UIEventListener.Get(btnNextPageEarth.gameObject).onClick -= OnBtnNextPageEarth;
		UIEventListener.Get(btnNextPageEarth.gameObject).onClick += OnBtnNextPageEarth;
		
		UIEventListener.Get(btnPrevPageStone.gameObject).onClick -= OnBtnPrevPageStone;
		UIEventListener.Get(btnPrevPageStone.gameObject).onClick += OnBtnPrevPageStone;
		
		UIEventListener.Get(btnNextPageStone.gameObject).onClick -= OnBtnNextPageStone;
		UIEventListener.Get(btnNextPageStone.gameObject).onClick += OnBtnNextPageStone;
		
		UIEventListener.Get(btnPetCancel.gameObject).onClick -= OnBtnPetCancel;
		UIEventListener.Get(btnPetCancel.gameObject).onClick += OnBtnPetCancel;
		
		UIEventListener.Get(btnCombineSend.gameObject).onClick -= OnBtnCombineSend;
		UIEventListener.Get(btnCombineSend.gameObject).onClick += OnBtnCombineSend;
		
		UIEventListener.Get(btnUnsealSend.gameObject).onClick -= OnBtnUnsealSend;
		UIEventListener.Get(btnUnsealSend.gameObject).onClick += OnBtnUnsealSend;
		
		// Ticket buttons 0 to 7 map one-to-one onto arrTicketName through their OnClickTicket
		// handlers.
		UIEventListener.Get(btnTicket[0].gameObject).onClick -= OnClickTicket0;
		UIEventListener.Get(btnTicket[0].gameObject).onClick += OnClickTicket0;
		
		UIEventListener.Get(btnTicket[1].gameObject).onClick -= OnClickTicket1;
		UIEventListener.Get(btnTicket[1].gameObject).onClick += OnClickTicket1;
		
		UIEventListener.Get(btnTicket[2].gameObject).onClick -= OnClickTicket2;
		UIEventListener.Get(btnTicket[2].gameObject).onClick += OnClickTicket2;
		
		UIEventListener.Get(btnTicket[3].gameObject).onClick -= OnClickTicket3;
		UIEventListener.Get(btnTicket[3].gameObject).onClick += OnClickTicket3;
		
		UIEventListener.Get(btnTicket[4].gameObject).onClick -= OnClickTicket4;
		UIEventListener.Get(btnTicket[4].gameObject).onClick += OnClickTicket4;
		
		UIEventListener.Get(btnTicket[5].gameObject).onClick -= OnClickTicket5;
		UIEventListener.Get(btnTicket[5].gameObject).onClick += OnClickTicket5;
		
		UIEventListener.Get(btnTicket[6].gameObject).onClick -= OnClickTicket6;
		UIEventListener.Get(btnTicket[6].gameObject).onClick += OnClickTicket6;
		
		UIEventListener.Get(btnTicket[7].gameObject).onClick -= OnClickTicket7;
		UIEventListener.Get(btnTicket[7].gameObject).onClick += OnClickTicket7;
		
		UIEventListener.Get(btnPetList.gameObject).onClick -= OnClickPetList;
		UIEventListener.Get(btnPetList.gameObject).onClick += OnClickPetList;
		
		UIEventListener.Get(btnPetShop.gameObject).onClick -= OnClickPetShop;
		UIEventListener.Get(btnPetShop.gameObject).onClick += OnClickPetShop;
		
		UIEventListener.Get(btnHelp.gameObject).onClick -= OnBtnHelp;
		UIEventListener.Get(btnHelp.gameObject).onClick += OnBtnHelp;
		
		UIEventListener.Get(btnGoGoldShop.gameObject).onClick = OnGoGoldShop;
		UIEventListener.Get(btnGoMoneyShop.gameObject).onClick = OnGoMoneyShop;	
		
		UIEventListener.Get(btnAuto.gameObject).onClick = OnClickAutoSelect;
		UIEventListener.Get(btnAutoHelp.gameObject).onClick = OnClickAutoHelpSelect;
		
		// Every grade checkbox shares OnCbxTypes; the handler tells them apart by the last
		// character of the clicked object's name.
		for(int p_i=0;p_i<cbxTypes.Length;p_i++)
		{
			UIEventListener.Get(cbxTypes[p_i].gameObject).onClick -= OnCbxTypes;
			UIEventListener.Get(cbxTypes[p_i].gameObject).onClick += OnCbxTypes;
		}
	}

	/// <summary>
	/// The slot accessors read the pooled arrays, which are null until the first RefreshMyPets.
	/// GetSkyPetCnt returns the pool size of 18, not the number of visible pets.
	/// </summary>
	public PetSlot GetSkyPet(int idx)
	{
		return slotsSky[idx];
	}
	public PetSlot GetEarthPet(int idx)
	{
		return slotsEarth[idx];
	}
	public int GetSkyPetCnt()
	{
		return slotsSky.Length;
	}
	
	public int GetEarthPetCnt()
	{
		return slotsEarth.Length;
	}
	
	/// <summary>
	/// Clones slotPrefab into the caller's field through ref, then places it at pos relative to
	/// setp.
	/// </summary>
	private void CreatePetSlot(ref PetSlot slot, Transform setp, Vector3 pos)
	{
		slot = (PetSlot)GameObject.Instantiate(slotPrefab);
		slot.transform.localScale = Vector3.one;
		slot.transform.parent = setp;
		slot.transform.localPosition = pos;
	}
	
	private void OnGoGoldShop(GameObject go)
	{
		UISystemPopup.GetInstance().OnGoGoldShop();
	}
	
	private void OnGoMoneyShop(GameObject go)
	{
		UISystemPopup.GetInstance().OnGoMoneyShop();
	}
	
	/// <summary>
	/// On close, asks ResourceManager to drop assets no longer referenced; RefreshMyPets does the
	/// same on every redraw.
	/// </summary>
	public override void CloseEvent ()
	{
		ResourceManager.RemoveUnusedResouces();
	}
	
	/// <summary>
	/// Default entry point: opens in MODE_LIST, then shows or hides the two sale markers from the
	/// shop flags after the refresh.
	/// </summary>
	public override void Open()
	{
		Open(false, MODE_LIST);
		
		objSale.gameObject.SetActive(lormevex.Shop.salePet);
		sprSlotupSale.gameObject.SetActive(lormevex.Shop.salePetInven);
	}
	
	public void Open(bool isBuy_p, string mode_p)
	{
		// New-pet markers are cleared before anything is drawn, so a fresh open flags nothing
		// until newList is refilled.
		newList.Clear();
		
		mode = mode_p;
		PageReset();
		// Other popups are closed first; then this one is opened, activated, and its detail panel
		// hidden.
		UIManager.GetInstance().CloseAllPopups();
		base.Open();
		base.gameObject.SetActive(true);
		this.popupDetail.gameObject.SetActive(false);
		
		// The banner panel is shown only when a banner URL is set, and its download starts
		// straight away.
		if(!string.IsNullOrEmpty(lormevex.Shop.petBannerURL))
		{
			pnlNoticeImage.gameObject.SetActive(true);
			imgNotice.StartDownLoad(lormevex.Shop.petBannerURL);
		}
		else
		{
			pnlNoticeImage.gameObject.SetActive(false);
		}

		// Order matters here. Ticket counts are refreshed before the list build reads
		// ticketAllCount, and isChangedMode is set so RefreshMyPets rebuilds the lists for the new
		// mode instead of redrawing the old ones.
		RefreshMyMoneyAndGold();
		isChangedMode = true;
		RefreshMyPets();
		RefreshPopupPets();
		popupDetail.showRefreshPerk();
		
		UISystemPopup.GetInstance().popupTutorialGuide.SetStopStep(UIPopupTutorialGuide.TYPE_PET_MAGIC1, 0.1f);
	}
	
	/// <summary>
	/// Opens the summon help page in the external browser only when the game data supplies a URL.
	/// </summary>
	private void OnBtnHelp(GameObject go)
	{
		if(!string.IsNullOrEmpty(lormevex.GAME_DATA.summonHelpURL))
		{
			Application.OpenURL(lormevex.GAME_DATA.summonHelpURL);
		}
	}
	
	/// <summary>
	/// Moves all three rows back to their first page without rebuilding; Open calls it before the
	/// refresh.
	/// </summary>
	public void PageReset()
	{
		_page_Sky = 0;
		_page_Earth = 0;
		_page_Stone = 0;
	}
	
	/// <summary>
	/// Fills the earth slot from pet/petData and the sky slot from pet2/petData2. A slot is hidden
	/// when its ID is empty or its data is null. The relay slots are redrawn afterwards.
	/// </summary>
	public void RefreshPopupPets()
	{
		if(PlayerInfo.GetInstance().pet == string.Empty || PlayerInfo.GetInstance().petData == null)
		{
			petEarth.gameObject.SetActive(false);
		}
		else
		{
			petEarth.gameObject.SetActive(true);
			petEarth.SetSlotData(PlayerInfo.GetInstance().petData);
		}
		
		if(PlayerInfo.GetInstance().pet2 == string.Empty || PlayerInfo.GetInstance().petData2 == null)
		{
			petSky.gameObject.SetActive(false);
		}
		else
		{
			petSky.gameObject.SetActive(true);
			petSky.SetSlotData(PlayerInfo.GetInstance().petData2);
		}
		
		RefreshSelectRelayPet();
	}
	
	/// <summary>
	/// Relay slots resolve their pet through GetPetData on the stored relay ID; only an empty ID
	/// hides the slot.
	/// </summary>
	private void RefreshSelectRelayPet()
	{
		if(relayPetEarth != null)
		{
			if(PlayerInfo.GetInstance().relayPet == string.Empty)
			{
				relayPetEarth.gameObject.SetActive(false);
			}
			else
			{
				relayPetEarth.gameObject.SetActive(true);
				relayPetEarth.SetSlotData(PlayerInfo.GetInstance().GetPetData(PlayerInfo.GetInstance().relayPet));
			}
		}
		
		if(relayPetSky != null)
		{
			if(PlayerInfo.GetInstance().relayPet2 == string.Empty)
			{
				relayPetSky.gameObject.SetActive(false);
			}
			else
			{
				relayPetSky.gameObject.SetActive(true);
				relayPetSky.SetSlotData(PlayerInfo.GetInstance().GetPetData(PlayerInfo.GetInstance().relayPet2));
			}
		}
	}
	
	/// <summary>
	/// Used after pets may have been consumed. When the equipped ID no longer resolves to data,
	/// this clears that selection through SelectPetAllNone (1 for earth, 2 for sky) and hides the
	/// slot. Otherwise it reloads the slot by the petID the slot already holds and refreshes its
	/// exp bar.
	/// </summary>
	public void RefreshSelectPet()
	{		
		if(petEarth != null)
		{
			if(PlayerInfo.GetInstance().pet == string.Empty || PlayerInfo.GetInstance().petData == null)
			{
				PlayerInfo.GetInstance().SelectPetAllNone(1);
				petEarth.gameObject.SetActive(false);
			}
			else
			{
				if (PlayerInfo.GetInstance().GetPetData(PlayerInfo.GetInstance().pet) == null) {
					PlayerInfo.GetInstance().SelectPetAllNone(1);
					petEarth.gameObject.SetActive(false);
				} else {
					petEarth.SetSlotData(PlayerInfo.GetInstance().GetPetData(petEarth._nowPetData.petID));
					petEarth.RefrashExp();
				}
			}
		}
		
		if(petSky != null)
		{
			if(PlayerInfo.GetInstance().pet2 == string.Empty || PlayerInfo.GetInstance().petData2 == null)
			{
				PlayerInfo.GetInstance().SelectPetAllNone(2);
				petSky.gameObject.SetActive(false);
			}
			else
			{
				if (PlayerInfo.GetInstance().GetPetData(PlayerInfo.GetInstance().pet2) == null) {
					PlayerInfo.GetInstance().SelectPetAllNone(2);
					petSky.gameObject.SetActive(false);
				} else {
					petSky.SetSlotData(PlayerInfo.GetInstance().GetPetData(petSky._nowPetData.petID));
					petSky.RefrashExp();
				}
			}
		}
	}

	/// <summary>
	/// Redraws the list with no focus arguments, then the equipped and relay slots; the paging
	/// handlers and mode switches use this overload.
	/// </summary>
	public void RefreshMyPets()
	{
		RefreshMyPets (null, null);
		RefreshPopupPets ();
	}

	/// <summary>
	/// Below capacity the label reads "count/size" plus the text suffix. At or above capacity, the
	/// count is red through NGUI colour tags and the suffix is dropped. Example: 30 pets with size
	/// 40 gives "30/40마리"; 40 pets with size 40 gives a red 40 over 40.
	/// </summary>
	public void PrintSlotCount()
	{
		if (lormevex.GAME_DATA.petInvenData.size > PlayerInfo.GetInstance ().petDatasDic.list.Count)
			lblHasPet.text = PlayerInfo.GetInstance ().petDatasDic.list.Count + "/" + lormevex.GAME_DATA.petInvenData.size + "마리";
		else 
			lblHasPet.text = "[FF0000]" + PlayerInfo.GetInstance ().petDatasDic.list.Count + "[-]/" + lormevex.GAME_DATA.petInvenData.size;
		
		// A negative nextPrice disables the slot-expansion button and swaps its first child sprite
		// to the max image.
		if (lormevex.GAME_DATA.petInvenData.nextPrice < 0)
		{
			btnSlotUP.isEnabled = false;
			if (btnSlotUP.gameObject.GetComponentInChildren<UISprite> () != null)
				btnSlotUP.gameObject.GetComponentInChildren<UISprite> ().spriteName = "btn_expand_slot_max";
		}
	}

	/// <summary>
	/// Main redraw. With isChangedMode set, it first rebuilds the lists and page counts for the
	/// mode. Then it fills the pooled sky, earth and stone slots for the current pages and sets the
	/// six paging buttons. Every MODE_ constant passes the first condition, so each mode reaches
	/// the slot code.
	/// </summary>
	public void RefreshMyPets(string newUnlockPetCode_p, string findPetCode_p)
	{		
		ResourceManager.RemoveUnusedResouces();

		PrintSlotCount ();

		// In the combine list with a type "T" target, the preview is rebuilt on each redraw so it
		// follows the current target.
		if (mode == MODE_COMBINE_LIST2 && petCombineBefore._nowPetData.type == "T")
		{
			SetAfterPet();
		}
		lblHasMagicPowder.text = "" + PlayerInfo.GetInstance().magicPowder;
		if(mode == MODE_LIST || mode == MODE_COMBINE_LIST1 || mode == MODE_COMBINE_LIST2 || mode == MODE_COMBINE || 
			mode == MODE_TICKET || mode == MODE_TICKET2 || mode == MODE_PETLIST)
		{
			// The detail panel's perk subpopups are hidden on every list redraw.
			popupDetail.popupSelectPerk.gameObject.SetActive(false);
			popupDetail.popupChangePerk.gameObject.SetActive(false);
			
			if(isChangedMode)
			{
				// Defaults applied before the per-mode switch; only the catalogue and second
				// ticket modes override them.
				maxSlot = 5;
				maxSlotY = 1;
				
				lblHasPet.gameObject.SetActive(true);
				goHasPet.SetActive(true);
				btnSlotUP.gameObject.SetActive(true);
				
				// Ticket totals are refreshed here, before the MODE_LIST branch reads
				// ticketAllCount.
				RefreshMyMoneyAndGold();
				
				listSky.Clear();
				listEarth.Clear();
				listStone.Clear();
				
				switch(mode)
				{
				// Catalogue: each shop code whose type letter matches petListType goes into the
				// sky list as a template from GetPetDataforType, and for "R" codes containing
				// "_N_" also match. Example: petListType "P" matches a code containing "_P_". Each
				// match raises petListCountMax, and a match found in petCatalogue also raises
				// petListCount.
				case MODE_PETLIST:
					maxSlot = 6;
					maxSlotY = 3;

					_position_Sky_x = -40f;
					_position_Sky_y = 100f;
				
					// The paging arrows move out to the edges of the wider 6-column grid.
					objPrevPageSky.transform.localPosition = new Vector3(-97f, 95f, -112f);
					objNextPageSky.transform.localPosition = new Vector3(642f, 95f, -112f);

					lblHasPet.gameObject.SetActive(false);
					goHasPet.SetActive(false);
					btnSlotUP.gameObject.SetActive(false);
					pnlList.gameObject.SetActive(true);
					pnlList2.gameObject.SetActive(false);
					pnlList3.gameObject.SetActive(false);
					pnlList4.gameObject.SetActive(false);
					pnlTicket.gameObject.SetActive(false);
					pnlPetList.gameObject.SetActive(true);
					objPetCancel.gameObject.SetActive(false);

					petListCountMax = 0;
					petListCount = 0;
					foreach(string petCode1 in lormevex.Shop.petList)
					{
						if(petCode1.IndexOf("_"+ petListType +"_")!= -1 || (petListType == "R" && petCode1.IndexOf("_N_")!=-1))
						{
							listSky.Add(PlayerInfo.GetInstance().GetPetDataforType(petCode1));
							petListCountMax++;
							if(lormevex.GAME_DATA.petCatalogue != null)
							foreach(string comPetCode1 in  lormevex.GAME_DATA.petCatalogue){
								if(comPetCode1 == petCode1)
								{
									petListCount++;
									break;
								}
							}
						}
					}
					setSpriteCheckGrade();
					break;
					
				// Same grid as the catalogue but with the ticket panel shown. The filter has no
				// "_N_" rule, and the catalogue counters are not recomputed.
				case MODE_TICKET2:
					maxSlot = 6;
					maxSlotY = 3;
					
					_position_Sky_x = -40f;
					_position_Sky_y = 100f;
					
					objPrevPageSky.transform.localPosition = new Vector3(-97f, 95f, -112f);
					objNextPageSky.transform.localPosition = new Vector3(642f, 95f, -112f);
					
					lblHasPet.gameObject.SetActive(false);
					goHasPet.SetActive(false);
					btnSlotUP.gameObject.SetActive(false);

					pnlList.gameObject.SetActive(true);
					pnlList2.gameObject.SetActive(false);
					pnlList3.gameObject.SetActive(false);
					pnlList4.gameObject.SetActive(false);
					pnlTicket.gameObject.SetActive(true);
					pnlPetList.gameObject.SetActive(true);
					objPetCancel.gameObject.SetActive(false);
						
					foreach(string petCode1 in lormevex.Shop.petList)
					{
						if(petCode1.IndexOf("_"+ petListType +"_")!= -1)
						{
							listSky.Add(PlayerInfo.GetInstance().GetPetDataforType(petCode1));
						}
					}
					setSpriteCheckGrade();
					break;
					
				// The ticket view lists owned pets but leaves out the equipped and relay pet of
				// each side. Type "T" pets go to the stone row whatever their side.
				case MODE_TICKET:
					foreach(PetData petData_p in PlayerInfo.GetInstance().petDatasDic.list)
					{						
						if(petData_p.type == "T")
						{
							listStone.Add(petData_p);
						}
						else if(petData_p.isSky && PlayerInfo.GetInstance().pet2 != petData_p.petID && PlayerInfo.GetInstance().relayPet2 != petData_p.petID)
						{							
							listSky.Add(petData_p);
						}
						else if(!petData_p.isSky && PlayerInfo.GetInstance().pet != petData_p.petID && PlayerInfo.GetInstance().relayPet != petData_p.petID)
						{
							listEarth.Add(petData_p);
						}
					}
					
					maxSlot = 5;
					
					// The chained assignment puts all three rows at x = 90; the rows then sit 164
					// apart vertically (121, -43, -207).
					_position_Stone_x = 
					_position_Earth_x =
					_position_Sky_x = 90f;
					
					_position_Sky_y = 121f;
					_position_Earth_y = -43f;
					_position_Stone_y = -207f;
						
					pnlList.gameObject.SetActive(true);
					pnlList2.gameObject.SetActive(true);
					pnlList3.gameObject.SetActive(false);
					pnlList4.gameObject.SetActive(false);
					pnlTicket.gameObject.SetActive(true);
					pnlPetList.gameObject.SetActive(false);
					objPetCancel.gameObject.SetActive(false);
					break;

				// Full inventory: type "T" goes to stones, the rest is split by isSky, and nothing
				// is excluded.
				case MODE_LIST:	
					foreach(PetData petData_p in PlayerInfo.GetInstance().petDatasDic.list)
					{						
						if(petData_p.type == "T")
						{
							listStone.Add(petData_p);
						}
						else if(petData_p.isSky)
						{
							listSky.Add(petData_p);		
						}
						else if(!petData_p.isSky)
						{
							listEarth.Add(petData_p);
						}
					}
					
					maxSlot = 5;
					
					_position_Stone_x = 
					_position_Earth_x =
					_position_Sky_x = 90f;
					
					_position_Sky_y = 121f;
					_position_Earth_y = -43f;
					_position_Stone_y = -207f;
					
					// With any ticket left, the buy buttons show; with none, their placeholder
					// objects show instead.
					if(ticketAllCount > 0)
					{
						btnBuyPetTicket0.gameObject.SetActive(true);
						btnBuyPetTicket1.gameObject.SetActive(true);
						objBuyPetTicket0.SetActive(false);
						objBuyPetTicket1.SetActive(false);
					}
					else
					{
						btnBuyPetTicket0.gameObject.SetActive(false);
						btnBuyPetTicket1.gameObject.SetActive(false);
						objBuyPetTicket0.SetActive(true);
						objBuyPetTicket1.SetActive(true);
					}
					
					objPrevPageSky.transform.localPosition = new Vector3(25f, 219f, -112f);
					objNextPageSky.transform.localPosition = new Vector3(677f, 219f, -112f);
					
					objPrevPageEarth.transform.localPosition = new Vector3(25f, 54f, -112f);
					objNextPageEarth.transform.localPosition = new Vector3(677f, 54f, -112f);
					
					objPrevPageStone.transform.localPosition = new Vector3(25f, -100f, -112f);
					objNextPageStone.transform.localPosition = new Vector3(677f, -100f, -112f);
						
					pnlList.gameObject.SetActive(true);
					pnlList2.gameObject.SetActive(true);
					pnlList3.gameObject.SetActive(false);
					pnlList4.gameObject.SetActive(false);
					pnlPetList.gameObject.SetActive(false);
					pnlTicket.gameObject.SetActive(false);
					break;
					
				// Only panels change. The lists stay cleared, so the slot code that follows hides
				// every pooled slot.
				case MODE_COMBINE:
					pnlList.gameObject.SetActive(false);
					pnlList2.gameObject.SetActive(false);
					pnlList3.gameObject.SetActive(true);
					pnlList4.gameObject.SetActive(false);
					pnlTicket.gameObject.SetActive(false);
					pnlPetList.gameObject.SetActive(false);
					break;
					
				// Material picker for petCombineBefore. The hint label, the title and the filter
				// all depend on the target's type. A "U" target takes "U" or "T" pets, a "T"
				// target takes only maxed "M" pets, and any other target takes every type except
				// "N", "X" and "U".
				case MODE_COMBINE_LIST2:	
					titleCombine.SetActive(true);
					titleUnseal.SetActive(false);
					lblCombine.text = "";
					if(petCombineBefore._nowPetData.type == "U")
					{
						lblCombine.text = "*정령 강화는 오직 정령, 정령석으로만 가능합니다.";
					}
					else if(petCombineBefore._nowPetData.type == "T")
					{
						lblCombine.text = "*LV.5 매지컬 소환수 3마리로 정령 봉인해제가 가능합니다.";
						titleCombine.SetActive(false);
						titleUnseal.SetActive(true);
					}
						
					foreach(PetData petData_p in PlayerInfo.GetInstance().petDatasDic.list)
					{				
						if(petCombineBefore._nowPetData.type == "U")
						{
							if(petData_p.isSky)
							{
								if(petData_p.type == "U" || petData_p.type == "T")
								{
									// Equipped and relay pets of this side are excluded unless the
									// equipped pet of this side is the target itself. In that case
									// the exclusion is skipped for every pet on this side.
									if( (PlayerInfo.GetInstance().pet2 != petData_p.petID && PlayerInfo.GetInstance().relayPet2 != petData_p.petID) || PlayerInfo.GetInstance().pet2 == petCombineBefore._nowPetData.petID)
										listSky.Add(petData_p);
								}
							}

							if(!petData_p.isSky)
							{
								if(petData_p.type == "U" || petData_p.type == "T")
								{
									if((PlayerInfo.GetInstance().pet != petData_p.petID && PlayerInfo.GetInstance().relayPet != petData_p.petID) || PlayerInfo.GetInstance().pet == petCombineBefore._nowPetData.petID)
										listEarth.Add(petData_p);
								}
							}
						}
						else if(petCombineBefore._nowPetData.type == "T")
						{
							if(petData_p.isSky)
							{
								if(petData_p.type == "M" && petData_p.isMax)
								{
									if( (PlayerInfo.GetInstance().pet2 != petData_p.petID && PlayerInfo.GetInstance().relayPet2 != petData_p.petID) || PlayerInfo.GetInstance().pet2 == petCombineBefore._nowPetData.petID)
										listSky.Add(petData_p);
								}
							}
							else
							{
								if(petData_p.type == "M" && petData_p.isMax)
								{
									if((PlayerInfo.GetInstance().pet != petData_p.petID && PlayerInfo.GetInstance().relayPet != petData_p.petID) || PlayerInfo.GetInstance().pet == petCombineBefore._nowPetData.petID)
										listEarth.Add(petData_p);
								}
							}
						}
						else
						{
							if(petData_p.isSky)
							{
								if(petData_p.type != "N" && petData_p.type != "X" && petData_p.type != "U")
								{
									if( (PlayerInfo.GetInstance().pet2 != petData_p.petID && PlayerInfo.GetInstance().relayPet2 != petData_p.petID) || PlayerInfo.GetInstance().pet2 == petCombineBefore._nowPetData.petID)
										listSky.Add(petData_p);
								}
							}
							else
							{
								if(petData_p.type != "N" && petData_p.type != "X" && petData_p.type != "U")
								{
									if((PlayerInfo.GetInstance().pet != petData_p.petID && PlayerInfo.GetInstance().relayPet != petData_p.petID) || PlayerInfo.GetInstance().pet == petCombineBefore._nowPetData.petID)
										listEarth.Add(petData_p);
								}
							}
						}
					}
					
					// Combine layout: sky and earth rows start at x = 70, 220 apart vertically;
					// stone keeps its previous position and stays empty.
					_position_Sky_x = 70f;
					_position_Sky_y = 70f;
					_position_Earth_x = 70f;
					_position_Earth_y = -150f;
					
					objPrevPageSky.transform.localPosition = new Vector3(6f, 170f, -112f);
					objNextPageSky.transform.localPosition = new Vector3(647f, 170f, -112f);
					
					objPrevPageEarth.transform.localPosition = new Vector3(6f, -38f, -112f);
					objNextPageEarth.transform.localPosition = new Vector3(647f, -38f, -112f);
					
					pnlList.gameObject.SetActive(true);
					pnlList2.gameObject.SetActive(false);
					pnlList3.gameObject.SetActive(true);
					pnlList4.gameObject.SetActive(false);
					pnlTicket.gameObject.SetActive(false);
					pnlPetList.gameObject.SetActive(false);
					
					if (petCombineBefore._nowPetData.type == "U")//강화일 경우 등급별로 소트
					{
						myPetTypeClass petTypeClass = new myPetTypeClass();
						listSky.Sort(petTypeClass);
						listEarth.Sort(petTypeClass);
					}
					else //그외는 기존데로...
					{
						myPetTypeNormalClass petTypeNormalClass = new myPetTypeNormalClass();
						listSky.Sort(petTypeNormalClass);
						listEarth.Sort(petTypeNormalClass);
					}
					break;
				}
				
				// Sky uses the whole grid size per page; earth and stone use one row. Example: 12
				// sky pets at 5x1 give ceil(2.4) - 1 = 2, so pages 0 to 2; 20 catalogue entries at
				// 6x3 give ceil(1.11) - 1 = 1.
				_page_max_Sky = Mathf.CeilToInt((float)listSky.Count / (float)(maxSlot * maxSlotY)) - 1;
				_page_max_Earth = Mathf.CeilToInt((float)listEarth.Count / (float)maxSlot) - 1;
				_page_max_Stone = Mathf.CeilToInt((float)listStone.Count / (float)maxSlot) - 1;
				
				isChangedMode = false;
			}
			
			// The sky pool is created once with 18 slots under slotField, the largest page any
			// mode draws.
			if(slotsSky == null)
			{
				slotsSky = new PetSlot[18];

				for(int p_i=0;p_i<slotsSky.Length;p_i++)
				{
					slotsSky[p_i] = (PetSlot)GameObject.Instantiate(slotPrefab);
					slotsSky[p_i].transform.parent = slotField.transform;
				}
			}
			
			int p_j=0;
			
			// Fills one page: slot p_j shows list entry p_j + page * perPage. Column p_j % maxSlot
			// steps 112 right, and row p_j / maxSlot steps 120 down. Example in the catalogue
			// (6x3, starting at -40, 100): p_j 7 is column 1, row 1, placed at (72, -20).
			for(p_j=0;p_j<maxSlot * maxSlotY;p_j++)
			{
				int p_idx = p_j + (_page_Sky * (maxSlot * maxSlotY));
				
				if(p_idx < listSky.Count)
				{
					slotsSky[p_j].gameObject.SetActive(true);
					slotsSky[p_j].transform.localPosition = new Vector3(_position_Sky_x + ((float)(p_j % maxSlot) * 112f), _position_Sky_y + ((float)(p_j / maxSlot) * (-120f)), 0);
					// The catalogue views draw entries found in petCatalogue normally and the rest
					// through SetEmpty; isCatalogEmpty is true when the code is found.
					if(mode == MODE_PETLIST || mode == MODE_TICKET2 )
					{
						bool isCatalogEmpty = false;
						if(lormevex.GAME_DATA.petCatalogue != null)
						foreach(string petCode1 in lormevex.GAME_DATA.petCatalogue)
						{
							if(petCode1 == listSky[p_idx].code)
							{
								isCatalogEmpty = true;
								break;
							}
						}
						
						if(isCatalogEmpty)
							slotsSky[p_j].SetSlotData(listSky[p_idx]);
						else
							slotsSky[p_j].SetEmpty(listSky[p_idx], false);
					}
					else
					{
						slotsSky[p_j].SetSlotData(listSky[p_idx]);
					}

					// A slot gets the new marker when its petID is in newList.
					if(newList.IndexOf(listSky[p_idx].petID) != -1)
						slotsSky[p_j].pnlIssue.gameObject.SetActive(true);
					else
						slotsSky[p_j].pnlIssue.gameObject.SetActive(false);
				}
				else
				{
					slotsSky[p_j].gameObject.SetActive(false);
				}
			}
			
			// Slots past this page's size are hidden, so leaving the 6x3 grid for a 5x1 row leaves
			// no stale slots behind.
			for(;p_j<18;p_j++)
			{
				slotsSky[p_j].gameObject.SetActive(false);
			}
			
			// Earth and stone pools are sized from maxSlot on first use. The loops below touch
			// indices 0 to 4, which fits because maxSlot is 5 or 6 whenever it is set here.
			if(slotsEarth == null)
			{
				slotsEarth = new PetSlot[maxSlot];

				for(int p_i=0;p_i<slotsEarth.Length;p_i++)
				{
					slotsEarth[p_i] = (PetSlot)GameObject.Instantiate(slotPrefab);
					slotsEarth[p_i].transform.parent = slotField.transform;
				}
			}
			
			// The catalogue views hide the whole earth row.
			if(mode == MODE_PETLIST || mode == MODE_TICKET2 )
			{
				for(p_j=0;p_j<5;p_j++)
				{
					slotsEarth[p_j].gameObject.SetActive(false);
				}
			}
			else
			{
				// One earth row of up to five slots: entry p_i + page * maxSlot, stepping 112
				// right from the row start. The p_i < maxSlot test also guards the draw.
				for(int p_i=0;p_i<5;p_i++)
				{
					int p_idx = p_i + (_page_Earth * maxSlot);
					
					if(p_idx < listEarth.Count && p_i < maxSlot)
					{
						slotsEarth[p_i].gameObject.SetActive(true);
						slotsEarth[p_i].SetSlotData(listEarth[p_idx]);
						slotsEarth[p_i].transform.localPosition = new Vector3(_position_Earth_x + ((float)(p_i % maxSlot) * 112f), _position_Earth_y, 0);
						if(newList.IndexOf(listEarth[p_idx].petID) != -1)
							slotsEarth[p_i].pnlIssue.gameObject.SetActive(true);
						else
							slotsEarth[p_i].pnlIssue.gameObject.SetActive(false);
					}
					else
					{
						slotsEarth[p_i].gameObject.SetActive(false);
					}
				}
			}
			
			
			// Stone pool, created once like the earth pool.
			if(slotsStone == null)
			{
				slotsStone = new PetSlot[maxSlot];

				for(int p_i=0;p_i<slotsStone.Length;p_i++)
				{
					slotsStone[p_i] = (PetSlot)GameObject.Instantiate(slotPrefab);
					slotsStone[p_i].transform.parent = slotField.transform;
				}
			}
			
			if(mode == MODE_PETLIST || mode == MODE_TICKET2 )
			{
				for(int p_i=0;p_i<5;p_i++)
				{
					slotsStone[p_i].gameObject.SetActive(false);
				}
			}
			else
			{
				// One stone row, paged the same way as earth.
				for(int p_i=0;p_i<5;p_i++)
				{
					int p_idx = p_i + (_page_Stone * maxSlot);
					
					if(p_idx < listStone.Count)
					{
						slotsStone[p_i].gameObject.SetActive(true);
						slotsStone[p_i].SetSlotData(listStone[p_idx]);
						slotsStone[p_i].transform.localPosition = new Vector3(_position_Stone_x + ((float)(p_i % maxSlot) * 112f), _position_Stone_y, 0);
						
						// In the list and ticket views, the stone slots hide both exp bars.
						if(mode == MODE_LIST || mode == MODE_TICKET)
						{
							if(slotsStone[p_i].expBefore != null)
								slotsStone[p_i].expBefore.gameObject.SetActive(false);
							if(slotsStone[p_i].expAfter != null)
								slotsStone[p_i].expAfter.gameObject.SetActive(false);
						}
						
						if(newList.IndexOf(listStone[p_idx].petID) != -1)
							slotsStone[p_i].pnlIssue.gameObject.SetActive(true);
						else
							slotsStone[p_i].pnlIssue.gameObject.SetActive(false);
					}
					else
					{
						slotsStone[p_i].gameObject.SetActive(false);
					}
				}
			}
			
			
			// The count label is written in every mode, with the figures from the last catalogue
			// build.
			lblPetListCount.text = petListCount + "/" + petListCountMax;
			// Sky arrows are hidden when everything fits in one row of maxSlot, or, in the grid
			// views, when there is only one page. Otherwise prev shows past page 0 and next shows
			// before the last page. Example: 12 pets on page 2 with a max of 2 shows only prev.
			if(listSky.Count <= maxSlot || ( (mode == MODE_PETLIST || mode == MODE_TICKET2) && _page_max_Sky == 0))
			{
				btnPrevPageSky.gameObject.SetActive(false);
				btnNextPageSky.gameObject.SetActive(false);
			}
			else if(_page_Sky == 0)
			{
				btnPrevPageSky.gameObject.SetActive(false);
				btnNextPageSky.gameObject.SetActive(true);
			}
			else if(_page_Sky == _page_max_Sky)
			{
				btnPrevPageSky.gameObject.SetActive(true);
				btnNextPageSky.gameObject.SetActive(false);
			}
			else
			{
				btnPrevPageSky.gameObject.SetActive(true);
				btnNextPageSky.gameObject.SetActive(true);
			}
			
			// Earth arrows follow the same rule; the count check also covers an empty list, whose
			// page max is -1.
			if(_page_max_Earth == 0 || mode == MODE_PETLIST || mode == MODE_TICKET2 || listEarth.Count <= maxSlot)
			{
				btnPrevPageEarth.gameObject.SetActive(false);
				btnNextPageEarth.gameObject.SetActive(false);
			}
			else if(_page_Earth == 0)
			{
				btnPrevPageEarth.gameObject.SetActive(false);
				btnNextPageEarth.gameObject.SetActive(true);
			}
			else if(_page_Earth == _page_max_Earth)
			{
				btnPrevPageEarth.gameObject.SetActive(true);
				btnNextPageEarth.gameObject.SetActive(false);
			}
			else
			{
				btnPrevPageEarth.gameObject.SetActive(true);
				btnNextPageEarth.gameObject.SetActive(true);
			}
			
			// Stone arrows use the same rule as earth.
			if(_page_max_Stone == 0 || mode == MODE_PETLIST || mode == MODE_TICKET2 || listStone.Count <= maxSlot)
			{
				btnPrevPageStone.gameObject.SetActive(false);
				btnNextPageStone.gameObject.SetActive(false);
			}
			else if(_page_Stone == 0)
			{
				btnPrevPageStone.gameObject.SetActive(false);
				btnNextPageStone.gameObject.SetActive(true);
			}
			else if(_page_Stone == _page_max_Stone)
			{
				btnPrevPageStone.gameObject.SetActive(true);
				btnNextPageStone.gameObject.SetActive(false);
			}
			else
			{
				btnPrevPageStone.gameObject.SetActive(true);
				btnNextPageStone.gameObject.SetActive(true);
			}

			// The cancel button is hidden after each list redraw.
			objPetCancel.gameObject.SetActive(false);
		}
		else if(mode == MODE_COMBINE)
		{
			pnlList.gameObject.SetActive(false);
			pnlList2.gameObject.SetActive(false);
			pnlTicket.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// A positive count keeps the given sprite name, and zero or less selects its "_zero" variant,
	/// e.g. btn_free_00 against btn_free_00_zero.
	/// </summary>
	private void setPetCount (UISprite spr, int count, string sprName)
	{
		if (count > 0)
			spr.spriteName = sprName;
		else
			spr.spriteName = sprName + "_zero";

	}
	
	/// <summary>
	/// Refreshes both currency viewers when present, then rebuilds the ticket row from
	/// GAME_DATA.petTicket.
	/// </summary>
	public void RefreshMyMoneyAndGold()
	{		
		if(viewerMoney != null) {
			viewerMoney.RefreshValues();
		}
		
		if(viewerGold != null) {
			viewerGold.RefreshValues();
		}
		
		// The total is reset first and summed only over keys that exist; a missing key leaves that
		// ticket's label, button and sprite as they were.
		ticketAllCount = 0;
		if(lormevex.GAME_DATA.petTicket != null)
		{
			for(int p_i=0;p_i<arrTicketName.Length;p_i++)
			{
				if(lormevex.GAME_DATA.petTicket.ContainsKey(arrTicketName[p_i]))
				{
					lbTicketCount[p_i].text = "x" + lormevex.GAME_DATA.petTicket[arrTicketName[p_i]];
					// A ticket button is usable only with a positive count. "BEST" and "PRM" use
					// the btn_free_01 sprite family, and the rest use btn_free_00.
					btnTicket[p_i].isEnabled = (lormevex.GAME_DATA.petTicket[arrTicketName[p_i]] > 0);
					ticketAllCount += lormevex.GAME_DATA.petTicket[arrTicketName[p_i]];
					if("BEST" == arrTicketName[p_i] || "PRM" == arrTicketName[p_i])
						setPetCount(sprTicket[p_i], lormevex.GAME_DATA.petTicket[arrTicketName[p_i]], "btn_free_01");
					else
						setPetCount(sprTicket[p_i], lormevex.GAME_DATA.petTicket[arrTicketName[p_i]], "btn_free_00");
				}
			}
		}
	}
	
	/// <summary>
	/// Finds the page of the first list entry whose code matches, using maxSlot entries per page;
	/// no match returns 0. Example: index 12 with maxSlot 5 gives page 2.
	/// </summary>
	public int GetPetPageSky(string petCode_p)
	{
		int p_page = 0;
		for(int p_i = 0; p_i < listSky.Count; p_i++)
		{
			if(petCode_p == listSky[p_i].code)
			{
				p_page = Mathf.FloorToInt(p_i / maxSlot);
				break;
			}
		}
		
		return p_page;
	}
	
	/// <summary>
	/// Same search over the earth list.
	/// </summary>
	public int GetPetPageEarth(string petCode_p)
	{
		int p_page = 0;
		for(int p_i = 0; p_i < listEarth.Count; p_i++)
		{
			if(petCode_p == listEarth[p_i].code)
			{
				p_page = Mathf.FloorToInt(p_i / maxSlot);
				break;
			}
		}
		
		return p_page;
	}
	
	/// <summary>
	/// Opens the gold shop popup.
	/// </summary>
	private void OnBtnBuyMoney(GameObject go)
	{
		UISystemPopup.OpenPopupShopGold();
	}
	/// <summary>
	/// Builds the combine result preview. A type "T" target becomes a new type "U" PetData at exp
	/// 0: its code is "PET_U_" plus the target code from index 6 on, its name comes from PET_NAMES,
	/// and its motion flag is copied. For example, "PET_T_AB" becomes "PET_U_AB". Other targets are
	/// previewed as the target itself.
	/// </summary>
	private void SetAfterPet()
	{
		if (petCombineBefore._nowPetData.type == "T")
		{
			PetData afterPet = new PetData();
			afterPet.type = "U";
			afterPet.code = "PET_U_" + petCombineBefore._nowPetData.code.Substring(6);
			afterPet.exp = 0;
			afterPet.name = TextDatas.GetInstance().PET_NAMES[afterPet.code];
			afterPet.isMotionAni = petCombineBefore._nowPetData.isMotionAni ;
			petCombineAfter.SetSlotData(afterPet);
		}
		else
		{
			petCombineAfter.SetSlotData(petCombineBefore._nowPetData);
		}
	}
	
	//강화시작
	public void OnBtnEnchant(GameObject go)
	{
		
		// Starts the combine screen for the pet chosen in the detail panel. It sets the combine
		// list mode with a pending rebuild, resets both pages and the material list, fills the
		// target and preview slots, closes the detail panel, then recomputes the exp preview,
		// rechecks the equipped slots and sets the send buttons.
		isChangedMode = true;
		mode = MODE_COMBINE_LIST2;
		
		_page_Sky = 0;
		_page_Earth = 0;
		
		selectPet.Clear();
		
		petCombineBefore.SetSlotData(popupDetail._nowSelectPetData);
		SetAfterPet();
		
		this.popupDetail.OpenDetail(null, false, false);
		
		petCombineBefore.gameObject.SetActive(true);
		petCombineAfter.gameObject.SetActive(true);
		
		this.popupDetail.OnBtnPopupClose(null);
		
		// RefrashExp reloads the target from PlayerInfo by petID, so the preview uses current
		// data.
		RefrashExp();
		RefreshSelectPet();

		setCombineButton();
	}

	/// <summary>
	/// Hides both send buttons and their placeholders, then shows one pair. A type "T" target shows
	/// the unseal button only with exactly three materials, and any other target shows combine with
	/// at least one. The auto-select button is hidden for "T" targets.
	/// </summary>
	public void setCombineButton()
	{
		btnCombineSend.gameObject.SetActive(false);
		objCombine.gameObject.SetActive(false);

		btnUnsealSend.gameObject.SetActive(false);
		objUnseal.gameObject.SetActive(false);

		if (petCombineBefore._nowPetData.type == "T")
		{
			btnAuto.gameObject.SetActive(false);
			if (selectPet.Count == 3)
			{
				btnUnsealSend.gameObject.SetActive(true);
				objUnseal.SetActive(false);
			}
			else
			{
				btnUnsealSend.gameObject.SetActive(false);
				objUnseal.SetActive(true);
			}
		}
		else
		{
			btnAuto.gameObject.SetActive(true);
			if (selectPet.Count > 0)
			{
				btnCombineSend.gameObject.SetActive(true);
				objCombine.SetActive(false);
			}
			else
			{
				btnCombineSend.gameObject.SetActive(false);
				objCombine.SetActive(true);
			}
		}

	}

	/// <summary>
	/// Returns to the inventory list at sky and earth page 0, forcing a rebuild, then revalidates
	/// the equipped slots.
	/// </summary>
	private void OnBtnAllLIstClose(GameObject go)
	{
		mode = MODE_LIST;
		
		_page_Sky = 0;
		_page_Earth = 0;
		
		isChangedMode = true;
		RefreshMyPets();
		RefreshSelectPet();
	}
	
	/// <summary>
	/// Switches from the inventory list to the ticket view, remembering MODE_LIST for the close
	/// button; in other modes it does nothing.
	/// </summary>
	private void OnBtnBuyPetBest(GameObject go)
	{
		if(mode == MODE_LIST)
		{
			oldMode = MODE_LIST;
			mode = MODE_TICKET;
			isChangedMode = true;
			RefreshMyPets();
		}
	}
	
	/// <summary>
	/// From either catalogue view, opens the catalogue ticket view; oldMode is set to MODE_PETLIST
	/// in both cases.
	/// </summary>
	private void OnBtnBuyPetBest2(GameObject go)
	{
		if(mode == MODE_PETLIST || mode == MODE_TICKET2)
		{
			oldMode = MODE_PETLIST;
			mode = MODE_TICKET2;
			isChangedMode = true;
			RefreshMyPets();
		}
	}
	
	/// <summary>
	/// Buys according to shopMode. MODE1 and MODE2 check gold against petPriceAmount10 and petPrice
	/// and send that price as the gold argument. MODE3 and MODE4 check money against the premium
	/// prices and send that price as the money argument. When the balance is short, a confirm popup
	/// offers the matching shop instead. Any other shopMode does nothing.
	/// </summary>
	public void BuyShopItem()
	{
		if(shopMode == "MODE1")
		{
			if(PlayerInfo.GetInstance().gold < ShopDatas.GetInstance().petPriceAmount10)
			{
				UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(UISystemPopup.OpenPopupShopGold), false, 3, 0f, 0);
			}
			else
			{
				NetworkManager.GetInstance().SendBuyPet("SPECIAL", 0, (int) ShopDatas.GetInstance().petPriceAmount10);
			}
		}
		else if(shopMode == "MODE2")
		{
			if(PlayerInfo.GetInstance().gold < ShopDatas.GetInstance().petPrice)
			{
				UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(UISystemPopup.OpenPopupShopGold), false, 3, 0f, 0);
			}
			else
			{
				NetworkManager.GetInstance().SendBuyPet("BEST", 0, (int) ShopDatas.GetInstance().petPrice);
			}
		}
		else if(shopMode == "MODE3")
		{
			if(PlayerInfo.GetInstance().money < ShopDatas.GetInstance().petPricePremium)
			{
				UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(UISystemPopup.OpenPopupShopMoney), false, 2, 0f, 0);
			}
			else
			{
				NetworkManager.GetInstance().SendBuyPet("PRM", (int) ShopDatas.GetInstance().petPricePremium, 0);
			}
		}
		else if(shopMode == "MODE4")
		{
			if(PlayerInfo.GetInstance().money < ShopDatas.GetInstance().petPricePremiumAmount10)
			{
				UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(UISystemPopup.OpenPopupShopMoney), false, 2, 0f, 0);
			}
			else
			{
				NetworkManager.GetInstance().SendBuyPet("PRM10", (int) ShopDatas.GetInstance().petPricePremiumAmount10, 0);
			}
		}
	}
	
	/// <summary>
	/// Sends the "BEST" purchase at petPrice with no balance check.
	/// </summary>
	private void BuyBestItemNow()
	{
		NetworkManager.GetInstance().SendBuyPet("BEST", 0, (int) ShopDatas.GetInstance().petPrice);
	}
	
	/// <summary>
	/// Bounded paging: the page moves only inside its valid range, and the redraw reuses the lists
	/// because isChangedMode is left untouched.
	/// </summary>
	private void OnBtnPrevPageSky(GameObject go)
	{
		if(_page_Sky > 0)
		{
			_page_Sky--;
			RefreshMyPets();
		}
	}
	
	/// <summary>
	/// Animated variant: changes the page with no bounds check, plays the slide on slotField and
	/// redraws through Invoke 0.15 s later, so callers must check the range first.
	/// </summary>
	private void StartPrevPageSky()
	{
		_page_Sky--;
		slotField.animation.Play("pet_panel_prevPage");
		Invoke("RefreshMyPets", .15f);
	}
	
	/// <summary>
	/// Bounded step to the next sky page, then a redraw without a rebuild.
	/// </summary>
	private void OnBtnNextPageSky(GameObject go)
	{
		if(_page_Sky < _page_max_Sky)
		{
			_page_Sky++;
			RefreshMyPets();
		}
	}
	
	private void StartNextPageSky()
	{
		_page_Sky++;
		slotField.animation.Play("pet_panel_nextPage");
		Invoke("RefreshMyPets", .15f);
	}
	
	/// <summary>
	/// Bounded earth paging, same as sky.
	/// </summary>
	private void OnBtnPrevPageEarth(GameObject go)
	{
		if(_page_Earth > 0)
		{
			_page_Earth--;
			RefreshMyPets();
		}
	}
	
	/// <summary>
	/// Animated earth step with no bounds check, like StartPrevPageSky.
	/// </summary>
	private void StartPrevPageEarth()
	{
		_page_Earth--;
		slotField.animation.Play("pet_panel_prevPage");
		Invoke("RefreshMyPets", .15f);
	}
	
	private void OnBtnNextPageEarth(GameObject go)
	{
		if(_page_Earth < _page_max_Earth)
		{
			_page_Earth++;
			RefreshMyPets();
		}
	}
	
	private void StartNextPageEarth()
	{
		_page_Earth++;
		slotField.animation.Play("pet_panel_nextPage");
		Invoke("RefreshMyPets", .15f);
	}
	
	/// <summary>
	/// Bounded stone paging; stone has no animated variant.
	/// </summary>
	private void OnBtnPrevPageStone(GameObject go)
	{
		if(_page_Stone > 0)
		{
			_page_Stone--;
			RefreshMyPets();
		}
	}
	
	private void OnBtnNextPageStone(GameObject go)
	{
		if(_page_Stone < _page_max_Stone)
		{
			_page_Stone++;
			RefreshMyPets();
		}
	}
	
	/// <summary>
	/// Redraws the list and asks UIManager to refresh all information, passing true.
	/// </summary>
	private void OnBtnPetCancel(GameObject go)
	{
		RefreshMyPets();
		UIManager.GetInstance().RefreshAllInformations(true);
	}
	
	private void OnBtnCombineSend(GameObject go)//합성시작코드
	{
		// Sends only from the combine list with at least one material; the target's petID and the
		// selectPet list go to SendPetCombine.
		if(mode == MODE_COMBINE_LIST2 && selectPet.Count > 0)
		{
			NetworkManager.GetInstance().SendPetCombine( petCombineBefore._nowPetData.petID ,selectPet);
		}
	}

	private void OnBtnUnsealSend(GameObject go)
	{
		// Same guard as the combine send, then SendPetUnseal with the target and the materials.
		if(mode == MODE_COMBINE_LIST2 && selectPet.Count > 0)
		{
			NetworkManager.GetInstance().SendPetUnseal( petCombineBefore._nowPetData.petID ,selectPet);
		}
	}
	
	/// <summary>
	/// Both combine close handlers return to MODE_LIST with a rebuild. This one revalidates the
	/// equipped slots before the redraw; the list-close handler does it after.
	/// </summary>
	private void OnBtnCombineClose(GameObject go)
	{
		mode = MODE_LIST;
		
		isChangedMode = true;
		RefreshSelectPet();
		RefreshMyPets();
	}
	
	private void OnBtnCombineListClose(GameObject go)
	{
		mode = MODE_LIST;
		
		isChangedMode = true;
		RefreshMyPets();
		RefreshSelectPet();
	}
	
	/// <summary>
	/// Records "ALL" as the combine class and switches to MODE_COMBINE_LIST1 with a rebuild.
	/// </summary>
	private void OnBtnSelectCombinePetTarget(GameObject go)
	{
		_combineClass = "ALL";
		
		mode = MODE_COMBINE_LIST1;
		
		isChangedMode = true;
		RefreshMyPets();
	}
	
	/// <summary>
	/// Leaves the catalogue for the inventory list at sky page 0.
	/// </summary>
	private void OnBtnClosePetList(GameObject go)
	{
		mode = MODE_LIST;
		
		isChangedMode = true;
		_page_Sky = 0;
		RefreshMyPets();
	}
	
	/// <summary>
	/// Restores the mode saved when the ticket view opened and hides the ticket panel without a
	/// rebuild. The slots keep what the ticket view drew until the next rebuild.
	/// </summary>
	private void OnBtnCloseTicket(GameObject go)
	{
		mode = oldMode;
		pnlTicket.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// True only when UISystemPopup.chkTicket(false) allows using a ticket.
	/// </summary>
	bool chkTicket()
	{
		if(!UISystemPopup.GetInstance().chkTicket(false))
			return false;
		return true;
	}
	
	/// <summary>
	/// Ticket handlers act only in a ticket view and only after chkTicket passes. Each switches to
	/// MODE_LIST with a pending rebuild before sending its arrTicketName entry, so the next refresh
	/// redraws the inventory layout.
	/// </summary>
	private void OnClickTicket0(GameObject go)
	{
		if(mode == MODE_TICKET || mode == MODE_TICKET2)
		{
			if(chkTicket()) {
				mode = MODE_LIST;
				isChangedMode = true;
				NetworkManager.GetInstance().SendBuyPetTicket(arrTicketName[0]);
			}
		}
	}
	
	/// <summary>
	/// Same flow as OnClickTicket0, sending arrTicketName[1].
	/// </summary>
	private void OnClickTicket1(GameObject go)
	{
		if(mode == MODE_TICKET || mode == MODE_TICKET2)
		{
			if(chkTicket()) {
				mode = MODE_LIST;
				isChangedMode = true;
				NetworkManager.GetInstance().SendBuyPetTicket(arrTicketName[1]);
			}
		}
	}
	
	/// <summary>
	/// Same flow, sending arrTicketName[2].
	/// </summary>
	private void OnClickTicket2(GameObject go)
	{
		if(mode == MODE_TICKET || mode == MODE_TICKET2)
		{
			if(chkTicket()) {
				mode = MODE_LIST;
				isChangedMode = true;
				NetworkManager.GetInstance().SendBuyPetTicket(arrTicketName[2]);
			}
		}
	}
	
	private void OnClickTicket3(GameObject go)
	{
		if(mode == MODE_TICKET || mode == MODE_TICKET2)
		{
			if(chkTicket()) {
				mode = MODE_LIST;
				isChangedMode = true;
				NetworkManager.GetInstance().SendBuyPetTicket(arrTicketName[3]);
			}
		}
	}
	
	private void OnClickTicket4(GameObject go)
	{
		if(mode == MODE_TICKET || mode == MODE_TICKET2)
		{
			if(chkTicket()) {
				mode = MODE_LIST;
				isChangedMode = true;
				NetworkManager.GetInstance().SendBuyPetTicket(arrTicketName[4]);
			}
		}
	}
	
	private void OnClickTicket5(GameObject go)
	{
		if(mode == MODE_TICKET || mode == MODE_TICKET2)
		{
			if(chkTicket()) {
				mode = MODE_LIST;
				isChangedMode = true;
				NetworkManager.GetInstance().SendBuyPetTicket(arrTicketName[5]);
			}
		}
	}
	
	private void OnClickTicket6(GameObject go)
	{
		if(mode == MODE_TICKET || mode == MODE_TICKET2)
		{
			if(chkTicket()) {
				mode = MODE_LIST;
				isChangedMode = true;
				NetworkManager.GetInstance().SendBuyPetTicket(arrTicketName[6]);
			}
		}
	}
	
	/// <summary>
	/// Same flow, sending the last key, arrTicketName[7].
	/// </summary>
	private void OnClickTicket7(GameObject go)
	{
		if(mode == MODE_TICKET || mode == MODE_TICKET2)
		{
			if(chkTicket()) {
				mode = MODE_LIST;
				isChangedMode = true;
				NetworkManager.GetInstance().SendBuyPetTicket(arrTicketName[7]);
			}
		}
	}
	
	private void OnClickPetList(GameObject go)
	{
		// Only from the inventory list: resets sky paging and requests the pet list from the
		// server. showPetList is the method that switches to the catalogue, also only from
		// MODE_LIST.
		if(mode == MODE_LIST)
		{
			_page_Sky = 0;
			NetworkManager.GetInstance().SendPetList();
		}
	}
	
	private void OnClickPetShop(GameObject go)
	{
		// Opens the pet shop popup only from the inventory list.
		if(mode == MODE_LIST)
		{
			UISystemPopup.OpenPopupShopPet();
		}
	}
	
	/// <summary>
	/// Switches the inventory list to the catalogue with a rebuild; does nothing in other modes.
	/// </summary>
	public void showPetList()
	{
		if(mode == MODE_LIST)
		{
			mode = MODE_PETLIST;
			
			isChangedMode = true;
			RefreshMyPets();
		}
	}
	
	private void OnBuyPrimiumItem0(GameObject go)
	{
		// Sends a premium item purchase with arguments 6 and 1; the next handler sends 7 and 1.
		NetworkManager.GetInstance().SendBuyPremiumItem(6, 1);
	}
	
	private void OnBuyPrimiumItem1(GameObject go)
	{
		NetworkManager.GetInstance().SendBuyPremiumItem(7, 1);
	}
	
	/// <summary>
	/// Public mode switch that always forces a rebuild before redrawing.
	/// </summary>
	public void ChangeMode(string mode_p)
	{
		isChangedMode = true;
		mode = mode_p;
		RefreshMyPets();
	}

	/// <summary>
	/// Builds the multi-line ability text for a pet. Empty format arguments fall back to TextDatas
	/// defaults. The text starts with the sky or land label and the wing coin line, then adds one
	/// line per positive stat, mostly wrapped in redCol and the NGUI "[-]" closing tag.
	/// </summary>
	public string getAbillityInfo (PetData pData, string strWingCoin="", string strMoneyBonus="", string strDistanceBonus="", string redCol = "[A50E0E]", string greenCol = "[3d7100]")
	{
		string strResult = string.Empty;
		if (strWingCoin == string.Empty)
			strWingCoin = TextDatas.INFO_PET_WINGCOIN_MULTIPLE;
		if (strMoneyBonus == string.Empty)
			strMoneyBonus = TextDatas.INFO_PET_MONEYBONUS;
		if (strDistanceBonus == string.Empty)
			strDistanceBonus = TextDatas.INFO_PET_DISTANCEBONUS;
			
		if(pData.isSky)	strResult += TextDatas.INFO_PET_SKY;
		else strResult += TextDatas.INFO_PET_LAND;
		strResult += string.Format(strWingCoin, pData.wingCoinMultiple);
		// Distance bonus is shown as a rounded percentage: 0.15 becomes 15.
		if(pData.distanceScoreMultiple > 0) strResult += "\n" + string.Format(strDistanceBonus, Mathf.Round(pData.distanceScoreMultiple*100));
		// The adventure bonus names a character by mapping adventureScoreMutilDay through
		// TYPE_DAY_CHAR into CHAR_NAMES, and it uses greenCol instead of redCol.
		if(pData.adventureScoreMutil > 0) strResult += "\n" + greenCol + string.Format(TextDatas.INFO_PET_ADVENTURE_MULTI, TextDatas.GetInstance().CHAR_NAMES[PlayerInfo.GetInstance().TYPE_DAY_CHAR[pData.adventureScoreMutilDay]], pData.adventureScoreMutil) + "[-]";
		if(pData.startDashAddSec > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_STARTDASH, MathDatas.GetRoundOneDeciamlPlace(pData.startDashAddSec)) + "[-]";
		if(pData.lastSpurtAddSec > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_LASTSPURT, MathDatas.GetRoundOneDeciamlPlace(pData.lastSpurtAddSec)) + "[-]";
		if(pData.reviveFromLeftFallNum > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_REVIVE_LEFTFALL, MathDatas.GetRoundOneDeciamlPlace(pData.reviveFromLeftFallNum)) + "[-]";
		if(pData.reviveFromDownFallNum > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_REVIVE_DOWNFALL, MathDatas.GetRoundOneDeciamlPlace(pData.reviveFromDownFallNum)) + "[-]";
		if(pData.magnetTime > 0)	strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_MAGNET, MathDatas.GetRoundOneDeciamlPlace(pData.magnetTime)) + "[-]";
		if(pData.boosterTime > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_BOOSTER, MathDatas.GetRoundOneDeciamlPlace(pData.boosterTime)) + "[-]";
		if(pData.bridgeTime > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_BRIDGE, MathDatas.GetRoundOneDeciamlPlace(pData.bridgeTime)) + "[-]";
		if(pData.bombTime > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_BOMB, MathDatas.GetRoundOneDeciamlPlace(pData.bombTime)) + "[-]";
		if(pData.starBonusMultiple > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_STAR_BONUS_MULTIPLE, MathDatas.GetRoundOneDeciamlPlace(pData.starBonusMultiple)) + "[-]";
		if(pData.wingCoinPercent > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_WINGCOIN_PERCENT, MathDatas.GetRoundOneDeciamlPlace(pData.wingCoinPercent)) + "[-]";
		// Above 60 the value is formatted as a percentage; from just above 0 up to 60 only the
		// fixed fever magnet text is shown.
		if(pData.feverMagnetPercent > 60)//툴 반영(시간적으로 수정된 값을 반영 못해 서비스데이터에서 1자리만 추가됬다고 수식계산되어 분기처리
		{
			strResult += "\n" + redCol + string.Format( TextDatas.INFO_PET_FEVERTIMEWINGCOINEFFECT_PERCENT, MathDatas.GetRoundOneDeciamlPlace((float)pData.feverMagnetPercent) ) + "[-]";
		}
		else if (pData.feverMagnetPercent > 0)
			strResult += "\n" + redCol + TextDatas.INFO_PET_FEVERMAGNET + "[-]";
		if(pData.goldMonsterPercentMultiple > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_GOLDMONSTER_MULTIPLE, MathDatas.GetRoundOneDeciamlPlace(pData.goldMonsterPercentMultiple)) + "[-]";
		
		if(pData.reviveNum > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_REVIVENUM, MathDatas.GetRoundOneDeciamlPlace((int)pData.reviveNum)) + "[-]";
		if(pData.superFeverPercentMultiple > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_SUPERFEVERPERCENT_MULTIPLE, MathDatas.GetRoundOneDeciamlPlace(pData.superFeverPercentMultiple)) + "[-]";
		
		if(pData.addShieldNum > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_ADDSHIELDNUM, MathDatas.GetRoundOneDeciamlPlace((int)pData.addShieldNum)) + "[-]";
		if(pData.bombItemPercentMultiple > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_BOMBITEMPERCENT_MULTIPLE, MathDatas.GetRoundOneDeciamlPlace(pData.bombItemPercentMultiple)) + "[-]";
		if(pData.boosterItemPercentMultiple > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_BOOSTERITEMPERCENT_MULTIPLE, MathDatas.GetRoundOneDeciamlPlace(pData.boosterItemPercentMultiple)) + "[-]";
		
		if(pData.magicFeverPercent > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_MAGICFEVER_PERCENT_SET, pData.magicFeverPercent) + "[-]";
		if(pData.shieldNumWhenRelay > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_SHIELDNUM_WHEN_RELAY, pData.shieldNumWhenRelay) + "[-]";
		if(pData.bombTimeWhenRelay > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_BOMBTIME_WHEN_RELAY, pData.bombTimeWhenRelay) + "[-]";
		if(pData.feverBonus > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_FEVER_BONUS, pData.feverBonus) + "[-]";
		if(pData.skullBonus > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_SKULL_BONUS, pData.skullBonus) + "[-]";
		// From here on, several stats are tested after Mathf.Round, so 0.4 rounds to 0 and is left
		// out while 0.6 shows as 1.
		if(Mathf.Round(pData.classBonuss) > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_CLASS_BONUS, Mathf.Round(pData.classBonuss)) + "[-]";
		if(Mathf.Round(pData.distancePanelBonus) > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_DISTANCEBONUSPANEL, Mathf.Round(pData.distancePanelBonus)) + "[-]";
		if(Mathf.Round(pData.rainbowStarAndLegendStarScore) > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_RANDOWSTARANDLEGENDSTARSCORE, Mathf.Round(pData.rainbowStarAndLegendStarScore)) + "[-]";
		if(Mathf.Round(pData.defanceFireBallTornadoBigstone) > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_DEFANCE_FIREBALL_TORNADO_BIGSTONE, Mathf.Round(pData.defanceFireBallTornadoBigstone)) + "[-]";
		
		if(Mathf.Round(pData.itemBigCoinTime) > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_ITEMBIGCOINTIME, Mathf.Round(pData.itemBigCoinTime)) + "[-]";
		if(Mathf.Round(pData.reviveNumWhenRelay) > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_REVITEWHENRELAY, Mathf.Round(pData.reviveNumWhenRelay)) + "[-]";
		if(Mathf.Round(pData.itemBigTime) > 0) strResult += "\n" + redCol + string.Format(TextDatas.INFO_PET_ITEMBIGTIME, Mathf.Round(pData.itemBigTime)) + "[-]";
		
		return strResult;
	}
	/// <summary>
	/// Takes the last character of the clicked checkbox's object name as the type letter (a name
	/// ending in "P" gives "P"), rebuilds from sky page 0, then updates the grade sprites.
	/// </summary>
	public void OnCbxTypes(GameObject go)
	{
		petListType = go.name[go.name.Length-1].ToString();
		_page_Sky = 0;
		isChangedMode = true;
		RefreshMyPets();
		
		setSpriteCheckGrade();
	}

	private void setSpriteCheckGrade()
	{
		int p_idx = 0;
		// Maps the type letter to a checkbox index; a letter not listed keeps index 0, the same as
		// "M".
		switch (petListType)
		{
		case "U":
			p_idx = 5;
			break;
		case "M":
			p_idx = 0;
			break;
		case "P":
			p_idx = 1;
			break;
		case "L":
			p_idx = 2;
			break;
		case "S":
			p_idx = 3;
			break;
		case "R":
			p_idx = 4;
			break;
		case "X":
			p_idx = 6;
			break;
		case "T":
			p_idx = 7;
			break;
		}
		// Every box is unchecked first, so exactly one ends up checked. For "T" the arrays need at
		// least eight entries, and spUnCheckGradeArr must be at least as long as spCheckGradeArr.
		for(int p_i=0;p_i<cbxTypes.Length;p_i++)
		{
			cbxTypes[p_i].isChecked = false;
		}
		if (cbxTypes[p_idx].isChecked == false)
			cbxTypes[p_idx].isChecked = true;

		for(int w_i=0;w_i<spCheckGradeArr.Length;w_i++)
		{
			spCheckGradeArr[w_i].gameObject.SetActive(false);
			spUnCheckGradeArr[w_i].gameObject.SetActive(true);
		}
		spCheckGradeArr[p_idx].gameObject.SetActive (true);
		spUnCheckGradeArr[p_idx].gameObject.SetActive (false);
		
	}

	//강화용 리플래쉬
	public void CombineReflash()
	{
		// Reloads the player's pet collection, then recomputes the target and the exp preview.
		PlayerInfo.GetInstance().petDatasDic.refresh();

		RefrashExp();
	}

	//강화용 refresh
	public void RefrashExp()
	{
		// Reloads the target by petID and rebuilds the preview before any exp is summed, so the
		// sum starts from current data.
		PetLevelData _lvData = PlayerInfo.GetInstance().petDatasDic.petLevelsDic[petCombineBefore._nowPetData.type];
		
		petCombineBefore.SetSlotData(PlayerInfo.GetInstance().GetPetData(petCombineBefore._nowPetData.petID));
		
		SetAfterPet();
		
		int a_exp ;		
		
		// A "T" target shows progress on its own bar at 0.2 per chosen material, so 3 materials
		// give 0.6. Other targets add each material's exp times PetExpTransferRate, truncated to
		// int, to the preview's exp. Example: preview 100 with materials of 50 and 30 at rate 0.5
		// gives 100 + 25 + 15 = 140.
		if (petCombineBefore._nowPetData.type == "T")
		{
			a_exp = selectPet.Count;
			
			petCombineBefore.expBefore.sliderValue = ((float)a_exp) * 0.2f;
		}
		else
		{
			a_exp = (int)petCombineAfter._nowPetData.exp;
			
			foreach (string p_num in selectPet)
			{
				a_exp += (int)((int)PlayerInfo.GetInstance().GetPetData(p_num).exp * lormevex.GAME_DATA.PetExpTransferRate);
			}
						
			petCombineAfter.SetExp(a_exp);
		}
	}

	void OnPressSlotUP (GameObject go)
	{
		UISystemPopup.OpenPopup(string.Empty, "TYPE_PET", "slotup");
	}
	
	//강화 재료 자동 선택
	void OnClickAutoSelect(GameObject go)
	{
		// Auto-pick is refused for "U" targets and when the preview is already at max.
		if (petCombineBefore._nowPetData.type == "U")
		{
			UISystemPopup.OpenPopup(string.Empty, "[FFFFFF]정령 등급 소환수[-] 강화 에는\n재료 자동 선택 기능을\n사용 할 수 없습니다.", "ok");
			return;
		}
			
		if(petCombineAfter.isMax) 
		{
			UISystemPopup.OpenPopup(string.Empty, "강화 최대치에 이미 충분한\n재료 소환수가 선택되었습니다.", "ok");
			return;
		}

		// Clears the selection and walks the inventory from the end. It adds pets of type "R", "S"
		// or "L" that are not the target and not in either adventure setting slot. RefrashExp runs
		// after each add, and the loop stops once petCombineAfter.isMax becomes true or 100 pets
		// are chosen.
		selectPet.Clear ();
		for (int p_i = PlayerInfo.GetInstance().petDatasDic.list.Count -1 ; p_i >= 0; p_i--)
		{
			if(selectPet.Count >= 100) break;
			if(petCombineAfter.isMax) break;
			if( ! ("R" == PlayerInfo.GetInstance ().petDatasDic.list [p_i].type ||
				"S" == PlayerInfo.GetInstance ().petDatasDic.list [p_i].type ||
				"L" == PlayerInfo.GetInstance ().petDatasDic.list [p_i].type)) continue;
			if( petCombineBefore._nowPetData.petID == PlayerInfo.GetInstance ().petDatasDic.list [p_i].petID) continue;
			if (UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("P", PlayerInfo.GetInstance().petDatasDic.list[p_i].petID, string.Empty))
				continue;
			if (UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("P2", PlayerInfo.GetInstance().petDatasDic.list[p_i].petID, string.Empty))
				continue;
			
			selectPet.Add(PlayerInfo.GetInstance().petDatasDic.list[p_i].petID);
			RefrashExp ();
		}
		// Buttons are updated before the empty check, so with no candidates the send button stays
		// hidden and a popup explains why. Only a non-empty pick redraws the list.
		setCombineButton();
		if (selectPet.Count == 0)
		{
			UISystemPopup.OpenPopup(string.Empty, "재료로 자동 선택 가능한\nC~A등급 소환수가 없습니다.", "ok");
			return;
		}
		RefreshMyPets();
	}
	void OnClickAutoHelpSelect(GameObject go)
	{
		// Shows the fixed help text for auto-select.
		UISystemPopup.OpenPopup(string.Empty, "[[FFFFFF]재료 자동 선택[-]]\n\nC~A등급 소환수가\n재료로 자동 선택 됩니다.\n(최대 100마리 선택)", "ok" );
	}
}
