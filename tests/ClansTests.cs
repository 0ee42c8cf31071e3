using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

public class ClansTests
{
	[Fact]
	public void ChooseATeamSetUpAndFightTheBossToTheResult()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				// Last week's team result waits at the menu.
				Assert.Contains("왕궁수호단", game.Shown("popupClansReward/lblClanName"));
				game.Tap("popupClansReward/ButtonClose");

				JToken team = game.Server.Data["player"]["teamBattleData"];
				team["myTeamId"] = "";
				game.Tap("goClansReady");
				game.Wait(1);
				game.Tap("popupClansSelect/btn1");
				team["myTeamId"] = "2";
				game.Wait(1);
				game.Tap("defaultPanel/btnOk");
				game.Wait(2);
				Assert.Contains("teamId=2", game.Sent("ToS_CHOOSE_TEAM"));
				Assert.Contains("icon_camp_2", game.Shown("ClansReady/sprClan"));
				Assert.Contains("진영에 가입되었습니다", game.Shown("defaultPanel/lblContent"));
				game.Tap("defaultPanel/btnOk");
				game.Wait(2);
				// The clans guide's three steps (803 to 805), each by what it points at.
				foreach (string name in new[] { "btnInfo(Clone)", "popupDungeonbox/btnClose", "popupTutorialGuide/btnClose", "btnTabGrades(Clone)" })
				{
					game.Tap(name);
					game.Wait(1);
				}

				// The loadout opens on what the team's loadout lacks (an accessory); the second card
				// goes in for the first.
				game.Tap("ClansReady/btnSetting");
				game.Tap("popupAdventureSetting/btnCharacter");
				UICamera.Tap(UnityEngine.Engine.FindAll("charList/slotPrefab(Clone)", false)[1]);
				game.Tap("detail/btnEquip");
				game.Wait(1);
				Assert.Contains("reqEquip=1 bossType=1 partsInfo=C:1002", game.Sent("ToS_TEAM_SET_OPTS"));
				game.Tap("popupAdventureSetting/btnClose");
				game.Tap("btnCampTop_3");
				game.Wait(1);
				Assert.Contains("icon_camp_3", game.Shown("popupTop100/sprTitleIcon"));
				game.Tap("popupTop100/btnOK");
				game.Tap("readyMisson/buttonReward");
				game.Wait(1);
				Assert.Contains("missionId=WEEKLY;TEAMBATTLE_1", game.Sent("ToS_MISSION_REWARD"));
				game.Tap("rewardPanel/btnClose");
				game.Wait(1);
				// Seeded: this fight's attacks include the Kraken's charges.
				UnityEngine.Random.seed = 1;
				game.Tap("btnGoClansStart");
				string log = GameRun.Logged(() =>
				{
					for (int i = 0; i < 600 && game.Last("ToS_FINISH_TEAMBATTLE") == null; i++)
					{
						game.Tap("touchBtn");
						game.Wait(0.3f);
					}
				});
				// The Kraken's charge effect plays: no attack stops on it.
				Assert.DoesNotContain("BossClansEffects", log);
				Assert.Contains("teamId=2", game.Sent("ToS_PLAY_TEAMBATTLE"));
				long damage = long.Parse(Regex.Match(game.Sent("ToS_FINISH_TEAMBATTLE"), "playDamage=(\\d+)").Groups[1].Value);
				Assert.True(damage > 0);
				game.Wait(2);
				Assert.Contains("title_text_camp_result", game.Shown("popupResult/ribbonTitle"));
			}
		});
	}
}
