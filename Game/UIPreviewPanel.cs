/*
 * Shows a read-only preview of another player's character, vehicle, pets and equipment, plus
 * ranking stats, in a panel whose layout depends on the ranking category in type. Open copies the
 * option strings and picks fields out of them by fixed index. It feeds those fields to
 * charPreview, then calls RefreshDetailInfo, which reads cached detail data for the target or asks
 * NetworkManager for it. The Magic, Bless and Skill buttons open sub-popups that lazily clone slot
 * prefabs from other UIManager popups and fill them from the same options list, so Open must run
 * before any of them. The vec3 field is scratch space reused across methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPreviewPanel : MonoBehaviour
{

	public CharacterPerview								charPreview;
	public UILabel										lblName;
	public UIButton										btnClose;
	public UIButton										btnMagic;
	public UIButton										btnBless;
	public UIButton										btnSkill;
	public UISprite										pnlTitle;
	/// <summary>
	/// Ranking category set by Open; RefreshDetailInfo checks it for STAGE, CLANS, CHAMPIONSHIP and
	/// TOP100, and any other value reads the classic data set.
	/// </summary>
	[HideInInspector]public string 								type;
	[HideInInspector]public string 								targetId;
	[HideInInspector]public string								targetName;
	public UIButton										btn_gift;

	public UILabel										lblScoreClassic;
	public UILabel										lblScoreChamp;
	public UILabel										lblMedalNum1;
	public UILabel										lblMedalNum2;
	public UILabel										lblMedalNum3;
	public UILabel										lblWRGroup;
	public UILabel										lblDow;
	public UILabel										lblBossdefeat;
	public UILabel										lblNotVER;
	public UILabel										lblBestScoreTxt;
	public UISprite										pnlClass;
	public UISprite										spDow;
	public UISprite										spClan;
	public UISprite[]									spLine;
	public UISprite[]									spMedal;
	bool												m_isAdventure = false;

	public GameObject popup;
	public GameObject goBossdefeat;
	public GameObject goLock;
	public Transform tranTotalScore;
	public Transform tranBg;
	public Transform tranDetailBtns;
	public Transform	tranPreviewBg;

	#region DETAIL POPUP
	CharacterData 					cd;
	PetData							pd;
	P_AccessoryData					ad;
	MagicData						md;
	/// <summary>
	/// Detail record for the target, looked up again on each RefreshDetailInfo; null while the
	/// matching dictionary has no entry for targetId.
	/// </summary>
	ToC_DETAILFRIENDDATA data;
	/// <summary>
	/// Scratch integer, used as a parse target in SetMagicPopup and as the loop index in
	/// OnClickSkill.
	/// </summary>
	int num;
	Vector3 vec3;
	/// <summary>
	/// Split buffers shared by GetBlessText, GetMagicText and OnClickSkill; each call overwrites
	/// them.
	/// </summary>
	string[] arystr1, arystr2;
	/// <summary>
	/// Copy of the list passed to Open; Open and the popup handlers read fixed indexes from it, so
	/// those positions must stay in step with the list's layout.
	/// </summary>
	List<string> options;
	string									charIdx;
	string									charType;
	string									charGrade;
	int										charLevel;
	string									charCode;

	string									vehicleType;
	int										vehicleLevel;

	string									petCode;
	string 									petCode2;
	string									runeStone;
	string									acc;
	string									magic;
	string 									ancient;

	[Header("DETAIL POPUP")]
	UIPopupCharInfo						popupCharInfo;
	public GameObject					popupBless;
	public GameObject					popupMagic;
	public GameObject					goBless1, goBless2, goBless3;
	public GameObject					goMagic1, goMagic2;
	public UILabel						lblBless1, lblBless2, lblBless3;
	public UILabel						lblMagic1, lblMagic2;
	public UIButton						btnMagicOk, btnBlessOk;

	/// <summary>
	/// Cloned from the relic bag's equipped slot on the first Bless click, then reused.
	/// </summary>
	RuneStoneSlot	rsSlot1, rsSlot2, rsSlot3;
	/// <summary>
	/// Cloned from the change-pet popup's slot prefab on the first Magic click, then reused.
	/// </summary>
	PetSlot			petSlot1, petSlot2;
	#endregion

	/// <summary>
	/// Rescales and moves the preview panels and display anchors once, so the CharacterPerview fits
	/// this panel's layout; goLock starts hidden.
	/// </summary>
	void Awake()
	{
		vec3 = new Vector3();
		//중앙무대
		vec3.x = 0.9f;
		vec3.y = 0.9f;
		vec3.z = 1f;
		charPreview.pnlRuneStone.transform.parent.localScale = vec3;
		charPreview.pnlAccessory.transform.parent.localScale = vec3;
		charPreview.pnlMagicweapon.transform.parent.localScale = vec3;
		vec3.x = 105f;
		vec3.y = 110f;
		vec3.z = 0f;
		charPreview.displayPlayer.transform.localPosition = vec3;
		vec3.z = 1f;
		// The vehicle keeps the player's x and y but sits at z 1.
		charPreview.displayVehicle.transform.localPosition = vec3;
		vec3.x = 280f;
		vec3.z = -10.1f;
		charPreview.displayPetLand.transform.localPosition = vec3;
		vec3.x = 260f;
		vec3.y = 250f;
		vec3.z = -9.01f;
		charPreview.displayPetSky.transform.localPosition = vec3;
		//우측정렬
		vec3.x = -180f;
		vec3.y = -10f;
		vec3.z = 0f;
		charPreview.pnlRuneStone.transform.parent.localPosition = vec3;
		vec3.x = -90f;
		charPreview.pnlAccessory.transform.parent.localPosition = vec3;
		vec3.x = 0f;
		charPreview.pnlMagicweapon.transform.parent.localPosition = vec3;

		goLock.SetActive(false);
	}

	#region OPEN

	/// <summary>
	/// Shows the panel for one target. options_p must hold at least 30 entries, because indexes up
	/// to 26 are read here and up to 29 by OnClickBless.
	/// </summary>
	public void Open(string name_p, List<string> options_p, string id_p, string type_p, bool isAdventure = false)
	{
		// The info popup is cloned once and parented beside goLock, so it overlays the preview;
		// Init runs only for that clone.
		if(popupCharInfo == null)
		{
			popupCharInfo = ((GameObject)Instantiate(UIManager.GetInstance().popupChangeChar.charInfo.gameObject )).GetComponent<UIPopupCharInfo>();

			popupCharInfo.transform.parent = goLock.transform.parent;
			vec3.x = 360f;
			vec3.y = -100f;
			vec3.z = -400f;
			popupCharInfo.transform.localPosition = vec3;
			popupCharInfo.Init();
		}
		// Each open starts with all three sub-popups hidden, even if one was left open for a
		// previous target.
		popupCharInfo.gameObject.SetActive(false);

		popupBless.SetActive(false);
		popupMagic.SetActive(false);

		targetName = name_p;
		targetId = id_p;
		type = type_p;
		m_isAdventure = isAdventure;

		// A same-sized list of empty strings is built and then filled entry by entry, so options
		// is a separate list from the caller's.
		options = new List<string>();

		for(int i=0; i<options_p.Count; i++)
		{
			options.Add(string.Empty);
		}

		for(int i=0; i<options.Count && i<options_p.Count; i++)
		{
			options[i] = options_p[i];
		}
		
		gameObject.SetActive(true);
		btn_gift.gameObject.SetActive(false);
		// Each handler is removed before it is added, so repeated opens leave one subscription per
		// button.
		UIEventListener.Get(btnClose.gameObject).onClick -= OnClickClose;
		UIEventListener.Get(btnClose.gameObject).onClick += OnClickClose;
		UIEventListener.Get(btnMagic.gameObject).onClick -= OnClickMagic;
		UIEventListener.Get(btnMagic.gameObject).onClick += OnClickMagic;
		UIEventListener.Get(btnBless.gameObject).onClick -= OnClickBless;
		UIEventListener.Get(btnBless.gameObject).onClick += OnClickBless;
		UIEventListener.Get(btnSkill.gameObject).onClick -= OnClickSkill;
		UIEventListener.Get(btnSkill.gameObject).onClick += OnClickSkill;
		UIEventListener.Get(btnBlessOk.gameObject).onClick -= OnClickBlessOk;
		UIEventListener.Get(btnBlessOk.gameObject).onClick += OnClickBlessOk;
		UIEventListener.Get(btnMagicOk.gameObject).onClick -= OnClickMagicOk;
		UIEventListener.Get(btnMagicOk.gameObject).onClick += OnClickMagicOk;
		lblName.text = UIManager.GetShortID(name_p);

		charIdx			= options[0];
		charGrade		= options[9];
		charType		= options[8];
		charLevel = Util.GetInt(options[3]);

		vehicleType		= options[1];
		vehicleLevel = Util.GetInt(options[4]);

		petCode			= options[2];
		petCode2 = options[6];
		runeStone		= options[7];
		acc				= options[10];
		magic			= options_p[12];
		ancient			= options_p[26];
		// A non-empty ancient value is cut down to the integer after its first underscore, e.g.
		// X_007 becomes 7; a value without an underscore throws.
		if(ancient != string.Empty)
		{
			ancient = int.Parse(ancient.Split('_')[1]).ToString();
		}

		pnlTitle.spriteName = "user_info_text";

		PetData pd = PlayerInfo.GetInstance().GetPetDataforType(petCode);
		PetData pd2 = PlayerInfo.GetInstance().GetPetDataforType(petCode2);
		charCode = "CHAR" + charType;

		// Falls back to CHAR1 at grade D when the type and grade pair is not enabled, so an
		// unknown type still shows a default character.
		if(!CharacterAbillityDatasDic.Instance.enableCharecter(charCode, charGrade))
		{
			charCode = "CHAR1";
			charGrade = "D";
		}

		// Keeps only the part after the first underscore, e.g. M_5 gives 5; with no underscore
		// magic becomes null, which later shows the first bless placeholder instead of a slot.
		if(magic.Split('_').Length > 1)
		{
			magic = options_p[12].Split('_')[1];
		}
		else
		{
			magic = null;
		}
		charPreview.Init(charCode, charGrade, vehicleType, pd, pd2, runeStone, acc, magic, ancient);
		charPreview.RefreshDisplay();

		RefreshDetailInfo();

		vec3.x =1.2f;
		vec3.y = 1.2f;
		vec3.z = 1f;

		charPreview.displayPlayer.transform.localScale = vec3;
		charPreview.displayVehicle.transform.localScale = vec3;
		charPreview.displayPetLand.transform.localScale = vec3;
		charPreview.displayPetSky.transform.localScale = vec3;
		
		// An empty entry at index 20 shows lblNotVER and hides the Bless, Magic and Skill buttons;
		// a non-empty one does the reverse.
		if(options[20] == string.Empty)
		{
			lblNotVER.gameObject.SetActive(true);
			
			btnBless.gameObject.SetActive(false);
			btnMagic.gameObject.SetActive(false);
			btnSkill.gameObject.SetActive(false);
			
		}
		else
		{
			lblNotVER.gameObject.SetActive(false);
			
			btnBless.gameObject.SetActive(true);
			btnMagic.gameObject.SetActive(true);
			btnSkill.gameObject.SetActive(true);
			
		}
		
		// Clan rankings never offer the Magic popup, overriding the branch above.
		if(type == "CLANS")
		{
			btnMagic.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Scrolls the background left 2 units per frame and snaps it back to 0 once x drops below
	/// -357, e.g. -356 moves to -358 and is reset to 0; the speed depends on frame rate.
	/// </summary>
	public void Update()
	{
		vec3 = tranPreviewBg.localPosition;
		vec3.x-= 2f;
		if(vec3.x < -357)
			vec3.x = 0f;
		tranPreviewBg.localPosition = vec3;
	}

	/// <summary>
	/// Lays out the stats area for the current type, then fills it from cached detail data, or,
	/// when nothing is cached, requests it from the server and leaves the placeholder values.
	/// Nothing happens when btn_gift is null.
	/// </summary>
	public void RefreshDetailInfo()
	{
		// Medal counts start at 0, so a missing G, S or B entry shows as zero.
		int wrGold = 0;
		int wrSilver = 0;
		int wrBronze = 0;

		lblBestScoreTxt.text = "최고점수 :";
		spClan.alpha = 0f;
		if(btn_gift != null)
		{
			// Stage and clan rankings hide the medal and class row and shrink the background;
			// other types show them and use the taller layout.
			if(type == "STAGE" || type == "CLANS")
			{
				spDow.alpha = 0f;
				spLine[0].alpha = 0f;
				spLine[1].alpha = 0f;
				spLine[2].alpha = 0f;
				pnlClass.alpha = 0f;
				lblMedalNum1.text = string.Empty;
				lblMedalNum2.text = string.Empty;
				lblMedalNum3.text = string.Empty;
				spMedal[0].gameObject.SetActive( false);
				spMedal[1].gameObject.SetActive( false);
				spMedal[2].gameObject.SetActive( false);
				lblDow.text = string.Empty;
				lblScoreChamp.text = string.Empty;

				lblScoreClassic.text = TextDatas.REVIEW_INFO2;
				goBossdefeat.SetActive(false);

				vec3 = tranBg.transform.localScale;
				vec3.y = 450;
				tranBg.transform.localScale = vec3;

				vec3 = tranDetailBtns.transform.localPosition;
				vec3.y = 47;
				tranDetailBtns.transform.localPosition = vec3;

				vec3 = tranTotalScore.transform.localPosition;
				vec3.y = 5f;
				tranTotalScore.transform.localPosition = vec3;

				// Clans reuse the stage layout but swap the score text and caption.
				if(type == "CLANS")
				{
					lblScoreClassic.text = TextDatas.REVIEW_INFO3;
					lblBestScoreTxt.text = "최고공헌도 :";
				}
			}
			else
			{
				lblDow.text = string.Empty;
				spDow.alpha = 0f;
				spLine[0].alpha = 1f;
				spLine[1].alpha = 1f;
				spLine[2].alpha = 1f;
				pnlClass.alpha = 1f;
				spMedal[0].gameObject.SetActive( true);
				spMedal[1].gameObject.SetActive( true);
				spMedal[2].gameObject.SetActive( true);

				lblScoreClassic.text = TextDatas.REVIEW_INFO1;

				goBossdefeat.SetActive(true);
				lblBossdefeat.text = "0";

				
				vec3 = tranBg.transform.localScale;
				vec3.y = 495;
				tranBg.transform.localScale = vec3;
				
				vec3 = tranDetailBtns.transform.localPosition;
				vec3.y = 0;
				tranDetailBtns.transform.localPosition = vec3;
				
				vec3 = tranTotalScore.transform.localPosition;
				vec3.y = -27f;
				tranTotalScore.transform.localPosition = vec3;
			}

			data = null;
			// Each type reads its own dictionary; STAGE picks the day-8 table unless the first
			// adventure tab is active.
			switch(type)
			{
			case "CHAMPIONSHIP" :
			case "TOP100" :
				lormevex.GAME_DATA.champFriendDatas.TryGetValue(targetId, out data);
				break;
			case "STAGE" :
				if(!UIManager.GetInstance().rankingTitle.isAdvTab1)
				{
					lormevex.GAME_DATA.stageDow8FriendDatas.TryGetValue(targetId, out data);
				}
				else
				{
					lormevex.GAME_DATA.stageFriendDatas.TryGetValue(targetId, out data);
				}
				break;
			case "CLANS" :
				lormevex.GAME_DATA.clansFriendDatas.TryGetValue(targetId, out data);
				break;
			default :
				lormevex.GAME_DATA.classicFriendDatas.TryGetValue(targetId, out data);
				break;
			}

			if(data == null)
			{
				// The request names STAGE_DOW8 for the day-8 stage view, mirroring the table
				// choice above.
				if(type == "STAGE" && !UIManager.GetInstance().rankingTitle.isAdvTab1)
				{
					NetworkManager.GetInstance().SendDetailUserInfo(targetId, "STAGE_DOW8");
				}					
				else
				{
					NetworkManager.GetInstance().SendDetailUserInfo(targetId, type);
				}
			}
			else
			{
				btn_gift.gameObject.SetActive(false);

				if(type == "STAGE")
				{
					// stageDOW carries the day number from its fourth character on, e.g. ABC3
					// gives sprite icon_adventuremode_03 and index 2 into TYPE_DAY_CHAR and
					// ADVENTURE_PLACE.
					if( (data.stageDOW != null) && (data.stageBestScore != null))
					{
						vec3 = spDow.transform.parent.localPosition;
						vec3.x = 125;
						spDow.transform.parent.localPosition = vec3;

						spDow.alpha = 1f;
						spDow.spriteName = "icon_adventuremode_0" + data.stageDOW.Substring(3);
						lblDow.transform.localScale = new Vector3(23, 23, 1);

						lblDow.text = TextDatas.GetInstance().CHAR_NAMES[PlayerInfo.GetInstance().TYPE_DAY_CHAR[int.Parse(data.stageDOW.Substring(3))-1]] + TextDatas.TEXT_OF + "\n" + TextDatas.ADVENTURE_PLACE[int.Parse(data.stageDOW.Substring(3))-1];

						lblScoreChamp.text = UIManager.GetStrScore(long.Parse(data.stageBestScore), false, false);

						// The day-8 view replaces the sprite and text with the fixed index 7; the
						// score is set the same way in both cases.
						if(!UIManager.GetInstance().rankingTitle.isAdvTab1)
						{
							spDow.spriteName = "icon_adventuremode_08";
							lblDow.text = TextDatas.GetInstance().CHAR_NAMES[PlayerInfo.GetInstance().TYPE_DAY_CHAR[7]] + TextDatas.TEXT_OF + "\n" + TextDatas.ADVENTURE_PLACE[7];
							lblScoreChamp.text = UIManager.GetStrScore(long.Parse(data.stageBestScore), false, false);
						}
					}
				}
				else if(type == "CLANS")
				{
					// Clans use stageDOW as a camp sprite suffix rather than a day number, and the
					// boss icon comes from the global tbTwBossType.
					if( (data.stageBestScore != null) && (data.stageBestOpts != null))
					{
						vec3 = spDow.transform.parent.localPosition;
						vec3.x = 175;
						spDow.transform.parent.localPosition = vec3;
						
						if(!string.IsNullOrEmpty( data.stageDOW ) )
						{
							spClan.alpha = 1f;
							spClan.spriteName = "icon_camp_" + data.stageDOW;
							spClan.MakePixelPerfect();
						}

						if(!string.IsNullOrEmpty( lormevex.GAME_DATA.tbTwBossType ))
						{
							spDow.alpha = 1f;
							spDow.spriteName = "icon_camp_boss" + lormevex.GAME_DATA.tbTwBossType;
						}
						lblDow.transform.localScale = new Vector3(23, 23, 1);
						
						lblDow.text = string.Empty;
						
						lblScoreChamp.text = UIManager.GetStrScore(long.Parse(data.stageBestScore), false, false);
					}
				}

				else
				{
					lblBossdefeat.text = UIManager.GetStrScore(data.bossDefeat, false, false);
					lblScoreChamp.text = UIManager.GetStrScore(data.wrBestScore, false, false);

					// wrMedalData is a comma-separated list of KEY:value pairs, e.g.
					// CLASS:A,G:3,S:1 sets class A, gold 3 and silver 1 and leaves bronze 0;
					// unknown keys are ignored, and a known key without a colon throws.
					string[] mediDatas = data.wrMedalData.Split(',');
					string strClass = null;
					string strDesc = string.Empty;
					for(int i=0; i<mediDatas.Length; i++)
					{
						string[] strData = mediDatas[i].Split(':');
						switch(strData[0])
						{
						case "CLASS":
							strClass = strData[1];
							break;
						case "G":
							// A non-numeric count leaves the value 0, since TryParse writes 0 when
							// it fails.
							int.TryParse(strData[1], out wrGold);
							break;
						case "S":
							int.TryParse(strData[1], out wrSilver);
							break;
						case "B":
							int.TryParse(strData[1], out wrBronze);
							break;
						case "DESC":
							strDesc = strData[1];
							break;
						}
					}
					
					lblMedalNum1.text = string.Format(TextDatas.NUM, UIManager.GetCommaScore(wrGold));
					lblMedalNum2.text = string.Format(TextDatas.NUM, UIManager.GetCommaScore(wrSilver));
					lblMedalNum3.text = string.Format(TextDatas.NUM, UIManager.GetCommaScore(wrBronze));

					pnlClass.gameObject.SetActive(true);
					// Class letters D, C, B, A, S, L and T map to sprites 01 to 06 and s07; any
					// other class, or none, hides the class icon.
					switch(strClass)
					{
					case "D":
						pnlClass.spriteName = "btn_csg_01";
						break;
					case "C":
						pnlClass.spriteName = "btn_csg_02";
						break;
					case "B":
						pnlClass.spriteName = "btn_csg_03";
						break;
					case "A":
						pnlClass.spriteName = "btn_csg_04";
						break;
					case "S":
						pnlClass.spriteName = "btn_csg_05";
						break;
					case "L":
						pnlClass.spriteName = "btn_csg_06";
						break;
					case "T":
						pnlClass.spriteName = "btn_csg_s07";
						break;
					default:
						pnlClass.gameObject.SetActive(false);
						break;
					}
					pnlClass.MakePixelPerfect();

					// The best distance is appended in colour markup only when it is non-zero.
					if(data.wrBestDist != 0)
						lblScoreChamp.text += "\n[763012](" + UIManager.GetCommaScore(data.wrBestDist) + "m)";
				}
			}
		}

	}
	#endregion
	
	void OnGift(GameObject go)
	{
		UISystemPopup.OpenPopupShopGiftGold(targetId, targetName);
	}
	
	#region 버튼 이벤트
	
	public void OnClickClose(GameObject go = null)
	{
		Close();
	}
	
	void Close()
	{
		gameObject.SetActive(false);
	}
	
	public void OnClickMagicOk(GameObject obj)
	{
		popupMagic.SetActive(false);
		goLock.SetActive(false);
	}
	public void OnClickBlessOk(GameObject obj)
	{
		popupBless.SetActive(false);
		goLock.SetActive(false);
	}

	/// <summary>
	/// Shows the magic popup under goLock with both rows reset to their placeholders, then fills
	/// the pets 0.1 seconds later; the slots have their selection and check buttons hidden when
	/// created.
	/// </summary>
	public void OnClickMagic(GameObject obj)
	{
		if(petSlot1 == null)
		{
			petSlot1 = (PetSlot)Instantiate(UIManager.GetInstance().popupChangePet.slotPrefab);
			petSlot1.transform.parent = popupMagic.transform;
			vec3.x = 163;
			vec3.y = -25;
			vec3.z = -10;
			petSlot1.transform.localPosition = vec3;
			
			petSlot1.btnSelectPet.gameObject.SetActive(false);
			petSlot1.btnChkpetE.gameObject.SetActive(false);
			petSlot1.btnChkpetD.gameObject.SetActive(false);
			
		}
		if(petSlot2 == null)
		{
			petSlot2 = (PetSlot)Instantiate(UIManager.GetInstance().popupChangePet.slotPrefab);
			petSlot2.transform.parent = popupMagic.transform;
			vec3.x = 163;
			vec3.y = -235;
			vec3.z = -11;
			petSlot2.transform.localPosition = vec3;
			
			petSlot2.btnSelectPet.gameObject.SetActive(false);
			petSlot2.btnChkpetE.gameObject.SetActive(false);
			petSlot2.btnChkpetD.gameObject.SetActive(false);
			
		}
		popupMagic.SetActive(true);
		goLock.SetActive(true);
		
		lblMagic1.text = string.Empty;
		goMagic1.SetActive(true);
		petSlot1.gameObject.SetActive(false);
		
		lblMagic2.text = string.Empty;
		goMagic2.SetActive(true);
		petSlot2.gameObject.SetActive(false);
		
		// Invoke calls SetMagicPopup by name, so renaming that method silently stops the rows
		// being filled.
		Invoke("SetMagicPopup", 0.1f);
	}
	
	/// <summary>
	/// Row one comes from petCode2 with options 22 and 25, row two from petCode with options 21 and
	/// 24; a row stays a placeholder when its pet code is empty.
	/// </summary>
	void SetMagicPopup()
	{
		if(!string.IsNullOrEmpty(petCode2))
		{
			goMagic1.SetActive(false);
			petSlot1.gameObject.SetActive(true);
			
			lblMagic1.text = GetMagicText(options[22]);
			
			pd = PlayerInfo.GetInstance().GetPetDataforType(petCode2);
			// exp is replaced only when the entry parses; otherwise the looked-up pet data keep
			// their own exp.
			if(int.TryParse(options[25], out num))
				pd.exp = num;	
			petSlot1.SetSlotData(pd);
		}
		
		if(!string.IsNullOrEmpty(petCode))
		{
			goMagic2.SetActive(false);
			petSlot2.gameObject.SetActive(true);
			
			lblMagic2.text = GetMagicText(options[21]);
			
			pd = PlayerInfo.GetInstance().GetPetDataforType(petCode);
			if(int.TryParse(options[24], out num))
				pd.exp = num;	
			petSlot2.SetSlotData(pd);
		}
	}
	
	/// <summary>
	/// Fills up to three slots: magic from options 14, 23 and 16, ancient from 29, 27 and 28, and
	/// the accessory from 17 and 18; each empty code shows its placeholder instead.
	/// </summary>
	public void OnClickBless(GameObject obj)
	{
		
		lblBless1.text = string.Empty;
		lblBless2.text = string.Empty;
		lblBless3.text = string.Empty;
		if(rsSlot1 == null)
		{
			rsSlot1 = (RuneStoneSlot)Instantiate(UIManager.GetInstance().popupRelicBag.equippedMainAcc);
			rsSlot1.transform.parent = popupBless.transform;
			vec3.x = 116;
			vec3.y = 23f;
			vec3.z = -10f;
			rsSlot1.transform.localPosition = vec3;
			
			rsSlot1.spAdventureEquip.gameObject.SetActive(false);
			rsSlot1.spAdventureSetting.gameObject.SetActive(false);
			rsSlot1.pnlCheck.gameObject.SetActive(false);
		}
		if(rsSlot2 == null)
		{
			rsSlot2 = (RuneStoneSlot)Instantiate(UIManager.GetInstance().popupRelicBag.equippedMainAcc);
			rsSlot2.transform.parent = popupBless.transform;
			vec3.x = 116;
			vec3.y = -118;
			vec3.z = -11;
			rsSlot2.transform.localPosition = vec3;
			
			rsSlot2.spAdventureEquip.gameObject.SetActive(false);
			rsSlot2.spAdventureSetting.gameObject.SetActive(false);
			rsSlot2.pnlCheck.gameObject.SetActive(false);
		}
		if(rsSlot3 == null)
		{
			rsSlot3 = (RuneStoneSlot)Instantiate(UIManager.GetInstance().popupRelicBag.equippedMainAcc);
			rsSlot3.transform.parent = popupBless.transform;
			vec3.x = 116;
			vec3.y = -262;
			vec3.z = -12;
			rsSlot3.transform.localPosition = vec3;
			
			rsSlot3.spAdventureEquip.gameObject.SetActive(false);
			rsSlot3.spAdventureSetting.gameObject.SetActive(false);
			rsSlot3.pnlCheck.gameObject.SetActive(false);
		}
		
		if(string.IsNullOrEmpty(magic))
		{
			goBless1.SetActive(true);
			rsSlot1.gameObject.SetActive(false);
		}
		else
		{
			goBless1.SetActive(false);
			rsSlot1.gameObject.SetActive(true);
			md = new MagicData();
			md.lv = int.Parse(options[14]);
			if(!string.IsNullOrEmpty(options[23]))
				md.m_grade = (MagicData.GRADE)System.Enum.Parse(typeof(MagicData.GRADE), options[23]);
			md.code = int.Parse(magic);
			rsSlot1.SetMagicData(md, false);
			lblBless1.text = GetBlessText(options[16]);
		}
		
		if(string.IsNullOrEmpty(ancient))
		{
			goBless2.SetActive(true);
			rsSlot2.gameObject.SetActive(false);
		}
		else
		{
			goBless2.SetActive(false);
			rsSlot2.gameObject.SetActive(true);
			md = new MagicData();
			md.lv = int.Parse(options[29]);
			if(!string.IsNullOrEmpty(options[27]))
				md.m_grade = (MagicData.GRADE)System.Enum.Parse(typeof(MagicData.GRADE), options[27]);
			md.code = int.Parse(ancient);
			rsSlot2.SetMagicData(md, true);
			lblBless2.text = GetBlessText(options[28]);
		}
		
		if(string.IsNullOrEmpty(acc))
		{
			goBless3.SetActive(true);
			rsSlot3.gameObject.SetActive(false);
		}
		else
		{
			goBless3.SetActive(false);
			rsSlot3.gameObject.SetActive(true);
			ad = new P_AccessoryData();
			ad.g = options[17];
			ad.t = int.Parse(acc);
			rsSlot3.SetAccessoryData(ad);
			lblBless3.text = GetBlessText(options[18]);
		}
		
		popupBless.SetActive(true);
		goLock.SetActive(true);
	}
	
	/// <summary>
	/// Joins the bless text of each non-empty code in a ;-separated list with newlines, e.g. a;b
	/// gives text(a), a newline, then text(b); an empty first entry leaves a leading newline.
	/// </summary>
	string GetBlessText(string vstr)
	{
		arystr1 = vstr.Split(';');
		vstr = string.Empty;
		for (int j = 0; j < arystr1.Length; j++)
		{
			if(!string.IsNullOrEmpty(arystr1[j]))
			{
				if(j != 0) vstr += "\n";
				vstr += PlayerInfo.GetInstance().magicDataDic.getBlessText(arystr1[j], false);
			}
		}
		return vstr;
	}
	
	/// <summary>
	/// Unlike GetBlessText, adds a newline before every entry after the first even when it is
	/// empty, so a;;b gives three lines with the middle one blank.
	/// </summary>
	string GetMagicText(string vstr)
	{
		arystr1 = vstr.Split(';');
		vstr = string.Empty;
		for (int j = 0; j < arystr1.Length; j++)
		{
			if(j != 0) vstr += "\n";
			if(!string.IsNullOrEmpty(arystr1[j]))
			{
				vstr += PlayerInfo.GetInstance().petDatasDic.getPerkText(arystr1[j], false);
			}
		}
		return vstr;
	}
	
	/// <summary>
	/// Builds a CharacterData from the values stored by Open and the skill list in options 19, then
	/// shows it in the info popup's skill view with the second title and the exp bar hidden.
	/// </summary>
	public void OnClickSkill(GameObject obj)
	{
		cd = new CharacterData();
		cd.type = charType;
		cd.code = charCode;
		cd.grade = charGrade;
		cd.level = charLevel;		
		// Skill entries are type-grade pairs joined by ;, e.g. 4-S;7-B sets skill_Type 4 and 7 and
		// skill_Grade 2 and 0; entries without a dash are skipped but keep their position, an
		// unknown grade letter leaves that grade unchanged, and the entry count must fit
		// skill_Type.
		arystr1 = options[19].Split(';');
		for(num=0; num<arystr1.Length; num++)
		{
			arystr2 =  arystr1[num].Split('-');
			if(arystr2.Length >1)
			{
				cd.skill_Type[num] = int.Parse(arystr2[0]);
				switch(arystr2[1])
				{
				case "S":
					cd.skill_Grade[num] = 2;
					break;
				case "A":
					cd.skill_Grade[num] = 1;
					break;
				case "B":
					cd.skill_Grade[num] = 0;
					break;
				}
			}
		}
		
		CharacterAbillityDatasDic.Instance.setData(cd);
		popupCharInfo.setCharInfo(cd, UIPopupCharInfo.INFOTYPE.SKILL);
		popupCharInfo.objTitle2.SetActive(false);
		popupCharInfo.gameObject.SetActive(true);
		popupCharInfo.lblExp.transform.parent.gameObject.SetActive(false);
	}
	
	#endregion
}
