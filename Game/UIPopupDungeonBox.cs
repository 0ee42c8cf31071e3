/*
 * Shows one reusable popup with a downloaded guide image for three families of requests, and for
 * the dungeon box types lets the player spend stage points to open a box. Each Open overload
 * activates the object and resets the layout through SetBasePopup. It then picks a lookup key for
 * the requested type and applies any layout changes. It starts an image download only when the
 * matching URL table in lormevex.Shop holds that key. countOpenBox and m_dungeonBoxType carry the
 * box choice from setButtonOpenDungeonBox to OnClickOpenBox, and curNotitype carries the notice
 * type to OnClickOk.
 */
using UnityEngine;

public class UIPopupDungeonBox : MonoBehaviour
{
	/// <summary>
	/// BOX_STAGEINFO_0 shares its underlying value with EXPLAIN_STAGE_INFO_DOW1, so a switch cannot
	/// list both as separate cases.
	/// </summary>
	public enum ePopupType
	{
		OPEN_LEGEND_DUNGEON_BOX,	
		OPEN_GOLD_DUNGEON_BOX,
		OPEN_SILVER_DUNGEON_BOX,
		OPEN_BRONZE_DUNGEON_BOX,
		EXPLAIN_ADVENTURE_MODE,
		EXPLAIN_ADVENTURE_POINT,
		EXPLAIN_STAGE_INFO_DOW1,
		EXPLAIN_STAGE_INFO_DOW2,
		EXPLAIN_STAGE_INFO_DOW3,
		EXPLAIN_STAGE_INFO_DOW4,
		EXPLAIN_STAGE_INFO_DOW5,
		EXPLAIN_STAGE_INFO_DOW6,	
		EXPLAIN_STAGE_INFO_DOW7,	
		EXPLAIN_STAGE_INFO_DOW8,	
		NONE,
		BOX_STAGEINFO_0 = EXPLAIN_STAGE_INFO_DOW1
	}

	public enum findRunePopupType
	{
		EXPLAIN_FIND_NORMAL,
		EXPLAIN_FIND_RARE,
		EXPLAIN_FIND_UNIQUE
	}

	public enum noticePopupType
	{
		EXPLAIN_DRAGONBOX,
		EXPLAIN_FRIENDSHIP,
		EXPLAIN_SKILL,
		EXPLAIN_PERK,
		EXPLAIN_BLESS,
		EXPLAIN_CHAMP,
		EXPLAIN_CLANS_INFO,
		EXPLAIN_CLANS_INFO_BOSS,
		EXPLAIN_ANCIENT_BOX_INFO,
		NONE
	}

    public GameObject goPopupOpenDungeonBox;
	public GameObject goExplainAdventurePoint;
    public GameObject goBtnOpenDungeonBox;
    public GameObject goBtnExplainAdventureMode;

    public UIButton btnOK;
	public UIButton btnCancel;
    public UIButton btnOpenBox;
    public UIButton btnClose;
	public UILabel lblCanOpenNumber;
    public UISprite spCanOpenNumber;
	public UISprite sprBackground;
	public UISprite sprBackPlane;
	public UISprite spBlockOpenBox;
	public UILabel[] lblAquirePointArr;
	public NoticeDownloader imgNotice;

	/// <summary>
	/// Number of boxes of the current type that the player's stage points cover; zeroed by
	/// Open(ePopupType) and checked again in OnClickOpenBox.
	/// </summary>
	private int countOpenBox;
	/// <summary>
	/// Box type code ("L", "G", "S" or "B") saved by setButtonOpenDungeonBox and sent with the open
	/// request.
	/// </summary>
	private string m_dungeonBoxType;
	/// <summary>
	/// Scratch vector for editing single components of a transform's scale or position; a Vector3
	/// read from a transform is a struct copy and must be written back.
	/// </summary>
	private Vector3 vec3;

	/// <summary>
	/// Default and narrow layout pairs: size 1 and image position 1 are applied by SetBasePopup,
	/// while size 2 and position 2 are used for the bless and perk notices.
	/// </summary>
	private Vector3 v3_bgSize1 = new Vector3(880f, 574f, 1f);
	private Vector3 v3_bgSize2 = new Vector3(810f, 574f, 1f);
	private Vector3 v3_imgPos1 = new Vector3(-400f, 200f, 0f);
	private Vector3 v3_imgPos2 = new Vector3(-375f, 200f, 0f);

	/// <summary>
	/// Key of the image to show, looked up in whichever URL table the current Open overload uses.
	/// </summary>
	private string viewKey;
	/// <summary>
	/// Kept so OnClickOk can react to the clan info notice; OnClickOk resets it to NONE.
	/// </summary>
	private noticePopupType curNotitype = noticePopupType.NONE;
	
	// Use this for initialization
	void Start ()
	{
        // The close button shares the OK handler, so closing also runs the clan tutorial step and
        // resets the notice type.
        UIEventListener.Get(btnOK.gameObject).onClick = OnClickOk;
		UIEventListener.Get(btnCancel.gameObject).onClick = OnClickCancel;
        UIEventListener.Get(btnOpenBox.gameObject).onClick = OnClickOpenBox;
		UIEventListener.Get(btnClose.gameObject).onClick = OnClickOk;
	}

	/// <summary>
	/// Restores the layout every Open starts from: explanation panel visible, open-box button
	/// hidden, full-width background and plane. Each overload calls it first, so sizes set by an
	/// earlier champ, bless or perk notice do not carry over.
	/// </summary>
	private void SetBasePopup()
	{
		goPopupOpenDungeonBox.gameObject.SetActive(true);
		goExplainAdventurePoint.gameObject.SetActive(false);
		goBtnOpenDungeonBox.gameObject.SetActive(false);
		goBtnExplainAdventureMode.gameObject.SetActive(true);
		if(sprBackground != null) sprBackground.transform.localScale = v3_bgSize1;
		imgNotice.transform.parent.localPosition = v3_imgPos1;
		if(sprBackground != null) sprBackPlane.gameObject.SetActive(true);
		if(sprBackPlane != null)
		{
			// Only x and y of the scale and y of the position are replaced; the other components
			// keep what the transform held.
			vec3 = sprBackPlane.transform.localScale;
			vec3.x = 820f;
			vec3.y = 420f;
			sprBackPlane.transform.localScale = vec3;
			vec3 = sprBackPlane.transform.localPosition;
			vec3.y = 50f;
			sprBackPlane.transform.localPosition = vec3;
		}
	}

	/// <summary>
	/// Maps the rune-find grade to a key in RuneStoneFineRewardInfoUrl; when the table has no entry
	/// for it, no download starts.
	/// </summary>
	public void Open(findRunePopupType _type)
	{
		gameObject.SetActive(true);
		SetBasePopup();
		switch (_type) 
		{
		case findRunePopupType.EXPLAIN_FIND_NORMAL:
			viewKey = "Normal_Box";
			break;

		case findRunePopupType.EXPLAIN_FIND_RARE:
			viewKey = "Rare_Box";
			break;

		case findRunePopupType.EXPLAIN_FIND_UNIQUE:
			viewKey = "Unique_Box";
			break;

		default:
			break;
		}

		if(lormevex.Shop.RuneStoneFineRewardInfoUrl.ContainsKey (viewKey) == true)
		{
			imgNotice.StartDownLoad(lormevex.Shop.RuneStoneFineRewardInfoUrl[viewKey]);
		}
	}

	/// <summary>
	/// Shows a guide image from gameGuideImgInfo for the chosen notice and stores the type for
	/// OnClickOk. For NONE, viewKey stays empty after the reset.
	/// </summary>
	public void Open(noticePopupType _type)
	{
		gameObject.SetActive(true);
		SetBasePopup();
		curNotitype = _type;
		viewKey = string.Empty;
		switch (_type) 
		{
		case noticePopupType.EXPLAIN_DRAGONBOX:
			viewKey = "Champ_Dragon_Box";
			break;
			
		case noticePopupType.EXPLAIN_FRIENDSHIP:
			viewKey = "FriendsPoint_Box";
			break;

		case noticePopupType.EXPLAIN_SKILL:
			viewKey = "GUIDE_SKILLCARD";
			break;

		case noticePopupType.EXPLAIN_BLESS:
			viewKey = "GUIDE_BLESS";
			break;

		case noticePopupType.EXPLAIN_PERK:
			viewKey = "GUIDE_MAGIC";
			break;

		case noticePopupType.EXPLAIN_CHAMP:
			// The key here is the enum member's own name, EXPLAIN_CHAMP.
			viewKey = noticePopupType.EXPLAIN_CHAMP.ToString();
			break;

		case noticePopupType.EXPLAIN_CLANS_INFO:
			viewKey = "GUIDECAMP1";
			break;

        case noticePopupType.EXPLAIN_CLANS_INFO_BOSS:
			// The clan boss type is a numeric string offset by one, so a bossType of "2" selects
			// GUIDECAMP3; a non-numeric value makes int.Parse throw.
			viewKey = "GUIDECAMP" + (int.Parse(lormevex.GAME_DATA.clansData.bossType) + 1);
			break;

        case noticePopupType.EXPLAIN_ANCIENT_BOX_INFO:
                viewKey = "GUIDE_CAMP_GRADE";
                break;

		default:
			break;
		}

		// Bless and perk use the narrower background, move the image from x -400 to -375, and hide
		// the back plane.
		if(_type == noticePopupType.EXPLAIN_BLESS ||
		   _type == noticePopupType.EXPLAIN_PERK)
		{
			sprBackground.transform.localScale = v3_bgSize2;
			imgNotice.transform.parent.localPosition = v3_imgPos2;
			sprBackPlane.gameObject.SetActive(false);
		}

		// The champ notice uses its own smaller frame: background 720 by 570, plane 670 by 390
		// raised to y 55, and the image moved to -320, 180.
		if(_type == noticePopupType.EXPLAIN_CHAMP)
		{
			vec3 = sprBackground.transform.localScale;
			vec3.x = 720f;
			vec3.y = 570f;
			sprBackground.transform.localScale = vec3;

			vec3 = sprBackPlane.transform.localScale;
			vec3.x = 670f;
			vec3.y = 390f;
			sprBackPlane.transform.localScale = vec3;
			vec3 = sprBackPlane.transform.localPosition;
			vec3.y = 55f;
			sprBackPlane.transform.localPosition = vec3;

			vec3 = imgNotice.transform.parent.localPosition;
			vec3.x = -320f;
			vec3.y = 180f;
			imgNotice.transform.parent.localPosition = vec3;
		}

		if(lormevex.Shop.gameGuideImgInfo.ContainsKey (viewKey) == true)
		{
			imgNotice.StartDownLoad(lormevex.Shop.gameGuideImgInfo[viewKey]);
		}
	}

    /// <summary>
    /// The first switch chooses which panel and buttons show. The second sets the image key and,
    /// for boxes, computes how many can be opened. The image then comes from
    /// AdventureLoadingInfoURL.
    /// </summary>
    public void Open(ePopupType _type)
    {
        gameObject.SetActive(true);
        SetBasePopup();
        // Reset so that a count left from an earlier box does not remain when this type is not a
        // box.
        countOpenBox = 0;

        switch (_type)
        {
            case ePopupType.OPEN_LEGEND_DUNGEON_BOX:
            case ePopupType.OPEN_GOLD_DUNGEON_BOX:
            case ePopupType.OPEN_SILVER_DUNGEON_BOX:
            case ePopupType.OPEN_BRONZE_DUNGEON_BOX:
                goPopupOpenDungeonBox.gameObject.SetActive(true);
				goExplainAdventurePoint.gameObject.SetActive(false);
                goBtnOpenDungeonBox.gameObject.SetActive(true);
                goBtnExplainAdventureMode.gameObject.SetActive(false);
                break;
				
            case ePopupType.EXPLAIN_ADVENTURE_MODE:
			case ePopupType.EXPLAIN_STAGE_INFO_DOW1:
			case ePopupType.EXPLAIN_STAGE_INFO_DOW2:
			case ePopupType.EXPLAIN_STAGE_INFO_DOW3:
			case ePopupType.EXPLAIN_STAGE_INFO_DOW4:
			case ePopupType.EXPLAIN_STAGE_INFO_DOW5:
			case ePopupType.EXPLAIN_STAGE_INFO_DOW6:
			case ePopupType.EXPLAIN_STAGE_INFO_DOW7:
			case ePopupType.EXPLAIN_STAGE_INFO_DOW8:

				SetBasePopup();
                break;

            case ePopupType.EXPLAIN_ADVENTURE_POINT:
                goExplainAdventurePoint.gameObject.SetActive(true);
                goPopupOpenDungeonBox.gameObject.SetActive(false);

				// Label i shows the stage point value of stageLevelInfo[i], and a null entry
				// blanks its label. The label array length drives the loop, so stageLevelInfo
				// needs at least that many entries.
				for(int i=0;i<lblAquirePointArr.Length;i++)
				{
					if(lormevex.GAME_DATA.stageLevelInfo[i] != null)
					{
						lblAquirePointArr[i].text = string.Empty + lormevex.GAME_DATA.stageLevelInfo[i].stagePoint;
					}
					else
					{
						lblAquirePointArr[i].text = string.Empty;
					}
				}
				break;
        }

		// Cleared before the second switch so that EXPLAIN_ADVENTURE_POINT, which sets no key,
		// does not reuse the previous one.
		viewKey = string.Empty;
		switch (_type) 
		{
		case ePopupType.OPEN_LEGEND_DUNGEON_BOX:
			setButtonOpenDungeonBox("L");
			viewKey = "OpenLegendDungeonBox";
			break;

		case ePopupType.OPEN_GOLD_DUNGEON_BOX:
			setButtonOpenDungeonBox("G");
			viewKey = "OpenGoldDungeonBox";
			break;

		case ePopupType.OPEN_SILVER_DUNGEON_BOX:
			setButtonOpenDungeonBox("S");
			viewKey = "OpenSilverDungeonBox";
			break;

		case ePopupType.OPEN_BRONZE_DUNGEON_BOX:
			setButtonOpenDungeonBox("B");
			viewKey = "OpenBronzeDungeonBox";
			break;

		case ePopupType.EXPLAIN_ADVENTURE_MODE:
			viewKey = "ExplainAdventureMode";
			break;

		case ePopupType.EXPLAIN_STAGE_INFO_DOW1:
			viewKey = "ExplainStageInfoDOW1";
			break;

		case ePopupType.EXPLAIN_STAGE_INFO_DOW2:
			viewKey = "ExplainStageInfoDOW2";
			break;

		case ePopupType.EXPLAIN_STAGE_INFO_DOW3:
			viewKey = "ExplainStageInfoDOW3";
			break;

		case ePopupType.EXPLAIN_STAGE_INFO_DOW4:
			viewKey = "ExplainStageInfoDOW4";
			break;

		case ePopupType.EXPLAIN_STAGE_INFO_DOW5:
			viewKey = "ExplainStageInfoDOW5";
			break;

		case ePopupType.EXPLAIN_STAGE_INFO_DOW6:
			viewKey = "ExplainStageInfoDOW6";
			break;

		case ePopupType.EXPLAIN_STAGE_INFO_DOW7:
			viewKey = "ExplainStageInfoDOW7";
			break;

		case ePopupType.EXPLAIN_STAGE_INFO_DOW8:
			viewKey = "ExplainStageInfoDOW8";
			break;
		}

		if(lormevex.Shop.AdventureLoadingInfoURL.ContainsKey (viewKey) == true)
		{
			imgNotice.StartDownLoad(lormevex.Shop.AdventureLoadingInfoURL[viewKey]);
		}
    }

    /// <summary>
    /// Works out how many boxes the player's stage points pay for, and sizes the block and count
    /// sprites from the label position. Integer division rounds down: 250 points at 100 per box
    /// gives 2.
    /// </summary>
    private void setButtonOpenDungeonBox(string dungeonBoxType)
    {
        m_dungeonBoxType = dungeonBoxType;
        countOpenBox = lormevex.GAME_DATA.stagePoint / lormevex.GAME_DATA.stageWeekBoxPoint[dungeonBoxType];

        // NGUI color markup shows the count and the trailing text in two colors.
        lblCanOpenNumber.text = "[ffff00]" + countOpenBox + "[-][f5891c]번 가능[-]";
        lblCanOpenNumber.pivot = UIWidget.Pivot.Left;
        // The block width is 145 plus the negated label x, so a label at x -55 gives 200; the
        // count sprite then copies that scale.
        spBlockOpenBox.transform.localScale = new Vector3(-1f * lblCanOpenNumber.transform.localPosition.x + 145f, spBlockOpenBox.transform.localScale.y, 1f);
        lblCanOpenNumber.pivot = UIWidget.Pivot.Right;
        spCanOpenNumber.transform.localScale = spBlockOpenBox.transform.localScale;
        // When no box is affordable, the block sprite covers the button and the button is
        // disabled.
        if (countOpenBox == 0)
        {
            spBlockOpenBox.gameObject.SetActive(true);
            btnOpenBox.isEnabled = false;
        }
        else
        {
            spBlockOpenBox.gameObject.SetActive(false);
            btnOpenBox.isEnabled = true;
        }
    }

    /// <summary>
    /// For the clan info notice, the tutorial guide's SetStopStep is called with TYPE_CLAN_REWARD2
    /// before the type resets to NONE.
    /// </summary>
    private void OnClickOk(GameObject go)
    {
        gameObject.SetActive(false);
		if(curNotitype == noticePopupType.EXPLAIN_CLANS_INFO)
		{
			UISystemPopup.GetInstance().popupTutorialGuide.SetStopStep(UIPopupTutorialGuide.TYPE_CLAN_REWARD2, 0.1f);
		}
		curNotitype = noticePopupType.NONE;
	}
		
	/// <summary>
	/// Hides the popup without resetting curNotitype, so the stored notice type stays until the
	/// next notice Open or an OK click.
	/// </summary>
	private void OnClickCancel(GameObject go)
	{
		gameObject.SetActive(false);		
	}
    private void OnClickOpenBox(GameObject go)
    {
        // Repeats the disabled-button rule, so a click with nothing affordable sends no request.
        if (countOpenBox == 0) return;
        // Sends the box code and its per-box point cost from stageWeekBoxPoint, then hides the
        // popup without waiting for a reply.
        NetworkManager.GetInstance().SendOpenStageBox(m_dungeonBoxType, lormevex.GAME_DATA.stageWeekBoxPoint[m_dungeonBoxType]);
        gameObject.SetActive(false);
    }
}
