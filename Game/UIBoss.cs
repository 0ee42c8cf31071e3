/*
 * Drives the boss-fight overlay: a sliding start banner, the boss HP and countdown display, pooled
 * floating damage numbers, and a result popup with a grade, a score multiplier and a treasure box.
 * Clan runs add an attack-bonus banner, tiles that collapse underfoot on stages 8 and 9, scrolling
 * sea and grass panels, and a freeze that the player breaks by tapping. UpdateAndMove is the
 * per-frame entry point and steps whichever banner or popup is active. ViewStart runs first, then
 * UpdateStart, then HideStart, which hands control back to bossManager. SetBossResult must run
 * before ViewFinish, which then runs UpdateFinish and HideFinish. SetClansType must run before
 * Init, because Init reads clan_type to set downland, and the banners share vec3, moveSpeed and
 * timeHide, so only one of them animates at a time.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using lormevex;

public class UIBoss : MonoBehaviour
{
	/// <summary>
	/// Values start at 1, so the number parsed in SetClansType maps straight to a member and can
	/// index CLANS_BOSS_NAMES. MAX marks "no test override" in SetClansType.
	/// </summary>
	public enum CLANTYPE
	{
		KRAKEN = 1,
		PRAU,
		LEVIATHAN,
		BAHAMUT,
		MAX
	}
	/// <summary>
	/// Tile clip names are built as str_item + stage + suffix; on stage 9 that gives "item9_0" for
	/// an intact tile and "item9_1" for a collapsed one.
	/// </summary>
	const string str_item = "item";
	const string str_0 = "_0";
	const string str_1 = "_1";
	UIBoss.CLANTYPE clan_type;
	/// <summary>
	/// Set in Init only for clan runs against KRAKEN or LEVIATHAN. On stages 8 and 9 it turns on
	/// tile collapsing, reduced land scale and sea scrolling.
	/// </summary>
	bool downland = false;

	const string sea_front_1 = "sea_front1";
	const string sea_front_2 = "sea_front2";
	const string grass_front_1 = "grass_front1";
	const string grass_front_2 = "grass_front2";

	/// <summary>
	/// DownUIMove treats this value as "move down". Any other target moves the object up.
	/// </summary>
	const int downPos = -150;
	/// <summary>
	/// Units moved per call. The step is not scaled by frame time.
	/// </summary>
	const int downUISpeed = 7;


	//--------------------------------------------
	public UISlider bossHPSlider;
	public UILabel lblTime;
	public UILabel lblScore;
	public UILabel lblScoreMulti;
	public UILabel lblBoxCnt;
	public UILabel lblComment;
	public UILabel lblStartTxt;
	public GameObject goFinish;
	public GameObject goStart;
	public GameObject goPlay;
	public UISprite spGrade;
	public UISprite spBox;
	public UISprite spStartDragon;
	public UISprite spIngameBox;
	public UISprite spIcon;
	public ParticleSystem eff_box;
	/// <summary>
	/// Pool for the floating damage numbers. An inactive label is free for CreateLabel to reuse.
	/// </summary>
	public FieldLabel[] labels;
	private int tmpNum;
	private int tmpNum2;
	private int num;
	private float tmpMulti;
	/// <summary>
	/// During the fight this holds the remaining time in hundredths of a second. SetBossResult
	/// turns it into elapsed whole seconds.
	/// </summary>
	private int rateTime;		//보스 클리어시 걸린 시간 계산을 위해서
	/// <summary>
	/// Deadline in Time.time for whichever banner or popup is showing. Each Update method checks
	/// the remaining seconds against its own thresholds.
	/// </summary>
	private float timeHide;
	/// <summary>
	/// Each slide-in starts at -100 and rises by 2.65 per frame, so the panel slows as it arrives.
	/// During the slide-out it falls by 5 per frame.
	/// </summary>
	private float moveSpeed;
	//--------------------------------------------

	bool isBigEvent = false;
	bool isNewyearEvent = false;
	bool isTaegukgi = false;
	bool isSummer = false;

	/// <summary>
	/// Scratch vector shared by every positioning method. Callers set only some of its axes, so the
	/// others keep values from earlier use.
	/// </summary>
	Vector3 vec3 = Vector3.one;

	GameObject goFever;

	//-------------------------------------------
	public void Start()
	{

		tmpNum = 0;
		while (tmpNum < labels.Length)
		{
			// All pooled labels start hidden so that CreateLabel sees them as free.
			labels[tmpNum].gameObject.SetActive(false);
			tmpNum++;
		}
		goFinish.SetActive(false);



		// The two buttons must be tapped in turn to break the freeze (see ClickFreeze1 and
		// ClickFreeze2).
		UIEventListener.Get(btnFreeze1.gameObject).onClick = ClickFreeze1;
		UIEventListener.Get(btnFreeze2.gameObject).onClick = ClickFreeze2;

	}

	public void Init()
	{
		ChestUpdate();

		// Clears any freeze left from an earlier run before the panel is hidden.
		cntFreezeTouch = 0;
		isFreeze = false;
		HideFreezeUI();

		tranWarning.parent.gameObject.SetActive(false);
		spIngameATKbonus.gameObject.SetActive(false);

		// Moves the shared fever gauge and event panel to their boss-fight heights. The event
		// panel's y of 23 is the height UpdateFinish returns it to.
		goFever = UIManager.GetInstance().feverGauge.gameObject;
		vec3 = goFever.transform.localPosition;
		vec3.y = 10;
		goFever.transform.localPosition = vec3;

		vec3 = UIManager.GetInstance().pnlBigStarEvent.transform.localPosition;
		vec3.y = 23;
		UIManager.GetInstance().pnlBigStarEvent.transform.localPosition = vec3;

		// Any one of these seasonal flags counts as the big event. ViewFinish and ShowStart show
		// or hide only one event panel, chosen in a fixed order of priority.
		isBigEvent = PlayerInfo.GetInstance().isEventWindBell || PlayerInfo.GetInstance().isEventSongpyeon || PlayerInfo.GetInstance().isEventIceflakes || PlayerInfo.GetInstance().isEventAge
			|| PlayerInfo.GetInstance().isHalloween || PlayerInfo.GetInstance().isSantaShoes || PlayerInfo.GetInstance().isEventTree;
		isNewyearEvent = PlayerInfo.GetInstance().isEventNewyear;
		isTaegukgi = PlayerInfo.GetInstance().isTaegukgi;
		isSummer = PlayerInfo.GetInstance().isEventSummer;

		// The chest counter appears only in CHAMPION runs, and the clan timer only in CLANS runs.
		spIngameBox.gameObject.SetActive(Main.GetInstance().m_runType == Main.RUNTYPE.CHAMPION);
		lblBoxCnt.gameObject.SetActive(Main.GetInstance().m_runType == Main.RUNTYPE.CHAMPION);
		goClanTime.SetActive(Main.GetInstance().m_runType == Main.RUNTYPE.CLANS);

		downland = false;
		// Clan runs turn off the event panels and decide from the boss type whether tiles
		// collapse.
		if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
		{
			isBigEvent = false;
			isNewyearEvent = false;
			isTaegukgi = false;

			if (clan_type == CLANTYPE.KRAKEN || clan_type == CLANTYPE.LEVIATHAN)
			{
				downland = true;
			}

			lblClanMoney.text = "*0";
			// The clan timer starts at the 90-second limit, shown as "90" and ",00".
			lblClanTime1.text = 90.ToString();
			lblClanTime2.text = ",00";
			goClanTime.gameObject.SetActive(true);

			// In clan runs the play UI stays at -100, because UpdateStart and UpdateFinish skip
			// their DownUIMove calls for CLANS.
			vec3 = goPlay.transform.localPosition;
			vec3.y = -100;
			goPlay.transform.localPosition = vec3;
		}

		// Needs downland, which was set just above.
		SetEnvActive();

		EffectManager.GetInstance().StopParticle(eff_box);
		eff_box.gameObject.SetActive(false);
		goFinish.SetActive(false);
		goStart.SetActive(false);
		goClansATKbonus.SetActive(false);
	}

	//보스의 남은 HP값을 변경, 시간 표시
	public void UpdateAndMove()
	{
		// The slider shows the boss's remaining life. The timer is updated only while that life is
		// not zero, so a defeated boss leaves its last time on screen.
		Main.GetInstance().bossManager.fieldBoss.hpSlider.sliderValue = Main.GetInstance().bossManager.fieldBoss.GetLife();
		if (Main.GetInstance().bossManager.fieldBoss.hpSlider.sliderValue != 0)
		{
			// hideTime minus now, times 100. For example, 45.37 s remaining gives 4537.
			rateTime = Mathf.FloorToInt((Time.time - Main.GetInstance().bossManager.GetHideTime()) * -100);
			// A negative hide time means the countdown has not started, so the full "9000" is
			// shown, which becomes "90,00" below.
			if (Main.GetInstance().bossManager.GetHideTime() < 0)
			{
				if (Main.GetInstance().m_runType == Main.RUNTYPE.NORMAL)
					lblTime.text = 90 + "00";
				else
					lblTime.text = 90 + "00";
			}
			else if (Main.GetInstance().bossManager.GetHideTime() < Time.time)
			{
				// Once time has run out the timer stays at "0000".
				lblTime.text = "0000";
			}
			else
			{
				lblTime.text = rateTime.ToString();
			}

			// Fewer than three characters means under 100 hundredths remain. That case shows all
			// zeros, because the split below needs at least two digits before the comma.
			if (lblTime.text.Length < 3)
			{
				lblTime.text = "00,00";

				if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
				{
					lblClanTime1.text = "00";
					lblClanTime2.text = ",00";
				}
			}
			else
			{
				if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
				{
					// The clan timer shows the two parts in separate labels. For example, "4537"
					// becomes "45" and ",37".
					lblClanTime1.text = lblTime.text.Substring(0, lblTime.text.Length - 2);
					lblClanTime2.text = "," + lblTime.text.Substring(lblTime.text.Length - 2);
				}

				lblTime.text = lblTime.text.Substring(0, lblTime.text.Length - 2) + "," + lblTime.text.Substring(lblTime.text.Length - 2);
			}

		}

		//보스에게 준 대미지를 이동시키고 1300이 넘거나 투명해지면 제거 시켜 준다.
		tmpNum = 0;
		// Each active label rises 20 units and loses 1 alpha per second. It is recycled once it
		// passes y 1300 or becomes almost invisible.
		for (; tmpNum < labels.Length; tmpNum++)
		{
			if (labels[tmpNum].gameObject.activeInHierarchy == false) continue;

			labels[tmpNum].y += 20f * Time.smoothDeltaTime;
			labels[tmpNum].RenderPosition();
			labels[tmpNum].colorA -= Time.smoothDeltaTime;
			labels[tmpNum].RenderColor();
			if (labels[tmpNum].y > 1300 || labels[tmpNum].colorA <= 0.01f)
			{
				// The label is moved off-screen before it is turned off, so it does not flash at
				// its old position when reused.
				labels[tmpNum].y = -5000;
				labels[tmpNum].RenderPosition();
				labels[tmpNum].gameObject.SetActive(false);
			}
		}

		// Each of these returns at once when its panel is inactive, so calling all three every
		// frame is cheap.
		UpdataBonusATK();
		UpdateStart();
		UpdateFinish();
	}

	//보스 작업에서 플레이한 후 남는 데이터를 넘겨주기 위해서
	public void WriteLog()
	{
		// Each per-boss array is joined with "|". For example, {3, 0, 5} is written as "3|0|5".
		PlayerInfo.GetInstance().WriteLogFront("BOSS_BOX", (int)GameData.number_boss_box);

		string tmpStr = string.Empty;
		int tmpi = 0;
		for (; tmpi < GameData.number_boss_defeat.Length; tmpi++)
		{
			if (tmpi != 0) tmpStr += "|";
			tmpStr += GameData.number_boss_defeat[tmpi];
		}
		PlayerInfo.GetInstance().WriteLogFront("BOSS_DEFEAT", tmpStr);
		tmpStr = string.Empty;
		tmpi = 0;
		for (; tmpi < GameData.number_boss_score.Length; tmpi++)
		{
			if (tmpi != 0) tmpStr += "|";
			tmpStr += GameData.number_boss_score[tmpi];
		}
		PlayerInfo.GetInstance().WriteLogFront("BOSS_SCORE", tmpStr);

		tmpStr = string.Empty;
		tmpi = 0;
		for (; tmpi < GameData.number_boss_damage.Length; tmpi++)
		{
			if (tmpi != 0) tmpStr += "|";
			tmpStr += GameData.number_boss_damage[tmpi];
		}
		PlayerInfo.GetInstance().WriteLogFront("BOSS_DAMAGE", tmpStr);

		tmpStr = string.Empty;
		tmpi = 0;
		for (; tmpi < GameData.number_boss_hit.Length; tmpi++)
		{
			if (tmpi != 0) tmpStr += "|";
			tmpStr += GameData.number_boss_hit[tmpi];
		}
		PlayerInfo.GetInstance().WriteLogFront("BOSS_HIT", tmpStr);
	}

	/// <summary>
	/// Uses the first free label in the pool at the boss's position. If every label is busy, the
	/// number is dropped. A multiplier above 1 adds a suffix such as "*3".
	/// </summary>
	public void CreateLabel(int dmg, int multi = 1)
	{
		tmpNum2 = 0;
		for (; tmpNum2 < labels.Length; tmpNum2++)
		{
			if (labels[tmpNum2].gameObject.activeInHierarchy) continue;
			labels[tmpNum2].gameObject.SetActive(true);
			labels[tmpNum2].Init(dmg.ToString(), Main.GetInstance().bossManager.fieldBoss.x,
				Main.GetInstance().bossManager.fieldBoss.y, 0, -1, multi > 1 ? "*" + multi.ToString() : string.Empty);
			return;
		}
	}

	// 보스 종료 이후 획득한 점수 및 남은 시간 등 결과 표시
	public void SetBossResult()
	{
		tmpMulti = 0;
		if (Main.GetInstance().m_runType == Main.RUNTYPE.NORMAL)
		{
			// Converts remaining hundredths to elapsed seconds against the 90-second limit. For
			// example, 7512 gives 90 - 75.12 = 14.88, which floors to 14.
			rateTime = Mathf.FloorToInt(90 - (rateTime * 0.01f));
		}
		else
			rateTime = Mathf.FloorToInt(90 - (rateTime * 0.01f));

		lblComment.text = TextDatas.BOSS_FINISH;
		// Beating the final level in BossScores swaps in the last-boss message.
		if (Main.GetInstance().bossManager.lv >=
			Main.GetInstance().bossManager.BossScores.Count - 1)
			lblComment.text = TextDatas.BOSS_FINISH_LAST;

		//보스 처치에서 남은 시간대로 배수 설정
		if (rateTime < 15)
		{
			tmpMulti = 160;
			spGrade.spriteName = "icon_boss_SS";
		}
		else if (rateTime < 30)
		{
			tmpMulti = 140;
			spGrade.spriteName = "icon_boss_S";
		}
		else if (rateTime < 60)
		{
			tmpMulti = 120;
			spGrade.spriteName = "icon_boss_A";
		}
		else
		{
			tmpMulti = 100;
			spGrade.spriteName = "icon_boss_B";
		}

		// The base score comes from the current level's entry in BossScores.
		tmpLong = Main.GetInstance().bossManager.BossScores[Main.GetInstance().bossManager.lv];

		isViewBox = false;

		// 보스를 쓰러트리지 못하고 도망친 경우는 50%
		if (Main.GetInstance().bossManager.fieldBoss.GetLife() != 0)
		{
			tmpLong = System.Convert.ToInt64((long)tmpLong * 0.5f);
			spGrade.spriteName = "icon_boss_C";
			lblComment.text = TextDatas.BOSS_FINISH_ESCAPE;
		}

		//보물 상자 획득은 한번만 진행 될 수 있도록
		else if ((int)GameData.number_boss_box < 2)
		{
			int rate = 10;
			// The default chance is 10%. A "DBoxRate" entry replaces it if the entry parses as a
			// number. A parse failure puts 0 in rate, so the line below sets it back to 10.
			if (lormevex.Shop.gameGuideImgInfo.ContainsKey("DBoxRate") && int.TryParse(lormevex.Shop.gameGuideImgInfo["DBoxRate"], out rate) == false)
				rate = 10;
			// The last level always drops a box, unless the vehicle-trial check below sets the
			// chance to 0.
			if (Main.GetInstance().bossManager.lv >= Main.GetInstance().bossManager.BossScores.Count - 1)
				rate = 100;

			if (string.IsNullOrEmpty(PlayerInfo.GetInstance().playVehicleExperienceCode) == false)
				rate = 0;

			// Range with integer bounds excludes the upper bound, so the roll is 1 to 100 and rate
			// is the chance in percent.
			if (UnityEngine.Random.Range(1, 100 + 1) <= rate)
			{
				GameData.number_boss_box++;
				isViewBox = true;
			}
		}

		// The grade sprite name decides the sound, so only an escape plays the fail sound.
		if (spGrade.spriteName == "icon_boss_C")
		{
			SoundManager.GetInstance().boss_fail.PlaySound();
		}
		else
		{
			SoundManager.GetInstance().boss_clear.PlaySound();
		}

		ChestUpdate();

		// The sprite is sized to its pixels and then doubled, so its final size does not depend on
		// earlier scaling.
		spGrade.MakePixelPerfect();
		vec3 = spGrade.transform.localScale;
		vec3.x *= 2;
		vec3.y *= 2;
		spGrade.transform.localScale = vec3;

		// Character, weapon, accessory and ancient bonuses are added in percentage points on top
		// of the grade multiplier.
		tmpMulti += System.Convert.ToInt64((float)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbility_bossScoreMulti)
			+ System.Convert.ToInt64((float)PlayerInfo.GetInstance().GetSettingMagicweaponNowChar(false).bless_addBossScoreMulti)
			+ System.Convert.ToInt64((float)PlayerInfo.GetInstance().GetSettingAccessoryNowChar(false).blessData.bless_addBossScoreMulti)
			+ System.Convert.ToInt64((float)PlayerInfo.GetInstance().GetSettingAncientNowChar(false).bless_addBossScoreMulti);

		//화석으로 인한 점수 배율 증가
		tmpMulti += System.Convert.ToInt64(PlayerInfo.GetInstance().fossilDataDic.GetAddBossScore());

		// Keeps at least 1%, so a large negative bonus cannot zero or flip the score.
		if (tmpMulti <= 0) tmpMulti = 1f;

		// These start at zero so that UpdateFinish can count up to the final values.
		lblScoreMulti.text = "(0%)";
		lblScore.text = "0";

		// For example, a base of 10000 at 140% gives 14000, and an escaped 10000 at 100% gives
		// 5000.
		tmpLong = System.Convert.ToInt64((long)tmpLong * (tmpMulti * 0.01f));
		GameData.AddBossScore(tmpLong);

		// Stored per boss type so that WriteLog can report it.
		GameData.number_boss_score[Main.GetInstance().bossManager.bossType] = tmpLong;
	}

	/// <summary>
	/// The final score from SetBossResult. UpdateFinish counts printLong up to it.
	/// </summary>
	Xlong tmpLong;
	long printLong;
	float printMulti;
	/// <summary>
	/// Makes the resource release in UpdateFinish run only once per popup.
	/// </summary>
	bool isRemoveSRC;
	/// <summary>
	/// Makes the boss BGM load only once per start banner.
	/// </summary>
	bool isPlayBgm;
	/// <summary>
	/// Set by the box roll in SetBossResult and read by ViewFinish.
	/// </summary>
	bool isViewBox;

	// 보스처치 이후 점수 표시 및 보상 등 표시
	public void ViewFinish()
	{
		// Clan runs end the whole run here with game over instead of showing the result popup.
		if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
		{
			GameData.number_ancientbox = 1;

			Main.GetInstance().PlayBGMPause();
			Main.GetInstance().isGoal = true;
			Main.GetInstance().player.SetDie();
			Main.GetInstance().player.WriteLog();
			Main.GetInstance().GameOver();

			return;
		}

		SoundManager.GetInstance().jump_pet.PlaySound();

		isRemoveSRC = false;

		printLong = 0;
		printMulti = 0;

		spBox.gameObject.SetActive(false);
		if (isViewBox)
		{
			SoundManager.GetInstance().missionSuccess.PlaySound();
			spBox.gameObject.SetActive(true);
		}

		// Brings back the event panel that ShowStart hid, using the same order of priority.
		if (isTaegukgi)
			UIManager.GetInstance().objTaeguk.SetActive(true);
		else if (isBigEvent)
			UIManager.GetInstance().pnlBigStarEvent.SetActive(true);
		else if (isNewyearEvent)
			UIManager.GetInstance().spNewyear[0].transform.parent.parent.gameObject.SetActive(true);
		else if (isSummer)
			UIManager.GetInstance().objSummer.SetActive(true);

		// The popup enters from x 1500. UpdateFinish bases its timeline on this 3.5-second
		// deadline.
		goFinish.SetActive(true);
		vec3.y = 0;
		vec3.z = 0;
		vec3.x = 1500;
		goFinish.transform.localPosition = vec3;
		moveSpeed = -100;
		timeHide = Time.time + 3.5f;
	}


	private void UpdateFinish()
	{
		// The timeline counts down: slide in for 0.5 s, count the score up until 2 s remain, then
		// add 1.5 s of hold, slide out and hide.
		if (!goFinish.gameObject.activeSelf)
			return;

		//팝업이 최종 위치가 되어야 다음 메뉴를 보여주기 위해서
		//최종 위치 시점에서 상자 효과 표시
		if (goFinish.transform.localPosition.x == 0)
		{
			// The box effect starts once, when the popup first settles at x 0.
			if (spBox.gameObject.activeSelf && !eff_box.gameObject.activeSelf)
			{
				eff_box.gameObject.SetActive(true);
				EffectManager.GetInstance().StartParticle(eff_box);
			}

			if ((timeHide - Time.time) < 2f)
			{
				lblScoreMulti.text = "(" + Mathf.RoundToInt(tmpMulti) + "%)";
				lblScore.text = UIManager.GetCommaScore(tmpLong);

				// The first time fewer than 2 s remain, boss objects and resources are freed and
				// the deadline moves to 1.5 s from now. This extends the time the final values
				// stay on screen.
				if (isRemoveSRC == false)
				{
					Main.GetInstance().bossManager.RemoveAllUsingObjectsFromMemory();
					ResourceManager.GetInstance().RemoveAllResources();

					timeHide = Time.time + 1.5f;
				}

				isRemoveSRC = true;
			}
			else
			{
				// Closes one sixth of the gap each frame. For example, from 0 toward 14000 the
				// first step reaches 2333. Once the gap drops under 1000 the value snaps to the
				// target.
				printLong += (System.Convert.ToInt64(tmpLong - printLong) / 6L);

				if (tmpLong - printLong < 1000)
					printLong = tmpLong;

				lblScore.text = UIManager.GetCommaScore(printLong);

				// The multiplier text grows by 5 percentage points per frame and stops at the
				// final value.
				printMulti += 5f;
				if (printMulti > tmpMulti) printMulti = tmpMulti;
				lblScoreMulti.text = "(" + Mathf.RoundToInt(printMulti) + "%)";
			}
		}

		if (((timeHide - Time.time) > 3f))
		{
			if (goFinish.transform.localPosition.x != 0)
			{
				// The slide speed starts at -100 and rises each frame, and the position is clamped
				// to 0 so it cannot overshoot.
				moveSpeed += 2.65f;

				vec3.y = 0;
				vec3.z = 0;
				vec3.x = goFinish.transform.localPosition.x + moveSpeed * Time.smoothDeltaTime * 60;
				goFinish.transform.localPosition = vec3;

				if (goFinish.transform.localPosition.x < 0)
				{
					goFinish.transform.localPosition = Vector3.zero;
				}
			}
		}
		// In the last half second, a speed that keeps falling carries the popup off to the left.
		if ((timeHide - Time.time) < 0.5f)
		{
			moveSpeed -= 5f;

			vec3.y = 0;
			vec3.z = 0;
			vec3.x = goFinish.transform.localPosition.x + moveSpeed * Time.smoothDeltaTime * 60;
			goFinish.transform.localPosition = vec3;
		}

		// Returns the event panel to its Init height of 23. Because 23 is not downPos, DownUIMove
		// moves it up.
		if (isBigEvent && (timeHide - Time.time) < 3.3f)
			DownUIMove(ref UIManager.GetInstance().pnlBigStarEvent, 23);

		// Outside clan runs, the play UI drops to downPos while the popup shows.
		if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
			if ((timeHide - Time.time) > 1f)
				DownUIMove(ref goPlay, downPos);


		if (Time.time > timeHide)
		{
			HideFinish();
		}
	}

	private void ChestUpdate()
	{
		// Shows the number of boxes won so far, for example "x2".
		lblBoxCnt.text = "x" + GameData.number_boss_box + string.Empty;
	}

	private void HideFinish()
	{
		EffectManager.GetInstance().StopParticle(eff_box);
		eff_box.gameObject.SetActive(false);
		goFinish.SetActive(false);

		// The boss manager moves to HIDE only after the popup closes.
		Main.GetInstance().bossManager.RideTake();

		// 보스 끝나고 힌트로 잠시 숨기기
		Main.GetInstance().bossManager.NextType(FieldBossManager.TYPE.HIDE);
	}

	//보스 시작에서 보스 알림 표시, 팝업 위치로 이동
	public void ViewStart()
	{
		// A positive clan attack bonus shows its own banner first. UpdataBonusATK then calls
		// ShowStart when that banner ends.
		if (Main.GetInstance().bossManager.GetClansBonusATK() > 0f)
		{
			SoundManager.GetInstance().clans_2_atkup.PlaySound(false, false);
			ShowBonusATK();
		}
		else
		{
			ShowStart();
		}
	}
	private void ShowStart()
	{
		SoundManager.GetInstance().boss_alert.PlaySound(false, true);

		// The object may have been turned off, so it is reactivated before the banner is
		// positioned.
		gameObject.SetActive(true);
		goStart.SetActive(true);
		// The start banner enters from x 1500 with a 3-second deadline, which UpdateStart uses as
		// its timeline.
		vec3.x = 1500;
		vec3.y = 0;
		vec3.z = -1050;
		goStart.transform.localPosition = vec3;
		moveSpeed = -100;
		timeHide = Time.time + 3f;

		// Drops the play UI to -100. UpdateStart raises it to 18 in regular runs.
		vec3 = goPlay.transform.localPosition;
		vec3.y = -100;
		goPlay.transform.localPosition = vec3;

		isPlayBgm = false;

		// Boss types start at zero, so 1 is added. For example, bossType 0 gives
		// "icon_gaugeBOSS_01".
		spIcon.spriteName = "icon_gaugeBOSS_0" + (Main.GetInstance().bossManager.bossType + 1);
		spStartDragon.spriteName = "img_BOSS_0" + (Main.GetInstance().bossManager.bossType + 1);

		lblStartTxt.text = "저 멀리 드래곤이 보입니다.";

		if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
		{
			// Only KRAKEN and LEVIATHAN get a message that names them, looked up by the enum's
			// integer value.
			if (clan_type != CLANTYPE.BAHAMUT && clan_type != CLANTYPE.PRAU)
			{
				lblStartTxt.text = string.Format("{0}이 나타났습니다.", TextDatas.GetInstance().CLANS_BOSS_NAMES[(int)clan_type]);
			}

			// 클랜
			switch (clan_type)
			{
				case CLANTYPE.KRAKEN: spStartDragon.spriteName = "img_BOSS_06"; break;
				case CLANTYPE.PRAU: spStartDragon.spriteName = "img_BOSS_07"; break;
				case CLANTYPE.LEVIATHAN: spStartDragon.spriteName = "img_BOSS_08"; break;
				case CLANTYPE.BAHAMUT: spStartDragon.spriteName = "img_BOSS_09"; break;
			}
		}

		// The dragon art is doubled after pixel-perfect sizing, the same way as the grade sprite.
		spStartDragon.MakePixelPerfect();
		vec3 = spStartDragon.transform.localScale;
		vec3.x *= 2;
		vec3.y *= 2;
		spStartDragon.transform.localScale = vec3;

		// Hides the single event panel that ViewFinish later shows again. The summer panel stays
		// visible in clan runs.
		if (isTaegukgi)
			UIManager.GetInstance().objTaeguk.SetActive(false);
		else if (isBigEvent)
			UIManager.GetInstance().pnlBigStarEvent.SetActive(false);
		else if (isNewyearEvent)
			UIManager.GetInstance().spNewyear[0].transform.parent.parent.gameObject.SetActive(false);
		else if (isSummer && Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
			UIManager.GetInstance().objSummer.SetActive(false);
	}

	//특정 UI Y 위치 올리거나 내리기
	private void DownUIMove(ref GameObject obj, int pos)
	{
		// Moves 7 units per call toward pos. The direction comes only from whether pos equals
		// downPos, and an overshoot is clamped. For example, from -100 toward 18 it takes 17
		// calls, because -100 + 119 = 19 is clamped to 18. An object already past its target snaps
		// to it on the first call.
		if (obj.transform.localPosition.y != pos)
		{
			vec3 = obj.transform.localPosition;
			vec3.y += downUISpeed * (pos == downPos ? -1 : 1);
			obj.transform.localPosition = vec3;

			if (obj.transform.localPosition.y < pos && pos == downPos || obj.transform.localPosition.y > pos && pos != downPos)
			{
				vec3 = obj.transform.localPosition;
				vec3.y = pos;
				obj.transform.localPosition = vec3;
			}
		}
	}

	private void UpdateStart()
	{
		if (!goStart.activeSelf)
			return;

		//알림 UI 표시
		if ((timeHide - Time.time) > 2f)
		{
			if (goStart.transform.localPosition.x != 0)
			{
				moveSpeed += 2.65f;

				vec3.x = goStart.transform.localPosition.x + moveSpeed * Time.smoothDeltaTime * 60;
				vec3.y = 0;
				vec3.z = -1050;
				goStart.transform.localPosition = vec3;

				if (goStart.transform.localPosition.x < 0)
				{
					vec3.x = 0;
					vec3.y = 0;
					vec3.z = -1050;
					goStart.transform.localPosition = vec3;
				}
			}
		}
		//알림 소리 제거
		if ((timeHide - Time.time) < 1f && SoundManager.GetInstance().boss_alert.audio.isPlaying)
		{
			SoundManager.GetInstance().boss_alert.Stop();
		}


		//다음 UI로 넘어가기 위해서
		if ((timeHide - Time.time) < 0.5f)
		{
			// The BGM load is requested once, at the start of the slide-out. Clan runs use a
			// different track.
			if (!isPlayBgm)
			{
				if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
					ResourceManager.GetInstance().SetLoadBGM(Main.GetInstance().bossManager.PlayBGM, "bgm_clans");
				else
					ResourceManager.GetInstance().SetLoadBGM(Main.GetInstance().bossManager.PlayBGM, "bgm_boss3");

				isPlayBgm = true;
			}

			moveSpeed -= 5f;

			vec3.x = goStart.transform.localPosition.x + moveSpeed * Time.smoothDeltaTime * 60;
			vec3.y = 0;
			vec3.z = -1050;
			goStart.transform.localPosition = vec3;
		}

		//새끼 드래곤의 똥을 문구가 획득하는 방식으로 보이기 위해서
		if (isBigEvent && (timeHide - Time.time) > 2)
			DownUIMove(ref UIManager.GetInstance().pnlBigStarEvent, downPos);

		// Once less than 2.8 s remain, the play UI rises to 18. Clan runs keep it where Init put
		// it.
		if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
			if ((timeHide - Time.time) < 2.8f)
				DownUIMove(ref goPlay, 18);

		//경고 올라오는 연출
		if (goStart.transform.localPosition.x == 0)
		{
			// While the banner sits at x 0, the warning strip moves 2 units per frame. It jumps
			// back to -700 when it reaches -419, so it loops.
			vec3 = spWarning.transform.localPosition;
			vec3.x = spWarning.transform.localPosition.x + 2.0f;
			spWarning.transform.localPosition = vec3;
			if (spWarning.transform.localPosition.x >= -419)
			{
				vec3 = spWarning.transform.localPosition;
				vec3.x = -700;
				spWarning.transform.localPosition = vec3;
			}
		}

		//보스가 등장하기 직전에 소리를 지른다
		Main.GetInstance().bossManager.IntroShowBoss();

		if (Time.time > timeHide)
			HideStart();
	}

	public void HideStart()
	{
		goStart.gameObject.SetActive(false);
		// Tells the boss manager to show the boss once the banner is gone.
		Main.GetInstance().bossManager.NextType(FieldBossManager.TYPE.SHOWBOSS);
	}


	public void SetClansType()
	{
		// int.Parse throws if bossType is not a number. The value is cast without a range check.
		clan_type = (CLANTYPE)(int.Parse(lormevex.GAME_DATA.clansData.bossType));

		// On STAGE and DEV servers, a TESTCLANBOSS other than MAX replaces the server's boss.
		if (((LormevexOrgServer)LormevexServer.instance)._targetServer == LormevexOrgServer.SERVER.STAGE || ((LormevexOrgServer)LormevexServer.instance)._targetServer == LormevexOrgServer.SERVER.DEV)
		{
			if (Main.GetInstance().bossManager.TESTCLANBOSS != CLANTYPE.MAX)
				clan_type = Main.GetInstance().bossManager.TESTCLANBOSS;
		}
	}

	private void ShowBonusATK()
	{
		gameObject.SetActive(true);
		goClansATKbonus.SetActive(true);

		// Set up like the start banner, but with a 3.5-second deadline and a z of -850.
		vec3.x = 1500;
		vec3.y = 0;
		vec3.z = -850;
		goClansATKbonus.transform.localPosition = vec3;
		moveSpeed = -100;
		timeHide = Time.time + 3.5f;
	}

	private void UpdataBonusATK()
	{
		if (!goClansATKbonus.activeSelf)
			return;

		// Fixed axes for this banner. Only x changes below.
		vec3.y = 0;
		vec3.z = -850;

		// Slides in during the first 0.5 s and slides out once under 2 s remain.
		if ((timeHide - Time.time) > 3)
		{
			if (goClansATKbonus.transform.localPosition.x != 0)
			{
				moveSpeed += 2.65f;

				vec3.x = goClansATKbonus.transform.localPosition.x + moveSpeed * Time.smoothDeltaTime * 60;
				goClansATKbonus.transform.localPosition = vec3;

				if (goClansATKbonus.transform.localPosition.x < 0)
				{
					vec3.x = 0;
					goClansATKbonus.transform.localPosition = vec3;
				}
			}
		}
		if ((timeHide - Time.time) < 2f)
		{
			moveSpeed -= 5f;

			vec3.x = goClansATKbonus.transform.localPosition.x + moveSpeed * Time.smoothDeltaTime * 60;
			goClansATKbonus.transform.localPosition = vec3;
		}

		// At the deadline the in-game bonus icon appears and the start banner takes over.
		// ShowStart resets timeHide and moveSpeed.
		if (Time.time > timeHide)
		{
			spIngameATKbonus.gameObject.SetActive(true);
			goClansATKbonus.SetActive(false);
			ShowStart();
		}
	}

	//클랜전 연출 용 Method
	public CLANTYPE GetClanType() { return clan_type; }

	/// <summary>
	/// Returns the land index for the clan boss. For MAX or any other value landIdx is left
	/// unchanged, so the caller's value stays.
	/// </summary>
	public void GetClansLands(ref int landIdx)
	{
		switch (clan_type)
		{
			case CLANTYPE.KRAKEN:
				landIdx = 9;
				break;
			case CLANTYPE.PRAU:
				landIdx = 7;
				break;
			case CLANTYPE.BAHAMUT:
				landIdx = 4;
				break;
			case CLANTYPE.LEVIATHAN:
				landIdx = 8;
				break;
		}
	}

	/// <summary>
	/// Works the same way as GetClansLands: an unmatched type leaves backgroundIdx as the caller
	/// set it.
	/// </summary>
	public void GetClansBackground(ref int backgroundIdx)
	{
		switch (clan_type)
		{
			case CLANTYPE.KRAKEN:
				backgroundIdx = 18;
				break;
			case CLANTYPE.PRAU:
				backgroundIdx = 19;
				break;
			case CLANTYPE.BAHAMUT:
				backgroundIdx = 20;
				break;
			case CLANTYPE.LEVIATHAN:
				backgroundIdx = 21;
				break;
		}
	}

	/// <summary>
	/// Resets a tile to opaque white. Its scale is 0.85 only on clan stages 8 and 9 with downland,
	/// and 1 everywhere else.
	/// </summary>
	public void SetLandInit(ref Land land)
	{
		land.colorR = 1f;
		land.colorG = 1f;
		land.colorB = 1f;

		if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
		{
			if (Main.GetInstance().GetStageNum() == 9 || Main.GetInstance().GetStageNum() == 8)
			{
				if (downland)
				{
					land.scaleX = land.scaleY = 0.85f;
				}
				else
				{
					land.scaleX = land.scaleY = 1f;
				}
			}
			else land.scaleX = land.scaleY = 1f;
		}
		else land.scaleX = land.scaleY = 1f;

		land.colorA = 1f;
		land.RenderScale();
		land.RenderColor(false);
	}

	/// <summary>
	/// In collapse mode only, lowers this tile's height in curvedMapData by 7 per call and then
	/// re-renders it through SetLand.
	/// </summary>
	public void CheckLandY(int main_i, ref Land land, bool mapodd)
	{
		if (!(Main.GetInstance().m_runType == Main.RUNTYPE.CLANS
			&& (Main.GetInstance().GetStageNum() == 9 || Main.GetInstance().GetStageNum() == 8) && downland))
			return;

		Main.GetInstance().curvedMapData[(int)Main.GetInstance().mapStartIndex + main_i][1] -= 7;
		SetLand(main_i, ref land, string.Empty, mapodd);
	}

	bool isLandDownEffect = false;
	/// <summary>
	/// Marks a tile as collapsed by writing -1000000 minus its y into curvedMapData, the same entry
	/// SetLand reads. With isCheckAni, only a tile still playing its intact clip is marked.
	/// </summary>
	public void LandDown(int main_i, bool isCheckAni = false)
	{
		if (Main.GetInstance().isAllKilling == true) return;
		if (isCheckAni && Main.GetInstance().lands[main_i].ani.CurrentClip.name != str_item + Main.GetInstance().GetStageNum() + str_0) return;

		Main.GetInstance().curvedMapData[(int)Main.GetInstance().mapStartIndex + main_i][1] = -1000000 - System.Convert.ToInt32(Main.GetInstance().lands[main_i].y);
		// When paused, the tile is still marked but no effect is spawned.
		if (Time.timeScale == 0) return;

		// Toggles on every call, so the effect spawns for every other collapsed tile.
		isLandDownEffect = (isLandDownEffect ? false : true);

		// Effects appear only at the highest performance level. LEVIATHAN uses poison and the
		// other bosses use ice.
		if (Options.staticPerformanceLevel == 3) //HIGH
		{
			//클랜전 무덤 보스 용 연출
			if (isLandDownEffect && clan_type == CLANTYPE.LEVIATHAN)
			{
				Main.GetInstance().CreateFieldBossParticle(BossParticleEffect.TYPE.POISON_LAND, Main.GetInstance().lands[main_i].x + 50, Main.GetInstance().lands[main_i].y - 100, 50);
				return;
			}
			else if (isLandDownEffect)
			{
				Main.GetInstance().CreateFieldBossParticle(BossParticleEffect.TYPE.ICE_LAND, Main.GetInstance().lands[main_i].x + 50, Main.GetInstance().lands[main_i].y - 100, 50);
			}
		}
	}


	/// <summary>
	/// Returns false only in clan collapse mode on stages 8 and 9, and true everywhere else.
	/// </summary>
	public bool isSetBombLand()
	{
		if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS
			|| (Main.GetInstance().GetStageNum() != 9 && Main.GetInstance().GetStageNum() != 8) || !downland)
			return true;

		return false;
	}

	public void SetLandDownPlayer()
	{
		if ((Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
			|| (Main.GetInstance().GetStageNum() != 9 && Main.GetInstance().GetStageNum() != 8)
			|| !downland)
			return;

		// Collapses every tile within 100 units of the player's x. The loop also stops at the end
		// of curvedMapData so the index stays in range.
		num = 0;
		while (num < Main.GetInstance().lands.Length
			&& Main.GetInstance().curvedMapData.Count > (int)Main.GetInstance().mapStartIndex + num)
		{
			if (Main.GetInstance().lands[num].x < Main.GetInstance().player.x + 100
				&& Main.GetInstance().lands[num].x > Main.GetInstance().player.x - 100)
			{
				LandDown(num);
			}
			num++;
		}
	}

	/// <summary>
	/// Outside collapse mode this only plays the given clip. In collapse mode value is ignored and
	/// the clip is chosen from the tile's collapse state.
	/// </summary>
	public void SetLand(int main_i, ref Land land, string value, bool mapodd)
	{
		if (land == null || land.ani == null)
			return;

		if (Main.GetInstance().curvedMapData == null
			|| Main.GetInstance().curvedMapData.Count <= (int)Main.GetInstance().mapStartIndex + main_i)
			return;

		if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS
			|| (Main.GetInstance().GetStageNum() != 9 && Main.GetInstance().GetStageNum() != 8
			|| !downland))
		{
			land.ani.Play(value);
			return;
		}

		// Only tiles with mapodd set can collapse. There are two ways: the player stands on the
		// ground 70 to 200 units ahead of the tile, or the boss's land-down is active for an
		// intact tile behind the player and left of downlandPos.
		if (mapodd == true)
		{
			#region 땅 밟으면 꺼지도록
			if (land.x < Main.GetInstance().player.x - 70
				&& land.x > Main.GetInstance().player.x - 200
				&& land.ani.clipId == land.ani.GetClipIdByName(str_item + Main.GetInstance().GetStageNum() + str_0)
				&& Main.GetInstance().player.isAir == false)
			{
				LandDown(main_i);
			}

			//클리어한 꼬리잡기의 몬스터 에너미들이 다시 복귀하여 대시 중 전체 파괴를 수행했을 때 예외 적으로 밟았지만 파괴되지 않는 현상을 해결하기 위한 소스
			if (land.ani.clipId == land.ani.GetClipIdByName(str_item + Main.GetInstance().GetStageNum() + str_0)
				&& Main.GetInstance().curvedMapData[(int)Main.GetInstance().mapStartIndex + main_i][1] > -1000000
				&& Main.GetInstance().bossManager.fieldBoss.isLandDown
				&& Main.GetInstance().player.x - 100 > land.x
				&& land.x < Main.GetInstance().bossManager.fieldBoss.downlandPos)
			{
				LandDown(main_i);
			}

			#endregion
		}

		// A collapsed tile shrinks and fades with its drop below the last tile. For a drop of 20,
		// scaleY is 0.4 and alpha is 0.7. For a drop of 100, scaleY is capped at 0.8 and alpha
		// reaches 0.
		if (Main.GetInstance().curvedMapData[(int)Main.GetInstance().mapStartIndex + main_i][1] < -1000000)
		{
			land.ani.Play(str_item + Main.GetInstance().GetStageNum() + str_1);
			land.scaleY = 0.3f + (Main.GetInstance().lands[Main.GetInstance().lands.Length - 1].y - land.y) * 0.005f;
			if (land.scaleY > 0.8f) land.scaleY = 0.8f;
			land.RenderScale();
			land.colorA = 1f - (Main.GetInstance().lands[Main.GetInstance().lands.Length - 1].y - land.y) * 0.015f;
			if (land.colorA < 0) land.colorA = 0;
			land.RenderColor(true);
		}
		else
		{
			if (mapodd == true)
			{
				// An intact tile records its y as dropStart and is reset to its normal look.
				land.ani.Play(str_item + Main.GetInstance().GetStageNum() + str_0);
				land.dropStart = land.y;
				SetLandInit(ref land);
			}
			else
			{
				// even
				land.ani.Play("normal0_damage");
			}
		}
	}

	public void UpdateClanMoney()
	{
		lblClanMoney.text = UIManager.GetCommaScore(GameData.GetClanMoney());
	}

	// 클랜전 해무를 세팅합니다.
	private void SetEnvActive()
	{
		SetSeaActive();
		SetGrassActive();
	}

	private void SetSeaActive()
	{
		// The sea shows only on clan stage 9 with collapse mode on, and never against LEVIATHAN.
		// The second panel follows the first.
		pnlSea.SetActive(Main.GetInstance().m_runType == Main.RUNTYPE.CLANS && Main.GetInstance().GetStageNum() == 9 && downland);
		//레비아탄에서는 해무를 끄도록
		if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS && clan_type == CLANTYPE.LEVIATHAN)
			pnlSea.SetActive(false);
		pnlSea2.SetActive(pnlSea.activeSelf);
		pnlSea3.SetActive(false);

		// 해무 먼저 세팅
		if (pnlSea.activeSelf)
		{
			// 해무 활성화
			for (num = 0; num < aniSea.Length; num++)
			{
				// The sea sprites borrow the animation library of the first land tile. Even and
				// odd sprites alternate between the two front clips, and the first 12 are 70%
				// opaque.
				aniSea[num].anim = Main.GetInstance().lands [0].ani.anim;
				if (num % 2 == 0)
				{
					aniSea[num].Play(sea_front_1);
				}
				else 
				{
					aniSea[num].Play(sea_front_2);
				}

				if (num < 12)
				{
					aniSea[num].color = new Color(1f, 1f, 1f, 0.7f);
				}

			}
		}
		else
		{
			// 해무 비활성화
			for (num = 0; num < aniSea.Length; num++)
			{
				// When off, the sprites switch to the boss manager's empty animation.
				aniSea[num].anim = Main.GetInstance().bossManager.animEmpty;
				aniSea[num].Play("empty");
			}
		}
	}

	private void SetGrassActive()
	{
		// Grass shows on clan stage 8 whatever downland is, but UpdateGrass scrolls it only when
		// downland is set.
		pnlGrass.SetActive(Main.GetInstance().m_runType == Main.RUNTYPE.CLANS && Main.GetInstance().GetStageNum() == 8);

		// 잡초 먼저 세팅
		if (pnlGrass.activeSelf)
		{
			// 잡초 활성화
			for (num = 0; num < aniGrass.Length; num++)
			{
				aniGrass[num].anim = Main.GetInstance().lands [0].ani.anim;
				if (num % 2 == 0)
				{
					aniGrass[num].Play(grass_front_1);
				}
				else
				{
					aniGrass[num].Play(grass_front_2);
				}
			}
		}
		else
		{
			// 잡초 비활성화
			for (num = 0; num < aniGrass.Length; num++)
			{
				aniGrass[num].anim = Main.GetInstance().bossManager.animEmpty;
				aniGrass[num].Play("empty");
			}
		}
	}

	public void UpdateEnv()
	{
		// Scrolls only when the play status is STATUS_PLAY and the game is not paused.
		if (Main.GetInstance().playStatus != Main.STATUS_PLAY)
			return;

		if (Time.timeScale == 0)
			return;

		UpdateSea();
		UpdateGrass();
	}

	bool seaDir;

	private void UpdateSea()
	{
		if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS
			|| Main.GetInstance().GetStageNum() != 9 
			|| !downland)
			return;

		// The two sea panels scroll left at 500 and 400 units per second and wrap from -1810 back
		// to 1. They also drift up and down by 1 unit per second, turning back at 865 and 870.
		vec3Sea = pnlSea.transform.localPosition;
		vec3Sea.x -= Time.smoothDeltaTime * 500;
		if (vec3Sea.x <= -1810)
			vec3Sea.x = 1;
		if (!seaDir)
			vec3Sea.y -= Time.smoothDeltaTime * 1;
		if (seaDir)
			vec3Sea.y += Time.smoothDeltaTime * 1;
		if (vec3Sea.y > 870 || vec3Sea.y < 865)
			seaDir = !seaDir;
		pnlSea.transform.localPosition = vec3Sea;

		vec3Sea = pnlSea2.transform.localPosition;
		vec3Sea.x -= Time.smoothDeltaTime * 400;
		if (vec3Sea.x <= -1810)
			vec3Sea.x = 1;
		if (!seaDir)
			vec3Sea.y -= Time.smoothDeltaTime * 1;
		if (seaDir)
			vec3Sea.y += Time.smoothDeltaTime * 1;
		if (vec3Sea.y > 870 || vec3Sea.y < 865)
			seaDir = !seaDir;
		pnlSea2.transform.localPosition = vec3Sea;
	}

	private void UpdateGrass()
	{
		if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS
			|| Main.GetInstance().GetStageNum() != 8
			|| !downland)
			return;

		// The wrap is checked before the move, so the panel can show one frame past -1520 before
		// it returns to 1.
		vec3Sea = pnlGrass.transform.localPosition;
		if (vec3Sea.x <= -1520)
			vec3Sea.x = 1;
		vec3Sea.x -= Time.smoothDeltaTime * 400;
		pnlGrass.transform.localPosition = vec3Sea;
	}

	int cntFreezeTouch; // 프라우 맵에서 얼음 깨기 위해 터치한 카운트 횟수 (4번을 터치 하면 얼음이 깨어진다)
	bool isFreeze; // 플레이어 어는 상태 true


	public bool GetFreeze()
	{
		return isFreeze;
	}

	private void HideFreezeUI()
	{
		btnFreeze1.isEnabled = true;
		btnFreeze2.isEnabled = true;

		sprFreeze1.PlayFromFrame(1);
		sprFreeze2.PlayFromFrame(2);

		sprFreeze1.color = Color.white;
		sprFreeze2.color = Color.white;

		pnlFreeze.SetActive(false);
	}

	//캐릭터 어는 연출 후 플레이 중단 및 프레임 하락
	public void SetFreeze()
	{
		// Locks control and resets the tap count, so each freeze needs four new taps.
		isFreeze = true;
		Main.GetInstance().player.isControlLock.Set(true);
		pnlFreeze.SetActive(true);
		cntFreezeTouch = 0;
		Main.GetInstance().player.eff_boss_freeze.gameObject.SetActive(true);
		Main.GetInstance().player.eff_boss_freeze.particle.gameObject.SetActive(true);
		EffectManager.GetInstance().StartParticle(Main.GetInstance().player.eff_boss_freeze.particle);
		EffectManager.GetInstance().StopParticle(Main.GetInstance().player.eff_boss_freeze.particle2);
	}

	public void SetFreezeBroken()
	{
		// Control and the UI are always restored. The effect swap and the FPS restore happen only
		// if the player was actually frozen.
		Main.GetInstance().player.isControlLock.Set(false);
		HideFreezeUI();

		if (isFreeze == false)
			return;

		isFreeze = false;
		Main.GetInstance().player.RefreshRunFPS();
		Main.GetInstance().player.ani.Play("run");

		EffectManager.GetInstance().StopParticle(Main.GetInstance().player.eff_boss_freeze.particle);
		Main.GetInstance().player.eff_boss_freeze.particle.gameObject.SetActive(false);

		EffectManager.GetInstance().StartParticle(Main.GetInstance().player.eff_boss_freeze.particle2);
		// The break effect plays, and DoRemoveFreeze clears the effect one second later.
		StartCoroutine(DoRemoveFreeze());

	}

	public void SetPlayerFPS()
	{
		if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
		{
			//캐릭터 AI에서 즉시 fps 초기화 하기 때문에, 프라우 보스에 한해서 제거 수행 하지 않으면 대시 있던 캐릭터가 fps가 계산되지 않는 상황이 벌어졌던 수정사항
			if (isFreeze)
			{
				// While frozen in a clan run, the run clip is slowed to 1 fps.
				Main.GetInstance().player.ani.CurrentClip.fps = 1f;
				Main.GetInstance().player.ani.Play("run");
			}
		}
	}

	public float GetSpeed()
	{
		// Movement speed is 50 while frozen in a clan run and 1100 otherwise.
		if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
		{
			if (isFreeze)
			{
				return 50f;
			}
		}
		return 1100f;
	}

	private IEnumerator DoRemoveFreeze()
	{
		yield return new WaitForSeconds(1.0f);
		RemoveFreeze();
	}

	private void RemoveFreeze()
	{
		if (Main.GetInstance().player.eff_boss_freeze == null)
			return;

		// The effect is moved off-screen before its particles stop and it is turned off.
		Main.GetInstance().player.eff_boss_freeze.x = -1000;
		Main.GetInstance().player.eff_boss_freeze.y = -1000;
		Main.GetInstance().player.eff_boss_freeze.RenderPosition();

		EffectManager.GetInstance().StopParticle(Main.GetInstance().player.eff_boss_freeze.particle);
		EffectManager.GetInstance().StopParticle(Main.GetInstance().player.eff_boss_freeze.particle2);

		Main.GetInstance().player.eff_boss_freeze.gameObject.SetActive(false);
	}

	private void ClickFreeze()
	{
		SoundManager.GetInstance().clans_12_prau_touch.PlaySound(false, false);

		cntFreezeTouch++;
		// The fourth tap breaks the freeze.
		if (cntFreezeTouch >= 4)
		{
			SetFreezeBroken();
			SoundManager.GetInstance().clans_13_prau_freezebroken.PlaySound(false, false);
		}
	}

	public void ClickFreeze1(GameObject obj)
	{
		// The button just tapped is disabled and greyed and the other is enabled, so taps must
		// alternate between the two.
		btnFreeze1.isEnabled = false;
		btnFreeze2.isEnabled = true;
		sprFreeze1.color = Color.gray;
		sprFreeze2.color = Color.white;

		ClickFreeze();
	}

	private void ClickFreeze2(GameObject obj)
	{
		btnFreeze2.isEnabled = false;
		btnFreeze1.isEnabled = true;
		sprFreeze1.color = Color.white;
		sprFreeze2.color = Color.gray;
		ClickFreeze();
	}

	//-------클랜전 UI 및 환경-------
	[Header("CLANS")]
	public UILabel lblClanTime1;
	/// <summary>
	/// lblClanTime1 holds the whole seconds and this label holds the comma and hundredths, for
	/// example "45" and ",37".
	/// </summary>
	public UILabel lblClanTime2;
	public UILabel lblClanMoney;

	public GameObject goClansATKbonus;
	public GameObject goClanTime;

	/// <summary>
	/// The warning strip that UpdateStart loops while the start banner is centered.
	/// </summary>
	public GameObject spWarning;

	public GameObject pnlSea;
	public GameObject pnlSea2;
	public GameObject pnlSea3;
	public GameObject pnlGrass;
	public UISprite spIngameATKbonus;
	public Transform tranWarning;
	/// <summary>
	/// Sea sprites set up by SetSeaActive. The first 12 are drawn semi-transparent.
	/// </summary>
	public tk2dAnimatedSprite[] aniSea;
	public tk2dAnimatedSprite[] aniGrass;

	Vector3 vec3Sea = Vector3.zero;

	[Header("CLANS FREEZE")]
	public GameObject pnlFreeze;

	public UIButton btnFreeze1;
	public UIButton btnFreeze2;

	public tk2dAnimatedSprite sprFreeze1;
	public tk2dAnimatedSprite sprFreeze2;
}
