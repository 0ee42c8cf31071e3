/*
 * Drives one fresh launch from the menu through the adventure screens: a listed reward, a silver
 * box, a difficulty, the character the start asks for, then a stage played to its end. Checks read
 * the last logged request of a command or the screen's line for an object.
 */
using Xunit;

public class AdventureTests
{
	[Fact]
	public void WeekRewardsBoxLoadoutAndAStageRunToItsFinish()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				game.Tap("goAdventureReady");
				game.Wait(1);
				game.Tap("popupTutorialGuide/btnClose");
				game.Tap("listItem1/BtnAquireReward");
				game.Wait(1);
				Assert.Contains("x2", game.Shown("popupRewardAdventure/lblAdventureBoxCount"));
				game.Tap("popupRewardAdventure/btnClose");
				game.Tap("BtnSilverBox");
				game.Tap("popupDungeonbox/btnOpenBox");
				game.Wait(1);
				Assert.Contains("boxType=S useStagePoint=30", game.Sent("ToS_OPEN_STAGEBOX"));
				Assert.Contains("text_popup_dungeonchest", game.Shown("popupResult(Clone)/pnlTitle_stageBox"));

				game.Tap("listItem2/BtnEnter");
				game.Wait(1);
				game.Tap("popupTutorialGuide/btnClose");
				game.Tap("BtnDifficult");
				game.Tap("items0(Clone)/spCheckBg");
				game.Tap("popupDifficult/btnClose");
				Assert.Contains("\"-2\"", game.Shown("AdventureReadyPanel/lblShoes"));
				game.Wait(1);
				// No character is set for today's dungeon yet: the game asks for one first.
				game.Tap("BtnAdventureStart");
				game.Tap("defaultPanel/btnOk");
				game.Tap("charList/slotPrefab(Clone)");
				game.Tap("detail/btnEquip");
				game.Wait(1);
				Assert.Contains("dowKey=DOW3 partsInfo=C:1001", game.Sent("ToS_STAGE_SET_OPTS"));
				game.Tap("popupAdventureSetting/btnClose");
				game.Wait(1);
				game.Tap("BtnAdventureStart");
				// Up to 80 waits of five seconds, 400 seconds of game time, stopping at the first
				// one after which the server holds a ToS_FINISH_STAGE request; if it never came,
				// Sent gives an empty line and the asserts below fail.
				for (int i = 0; i < 80 && game.Last("ToS_FINISH_STAGE") == null; i++)
					game.Wait(5);
				Assert.Contains("dowKey=DOW3 stageLevel=1 characterCode=1001", game.Sent("ToS_PLAY_STAGE"));
				Assert.Contains("playDistance=3000", game.Sent("ToS_FINISH_STAGE"));
				game.Wait(2);
				Assert.Contains("title_adventuremode", game.Shown("popupResult/ribbon"));
			}
		});
	}
}
