/*
 * Shows the detail popup for one card, whether a character, a skill card or a summon, and decides
 * which action buttons are usable. `setCharInfo` is the single renderer: it fills the slot,
 * experience bar, equipment icons and skill rows from a `CharacterData`, using the list mode
 * reported by `popupChangeChar` and the chosen `INFOTYPE`. The click handlers send enchant,
 * compose and assign to `popupChangeChar`. Sell, extract and lock first show a confirmation popup
 * and then call `NetworkManager`. The `*Complete` methods are called after an operation finishes;
 * they re-render the card and swap in a success title and effects.
 */
using UnityEngine;
using Holoville.HOTween;

public class UIPopupCharInfo : MonoBehaviour
{
	/// <summary>
	/// `INFO` is the normal card view and `SKILL` shows the skill rows. `SKILL_BACK` is the skill
	/// view opened from the info view's skill button, so closing it goes back to `INFO` instead of
	/// hiding the popup.
	/// </summary>
	public enum INFOTYPE
	{
		INFO,
		SKILL,
		SKILL_BACK,
	}
	
	/// <summary>
	/// The view mode from the last `setCharInfo` call. It is read by `OnCloseCharInfo` and reused
	/// by `CompleteLock` to redraw the same view.
	/// </summary>
	private INFOTYPE infoType;
	/// <summary>
	/// The card passed to the last `setCharInfo` call. The lock handlers use its `id` to look up
	/// the user's copy and read its current `islock` flag.
	/// </summary>
	private CharacterData viewCD;

	public UIPanel panels;
	public UIPanel btns;
	
	public GameObject objTitle1;
	public GameObject objTitle2;

	public UISprite uiTitle;
	public UISprite infoTitle;

	public CharSlot charInfoSlot;
	
	public UILabel lblcharInfoText;
	public UILabel lblcharInfoInfo;
	
	public UIButton btnCloseInfo;
	public UIButton btnSelectMain;
	public UIButton btnSelectSub;

	[Header("BUTTON")]
	public UIButton btnOpenEnchant;
	public UIButton btnOpenCompose;
	public UIButton btnOpenSell;
	public UIButton btnOpenSkill;
	public UIButton btnOpenExtract;
	public UIButton btnOpenAssign;
	public UIButton btnOpenSkillInfo;
	
	/// <summary>
	/// Each of these objects pairs with the button of the same suffix. Most of `setCharInfo` shows
	/// exactly one of the two, so the object stands in wherever the action isn't offered. Some
	/// branches hide both.
	/// </summary>
	public GameObject objOpenEnchant;
	public GameObject objOpenCompose;
	public GameObject objOpenSell;
	public GameObject objOpenSkill;
	public GameObject objOpenExtract;
	public GameObject objOpenAssign;

	[Header("CHARACTER BUTTON")]
	public UIButton btnCRTlock;
	public UIButton btnCRTenchant;
	public UIButton btnCRTsell;
	public UIButton btnCRTcompose;
		  
	public GameObject objCRTenchant;
	public GameObject objCRTsell;
	public GameObject objCRTcompose;
	
	[Header("LEFT SLOT")]
	public UILabel lblExp;
	public UISlider sliExp;
	public UILabel lblName;

	public ParticleSystem psEnchant;
	public ParticleSystem psCompose;

	[Header("CHARACTER TYPE")]
	public GameObject runeStoneSlot0;
	public GameObject runeStoneSlot1;
	public GameObject accSlot0;
	public GameObject accSlot1;
	public GameObject magicSlot;
	public UISprite[] spRuneStoneSlotArr;
	public UISprite spAccSlot0;
	public UISprite spAccSlot1;
	public UISprite spMagicSlot;

	[Header("SKILL")]
	public UILabel[] Lblskills;
	public UISprite[] SprSkills;
	public UISprite[] SprGrades;
	public UIButton[] BtnSkills;
	public UISprite[] SprBgs;
	public UILabel InfoComent;

	/// <summary>
	/// Scratch vector for the read-modify-write of a `localPosition`, since a transform's position
	/// can't be edited one component at a time in place.
	/// </summary>
	private Vector3 vec3;
	
	/// <summary>
	/// Wires every button to its handler. It must run before the popup takes clicks. It expects
	/// `BtnSkills` to hold at least three entries.
	/// </summary>
	public void Init()
	{
		UIEventListener.Get (btnCloseInfo.gameObject).onClick = OnCloseCharInfo;
		UIEventListener.Get (btnSelectMain.gameObject).onClick = OnSelectMainChar;
		UIEventListener.Get (btnSelectSub.gameObject).onClick = OnSelectSubChar;
		
		UIEventListener.Get (btnOpenEnchant.gameObject).onClick = OnOpenEnchant;
		UIEventListener.Get (btnOpenCompose.gameObject).onClick = OnOpenCompose;
		UIEventListener.Get (btnOpenSell.gameObject).onClick = OnOpenSell;

		UIEventListener.Get (btnCRTenchant.gameObject).onClick = OnOpenEnchant;
		UIEventListener.Get (btnCRTcompose.gameObject).onClick = OnOpenCompose;
		UIEventListener.Get (btnCRTsell.gameObject).onClick = OnOpenSell;
		UIEventListener.Get (btnCRTlock.gameObject).onClick = ClickLock;

		UIEventListener.Get (btnOpenSkill.gameObject).onClick = OnOpenSkill;
		UIEventListener.Get (btnOpenSkillInfo.gameObject).onClick = OnOpenSkillInfo;
		UIEventListener.Get (btnOpenExtract.gameObject).onClick = OnOpenExtract;
		UIEventListener.Get (btnOpenAssign.gameObject).onClick = OnOpenAssign;
		
		UIEventListener.Get (BtnSkills[0].gameObject).onClick = OnClickSkillSlot1;
		UIEventListener.Get (BtnSkills[1].gameObject).onClick = OnClickSkillSlot2;
		UIEventListener.Get (BtnSkills[2].gameObject).onClick = OnClickSkillSlot3;

		// Shrinks the container three levels above the first rune-stone sprite, which also holds
		// the accessory and magic icons positioned in `setCharInfo`.
		spRuneStoneSlotArr[0].transform.parent.parent.parent.localScale = new Vector3(0.9f, 0.9f, 1);
	}

	/// <summary>
	/// Closing from compose, assign or skill-compose mode returns to the card list first. A
	/// `SKILL_BACK` view then falls back to the info view, while any other view hides the popup.
	/// </summary>
	private void OnCloseCharInfo(GameObject go)
	{
		if (UIManager.GetInstance().popupChangeChar.GetMode() == "modecompose" || UIManager.GetInstance().popupChangeChar.GetMode() == "modeassign" || UIManager.GetInstance().popupChangeChar.GetMode() == "modeaskillcompose")
		{
			// `OnOpenAssignPopup` clears the name label, so closing the assign-skill picker does
			// not reopen the list.
			if (lblName.text != string.Empty)
				UIManager.GetInstance().popupChangeChar.OpenCardList();
		}

		if (infoType == INFOTYPE.SKILL_BACK)
		{
			setCharInfo(charInfoSlot.cd, INFOTYPE.INFO);
		}
		else
			gameObject.SetActive(false);
	}

	/// <summary>
	/// Redraws every part of the popup for `cd` in the given mode. The later steps override the
	/// earlier ones: grade and mode first set the sell, enchant and compose pairs, then card-type
	/// ranges move or hide them, and finally a non-`INFO` mode hides them all and shows the skill
	/// rows. Any edit must respect that order.
	/// </summary>
	public void setCharInfo(CharacterData cd, INFOTYPE it = INFOTYPE.INFO)
	{
		infoType = it;
		
		viewCD = cd;
		
		// Makes sure the character-info popup and its parent are active before their children are
		// filled in.
		UIManager.GetInstance ().popupChangeChar.charInfo.transform.parent.gameObject.SetActive (true);
		UIManager.GetInstance ().popupChangeChar.charInfo.gameObject.SetActive (true);

		lblName.text = TextDatas.GetInstance().CHAR_NAMES[cd.code];
		
		charInfoSlot.setData(cd, true);
		
		// The info text comes from the slot just filled by `setData`, so that call must come
		// first.
		lblcharInfoInfo.text = charInfoSlot.getCardText (-1);
		lblcharInfoText.text = string.Empty;
		
		bool isMax = false;

		// 레벨
		int exp = charInfoSlot.cd.exp;
		// Walks the grade's level table, subtracting each threshold while the remaining experience
		// covers it, with a cap at level 5. For a table of [0, 100, 200] and 150 exp: 150 ≥ 0
		// gives level 0 with 150 left, 150 ≥ 100 gives level 1 with 50 left, and 50 < 200 stops
		// the walk, so the bar shows 50/200 = 0.25 and "Lv.1". This level is used only for display
		// here.
		int level = -1;
		int[] levels = lormevex.GAME_DATA.charLevelDatas [charInfoSlot.cd.grade];
		if (UIManager.GetInstance ().popupChangeChar.GetMode () != "modebook")
		{
			for (int j=0; j<levels.Length; j++)	
			{
				if (exp < levels [j]) 
					break;

				if (5 <= level)
					break;

				exp -= levels [j];
				level ++;
			}
		}
		else
		{
			level = 5;
		}

		if (level < 0) 
		{
			// Experience below the first threshold leaves the level at −1, which is shown as an
			// empty bar at level 0.
			sliExp.sliderValue = 0;
			level = 0;
			exp = 0;
		} 
		else if (level >= 5 || cd.grade == "L")
		{
			// Level 5 or grade "L" counts as max; `isMax` then later hides enchant in the default
			// branch.
			if(sliExp != null)
				sliExp.sliderValue = 1;
			
			lblExp.text = "MAX";
			isMax = true;
		} 
		else 
		{
			// The bar fraction is the leftover experience over the next threshold, `levels[level +
			// 1]`.
			sliExp.sliderValue = (float)exp / (float)levels [level + 1];
			lblExp.text = "Lv."+ level;
		}

		sliExp.gameObject.SetActive (true);
		
		vec3 = btnOpenSell.transform.localPosition;
		vec3.y = -9;
		btnOpenSell.transform.localPosition = vec3;
		vec3 = objOpenSell.transform.localPosition;
		vec3.y = -9;
		objOpenSell.transform.localPosition = vec3;
		
		if (cd.grade == "S")
		{
			btnOpenCompose.gameObject.SetActive (false);
			objOpenCompose.SetActive (true);
		}
		else
		{
			btnOpenCompose.gameObject.SetActive (true);
			objOpenCompose.SetActive (false);
		}
		
		// Book mode disables sell, enchant and compose. Otherwise grade "L" may be sold but not
		// enchanted, and enchant or compose mode offers neither.
		if (UIManager.GetInstance ().popupChangeChar.GetMode () == "modebook") // 도감
		{
			btnOpenSell.gameObject.SetActive (false);
			objOpenSell.SetActive (true);
			
			btnOpenEnchant.gameObject.SetActive (false);
			objOpenEnchant.SetActive (true);
			
			btnOpenCompose.gameObject.SetActive (false);
			objOpenCompose.SetActive (true);		
		}
		else if (charInfoSlot.cd.grade == "L")
		{
			btnOpenSell.gameObject.SetActive (true);
			objOpenSell.SetActive (false);
			
			btnOpenEnchant.gameObject.SetActive (false);
			objOpenEnchant.SetActive (true);
		}
		else if (UIManager.GetInstance ().popupChangeChar.GetMode () == "modeenchant" || UIManager.GetInstance ().popupChangeChar.GetMode () == "modecompose")
		{
			btnOpenSell.gameObject.SetActive (false);
			objOpenSell.SetActive (true);

			btnOpenEnchant.gameObject.SetActive (false);
			objOpenEnchant.SetActive (true);
		}
		else 
		{
			// In the remaining modes, the current main and relay-ready characters can't be sold.
			if (charInfoSlot.cd.id != PlayerInfo.GetInstance ().type && charInfoSlot.cd.id != PlayerInfo.GetInstance ().relayReadyCharacter)
			{
				btnOpenSell.gameObject.SetActive (true);
				objOpenSell.SetActive (false);
			}
			else
			{
				btnOpenSell.gameObject.SetActive (false);
				objOpenSell.SetActive (true);
			}
			
			// A maxed card can't be enchanted further.
			if (isMax)
			{
				btnOpenEnchant.gameObject.SetActive(false);
				objOpenEnchant.SetActive(true);
			}
			else
			{
				btnOpenEnchant.gameObject.SetActive(true);
				objOpenEnchant.SetActive(false);
			}
		}
		
		enabledEquipButton ();

		// The key for the equipped-item lookups is "CHAR" plus the card's `bloodType`. An item
		// code of 0 means nothing is equipped in that slot.
		string charCode = "CHAR" + cd.bloodType;
		
		// Acc1
		int accCode = PlayerInfo.GetInstance().accessoryDataDic.getAccessoryCharacter(charCode, true);
		if (accCode != 0)
		{
			accSlot0.gameObject.SetActive(true);
			// `{0:00}` pads the code to two digits, so code 7 gives "relicItem07".
			spAccSlot0.spriteName = string.Format("relicItem{0:00}", accCode);
		}
		else
		{
			accSlot0.gameObject.SetActive(false);
		}
		
		// Acc2
		accCode = PlayerInfo.GetInstance().accessoryDataDic.getAccessoryCharacter(charCode, false);
		if (accCode != 0)
		{
			accSlot1.gameObject.SetActive(true);
			spAccSlot1.spriteName = string.Format("relicItem{0:00}", accCode);
		}
		else
		{
			accSlot1.gameObject.SetActive(false);
		}
		
		// Magic
		int magicCode = PlayerInfo.GetInstance().magicDataDic.getMagicCharacter(charCode);
		if (magicCode != 0)
		{
			magicSlot.gameObject.SetActive(true);
			spMagicSlot.spriteName = string.Format("magicWeapon{0:00}", magicCode);
		}
		else
		{
			magicSlot.gameObject.SetActive(false);
		}

		// Rune
		System.Collections.Generic.List<string> listRuneStoneCode = new System.Collections.Generic.List<string>();
		CharacterAbillityDatasDic.Instance.getRuneStoneCodeByCharacterCode(cd, listRuneStoneCode);

		// The rune icons take the first positions, 43 units apart, and the two accessory icons and
		// the magic icon shift right by one step per rune shown. With no runes both rune slots are
		// hidden; with three or more, nothing here changes.
		switch (listRuneStoneCode.Count)
		{
		case 0:
			runeStoneSlot0.gameObject.SetActive(false);
			runeStoneSlot1.gameObject.SetActive(false);
			break;
		case 1:
			runeStoneSlot0.gameObject.SetActive(true);
			runeStoneSlot1.gameObject.SetActive(false);
			
			// The rune sprite name is the rune code with "3" appended.
			spRuneStoneSlotArr[0].spriteName = listRuneStoneCode[0] + "3";
			accSlot0.transform.localPosition = new Vector3(43, 0, 0);
			accSlot1.transform.localPosition = new Vector3(86, 0, 0);
			magicSlot.transform.localPosition = new Vector3(129, 0, 0);
			break;
		case 2:
			runeStoneSlot0.gameObject.SetActive(true);
			runeStoneSlot1.gameObject.SetActive(true);
			spRuneStoneSlotArr[0].spriteName = listRuneStoneCode[0] + "3";
			spRuneStoneSlotArr[1].spriteName = listRuneStoneCode[1] + "3";
			accSlot0.transform.localPosition = new Vector3(86, 0, 0);
			accSlot1.transform.localPosition = new Vector3(129, 0, 0);
			magicSlot.transform.localPosition = new Vector3(172, 0, 0);
			break;
		default:
			break;
		}

		// Hides skill, extract, assign, skill-info and lock before the type checks below turn on
		// only the ones that apply.
		btnOpenSkill.gameObject.SetActive (false);
		objOpenSkill.gameObject.SetActive (false);
		btnOpenExtract.gameObject.SetActive (false);
		objOpenExtract.gameObject.SetActive (false);
		btnOpenAssign.gameObject.SetActive (false);
		objOpenAssign.gameObject.SetActive (false);
		btnOpenSkillInfo.gameObject.SetActive (false);
		btnCRTlock.transform.parent.gameObject.SetActive (false);

		if (int.Parse (cd.type) < 90)
		{
			if (infoType == INFOTYPE.INFO)
			{
				btnCRTlock.transform.parent.gameObject.SetActive (true);
			}

			if (cd.grade == "S" || cd.grade == "A" || cd.grade == "B")
			{
				if (UIManager.GetInstance().popupChangeChar.GetMode () != "modebook")
				{
					btnOpenSkill.gameObject.SetActive (true);
					btnOpenExtract.gameObject.SetActive (true);
				}
				else
				{
					objOpenSkill.gameObject.SetActive (true);				
					objOpenExtract.gameObject.SetActive (true);				
				}
			}
			else
			{
				objOpenSkill.gameObject.SetActive (true);				
				objOpenExtract.gameObject.SetActive (true);				
			}
			
			// Copies the enchant, compose and sell states decided above onto the character-row
			// buttons, then hides the original pairs so only the character-row ones show.
			objCRTenchant.SetActive (objOpenEnchant.activeSelf);
			btnCRTenchant.gameObject.SetActive (btnOpenEnchant.gameObject.activeSelf);
			objCRTcompose.SetActive (objOpenCompose.activeSelf);
			btnCRTcompose.gameObject.SetActive (btnOpenCompose.gameObject.activeSelf);
			objCRTsell.SetActive (objOpenSell.activeSelf);
			btnCRTsell.gameObject.SetActive (btnOpenSell.gameObject.activeSelf);
			objOpenEnchant.SetActive (false);
			btnOpenEnchant.gameObject.SetActive (false);
			objOpenCompose.SetActive (false);
			btnOpenCompose.gameObject.SetActive (false);
			objOpenSell.SetActive (false);
			btnOpenSell.gameObject.SetActive (false);

			// lock
			if (infoType == INFOTYPE.INFO)
			{
				if (UIManager.GetInstance().popupChangeChar.GetMode () != "modebook")
				{
					// A locked card (`islock` "1") loses compose, sell and extract. The lock
					// button's sprite reflects the flag, but is changed only while that button is
					// active in the hierarchy.
					if (lormevex.GAME_DATA.localUser.characterData[cd.id].islock == "1")
					{
						objCRTcompose.SetActive (true);				
						btnCRTcompose.gameObject.SetActive (false);
						objCRTsell.SetActive (true);				
						btnCRTsell.gameObject.SetActive (false);
						objOpenExtract.gameObject.SetActive (true);				
						btnOpenExtract.gameObject.SetActive (false);
						
						if (btnCRTlock != null && btnCRTlock.gameObject.activeInHierarchy)
							btnCRTlock.gameObject.GetComponentInChildren<UISprite>().spriteName = "btn_lock_l";
					}
					else
					{
						if (btnCRTlock != null && btnCRTlock.gameObject.activeInHierarchy)
							btnCRTlock.gameObject.GetComponentInChildren<UISprite>().spriteName = "btn_lock_l_disable";
					}
				}
			}
		}		
		
		// Types above 90 have no experience bar, enchant, compose or main/sub selection. Type
		// exactly 90 matches neither this branch nor the one below 90.
		if (int.Parse (cd.type) > 90) 
		{
			lblExp.text = string.Empty;
			
			sliExp.gameObject.SetActive (false);
			
			btnOpenEnchant.gameObject.SetActive (false);
			objOpenEnchant.SetActive (false);
			btnOpenCompose.gameObject.SetActive (false);
			objOpenCompose.SetActive (false);

			btnSelectMain.gameObject.SetActive (false);
			btnSelectSub.gameObject.SetActive (false);
			
			// For types 91–100 the sell pair moves up to y = 153. The reset near the top of this
			// method moves it back for the next card.
			if (int.Parse(cd.type) <= 100)
			{
				vec3 = btnOpenSell.transform.localPosition;
				vec3.y = 153;
				btnOpenSell.transform.localPosition = vec3;
				vec3 = objOpenSell.transform.localPosition;
				vec3.y = 153;
				objOpenSell.transform.localPosition = vec3;
			}
		}

		if (int.Parse (cd.type) > 100) 
		{
			btnOpenEnchant.gameObject.SetActive (false);
			objOpenEnchant.SetActive (false);
			btnOpenCompose.gameObject.SetActive (false);
			objOpenCompose.SetActive (false);
			
			if (UIManager.GetInstance().popupChangeChar.GetMode () == "modebook") // 도감
			{
				objOpenAssign.gameObject.SetActive (true);
				objOpenCompose.SetActive (true);
			}
			else
			{
				btnOpenCompose.gameObject.SetActive (true);
				btnOpenAssign.gameObject.SetActive (true);
			}

			if (cd.skill_Type != null && cd.skill_Type.Length > 0 && TextDatas.GetInstance ().CHAR_NAMES.ContainsKey ("SKILL" + cd.skill_Type [0]))
				lblName.text = TextDatas.GetInstance ().CHAR_NAMES ["SKILL" + cd.skill_Type [0]];
		}

		// The button panel is shown in every mode except book mode.
		btns.gameObject.SetActive (UIManager.GetInstance ().popupChangeChar.GetMode () != "modebook");

		InfoComent.text = string.Empty;
		infoTitle.spriteName = "text_cardinfo";
		infoTitle.MakePixelPerfect ();

		// All skill buttons start hidden and disabled; `OnOpenAssignPopup` re-enables them after
		// this method returns.
		int i=0;
		for (; i<BtnSkills.Length; i++)
		{
			BtnSkills[i].isEnabled = false;
			BtnSkills[i].gameObject.SetActive (false);
		}

		// In skill modes every action pair is hidden, only the skill-info button remains, and the
		// info text is cleared to make room for the skill rows.
		if (infoType != INFOTYPE.INFO)
		{
			btnOpenEnchant.gameObject.SetActive (false);
			objOpenEnchant.SetActive (false);
			btnOpenCompose.gameObject.SetActive (false);
			objOpenCompose.SetActive (false);
			btnSelectMain.gameObject.SetActive (false);
			btnSelectSub.gameObject.SetActive (false);
			btnOpenAssign.gameObject.SetActive (false);
			objOpenAssign.gameObject.SetActive (false);
			btnOpenExtract.gameObject.SetActive (false);
			objOpenExtract.gameObject.SetActive (false);
			btnOpenSkill.gameObject.SetActive (false);
			objOpenSkill.gameObject.SetActive (false);
			btnOpenSkillInfo.gameObject.SetActive (true);

			lblcharInfoInfo.text = string.Empty;

			// The visible skill rows follow the grade: S shows three, A shows the first two, B
			// only the first, and any other grade shows none.
			for (i=0; i<BtnSkills.Length; i++)
			{	
				if (cd.grade == "A" && i == 2)
					continue;

				if (cd.grade == "B" && i > 0)
					continue;

				if (cd.grade != "A" && cd.grade != "B" && cd.grade != "S")
					continue;

				BtnSkills[i].gameObject.SetActive (true);

				// A skill type of −1 marks an empty slot, shown with the placeholder icon, a
				// no-skill message and disabled backgrounds.
				if (cd.skill_Type[i] == -1)
				{
					SprSkills[i].spriteName = "img_AvatarSkill_00";
					Lblskills[i].text = "부여된 스킬이 없습니다.";
					SprBgs[i].spriteName = "img_skillinfo2_disable";
					// Each row has two background sprites: index `i` and index `i + 3`.
					SprBgs[i+3].spriteName = "img_skillinfo1_disable";
					SprGrades[i].gameObject.SetActive (false);
				}
				else
				{
					SprSkills[i].spriteName = string.Format("img_AvatarSkill_{0:00}", (int)cd.skill_Type[i]);
					Lblskills[i].text = charInfoSlot.GetSkillText(ref cd, i);
					
					SprGrades[i].gameObject.SetActive (true);

					// Skill grade 0, 1 and 2 map to the B, A and S class badges; any other value
					// leaves the badge sprite unchanged.
					switch ((int)cd.skill_Grade[i])
					{
					case 0:
						SprGrades[i].spriteName = "ch_class_B";
						break;
					case 1:
						SprGrades[i].spriteName = "ch_class_A";
						break;
					case 2:
						SprGrades[i].spriteName = "ch_class_S";
						break;
					default:
						break;
					}

					SprBgs[i].spriteName = "img_skillinfo2";
					SprBgs[i+3].spriteName = "img_skillinfo1";
				}
			}
		}
	}

	/// <summary>
	/// Hides main/sub selection in book mode or when the shown card is already the main or
	/// relay-ready character. The check compares `CharacterData` references returned by
	/// `GetCharacterData`.
	/// </summary>
	void enabledEquipButton()
	{
		PlayerInfo playerInfo = PlayerInfo.GetInstance ();

		if (UIManager.GetInstance().popupChangeChar.GetMode() == "modebook" || charInfoSlot.cd == playerInfo.GetCharacterData(playerInfo.type) || charInfoSlot.cd == playerInfo.GetCharacterData(playerInfo.relayReadyCharacter))
		{
			btnSelectMain.gameObject.SetActive(false);
			btnSelectSub.gameObject.SetActive(false);
		}
		else
		{
			btnSelectMain.gameObject.SetActive(true);
			btnSelectSub.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Makes this card the main character (`PlayerInfo.type`), returns to the card list and sends
	/// the equip data to the server.
	/// </summary>
	void OnSelectMainChar(GameObject go)
	{
		gameObject.SetActive(false);
		PlayerInfo.GetInstance().type = charInfoSlot.cd.id;
		UIManager.GetInstance ().popupChangeChar.OpenCardList ();
		NetworkManager.GetInstance().SendEquapData();
	}	

	/// <summary>
	/// The same as the main-character path, but assigns the card as the relay-ready character.
	/// </summary>
	void OnSelectSubChar(GameObject go)
	{
		gameObject.SetActive(false);
		PlayerInfo.GetInstance().relayReadyCharacter = charInfoSlot.cd.id;
		UIManager.GetInstance ().popupChangeChar.OpenCardList ();
		NetworkManager.GetInstance().SendEquapData();
	}	

	void OnOpenEnchant(GameObject go)
	{
		UIManager.GetInstance().popupChangeChar.OpenEnchant (charInfoSlot.cd);
	}

	/// <summary>
	/// Types above 100 go straight to compose. Other cards need `cd.level` of at least 5 and a
	/// grade other than "L" or "S", or else a cannot-compose popup is shown.
	/// </summary>
	void OnOpenCompose(GameObject go)
	{
		// summon
		if (int.Parse (charInfoSlot.cd.type) > 100)
		{
			DoOpneCompose();
			return;
		}

		if (charInfoSlot.cd.level >= 5 && charInfoSlot.cd.grade != "L" && charInfoSlot.cd.grade != "S")
		{
			// A card placed in an adventure or clan setting slot first gets an alert, and
			// composing continues only through the `DoOpneCompose` callback after it closes. The
			// final flag is false for adventure and true for clan.
			if (UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("C", charInfoSlot.cd.id, string.Empty))
			{
				UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.CHAR, UIManager.ADV_TYPE2.COMBINE, new UISystemPopup.ExcuteAfterClose(DoOpneCompose), false);
			}
			else if (UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot("C", charInfoSlot.cd.id))
			{
				UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.CHAR, UIManager.ADV_TYPE2.COMBINE, new UISystemPopup.ExcuteAfterClose(DoOpneCompose), true);
			}
			else
			{
				DoOpneCompose();
			}
		}
		else
		{
			UISystemPopup.OpenPopup (string.Empty, TextDatas.POPUP_CANT_COMPOSE_CHARACTER_BY_LEVEL, "ok");
		}
	}

	/// <summary>
	/// Public so it can be passed as the after-close callback of the alert, and also called
	/// directly.
	/// </summary>
	public void DoOpneCompose()
	{
		UIManager.GetInstance().popupChangeChar.OpenCompose (charInfoSlot.cd);
	}

	/// <summary>
	/// Sell is guarded by the same adventure/clan alert as compose, with `DoSell` as the
	/// continuation.
	/// </summary>
	void OnOpenSell(GameObject go)
	{				
		if (UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("C", charInfoSlot.cd.id, string.Empty))
		{
			UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.CHAR, UIManager.ADV_TYPE2.SELL, new UISystemPopup.ExcuteAfterClose(DoSell), false);
		}
		else if (UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot("C", charInfoSlot.cd.id))
		{
			UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.CHAR, UIManager.ADV_TYPE2.SELL, new UISystemPopup.ExcuteAfterClose(DoSell), true);
		}
		else
		{
			DoSell();
		}
	}

	/// <summary>
	/// Asks for confirmation with the price looked up by grade in `characterSellPrice`. `Sell` runs
	/// only through the confirm callback.
	/// </summary>
	public void DoSell()
	{
		UISystemPopup.OpenPopup (string.Empty, lormevex.Shop.characterSellPrice[charInfoSlot.cd.grade] + "골드에\n카드를 판매하시겠습니까?", "ok_cancel", new UISystemPopup.ExcuteAfterClose (Sell));
	}
	
	/// <summary>
	/// Sends the sell request for the shown card's `id`.
	/// </summary>
	void Sell()
	{
		NetworkManager.GetInstance().SendSellCharacter(charInfoSlot.cd.id);
	}

	/// <summary>
	/// Redraws the same card in the skill view that returns to the info view on close.
	/// </summary>
	void OnOpenSkill(GameObject go)
	{
		setCharInfo (charInfoSlot.cd, INFOTYPE.SKILL_BACK);
	}

	void OnOpenSkillInfo(GameObject go)
	{
		UIManager.GetInstance ().popupDungeonbox.Open (UIPopupDungeonBox.noticePopupType.EXPLAIN_SKILL);
	}

	/// <summary>
	/// Extract uses the same adventure/clan guard, then a confirmation popup, before `Extract`
	/// sends the request.
	/// </summary>
	void OnOpenExtract(GameObject go)
	{
		if (UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("C", charInfoSlot.cd.id, string.Empty))
		{
			UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.CHAR, UIManager.ADV_TYPE2.EXTRACT, new UISystemPopup.ExcuteAfterClose(DoExtract), false);
		}
		else if (UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot("C", charInfoSlot.cd.id))
		{
			UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.CHAR, UIManager.ADV_TYPE2.EXTRACT, new UISystemPopup.ExcuteAfterClose(DoExtract), true);
		}
		else
		{
			DoExtract();
		}
	}

	/// <summary>
	/// The popup warns that the extracted card disappears and that S grade or higher yields one
	/// skill card of the same grade.
	/// </summary>
	void DoExtract()
	{
		UISystemPopup.OpenPopup (string.Empty, "[00FFFF]*추출한 캐릭터 카드는 사라집니다.*[-]\n\nS등급 이상 캐릭터 카드를 추출하면\n동일 등급 스킬 카드 1장을\n획득 할 수 있어요.", "extract_cancel", new UISystemPopup.ExcuteAfterClose (Extract));
	}
	
	void Extract()
	{
		NetworkManager.GetInstance().SendExtractSkillCard(charInfoSlot.cd.id);
	}

	void OnOpenAssign(GameObject go)
	{
		UIManager.GetInstance().popupChangeChar.OpenAssign (charInfoSlot.cd);
	}

	/// <summary>
	/// The three skill-slot clicks forward to `popupChangeChar` with a null object.
	/// </summary>
	public void OnClickSkillSlot1(GameObject go)
	{
		UIManager.GetInstance().popupChangeChar.OnClickSkillSlot1 (null);
	}

	public void OnClickSkillSlot2(GameObject go)
	{
		UIManager.GetInstance().popupChangeChar.OnClickSkillSlot2 (null);
	}

	public void OnClickSkillSlot3(GameObject go)
	{
		UIManager.GetInstance().popupChangeChar.OnClickSkillSlot3 (null);
	}

	/// <summary>
	/// Shows the first title object and the button panel, then renders the skill view.
	/// `setCharInfo` still sets the button panel from the current mode.
	/// </summary>
	public void OnCardListSkill(CharacterData cd)
	{
		objTitle1.SetActive (true);
		objTitle2.SetActive (false);				
		
		btns.gameObject.SetActive (true);
		
		setCharInfo (cd, INFOTYPE.SKILL);
	}

	/// <summary>
	/// Turns the skill view into a picker for choosing which skill to replace. It must run after
	/// `setCharInfo`, because that call disables every skill button and refills the name, rune,
	/// accessory and magic slots that this method then clears.
	/// </summary>
	public void OnOpenAssignPopup(CharacterData cd)
	{
		setCharInfo (cd, INFOTYPE.SKILL);

		// Enables one button per entry in `skill_Type`, which needs at least that many entries in
		// `BtnSkills`. Rows hidden by grade stay hidden.
		for (int i=0; i<cd.skill_Type.Length; i++)
			BtnSkills[i].isEnabled = true;
		
		// An empty name also stops `OnCloseCharInfo` from reopening the card list.
		lblName.text = string.Empty;
		InfoComent.text = "변경할 스킬을 선택해 주세요.";
		infoTitle.spriteName = "text_skillassign";
		infoTitle.MakePixelPerfect ();
		
		runeStoneSlot0.gameObject.SetActive(false);
		runeStoneSlot1.gameObject.SetActive(false);
		accSlot0.gameObject.SetActive(false);
		accSlot1.gameObject.SetActive(false);
		magicSlot.gameObject.SetActive(false);
		
		btnOpenSkillInfo.gameObject.SetActive (false);
	}

	/// <summary>
	/// Shows the card stored under `skillCompleteKey` with the extract-success title, the compose
	/// particles and the synthesis sound.
	/// </summary>
	public void extractComplete()
	{
		setCharInfo (PlayerInfo.GetInstance ().GetCharacterData (lormevex.GAME_DATA.skillCompleteKey), INFOTYPE.INFO);

		objTitle1.SetActive (false);
		objTitle2.SetActive (true);

		uiTitle.spriteName = "text_extractsuccess";
		uiTitle.MakePixelPerfect ();

		// The button panel is hidden after `setCharInfo`, because that call turns it back on
		// outside book mode.
		btns.gameObject.SetActive (false);

		psCompose.Play ();
		psEnchant.Stop ();
		
		SoundManager.GetInstance ().card_synthesis.PlaySound ();
	}

	public void combineSkillComplete()
	{
		setCharInfo (PlayerInfo.GetInstance ().GetCharacterData (lormevex.GAME_DATA.skillCompleteKey), INFOTYPE.INFO);

		objTitle1.SetActive (false);
		objTitle2.SetActive (true);

		uiTitle.spriteName = "text_compose_success";
		uiTitle.MakePixelPerfect ();

		btns.gameObject.SetActive (false);

		psCompose.Play ();
		psEnchant.Stop ();
		
		SoundManager.GetInstance ().card_synthesis.PlaySound ();
	}

	/// <summary>
	/// Re-renders the enchanted card by `id` and plays the enchant particles and level-up sound.
	/// The title objects are set before `setCharInfo`, which does not touch them.
	/// </summary>
	public void enchantComplete(string id)
	{
		objTitle1.SetActive (false);
		objTitle2.SetActive (true);

		uiTitle.spriteName = "text_reinforce_success";
		uiTitle.MakePixelPerfect ();

		setCharInfo (PlayerInfo.GetInstance ().GetCharacterData (id), INFOTYPE.INFO);

		btns.gameObject.SetActive (false);

		psEnchant.Play ();
		psCompose.Stop ();
		
		SoundManager.GetInstance ().card_levelup.PlaySound ();
	}

	public void composeComplete(string id)
	{
		objTitle1.SetActive (false);
		objTitle2.SetActive (true);		

		uiTitle.spriteName = "text_compose_success";
		uiTitle.MakePixelPerfect ();

		setCharInfo (PlayerInfo.GetInstance ().GetCharacterData (id), INFOTYPE.INFO);

		btns.gameObject.SetActive (false);

		psCompose.Play ();
		psEnchant.Stop ();
		
		SoundManager.GetInstance ().card_synthesis.PlaySound ();
	}

	/// <summary>
	/// Shows the card stored under `skillCompleteKey` in the skill view with the assign-success
	/// title. The main/sub buttons are hidden again after the redraw.
	/// </summary>
	public void assignComplete()
	{
		setCharInfo (PlayerInfo.GetInstance ().GetCharacterData (lormevex.GAME_DATA.skillCompleteKey), INFOTYPE.SKILL);

		objTitle1.SetActive (false);
		objTitle2.SetActive (true);

		uiTitle.spriteName = "text_skillsuccess";
		uiTitle.MakePixelPerfect ();

		btnSelectMain.gameObject.SetActive (false);
		btnSelectSub.gameObject.SetActive (false);

		psCompose.Play ();
		psEnchant.Stop ();
		
		SoundManager.GetInstance ().card_synthesis.PlaySound ();
	}

	/// <summary>
	/// Shows a lock or unlock confirmation depending on the user's current `islock` flag for
	/// `viewCD`. Both paths continue in `SendLockCharacter`.
	/// </summary>
	public void ClickLock(GameObject obj)
	{
		if (lormevex.GAME_DATA.localUser.characterData[viewCD.id].islock == "0")
		{
			UISystemPopup.OpenPopup(string.Empty, "캐릭터를 잠금 설정 하시겠습니까?\n\n(추출,판매,합성,재료카드로 사용 불가)", "ok_cancel", new UISystemPopup.ExcuteAfterClose(SendLockCharacter));
		}
		else
		{
			UISystemPopup.OpenPopup(string.Empty, "캐릭터를 잠금 해제 하시겠습니까?\n\n(추출,판매,합성,재료카드로 사용 가능)", "ok_cancel", new UISystemPopup.ExcuteAfterClose(SendLockCharacter));
		}
	}

	public void SendLockCharacter()
	{
		// Sends the opposite flag: "0" becomes "1", and any other value becomes "0".
		NetworkManager.GetInstance().SendCharacterLock(viewCD.id, lormevex.GAME_DATA.localUser.characterData[viewCD.id].islock == "0" ? "1" : "0");
	}

	/// <summary>
	/// After the server confirms the lock change, redraws the same card in the same mode and
	/// refreshes the card list.
	/// </summary>
	public void CompleteLock()
	{
		this.setCharInfo(viewCD, infoType);
		UIManager.GetInstance().popupChangeChar.setCharList(string.Empty, false);
	}
}
