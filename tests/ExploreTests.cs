/*
 * Taps through the rune stone zones from the shop's adventure button: one zone explored with a
 * ride, one completed at once, one unlocked and one finished, then checks the reward's screen line
 * and the fossil level-up popup that follows.
 */
using System.Linq;
using Xunit;

public class ExploreTests
{
	[Fact]
	public void ZonesExploreFinishAndUnlockFromTheShop()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				game.Tap("uiShopPanel/btnAdventure");
				game.Wait(1);
				game.Tap("popupTutorialGuide/btnClose");
				game.Tap("runeStoneFieldSlots0/btnExplore");
				game.Tap("[rideSlots]/1");
				game.Tap("popupSelectRide/btnAccept");
				game.Wait(1);
				Assert.Contains("zoneCode=RSZ01 rides=[\"RIDE3\"]", game.Sent("ToS_STARTEXPLOREZONE"));

				game.Tap("runeStoneFieldSlots1/btnInstantComplete");
				game.Tap("defaultPanel/btnOk");
				game.Wait(1);
				Assert.Contains("zoneCode=RSZ02 useGold=10", game.Sent("ToS_INSTANTCOMPLETEZONE"));
				game.Tap("runeStoneFieldSlots2/btnUnlock");
				game.Tap("defaultPanel/btnOk");
				game.Wait(1);
				Assert.Contains("zoneCode=RSZ03", game.Sent("ToS_UNLOCKSTONEZONE"));

				game.Tap("runeStoneFieldSlots3/btnFinish");
				game.Wait(1);
				game.Tap("popupResult/btnTab");
				game.Wait(2);
				Assert.Contains("*1,000", game.Shown("tranSlot1/rewardSlot(Clone)/lblCnt"));
				game.Tap("popupResult/btnClose");
				game.Wait(1);
				UIPopupFossilLevelup levelup = UIManager.GetInstance().popupFindRuneStone.popupFossilLevelup;
				Assert.True(levelup.gameObject.activeSelf);
				// The slider's value is compared to three decimal places; the popup must be active
				// first, as the line above checks.
				Assert.Equal(0.2f, levelup.slider.sliderValue, 3);
			}
		});
	}
}
