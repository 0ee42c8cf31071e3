/*
 * Runs the clan-battle ready screen, a MonoBehaviour popup. Open fills it once from the shared
 * game data: per-clan boss health bars and ranks, the player's score, grade bands, free tickets
 * and the sale badge. It also moves the shared preview panel under this popup. Update redraws the
 * event countdown every frame, plus the ticket-reset countdown while the start button is disabled.
 * GoToMain and StartClans call ReturnPreview to put the panel back where Open found it.
 * ClickClanStart checks that the player may enter before showing the entry popup.
 */
using System;
using lormevex;
using UnityEngine;

public class UIPopupClansReady : MonoBehaviour
{
	[Header("MAIN")]
	public UIButton btnGoMain;

	public UIButton btnGoClansStart;

	public UIButton btnSetting;

	public UIButton btnShop;

	public UISprite sprSale;

	public UISprite sprNotSet;

	public UILabel lblTime;

	public UILabel lblScore;

	public UILabel lblTicketTime;

	public Transform tranPreview;

	public GameObject goTicketTime;

	public UISprite sprBossIcon;

	public UISprite sprBossName;

	public UISprite sprClan;

	public PhotoDownLoader profile;

	public UILabel lblName;

	public UISprite[] sprTickets;

	public UISprite sprStartBtn;

	[Header("TABS")]
	public UIButton btnTabClans;

	public UIButton btnTabGrades;

	public UISprite sprTabClans;

	public UISprite sprTabGrades;

	public GameObject objClans;

	public GameObject objGrades;

	[Header("CLANS")]
	public UIButton[] btnsTop50;

	public UISlider[] sliderClans;

	public UILabel[] lblClansScore;

	public UILabel[] lblClansRank;

	[Header("GRADES")]
	public UILabel[] lblGradeScores;

	public UILabel[] lblGradeRewards;

	public Transform tranGradeFocus;

	public UISprite sprShoes;

	[Header("FOOTER")]
	public UIButton btnInfo;

	public UIButton btnInfoReward;

	public UIButton btnClansBoxInfo;

	public UIPopupClansReadyItem readyItem;

	public UIPopupClansReadyMisson readyMisson;

	/// <summary>
	/// Scratch loop counters and a parsed band score, shared by Start, Open and RefreshPlayBtnBg;
	/// no method relies on their values between calls.
	/// </summary>
	private int num;
	
	private int num2;
	
	private long num3;

	private Vector3 vec3;
	
	/// <summary>
	/// Position and parent of the preview panel saved by Open, so ReturnPreview can restore them.
	/// They stay unset until Open has run once.
	/// </summary>
	private Vector3 backupVec3;

	private Transform backParent;

	/// <summary>
	/// Seconds to break down, and the day, hour, minute and second parts that WriteTime writes into
	/// timeText.
	/// </summary>
	private int _leftTotalSec;

	private int _tmpSec;

	private int _leftDay;

	private int _leftHour;

	private int _leftMin;

	private int _leftSec;

	private string timeText;
	
	private DateTime time;

	private void Start()
	{
		vec3 = default(Vector3);
		UIEventListener.Get(btnGoMain.gameObject).onClick = ClickGoMain;
		UIEventListener.Get(btnShop.gameObject).onClick = ClickShop;
		UIEventListener.Get(btnSetting.gameObject).onClick = ClickSetting;
		UIEventListener.Get(btnGoClansStart.gameObject).onClick = ClickClanStart;
		UIEventListener.Get(btnInfo.gameObject).onClick = ClickInfo;
		UIEventListener.Get(btnInfoReward.gameObject).onClick = ClickInfoReward;
		UIEventListener.Get(btnClansBoxInfo.gameObject).onClick = ClickClansBoxInfo;
		UIEventListener.Get(btnTabClans.gameObject).onClick = ClickTabClans;
		UIEventListener.Get(btnTabGrades.gameObject).onClick = ClickTabGrades;
		for (num = 0; num < btnsTop50.Length; num++)
		{
			UIEventListener.Get(btnsTop50[num].gameObject).onClick = ClickTop;
		}
	}

	public void Open()
	{
		base.gameObject.SetActive(true);
		// Stops a Close that GoToMain scheduled one second ahead, so reopening soon after leaving
		// does not hide the new popup.
		base.CancelInvoke("Close");
		UIManager.GetInstance().SetRightMoneyInfo(base.transform);
		goTicketTime.SetActive(false);
		lblTicketTime.text = string.Empty;
		lblTime.text = string.Empty;
		tranPreview.gameObject.SetActive(true);
		// Reparents the shared preview panel under tranPreview at a fixed x and z. The old parent
		// and position are kept for ReturnPreview.
		backupVec3 = UIManager.GetInstance().previewPanel.transform.localPosition;
		backParent = UIManager.GetInstance().previewPanel.transform.parent;
		UIManager.GetInstance().previewPanel.transform.parent = tranPreview;
		vec3.x = -370f;
		vec3.z = -500f;
		UIManager.GetInstance().previewPanel.transform.localPosition = vec3;
		UIManager.GetInstance().previewPanel.OnClickClose(null);
		RankerData myRankerData = RankingManager.GetInstance().GetMyRankerData();
		profile.init(myRankerData.faceurl, false);
		profile.down(myRankerData.faceurl);
		lblName.text = myRankerData.name;
		// The checks run from weakest to strongest, so a later match overwrites the sprite: a
		// global sale beats an event, and an event beats a special product.
		sprSale.gameObject.SetActive(false);
		if (Shop.cashSpecialProduct.Count > 0)
		{
			sprSale.gameObject.SetActive(true);
			sprSale.spriteName = "icon_special";
		}
		if (Shop.eventAll)
		{
			sprSale.gameObject.SetActive(true);
			sprSale.spriteName = "icon_event";
		}
		if (Shop.saleAll)
		{
			sprSale.gameObject.SetActive(true);
			sprSale.spriteName = "icon_sale";
		}
		Main.GetInstance().bossManager.ui.SetClansType();
		sprBossIcon.spriteName = "icon_camp_boss" + (int)Main.GetInstance().bossManager.ui.GetClanType();
		sprBossName.spriteName = "title_text_camp_0" + (int)Main.GetInstance().bossManager.ui.GetClanType();
		sprBossIcon.MakePixelPerfect();
		sprBossName.MakePixelPerfect();
		readyItem.Open();
		readyMisson.Refresh();
		// Team rankings are keyed by "1", "2", … matching slot order. A missing key throws.
		// Example: max HP 200 and damage 50 give 150/200 = 0.75, then CeilToInt(7500)/100 = 75,
		// shown as "75%".
		for (num = 0; num < sliderClans.Length; num++)
		{
			sliderClans[num].sliderValue = (float)(GAME_DATA.clansData.teamRanking[(num + 1).ToString()].bossMaxHp - GAME_DATA.clansData.teamRanking[(num + 1).ToString()].bossDamagedHp) / (float)GAME_DATA.clansData.teamRanking[(num + 1).ToString()].bossMaxHp;
			lblClansScore[num].text = (Mathf.CeilToInt(sliderClans[num].sliderValue * 10000f) / 100f).ToString();
			// Cuts any float-format decimals past two, so "12.345" becomes "12.34".
			if (lblClansScore[num].text.IndexOf(".") != -1 && lblClansScore[num].text.Split('.')[1].Length > 2)
			{
				lblClansScore[num].text = lblClansScore[num].text.Split('.')[0] + "." + lblClansScore[num].text.Split('.')[1].Substring(0, 2);
			}
			lblClansScore[num].text += "%";
			// A boss with no health left shows the fixed completion text instead of "0%".
			if (lblClansScore[num].text == "0%")
			{
				lblClansScore[num].text = "토벌완료";
			}
			lblClansRank[num].text = string.Format(TextDatas.INFO_RANK, GAME_DATA.clansData.teamRanking[(num + 1).ToString()].teamRank);
			vec3 = lblClansScore[num].transform.parent.localPosition;
			// Ranks 1 to 3 each move the row to a fixed height. Any other rank keeps the row where
			// it was.
			switch (GAME_DATA.clansData.teamRanking[(num + 1).ToString()].teamRank)
			{
			case 1:
				vec3.y = 76f;
				break;
			case 2:
				vec3.y = -13f;
				break;
			case 3:
				vec3.y = -102f;
				break;
			}
			lblClansScore[num].transform.parent.localPosition = vec3;
		}
		sprClan.spriteName = "icon_camp_" + GAME_DATA.clansData.myTeamId;
		sprClan.MakePixelPerfect();
		lblScore.text = UIManager.GetStrScore(GAME_DATA.clansData.myPoint, false, true);
		// Shows one ticket sprite per free ticket, so two tickets light the first two sprites.
		for (num = 0; num < sprTickets.Length; num++)
		{
			sprTickets[num].gameObject.SetActive(num < GAME_DATA.clansFreeTicket);
		}
		RefreshPlayBtnBg();
		sprNotSet.gameObject.SetActive(IsNeedSetting());
		// Resets the grade display before the bands are read: default shoe sprite, focus at y =
		// -162, and each score label as a centred "-".
		sprShoes.spriteName = "btn_csg_01";
		vec3 = tranGradeFocus.localPosition;
		vec3.y = -162f;
		tranGradeFocus.localPosition = vec3;
		for (num = 0; num < lblGradeScores.Length; num++)
		{
			lblGradeScores[num].text = "-";
			lblGradeScores[num].pivot = UIWidget.Pivot.Center;
			vec3 = lblGradeScores[num].transform.localPosition;
			vec3.x = 0f;
			lblGradeScores[num].transform.localPosition = vec3;
			if (GAME_DATA.clansData.groupRankData.ContainsKey("RWD_BND_" + num))
			{
                // The reward band is comma-separated TYPE:amount pairs. Only GOLD is shown. Band 0
                // also gets the fixed skin suffix. With no GOLD pair, the label keeps its old
                // text.
                string[] array = GAME_DATA.clansData.groupRankData["RWD_BND_" + num].Split(',');
				for (num2 = 0; num2 < array.Length; num2++)
				{
					string[] array2 = array[num2].Split(':');
					if (array2[0] == "GOLD")
					{
						lblGradeRewards[num].text = "x" + array2[1];
						if (num == 0)
						{
							lblGradeRewards[num].text += ",랭킹스킨";
						}
					}
				}
			}
			if (!GAME_DATA.clansData.groupRankData.ContainsKey("SCR_BND_" + num))
			{
				continue;
			}
			// Throws if the band value is not a number. Bands of zero or less are skipped and keep
			// the "-" label.
			num3 = long.Parse(GAME_DATA.clansData.groupRankData["SCR_BND_" + num]);
			if (num3 <= 0)
			{
				continue;
			}
			// Only the first band, by lowest index, that the player's score reaches sets the shoe
			// sprite and focus, since afterwards the sprite is no longer "btn_csg_01". Example:
			// band 2 gives sprite 5 and focus y = 23 - 74 = -51. Band 3 gives 7 - 3 - 1 = 3.
			if (sprShoes.spriteName == "btn_csg_01" && GAME_DATA.clansData.myPoint >= num3)
			{
				num2 = 7 - num;
				if (num > 2)
				{
					num2--;
				}
				sprShoes.spriteName = "btn_csg_0" + num2;
				vec3 = tranGradeFocus.localPosition;
				vec3.y = 23 - 37 * num;
				tranGradeFocus.localPosition = vec3;
			}
			// A band with a score is right-aligned at x = 75, not centred.
			lblGradeScores[num].text = UIManager.GetStrScore(num3, true, true);
			lblGradeScores[num].pivot = UIWidget.Pivot.Right;
			vec3 = lblGradeScores[num].transform.localPosition;
			vec3.x = 75f;
			lblGradeScores[num].transform.localPosition = vec3;
		}
		Invoke("CheckTutorial", 1f);
	}

	private void CheckTutorial()
	{
		UISystemPopup.GetInstance().popupTutorialGuide.SetStopStep(UIPopupTutorialGuide.TYPE_CLAN_REWARD1, 0.1f);
	}

	public void RefreshPlayBtnBg()
	{
		// Entry is possible with a free ticket or with the readyItem check at index 4 ticked. The
		// ticket timer shows only when the button is disabled, and Update reads that flag to
		// decide whether to count down.
		if (GAME_DATA.clansFreeTicket > 0 || readyItem.checkItems[4].isChecked)
		{
			sprStartBtn.spriteName = "btn_camp_run";
			btnGoClansStart.isEnabled = true;
		}
		else
		{
			sprStartBtn.spriteName = "btn_camp_run_dis";
			btnGoClansStart.isEnabled = false;
		}
		sprStartBtn.MakePixelPerfect();
		goTicketTime.SetActive(!btnGoClansStart.isEnabled);
	}

	public bool IsNeedSetting()
	{
		// A missing "NEED" key counts as needing setup. Otherwise any non-zero integer does. A
		// non-numeric value throws.
		if (!GAME_DATA.clansSettingDatas.ContainsKey("NEED"))
		{
			return true;
		}
		return (int.Parse(GAME_DATA.clansSettingDatas["NEED"]) != 0) ? true : false;
	}

	public void ClickGoMain(GameObject obj)
	{
		// Leaving does nothing until the tutorial guide flag 803 has been stored in notAnymore.
		if (GAME_DATA.notAnymore.ContainsKey("TUTORIAL_GUIDE_TYPE_" + 803))
		{
			GoToMain();
		}
	}

	private void GoToMain()
	{
		// Starts the slide animations and closes the popup one second later, after they have had
		// time to play.
		UIManager.GetInstance().nowPageName = UIManager.PAGE.MAIN;
		UIManager.GetInstance().mainPanel.animation.Play("menu_leftToCenter");
		base.animation.Play("menu_centerToRight");
		Invoke("Close", 1f);
		ReturnPreview();
	}

	private void ReturnPreview()
	{
		// Undoes the reparenting from Open.
		UIManager.GetInstance().previewPanel.transform.parent = backParent;
		UIManager.GetInstance().previewPanel.transform.localPosition = backupVec3;
		UIManager.GetInstance().previewPanel.OnClickClose(null);
	}

	private void Update()
	{
		// Once the event has ended, the label is set to the fixed settlement text. That text check
		// makes the end popup open only once, and only while the current page is not the enum's
		// zero value.
		if (GAME_DATA.tbLeftTime <= 0 || GAME_DATA.ClansLeftTime.Ticks < DateTime.Now.Ticks)
		{
			if (UIManager.GetInstance().nowPageName != 0 && lblTime.text != "정산중")
			{
				UISystemPopup.OpenPopup(string.Empty, "진영전이 종료되었습니다.", "ok", GoToMain);
			}
			lblTime.text = "정산중";
			return;
		}
		// Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds.
		_leftTotalSec = (int)((GAME_DATA.ClansLeftTime.Ticks - DateTime.Now.Ticks) / 10000000);
		WriteTime();
		lblTime.text = timeText + " 남음";
		if (goTicketTime.activeSelf)
		{
			// Counts down to the next local midnight: today's 00:00 plus 24 hours, minus now.
			// Seconds are always added, even when WriteTime left the text empty.
			time = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
			time = time.AddHours(24.0);
			_leftTotalSec = (int)((time.Ticks - DateTime.Now.Ticks) / 10000000);
			WriteTime();
			timeText += string.Format(TextDatas.TIME_SEC, _leftSec.ToString());
			lblTicketTime.text = timeText;
		}
	}

	private void WriteTime()
	{
		// Splits the seconds into parts. Example: 93784 gives 1 day, 1 hour, 3 minutes and 4
		// seconds. Only the two largest parts are shown. Under one minute the text stays empty.
		_tmpSec = _leftTotalSec;
		_leftDay = _tmpSec / 60 / 60 / 24;
		_tmpSec %= 86400;
		_leftHour = _tmpSec / 60 / 60;
		_tmpSec %= 3600;
		_leftMin = _tmpSec / 60;
		_tmpSec %= 60;
		_leftSec = _tmpSec;
		timeText = string.Empty;
		if (_leftDay > 0)
		{
			timeText = string.Format(TextDatas.TIME_DAY_HOUR_MIN, _leftDay.ToString(), _leftHour.ToString(), _leftMin.ToString());
		}
		else if (_leftHour > 0)
		{
			timeText = string.Format(TextDatas.TIME_HOUR_MIN, _leftHour.ToString(), _leftMin.ToString());
		}
		else if (_leftMin > 0)
		{
			timeText = string.Format(TextDatas.TIME_MIN_SEC, _leftMin.ToString(), _leftSec.ToString());
		}
	}

	public void Close()
	{
		base.gameObject.SetActive(false);
	}

	public void ClickTop(GameObject obj)
	{
		// The camp index is the part of the button's object name from character 11 on. It is
		// parsed as an integer for the top list and sent to the server as a string.
		UIManager.GetInstance().popupTop100.campIdx = int.Parse(obj.name.Substring(11));
		NetworkManager.GetInstance().SendClansTop10(obj.name.Substring(11));
	}

	public void ClickShop(GameObject obj)
	{
		UISystemPopup.GetInstance().OnGoBuyShop();
	}

	public void ClickSetting(GameObject obj)
	{
		UIManager.GetInstance().popupAdventureSetting.OpenClans();
	}

	public void ClickTabClans(GameObject obj)
	{
		objClans.SetActive(true);
		objGrades.SetActive(false);
		sprTabClans.spriteName = "btn_camp_campinfo_2";
		sprTabGrades.spriteName = "btn_camp_gradeinfo_1";
	}

	public void ClickTabGrades(GameObject obj)
	{
		objClans.SetActive(false);
		objGrades.SetActive(true);
		sprTabClans.spriteName = "btn_camp_campinfo_1";
		sprTabGrades.spriteName = "btn_camp_gradeinfo_2";
	}

	public void ClickInfo(GameObject obj)
	{
		UIManager.GetInstance().popupDungeonbox.Open(UIPopupDungeonBox.noticePopupType.EXPLAIN_CLANS_INFO);
	}

	public void ClickInfoReward(GameObject obj)
	{
		UIManager.GetInstance().popupDungeonbox.Open(UIPopupDungeonBox.noticePopupType.EXPLAIN_CLANS_INFO_BOSS);
	}

	public void ClickClansBoxInfo(GameObject obj)
	{
		UIManager.GetInstance().popupDungeonbox.Open(UIPopupDungeonBox.noticePopupType.EXPLAIN_ANCIENT_BOX_INFO);
	}

	public void ClickClanStart(GameObject obj)
	{
		// The checks run in order: tutorial flag, my clan's boss already defeated, no character
		// set under key "C", and then readyItem.CheckPrice. The entry popup opens only if all of
		// them pass.
		if (!GAME_DATA.notAnymore.ContainsKey("TUTORIAL_GUIDE_TYPE_" + 803))
		{
			return;
		}
		if (GAME_DATA.clansData.teamRanking[GAME_DATA.clansData.myTeamId].bossDamagedHp >= GAME_DATA.clansData.teamRanking[GAME_DATA.clansData.myTeamId].bossMaxHp)
		{
			UISystemPopup.OpenPopup(string.Empty, string.Format("[{0}]\n 보스 토벌이 완료되었습니다.", TextDatas.GetInstance().CLANS_NAMES[int.Parse(GAME_DATA.clansData.myTeamId)]), "ok");
		}
		else if (!GAME_DATA.clansSettingDatas.ContainsKey("C") || GAME_DATA.clansSettingDatas["C"] == string.Empty || GAME_DATA.clansSettingDatas["C"] == "0")
		{
			UISystemPopup.OpenPopup(string.Empty, "캐릭터가 장착되지 않았습니다.\n진영전에 참가할 캐릭터를 선택해 주세요.", "ok", UIManager.GetInstance().popupAdventureSetting.OpenClans);
		}
		else if (readyItem.CheckPrice())
		{
			UISystemPopup.OpenPopup(null, string.Empty, "tutorialinfoclans");
		}
	}

	/// <summary>
	/// Puts the preview panel back and raises the tutorial step to at least 1 before closing. The
	/// normal map is selected before the game scene starts loading.
	/// </summary>
	public void StartClans()
	{
		ReturnPreview();
		if (PlayerInfo.GetInstance().tutorialStep <= 0)
		{
			PlayerInfo.GetInstance().tutorialStep = 1;
		}
		Close();
		PlayerInfo.GetInstance().SelectNormalMap();
		SceneManager.GetInstance().GoGameWithLoading();
	}
}
