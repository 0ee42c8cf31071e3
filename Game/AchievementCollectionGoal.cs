/*
 * Fills one goal cell of a collection achievement and its reward display. SetGoal hides every goal
 * panel, then shows the one that matches the collection type and hands it the key and whether the
 * item is owned. SetReward picks a reward icon, writes the amount and tints the reward parts gray
 * or white from the data's receive and complete state. AchievementCollectionSlot calls SetGoal on
 * each of its goal cells and SetReward on a separate reward cell.
 */
using UnityEngine;

public class AchievementCollectionGoal : MonoBehaviour 
{
	public RuneStoneSlot		runePanel;
	public CharSlot				charCardPanel;
	public PetSlot				petSlotPanel;

	public GameObject			rewardPanel;
	public UISprite				spBlackRewardIcon;
	public UISprite				spRewardIcon;
	public UISprite				spRewardTitle;
	public UISprite				spRewardBG;
	public UILabel				lblRewardAmount;

	public UISprite				petBlack;

	/// <summary>
	/// Dimming tint that SetReward uses for rewards that are neither receivable nor complete.
	/// </summary>
	Color	colorGray = new Color(0.4f, 0.4f, 0.4f, 1.0f);

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetGoal(string key, COLLECTION_TYPE type, bool isHave)
	{
		// Every panel is hidden first so a reused cell never keeps the panel of an earlier type. A
		// type with no case below leaves all of them hidden.
		runePanel.gameObject.SetActive(false);
		charCardPanel.gameObject.SetActive(false);
		petSlotPanel.gameObject.SetActive(false);

		if(rewardPanel != null) rewardPanel.gameObject.SetActive(false);

		switch(type)
		{
		case COLLECTION_TYPE.CHAR:
			charCardPanel.gameObject.SetActive(true);
			// The key parts are passed in swapped order, so "A_B" becomes SetBookData("B", "A", 0,
			// isHave). A key without '_' has no second part and throws.
			string[] splitKey = key.Split('_');
			charCardPanel.SetBookData(splitKey[1].ToString(), splitKey[0], 0, isHave);
			break;
		case COLLECTION_TYPE.PET:
			petSlotPanel.gameObject.SetActive(true);
			
			PetData petData = PlayerInfo.GetInstance().GetPetDataforType(key);

			petSlotPanel.SetEmpty(petData, true);
			// The black overlay shows only when the pet is not owned.
			petBlack.gameObject.SetActive(!isHave);
			// Keeps the name label's x and y and sets only its z, to -10.
			petSlotPanel.lblName.transform.localPosition = new Vector3(petSlotPanel.lblName.transform.localPosition.x, petSlotPanel.lblName.transform.localPosition.y, -10);
			break;
		case COLLECTION_TYPE.RUNE:
			runePanel.gameObject.SetActive(true);
		// The types from RUNE to ANCIENT all use the rune panel and differ only in the list name
		// passed with the key.
		runePanel.SetDataOnlyIconByType(key, "TYPE_LIST_ALL_RUNESTONE", isHave);
			break;
		case COLLECTION_TYPE.ACC:
			runePanel.gameObject.SetActive(true);
			runePanel.SetDataOnlyIconByType(key, "TYPE_LIST_ALL_ACC", isHave);
			break;
		case COLLECTION_TYPE.FOSSIL:
			runePanel.gameObject.SetActive(true);
			runePanel.SetDataOnlyIconByType(key, "TYPE_LIST_ALL_FOSSIL", isHave);
			break;
		case COLLECTION_TYPE.MAGIC:
			runePanel.gameObject.SetActive(true);
			runePanel.SetDataOnlyIconByType(key, "TYPE_LIST_ALL_MAGIC", isHave);
			break;
		case COLLECTION_TYPE.ANCIENT:
			runePanel.gameObject.SetActive(true);
			runePanel.SetDataOnlyIconByType(key, "TYPE_LIST_ALL_ANCIENT", isHave);
			break;
		case COLLECTION_TYPE.SKILL:
			charCardPanel.gameObject.SetActive(true);
			string[] splitKey2 = key.Split('_');
			// The part after '_' is split on '-', and its first number is offset by 100. For
			// example, "X_3-7" gives SetBookData("103", "7", 0, isHave).
			splitKey2 = splitKey2[1].Split('-');
			charCardPanel.SetBookData((int.Parse(splitKey2[0])+100).ToString(), splitKey2[1], 0, isHave);
			break;
		}
	}

	public	void SetReward(AchievementCollectionData data)
	{
		switch(data.reward)
		{
		case "GOLD":
			spRewardIcon.gameObject.SetActive(true);
			spRewardIcon.spriteName = "ruby";
			break;
		case "MONEY":
			spRewardIcon.gameObject.SetActive(true);
			spRewardIcon.spriteName = "gold";
			break;
		case "92_A":
			spRewardIcon.gameObject.SetActive(true);
			spRewardIcon.spriteName = "icon_Mreward_08_L";
			break;
		case "POWDER":
			spRewardIcon.gameObject.SetActive(true);
			spRewardIcon.spriteName = "icon_magicPowder";
			break;
		// A reward kind with no case hides the icon, but the amount label is still written.
		default:
			spRewardIcon.gameObject.SetActive(false);
			break;
		}
		spRewardIcon.MakePixelPerfect();
		lblRewardAmount.text = string.Format("x{0}", data.rewardAmount);

		// The parts turn gray only when the reward can neither be received now nor is already
		// complete. Either condition gives full white.
		if( !data.canRecieve() && !data.isComplete )
		{
			spRewardIcon.color = colorGray;	
			lblRewardAmount.color = colorGray;
			spRewardTitle.color = colorGray;
			spRewardBG.color = colorGray;
		}
		else
		{
			spRewardIcon.color = Color.white;
			lblRewardAmount.color = Color.white;
			spRewardTitle.color = Color.white;
			spRewardBG.color = Color.white;
		}
	}
}
