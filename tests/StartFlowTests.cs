/*
 * Drives the game from launch to the main menu with xUnit, each test inside Fresh.Run with a
 * GameRun that is disposed by its using block. Tests edit game.Server.Data after Launch and before
 * the first Wait, so the game's later server calls meet the changed data; SignIn bundles the
 * wait-then-login step for such tests. Results are read from the labels Shown reports, from
 * PlayerPrefs, and from the ordered list of commands and requests the game sent.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>From launch to the main menu, as a player runs it through the start.</summary>
public class StartFlowTests
{
	/// <summary>Launch with consent given; the test may change the server's data, then signs in.</summary>
	static void SignIn(GameRun game)
	{
		// Server.Data edits the caller made before this call are in place by the time the title
		// asks the server.
		game.Wait(10);
		game.Tap("btnLogin");
		game.Wait(15);
	}

	[Fact]
	public void FirstLaunchAsksPermissionAndBothConsentsThenConnects()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().Launch())
			{
				game.Wait(10);
				game.Tap("UIPopupPermission/obj/btnOk");
				game.Wait(3);
				game.Tap("cbxAgreement0");
				// btnPush stays hidden while only the first agreement box is ticked.
				Assert.Null(game.Shown("btnPush"));
				game.Tap("cbxAgreement1");
				game.Tap("btnPush");
				game.Wait(5);
				Assert.Equal(1, PlayerPrefs.GetInt(ScenePermitionCheck.PERMISSION));
				Assert.Equal(1, PlayerPrefs.GetInt(SceneManager.IS_AGREE));
				// Keeping only the check call and ToS_ commands fixes their order: the check comes
				// first, then START, and nothing like AUTH runs before login.
				Assert.Equal(new[] { "/psp/check.php", "ToS_START" }, game.Commands().Where(c => c == "/psp/check.php" || c.StartsWith("ToS_")));
				Assert.NotNull(game.Shown("btnLogin"));
			}
		});
	}

	[Fact]
	public void ServerStartGivesTheNoticeGuestIdAndResourceUrl()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().Consented().Launch())
			{
				// Set before the first Wait, so the START reply carries this notice.
				game.Server.Data["commands"]["ToS_START"]["noticeMode"] = "1";
				game.Server.Data["commands"]["ToS_START"]["noticeMsg"] = "Maintenance tonight";
				game.Wait(10);
				Assert.Contains("Maintenance tonight", game.Shown("defaultPanel/lblContent"));
				// 900000001 is the guestId the server data gives unless a test overrides it; other
				// tests set it to "0".
				Assert.Equal("900000001", LormevexServer.instance.guestID);
				Assert.Equal(game.Server.BaseUrl + "/res/", NetworkManager.GetInstance().setResUrl);
			}
		});
	}

	[Fact]
	public void GuestPlaysUnderTheServersGuestId()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().Consented().Launch())
			{
				game.Wait(10);
				game.Tap("btnGuest");
				game.Tap("defaultPanel/btnOk");
				game.Wait(15);
				Assert.Equal("900000001", PlayerPrefs.GetString("GUESTMODE_ID"));
				// The stored guest id is also the userId sent with AUTH.
				Assert.Contains(game.Server.Requests, r => r.Command == "ToS_AUTH" && (string)r.Fields["userId"] == "900000001");
				Assert.Contains("ToS_INIT", game.Commands());
				Assert.NotNull(game.Shown("leftGold/lblValue"));
				// A guest's AUTH named no friends: the ranking lists none.
				Assert.Empty(lormevex.GAME_DATA.appFriendDic);
			}
		});
	}

	[Fact]
	public void LocalGuestPlayStopsAtFiveADayAndStartsAgainOnANewDay()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().Consented().Launch())
			{
				// A guestId of "0" sends the guest into local play, counted on the device.
				game.Server.Data["commands"]["ToS_START"]["guestId"] = "0";
				PlayerPrefs.SetInt("GUEST_PLAY_NUM", 5);
				// Five plays dated today puts the counter at the daily limit.
				PlayerPrefs.SetInt("GUEST_PLAY_DAY", DateTime.Now.Day);
				game.Wait(10);
				game.Tap("btnGuest");
				game.Tap("defaultPanel/btnOk");
				// Each newline is compared as the two characters \n, the form the label takes in
				// Shown's output.
				Assert.Contains(TextDatas.POPUP_GUEST_MAX.Replace("\n", "\\n"), game.Shown("defaultPanel/lblContent"));
				game.Tap("defaultPanel/btnOk");
				// The refused attempt does not raise the count.
				Assert.Equal(5, PlayerPrefs.GetInt("GUEST_PLAY_NUM"));

				// Day % 28 + 1 never equals today's day: day 5 gives 6, day 28 gives 1, day 31
				// gives 4.
				PlayerPrefs.SetInt("GUEST_PLAY_DAY", DateTime.Now.Day % 28 + 1);
				game.Tap("btnGuest");
				game.Tap("defaultPanel/btnOk");
				game.Wait(3);
				// A new day restarts the count at 1, not 6.
				Assert.Equal(1, PlayerPrefs.GetInt("GUEST_PLAY_NUM"));
				Assert.True(NetworkManager.isGuest);
				Assert.Equal(GameStart.Scenes.PLAY, Application.loadedLevel);
				// Local guest play never signs in, so AUTH is absent.
				Assert.DoesNotContain("ToS_AUTH", game.Commands());
			}
		});
	}

	[Fact]
	public void ALocalGuestsRunPlaysAndEndsBackAtTheTitleWithNoResultSent()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().Consented().Launch())
			{
				game.Server.Data["commands"]["ToS_START"]["guestId"] = "0";
				game.Wait(10);
				game.Tap("btnGuest");
				game.Tap("defaultPanel/btnOk");
				game.Wait(8);
				// A guest may only resume a paused run.
				game.Tap("pauseBtn");
				// Tap returns false because a guest's pause popup offers no menu button.
				Assert.False(game.Tap("popupPaused/btnGoMenu"));
				game.Tap("popupPaused/btnResume");
				// Polls for up to 60 one-second waits until the title shows again.
				for (int i = 0; i < 60 && game.Shown("btnGuest") == null; i++)
					game.Wait(1);
				Assert.NotNull(game.Shown("btnGuest"));
				Assert.Equal(1, PlayerPrefs.GetInt("GUEST_PLAY_NUM"));
				// Only two STARTs, one at launch and one on returning to the title: no result
				// command is sent.
				Assert.Equal(new[] { "ToS_START", "ToS_START" }, game.Commands().Where(c => c.StartsWith("ToS_")));
			}
		});
	}

	[Fact]
	public void ResourcesLoadVersionsMapAndTipsBeforeInit()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().Consented().Launch())
			{
				game.Wait(10);
				game.Tap("btnLogin");
				// With the map and tips loaded the title offers to skip the rest (its skip button, btnSkipPreDownload).
				bool skipped = false;
				// Taps every 0.03 seconds for up to 300 tries, about nine seconds, so the skip is
				// taken as soon as it appears.
				for (int frame = 0; frame < 300 && !skipped; frame++)
				{
					game.Wait(0.03f);
					skipped = game.Tap("btnSkipPreDownload");
				}
				Assert.True(skipped);
				game.Wait(15);
				var order = game.Commands();
				int versions = order.IndexOf("/res/versions_650.txt"), map = order.IndexOf("/res/maps4pd_v1_a.unity3d"), tip = order.IndexOf("/res/tip_1_a.unity3d");
				// versions >= 0 rules out a missing versions file; the chain then fixes versions,
				// map, tips and INIT in that order.
				Assert.True(versions >= 0 && versions < map && map < tip && tip < order.IndexOf("ToS_INIT"));
				Assert.NotEmpty(lormevex.GAME_DATA.todayTips);
				Assert.Contains(NetworkManager.GetInstance().GetTip(), lormevex.GAME_DATA.todayTips);
			}
		});
	}

	[Fact]
	public void TheMenuShowsThePlayersCurrencies()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				// Shown wraps label text in quotes; money is shown with a thousands separator.
				Assert.Contains("\"350\"", game.Shown("leftGold/lblValue"));
				Assert.Contains("\"125,000\"", game.Shown("leftMoney/lblValue"));
				Assert.Contains("\"5\"", game.Shown("leftShoes2/lblValue"));
				Assert.Contains("]1200[", game.Shown("lblWorldPoint"));
				Assert.Equal(1285400, PlayerInfo.GetInstance().bestScore);
			}
		});
	}

	[Fact]
	public void ANewPlayersFirstAttendanceBooksAReminderAndLeadsToTheTutorialOffer()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().Consented().Launch())
			{
				game.Server.Data["player"]["C_EventDatas"]["EVT_NEWBATTENDANCE"]["ATTCNT"] = "1";
				var guide = game.Server.Data["player"]["C_PriceList"]["gameGuideImgInfo"];
				guide["ALARM_ATTANTION_TITLE"] = "Attendance";
				guide["ALARM_NEWATTANTION_CONTENT"] = "Come back tomorrow";
				guide["ALARM_ATTANTION_TIME"] = "600";
				SignIn(game);
				// Assert.Single fails unless exactly one notification was booked.
				Assert.Equal("Come back tomorrow", Assert.Single(Phone.Push.notifications).message);
				Assert.NotNull(game.Shown("popupEventsViewer/lblTitle"));
				game.Tap("popupEventsViewer/btnCloseSubmit");
				Assert.NotNull(game.Shown("popupTutorial/btnOk"));
			}
		});
	}

	[Fact]
	public void ArrivingShowsLastWeeksRankingAndTheWakeUpInvite()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().Consented().Launch())
			{
				var init = game.Server.Data["commands"]["ToS_INIT"];
				init["wrRewardPoint"] = 30;
				// Sets ext.SLP to "Y" on every friend in friendDatas; the invite below is expected
				// to list three of them.
				foreach (Newtonsoft.Json.Linq.JProperty friend in ((Newtonsoft.Json.Linq.JObject)init["friendDatas"]).Properties())
					friend.Value["ext"]["SLP"] = "Y";
				game.Server.Data["player"]["C_EventDatas"]["MULTI_WAKEUP"] = new Newtonsoft.Json.Linq.JObject { { "RESETHOUR", "5" } };
				SignIn(game);
				Assert.Contains("x30", game.Shown("popupLastRanking/lblReward1"));
				// Counts lines of the screen dump that are name labels inside popupMultiInvite.
				Assert.Equal(3, game.Screen().Count(l => l.Contains("popupMultiInvite/") && l.Contains("/lblName ")));
				// Showing the invite also tells the server not to show it again.
				Assert.Contains(game.Server.Requests, r => r.Command == "ToS_DONOTSEE_ANYMORE" && (string)r.Fields["popupId"] == "PREFAB_MULTI_WAKEUP");
			}
		});
	}

	[Fact]
	public void TheLifeTimerAsksTheServerForShoes()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().Consented().Launch())
			{
				// NEXTLIFETIME of 0 makes a shoe due at once, so LIFETICK is sent right after
				// sign-in.
				game.Server.Data["player"]["C_PlayerDatas"]["LIFE"] = "LIFE:4,NEXTLIFETIME:0";
				SignIn(game);
				Assert.Contains("ToS_LIFETICK", game.Commands());
				Assert.Contains("\"4\"", game.Shown("leftShoes2/lblValue"));
				game.Server.Data["player"]["C_PlayerDatas"]["LIFE"] = "LIFE:5,NEXTLIFETIME:480";
				// Within 11 seconds the timer asks again and shows the server's new value of 5.
				game.Wait(11);
				Assert.Contains("\"5\"", game.Shown("leftShoes2/lblValue"));
			}
		});
	}

	[Fact]
	public void AnEventLinkAfterAPauseRestartsAndSendsTheLinkWithInit()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				string link = "kakaoevent://event?code=EVT_LINK";
				Phone.Kakao.OpenLink(link);
				game.Wait(5);
				// A link opened while the game runs adds no second INIT.
				Assert.Single(game.Commands(), "ToS_INIT");

				Engine.Pause(true);
				Phone.Kakao.OpenLink(link);
				// Opening the link during a pause leads the game to restart and send INIT again
				// after resuming.
				Engine.Pause(false);
				game.Wait(30);
				// The last INIT carries the whole link as eventParams.
				Assert.Equal(link, (string)game.Server.Requests.Last(r => r.Command == "ToS_INIT").Fields["eventParams"]);
				Assert.NotNull(game.Shown("leftGold/lblValue"));
			}
		});
	}
}
