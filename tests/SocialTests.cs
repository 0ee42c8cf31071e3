/*
 * Walks the menu's social features through GameRun: mission and achievement rewards, the reward
 * box after a run, messages, shoes to friends, previews, gifts, wake-ups, invites and rankings.
 * Each test seeds the test server's player data or a command reply and taps as a player would. It
 * then checks the request fields as Sent renders them, the text shown, and what the phone stubs
 * recorded. Data for the INIT reply is changed after Launch and before the login tap, with waits
 * around it. One test feeds the sign-in its friends through a file named by an environment
 * variable.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>The menu's social jobs: missions, achievements, reward boxes, mailbox, friends, invites,
/// rankings, tapped through the start.</summary>
public class SocialTests
{
	static bool OnScreen(GameRun game, string text)
	{
		// True when any line of the screen contains the text anywhere in it, whatever object it
		// belongs to.
		return game.Screen().Any(l => l.Contains(text));
	}

	[Fact]
	public void MissionAndAchievementRewardsAreTaken()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				game.Tap("btnOpenMission");
				game.Wait(1);
				// The event tab's mission is complete, at 5 of 5, so its reward button takes the
				// tap.
				game.Tap("popupMission/btnEvent");
				Assert.Contains("\"5/5\"", game.Shown("m_MissionSlot(Clone)/lblProgress"));
				game.Tap("m_MissionSlot(Clone)/btnGetReward");
				game.Wait(1);
				// The reward request names the mission as tab;number, here EVENT;1, and the panel
				// shows that mission's title.
				Assert.Contains("missionId=EVENT;1", game.Sent("ToS_MISSION_REWARD"));
				Assert.Contains("\"주말 이벤트\"", game.Shown("rewardPanel/pnlMission/lblMissionInfo"));

				game.Tap("rewardPanel/btnClose");
				game.Tap("btnOpenFeat");
				game.Tap("popupAchievement/btnNormal");
				game.Tap("m_AchievementSlot(Clone)/btnGetReward");
				game.Wait(1);
				Assert.Contains("achievementId=A002", game.Sent("ToS_ACHIEVEMENT_REWARD"));
				// An achievement reward fills the item-quantity label in the same reward panel.
				Assert.NotNull(game.Shown("rewardPanel/pnlMission/lblMissionItemQuentity"));

				// A mission's reward after an achievement's shows the mission's text again.
				game.Tap("rewardPanel/btnClose");
				game.Tap("btnOpenMission");
				game.Wait(1);
				game.Tap("popupMission/btnDaily");
				game.Tap("m_MissionSlot(Clone)/btnGetReward");
				game.Wait(1);
				// The daily mission's own title must replace what the achievement's reward left in
				// the panel.
				Assert.Contains("\"친구 사랑\"", game.Shown("rewardPanel/pnlMission/lblMissionInfo"));
			}
		});
	}

	[Fact]
	public void AFullPetInventoryRefusesAPetRewardButNotATicket()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				// A pet inventory of size 4 is full; monthly mission 1 is brought to 5 so its
				// reward can be taken.
				game.Server.Data["player"]["C_PetInvenData"]["size"] = 4;
				game.Server.Data["player"]["C_MissionDatas"]["MONTHLY;1"]["progress"] = 5;
				game.Tap("btnOpenMission");
				game.Wait(1);
				game.Tap("popupMission/btnMonthly");
				game.Tap("m_MissionSlot(Clone)/btnGetReward");
				game.Wait(1);
				// The first reward is not a pet, so the claim is sent even with the inventory
				// full.
				Assert.Contains("missionId=MONTHLY;1", game.Sent("ToS_MISSION_REWARD"));

				game.Tap("rewardPanel/btnClose");
				// The same mission's reward becomes a pet, and this time the claim is refused
				// before anything is sent.
				game.Server.Data["player"]["C_MissionDatas"]["MONTHLY;1"]["reward"] = "PET_R_001:1";
				game.Tap("btnOpenMission");
				game.Wait(1);
				game.Tap("popupMission/btnMonthly");
				game.Tap("m_MissionSlot(Clone)/btnGetReward");
				game.Wait(1);
				// Only the first claim ever reached the server, and the limit notice shows
				// instead.
				Assert.Single(game.Server.Requests, r => r.Command == "ToS_MISSION_REWARD");
				Assert.Contains("보유 한도를 초과", game.Shown("defaultPanel/lblContent"));
			}
		});
	}

	/// <summary>A run's result offers its reward box and, past a friend's week score,
	/// the rank-up boast, which waits behind the box.</summary>
	[Fact]
	public void ARunsRewardBoxOpensAndTheRankUpBoastGoesToTheFriendPassed()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				// The finish reply reports a new week score of 2,000,000, which passes a friend's
				// week score, while the best score stays.
				game.Server.Data["commands"]["ToS_FINISHGAME"]["playResult"] = new JArray("NEWBESTSCORE:N", "NEWWEEKSCORE:Y");
				game.Server.Data["commands"]["ToS_FINISHGAME"]["weekScore"] = 2000000;
				game.Tap("goChampionReady");
				game.Tap("btnStartWrInShop");
				// The run plays out during this wait, before the score popup is closed.
				game.Wait(25);
				game.Tap("popupBestScore/btnOk");
				game.Wait(2);
				// The rank-up boast is accepted first, but it waits while the reward box is
				// opened.
				game.Tap("popupRankup/btnSendShoes");
				game.Tap("rewardPanel/pnlBox/btnBox");
				game.Wait(1);
				Assert.Contains("\"+5\"", game.Shown("rewardPanel/pnlResult/lblItemQuentity"));
				Assert.Null(game.Shown("rewardPanel/pnlBox/btnBox"));
				// The box opens exactly once: a single ToS_OPENREWARDBOX, and its button is gone.
				Assert.Single(game.Commands(), "ToS_OPENREWARDBOX");
				game.Tap("rewardPanel/btnClose");
				// Only after the reward panel closes does the boast's confirm name the friend
				// passed.
				Assert.Contains("FriendA", game.Shown("defaultPanel/lblContent"));
				game.Tap("defaultPanel/btnOk");
				game.Wait(2);
				// The boast goes out as a WIN message to that friend's id.
				Assert.Contains("friendId=100000002 type=WIN", game.Sent("ToS_SENDMESSAGE"));
			}
		});
	}

	[Fact]
	public void MessagesAreReceivedOneWithAShoeBackAndAll()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				game.Tap("btnOpenMessage");
				game.Wait(1);
				// The mailbox lists three messages.
				Assert.Equal(3, game.Screen().Count(l => l.Contains("messageListGrid/listItem(Clone)/lblContent")));
				game.Tap("btnReceiveShoes#1");
				// Receive-and-send on the first message accepts it by sender id and number, then
				// sends a shoe back to that sender.
				game.Tap("btnReceiveAndSend");
				game.Wait(2);
				Assert.Contains("msgCode=100000002:1", game.Sent("ToS_ACCEPTMESSAGE"));
				Assert.Contains("friendId=100000002", game.Sent("ToS_SENDMESSAGE"));
				Assert.Contains("신발을 보냈습니다", game.Shown("defaultPanel/lblContent"));

				game.Tap("defaultPanel/btnOk");
				game.Tap("btnReceiveAll");
				game.Tap("defaultPanel/btnOk");
				game.Wait(1);
				// Receiving all sends msgCode ALL after a confirm.
				Assert.Contains("msgCode=ALL", game.Sent("ToS_ACCEPTMESSAGE"));
			}
		});
	}

	[Fact]
	public void ShoesGoToTheFriendsPickedWithTheServersPrompt()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				// The ranking's first row (Friend A) opens the many-friends popup with A picked.
				game.Tap("listGrid/listItem(Clone)/shoesBtn#1");
				// Ticking a second friend raises the count to 2.
				game.Tap("popupShoesSendMulti/grid/listItem(Clone)/btnCheck#2");
				Assert.Contains("\"2\"", game.Shown("popupShoesSendMulti/lblCount"));
				game.Tap("ButtonSend");
				// The confirm text is checked before OK sends.
				Assert.Contains("우정포인트 10점", game.Shown("defaultPanel/lblContent"));
				game.Tap("defaultPanel/btnOk");
				game.Wait(2);
				// Both ids go in one request as a JSON array, and the phone's messaging stub sends
				// one message per friend.
				Assert.Contains("friendIds=[\"100000002\",\"100000003\"]", game.Sent("ToS_MULTI_SENDMESSAGE"));
				Assert.Equal(2, Phone.Kakao.sentMessages.Count);
			}
		});
	}

	[Fact]
	public void AFriendsPreviewStaysOpenWithTheDetailsItAskedFor()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				game.Tap("listGrid/listItem(Clone)/btnPreview#1");
				game.Wait(1);
				// The preview asks the server for the friend's details and stays open with the
				// name and champion score from the reply.
				Assert.Contains("friendId=100000002", game.Sent("ToS_DETAILFRIENDDATA"));
				Assert.Contains("\"FriendA\"", game.Shown("previewPanel/lblName"));
				Assert.Contains("180만", game.Shown("previewPanel/lblScoreChamp"));
			}
		});
	}

	[Fact]
	public void AGiftOfRubiesBuysTheGiftPackAndTheStoreRefusesIt()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				game.Tap("menu/btnGoGoldShop");
				game.Tap("btnGiftSend");
				game.Wait(1);
				game.Tap("giftFriendListGrid/listItem(Clone)/btnGift#1");
				// The gift shop lists only the packs marked gift: its first is the 550-ruby pack.
				Assert.Contains("\"5500\"", game.Shown("btns0/lblPrice"));
				game.Tap("btns0");
				game.Tap("pnlSelectPayment/btnGoogle");
				game.Wait(2);
				Phone.Store.Purchase bought = Phone.Store.purchases.Single();
				Assert.Equal("gold_550", bought.itemId);
				// The payload carries the recipient as GIFTTO: plus the friend's id; the store
				// stub leaves the purchase unpaid, so the server is never told.
				Assert.Equal("GIFTTO:100000002", bought.payload);
				Assert.False(bought.paid);
				Assert.DoesNotContain("ToS_PAYMENT", game.Commands());
			}
		});
	}

	[Fact]
	public void FriendsAreWokenAndInvited()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().Consented().Launch())
			{
				// A wake-up event and three resting friends: the menu offers to wake them.
				((JObject)game.Server.Data["player"]["C_EventDatas"])["MULTI_WAKEUP"] = new JObject { ["RESETHOUR"] = "0" };
				foreach (JProperty friend in ((JObject)game.Server.Data["commands"]["ToS_INIT"]["friendDatas"]).Properties())
					friend.Value["ext"] = new JObject { ["SLP"] = "Y" };
				// These changes come after Launch and before the login tap, so the player data and
				// INIT carry them.
				game.Wait(10);
				game.Tap("btnLogin");
				game.Wait(15);
				// With no friend ticked, the take button does not accept a tap.
				Assert.False(game.Tap("popupMultiInvite/btnTake"));
				game.Tap("[Item]/Item");
				game.Tap("[Item]/Item(Clone)#1");
				// The original item and its two clones tick all three resting friends.
				game.Tap("[Item]/Item(Clone)#2");
				game.Tap("popupMultiInvite/btnTake");
				game.Wait(1);
				Assert.Contains("friendIds=1000000", game.Sent("ToS_MULTI_WAKEUP"));

				game.Tap("btnOpenInvite");
				game.Wait(1);
				// The invite list shows the friend who does not play; inviting sends that friend's
				// id after a confirm.
				Assert.Contains("'FriendD'", game.Shown("inviteFriendListGrid/listItem(Clone)/nameLabel"));
				game.Tap("inviteFriendListGrid/listItem(Clone)/shoesBtn");
				game.Tap("defaultPanel/btnOk");
				game.Wait(1);
				Assert.Contains("friendId=100000005", game.Sent("ToS_INVITEFRIEND"));
				// Invited once, the row's button no longer takes a tap.
				Assert.False(game.Tap("inviteFriendListGrid/listItem(Clone)/shoesBtn"));
			}
		});
	}

	/// <summary>Five friends who do not play (the sign-in's friends from the file
	/// KAKAO_FRIENDS_DATA names) and the invite event: the menu offers to invite five at once.</summary>
	[Fact]
	public void FiveFriendsAreInvitedAtOnce()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().Consented())
			{
				// The file lists no app friends and five others, ids 100000005 to 100000009.
				string file = Path.Combine(game.dataDir, "friends.json");
				JArray friends = new JArray();
				for (int id = 100000005; id <= 100000009; id++)
					friends.Add(new JObject { ["userId"] = id, ["nickname"] = "Friend" + id });
				File.WriteAllText(file, new JObject { ["appFriends"] = new JArray(), ["friends"] = friends }.ToString());
				// Set before Launch and cleared in finally, since environment variables belong to
				// the whole process and later tests would otherwise read this file.
				Environment.SetEnvironmentVariable("KAKAO_FRIENDS_DATA", file);
				try
				{
					game.Launch();
					((JObject)game.Server.Data["player"]["C_EventDatas"])["MULTI_INVITE"] = new JObject { ["RESETHOUR"] = "0" };
					game.SignIn();
					// The popup offers at most five, and the take button refuses until friends are
					// ticked.
					Assert.Contains("\"5\"", game.Shown("popupMultiInvite/lblCountMax"));
					Assert.False(game.Tap("popupMultiInvite/btnTake"));
					game.Tap("[Item]/Item");
					// The first item plus clones 1 to 4 tick all five.
					for (int i = 1; i <= 4; i++)
						game.Tap("[Item]/Item(Clone)#" + i);
					game.Tap("popupMultiInvite/btnTake");
					game.Wait(2);
					// The ids are sorted before comparing, so the order the request lists them in
					// does not matter; all have nine digits, so string order equals numeric order.
					Assert.Equal("100000005,100000006,100000007,100000008,100000009",
						string.Join(",", ((string)game.Last("ToS_MULTI_INVITE").Fields["friendIds"]).Split(',').OrderBy(id => id)));
					// Each invited friend gets one phone message in state invite.
					Assert.Equal(5, Phone.Kakao.sentMessages.Count(m => m.state == "invite"));
				}
				finally
				{
					Environment.SetEnvironmentVariable("KAKAO_FRIENDS_DATA", null);
				}
			}
		});
	}

	[Fact]
	public void RankingsLastWeekTabsAndSkin()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().Consented().Launch())
			{
				// The INIT reply's last-week reward point shows on the ranking popup that opens
				// after login, as x150.
				game.Server.Data["commands"]["ToS_INIT"]["wrRewardPoint"] = 150;
				game.Wait(10);
				game.Tap("btnLogin");
				game.Wait(15);
				Assert.Contains("\"x150\"", game.Shown("popupLastRanking/lblReward1"));
				// Four rows are listed on the last-week ranking.
				Assert.Equal(4, game.Screen().Count(l => l.Contains("lastRankingListGrid/listItem(Clone)/nameLabel")));
				game.Tap("popupLastRanking/btnCloseCancel");

				game.Tap("rankingTitle/BtnClans");
				// The clan tab's row is matched through OnScreen by its full line, including the
				// score label's text.
				Assert.True(OnScreen(game, "listGrid/listItem(Clone)/scoreLabel label \"120만점\""));
				game.Tap("rankingTitle/BtnChampion");

				game.Tap("btnRankingSkin");
				// Ticking the second skin sends SKIN1, and the player's own row background takes
				// that skin's sprite.
				game.Tap("popupRankingSkin/table/listItem(Clone)/ButtonCheck#2");
				game.Wait(1);
				Assert.Contains("rankSkinId=SKIN1", game.Sent("ToS_EQUIP_RANKSKIN"));
				Assert.Contains("\"camp_rankinglist_01\"", game.Shown("myBackPanel"));
			}
		});
	}
}
