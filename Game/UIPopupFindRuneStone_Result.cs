/*
 * Shows the reward popup for a found rune stone or for an adventure or box result. Open picks one
 * of two paths: with no adventure results it shows the gained rune stone at once; otherwise SetBox
 * lays out closed chests, and a click on the tab button runs SetAdventureResult to reveal each
 * reward in its slot. InitAdventure builds the per-slot rune, character, pet and reward objects
 * once under tranSlot, and every later open reuses them. The reveal uses up the shared adventure
 * result list by clearing it. Fossils above level 1 are collected as it runs and handed to a
 * level-up popup on close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPopupFindRuneStone_Result : MonoBehaviour
{
	/// <summary>
	/// Number of reward slots; InitAdventure gives only slots 0 and 1 a rune slot.
	/// </summary>
	private const int REWARD_MAX = 2;
	public UIButton btnClose;
	public UIButton btnTab;
	public UILabel lblInfo;
	public UILabel lblName;
	public RuneStoneSlot runeSlot;
	public GameObject charPanel;
	public GameObject petPanel;
	public GameObject rewardSlot;
	public GameObject eff_mon_pop;
	public GameObject pnlTitle_explorer;
	public GameObject pnlTitle_buy;
	public GameObject pnlTitle_stageBox;
	public GameObject pnlTitleBoss;
	/// <summary>
	/// Guards InitAdventure so the slot objects are instantiated only on the first SetBox; every
	/// later open reuses them.
	/// </summary>
	[HideInInspector]
	private bool isInitAdventureResult;
	/// <summary>
	/// Comma-separated fossil ids found above level 1 during a reveal; empty means none, and
	/// OnClose resets it after use.
	/// </summary>
	private string fossilLevelup = string.Empty;
	/// <summary>
	/// These four arrays stay null until InitAdventure fills them with REWARD_MAX entries, so
	/// nothing may index them before SetBox runs.
	/// </summary>
	private RuneStoneSlot[] atRuneSlot;
	private CharSlot[] atCharSlot;
	private PetSlot[] atPetSlot;
	private RewardSlot[] atRewardSlot;
	public UISprite itemBg;
	/// <summary>
	/// Parent transforms for the reward slots; InitAdventure indexes entries 0 and 1, so at least
	/// REWARD_MAX entries must be assigned.
	/// </summary>
	public Transform[] tranSlot;
	/// <summary>
	/// The caller sets these box flags before Open; SetBox checks them in the order boss, stage, AP
	/// to pick a title, and OnClose also acts on the boss and AP flags.
	/// </summary>
	[HideInInspector]
	public bool isStageBox;
	[HideInInspector]
	public bool isBossBox;
	[HideInInspector]
	public bool isAPBox;
	/// <summary>
	/// Set from relicGetId on each Open and used only on the rune stone path.
	/// </summary>
	private string _gainedRuneStoneId;
	private string _gainedPowerStone;

	private void Awake()
	{
		UIManager.GetInstance().AdventureListPanel.CreateReward();
	}

	private void Start()
	{
		UIEventListener.Get(btnClose.gameObject).onClick += OnClose;
		// The tab button is optional here, but SetBox shows and hides it without a null check, so
		// box results need it assigned.
		if (btnTab != null)
		{
			UIEventListener.Get(btnTab.gameObject).onClick += OnTab;
		}
	}

	public void Open()
	{
		_gainedRuneStoneId = lormevex.GAME_DATA.relicGetId;
		// With neither a rune id nor any results there is nothing to show, so the popup returns
		// and stays inactive.
		if (string.IsNullOrEmpty(_gainedRuneStoneId) && lormevex.GAME_DATA.adventureResult.Count == 0)
		{
			return;
		}
		// A stage box whose first result has an empty type shows nothing; [0] is only read when
		// the list has at least one result.
		if (isStageBox && lormevex.GAME_DATA.adventureResult.Count > 0 && lormevex.GAME_DATA.adventureResult[0].type == string.Empty)
		{
			return;
		}
		base.gameObject.SetActive(true);
		if (pnlTitle_stageBox != null)
		{
			pnlTitle_stageBox.SetActive(false);
		}
		if (pnlTitleBoss != null)
		{
			pnlTitleBoss.SetActive(false);
		}
		// Adventure results take precedence: when any exist, the box path runs and the gained rune
		// stone is not shown even if its id is set.
		if (lormevex.GAME_DATA.adventureResult.Count != 0)
		{
			SetBox();
			return;
		}
		SoundManager.GetInstance().missionSuccess.PlaySound();
		if (btnTab != null)
		{
			btnTab.gameObject.SetActive(false);
		}
		int runeStoneLevel = PlayerInfo.GetInstance().GetRuneStoneLevel(_gainedRuneStoneId);
		runeSlot.SetData(_gainedRuneStoneId, "TYPE_LIST_ALL_RUNESTONE");
		runeSlot.isClickLock = true;
		// The rune stone's type looks up the name shown in the popup title text.
		lblName.text = string.Format(TextDatas.POPUP_RUNESTONEZONE_COMPLETE, TextDatas.GetInstance().RUNESTONE_NAMES[lormevex.GAME_DATA.runeStoneDatas[_gainedRuneStoneId].type]);
		// Ability text is asked for at the level just below the current one, e.g. level 3 passes
		// 2.
		lblInfo.text = PlayerInfo.GetInstance().GetRuneStoneAbillityText(_gainedRuneStoneId, runeStoneLevel - 1);
	}

	private void OnTab(GameObject go)
	{
		// SetAdventureResult has no yield before its final yield break, so the whole reveal runs
		// inside this StartCoroutine call.
		StartCoroutine(SetAdventureResult());
	}

	public string ReturnBoxSpriteName(string code)
	{
		// Any code not listed, null included, falls to the wood box sprite.
		switch (code)
		{
		case "L":
			return "img_legendaryChest";
		case "G":
			return "img_goldChest";
		case "S":
			return "img_silverChest";
		case "B":
			return "img_bronzeChest";
		case "BOSS":
			return "img_dragonchest";
		case "ANCIENT":
			return "img_act_treasurebox";
		case "RARE":
			return "bg_result_goldbox";
		case "UNIQUE":
			return "bg_result_mysticbox";
		case "APBOX_A":
			return "img_apbox_01";
		case "APBOX_B":
			return "img_apbox_02";
		case "APBOX_C":
			return "img_apbox_03";
		default:
			return "bg_result_woodbox";
		}
	}

	private void SetBox()
	{
		pnlTitle_explorer.SetActive(true);
		pnlTitle_buy.SetActive(false);
		lblName.color = Color.white;
		// Scale and position are reset on every call because the AP branch below changes them, and
		// the popup may be opened again.
		lblName.transform.localScale = new Vector3(20.5f, 20.5f, 1f);
		lblName.transform.localPosition = new Vector3(0f, 166f, 0f);
		lblName.text = TextDatas.ADVENTURE_RESULT_TITLE_TAB;
		lblInfo.text = string.Empty;
		if (isBossBox)
		{
			pnlTitle_explorer.SetActive(false);
			pnlTitle_stageBox.SetActive(false);
			pnlTitleBoss.SetActive(true);
			lblName.text = TextDatas.BOSSBOX_RESULT_TITLE_TAB;
			// Index 0 is safe here because Open calls SetBox only when the result list is not
			// empty.
			if (lormevex.GAME_DATA.adventureResult[0].box == "ANCIENT")
			{
				pnlTitleBoss.GetComponent<UISprite>().spriteName = "title_text_actbox";
			}
			else
			{
				pnlTitleBoss.GetComponent<UISprite>().spriteName = "text_dragonchest";
			}
			pnlTitleBoss.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if (isStageBox)
		{
			pnlTitle_explorer.SetActive(false);
			pnlTitle_stageBox.SetActive(true);
			pnlTitle_stageBox.GetComponent<UISprite>().spriteName = "text_popup_dungeonchest";
			pnlTitle_stageBox.GetComponent<UISprite>().MakePixelPerfect();
			lblName.text = TextDatas.STAGEBOX_RESULT_TITLE_TAB;
		}
		else if (isAPBox)
		{
			pnlTitle_explorer.SetActive(false);
			pnlTitle_stageBox.SetActive(true);
			pnlTitle_stageBox.GetComponent<UISprite>().spriteName = "title_text_apbox";
			pnlTitle_stageBox.GetComponent<UISprite>().MakePixelPerfect();
			lblName.transform.localScale = new Vector3(23f, 23f, 1f);
			lblName.transform.localPosition = new Vector3(0f, 150f, 0f);
			lblName.text = "[ffe648]" + TextDatas.APBOX_RESULT_TITLE_TAB;
		}
		// Tab shown and close hidden: the rewards must be revealed before the popup can be closed.
		btnTab.gameObject.SetActive(true);
		btnClose.gameObject.SetActive(false);
		runeSlot.gameObject.SetActive(false);
		itemBg.alpha = 0f;
		// Must run before the loops below, which index the slot arrays it creates.
		InitAdventure();
		int i = 0;
		// Slot contents left visible by the previous reveal are hidden again before the new chests
		// are shown.
		for (i = 0; i < REWARD_MAX; i++)
		{
			atRuneSlot[i].gameObject.SetActive(false);
			atCharSlot[i].gameObject.SetActive(false);
			atPetSlot[i].gameObject.SetActive(false);
		}
		for (i = 0; i < REWARD_MAX; i++)
		{
			// Particles started by the previous reveal are stopped first; slots past the result
			// count are hidden, e.g. one result hides slot 1.
			EffectManager.GetInstance().StopParticle(atRewardSlot[i].particle_mod);
			if (i >= lormevex.GAME_DATA.adventureResult.Count)
			{
				atRewardSlot[i].gameObject.SetActive(false);
				continue;
			}
			atRewardSlot[i].gameObject.SetActive(true);
			atRewardSlot[i].pnlChest.gameObject.SetActive(true);
			atRewardSlot[i].pnlIcon.gameObject.SetActive(false);
			atRewardSlot[i].pnlChest.spriteName = ReturnBoxSpriteName(lormevex.GAME_DATA.adventureResult[i].box);
			atRewardSlot[i].pnlChest.MakePixelPerfect();
			switch (lormevex.GAME_DATA.adventureResult[i].box)
			{
			case "L":
			case "G":
			case "S":
			case "B":
				// This multiplies the scale left by MakePixelPerfect just above, so letter-coded
				// chests show at 1.6 times and AP chests at 2 times that size.
				atRewardSlot[i].pnlChest.transform.localScale = new Vector3(atRewardSlot[i].pnlChest.transform.localScale.x * 1.6f, atRewardSlot[i].pnlChest.transform.localScale.y * 1.6f, 1f);
				break;
			case "APBOX_A":
			case "APBOX_B":
			case "APBOX_C":
				atRewardSlot[i].pnlChest.transform.localScale = new Vector3(atRewardSlot[i].pnlChest.transform.localScale.x * 2f, atRewardSlot[i].pnlChest.transform.localScale.y * 2f, 1f);
				break;
			}
			// Each chest gets its own depth: slot 0 at z -0.5, slot 1 at -0.51.
			atRewardSlot[i].pnlChest.transform.localPosition = new Vector3(atRewardSlot[i].pnlChest.transform.localPosition.x, atRewardSlot[i].pnlChest.transform.localPosition.y, -0.5f - 0.01f * (float)i);
			atRewardSlot[i].lblName.text = string.Empty;
			atRewardSlot[i].lblCnt.text = string.Empty;
			atRewardSlot[i].pnlBg.gameObject.SetActive(false);
			// The particle is moved beside the slot rather than under it, so the TweenScale later
			// added to tranSlot does not scale it.
			atRewardSlot[i].particle_mod.transform.parent = tranSlot[i].transform.parent;
		}
		// One result, or any AP box, centers slot 0 at x -10; otherwise two slots sit at x -98 and
		// 80, with each particle following its slot's x and y.
		if (lormevex.GAME_DATA.adventureResult.Count == 1 || isAPBox)
		{
			tranSlot[0].transform.localPosition = new Vector3(-10f, 40f, -3.12f);
			atRewardSlot[0].particle_mod.transform.localPosition = new Vector3(tranSlot[0].transform.localPosition.x, tranSlot[0].transform.localPosition.y, -5.7f);
		}
		else
		{
			tranSlot[0].transform.localPosition = new Vector3(-98f, 40f, -3.12f);
			tranSlot[1].transform.localPosition = new Vector3(80f, 40f, -3.12f);
			atRewardSlot[0].particle_mod.transform.localPosition = new Vector3(tranSlot[0].transform.localPosition.x, tranSlot[0].transform.localPosition.y, -5.7f);
			atRewardSlot[1].particle_mod.transform.localPosition = new Vector3(tranSlot[1].transform.localPosition.x, tranSlot[1].transform.localPosition.y, -5.9f);
		}
	}

	/// <summary>
	/// Builds each slot's parts under tranSlot[i], all starting inactive. Slot 0 reuses the scene's
	/// runeSlot and slot 1 clones it. Each reward slot gets its own instance of eff_mon_pop,
	/// stopped at once, which SetBox reparents later.
	/// </summary>
	private void InitAdventure()
	{
		if (isInitAdventureResult)
		{
			return;
		}
		atRuneSlot = new RuneStoneSlot[REWARD_MAX];
		atCharSlot = new CharSlot[REWARD_MAX];
		atPetSlot = new PetSlot[REWARD_MAX];
		atRewardSlot = new RewardSlot[REWARD_MAX];
		for (int i = 0; i < REWARD_MAX; i++)
		{
			if (i == 0)
			{
				atRuneSlot[i] = runeSlot;
			}
			if (i == 1)
			{
				atRuneSlot[i] = ((GameObject)UnityEngine.Object.Instantiate(runeSlot.gameObject)).GetComponent<RuneStoneSlot>();
			}
			atRuneSlot[i].transform.parent = tranSlot[i];
			atRuneSlot[i].isClickLock = true;
			atRuneSlot[i].transform.localPosition = new Vector3(-47f, 87f, -0.01f);
			atRuneSlot[i].gameObject.SetActive(false);
			atCharSlot[i] = ((GameObject)UnityEngine.Object.Instantiate(charPanel)).GetComponent<CharSlot>();
			atCharSlot[i].transform.parent = tranSlot[i];
			atCharSlot[i].transform.localPosition = new Vector3(0f, 0f, -30f);
			atCharSlot[i].gameObject.SetActive(false);
			atPetSlot[i] = ((GameObject)UnityEngine.Object.Instantiate(petPanel)).GetComponent<PetSlot>();
			atPetSlot[i].transform.parent = tranSlot[i];
			atPetSlot[i].transform.localPosition = new Vector3(0f, 18f, -0.02f);
			atPetSlot[i].gameObject.SetActive(false);
			atRewardSlot[i] = ((GameObject)UnityEngine.Object.Instantiate(rewardSlot)).GetComponent<RewardSlot>();
			atRewardSlot[i].transform.parent = tranSlot[i];
			atRewardSlot[i].transform.localPosition = Vector3.zero;
			atRewardSlot[i].particle_mod = ((GameObject)UnityEngine.Object.Instantiate(eff_mon_pop)).GetComponent<ParticleSystem>();
			EffectManager.GetInstance().StopParticle(atRewardSlot[i].particle_mod);
			atRewardSlot[i].gameObject.SetActive(false);
		}
		isInitAdventureResult = true;
	}

	private IEnumerator SetAdventureResult()
	{
		SoundManager.GetInstance().missionSuccess.PlaySound();
		// These loops index atRewardSlot by result count and so rely on SetBox having run
		// InitAdventure first.
		for (int k = 0; k < lormevex.GAME_DATA.adventureResult.Count; k++)
		{
			EffectManager.GetInstance().StartParticle(atRewardSlot[k].particle_mod);
		}
		for (int j = 0; j < lormevex.GAME_DATA.adventureResult.Count; j++)
		{
			atRewardSlot[j].pnlChest.gameObject.SetActive(false);
		}
		btnTab.gameObject.SetActive(false);
		lblName.text = TextDatas.ADVENTURE_RESULT_TITLE;
		btnClose.gameObject.SetActive(true);
		for (int i = 0; i < lormevex.GAME_DATA.adventureResult.Count; i++)
		{
			string val = lormevex.GAME_DATA.adventureResult[i].val;
			RewardSlot reward = atRewardSlot[i];
			reward.lblName.lineWidth = 150;
			reward.lblName.text = string.Empty;
			// "0" marks a count not yet written: types that keep it get "*count" from val after
			// the switch, while types that clear lblCnt show no count.
			reward.lblCnt.text = "0";
			reward.pnlBg.spriteName = "bg_result_2";
			reward.gameObject.SetActive(true);
			reward.pnlBg.gameObject.SetActive(true);
			// Cleared only for a rune with a count, where the rune slot already shows the stone,
			// so the generic icon stays hidden.
			bool isIconView = true;
			switch (lormevex.GAME_DATA.adventureResult[i].type)
			{
			case "LIFE":
				reward.lblName.text = TextDatas.LIFE;
				reward.pnlIcon.spriteName = "icon_result_life";
				break;
			case "MONEY":
				reward.lblName.text = TextDatas.MONEY;
				reward.pnlIcon.spriteName = "icon_result_gold";
				break;
			case "GOLD":
				reward.lblName.text = TextDatas.GOLD;
				reward.pnlIcon.spriteName = "icon_result_ruby";
				break;
			case "ITM1":
				reward.lblName.text = TextDatas.ITEM_NAME_0;
				reward.pnlIcon.spriteName = "ITM1";
				break;
			case "ITM2":
				reward.lblName.text = TextDatas.ITEM_NAME_2;
				reward.pnlIcon.spriteName = "ITM2";
				break;
			case "ITM3":
				reward.lblName.text = TextDatas.ITEM_NAME_1;
				reward.pnlIcon.spriteName = "ITM3";
				break;
			case "ITM4":
				reward.lblName.text = TextDatas.ITEM_NAME_3;
				reward.pnlIcon.spriteName = "ITM4";
				break;
			case "RIDE":
			case "LP":
				// Removing while iterating by index shifts the next result into this index, so
				// the index is stepped back to visit that result next.
				lormevex.GAME_DATA.adventureResult.Remove(lormevex.GAME_DATA.adventureResult[i]);
				i--;
				continue;
			case "ACC":
				atRuneSlot[i].SetData(val, "TYPE_LIST_ALL_ACC");
				atRuneSlot[i].gameObject.SetActive(true);
				reward.lblName.text = string.Empty;
				if (PlayerInfo.GetInstance().accessoryDataDic.dic.ContainsKey(val))
				{
					reward.lblName.text = PlayerInfo.GetInstance().accessoryDataDic.dic[val].m_name;
				}
				reward.lblCnt.text = string.Empty;
				break;
			case "FOSSIL":
				atRuneSlot[i].SetData(val, "TYPE_LIST_ALL_FOSSIL");
				atRuneSlot[i].gameObject.SetActive(true);
				atRuneSlot[i].lblLevel.text = "[ffffff]Lv.1[-]";
				reward.lblName.text = string.Empty;
				if (lormevex.GAME_DATA.fossilDatas.ContainsKey(val))
				{
					reward.lblName.text = TextDatas.GetInstance().FOSSIL_NAMES[val];
				}
				reward.lblCnt.text = string.Empty;
				if (lormevex.GAME_DATA.fossilDatas.ContainsKey(val) && lormevex.GAME_DATA.fossilDatas[val].level > 1)
				{
					// Builds the list across results, e.g. fossils a at index 0 and b at index 1,
					// both above level 1, give "a,b"; index 0 or an empty list starts a new list.
					if (i != 0 && fossilLevelup != string.Empty)
					{
						fossilLevelup = fossilLevelup + "," + val;
					}
					else
					{
						fossilLevelup = val;
					}
				}
				break;
			case "WEAPON":
				atRuneSlot[i].SetData(val, "TYPE_LIST_ALL_MAGIC");
				atRuneSlot[i].gameObject.SetActive(true);
				reward.lblName.text = string.Empty;
				if (PlayerInfo.GetInstance().magicDataDic.dic.ContainsKey(val))
				{
					reward.lblName.text = PlayerInfo.GetInstance().magicDataDic.dic[val].m_name;
				}
				reward.lblCnt.text = string.Empty;
				break;
			case "AGEAR":
				atRuneSlot[i].SetData(val, "TYPE_LIST_ALL_ANCIENT");
				atRuneSlot[i].gameObject.SetActive(true);
				reward.lblName.text = string.Empty;
				if (PlayerInfo.GetInstance().ancientDataDic.dic.ContainsKey(val))
				{
					reward.lblName.text = PlayerInfo.GetInstance().ancientDataDic.dic[val].m_name;
				}
				reward.lblCnt.text = string.Empty;
				break;
			case "RUNE":
				atRuneSlot[i].gameObject.SetActive(true);
				// A value of the form "id*count" shows the stone by id and leaves only the count
				// in val; the "0" marker then writes it, e.g. "id*3" shows "*3".
				if (val.Split('*').Length > 1 && val.Split('*')[0] != string.Empty)
				{
					isIconView = false;
					atRuneSlot[i].SetData(val.Split('*')[0], "TYPE_LIST_ALL_RUNESTONE");
					reward.lblName.text = TextDatas.GetInstance().RUNESTONE_NAMES[lormevex.GAME_DATA.runeStoneDatas[val.Split('*')[0]].type];
					val = val.Split('*')[1];
				}
				else
				{
					atRuneSlot[i].SetData(val, "TYPE_LIST_ALL_RUNESTONE");
					reward.lblName.text = TextDatas.GetInstance().RUNESTONE_NAMES[lormevex.GAME_DATA.runeStoneDatas[val].type];
					reward.lblCnt.text = string.Empty;
				}
				break;
			case "PETTICKET":
				reward.pnlIcon.spriteName = "icon_result_petticket_PRM";
				reward.lblName.text = string.Empty;
				// Tickets read "code*count": the code picks the icon and name only when a name
				// exists for it, and the count goes to val either way.
				if (val.Split('*').Length > 1 && val.Split('*')[0] != string.Empty)
				{
					if (TextDatas.GetInstance().REWARD_ITEM_NAMES.ContainsKey("PETTICKET_" + val.Split('*')[0]))
					{
						reward.pnlIcon.spriteName = "icon_result_petticket_" + val.Split('*')[0];
						reward.lblName.text = TextDatas.GetInstance().REWARD_ITEM_NAMES["PETTICKET_" + val.Split('*')[0]];
					}
					val = val.Split('*')[1];
				}
				break;
			case "CHARTICKET":
				reward.pnlIcon.spriteName = "icon_result_charticket_PRM";
				reward.lblName.text = string.Empty;
				if (val.Split('*').Length > 1 && val.Split('*')[0] != string.Empty)
				{
					if (TextDatas.GetInstance().REWARD_ITEM_NAMES.ContainsKey("CHARTICKET_" + val.Split('*')[0]))
					{
						reward.pnlIcon.spriteName = "icon_result_charticket_" + val.Split('*')[0];
						reward.lblName.text = TextDatas.GetInstance().REWARD_ITEM_NAMES["CHARTICKET_" + val.Split('*')[0]];
					}
					val = val.Split('*')[1];
				}
				break;
			case "POWDER":
				reward.lblName.text = TextDatas.POWDER;
				reward.pnlIcon.spriteName = "icon_result_magic";
				break;
			case "CP":
				reward.lblName.text = TextDatas.CP;
				reward.pnlIcon.spriteName = "icon_result_cp";
				break;
			case "AP":
				// AP rewards replace the popup title with fixed text that has "AP" filled in,
				// while the slot name stays empty.
				lblName.text = string.Format("{0}를 획득 하였습니다.", "AP");
				reward.lblName.text = string.Empty;
				reward.pnlIcon.spriteName = "icon_Mreward_07_M";
				break;
			case "PET":
			case "PRMPET":
			case "BSTPET":
			case "PETLIST":
				// Only the first comma-separated part is used; a "*count" suffix writes the count
				// at y -90, so the generic count step below is skipped.
				val = val.Split(',')[0];
				atPetSlot[i].gameObject.SetActive(true);
				atPetSlot[i].isSelect = false;
				atPetSlot[i].isClick = false;
				atPetSlot[i].EnableButton(false);
				atPetSlot[i].btnChkpetD.gameObject.SetActive(false);
				atPetSlot[i].btnChkpetE.gameObject.SetActive(false);
				if (val.Split('*').Length > 1 && val.Split('*')[0] != string.Empty)
				{
					atPetSlot[i].SetSlotData(PlayerInfo.GetInstance().GetPetData(val.Split('*')[0]));
					val = val.Split('*')[1];
					reward.lblCnt.text = string.Format("*{0}", UIManager.GetCommaScore(Convert.ToInt64(val)));
					reward.lblCnt.transform.localPosition = new Vector3(reward.lblCnt.transform.localPosition.x, -90f, reward.lblCnt.transform.localPosition.z);
				}
				else
				{
					atPetSlot[i].SetSlotData(PlayerInfo.GetInstance().GetPetData(val));
					reward.lblCnt.text = string.Empty;
				}
				break;
			case "CHARACTER":
				atCharSlot[i].gameObject.SetActive(true);
				// Box rewards look up the local user's stored character by key and show nothing if
				// it is missing; other results carry "type,level,grade" in val.
				if (isStageBox || isBossBox)
				{
					if (lormevex.GAME_DATA.localUser.characterData.ContainsKey(val))
					{
						CharacterData characterData = new CharacterData();
						characterData.type = lormevex.GAME_DATA.localUser.characterData[val].type;
						characterData.level = int.Parse(lormevex.GAME_DATA.localUser.characterData[val].level);
						characterData.grade = lormevex.GAME_DATA.localUser.characterData[val].grade;
						characterData.altasIndex = CharacterAbillityDatasDic.Instance.list[val].altasIndex;
						atCharSlot[i].setData(characterData, true);
					}
				}
				else
				{
					string[] vals = val.Split(',');
					CharacterData characterData = new CharacterData();
					characterData.type = vals[0];
					characterData.level = Convert.ToInt32(vals[1]);
					characterData.grade = vals[2];
					characterData.altasIndex = CharacterAbillityDatasDic.Instance.list[vals[0]].altasIndex;
					atCharSlot[i].setData(characterData, true);
				}
				reward.lblCnt.text = string.Empty;
				// The reward slot is hidden so that only the character panel shows for this
				// result.
				reward.gameObject.SetActive(false);
				break;
			}
			if (reward.lblCnt.text == "0")
			{
				reward.lblCnt.text = string.Format("*{0}", UIManager.GetCommaScore(Convert.ToInt64(val)));
				reward.lblCnt.transform.localPosition = new Vector3(reward.lblCnt.transform.localPosition.x, -27f, reward.lblCnt.transform.localPosition.z);
				reward.pnlIcon.gameObject.SetActive(isIconView);
				reward.pnlIcon.MakePixelPerfect();
				reward.pnlIcon.transform.localPosition = new Vector3(reward.pnlIcon.transform.localPosition.x, reward.pnlIcon.transform.localPosition.y, -0.05f);
			}
			// Rewards with a name get the bg_result_1 background; unnamed ones keep bg_result_2.
			if (reward.lblName.text != string.Empty)
			{
				reward.pnlBg.spriteName = "bg_result_1";
			}
			// Any TweenScale from an earlier reveal is removed first, so each reveal adds exactly
			// one bounce tween to the slot.
			if (tranSlot[i].gameObject.GetComponent<TweenScale>() != null)
			{
				UnityEngine.Object.Destroy(tranSlot[i].gameObject.GetComponent<TweenScale>());
			}
			TweenScale tween = tranSlot[i].gameObject.AddComponent<TweenScale>();
			tween.from = new Vector3(1f, 0.95f, 1f);
			tween.method = UITweener.Method.BounceIn;
			tween.to = Vector3.one;
			tween.duration = 0.7f;
			tween.Play(true);
		}
		// Clearing the shared list uses up the results, so a later Open returns early unless new
		// results or a rune id arrive.
		lormevex.GAME_DATA.adventureResult.Clear();
		yield break;
	}

	/// <summary>
	/// SetBox turns the explorer title back on, so this switch lasts only until the next box open.
	/// </summary>
	public void ChangeTitle_buy()
	{
		pnlTitle_explorer.SetActive(false);
		pnlTitle_buy.SetActive(true);
	}

	private void OnClose(GameObject go)
	{
		base.gameObject.SetActive(false);
		// The level-up popup receives every fossil id collected during the reveal, and the list is
		// reset afterward so the next reveal starts empty.
		if (fossilLevelup != string.Empty)
		{
			UIManager.GetInstance().popupFindRuneStone.popupFossilLevelup.Open(fossilLevelup, false);
		}
		fossilLevelup = string.Empty;
		if (isBossBox)
		{
			UIManager.GetInstance().popupResult.CheckPopupStart();
		}
		// An AP box popup is destroyed on close rather than hidden, so each one serves a single
		// result.
		if (isAPBox)
		{
			UnityEngine.Object.DestroyObject(base.gameObject);
		}
	}
}
