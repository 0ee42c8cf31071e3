/*
 * Shows a popup for one reward. Open picks a mode from the public type string. It then either
 * leaves a gift box up for the player to click (SOCIAL) or goes straight to ShowResult (MISSION,
 * ACHIEVEMENT). ShowResult reads the first entry of PlayerInfo's rewardedItems and
 * rewardedItemCounts, so both must be filled before it runs, and turns that key into an icon, a
 * count label and a message. NORMAL mode writes to the result panel widgets and MISSION mode to
 * the mission widgets, and both get the same message text. Update asks UIManager to refresh
 * advertisements about once a second while the component runs.
 */
using UnityEngine;
using System;

public class UISystemPopupReward : MonoBehaviour
{
	public GameObject pnlBox;
	public GameObject pnlResult;
	public GameObject pnlMission;

	public UIButton btnBox;
	public UIButton btnClose;

	public ParticleSystem particleBomb;

	public UILabel lblItemGot;
	public UILabel lblMissionItemGot;
	public UILabel lblItemQuentity;
	public UILabel lblMissionItemQuentity;

	public UISprite pnlItemIcon;
	public UISprite pnlMissionItemIcon;
	public UISprite pnlBox_original;
	public UISprite pnlBox_level;
	public PetSlot petSlot;

	public UILabel lblMissionInfo;

	/// <summary>
	/// Chooses the mode in Open and decides whether OnClickBox sends a request; the values handled
	/// are SOCIAL, MISSION and ACHIEVEMENT.
	/// </summary>
	public string type;

	/// <summary>
	/// Used as the advanced-mission lookup key in Open's MISSION branch, and overwritten there from
	/// the clan ready screen when that screen is active.
	/// </summary>
	public string missionKey;

	public enum E_TYPE
	{
		NORMAL,
		MISSION,
	}
	
	/// <summary>
	/// Set only by Open and read by ShowResult to pick which widget set receives the reward; an
	/// unknown type leaves the previous value in place.
	/// </summary>
	E_TYPE m_eType;
	/// <summary>
	/// Next Time.time at which Update refreshes advertisements; starting at zero makes the first
	/// Update refresh at once.
	/// </summary>
	float adverTime;

	public void Open()
	{
		this.gameObject.SetActive(true);
		
		pnlBox.SetActive(true);
		pnlResult.SetActive(false);
		petSlot.gameObject.SetActive(false);

		// Removing before adding keeps exactly one OnClickBox subscription, however many times
		// Open is called on the same popup.
		UIEventListener.Get(btnBox.gameObject).onClick -= OnClickBox;
		UIEventListener.Get(btnBox.gameObject).onClick += OnClickBox;
		
		// The close button stays hidden and disabled until ShowResult turns it on, so the popup
		// cannot be dismissed before a reward is shown.
		btnClose.isEnabled = false;
		btnClose.gameObject.SetActive(false);

		switch(type)
		{
		// SOCIAL leaves the box panel up, and ShowResult is not called on this path.
		case "SOCIAL":
			m_eType = E_TYPE.NORMAL;
			lblMissionInfo.text = string.Empty;
			pnlBox_original.gameObject.SetActive(true);
			pnlBox_level.gameObject.SetActive(false);
			pnlMission.gameObject.SetActive(false);
			break;
		case "MISSION":
			m_eType = E_TYPE.MISSION;
			// Guests skip the mission label entirely, so it keeps whatever text and visibility it
			// already had.
			if(!NetworkManager.isGuest)
			{
				lblMissionInfo.gameObject.SetActive(true);
				// When the clan ready screen is showing, its ready mission supplies both the key
				// and the description, and that mission view is refreshed.
				if (UIManager.GetInstance().ClansReady.gameObject.activeSelf)
				{
					missionKey = UIManager.GetInstance().ClansReady.readyMisson.missionKey;
					lblMissionInfo.text = lormevex.GAME_DATA.missionDatas_[missionKey].desc;
					UIManager.GetInstance().ClansReady.readyMisson.Refresh();
				}
				else if (AdvancedMissionManager.GetInstance().getAdvancedMissionData(missionKey) != null)
				{
					string missionKey_title = AdvancedMissionManager.GetInstance().getAdvancedMissionData(missionKey).name;
					// A mission named COMPLETE shows the MISSION_PERCENTAGE text instead of its
					// name.
					if (missionKey_title == "COMPLETE")
					{
						lblMissionInfo.text = TextDatas.MISSION_PERCENTAGE;
					}
					else
					{
						lblMissionInfo.text = AdvancedMissionManager.GetInstance().getAdvancedMissionData(missionKey).name;
					}
				}
				else
				{
					lblMissionInfo.text = string.Empty;
				}
			}
			pnlBox_original.gameObject.SetActive(false);
			pnlBox_level.gameObject.SetActive(false);
			pnlMission.gameObject.SetActive(true);
			// Mission and achievement rewards skip the box and show the result at once.
			ShowResult();
			pnlBox_level.MakePixelPerfect();
			break;
		case "ACHIEVEMENT":
			m_eType = E_TYPE.MISSION;
			if(!NetworkManager.isGuest)
			{	
				lblMissionInfo.gameObject.SetActive(false);
			}
			pnlBox_original.gameObject.SetActive(false);
			pnlBox_level.gameObject.SetActive(false);
			pnlMission.gameObject.SetActive(true);
			ShowResult();
			pnlBox_level.MakePixelPerfect();
			break;
		default:
			// m_eType is not changed here, so a later ShowResult uses the mode from the previous
			// Open.
			Debug.LogError("error - UISystemPopupReward Open "+type);
			break;
		}

        UIManager.GetInstance().RefreshAdvertises();
	}

	void Update()
	{
		// Throttles to one refresh per second, because each refresh schedules the next one a
		// second ahead.
		if(adverTime < Time.time && UIManager.GetInstance() != null)
		{
			UIManager.GetInstance().RefreshAdvertises();
			adverTime = Time.time + 1;
		}
	}
	void OnClickBox( GameObject go)
	{
		// Only SOCIAL and MISSION send an open-box request, passing the type string through; an
		// ACHIEVEMENT click does nothing.
		switch(type)
		{
		case "SOCIAL":
		case "MISSION":
			NetworkManager.GetInstance().SendOpenBox(type);
			break;
		}
	}

	public void ShowResult()
	{
		pnlBox.SetActive(false);
		// These three references point at either the normal or the mission widgets, so the rest of
		// the method writes to one set without branching again.
		UISprite itemIcon = null;
		UILabel itemCntLb = null;
		UILabel itemGotLb = null;
		if (m_eType == E_TYPE.NORMAL)
		{
			pnlResult.SetActive(true);
			itemIcon = pnlItemIcon;
			itemCntLb = lblItemQuentity;
			itemGotLb = lblItemGot;
		}
		else if (m_eType == E_TYPE.MISSION)
		{
			pnlResult.SetActive(false);
			itemIcon = pnlMissionItemIcon;
			itemCntLb = lblMissionItemQuentity;
			itemGotLb = lblMissionItemGot;
		}
		else
		{
			Debug.LogError("error - UISystemPopupReward:ShowResult Type : " + m_eType);
		}

		btnClose.gameObject.SetActive(true);
		btnClose.isEnabled = true;
		
		itemIcon.gameObject.SetActive(true);
		itemCntLb.gameObject.SetActive(true);
		petSlot.gameObject.SetActive(false);

		// Picks the icon sprite from the reward key. RST_M1, RST_M2, CP and SP use the key itself
		// as the sprite name, and the plain and _0 forms of 92_A and 93_S share one card icon.
		switch(PlayerInfo.GetInstance().rewardedItems[0])
		{
			case "ITM1":
				itemIcon.spriteName = "item_1";
				break;
			case "ITM2":
				itemIcon.spriteName = "item_3";
				break;
			case "ITM3":
				itemIcon.spriteName = "item_2";
				break;
			case "ITM4":
				itemIcon.spriteName = "item_4";
				break;
			case "ITM_C1":
				itemIcon.spriteName = "ITM_C1";
				break;
			case "ITM_C2":
				itemIcon.spriteName = "ITM_C2";
				break;
			case "ITM_C3":
				itemIcon.spriteName = "ITM_C3";
				break;
			case "ITM_C4":
				itemIcon.spriteName = "ITM_C4";
				break;
			case "MONEY":
				itemIcon.spriteName = "gold";
				break;
			case "GOLD":
				itemIcon.spriteName = "ruby";
				break;
			case "LIFE":
				itemIcon.spriteName = "shoes";
				break;
			case "PETTICKETM":
				itemIcon.spriteName = "bg_ticket_SS";
				break;
			case "PETTICKETP":
				itemIcon.spriteName = "bg_ticket_S";
				break;
			case "POWDER":
				itemIcon.spriteName = "icon_magicPowder";
				break;

			case "RST_M1":
			case "RST_M2":
			case "CP":
			case "SP":
				itemIcon.spriteName =  PlayerInfo.GetInstance().rewardedItems[0];
				break;

			case "92_A_0":
			case "92_A":
				itemIcon.spriteName = "icon_Mreward_08_L";
				break;
			case "93_S_0":
			case "93_S":
				itemIcon.spriteName = "icon_Mreward_10_L";
				break;
				
			case "BEST":
				itemIcon.spriteName = "icon_Mreward_09_L";
				break;
			default:
				// The length check comes before Substring so that keys shorter than three
				// characters don't throw. Any key starting with PET shows the pet slot in place of
				// the icon and count.
				if(PlayerInfo.GetInstance().rewardedItems[0].Length >= 3 && PlayerInfo.GetInstance().rewardedItems[0].Substring(0,3) == "PET")
				{
					itemIcon.gameObject.SetActive(false);
					itemCntLb.gameObject.SetActive(false);
					petSlot.gameObject.SetActive(true);
					
					// The key is tried first as a pet id and then as a pet type; if both miss, the
					// slot is shown without new data.
					PetData pd = PlayerInfo.GetInstance().GetPetData(PlayerInfo.GetInstance().rewardedItems[0]);
					if(pd == null)
						pd = PlayerInfo.GetInstance().GetPetDataforType(PlayerInfo.GetInstance().rewardedItems[0]);

					if(pd != null)
						petSlot.SetSlotData(pd);

					lblItemGot.text = TextDatas.POPUP_REWARD_GETPET;
				}
				else // character
				{
					// Other keys are looked up in the local user's character data. Character types
					// 92 and 93 get the same card icons as the 92_A and 93_S keys, and anything
					// else keeps the icon's previous sprite.
					string item = PlayerInfo.GetInstance().rewardedItems[0];

					if(lormevex.GAME_DATA.localUser.characterData.ContainsKey(item))
					{
						if(lormevex.GAME_DATA.localUser.characterData[item].type == "92")
							itemIcon.spriteName = "icon_Mreward_08_L";
						else if(lormevex.GAME_DATA.localUser.characterData[item].type == "93")
							itemIcon.spriteName = "icon_Mreward_10_L";
					}
				}
				break;
		}

		// Example: an outer size 60 wide by 47 high gives a ratio of 2 and a scale of 120 by 94; a
		// zero height falls back to a 94 by 94 square.
		float ratio = 94 / itemIcon.GetOuter().height;// 해당 이미지를 세로 94로. 칸이 정사각형일 때.
		
		if(itemIcon.GetOuter().height == 0)
			itemIcon.transform.localScale = new Vector3(94, 94, 1);
		else
			itemIcon.transform.localScale = new Vector3(itemIcon.GetOuter().width * ratio, 94, 1);

		itemCntLb.text = "+" + UIManager.GetCommaScore(PlayerInfo.GetInstance().rewardedItemCounts[0]);

		// Only NORMAL mode has the result panel active, so the reward animation plays only there,
		// while the particle burst plays in both modes.
		if(pnlResult.gameObject.activeSelf)
			pnlResult.animation.Play("rewardItems");
		particleBomb.gameObject.SetActive(true);

		particleBomb.Play();

		// The message always goes to lblItemGot, even in MISSION mode, and is copied to the mode's
		// label at the end. Keys with no case here keep the existing text; these include pet keys,
		// whose text was set above, and plain 92_A or 93_S.
		switch(PlayerInfo.GetInstance().rewardedItems[0])
		{
			case "ITM_C1":
				lblItemGot.text = string.Format(TextDatas.POPUP_REWARD_GETITEM, TextDatas.ITEM_C_NAME_1);
				break;
			case "ITM_C2":
				lblItemGot.text = string.Format(TextDatas.POPUP_REWARD_GETITEM, TextDatas.ITEM_C_NAME_2);
				break;			
			case "ITM_C3":
				lblItemGot.text = string.Format(TextDatas.POPUP_REWARD_GETITEM, TextDatas.ITEM_C_NAME_3);
				break;			
			case "ITM_C4":
				lblItemGot.text = string.Format(TextDatas.POPUP_REWARD_GETITEM,TextDatas.ITEM_C_NAME_4);
				break;
			case "ITM1":
				lblItemGot.text = string.Format(TextDatas.POPUP_REWARD_GETITEM,TextDatas.ITEM_NAME_0);
				break;
			case "ITM2":
				lblItemGot.text = string.Format(TextDatas.POPUP_REWARD_GETITEM,TextDatas.ITEM_NAME_1);
				break;
			case "ITM3":
				lblItemGot.text = string.Format(TextDatas.POPUP_REWARD_GETITEM, TextDatas.ITEM_NAME_2);
				break;
			case "ITM4":
				lblItemGot.text = string.Format(TextDatas.POPUP_REWARD_GETITEM,TextDatas.ITEM_NAME_3);
				break;
			case "MONEY":
				lblItemGot.text = TextDatas.POPUP_REWARD_GETMONEY;
				break;
			case "LIFE":
				lblItemGot.text = TextDatas.POPUP_REWARD_GETLIFE;
				break;
			case "GOLD":
				lblItemGot.text = TextDatas.POPUP_REWARD_GETGOLD;
				break;
			case "PETTICKETM":
				lblItemGot.text = string.Format(TextDatas.POPUP_REWARD_GETITEM, "매지컬 티켓");
				break;
			case "PETTICKETP":
				lblItemGot.text = string.Format(TextDatas.POPUP_REWARD_GETITEM, "슈퍼레전드 티켓");
				break;
				
			case "RST_M1":
				lblItemGot.text = string.Format(TextDatas.POPUP_REWARD_GETITEM, "강화석");
				break;
				
			case "RST_M2":
				lblItemGot.text = string.Format(TextDatas.POPUP_REWARD_GETITEM, "고급 강화석");
				break;
				
			case "CP":
				lblItemGot.text = string.Format(TextDatas.POPUP_RUNESTONEZONE_COMPLETE, "챔피언 포인트");
				break;
				
			case "SP":
				lblItemGot.text = string.Format(TextDatas.POPUP_RUNESTONEZONE_COMPLETE, "어드벤쳐 포인트");
				break;

			case "BEST":
				lblItemGot.text = string.Format(TextDatas.POPUP_RUNESTONEZONE_COMPLETE, "뽑기 티켓");
				break;

			case "92_A_0":
				lblItemGot.text = string.Format(TextDatas.POPUP_RUNESTONEZONE_COMPLETE, "S+등급레벨업 카드");
				break;
			case "93_S_0":
				lblItemGot.text = string.Format(TextDatas.POPUP_RUNESTONEZONE_COMPLETE, "SS등급레벨업 카드");
				break;
			case "POWDER":
				lblItemGot.text = string.Format(TextDatas.POPUP_RUNESTONEZONE_COMPLETE, "마법의 가루");
				break;
			default:
				Debug.Log("PopupReward : "+PlayerInfo.GetInstance().rewardedItems[0]);
				break;

		}
		// Copies the message into the active mode's label; in NORMAL mode this is lblItemGot
		// itself.
		itemGotLb.text = lblItemGot.text;
	}
}
