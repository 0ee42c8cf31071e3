/*
 * Shows one pet's detail popup: its rarity art, stat cards and up to four perk slots. It can also
 * play a summon or combine effect and lay out a grid of up to ten summoned pets. OpenDetail is the
 * entry point. It loads _nowSelectPetData and _summonPetList from PlayerInfo and builds the
 * display, then either calls StartSummon, which schedules EndSummon 1.5 seconds later, or calls
 * EndSummon at once. EndSummon shows the slot, refreshes popupChangePet and finishes with
 * RefreshExpList, which picks the evolve, enchant or unseal button. Perk buttons send network
 * requests, and perkIndex carries the chosen 1-based slot into the later perk popups and requests.
 */
using UnityEngine;

public class UIPopupPetDetailSummon : MonoBehaviour {

	/// <summary>
	/// These strings are compared against UIManager's popupChangePet.mode to choose what the popup
	/// shows and which buttons react; Awake assigns them the same values again.
	/// </summary>
	private string MODE_LIST = "MODE_LIST";
	private string MODE_COMBINE = "MODE_COMBINE";
	private string MODE_COMBINE_LIST1 = "MODE_COMBINE_LIST1";
	private string MODE_COMBINE_LIST2 = "MODE_COMBINE_LIST2";
	private string MODE_PETLIST = "MODE_PETLIST";
	private string MODE_TICKET = "MODE_TICKET";
	private string MODE_TICKET2 = "MODE_TICKET2";

	/// <summary>
	/// Grid size for summonPetSlotList: 5 columns by 2 rows, matching the ten slots Awake creates.
	/// </summary>
	private const int maxSlotX = 5;
	private const int maxSlotY = 2;
	
	/// <summary>
	/// Local position of the first grid slot, before the centering EndSummon applies when there are
	/// five or fewer pets.
	/// </summary>
	private const float _position_x = -238;
	private const float _position_y = 35;
	private const float _position_z = -100;
	
	/// <summary>
	/// Column step and row step; the row step is negative, so the second row sits 133 units below
	/// the first.
	/// </summary>
	private const float _width = 118;
	private const float _height = -133;
	
	/// <summary>
	/// Panel for changing an existing perk. OnBtnMagic1-4 open it, and OnBtnPerkCancel closes it.
	/// </summary>
	public UIPanel popupChangePerk = null;

	/// <summary>
	/// Panel listing three candidate perks, opened by showRefreshPerk and showPerkSelect.
	/// </summary>
	public UIPanel popupSelectPerk = null;
	
	public UILabel lblChangePerkRuby = null;
	public UILabel lblChangePerkMagicPowder = null;
	public UILabel lblChangePerkText = null;
	
	public UILabel lblCurrentPerk = null;

	public UILabel lblSelectPerk1 = null;
	public UILabel lblSelectPerk2 = null;
	public UILabel lblSelectPerk3 = null;
	
	public UILabel lblRePerkPriceRuby = null;
	public UILabel lblRePerkPriceMagicPowder = null;
	
	public UISprite sprCurrentPerk = null;
	public UISprite sprSelectPerk1 = null;
	public UISprite sprSelectPerk2 = null;
	public UISprite sprSelectPerk3 = null;
	
	public UISprite sprSaleRubyChangePerk;
	public UISprite sprSaleMagicPowderChangePerk;

	public UIButton btnCloseCurrentPerk = null;
	public UIButton btnSelect1 = null;
	public UIButton btnSelect2 = null;
	public UIButton btnSelect3 = null;
	public UIButton btnPerkCancel = null;
	
	public UIButton btnPerkRuby = null;
	public UIButton btnPerkPowder = null;
	
	public UIButton btnRePerkRuby = null;
	public UIButton btnRePerkMagicPowder = null;
	
	public UIButton btnPerkInfo = null;

	public ParticleSystem perkEffect1 = null;
	
	public UIPanel popupDetailPet = null;
	
	/// <summary>
	/// Pooled slot for the single pet in the detail view. It is created from slotPrefab in Awake,
	/// so whatever the inspector assigns here is replaced.
	/// </summary>
	public PetSlot nowPetSlot = null;
	public PetData _nowSelectPetData = null;
	
	public UISprite pnlTitle = null;
	public UISprite pnlTitleBg = null;
	public UISprite sprClass = null;
	public UIButton btnPopupClose = null;
	
	public UIButton btnPopupSelect = null;
	public UIButton btnPopupUnSelect = null;
	
	public UIButton btnPopupSelectRe = null;
	public UIButton btnPopupUnSelectRe = null;
	
	public UIButton btnEvol = null;
	public UIButton btnEnchant = null;
	public UIButton btnUnseal = null;
	public GameObject objPopupSelect = null;
	public GameObject objUnsealIcon = null;
	public GameObject objEnchantIcon = null;
	public UISprite sprUnseal = null;
	public UISprite sprEnchant = null;
	
	public UISprite sprPetType = null;
	public UILabel lblPetInfo = null;
	public UILabel lblMax = null;
	
	public GameObject objMagic1 = null;
	public GameObject objMagic2 = null;
	public GameObject objMagic3 = null;
	public GameObject objMagic4 = null;
	
	public UIButton btnMagic1 = null;
	public UIButton btnMagic2 = null;
	public UIButton btnMagic3 = null;
	public UIButton btnMagic4 = null;

	public UISprite sprPetAbility1 = null;
	public UISprite sprPetAbility2 = null;
	public UISprite sprPetAbility3 = null;
	public UISprite sprPetAbility4 = null;

	public UISprite sprIconMagic1 = null;
	public UISprite sprIconMagic2 = null;
	public UISprite sprIconMagic3 = null;
	public UISprite sprIconMagic4 = null;
	
	public UISprite sprMagic1 = null;
	public UISprite sprMagic2 = null;
	public UISprite sprMagic3 = null;
	public UISprite sprMagic4 = null;
	
	public UILabel lblMagic1 = null;
	public UILabel lblMagic2 = null;
	public UILabel lblMagic3 = null;
	public UILabel lblMagic4 = null;

	public UILabel lblMagicNone1 = null;
	public UILabel lblMagicNone2 = null;
	public UILabel lblMagicNone3 = null;
	public UILabel lblMagicNone4 = null;

	public GameObject popupSummon = null;
	
	/// <summary>
	/// Each of these six fields holds an effect prefab until Awake, where CreateEffect replaces it
	/// with a clone parented under popupSummon.
	/// </summary>
	public ParticleSystem particleSummon = null;
	public ParticleSystem particleSummon2 = null;
	public ParticleSystem particleCombine = null;
	public ParticleSystem particleCombine2 = null;
	public ParticleSystem particleSummon3 = null;
	public ParticleSystem particleSummon4 = null;

	public UISprite sprSummonTitleText = null;
	
	/// <summary>
	/// Read by EndSummon. OpenDetail resets it to false, and when it is true, combineFailMsg must
	/// be at least five characters long because EndSummon drops its first five.
	/// </summary>
	private bool isCombineFail = false;
	private string combineFailMsg = null;
	
	public GameObject popupSummonAmount10 = null;
	
	public UIButton btnPopupCloseAmount10 = null;
	public UIButton btnPopupGoPetAmount10 = null;
	
	public PetSlot slotPrefab = null;
	
	/// <summary>
	/// Ten reusable slots for the multi-pet grid. Pets beyond the tenth in _summonPetList are never
	/// shown.
	/// </summary>
	private PetSlot[] summonPetSlotList = null;
	
	/// <summary>
	/// Pets shown in the grid. In pet-list and ticket2 modes it holds a single entry.
	/// </summary>
	private PetData[] _summonPetList = null;

	/// <summary>
	/// When true, EndSummon shows the grid even for a single pet.
	/// </summary>
	public bool isShop = false;
	
	/// <summary>
	/// Scratch vector used to move the close button horizontally without touching its y and z.
	/// </summary>
	private Vector3 vec3;

	/// <summary>
	/// True from StartSummon until EndSummon runs.
	/// </summary>
	public bool isSummoning = false;
	/// <summary>
	/// Chooses the summon particle in StartSummon. OpenDetail only recalculates it while it equals
	/// "N", so any other value carries over between calls unless something outside resets it.
	/// </summary>
	public string effectMode = string.Empty;

	/// <summary>
	/// One-based perk slot number (1 to 4). It indexes perks[perkIndex - 1] and is sent with every
	/// perk request.
	/// </summary>
	int perkIndex = 0;
	
	/// <summary>
	/// Creates the pooled grid slots, the detail slot and the effect clones, then wires every
	/// button. All later methods assume these instances exist.
	/// </summary>
	void Awake()
	{	
		summonPetSlotList = new PetSlot[10];
		
		for(int i=0; i<10; i++)
		{
			// Parented only; EndSummon sets each slot's position when it fills the grid.
			summonPetSlotList[i] = (PetSlot)Instantiate(slotPrefab);
			summonPetSlotList[i].transform.parent = popupSummonAmount10.transform;
			summonPetSlotList[i].isClick = false;
			summonPetSlotList[i].isSelect = false;
			summonPetSlotList[i].isBefore = false;
			summonPetSlotList[i].isMax = false;
		}
		
		// The detail slot goes under the perk buttons' parent at a fixed offset. Unlike the grid
		// slots, it is flagged as selected and clickable.
		CreatePetSlot(ref nowPetSlot, btnMagic1.transform.parent, new Vector3(-87, 100, 0));
		nowPetSlot.isSelect = true;
		nowPetSlot.isClick = true;
		nowPetSlot.isMax = false;
		nowPetSlot.isBefore = false;

		// Order does not matter among these calls, but each must run exactly once: a second call
		// on the same field would clone the clone.
		CreateEffect(ref particleSummon, popupSummon.transform, new Vector3(0, 14, 0));
		CreateEffect(ref particleSummon2, popupSummon.transform, new Vector3(0, -30, 0));
		CreateEffect(ref particleSummon3, popupSummon.transform, new Vector3(0, -30, 0));
		CreateEffect(ref particleSummon4, popupSummon.transform, new Vector3(0, -30, 0));
		CreateEffect(ref particleCombine, popupSummon.transform, new Vector3(0, -30, 0));
		CreateEffect(ref particleCombine2, popupSummon.transform, new Vector3(0, -14, 0));
		
		//===============================================================================================
		
		UIEventListener.Get(btnCloseCurrentPerk.gameObject).onClick = OnBtnCancelSelect;
		UIEventListener.Get(btnSelect1.gameObject).onClick = OnBtnSelect1;
		UIEventListener.Get(btnSelect2.gameObject).onClick = OnBtnSelect2;
		UIEventListener.Get(btnSelect3.gameObject).onClick = OnBtnSelect3;
		
		UIEventListener.Get(btnPerkCancel.gameObject).onClick = OnBtnPerkCancel;
		UIEventListener.Get(btnPerkInfo.gameObject).onClick = OnBtnPerkInfo;
		UIEventListener.Get(btnPerkRuby.gameObject).onClick = OnBtnPerkRuby;
		UIEventListener.Get(btnPerkPowder.gameObject).onClick = OnBtnPerkMagicPowder;
		UIEventListener.Get(btnRePerkRuby.gameObject).onClick = OnBtnRePerkRuby;
		UIEventListener.Get(btnRePerkMagicPowder.gameObject).onClick = OnBtnRePerkMagicPowder;
		
		UIEventListener.Get(btnPopupClose.gameObject).onClick = OnBtnPopupClose;
		UIEventListener.Get(btnPopupSelect.gameObject).onClick = OnBtnPopupSelect;
		UIEventListener.Get(btnPopupUnSelect.gameObject).onClick = OnBtnPopupUnSelect;
		
		UIEventListener.Get(btnPopupSelectRe.gameObject).onClick = OnBtnPopupSelectRelay;
		UIEventListener.Get(btnPopupUnSelectRe.gameObject).onClick = OnBtnPopupUnSelectRelay;
		
		UIEventListener.Get(btnEvol.gameObject).onClick = OnBtnEvol;
		UIEventListener.Get(btnEnchant.gameObject).onClick = OnBtnEnchant;
		UIEventListener.Get(btnUnseal.gameObject).onClick = OnBtnUnseal;
		
		UIEventListener.Get(btnMagic1.gameObject).onClick = OnBtnMagic1;
		UIEventListener.Get(btnMagic2.gameObject).onClick = OnBtnMagic2;
		UIEventListener.Get(btnMagic3.gameObject).onClick = OnBtnMagic3;
		UIEventListener.Get(btnMagic4.gameObject).onClick = OnBtnMagic4;
		
		
		// Both close buttons share one handler. The grid's second button jumps to the pet list
		// through onClickPetList.
		UIEventListener.Get(btnPopupCloseAmount10.gameObject).onClick = OnBtnPopupClose;
		UIEventListener.Get(btnPopupGoPetAmount10.gameObject).onClick = onClickPetList;
		
		
		
		// Reassigns the same literals the field initializers already hold, so mode comparisons
		// behave the same either way.
		MODE_LIST = "MODE_LIST";
		MODE_COMBINE = "MODE_COMBINE";
		MODE_COMBINE_LIST1 = "MODE_COMBINE_LIST1";
		MODE_COMBINE_LIST2 = "MODE_COMBINE_LIST2";
		MODE_PETLIST = "MODE_PETLIST";
		MODE_TICKET = "MODE_TICKET";
		MODE_TICKET2 = "MODE_TICKET2";
		
	}
	
	/// <summary>
	/// Writes the new instance back through ref, so the caller's field now points at the scene
	/// clone rather than the prefab.
	/// </summary>
	private void CreatePetSlot(ref PetSlot slot, Transform setp, Vector3 pos)
	{
		slot = (PetSlot)Instantiate(slotPrefab);
		slot.transform.localScale = Vector3.one;
		slot.transform.parent = setp;
		slot.transform.localPosition = pos;
	}

	/// <summary>
	/// Uses the current field value as the template and overwrites the field with the clone.
	/// </summary>
	private void CreateEffect(ref ParticleSystem prefab, Transform setp, Vector3 pos)
	{
		prefab = (ParticleSystem)Instantiate(prefab);
		prefab.transform.localScale = Vector3.one;
		prefab.transform.parent = setp;
		prefab.transform.localPosition = pos;
	}

	/// <summary>
	/// Fills and shows the detail view for the given pet codes. If detailPetCodes_p is null, the
	/// previous _nowSelectPetData is reused and must still be set. isNew_p plays the summon effect
	/// first, and isMagicAdd also queues a tutorial step.
	/// </summary>
	public void OpenDetail(string[] detailPetCodes_p, bool isNew_p, bool isMagicAdd = false)
	{
		// Hides every action button; RefreshExpList, at the end of EndSummon, turns on the one
		// that applies.
		btnEvol.gameObject.SetActive(false);
		btnEnchant.gameObject.SetActive(false);
		btnUnseal.gameObject.SetActive(false);
		objUnsealIcon.SetActive(false);
		objEnchantIcon.SetActive(false);

		isSummoning = false;
		isCombineFail = false;

		// Picks the strongest effect across all pets, with M/U/T first, then P, then L, then S.
		// For example, types L, P, S give "P", and L then S gives "L". Any M, U or T stops the
		// loop with "M". If no listed type is found, "N" stays and StartSummon falls to the
		// combine particle.
		if (effectMode == "N" && detailPetCodes_p != null) {
			foreach(string code in detailPetCodes_p) {
				PetData detailData = PlayerInfo.GetInstance().GetPetData(code);
				if (detailData != null) {
					if (detailData.type == "M" || detailData.type == "U" || detailData.type == "T")
						{ effectMode = "M"; break; }
					if (detailData.type == "P") effectMode = "P";
					if (detailData.type == "L" && effectMode != "P") effectMode = "L";
					if (detailData.type == "S" && effectMode != "P" && effectMode != "L") effectMode = "S";
				}
			}
		}

		gameObject.SetActive(true);
		popupDetailPet.gameObject.SetActive(true);
		
		popupSummon.gameObject.SetActive(false);
		popupSummonAmount10.gameObject.SetActive(false);
		popupChangePerk.gameObject.SetActive(false);
		popupSelectPerk.gameObject.SetActive(false);
		
		nowPetSlot.gameObject.SetActive(false);

		btnPopupClose.transform.parent.gameObject.SetActive(true);
		
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		
		if(detailPetCodes_p != null)
		{
			// In pet-list and ticket2 modes, the first code is looked up by type, and only that
			// one pet is kept.
			if (UIManager.GetInstance().popupChangePet.mode == MODE_PETLIST || UIManager.GetInstance().popupChangePet.mode == MODE_TICKET2) {
				_nowSelectPetData = playerInfo.GetPetDataforType(detailPetCodes_p[0]);
				_summonPetList = new PetData[1];
				_summonPetList[0] = playerInfo.GetPetDataforType(detailPetCodes_p[0]);
				// petLevelsDic must contain the pet's type, or the indexer throws
				// KeyNotFoundException.
				lblMax.text = "(최대 " + playerInfo.petDatasDic.petLevelsDic[_nowSelectPetData.type].maxLevel + "레벨)";

			}
			else {
				// Otherwise, each code is a pet code. The loop overwrites _nowSelectPetData each
				// pass, so the detail shows the pet of the last code while the grid gets all of
				// them.
				_nowSelectPetData = playerInfo.GetPetData(detailPetCodes_p[0]);
				_summonPetList = new PetData[detailPetCodes_p.Length];
				for(int i=0; i<detailPetCodes_p.Length; i++)
				{
					_nowSelectPetData = playerInfo.GetPetData(detailPetCodes_p[i]);
					_summonPetList[i] = playerInfo.GetPetData(detailPetCodes_p[i]);
				}
				
				lblMax.text = "(최대 " + playerInfo.petDatasDic.petLevelsDic[_nowSelectPetData.type].maxLevel + "레벨)";
			}
		}

		if (_nowSelectPetData.isSky) sprPetType.spriteName = "img_tag_sky";
		else sprPetType.spriteName = "img_tag_ground";

		sprClass.gameObject.SetActive(true);

		// Maps the type letter to title art and a class badge. Any type not listed gets the "_n"
		// art and bg_class_F.
		switch(_nowSelectPetData.type)
		{
		case "U":
			pnlTitle.spriteName = "bg_babypetSelect_u";
			pnlTitleBg.spriteName = "bg_babypetSelect_u_bg";
			sprClass.spriteName = "bg_class_S";
			break;
		case "T":
			pnlTitle.spriteName = "bg_babypetSelect_t";
			pnlTitleBg.spriteName = "bg_babypetSelect_t_bg";
			sprClass.spriteName = "bg_class_S";
			break;
		case "M":
			pnlTitle.spriteName = "bg_babypetSelect_m";
			pnlTitleBg.spriteName = "bg_babypetSelect_m_bg";
			sprClass.spriteName = "bg_class_A";
			break;
		case "P":
			pnlTitle.spriteName = "bg_babypetSelect_sl";
			pnlTitleBg.spriteName = "bg_babypetSelect_sl_bg";
			sprClass.spriteName = "bg_class_B";
			break;
		case "L":
			pnlTitle.spriteName = "bg_babypetSelect_lg";
			pnlTitleBg.spriteName = "bg_babypetSelect_lg_bg";
			sprClass.spriteName = "bg_class_C";
			break;
		case "S":
			pnlTitle.spriteName = "bg_babypetSelect_sr";
			pnlTitleBg.spriteName = "bg_babypetSelect_sr_bg";
			sprClass.spriteName = "bg_class_D";
			break;
		case "R":
			pnlTitle.spriteName = "bg_babypetSelect_r";
			pnlTitleBg.spriteName = "bg_babypetSelect_r_bg";
			sprClass.spriteName = "bg_class_E";
			break;
		case "X":
			pnlTitle.spriteName = "bg_babypetSelect_x";
			pnlTitleBg.spriteName = "bg_babypetSelect_x_bg";
			sprClass.spriteName = "bg_class_L";
			break;
		default:
			pnlTitle.spriteName = "bg_babypetSelect_n";
			pnlTitleBg.spriteName = "bg_babypetSelect_n_bg";
			sprClass.spriteName = "bg_class_F";
			break;
		}
		
		pnlTitle.MakePixelPerfect();
		pnlTitleBg.MakePixelPerfect();
		
		// These four types use a taller title background than the rest.
		if (_nowSelectPetData.type == "M" || _nowSelectPetData.type == "P" || _nowSelectPetData.type == "U" || _nowSelectPetData.type == "T")
		{
			pnlTitleBg.transform.localScale = new Vector3(685, 69, 1);
		}
		else
		{
			pnlTitleBg.transform.localScale = new Vector3(660, 44, 1);
		}

		// Keeps the laid-out x and y but fixes z, so the title and its background always sit at
		// the same depths relative to each other.
		pnlTitle.transform.localPosition = new Vector3(pnlTitle.transform.localPosition.x, pnlTitle.transform.localPosition.y, -5.2f);
		pnlTitleBg.transform.localPosition = new Vector3(pnlTitleBg.transform.localPosition.x, pnlTitleBg.transform.localPosition.y, -5.0f);
		
		// The same dictionary lookup as above supplies the bonus values for the stat cards and the
		// max level.
		PetLevelData playerPetData = playerInfo.petDatasDic.petLevelsDic[_nowSelectPetData.type];

		// A pet at or above max level, or of type T, shows no stat cards.
		if (_nowSelectPetData.level >= playerPetData.maxLevel || _nowSelectPetData.type == "T") {
			sprPetAbility1.gameObject.SetActive(false);
			sprPetAbility2.gameObject.SetActive(false);
			sprPetAbility3.gameObject.SetActive(false);
			sprPetAbility4.gameObject.SetActive(false);
		} else {
			// Cards 1 and 3 are shown. Card 2 keeps the inactive state set here even though its
			// sprite is still chosen below. Card 4 appears only when the adventure bonus calls for
			// it.
			sprPetAbility1.gameObject.SetActive(true);
			sprPetAbility2.gameObject.SetActive(false);
			sprPetAbility3.gameObject.SetActive(true);
			sprPetAbility4.gameObject.SetActive(false);

			// The cast truncates, so a multiple of 1.9 counts as 1 and picks font_card_00, while
			// 2.0 picks font_card_01.
			if ((int)playerPetData.wingCoinMultiple <= 1) sprPetAbility1.spriteName = "font_card_00";
			else sprPetAbility1.spriteName = "font_card_01";

			if ((int)(float)playerPetData.moneyBonusPercent <= 1) sprPetAbility2.spriteName = "font_card_02";
			else sprPetAbility2.spriteName = "font_card_03";

			sprPetAbility3.gameObject.SetActive(true);

			// Converts the multiple to a whole percent by truncation. For example, 0.12 gives 12,
			// which falls in the 20 band and picks font_card_06. A value of 0 hides card 3, and
			// anything over 20 picks font_card_07.
			if ((int)((float)playerPetData.distanceScoreMultiple*100) <= 0) sprPetAbility3.gameObject.SetActive(false);
			else if ((int)((float)playerPetData.distanceScoreMultiple*100) <= 5) sprPetAbility3.spriteName = "font_card_04";
			else if ((int)((float)playerPetData.distanceScoreMultiple*100) <= 10) sprPetAbility3.spriteName = "font_card_05";
			else if ((int)((float)playerPetData.distanceScoreMultiple*100) <= 20) sprPetAbility3.spriteName = "font_card_06";
			else sprPetAbility3.spriteName = "font_card_07";


			// The card appears once the truncated value is at least 1. The sprite test then uses
			// the untruncated value, so 1.0 gives font_card_02 and 1.5 gives font_card_03.
			if ((int)playerPetData.adventureScoreMuntiple > 0) {
				sprPetAbility4.gameObject.SetActive(true);
				if (playerPetData.adventureScoreMuntiple <= 1) sprPetAbility4.spriteName = "font_card_02";
				else sprPetAbility4.spriteName = "font_card_03";
			}

			sprPetAbility1.MakePixelPerfect();
			sprPetAbility2.MakePixelPerfect();
			sprPetAbility3.MakePixelPerfect();
			sprPetAbility4.MakePixelPerfect();
		}
		
		// Only these three types have perk slots; every other type hides both the buttons and the
		// locked placeholders.
		if (_nowSelectPetData.type == "M" || _nowSelectPetData.type == "U" || _nowSelectPetData.type == "T")
		{
			// In pet-list mode, all slots show as locked placeholders, and type M has only three.
			if (UIManager.GetInstance().popupChangePet.mode == MODE_PETLIST) {
				btnMagic1.gameObject.SetActive(false);
				objMagic1.gameObject.SetActive(true);
				btnMagic2.gameObject.SetActive(false);
				objMagic2.gameObject.SetActive(true);
				btnMagic3.gameObject.SetActive(false);
				objMagic3.gameObject.SetActive(true);
				btnMagic4.gameObject.SetActive(false);
				objMagic4.gameObject.SetActive(true);

				if (_nowSelectPetData.type == "M")
					objMagic4.gameObject.SetActive(false);
			} else if (_nowSelectPetData.type == "T") {
				// Type T outside pet-list mode also shows four locked placeholders.
				btnMagic1.gameObject.SetActive(false);
				objMagic1.gameObject.SetActive(true);
				btnMagic2.gameObject.SetActive(false);
				objMagic2.gameObject.SetActive(true);
				btnMagic3.gameObject.SetActive(false);
				objMagic3.gameObject.SetActive(true);
				btnMagic4.gameObject.SetActive(false);
				objMagic4.gameObject.SetActive(true);
			}
			else {
				// Type M never has a fourth slot.
				if (_nowSelectPetData.type == "M") {
					btnMagic4.gameObject.SetActive(false);
					objMagic4.gameObject.SetActive(false);
				}
				
				// Slots unlock at pet levels 1, 3 and 5, and type U has all three regardless of
				// level. An empty perk string shows the plus sprite. Otherwise, setIcon chooses
				// the icon from the perk code split on '-'.
				if (_nowSelectPetData.level >= 1 || _nowSelectPetData.type == "U") {
					btnMagic1.gameObject.SetActive(true);
					objMagic1.gameObject.SetActive(false);
					lblMagic1.text = PlayerInfo.GetInstance().petDatasDic.getPerkText(_nowSelectPetData.perks[0], false);
					if (_nowSelectPetData.perks[0] == string.Empty) {
						sprMagic1.spriteName = "btn_magicPlus";
						sprIconMagic1.gameObject.SetActive(false);
					} else {
						sprMagic1.spriteName = "btn_magic";
						setIcon(sprIconMagic1, _nowSelectPetData.perks[0].Split('-'));
						sprIconMagic1.gameObject.SetActive(true);
					}
				} else {
					sprIconMagic1.gameObject.SetActive(false);
					btnMagic1.gameObject.SetActive(false);
					objMagic1.gameObject.SetActive(true);
				}
				
				if (_nowSelectPetData.level >= 3 || _nowSelectPetData.type == "U") {
					btnMagic2.gameObject.SetActive(true);
					objMagic2.gameObject.SetActive(false);
					lblMagic2.text = PlayerInfo.GetInstance().petDatasDic.getPerkText(_nowSelectPetData.perks[1], false);
					if (_nowSelectPetData.perks[1] == string.Empty) {
						sprMagic2.spriteName = "btn_magicPlus";
						sprIconMagic2.gameObject.SetActive(false);
					} else {
						sprMagic2.spriteName = "btn_magic";
						setIcon(sprIconMagic2, _nowSelectPetData.perks[1].Split('-'));
						sprIconMagic2.gameObject.SetActive(true);
					}
				} else {
					sprIconMagic2.gameObject.SetActive(false);
					btnMagic2.gameObject.SetActive(false);
					objMagic2.gameObject.SetActive(true);
				}
				
				if (_nowSelectPetData.level >= 5 || _nowSelectPetData.type == "U") {
					btnMagic3.gameObject.SetActive(true);
					objMagic3.gameObject.SetActive(false);
					lblMagic3.text = PlayerInfo.GetInstance().petDatasDic.getPerkText(_nowSelectPetData.perks[2], false);
					if (_nowSelectPetData.perks[2] == string.Empty) {
						sprMagic3.spriteName = "btn_magicPlus";
						sprIconMagic3.gameObject.SetActive(false);
					} else {
						sprMagic3.spriteName = "btn_magic";
						setIcon(sprIconMagic3, _nowSelectPetData.perks[2].Split('-'));
						sprIconMagic3.gameObject.SetActive(true);
					}
				} else {
					sprIconMagic3.gameObject.SetActive(false);
					btnMagic3.gameObject.SetActive(false);
					objMagic3.gameObject.SetActive(true);
				}
				
				// The fourth slot exists only for type U and opens at level 7.
				if (_nowSelectPetData.type == "U" && _nowSelectPetData.level >= 7) {
					btnMagic4.gameObject.SetActive(true);
					objMagic4.gameObject.SetActive(false);

					// If the perks array has fewer than four entries, the slot shows as empty and
					// lblMagic4 keeps its previous text.
					if (_nowSelectPetData.perks.Length < 4) {
						sprMagic4.spriteName = "btn_magicPlus";
						sprIconMagic4.gameObject.SetActive(false);
					} else {
						lblMagic4.text = PlayerInfo.GetInstance().petDatasDic.getPerkText(_nowSelectPetData.perks[3], false);
						if (_nowSelectPetData.perks[3] == string.Empty) {
							sprMagic4.spriteName = "btn_magicPlus";
							sprIconMagic4.gameObject.SetActive(false);
						} else {
							sprMagic4.spriteName = "btn_magic";
							setIcon(sprIconMagic4, _nowSelectPetData.perks[3].Split('-'));
							sprIconMagic4.gameObject.SetActive(true);
						}
					}
				} else if (_nowSelectPetData.type == "U") {
					sprIconMagic4.gameObject.SetActive(false);
					btnMagic4.gameObject.SetActive(false);
					objMagic4.gameObject.SetActive(true);
				}
			}
		}		
		else
		{
			btnMagic1.gameObject.SetActive(false);
			btnMagic2.gameObject.SetActive(false);
			btnMagic3.gameObject.SetActive(false);
			btnMagic4.gameObject.SetActive(false);
			objMagic1.gameObject.SetActive(false);
			objMagic2.gameObject.SetActive(false);
			objMagic3.gameObject.SetActive(false);
			objMagic4.gameObject.SetActive(false);
		}

		// Type T gets a fixed text. Other types get ability text built by popupChangePet with two
		// color tags.
		if (_nowSelectPetData.type == "T")
			lblPetInfo.text = "* 정령의 능력이 봉인되어 장착이 불가능합니다.\n* 봉인해제 시 LV.5 매지컬 소환수 3마리가 필요합니다.\n* 능력치는 소환수도감 ‘정령‘ 등급에서 확인 가능합니다.";
		else lblPetInfo.text = UIManager.GetInstance().popupChangePet.getAbillityInfo(_nowSelectPetData, string.Empty, string.Empty, string.Empty, "[A50E0E]", "[3d7100]");

		// Placeholder text for locked slots: one sealed message for T, or for U in pet-list mode;
		// otherwise a level-requirement message for each slot.
		if (_nowSelectPetData.type == "T" || (UIManager.GetInstance().popupChangePet.mode == MODE_PETLIST && _nowSelectPetData.type == "U")) {
			lblMagicNone3.text = lblMagicNone2.text = lblMagicNone1.text = "봉인해제 시 바로 부여 가능합니다.";
		} else {
			lblMagicNone1.text = "소환수 Lv. 1 달성 시 부여 가능합니다.";
			lblMagicNone2.text = "소환수 Lv. 3 달성 시 부여 가능합니다.";
			lblMagicNone3.text = "소환수 Lv. 5 달성 시 부여 가능합니다.";
		}

		if (_nowSelectPetData.type == "T") {
			// Counts max-level M pets that are in none of the four equip slots (pet, pet2,
			// relayPet, relayPet2).
			int sealPets = 0;
			foreach(PetData cData in PlayerInfo.GetInstance().petDatasDic.list) {
				if (cData.type == "M" && cData.isMax && PlayerInfo.GetInstance().pet != cData.petID && PlayerInfo.GetInstance().pet2 != cData.petID && PlayerInfo.GetInstance().relayPet != cData.petID && PlayerInfo.GetInstance().relayPet2 != cData.petID )
					sealPets++;
			}

			// Three such pets light the unseal button. OnBtnUnseal reads this sprite name to
			// decide whether to proceed.
			if (sealPets >= 3) sprUnseal.spriteName = "btn_summon_unseal_2";
			else {
				sprUnseal.spriteName = "btn_summon_unseal_2_off";
				objUnsealIcon.SetActive(true);
			}
		}

		// The sprite name doubles as the enchant state, since OnBtnEnchant checks it. Only type U
		// can switch it to the max sprite.
		sprEnchant.spriteName = "btn_babypetUP_card";

		if (_nowSelectPetData.type == "U") {
			bool enchantActive = false;
			// Enchanting U needs another U or T pet that is not this pet and not equipped as pet
			// or pet2.
			foreach(PetData cData in PlayerInfo.GetInstance().petDatasDic.list) {
				if (cData.type == "U" || cData.type == "T") {
					if (PlayerInfo.GetInstance().pet != cData.petID && PlayerInfo.GetInstance().pet2 != cData.petID && _nowSelectPetData.petID != cData.petID) {
						enchantActive = true;
						break;
					}
				}
			}

			if (enchantActive) sprEnchant.spriteName = "btn_babypetUP_card";
			else {
				objEnchantIcon.SetActive(true);
				sprEnchant.spriteName = "btn_babypetUP_card_max";
			}
		}

		// Sets up the equip buttons now; EndSummon calls it again once the animation is done.
		setPetSelectButton();

		if(isNew_p)
		{
			// StartSummon hides the detail panel and returns; EndSummon rebuilds the rest after
			// the Invoke delay.
			StartSummon();
			if (isMagicAdd) UISystemPopup.GetInstance().popupTutorialGuide.SetStopStep(UIPopupTutorialGuide.TYPE_PET_MAGIC2, 1.5f);

			UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
		}
		else
		{
			EndSummon();
		}
	}

	/// <summary>
	/// info is a perk code split on '-'. E20 and E21 get their own icon; otherwise the second part
	/// picks a grade sprite, with A as _1, B as _2 and anything else as _3. A code without '-' that
	/// is not E20 or E21 throws IndexOutOfRangeException on info[1].
	/// </summary>
	private void setIcon(UISprite spr, string[] info) {
		if (info[0] == "E20" || info[0] == "E21") spr.spriteName = "bg_magicPlus_4";
		else {
			switch(info[1]) {
				case "A":
					spr.spriteName = "bg_magicPlus_1";
					break;
				case "B":
					spr.spriteName = "bg_magicPlus_2";
					break;
				default:
					spr.spriteName = "bg_magicPlus_3";
					break;
			}
		}
	}

	private void setPetSelectButton() {
		// View-only modes and type T get no equip buttons. The close button moves to x 275 to sit
		// where they would have been.
		if (UIManager.GetInstance().popupChangePet.mode == MODE_PETLIST || UIManager.GetInstance().popupChangePet.mode == MODE_TICKET2 || UIManager.GetInstance().popupChangePet.mode == MODE_COMBINE_LIST2 || _nowSelectPetData.type == "T") {
			objPopupSelect.SetActive(true);
			btnPopupSelect.gameObject.SetActive(false);
			btnPopupUnSelect.gameObject.SetActive(false);
			btnPopupSelectRe.gameObject.SetActive(false);
			btnPopupUnSelectRe.gameObject.SetActive(false);
			vec3 = btnPopupClose.transform.localPosition;
			vec3.x = 275;
			btnPopupClose.transform.localPosition = vec3;
		} else {
			// Otherwise, the close button moves to x -60. Each pair of buttons shows select or
			// unselect depending on whether the pet is already in that pair of slots.
			objPopupSelect.SetActive(false);

			vec3 = btnPopupClose.transform.localPosition;
			vec3.x = -60;
			btnPopupClose.transform.localPosition = vec3;

			// The main slots are pet and pet2, and the relay slots are relayPet and relayPet2. A
			// pet is treated as equipped if it matches either of the pair.
			if (_nowSelectPetData.petID == PlayerInfo.GetInstance().pet || _nowSelectPetData.petID == PlayerInfo.GetInstance().pet2) {
			btnPopupSelect.gameObject.SetActive(false);
			btnPopupUnSelect.gameObject.SetActive(true);
			} else {
				btnPopupSelect.gameObject.SetActive(true);
				btnPopupUnSelect.gameObject.SetActive(false);
			}

			if (_nowSelectPetData.petID == PlayerInfo.GetInstance().relayPet || _nowSelectPetData.petID == PlayerInfo.GetInstance().relayPet2) {
				btnPopupSelectRe.gameObject.SetActive(false);
				btnPopupUnSelectRe.gameObject.SetActive(true);
			} else {
				btnPopupSelectRe.gameObject.SetActive(true);
				btnPopupUnSelectRe.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Hides everything except the summon panel while the effect plays.
	/// </summary>
	private void StartSummon()
	{
		isSummoning = true;
		
		popupSummon.gameObject.SetActive(true);
		popupSummonAmount10.gameObject.SetActive(false);
		
		popupChangePerk.gameObject.SetActive(false);
		popupSelectPerk.gameObject.SetActive(false);
		popupDetailPet.gameObject.SetActive(false);
		
		pnlTitle.gameObject.SetActive(false);
		
		// effectMode picks the particle: M uses particleSummon3, P uses particleSummon, MU uses
		// particleSummon2, and any other value uses particleCombine. Every branch plays the same
		// sound.
		if(effectMode == "M") {
			particleSummon3.Play();
			SoundManager.GetInstance().summon.PlaySound();
		} else if (effectMode == "P") {
			particleSummon.Play();
			SoundManager.GetInstance().summon.PlaySound();
		} else if (effectMode == "MU") {
			particleSummon2.Play();
			SoundManager.GetInstance().summon.PlaySound();
		}else {
			particleCombine.Play();
			SoundManager.GetInstance().summon.PlaySound();
	}
		
		// Invoke looks the method up by name, so renaming EndSummon would silently stop the popup
		// from returning after the effect.
		Invoke("EndSummon", 1.5f);
	}
	
	/// <summary>
	/// Finishes a summon or opens a detail view directly. It handles the combine-fail exit, sounds,
	/// the detail slot, the grid and the action buttons.
	/// </summary>
	public void EndSummon()
	{
		UISystemPopup.GetInstance().popupTutorialGuide.CheckStep(29, 0);
		UISystemPopup.GetInstance().popupTutorialGuide.CheckStep(28, 0);
		isSummoning = false;
		
		popupDetailPet.gameObject.SetActive(true);
		
		// On a failed combine, the whole popup closes. Each part after the first five characters,
		// split on '|', opens its own popup. For example, "ERR: A|B" opens two popups, "A" and
		// "B".
		if(isCombineFail)
		{
			gameObject.SetActive(false);
			
			string[] msgs = combineFailMsg.Substring(5).Split('|');
			
			for(int i=0; i<msgs.Length; i++)
			{
				UISystemPopup.OpenPopup(string.Empty, msgs[i], "ok");
			}
			
			SoundManager.GetInstance().combine_fail.PlaySound();
			
			UIManager.GetInstance().popupChangePet.RefreshMyPets();
			
			return;
		}
		// Combine success sound by result type; types not listed use the rare sound.
		if (UIManager.GetInstance().popupChangePet.mode == MODE_COMBINE) {
			switch(_nowSelectPetData.type)
			{
				case "M":
					SoundManager.GetInstance().combine_success_legend.PlaySound();
					break;
				case "P":
					SoundManager.GetInstance().combine_success_legend.PlaySound();
					break;
				case "L":
					SoundManager.GetInstance().combine_success_legend.PlaySound();
					break;
				case "S":
					SoundManager.GetInstance().combine_success_superrare.PlaySound();
					break;
				case "R":
					SoundManager.GetInstance().combine_success_rare.PlaySound();
					break;
				default:
					SoundManager.GetInstance().combine_success_rare.PlaySound();
					break;
			}
		}
		
		nowPetSlot.gameObject.SetActive(true);
		nowPetSlot.pnlSelect.gameObject.SetActive(false);
		nowPetSlot.SetSlotData(_nowSelectPetData);
		
		btnPopupClose.gameObject.SetActive(true);
		// Resets the close button to x -60 first, so setPetSelectButton can move it to 275 for
		// view-only modes.
		btnPopupClose.transform.localPosition = new Vector3(-60, btnPopupClose.transform.localPosition.y, btnPopupClose.transform.localPosition.z);
		
		setPetSelectButton();

		if (_nowSelectPetData != null && _nowSelectPetData.serverPetDefaultAbillity != null && !string.IsNullOrEmpty(_nowSelectPetData.serverPetDefaultAbillity.product)) {

			string itemName = string.Empty;
			string value = "1";

			if (!string.IsNullOrEmpty(_nowSelectPetData.serverPetDefaultAbillity.productValue)) value = _nowSelectPetData.serverPetDefaultAbillity.productValue;

			switch(_nowSelectPetData.serverPetDefaultAbillity.product) {
				case "GOLD" : itemName = TextDatas.GOLD; break;
				case "MONEY" : itemName = TextDatas.MONEY; break;
				case "LIFE" : itemName = TextDatas.LIFE; break;
				case "ITM1" : itemName = TextDatas.ITEM_NAME_0; break;
				case "ITM2" : itemName = TextDatas.ITEM_NAME_1; break;
				case "ITM3" : itemName = TextDatas.ITEM_NAME_2; break;
				case "ITM4" : itemName = TextDatas.ITEM_NAME_3; break;
				case "ITEMFULLSET" : itemName = TextDatas.ITEM_ALL; break;
				case "LP" : itemName = TextDatas.ITEM_NAME_6; break;
				case "ICP1" : itemName = TextDatas.ITEM_PREMIUM_NAME_1; break;
				case "ICP2" : itemName = TextDatas.ITEM_PREMIUM_NAME_2; break;
				case "PET" : itemName = TextDatas.ITEM_NAME_4; break;
				case "PRMPET" : itemName = TextDatas.ITEM_PREMIUM_NAME_0; break;
			}
		}

		// Stops all six effects, since any one of them may have been started.
		particleSummon.Stop();
		particleSummon2.Stop();
		particleSummon3.Stop();
		particleSummon4.Stop();
		particleCombine.Stop();
		particleCombine2.Stop();
		
		// Refreshes the list behind this popup, passing this pet's code.
		UIManager.GetInstance().popupChangePet.RefreshMyPets(null, _nowSelectPetData.code);
		
		popupSummon.SetActive(false);
		
		pnlTitle.gameObject.SetActive(true);

		nowPetSlot.pnlSelect.gameObject.SetActive(false);

		// A single pet outside the shop shows only the detail view; otherwise the detail panel is
		// replaced by the grid.
		if((_summonPetList == null || _summonPetList.Length <= 1) && !isShop)
		{
			popupSummonAmount10.gameObject.SetActive(false);
		}
		else//소환 제단
		{
			popupSummonAmount10.gameObject.SetActive(true);
			
			float x = _position_x;
			float y = _position_y;
			
			// Five or fewer pets form one row centered in a 590-wide area, shifted half a row
			// down. For 3 pets, x = -238 + (590 - 354) × 0.5 = -120 and y = 35 - 66.5 = -31.5,
			// giving slots at x -120, -2 and 116. Ten pets start at -238 and fill rows at y 35 and
			// -98.
			if(_summonPetList.Length <= maxSlotX){
				x += (590f - (_summonPetList.Length*_width))*.5f;
				y += _height*.5f;
			}

			popupDetailPet.gameObject.SetActive(false);
			
			for(int i=0; i<summonPetSlotList.Length; i++)
			{
				if(_summonPetList.Length <= i) summonPetSlotList[i].gameObject.SetActive(false);
				else
				{
					summonPetSlotList[i].gameObject.SetActive(true);
					// Column is i modulo 5 and row is i divided by 5, so slot 7 sits in column 2
					// of the second row.
					summonPetSlotList[i].transform.localPosition = new Vector3(x + (i%maxSlotX)*_width, y + (i/maxSlotX)*_height, _position_z);
					summonPetSlotList[i].SetSlotData(_summonPetList[i]);
					
					summonPetSlotList[i].pnlSelect.gameObject.SetActive(false);
					summonPetSlotList[i].petSelect.gameObject.SetActive(false);
					summonPetSlotList[i].expBefore.gameObject.SetActive(false);
					summonPetSlotList[i].expAfter.gameObject.SetActive(false);
				}
			}

			// The grid has no single pet to describe, so the info text is cleared.
			lblPetInfo.text = string.Empty;
		}

		// Must follow nowPetSlot.SetSlotData, because RefreshExpList reads the pet held by
		// nowPetSlot.
		RefreshExpList();
	}
	
	/// <summary>
	/// Closes this popup and any open shop, then makes sure the pet list is open.
	/// </summary>
	public void onClickPetList(GameObject go)
	{
		OnBtnPopupClose(null);
		if (UISystemPopup.isOpenShop) {
			UISystemPopup.GetInstance().CloseShop();
			UISystemPopup.isOpenShop = false;
		}
		if(!UIManager.GetInstance().popupChangePet.gameObject.activeSelf) UIManager.GetInstance().popupChangePet.Open();
		// If a pending perk change names a pet that no longer exists, the list is switched back to
		// MODE_LIST and rebuilt.
		if(lormevex.GAME_DATA.changePerk != null) {
			if(PlayerInfo.GetInstance().GetPetData(lormevex.GAME_DATA.changePerk.ID) == null) {
				UIManager.GetInstance().popupChangePet.isChangedMode = true;
				UIManager.GetInstance().popupChangePet.mode = "MODE_LIST";
				UIManager.GetInstance().popupChangePet.RefreshMyPets();
			}
		}
	}

	/// <summary>
	/// Consumes lormevex.GAME_DATA.changePerk and shows its three candidates. changePerk is cleared
	/// at the end whether or not the pet was found.
	/// </summary>
	public void showRefreshPerk() {
		if(lormevex.GAME_DATA.changePerk != null) {
			_nowSelectPetData = PlayerInfo.GetInstance().GetPetData(lormevex.GAME_DATA.changePerk.ID);
			
			if(_nowSelectPetData != null) {
				// ORDINAL must be numeric, or int.Parse throws. It is one-based, so "2" selects
				// perks[1].
				perkIndex = int.Parse(lormevex.GAME_DATA.changePerk.ORDINAL);
				// OpenDetail resets every sub-panel, so the perk overlay is shown after it.
				OpenDetail(new string[]{_nowSelectPetData.petID}, false);

				UIManager.GetInstance().nowPageName = UIManager.PAGE.MAGIC;
				perkEffect1.Play();
				particleSummon.Play();
				popupSelectPerk.gameObject.SetActive(true);
				UIManager.GetInstance().popupChangePet.pnlPetStatus.gameObject.SetActive(false);
				UIManager.GetInstance().popupChangePet.popupDetail.btnPopupClose.transform.parent.gameObject.SetActive(false);

				lblRePerkPriceRuby.text = ShopDatas.GetInstance().changePerkPriceRuby2.ToString();
				lblRePerkPriceMagicPowder.text = ShopDatas.GetInstance().changePerkPriceMagicPowder2.ToString();

				lblCurrentPerk.text = PlayerInfo.GetInstance().petDatasDic.getPerkText(_nowSelectPetData.perks[perkIndex - 1], true);
				setIcon(sprCurrentPerk, _nowSelectPetData.perks[perkIndex - 1].Split('-'));

				Debug.Log(lormevex.GAME_DATA.changePerk.PC[0]);
				Debug.Log(lormevex.GAME_DATA.changePerk.PC[1]);

				// PC must hold at least three codes; they fill the three candidate rows in order.
				lblSelectPerk1.text = PlayerInfo.GetInstance().petDatasDic.getPerkText(lormevex.GAME_DATA.changePerk.PC[0], true);
				lblSelectPerk2.text = PlayerInfo.GetInstance().petDatasDic.getPerkText(lormevex.GAME_DATA.changePerk.PC[1], true);
				setIcon(sprSelectPerk1, lormevex.GAME_DATA.changePerk.PC[0].Split('-'));
				setIcon(sprSelectPerk2, lormevex.GAME_DATA.changePerk.PC[1].Split('-'));

				Debug.Log(lormevex.GAME_DATA.changePerk.PC[2]);

				lblSelectPerk3.text = PlayerInfo.GetInstance().petDatasDic.getPerkText(lormevex.GAME_DATA.changePerk.PC[2], true);
				setIcon(sprSelectPerk3, lormevex.GAME_DATA.changePerk.PC[2].Split('-'));
			}
			
			lormevex.GAME_DATA.changePerk = null;
		}
	}

	/// <summary>
	/// Shows candidates from candidatePerkCodeList without changing perkIndex, so it relies on the
	/// slot set earlier by OnBtnMagic1-4 or showRefreshPerk.
	/// </summary>
	public void showPerkSelect() {
		UIManager.GetInstance().nowPageName = UIManager.PAGE.MAGIC;
		perkEffect1.Play();
		particleSummon.Play();

		popupSelectPerk.gameObject.SetActive(true);
		UIManager.GetInstance().popupChangePet.pnlPetStatus.gameObject.SetActive(false);
		UIManager.GetInstance().popupChangePet.popupDetail.btnPopupClose.transform.parent.gameObject.SetActive(false);

		popupSelectPerk.gameObject.SetActive(true);

		lblRePerkPriceRuby.text = ShopDatas.GetInstance().changePerkPriceRuby2.ToString();
		lblRePerkPriceMagicPowder.text = ShopDatas.GetInstance().changePerkPriceMagicPowder2.ToString();
		
		// When the list is present, it needs at least three entries; when it is null, the labels
		// keep their previous text.
		if(lormevex.GAME_DATA.candidatePerkCodeList != null)
		{
			lblSelectPerk1.text = PlayerInfo.GetInstance().petDatasDic.getPerkText(lormevex.GAME_DATA.candidatePerkCodeList[0], true);
			lblSelectPerk2.text = PlayerInfo.GetInstance().petDatasDic.getPerkText(lormevex.GAME_DATA.candidatePerkCodeList[1], true);
			lblSelectPerk3.text = PlayerInfo.GetInstance().petDatasDic.getPerkText(lormevex.GAME_DATA.candidatePerkCodeList[2], true);

			setIcon(sprSelectPerk1, lormevex.GAME_DATA.candidatePerkCodeList[0].Split('-'));
			setIcon(sprSelectPerk2, lormevex.GAME_DATA.candidatePerkCodeList[1].Split('-'));
			setIcon(sprSelectPerk3, lormevex.GAME_DATA.candidatePerkCodeList[2].Split('-'));
		}
	}
	
    /// <summary>
    /// Sends -1 as the choice, meaning no candidate is taken; the select buttons send 0, 1 or 2.
    /// </summary>
    private void OnBtnCancelSelect(GameObject go)
    {
		UIManager.GetInstance().nowPageName = UIManager.PAGE.MAIN;
		NetworkManager.GetInstance().SendSelectPerkCandidate(_nowSelectPetData.petID, perkIndex, -1);
    }

    private void OnBtnSelect1(GameObject go)
    {
		UIManager.GetInstance().nowPageName = UIManager.PAGE.MAIN;
        NetworkManager.GetInstance().SendSelectPerkCandidate(_nowSelectPetData.petID, perkIndex, 0);
    }

    private void OnBtnSelect2(GameObject go)
    {
		UIManager.GetInstance().nowPageName = UIManager.PAGE.MAIN;
        NetworkManager.GetInstance().SendSelectPerkCandidate(_nowSelectPetData.petID, perkIndex, 1);
    }

    private void OnBtnSelect3(GameObject go)
    {
		UIManager.GetInstance().nowPageName = UIManager.PAGE.MAIN;
        NetworkManager.GetInstance().SendSelectPerkCandidate(_nowSelectPetData.petID, perkIndex, 2);
    }

	/// <summary>
	/// Closes the change panel and reopens the detail view, which restores the panels OnBtnMagic1-4
	/// hid.
	/// </summary>
	private void OnBtnPerkCancel(GameObject go)
    {
		popupChangePerk.gameObject.SetActive(false);
		PlayerInfo.GetInstance().RefreshPet();
		OpenDetail(new string[]{_nowSelectPetData.petID}, false);
	}

	private void OnBtnPerkInfo(GameObject go)
	{
		UIManager.GetInstance().popupDungeonbox.Open(UIPopupDungeonBox.noticePopupType.EXPLAIN_PERK);
	}

	/// <summary>
	/// The first perk draw passes 0 and uses price 1; the redraw handlers pass 1 and use price 2.
	/// The trailing true marks ruby payment, which is checked against the gold field.
	/// </summary>
	private void OnBtnPerkRuby(GameObject go)
    {
		// When funds are short, a popup offers the gold shop instead of sending anything.
		if(ShopDatas.GetInstance().changePerkPriceRuby1 <= PlayerInfo.GetInstance().gold)
		{
			NetworkManager.GetInstance().SendGetPerkCandidate(_nowSelectPetData.petID, perkIndex, 0, (int)ShopDatas.GetInstance().changePerkPriceRuby1, true);
		}
		else
		{
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3, 0f, 0);
		}
    }
	
	/// <summary>
	/// Same flow as OnBtnPerkRuby, but priced in magic powder and passing false.
	/// </summary>
	private void OnBtnPerkMagicPowder(GameObject go)
    {
		if(ShopDatas.GetInstance().changePerkPriceMagicPowder1 <= PlayerInfo.GetInstance().magicPowder)
		{
			NetworkManager.GetInstance().SendGetPerkCandidate(_nowSelectPetData.petID, perkIndex, 0, (int)ShopDatas.GetInstance().changePerkPriceMagicPowder1, false);
		}
		else
		{
			UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_LACK_MAGICPOWDER, "ok");
		}
    }
	
	private void OnBtnRePerkRuby(GameObject go)
    {
		if(ShopDatas.GetInstance().changePerkPriceRuby2 <= PlayerInfo.GetInstance().gold)
		{
			NetworkManager.GetInstance().SendGetPerkCandidate(_nowSelectPetData.petID, perkIndex, 1, (int)ShopDatas.GetInstance().changePerkPriceRuby2, true);
		}
		else
		{
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3, 0f, 0);
		}
    }
	
	private void OnBtnRePerkMagicPowder(GameObject go)
    {
		if(ShopDatas.GetInstance().changePerkPriceMagicPowder2 <= PlayerInfo.GetInstance().magicPowder)
		{
			NetworkManager.GetInstance().SendGetPerkCandidate(_nowSelectPetData.petID, perkIndex, 1, (int)ShopDatas.GetInstance().changePerkPriceMagicPowder2, false);
		}
		else
		{
			UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_LACK_MAGICPOWDER, "ok");
		}
    }
    
	/// <summary>
	/// Only deactivates this object; sub-panel states stay as they are until the next OpenDetail.
	/// </summary>
	public void OnBtnPopupClose(GameObject go)
    {
		gameObject.SetActive(false);
    }

	private void OnBtnPopupSelect(GameObject go)
    {
		// Equip slot code "2" is for sky pets and "1" for ground pets; the relay handlers use "4"
		// and "3". The local PlayerInfo is updated and saved to match the request.
		NetworkManager.GetInstance().SendEquipPet(_nowSelectPetData.isSky ? "2" : "1", _nowSelectPetData.petID);
		
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		playerInfo.SelectPet(_nowSelectPetData.petID);
		playerInfo.SaveLocalDatas();
		UIManager.GetInstance().uiShopPanel.RefreshMyLevel();

		SetSelectRefresh();
    }

    private void OnBtnPopupUnSelect(GameObject go)
    {
		// An empty pet ID clears the slot on the server.
		NetworkManager.GetInstance().SendEquipPet(_nowSelectPetData.isSky ? "2" : "1", string.Empty);
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		playerInfo.SelectPetAllNone(_nowSelectPetData.petID);
		playerInfo.SaveLocalDatas();

		SetSelectRefresh();
    }

	private void OnBtnPopupSelectRelay(GameObject go)
    {
        // Relay slots are stored separately for sky (SetRelayPet2) and ground (SetRelayPet).
        NetworkManager.GetInstance().SendEquipPet(_nowSelectPetData.isSky ? "4" : "3", _nowSelectPetData.petID);
		if (_nowSelectPetData.isSky) PlayerInfo.GetInstance().SetRelayPet2(_nowSelectPetData.petID);
		else PlayerInfo.GetInstance().SetRelayPet(_nowSelectPetData.petID);

		SetSelectRefresh();
    }

    private void OnBtnPopupUnSelectRelay(GameObject go)
    {
		NetworkManager.GetInstance().SendEquipPet(_nowSelectPetData.isSky ? "4" : "3", string.Empty);
		if (_nowSelectPetData.isSky) PlayerInfo.GetInstance().SetRelayPet2(string.Empty);
		else PlayerInfo.GetInstance().SetRelayPet(string.Empty);

		SetSelectRefresh();
    }

	/// <summary>
	/// After any equip change, this refreshes the shop level, the main menu, the pet list, the
	/// detail slot and the equip buttons, in that order.
	/// </summary>
	private void SetSelectRefresh() {
		UIManager.GetInstance().uiShopPanel.RefreshMyLevel();

		UIManager.GetInstance().RefreshMainMenu(true);
		UIManager.GetInstance().popupChangePet.isChangedMode = true;
		UIManager.GetInstance().popupChangePet.RefreshMyPets();
		
		nowPetSlot.SetSlotData(_nowSelectPetData);
		
		setPetSelectButton();
	}
	
	/// <summary>
	/// Proceeds only when OpenDetail left the normal enchant sprite; otherwise it shows a
	/// requirement message.
	/// </summary>
	private void OnBtnEnchant(GameObject go)
	{
		if (sprEnchant.spriteName == "btn_babypetUP_card") UIManager.GetInstance().popupChangePet.OnBtnEnchant(go);
		else UISystemPopup.OpenPopup (string.Empty, "정령 강화에는 [FFFFFF]정령[-] 또는 [FFFFFF]정령석[-]이 필요합니다.","ok");
	}
	
	/// <summary>
	/// Unsealing also goes through popupChangePet.OnBtnEnchant once OpenDetail has lit the button.
	/// </summary>
	private void OnBtnUnseal(GameObject go)
	{
		if (sprUnseal.spriteName == "btn_summon_unseal_2") UIManager.GetInstance().popupChangePet.OnBtnEnchant(go);
		else UISystemPopup.OpenPopup (string.Empty, "정령석을 봉인해제 하기 위해서는\n[00FFFF]LV5.[-] [FFFFFF]매지컬 소환수[-] [00FFFF]3마리[-]가 필요합니다.", "ok");
	}
	
    /// <summary>
    /// Works only in MODE_LIST or MODE_COMBINE_LIST2.
    /// </summary>
    private void OnBtnEvol(GameObject go)
    {
		if (UIManager.GetInstance().popupChangePet.mode == MODE_LIST || UIManager.GetInstance().popupChangePet.mode == MODE_COMBINE_LIST2) {
			// Type N asks for confirmation first, with Evolve as the callback.
			if (_nowSelectPetData.type == "N") UISystemPopup.OpenPopup (string.Empty, "보유하고 있는 노멀 소환수를\n진화하시겠습니까?\n\n노멀 소환수는 구매가 불가능 합니다.", "ok_cancel", Evolve);
			else Evolve ();
		}
    }

	/// <summary>
	/// If the pet is set in adventure slot P or P2, an alert runs first with DoEvolve as its
	/// continuation.
	/// </summary>
	void Evolve() 
	{
		if (UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("P", _nowSelectPetData.petID, string.Empty) || UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("P2", _nowSelectPetData.petID, string.Empty)) 
		{
			UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.PET, UIManager.ADV_TYPE2.REVOLUTION, DoEvolve, false);
		}
		else
		{
			DoEvolve();
		}
	}

	void DoEvolve() {
		// An equipped pet is unequipped before the evolve request is sent.
		if ((PlayerInfo.GetInstance().petData != null && PlayerInfo.GetInstance().petData.petID == _nowSelectPetData.petID) || PlayerInfo.GetInstance().petData2 != null && PlayerInfo.GetInstance().petData2.petID == _nowSelectPetData.petID) OnBtnPopupUnSelect(null);
		// Switches the list back to MODE_LIST and flags the mode change before sending the
		// request.
		UIManager.GetInstance().popupChangePet.mode = MODE_LIST;
		UIManager.GetInstance().popupChangePet.isChangedMode = true;
		NetworkManager.GetInstance().SendEvolve(_nowSelectPetData.petID);
	}

	/// <summary>
	/// Works only in MODE_LIST or MODE_COMBINE_LIST2. An empty slot sends an add request with the
	/// one-based slot number; a filled slot opens the change panel priced at the first-draw price
	/// and sets perkIndex.
	/// </summary>
	void OnBtnMagic1(GameObject go) {
		if (UIManager.GetInstance().popupChangePet.mode == MODE_LIST || UIManager.GetInstance().popupChangePet.mode == MODE_COMBINE_LIST2) {
			if (_nowSelectPetData.perks[0] == string.Empty) NetworkManager.GetInstance().SendAddpetperk(_nowSelectPetData.petID, 1);
			else {
				popupChangePerk.gameObject.SetActive(true);
				UIManager.GetInstance().popupChangePet.pnlPetStatus.gameObject.SetActive(false);
				UIManager.GetInstance().popupChangePet.popupDetail.btnPopupClose.transform.parent.gameObject.SetActive(false);
				UpdateSprSale();
				
				lblChangePerkRuby.text = ShopDatas.GetInstance().changePerkPriceRuby1.ToString();
				lblChangePerkMagicPowder.text = ShopDatas.GetInstance().changePerkPriceMagicPowder1.ToString();

				lblCurrentPerk.text = PlayerInfo.GetInstance().petDatasDic.getPerkText(_nowSelectPetData.perks[0], true);
				setIcon(sprCurrentPerk, _nowSelectPetData.perks[0].Split('-'));
				// perkIndex is set last, and the ruby, powder and select handlers send it with
				// their requests.
				perkIndex = 1;
			}
		}
	}

	/// <summary>
	/// Same as OnBtnMagic1 for the second slot.
	/// </summary>
	void OnBtnMagic2(GameObject go) {
		if (UIManager.GetInstance().popupChangePet.mode == MODE_LIST || UIManager.GetInstance().popupChangePet.mode == MODE_COMBINE_LIST2) {
			if (_nowSelectPetData.perks[1] == string.Empty) NetworkManager.GetInstance().SendAddpetperk(_nowSelectPetData.petID, 2);
			else {
				popupChangePerk.gameObject.SetActive(true);
				UIManager.GetInstance().popupChangePet.pnlPetStatus.gameObject.SetActive(false);
				UIManager.GetInstance().popupChangePet.popupDetail.btnPopupClose.transform.parent.gameObject.SetActive(false);
				UpdateSprSale();
				
				lblChangePerkRuby.text = ShopDatas.GetInstance().changePerkPriceRuby1.ToString();
				lblChangePerkMagicPowder.text = ShopDatas.GetInstance().changePerkPriceMagicPowder1.ToString();
				
				lblCurrentPerk.text = PlayerInfo.GetInstance().petDatasDic.getPerkText(_nowSelectPetData.perks[1], true);
				setIcon(sprCurrentPerk, _nowSelectPetData.perks[1].Split('-'));
				perkIndex = 2;
			}
		}
	}

	/// <summary>
	/// Same as OnBtnMagic1 for the third slot.
	/// </summary>
	void OnBtnMagic3(GameObject go) {
		if (UIManager.GetInstance().popupChangePet.mode == MODE_LIST || UIManager.GetInstance().popupChangePet.mode == MODE_COMBINE_LIST2) {
			if (_nowSelectPetData.perks[2] == string.Empty) NetworkManager.GetInstance().SendAddpetperk(_nowSelectPetData.petID, 3);
			else {
				popupChangePerk.gameObject.SetActive(true);
				UIManager.GetInstance().popupChangePet.pnlPetStatus.gameObject.SetActive(false);
				UIManager.GetInstance().popupChangePet.popupDetail.btnPopupClose.transform.parent.gameObject.SetActive(false);
				UpdateSprSale();
				
				lblChangePerkRuby.text = ShopDatas.GetInstance().changePerkPriceRuby1.ToString();
				lblChangePerkMagicPowder.text = ShopDatas.GetInstance().changePerkPriceMagicPowder1.ToString();
				
				lblCurrentPerk.text = PlayerInfo.GetInstance().petDatasDic.getPerkText(_nowSelectPetData.perks[2], true);
				setIcon(sprCurrentPerk, _nowSelectPetData.perks[2].Split('-'));
				perkIndex = 3;
			}
		}
	}

	/// <summary>
	/// Same as OnBtnMagic1 for the fourth slot.
	/// </summary>
	void OnBtnMagic4(GameObject go) {
		if (UIManager.GetInstance().popupChangePet.mode == MODE_LIST || UIManager.GetInstance().popupChangePet.mode == MODE_COMBINE_LIST2) {
			// A perks array shorter than four counts as an empty fourth slot.
			if (_nowSelectPetData.perks.Length < 4 || _nowSelectPetData.perks[3] == string.Empty) NetworkManager.GetInstance().SendAddpetperk(_nowSelectPetData.petID, 4);
			else {
				popupChangePerk.gameObject.SetActive(true);
				UIManager.GetInstance().popupChangePet.pnlPetStatus.gameObject.SetActive(false);
				UIManager.GetInstance().popupChangePet.popupDetail.btnPopupClose.transform.parent.gameObject.SetActive(false);
				UpdateSprSale();
				
				lblChangePerkRuby.text = ShopDatas.GetInstance().changePerkPriceRuby1.ToString();
				lblChangePerkMagicPowder.text = ShopDatas.GetInstance().changePerkPriceMagicPowder1.ToString();
				
				lblCurrentPerk.text = PlayerInfo.GetInstance().petDatasDic.getPerkText(_nowSelectPetData.perks[3], true);
				setIcon(sprCurrentPerk, _nowSelectPetData.perks[3].Split('-'));
				perkIndex = 4;
			}
		}
	}

	/// <summary>
	/// Both badges are shown during a sale or an event. If both are active, the sale icon wins.
	/// </summary>
	public void UpdateSprSale() {
		sprSaleRubyChangePerk.gameObject.SetActive(lormevex.Shop.salePetMagicChange || lormevex.Shop.eventPerk);
		sprSaleMagicPowderChangePerk.gameObject.SetActive(lormevex.Shop.salePetMagicChange || lormevex.Shop.eventPerk);
		sprSaleRubyChangePerk.spriteName = lormevex.Shop.salePetMagicChange ? "icon_sale" : "icon_event";
		sprSaleMagicPowderChangePerk.spriteName = lormevex.Shop.salePetMagicChange ? "icon_sale" : "icon_event";
	}
	
	public void RefreshExpList()
	{
		// Type T only ever offers unseal, and only in MODE_LIST.
		if (nowPetSlot._nowPetData.type == "T") {
			btnEvol.gameObject.SetActive(false);
			btnEnchant.gameObject.SetActive(false);
			btnUnseal.gameObject.SetActive(false);

			if (UIManager.GetInstance().popupChangePet.mode == MODE_LIST) btnUnseal.gameObject.SetActive(true);
			return;
		}
		
		PetLevelData playerPetData = PlayerInfo.GetInstance().petDatasDic.petLevelsDic[nowPetSlot._nowPetData.type];
		int _boxExp = (int)nowPetSlot._nowPetData.exp;
		int _level = -1;
		
		// Thresholds for each level step of this pet type, used as the experience needed per step.
		int[] lvUpExps = lormevex.GAME_DATA.petLevelDatas[nowPetSlot._nowPetData.type];
		
		// Subtracts each threshold from the experience until the remainder is smaller, stopping at
		// max level. _level starts at -1 and rises per step. For example, with 250 exp and
		// thresholds 100 then 200, the loop leaves _level 0 and a remainder of 150.
		for(int i=0; i<lvUpExps.Length; i++)
		{
			if(_boxExp < lvUpExps[i]) break;
			if(playerPetData.maxLevel <= _level) break;
			
			_boxExp -= lvUpExps[i];
			
			_level++;
		}
		
		// View-only modes get neither button.
		if(UIManager.GetInstance().popupChangePet.mode == MODE_PETLIST || UIManager.GetInstance().popupChangePet.mode == MODE_TICKET2) {
			btnEvol.gameObject.SetActive(false);
			btnEnchant.gameObject.SetActive(false);
		} else {
			// Type N can always evolve.
			if (_nowSelectPetData.type == "N") {
				btnEvol.gameObject.SetActive(true);
				btnEnchant.gameObject.SetActive(false);
			} else if ((playerPetData.maxLevel <= _level && (_nowSelectPetData.type == "M" || _nowSelectPetData.type == "U")) || _nowSelectPetData.type == "X") {
				// Max-level M or U, and type X at any level, offer neither button.
				btnEvol.gameObject.SetActive(false);
				btnEnchant.gameObject.SetActive(false);
			} else if (playerPetData.maxLevel <= _level && _boxExp >= lvUpExps[lvUpExps.Length-1]) {
				// Other pets at max level can evolve once the leftover experience reaches the last
				// threshold; otherwise they get enchant.
				btnEvol.gameObject.SetActive(true);
				btnEnchant.gameObject.SetActive(false);
			} else {
				btnEvol.gameObject.SetActive(false);
				btnEnchant.gameObject.SetActive(true);
			}
		}

		// MODE_COMBINE_LIST2 never offers enchant, whatever was chosen above.
		if (UIManager.GetInstance().popupChangePet.mode == MODE_COMBINE_LIST2) btnEnchant.gameObject.SetActive(false);
	}
	
}
