using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Runs from the menu's taps to their result.</summary>
public class RunTests
{
	/// <summary>A player's thumb: taps the touch button before each gap of the map (and, with
	/// shoot, double-jumps where no gap is near); the run goes on for that many seconds.</summary>
	static void Play(GameRun game, float seconds, bool shoot = false)
	{
		Main m = Main.GetInstance();
		for (int frame = 0; frame < seconds * 30 && m.playStatus != Main.STATUS_GAMEOVER; frame++)
		{
			Player p = m.player;
			bool free = m.playStatus == Main.STATUS_PLAY && !(bool)p.isDied;
			if (free && !(bool)p.isAir && (Gap(m, p.speed * 0.15f, p.speed * 0.15f) || shoot && frame % 20 == 0 && !Gap(m, 0f, 1800f)))
				game.Tap("touchBtn");
			else if (free && shoot && (bool)p.isAir && p.jumpCount == 1 && p.dy < 0)
				game.Tap("touchBtn");
			else
				Engine.Frame();
		}
	}

	static bool Gap(Main m, float from, float to)
	{
		for (float ahead = from; ahead <= to; ahead += 40f)
		{
			int tile = (int)(((float)m.distance + m.player.body_right + 120f + ahead) / Main._tileWidth) - m._mapRemoveCount;
			if (tile >= 0 && tile < m.curvedMapData.Count && m.curvedMapData[tile][1] <= 0)
				return true;
		}
		return false;
	}

	static string Field(GameRun game, string command, string field)
	{
		return game.Last(command).Fields[field].ToString();
	}

	/// <summary>The run's loop, set going through Main as the play scene holds it.</summary>
	[Fact]
	public void RunMovesThePlayerWhoTakesTheCoinsHeTouchesAndJumpsOnATap()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				game.Tap("goChampionReady");
				game.Tap("btnStartWrInShop");
				game.Wait(5);
				// The pets the server keeps for the player (INIT's lastOptions PET and PET2) run with him.
				Assert.Equal("2001 2002", Field(game, "ToS_PLAYGAME", "petId") + " " + Field(game, "ToS_PLAYGAME", "petId2"));
				Main m = Main.GetInstance();
				Assert.Equal(Main.STATUS_PLAY, m.playStatus);
				float distance = m.distance;
				int money = GameData.GetGotMoney();
				game.Wait(1);
				Assert.True(m.distance > distance + 900f);
				Assert.True(GameData.GetGotMoney() > money);
				game.Tap("touchBtn");
				game.Wait(0.2f);
				Assert.True((bool)m.player.isAir && m.player.y > 250f);
			}
		});
	}

	/// <summary>A normal run ends in a gap, is sent with its score, shows its result with
	/// the new best, and goes back to the menu; retry leads to the ready page.</summary>
	[Fact]
	public void NormalRunEndsInItsResultAndGoesBackToTheMenu()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().Consented().Launch())
			{
				// Without the ground pet: it goes on taking the stars it lands on after the run has
				// ended and its score was sent.
				((Newtonsoft.Json.Linq.JObject)game.Server.Data["commands"]["ToS_INIT"]["lastOptions"]).Remove("PET");
				game.SignIn();
				game.Server.Data["commands"]["ToS_FINISHGAME"]["playResult"] = new Newtonsoft.Json.Linq.JArray("NEWBESTSCORE:N", "NEWWEEKSCORE:Y");
				game.Server.Data["player"]["weekScore"] = 2000000;
				game.Tap("btnOpenChampSetting");
				game.Tap("cbxOptionJoinChamp");
				game.Tap("popupChampSetting/btnCloseSubmit");
				Assert.True(Options.GetInstance().GetNotJoinChamp());
				game.Tap("goChampionReady");
				game.Tap("btnStartWrInShop");
				Assert.Equal(string.Empty, PlayerInfo.GetInstance().mapType);
				game.Wait(20);
				Assert.Equal(string.Empty, Field(game, "ToS_PLAYGAME", "mode"));
				long total = GameData.GetTotalScoreWithClassBonus();
				Assert.Equal(total.ToString(), Field(game, "ToS_FINISHGAME", "playScore"));
				Assert.Contains("\"" + total + "점\"", game.Shown("popupResult/totalScore"));
				Assert.NotNull(game.Shown("popupBestScore/btnOk"));
				game.Tap("popupBestScore/btnOk");
				game.Tap("popupResult/btnMain");
				game.Wait(5);
				Assert.Equal("menu", SceneManager.GetInstance().status);
				Assert.Equal(2000000L, PlayerInfo.GetInstance().weekScore);
				// Back from the run, the first-purchase offer opens once; the store does not pay.
				Assert.Contains("첫 구매 패키지", game.Shown("starterPackPanel2/lblNames0"));
				game.Tap("starterPackPanel2/btnBuys0");
				Assert.False(Phone.Store.purchases.Single(p => p.itemId == "start_pack_1").paid);
				Assert.Null(game.Shown("starterPackPanel2/btnBuys0"));
			}
		});
	}

	/// <summary>The champion settings (joining, nickname) and the top 100.</summary>
	[Fact]
	public void ChampionSettingsAreSavedAndTheTop100Opens()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				game.Tap("btnOpenChampSetting");
				game.Tap("cbxOptionJoinChamp");
				game.Type("iptNickname", "Runner");
				game.Tap("popupChampSetting/btnCloseSubmit");
				game.Wait(1);
				Assert.Equal("1", Field(game, "ToS_SETGAMEOPTION", "onOff"));
				Assert.True(Options.GetInstance().GetNotJoinChamp());
				Assert.Contains("Runner", Field(game, "ToS_CHANGEOPTION", "gameOptions"));
				game.Tap("btnTOP100");
				game.Wait(1);
				Assert.Contains("ToS_CHAMP_TOP100", game.Commands());
				Assert.NotNull(game.Shown("popupTop100/btnOK"));
			}
		});
	}

	/// <summary>A boss of a champion run is beaten by the player's shots; its score is in the
	/// finish packet.</summary>
	[Fact]
	public void BossBeatenInARunCountsInTheFinish()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				// The boss's attacks are random: this run's dice let the player win.
				UnityEngine.Random.seed = 5;
				game.Tap("goChampionReady");
				game.Tap("btnStartWrInShop");
				game.Wait(4);
				Main m = Main.GetInstance();
				// The boss comes at 15 000 m; the debug menu's "boss view" brings it now.
				typeof(FieldBossManager).GetField("showTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m.bossManager, Time.time);
				for (int i = 0; i < 60 && m.bossManager.GetCurrentType() != FieldBossManager.TYPE.DESTROYBOSS; i++)
					Play(game, 1, true);
				Assert.True(GameData.GetBossScore() > 0);
				game.Wait(15);
				Assert.True(long.Parse(Field(game, "ToS_FINISHGAME", "playScore")) >= GameData.GetBossScore());
			}
		});
	}

	/// <summary>What a player taps at each step of the menu guide from step 3 to its last (38): the
	/// guide's copy of the button it points at, or its purchase question's OK.</summary>
	static readonly string[] GuideTaps =
	{
		"btnChangeCharacter(Clone)", "btnBuyChar(Clone)", "btns3(Clone)", "btnMsgPopupOK", "btnclosePopup(Clone)", "btnShopOk(Clone)",
		"slotPrefab(Clone)(Clone)", "btnCRTenchant(Clone)", "slotPrefab(Clone)(Clone)", "btnEnchant(Clone)", "btnCloseInfo(Clone)",
		"btnCardListOpenCompose(Clone)", "slotPrefab(Clone)(Clone)", "btnOpenComposePopup(Clone)", "btnCompose(Clone)", "btnCloseInfo(Clone)", "btnClose(Clone)",
		"btnChangePet(Clone)", "btnPetShop(Clone)", "btns3(Clone)", "btnMsgPopupOK", "btnPopupGoPetAmount10(Clone)", "btnSelectPet(Clone)",
		"btnEnchant(Clone)", "btnChkpetD(Clone)", "btnCombineSend(Clone)", "btnEvol(Clone)", "btnPopupSelect(Clone)", "btnCloseCancel(Clone)",
		"btnChangeVehicle(Clone)", "vehicleSlots1(Clone)", "btnMsgPopupOK", "vehicleSlots1(Clone)", "btnCloseSubmit(Clone)",
		"goChampionReady(Clone)", "btnStartWrInShop(Clone)",
	};

	/// <summary>A new account (the shipped newplayer.json) plays the tutorial from the welcome
	/// popup, then the whole menu guide: its first run, a card bought, levelled and composed, a pet
	/// summoned, fed, evolved and chosen, a ride bought and chosen, and the run that ends it.</summary>
	[Fact]
	public void NewPlayerRunsTheTutorialThenTheWholeMenuGuide()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun())
			{
				game.Consented();
				Environment.SetEnvironmentVariable("GAME_SERVER_DATA", System.IO.Path.Combine(AppContext.BaseDirectory, "newplayer.json"));
				try
				{
					game.Launch();
				}
				finally
				{
					Environment.SetEnvironmentVariable("GAME_SERVER_DATA", null);
				}
				UIPopupTutorialGuide guide = null;
				string log = GameRun.Logged(() =>
				{
					game.SignIn();
					game.Tap("popupEventsViewer/btnCloseCancel");
					game.Tap("popupTutorial/btnOk");
					for (int i = 0; i < 200 && SceneManager.GetInstance().status != "menu"; i++)
					{
						game.Wait(0.5f);
						game.Tap("touchBtn");
					}
					Assert.Equal(1, PlayerInfo.GetInstance().tutorialStep);
					Assert.DoesNotContain("ToS_PLAYGAME", game.Commands());
					game.Wait(4);
					guide = UISystemPopup.GetInstance().popupTutorialGuide;
					Assert.Equal(1, guide.GetStep());
					// Its purchase question's OK is offered only with the question (steps 6, 23, 34).
					Assert.Null(game.Shown("btnMsgPopupOK"));
					game.Tap("goChampionReady(Clone)");
					game.Wait(1);
					game.Tap("btnStartWrInShop(Clone)");
					for (int i = 0; i < 100 && !game.Tap("rewardPanel/pnlBox/btnBox"); i++)
						game.Wait(1);
					game.Tap("rewardPanel/btnClose");
					game.Tap("popupResult/btnMain");
					for (int step = 3; step <= 38; step++)
					{
						bool tapped = false;
						for (int i = 0; i < 20 && !tapped; i++)
						{
							game.Wait(0.5f);
							tapped = guide.GetStep() == step && game.Tap(GuideTaps[step - 3]);
						}
						Assert.True(tapped, "step " + step + ": " + GuideTaps[step - 3]);
					}
				});
				Assert.DoesNotContain("Exception", log);
				Assert.Equal("1010 RIDE3 2101 2102", Field(game, "ToS_PLAYGAME", "characterCode") + " " + Field(game, "ToS_PLAYGAME", "rideCode") + " "
					+ Field(game, "ToS_PLAYGAME", "petId") + " " + Field(game, "ToS_PLAYGAME", "petId2"));
				Assert.Equal(38, guide.GetStep());
				Assert.False(guide.gameObject.activeSelf);
			}
		});
	}

	/// <summary>A ride trial, its finish, and the day's last trial offering the ride.</summary>
	[Fact]
	public void RideTrialRunEndsWithTheRideOffered()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				game.Server.Data["commands"]["ToS_FINISH_RIDE_EXPERIENCE"]["rideCount"] = 3;
				game.Tap("btnChangeVehicle");
				game.Wait(1);
				game.Tap("popupChangeVehicle/btnNext");
				game.Tap("vehicleSlots2/btnRideExperience");
				game.Tap("defaultPanel/btnOk");
				game.Server.Data["commands"]["ToS_CHECK_RIDE_EXPERIENCE"]["rideCount"] = 3;
				game.Wait(15);
				Assert.Equal("RIDE7", Field(game, "ToS_START_RIDE_EXPERIENCE", "rideCode"));
				Assert.Equal("RIDE7", Field(game, "ToS_FINISH_RIDE_EXPERIENCE", "rideCode"));
				Assert.DoesNotContain("ToS_PLAYGAME", game.Commands());
				game.Tap("popupResult/btnRideExperience");
				game.Wait(4);
				game.Tap("rewardPanel/pnlBox/btnBox");
				game.Tap("rewardPanel/btnClose");
				game.Tap("popupRideExperience/btnTry");
				game.Tap("defaultPanel/btnOk");
				game.Wait(1);
				Assert.Equal("RIDE7", Field(game, "ToS_RIDEUNLOCK_AFTER_EXPR", "rideCode"));
			}
		});
	}

	/// <summary>INIT's try offer (TRYPLAY) opens on arriving at the menu; the try rides the
	/// offered ride at level 25 and shows its result with no finish sent; it is not offered again.</summary>
	[Fact]
	public void TryOfferRunsItsRideAtLevel25AndShowsTheResultWithoutAFinish()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				Assert.Contains("유니콘을 25레벨로 타 보세요!", game.Shown("popupTry/lblTitle"));
				Assert.Equal("RIDE2", UIManager.GetInstance().popupTry.charPreview.displayVehicle.ani.anim.name);
				game.Tap("popupTry/btnTry");
				game.Wait(3);
				Assert.Equal("RIDE2", Field(game, "ToS_PLAYGAME", "rideCode"));
				Assert.Contains("Lv.25", game.Shown("lblMissionTitle"));
				game.Wait(20);
				Assert.NotNull(game.Shown("popupResult/btnMain"));
				Assert.DoesNotContain("ToS_FINISHGAME", game.Commands());
				game.Tap("popupResult/btnMain");
				game.Wait(5);
				Assert.Equal("menu", SceneManager.GetInstance().status);
				Assert.Null(game.Shown("popupTry/btnTry"));
			}
		});
	}

	/// <summary>Pause and resume, the time-out alarm, going to the menu.</summary>
	[Fact]
	public void PauseResumesAndGoesBackToTheMenuAndTheTimeOutAlarmPausesTheRun()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				game.Tap("goChampionReady");
				game.Tap("btnStartWrInShop");
				game.Wait(5);
				Main m = Main.GetInstance();
				game.Tap("pauseBtn");
				float distance = m.distance;
				game.Wait(1);
				Assert.Equal(distance, (float)m.distance);
				Assert.False(game.Tap("btnStartWrInShop"));
				game.Tap("popupPaused/btnResume");
				Play(game, 1);
				Assert.True(m.distance > distance);
				typeof(Main).GetField("startTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m, DateTime.Now.AddHours(-4));
				Engine.Frame();
				Assert.Equal(0f, Time.timeScale);
				game.Tap("defaultPanel/btnOk");
				Assert.Equal(1f, Time.timeScale);
				game.Tap("pauseBtn");
				game.Tap("btnGoMenu");
				game.Wait(3);
				Assert.Equal("menu", SceneManager.GetInstance().status);
				Assert.DoesNotContain("ToS_FINISHGAME", game.Commands());
			}
		});
	}
}
