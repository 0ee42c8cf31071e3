/*
 * Draws one row of a scrolling list from a GameUser and handles that row's buttons. setData reads
 * the public type, isAdventure and isClans fields, so they must be set before it runs. Five
 * reserved userIDs turn the row into a promotional banner; any other ID becomes a player row whose
 * layout follows type. setLoad only repeats the avatar download and needs setData to have run
 * first. Update polls the shoe-send countdown every frame, and the click handlers open popups or
 * call NetworkManager using the stored GameUser.
 */
using System;
using System.Collections.Generic;
using lormevex;
using UnityEngine;

public class RankingPanel : MonoBehaviour
{
	/// <summary>
	/// Holds the row's userID after each setData call, so banner rows keep their banner key here as
	/// well.
	/// </summary>
	[HideInInspector]
	public string bannerID = string.Empty;

	public GameObject rankingObjests;

	public UIButton startPackBtn;

	public UIButton wr2EventBtn;

	public UIButton cashProductBtn;

	public AdvertisementImageDownLoader cashProduct;

	public PhotoDownLoader face;

	public UILabel scoreLabel;

	public UILabel rankLabel;

	public UILabel lblLeftTime;

	public UILabel lblClassLevel;

	public UISprite rank1;

	public UISprite rank1wr;

	public UISprite rank2;

	public UISprite rank2wr;

	public UISprite rank3;

	public UISprite rank3wr;

	public UISprite shoesBtnSprite;

	public UIButton shoesCantBtn;

	public UIButton shoesBtn;

	public UIButton btnPreview;

	public UIButton btnGift;

	public UIButton btnAwake;

	public UILabel nameLabel;

	public UILabel lblRest;

	public UISprite myBackPanel;

	public UISprite defaultBackPanel;

	public UISprite myFrontPanel;

	public UISprite[] pnlClass;

	public CharacterSlot charIcon;

	public VehicleSlot vehicleIcon;

	public GameObject pnlLeftTime;

	public GameObject pnlWait;

	public GameObject pnlCheck;

	public UIButton btnCheck;

	private int _idx;

	public string uid;

	/// <summary>
	/// Selects the layout in setData, setLoad, Update and the click handlers. Values tested here:
	/// GIFT, INVITE, LASTRANKING, LASTRANKINGWR, SHOESSEND, RANKING, RANKINGWR and TOP100. setData
	/// reads it only while it runs, so changing it later does not redraw the row.
	/// </summary>
	public string type;

	/// <summary>
	/// These pick which score and option list a RANKING-family row uses. isAdventure is tested
	/// before isClans everywhere, so if both are set the adventure layout wins.
	/// </summary>
	[HideInInspector]
	public bool isAdventure;

	[HideInInspector]
	public bool isClans;

	/// <summary>
	/// Data from the last setData call. The handlers and Update read it, and the adventure, clans
	/// and invite paths write back into it (stage scores, clansModeScore, isInvited).
	/// </summary>
	private GameUser _keepedData;

	/// <summary>
	/// Scratch vector for OnClickPreview. It first holds the preview panel's position, then is
	/// reset to zero and reused for the popup offset.
	/// </summary>
	private Vector3 vec3;

	/// <summary>
	/// Scratch values for the countdown in Update. They are recomputed from GetLeftTick on every
	/// frame.
	/// </summary>
	private int _leftTick;

	private int _leftHour;

	private int _leftMin;

	private int _leftSec;

	private static Dictionary<string, int> hr;

	public void setIndex(int idx)
	{
		_idx = idx;
	}

	/// <summary>
	/// Casts Obj to GameUser, which throws InvalidCastException for any other type, and redraws the
	/// whole row. The preview and awake buttons are hidden first, and only the branches that need
	/// them turn them back on. This stops a row filled again with new data from keeping buttons
	/// from its earlier data.
	/// </summary>
	public void setData(object Obj)
	{
		_keepedData = (GameUser)Obj;
		int rank = _keepedData.rank;
		if (btnPreview != null)
		{
			btnPreview.gameObject.SetActive(false);
		}
		if (btnAwake != null)
		{
			btnAwake.gameObject.SetActive(false);
		}
		bannerID = _keepedData.userID;
		// Both backgrounds go back to their base sprites here. Later, SetSkin or the
		// RANKINGWR/TOP100 rank logic may replace them.
		if (myBackPanel != null)
		{
			myBackPanel.spriteName = "bg_ranking_list02";
		}
		if (defaultBackPanel != null)
		{
			defaultBackPanel.spriteName = "bg_ranking_list01";
		}
		if (myFrontPanel != null)
		{
			myFrontPanel.gameObject.SetActive(false);
		}
		// This branch shows the same 565x92 downloaded image as CASH_PRODUCT. Its click opens
		// OpenStartPackShop3 with no argument, while CASH_PRODUCT passes image_url to
		// OpenStartPackShop.
		if (_keepedData.userID == "CASH_PRODUCT_NEW")
		{
			if (rankingObjests != null)
			{
				rankingObjests.SetActive(false);
			}
			if (wr2EventBtn != null)
			{
				wr2EventBtn.gameObject.SetActive(false);
			}
			if (startPackBtn != null)
			{
				startPackBtn.gameObject.SetActive(false);
			}
			if (cashProductBtn != null)
			{
				cashProductBtn.gameObject.SetActive(true);
			}
			cashProduct.init(_keepedData.image_url, true);
			cashProduct.down(_keepedData.image_url);
			cashProduct.SetSize(565f, 92f);
			UIEventListener.Get(cashProductBtn.gameObject).onClick = openStartPackShop2;
		}
		else if (_keepedData.userID == "EVT_WR2_XPROMO")
		{
			if (rankingObjests != null)
			{
				rankingObjests.SetActive(false);
			}
			if (wr2EventBtn != null)
			{
				wr2EventBtn.gameObject.SetActive(true);
			}
			if (startPackBtn != null)
			{
				startPackBtn.gameObject.SetActive(false);
			}
			if (cashProductBtn != null)
			{
				cashProductBtn.gameObject.SetActive(false);
			}
			UIEventListener.Get(wr2EventBtn.gameObject).onClick = openEvent;
		}
		else if (_keepedData.userID == "START_PACK")
		{
			if (rankingObjests != null)
			{
				rankingObjests.SetActive(false);
			}
			if (wr2EventBtn != null)
			{
				wr2EventBtn.gameObject.SetActive(false);
			}
			if (startPackBtn != null)
			{
				startPackBtn.gameObject.SetActive(true);
			}
			if (cashProductBtn != null)
			{
				cashProductBtn.gameObject.SetActive(false);
			}
			UIEventListener.Get(startPackBtn.gameObject).onClick = openStartPackShop;
		}
		else if (_keepedData.userID == "CASH_PRODUCT")
		{
			if (rankingObjests != null)
			{
				rankingObjests.SetActive(false);
			}
			if (wr2EventBtn != null)
			{
				wr2EventBtn.gameObject.SetActive(false);
			}
			if (startPackBtn != null)
			{
				startPackBtn.gameObject.SetActive(false);
			}
			if (cashProductBtn != null)
			{
				cashProductBtn.gameObject.SetActive(true);
			}
			cashProduct.init(_keepedData.image_url, true);
			cashProduct.down(_keepedData.image_url);
			cashProduct.SetSize(565f, 92f);
			UIEventListener.Get(cashProductBtn.gameObject).onClick = openStartPackShop;
		}
		else if (_keepedData.userID == "MAIN_BANNER" || _keepedData.userID.Contains("MAIN_BANNER"))
		{
			if (rankingObjests != null)
			{
				rankingObjests.SetActive(false);
			}
			if (wr2EventBtn != null)
			{
				wr2EventBtn.gameObject.SetActive(false);
			}
			if (startPackBtn != null)
			{
				startPackBtn.gameObject.SetActive(false);
			}
			if (cashProductBtn != null)
			{
				cashProductBtn.gameObject.SetActive(true);
			}
			cashProduct.init(_keepedData.image_url, true);
			cashProduct.down(_keepedData.image_url);
			cashProduct.SetSize(565f, 92f);
			UIEventListener.Get(cashProductBtn.gameObject).onClick = openBanner;
		}
		else
		{
			if (rankingObjests != null)
			{
				rankingObjests.SetActive(true);
			}
			if (startPackBtn != null)
			{
				startPackBtn.gameObject.SetActive(false);
			}
			if (wr2EventBtn != null)
			{
				wr2EventBtn.gameObject.SetActive(false);
			}
			if (cashProductBtn != null)
			{
				cashProductBtn.gameObject.SetActive(false);
			}
			// Removing the handler before adding it keeps exactly one OnClickSendGift
			// subscription, even when setData runs many times on the same row. The other handler
			// wirings below use the same pattern.
			if (type == "GIFT")
			{
				UIEventListener.Get(btnGift.gameObject).onClick -= OnClickSendGift;
				UIEventListener.Get(btnGift.gameObject).onClick += OnClickSendGift;
				nameLabel.text = string.Format(TextDatas.GIFT_SEND, UIManager.GetShortID(_keepedData.nickname));
				face.init(_keepedData.image_url);
				face.down(_keepedData.image_url);
			}
			else if (type == "INVITE")
			{
				string shortID = UIManager.GetShortID(_keepedData.nickname);
				face.init(_keepedData.image_url);
				face.down(_keepedData.image_url);
				string text = lormevex.GAME_DATA.inviteFriendText;
				text = text.Replace("{to}", shortID);
				nameLabel.text = text;
				UIEventListener.Get(shoesBtn.gameObject).onClick -= OnClickSendShoes;
				UIEventListener.Get(shoesBtn.gameObject).onClick += OnClickSendShoes;
				// The send button stays disabled once isInvited is set. SendInvite sets that flag,
				// so filling the row again from the same GameUser keeps it disabled.
				if (!_keepedData.isInvited)
				{
					shoesBtn.isEnabled = true;
				}
				else
				{
					shoesBtn.isEnabled = false;
				}
			}
			else if (type == "LASTRANKING" || type == "LASTRANKINGWR")
			{
				// Names longer than seven characters are cut and given an ellipsis, so
				// "ABCDEFGHIJ" becomes "ABCDEFG...".
				string shortID2 = UIManager.GetShortID(_keepedData.nickname);
				if (shortID2.Length > 7)
				{
					shortID2 = shortID2.Substring(0, 7) + "...";
				}
				face.init(_keepedData.image_url);
				face.down(_keepedData.image_url);
				scoreLabel.text = UIManager.GetStrScore(_keepedData.myLastWeekScore, wr: true, use1M: true);
				nameLabel.text = shortID2;
				// Both last-ranking types use the wr-style medal sprites and this week's plain
				// sprites stay hidden. Ranks 1 to 3 get a medal; any other rank, including 0,
				// shows its number as text.
				rank1.gameObject.SetActive(false);
				rank2.gameObject.SetActive(false);
				rank3.gameObject.SetActive(false);
				rank1wr.gameObject.SetActive(false);
				rank2wr.gameObject.SetActive(false);
				rank3wr.gameObject.SetActive(false);
				rankLabel.gameObject.SetActive(false);
				if (rank == 1)
				{
					rank1wr.gameObject.SetActive(true);
				}
				else if (rank == 2)
				{
					rank2wr.gameObject.SetActive(true);
				}
				else if (rank == 3)
				{
					rank3wr.gameObject.SetActive(true);
				}
				else
				{
					rankLabel.gameObject.SetActive(true);
					rankLabel.text = rank.ToString();
				}
				pnlWait.gameObject.SetActive(false);
				// In last-ranking rows the shoe buttons are hidden for every user. Only the
				// own-row highlight changes.
				if (GAME_DATA.localUser.userID == _keepedData.userID)
				{
					if (myFrontPanel != null)
					{
						myFrontPanel.gameObject.SetActive(true);
					}
					myBackPanel.gameObject.SetActive(true);
					defaultBackPanel.gameObject.SetActive(false);
					shoesBtn.gameObject.SetActive(false);
					shoesCantBtn.gameObject.SetActive(false);
				}
				else
				{
					myBackPanel.gameObject.SetActive(false);
					defaultBackPanel.gameObject.SetActive(true);
					shoesBtn.gameObject.SetActive(false);
					shoesCantBtn.gameObject.SetActive(false);
				}
			}
			else if (type == "SHOESSEND")
			{
				nameLabel.text = _keepedData.nickname;
				// The level is shown one-based, so a rankPointLevel of 0 displays as "1".
				lblClassLevel.text = string.Empty + (_keepedData.rankPointLevel + 1);
				face.init(string.Empty);
				face.down(string.Empty);
				scoreLabel.text = string.Empty;
				SetSkin();
				if (btnCheck != null)
				{
					UIEventListener.Get(btnCheck.gameObject).onClick = OnClickShoesCheck;
				}
				if (pnlCheck != null)
				{
					// The check mark shows whether the multi-send popup already lists this userID.
					// This keeps the mark right when the row is redrawn.
					pnlCheck.SetActive(UIManager.GetInstance().popupShoesSendMulti.CheckId(_keepedData.userID));
				}
			}
			else if (type == "RANKING" || type == "RANKINGWR" || type == "TOP100")
			{
				string text2 = UIManager.GetShortID(_keepedData.nickname);
				if (text2.Length > 7)
				{
					text2 = text2.Substring(0, 7) + "...";
				}
				// For world-ranking rows the avatar comes from weekOptionsList[8], not image_url,
				// and the value "29" is swapped for "29N". The row needs a non-empty first entry;
				// without it the avatar is blank.
				if (type == "RANKINGWR" || type == "TOP100")
				{
					if (_keepedData.weekOptionsList != null && _keepedData.weekOptionsList.Count > 8 && !string.IsNullOrEmpty(_keepedData.weekOptionsList[0]))
					{
						string text3 = string.Format("http://wr-cdn.example/res/champ_profiles/profile3_CHAR{0}.png", _keepedData.weekOptionsList[8]);
						// Index 8 of weekOptionsList is read to build the avatar URL. The outer
						// test ensures at least nine entries; a shorter list gets an empty
						// avatar.
						if (_keepedData.weekOptionsList.Count > 8 && _keepedData.weekOptionsList[8] == "29")
						{
							text3 = string.Format("http://wr-cdn.example/res/champ_profiles/profile3_CHAR{0}.png", "29N");
						}
						face.init(text3);
						face.down(text3);
					}
					else
					{
						face.init(string.Empty);
						face.down(string.Empty);
					}
				}
				else
				{
					face.init(_keepedData.image_url);
					face.down(_keepedData.image_url);
				}
				// The first adventure tab takes the STGSCR value from extData into stageModeScore
				// only when it is positive. The preview appears only when stageOptionsList entries
				// 8 and 9 are both non-empty. Those entries are indexed directly, so the list must
				// hold at least ten items.
				if (isAdventure && UIManager.GetInstance().rankingTitle.isAdvTab1)
				{
					btnPreview.gameObject.SetActive(false);
					vehicleIcon.gameObject.SetActive(false);
					charIcon.gameObject.SetActive(false);
					if (_keepedData.extData != null && _keepedData.extData.ContainsKey("STGSCR") && Convert.ToInt64(_keepedData.extData["STGSCR"]) > 0)
					{
						_keepedData.stageModeScore = Convert.ToInt64(_keepedData.extData["STGSCR"]);
					}
					if (_keepedData.stageOptionsList[8] != string.Empty && _keepedData.stageOptionsList[9] != string.Empty)
					{
						UIEventListener.Get(btnPreview.gameObject).onClick -= OnClickPreview;
						UIEventListener.Get(btnPreview.gameObject).onClick += OnClickPreview;
						btnPreview.gameObject.SetActive(true);
						charIcon.gameObject.SetActive(true);
						charIcon.RefreshIconSmall(_keepedData.stageOptionsList[8], _keepedData.stageOptionsList[9]);
					}
					if (_keepedData.stageModeScore > 0)
					{
						scoreLabel.text = UIManager.GetStrScore(_keepedData.stageModeScore, wr: true, use1M: true);
						if (lblRest != null)
						{
							lblRest.text = string.Empty;
						}
					}
					else
					{
						scoreLabel.text = string.Empty;
						if (lblRest != null)
						{
							lblRest.text = TextDatas.REST;
						}
					}
				}
				else if (isAdventure && !UIManager.GetInstance().rankingTitle.isAdvTab1)
				{
					btnPreview.gameObject.SetActive(false);
					vehicleIcon.gameObject.SetActive(false);
					charIcon.gameObject.SetActive(false);
					if (_keepedData.extData != null && _keepedData.extData.ContainsKey("STGSCR_DOW8") && Convert.ToInt64(_keepedData.extData["STGSCR_DOW8"]) > 0)
					{
						_keepedData.stageDow8ModeScore = Convert.ToInt64(_keepedData.extData["STGSCR_DOW8"]);
					}
					if (_keepedData.stageDow8OptionsList[8] != string.Empty && _keepedData.stageDow8OptionsList[9] != string.Empty)
					{
						UIEventListener.Get(btnPreview.gameObject).onClick -= OnClickPreview;
						UIEventListener.Get(btnPreview.gameObject).onClick += OnClickPreview;
						btnPreview.gameObject.SetActive(true);
						charIcon.gameObject.SetActive(true);
						charIcon.RefreshIconSmall(_keepedData.stageDow8OptionsList[8], _keepedData.stageDow8OptionsList[9]);
					}
					if (_keepedData.stageDow8ModeScore > 0)
					{
						scoreLabel.text = UIManager.GetStrScore(_keepedData.stageDow8ModeScore, wr: true, use1M: true);
						if (lblRest != null)
						{
							lblRest.text = string.Empty;
						}
					}
					else
					{
						scoreLabel.text = string.Empty;
						if (lblRest != null)
						{
							lblRest.text = TextDatas.REST;
						}
					}
				}
				else if (isClans)
				{
					btnPreview.gameObject.SetActive(false);
					vehicleIcon.gameObject.SetActive(false);
					charIcon.gameObject.SetActive(false);
					if (_keepedData.extData != null && _keepedData.extData.ContainsKey("TMBDMG") && Convert.ToInt64(_keepedData.extData["TMBDMG"]) > 0)
					{
						_keepedData.clansModeScore = Convert.ToInt64(_keepedData.extData["TMBDMG"]);
					}
					if (_keepedData.clansOptionsList[8] != string.Empty && _keepedData.clansOptionsList[9] != string.Empty)
					{
						UIEventListener.Get(btnPreview.gameObject).onClick -= OnClickPreview;
						UIEventListener.Get(btnPreview.gameObject).onClick += OnClickPreview;
						btnPreview.gameObject.SetActive(true);
						charIcon.gameObject.SetActive(true);
						charIcon.RefreshIconSmall(_keepedData.clansOptionsList[8], _keepedData.clansOptionsList[9]);
					}
					if (_keepedData.clansModeScore > 0)
					{
						scoreLabel.text = UIManager.GetStrScore(_keepedData.clansModeScore, wr: true, use1M: true);
						if (lblRest != null)
						{
							lblRest.text = string.Empty;
						}
					}
					else
					{
						scoreLabel.text = string.Empty;
						if (lblRest != null)
						{
							lblRest.text = TextDatas.REST;
						}
					}
				}
				else if (_keepedData.weekScore > 0)
				{
					if (type == "RANKINGWR" || type == "TOP100")
					{
						scoreLabel.text = UIManager.GetStrScore(_keepedData.weekScore, wr: false, use1M: true);
					}
					else
					{
						scoreLabel.text = UIManager.GetStrScore(_keepedData.weekScore, wr: true, use1M: true);
					}
					if (lblRest != null)
					{
						lblRest.text = string.Empty;
					}
				}
				else
				{
					scoreLabel.text = string.Empty;
					if (lblRest != null)
					{
						lblRest.text = TextDatas.REST;
					}
				}
				// The awake button appears only on RANKING rows. The user must not already be in
				// noScoreEventFriendList, that list must hold fewer than 40 entries, and SLP must
				// be present and not "N". SLP "2" and "3" choose variant sprites; any other value
				// keeps the base sprite.
				if (type == "RANKING" && !GAME_DATA.noScoreEventFriendList.ContainsKey(_keepedData.userID) && GAME_DATA.noScoreEventFriendList.Count < 40 && _keepedData.extData != null && _keepedData.extData.ContainsKey("SLP") && _keepedData.extData["SLP"] != "N" && btnAwake != null)
				{
					btnAwake.gameObject.SetActive(true);
					btnAwake.gameObject.GetComponentInChildren<UISprite>().spriteName = "btn_awake_ruby";
					if (_keepedData.extData["SLP"] == "2")
					{
						btnAwake.gameObject.GetComponentInChildren<UISprite>().spriteName = "btn_awake_ruby_2";
					}
					if (_keepedData.extData["SLP"] == "3")
					{
						btnAwake.gameObject.GetComponentInChildren<UISprite>().spriteName = "btn_awake_ruby_3";
					}
				}
				if (pnlClass != null)
				{
					for (int i = 0; i < pnlClass.Length; i++)
					{
						// While CheckSantaSend returns true, every badge gets the seasonal sprite
						// and wrClass is ignored.
						if (UIManager.GetInstance().popupEventsViewer.CheckSantaSend())
						{
							pnlClass[i].spriteName = "btn_csg_christmas";
							pnlClass[i].MakePixelPerfect();
							continue;
						}
						// Each class letter maps to its own sprite, and an unknown or null wrClass
						// falls to btn_csg_00. MakePixelPerfect resizes the sprite to its new
						// image.
						switch (_keepedData.wrClass)
						{
						case "L":
							pnlClass[i].spriteName = "btn_csg_06";
							break;
						case "S":
							pnlClass[i].spriteName = "btn_csg_05";
							break;
						case "A":
							pnlClass[i].spriteName = "btn_csg_04";
							break;
						case "B":
							pnlClass[i].spriteName = "btn_csg_03";
							break;
						case "C":
							pnlClass[i].spriteName = "btn_csg_02";
							break;
						case "D":
							pnlClass[i].spriteName = "btn_csg_01";
							break;
						case "T":
							pnlClass[i].spriteName = "btn_csg_s07";
							break;
						default:
							pnlClass[i].spriteName = "btn_csg_00";
							break;
						}
						pnlClass[i].MakePixelPerfect();
					}
				}
				lblClassLevel.text = string.Empty + (_keepedData.rankPointLevel + 1);
				// Ranks 1 to 3 show medal sprites, and every other rank shows the number in
				// rankLabel.
				if (rank == 1)
				{
					rank1.gameObject.SetActive(true);
					rank2.gameObject.SetActive(false);
					rank3.gameObject.SetActive(false);
					rankLabel.gameObject.SetActive(false);
				}
				else if (rank == 2)
				{
					rank1.gameObject.SetActive(false);
					rank2.gameObject.SetActive(true);
					rank3.gameObject.SetActive(false);
					rankLabel.gameObject.SetActive(false);
				}
				else if (rank == 3)
				{
					rank1.gameObject.SetActive(false);
					rank2.gameObject.SetActive(false);
					rank3.gameObject.SetActive(true);
					rankLabel.gameObject.SetActive(false);
				}
				else
				{
					rank1.gameObject.SetActive(false);
					rank2.gameObject.SetActive(false);
					rank3.gameObject.SetActive(false);
					rankLabel.gameObject.SetActive(true);
					rankLabel.text = rank.ToString();
				}
				if (type == "RANKINGWR" || type == "TOP100")
				{
					// On the user's own row, world-ranking rows show the NICKNAME game option, cut
					// to seven characters, or nothing if it is missing. Other users' rows show the
					// full nickname without truncation, which replaces the short ID built above.
					if (GAME_DATA.localUser.userID == _keepedData.userID)
					{
						if (GAME_DATA.gameOptions.ContainsKey("NICKNAME") && !string.IsNullOrEmpty(GAME_DATA.gameOptions["NICKNAME"]))
						{
							text2 = GAME_DATA.gameOptions["NICKNAME"];
							if (text2.Length > 7)
							{
								text2 = text2.Substring(0, 7) + "...";
							}
						}
						else
						{
							text2 = string.Empty;
						}
					}
					else
					{
						text2 = _keepedData.nickname;
					}
					// Rank 1 gets list01, and any other rank of 3 or less, including 0 or a
					// negative value, gets list03. Higher ranks get list04.
					if (rank == 1)
					{
						defaultBackPanel.spriteName = "bg_csranking_list01";
					}
					else if (rank <= 3)
					{
						defaultBackPanel.spriteName = "bg_csranking_list03";
					}
					else
					{
						defaultBackPanel.spriteName = "bg_csranking_list04";
					}
				}
				nameLabel.text = text2;
				// In plain friend rows the preview button is wired only when there is a weekly
				// score to preview.
				if (!isAdventure && !isClans)
				{
					if (_keepedData.weekScore > 0 && btnPreview != null)
					{
						UIEventListener.Get(btnPreview.gameObject).onClick -= OnClickPreview;
						UIEventListener.Get(btnPreview.gameObject).onClick += OnClickPreview;
						btnPreview.gameObject.SetActive(true);
					}
					else if (btnPreview != null)
					{
						btnPreview.gameObject.SetActive(false);
					}
				}
				if (pnlWait != null)
				{
					pnlWait.gameObject.SetActive(false);
				}
				// The own row saves its rank into PlayerInfo. Its shoe buttons act as a block
				// toggle: when a block flag is set, shoesCantBtn shows and a tap offers
				// unblocking; otherwise shoesBtn shows the ON sprite and OnClickSendShoes offers
				// blocking.
				if (GAME_DATA.localUser.userID == _keepedData.userID)
				{
					if (myFrontPanel != null)
					{
						myFrontPanel.gameObject.SetActive(true);
					}
					myBackPanel.gameObject.SetActive(true);
					defaultBackPanel.gameObject.SetActive(false);
					PlayerInfo.GetInstance().rank = rank;
					if (shoesBtn != null)
					{
						shoesBtn.gameObject.SetActive(false);
						if (_keepedData.isBlockMessage || _keepedData.isKakaoBlock)
						{
							shoesBtn.gameObject.SetActive(false);
							shoesCantBtn.gameObject.SetActive(true);
							UIEventListener.Get(shoesCantBtn.gameObject).onClick -= OnClickDontSendShoes;
							UIEventListener.Get(shoesCantBtn.gameObject).onClick += OnClickDontSendShoes;
						}
						else
						{
							shoesBtnSprite.spriteName = "button_main_shoesON2";
							shoesBtn.gameObject.SetActive(true);
							shoesCantBtn.gameObject.SetActive(false);
						}
						UIEventListener.Get(shoesCantBtn.gameObject).onClick -= OnClickDontSendShoes;
						UIEventListener.Get(shoesCantBtn.gameObject).onClick += OnClickDontSendShoes;
						UIEventListener.Get(shoesBtn.gameObject).onClick -= OnClickSendShoes;
						UIEventListener.Get(shoesBtn.gameObject).onClick += OnClickSendShoes;
					}
				}
				else
				{
					myBackPanel.gameObject.SetActive(false);
					defaultBackPanel.gameObject.SetActive(true);
					if (shoesBtn != null)
					{
						// For a blocked friend, a visible awake button takes the slot and the
						// cannot-send button is hidden. In the other case, SetShoesView shows
						// shoesBtn only when btnAwake is hidden, so btnAwake must already be set
						// above.
						if (_keepedData.isBlockMessage || _keepedData.isKakaoBlock)
						{
							shoesBtn.gameObject.SetActive(false);
							if (btnAwake.gameObject.activeSelf)
							{
								shoesCantBtn.gameObject.SetActive(false);
								UIEventListener.Get(btnAwake.gameObject).onClick -= OnClickAwake;
							}
							else
							{
								shoesCantBtn.gameObject.SetActive(true);
							}
							UIEventListener.Get(shoesCantBtn.gameObject).onClick -= OnClickDontSendShoes;
						}
						else
						{
							SetShoesView();
							shoesBtnSprite.spriteName = "button_main_shoesSend";
							shoesCantBtn.gameObject.SetActive(false);
							UIEventListener.Get(shoesBtn.gameObject).onClick -= OnClickSendShoes;
							UIEventListener.Get(shoesBtn.gameObject).onClick += OnClickSendShoes;
							UIEventListener.Get(btnAwake.gameObject).onClick -= OnClickAwake;
							UIEventListener.Get(btnAwake.gameObject).onClick += OnClickAwake;
						}
					}
				}
				// SetSkin runs last, so the panel visibility and skin sprites it sets win over
				// those chosen earlier in this method.
				SetSkin();
				if (!isAdventure && !isClans)
				{
					// The character icon needs a positive weekly score and at least ten option
					// entries. Without them it is hidden.
					if (_keepedData.weekScore > 0 && _keepedData.weekOptionsList != null && _keepedData.weekOptionsList.Count > 9)
					{
						vehicleIcon.gameObject.SetActive(false);
						charIcon.gameObject.SetActive(true);
						// Index 8 and 9 of weekOptionsList exist because of the Count test above.
						charIcon.RefreshIconSmall(_keepedData.weekOptionsList[8], _keepedData.weekOptionsList[9]);
					}
					else
					{
						charIcon.gameObject.SetActive(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows the own-row panels only when the row's userID equals the local user's. The own row
	/// gets GAME_DATA.currentSkin, or bg_ranking_list02 when there is none. Other rows get their
	/// own skin. If an other user's skin is empty, the background keeps the sprite setData gave it
	/// earlier, such as a rank-based one.
	/// </summary>
	private void SetSkin()
	{
		if (myFrontPanel != null)
		{
			myFrontPanel.gameObject.SetActive(GAME_DATA.localUser.userID == _keepedData.userID);
		}
		if (myBackPanel != null)
		{
			myBackPanel.gameObject.SetActive(GAME_DATA.localUser.userID == _keepedData.userID);
		}
		if (defaultBackPanel != null)
		{
			defaultBackPanel.gameObject.SetActive(GAME_DATA.localUser.userID != _keepedData.userID);
		}
		if (myBackPanel != null && GAME_DATA.localUser.userID == _keepedData.userID)
		{
			if (!string.IsNullOrEmpty(GAME_DATA.currentSkin))
			{
				UIManager.GetInstance().popupRankingSkin.SetSkin(ref myBackPanel, GAME_DATA.currentSkin);
			}
			else
			{
				myBackPanel.spriteName = "bg_ranking_list02";
			}
		}
		else if (defaultBackPanel != null && !string.IsNullOrEmpty(_keepedData.skin))
		{
			UIManager.GetInstance().popupRankingSkin.SetSkin(ref defaultBackPanel, _keepedData.skin);
		}
	}

	/// <summary>
	/// Shoes and awake share one slot. The shoes button shows only while btnAwake is inactive, so
	/// callers must settle btnAwake's state first.
	/// </summary>
	private void SetShoesView()
	{
		if (btnAwake.gameObject.activeSelf)
		{
			shoesBtn.gameObject.SetActive(false);
		}
		else
		{
			shoesBtn.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Splits a comma-separated list of key:value pairs and returns the value of the first pair
	/// whose key matches. For example, "CT:12,XY:3" with "CT" returns "12". A missing key returns
	/// an empty string, and a null or empty str logs an error and returns an empty string.
	/// </summary>
	private string getOption(string str, string opStr)
	{
		if (string.IsNullOrEmpty(str))
		{
			Debug.LogError("str " + str + "is null");
			return string.Empty;
		}
		string[] array = str.Split(',');
		foreach (string text in array)
		{
			string[] array2 = text.Split(':');
			if (array2[0] == opStr)
			{
				return array2[1];
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Repeats only the avatar download, without calling init. Banner rows return straight away.
	/// _keepedData is used without a null check, so setData must have run first. Only RANKINGWR
	/// rebuilds the avatar URL here; LASTRANKINGWR reads the CT option from myLastWeekOpts, and
	/// every other type uses image_url.
	/// </summary>
	public void setLoad()
	{
		if (_keepedData.userID == "START_PACK")
		{
			return;
		}
		if (_keepedData.userID == "EVT_WR2_XPROMO")
		{
			return;
		}
		if (_keepedData.userID == "CASH_PRODUCT")
		{
			return;
		}
		if (_keepedData.userID == "CASH_PRODUCT_NEW")
		{
			return;
		}
		if (_keepedData.userID.Contains("MAIN_BANNER"))
		{
			return;
		}
		if (type == "RANKINGWR")
		{
			string url;
			if (_keepedData.weekOptionsList != null && _keepedData.weekOptionsList.Count > 8 && !string.IsNullOrEmpty(_keepedData.weekOptionsList[0]))
			{
				// Both branches build the same URL. Index 8 exists because of the Count test above.
				if (_keepedData.weekOptionsList[0].IndexOf("CHAR") == 0)
				{
					url = string.Format("http://wr-cdn.example/res/champ_profiles/profile3_CHAR{0}.png", _keepedData.weekOptionsList[8]);
				}
				else
				{
					url = string.Format("http://wr-cdn.example/res/champ_profiles/profile3_CHAR{0}.png", _keepedData.weekOptionsList[8]);
				}
				if (_keepedData.weekOptionsList.Count > 8 && _keepedData.weekOptionsList[8] == "29")
				{
					url = string.Format("http://wr-cdn.example/res/champ_profiles/profile3_CHAR{0}.png", "29N");
				}
			}
			else
			{
				url = string.Empty;
			}
			face.down(url);
		}
		else if (type == "LASTRANKINGWR")
		{
			if (!string.IsNullOrEmpty(_keepedData.myLastWeekOpts) && getOption(_keepedData.myLastWeekOpts, "CT") != string.Empty)
			{
				string url2 = string.Format("http://wr-cdn.example/res/champ_profiles/profile3_CHAR{0}.png", getOption(_keepedData.myLastWeekOpts, "CT"));
				face.down(url2);
			}
			else
			{
				face.down(string.Empty);
			}
		}
		else
		{
			face.down(_keepedData.image_url);
		}
	}

	private void OnClickSendGift(GameObject go)
	{
		// Closes the gift list before opening the gold gift shop for this row's user.
		UIManager.GetInstance().popupGiftList.Close();
		UISystemPopup.OpenPopupShopGiftGold(_keepedData.userID, _keepedData.nickname);
	}

	private void OnClickSendShoes(GameObject go)
	{
		// Taps are ignored until Time.time passes UISystemPopup.allClosedTime. The own row asks to
		// block shoes, INVITE rows fill the {from}, {to} and {leftfspoint} placeholders before
		// confirming, and RANKING rows open the multi-send popup. Other types do nothing.
		if (UISystemPopup.allClosedTime < Time.time)
		{
			if (_keepedData.userID == GAME_DATA.localUser.userID)
			{
				UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_BLOCK_SHOES, "ok_cancel", OnBlockShoes);
			}
			else if (type == "INVITE")
			{
				string text = GAME_DATA.invitePopupText;
				text = text.Replace("{from}", GAME_DATA.localUser.nickname);
				text = text.Replace("{to}", _keepedData.nickname);
				text = text.Replace("{leftfspoint}", PlayerInfo.GetInstance().friendLeftTodayPoint.ToString());
				UISystemPopup.OpenPopup(string.Empty, text, "ok_cancel", SendInvite);
			}
			else if (type == "RANKING")
			{
				UIManager.GetInstance().popupShoesSendMulti.Open(_keepedData.userID);
			}
		}
	}

	private void OnClickAwake(GameObject go)
	{
		UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_AWAKE, _keepedData.nickname), "ok_cancel", SendAwake);
	}

	private void SendAwake()
	{
		// At 39 entries the list is one below the 40 limit that setData checks before showing
		// awake buttons, so the rank panel is flagged for refresh. After sending, the slot
		// switches from awake back to shoes.
		if (GAME_DATA.noScoreEventFriendList.Count == 39)
		{
			NetworkManager.GetInstance().isRefreshRankPanel = true;
		}
		SendShoes();
		btnAwake.gameObject.SetActive(false);
		shoesBtn.gameObject.SetActive(true);
	}

	private void OnClickDontSendShoes(GameObject go)
	{
		// Only the user's own row reacts. If the local user's second block flag (the one other
		// than isBlockMessage) is set, only an ok alert appears. Otherwise a confirmation leads to
		// OnUnBlockShoes.
		if (UISystemPopup.allClosedTime < Time.time && _keepedData.userID == GAME_DATA.localUser.userID)
		{
			if (GAME_DATA.localUser.isKakaoBlock)
			{
				UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_UNBLOCK_ALERT, "ok");
			}
			else
			{
				UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_UNBLOCK_SHOES, "ok_cancel", OnUnBlockShoes);
			}
		}
	}

	private void OnClickPreview(GameObject go)
	{
		// Keeps the preview panel's current x and z and sets only its y. RANKINGWR and TOP100 use
		// -161. Other rows use -20, or -113 when the list banner is hidden. Each row type passes
		// its own option list and mode string.
		vec3 = UIManager.GetInstance().previewPanel.transform.localPosition;
		if (type == "RANKINGWR")
		{
			vec3.y = -161f;
			UIManager.GetInstance().previewPanel.Open(_keepedData.nickname, _keepedData.weekOptionsList, _keepedData.userID, "CHAMPIONSHIP", isAdventure: false);
		}
		else if (type == "TOP100")
		{
			vec3.y = -161f;
			if (UIManager.GetInstance().ClansReady.gameObject.activeSelf)
			{
				UIManager.GetInstance().previewPanel.Open(_keepedData.nickname, _keepedData.weekOptionsList, _keepedData.userID, "CLANS", isAdventure: false);
			}
			else
			{
				UIManager.GetInstance().previewPanel.Open(_keepedData.nickname, _keepedData.weekOptionsList, _keepedData.userID, "TOP100", isAdventure: false);
			}
		}
		else
		{
			vec3.y = -20f;
			if (!UIManager.GetInstance().rankingTitle.btnListBanner.gameObject.activeSelf)
			{
				vec3.y = -113f;
			}
			if (isAdventure && UIManager.GetInstance().rankingTitle.isAdvTab1)
			{
				UIManager.GetInstance().previewPanel.Open(_keepedData.nickname, _keepedData.stageOptionsList, _keepedData.userID, "STAGE", isAdventure: false);
			}
			else if (isAdventure && !UIManager.GetInstance().rankingTitle.isAdvTab1)
			{
				UIManager.GetInstance().previewPanel.Open(_keepedData.nickname, _keepedData.stageDow8OptionsList, _keepedData.userID, "STAGE", isAdventure: false);
			}
			else if (isClans)
			{
				UIManager.GetInstance().previewPanel.Open(_keepedData.nickname, _keepedData.clansOptionsList, _keepedData.userID, "CLANS", isAdventure: false);
			}
			else
			{
				UIManager.GetInstance().previewPanel.Open(_keepedData.nickname, _keepedData.weekOptionsList, _keepedData.userID, "FRIEND", isAdventure: false);
			}
		}
		UIManager.GetInstance().previewPanel.transform.localPosition = vec3;
		// The popup offset is rebuilt from zero each time. TOP100 moves it to x 220, and to y -30
		// while ClansReady is active.
		vec3 = Vector3.zero;
		if (type == "TOP100")
		{
			vec3.x = 220f;
			if (UIManager.GetInstance().ClansReady.gameObject.activeSelf)
			{
				vec3.y = -30f;
			}
		}
		UIManager.GetInstance().previewPanel.popup.transform.localPosition = vec3;
	}

	private void OnUnBlockShoes()
	{
		// After unblocking, the shoes slot returns to the send button and the server is told the
		// block is off.
		SetShoesView();
		shoesBtnSprite.spriteName = "button_main_shoesON2";
		shoesCantBtn.gameObject.SetActive(false);
		NetworkManager.GetInstance().SendMessageBlock(false);
	}

	private void OnBlockShoes()
	{
		shoesBtn.gameObject.SetActive(false);
		shoesCantBtn.gameObject.SetActive(true);
		NetworkManager.GetInstance().SendMessageBlock(true);
	}

	private void SendShoes()
	{
		NetworkManager.GetInstance().SendShoes(_keepedData.userID);
	}

	private void SendInvite()
	{
		// The button is disabled and isInvited is set before the network call, so a redraw from
		// the same GameUser keeps the invite marked as sent. The global invitedCount is also
		// increased.
		shoesBtn.isEnabled = false;
		_keepedData.isInvited = true;
		GAME_DATA.invitedCount++;
		NetworkManager.GetInstance().SendInvite(_keepedData.userID);
	}

	private void Update()
	{
		// Runs only for RANKING rows of other real users, and not while the rank page shows
		// WORLDRANKING. It asks NetworkManager for the remaining cooldown on every frame.
		if (_keepedData != null && _keepedData.userID != "START_PACK" && _keepedData.userID != "EVT_WR2_XPROMO" && _keepedData.userID != "CASH_PRODUCT" && _keepedData.userID != "CASH_PRODUCT_NEW" && !_keepedData.userID.Contains("MAIN_BANNER") && type == "RANKING" && UIManager.GetInstance().rankPageType != RankingManager.TYPE.WORLDRANKING && _keepedData.userID != GAME_DATA.localUser.userID)
		{
			_leftTick = NetworkManager.GetInstance().GetLeftTick(_keepedData.userID);
			if (_leftTick > 0)
			{
				shoesCantBtn.gameObject.SetActive(false);
				shoesBtn.gameObject.SetActive(false);
				pnlWait.gameObject.SetActive(true);
				// Splits the ticks into hours, minutes and seconds. 3725 gives 5 s, then 62, then
				// 2 min and 1 h, so the hour-minute text gets 1 and 2. 125 uses the minute-second
				// text with 2 and 5, and 45 shows seconds only.
				_leftSec = _leftTick % 60;
				_leftTick = (_leftTick - _leftSec) / 60;
				_leftMin = _leftTick % 60;
				_leftHour = (_leftTick - _leftMin) / 60;
				if (_leftHour > 0 || _leftMin > 0)
				{
					if (_leftHour > 0)
					{
						lblLeftTime.text = string.Format(TextDatas.TIME_HOUR_MIN, _leftHour, _leftMin);
					}
					else
					{
						lblLeftTime.text = string.Format(TextDatas.TIME_MIN_SEC, _leftMin, _leftSec);
					}
				}
				else
				{
					lblLeftTime.text = string.Format(TextDatas.TIME_SEC, _leftSec);
				}
			}
			else if (pnlWait.activeSelf)
			{
				pnlWait.SetActive(false);
				if (_keepedData.isBlockMessage || _keepedData.isKakaoBlock)
				{
					shoesCantBtn.gameObject.SetActive(true);
					shoesBtn.gameObject.SetActive(false);
				}
				else
				{
					shoesCantBtn.gameObject.SetActive(false);
					SetShoesView();
				}
			}
		}
	}

	private void openStartPackShop(GameObject go)
	{
		UISystemPopup.OpenStartPackShop(_keepedData.image_url);
	}

	private void openStartPackShop2(GameObject go)
	{
		UISystemPopup.OpenStartPackShop3();
	}

	private void openBanner(GameObject go)
	{
		// Acts in this order: an image opens a popup whose message joins image, optional link and
		// a BANNER marker with "|". Otherwise a link opens in the browser, and otherwise an action
		// goes to ViewGOTO. A null extData, or one with none of these keys, does nothing.
		if (_keepedData.extData != null)
		{
			if ((_keepedData.extData.ContainsKey("image") && _keepedData.extData["image"] != string.Empty) ? true : false)
			{
				if ((_keepedData.extData.ContainsKey("link") && _keepedData.extData["link"] != string.Empty) ? true : false)
				{
					UISystemPopup.OpenPopup(string.Empty, _keepedData.extData["image"] + "|" + _keepedData.extData["link"] + "|BANNER", "ok");
				}
				else
				{
					UISystemPopup.OpenPopup(string.Empty, _keepedData.extData["image"] + "|BANNER", "ok");
				}
			}
			else if ((_keepedData.extData.ContainsKey("link") && _keepedData.extData["link"] != string.Empty) ? true : false)
			{
				Application.OpenURL(_keepedData.extData["link"]);
			}
			else if ((_keepedData.extData.ContainsKey("action") && _keepedData.extData["action"] != string.Empty) ? true : false)
			{
				UIManager.GetInstance().ViewGOTO(_keepedData.extData["action"]);
			}
		}
	}

	private void openEvent(GameObject go)
	{
		// image_url holds either the OPEN_TAB marker, which opens a shop tab, or an address passed
		// to Application.OpenURL.
		if (_keepedData.image_url == "OPEN_TAB")
		{
			UIManager.GetInstance().OnSelectShop0_2(go);
		}
		else
		{
			Application.OpenURL(_keepedData.image_url);
		}
	}

	public void OnClickShoesCheck(GameObject go)
	{
		// Unchecking always removes the ID. Checking shows the mark only if CheckAdd accepts the
		// ID, so a refused add leaves the row unchecked.
		if (pnlCheck.activeSelf)
		{
			pnlCheck.SetActive(false);
			UIManager.GetInstance().popupShoesSendMulti.CheckRemove(_keepedData.userID);
		}
		else
		{
			pnlCheck.SetActive(UIManager.GetInstance().popupShoesSendMulti.CheckAdd(_keepedData.userID));
		}
	}
}
