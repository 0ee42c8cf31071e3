/*
 * Opens the relic bag through Bag, then walks its tabs with Taps, which waits after every tap and
 * stops the test at the first name that finds nothing to tap. The checks read the last request of
 * each command and what objects show. One check reads the popup component's own fields. Server
 * data is changed before the tap whose reply uses it. Data that belongs to the INIT reply is
 * changed after Launch and before the login tap.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>What the relic bag does, tapped from the shop panel's relic button.</summary>
public class RelicBagTests
{
	/// <summary>The menu, then the bag; its first-visit guide is closed (it holds the system popups back).</summary>
	static GameRun Bag(GameRun game)
	{
		game.Tap("btnRuneStone");
		game.Wait(1);
		game.Tap("popupTutorialGuide/btnClose");
		game.Wait(1);
		return game;
	}

	static void Taps(GameRun game, params string[] names)
	{
		foreach (string name in names)
		{
			// Tap returns false when no object by that name takes the tap; the name is the
			// assert's message, so a failure says which tap missed.
			Assert.True(game.Tap(name), name);
			game.Wait(1);
		}
	}

	[Fact]
	public void AStoneIsEquippedToTheRelayAndTakenOffTheMain()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = Bag(new GameRun().ToMenu()))
			{
				// The server's answer: the stone in the relay place.
				game.Server.Data["player"]["C_EquippedRunes"]["R"] = "3003";
				// The relay place was set in the server's data first, so the equip reply already
				// holds the stone there and the relay panel can show it.
				Taps(game, "slots0/btnClick", "btnEquipRelay");
				Assert.Equal("R", (string)game.Last("ToS_EQUIPRUNESTONE").Fields["characterType"]);
				Assert.Equal("3003", (string)game.Last("ToS_EQUIPRUNESTONE").Fields["runeStoneId"]);
				// The relay panel shows the stone's sprite name, quoted in the shown text.
				Assert.Contains("\"RSTE3\"", game.Shown("equippedRelayRuneStone/pnlRuneStone"));

				Taps(game, "equippedMainRuneStone/btnClick", "btnTakeOff");
				Assert.Equal("M", (string)game.Last("ToS_EQUIPRUNESTONE").Fields["characterType"]);
				// Taking the main's stone off sends characterType M with an empty runeStoneId.
				Assert.Equal("", (string)game.Last("ToS_EQUIPRUNESTONE").Fields["runeStoneId"]);
			}
		});
	}

	[Fact]
	public void ARuneStoneIsFedTheStonesTapped()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = Bag(new GameRun().ToMenu()))
			{
				// The list is a pool cloned from its first slot; each copy answers for its own stone.
				Taps(game, "slots0/btnClick", "btnEnchantRunestone", "slots0/btnClick", "slots0(Clone)/btnClick", "btnStartEnchant");
				Assert.Equal("3003", (string)game.Last("ToS_RUNESTONELEVELUP").Fields["targetRunestoneId"]);
				// The materials arrive as one comma-joined string, 3004 before 3002.
				Assert.Equal("3004,3002", (string)game.Last("ToS_RUNESTONELEVELUP").Fields["materialRunestoneIds"]);
			}
		});
	}

	[Fact]
	public void AfterAWeaponEnchantTheReviewClosesAndTheMaterialIsChosenAgain()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = Bag(new GameRun().ToMenu()))
			{
				// The clone slot picks the target weapon, the enchant list's first slot the
				// material, and the confirm panel's OK ends the enchant.
				Taps(game, "btnMagic", "slots0(Clone)/btnClick", "btnEnchantRunestone", "slots0/btnClick",
					"popupMagicWeaponEnchant/BtnEnchant", "popupMagicWeaponEnchant/BtnEnchantStart", "defaultPanel/btnOk");
				Assert.Equal("5002", (string)game.Last("ToS_ENCHANTWEAPON").Fields["targetWeaponId"]);
				Assert.Equal("5003", (string)game.Last("ToS_ENCHANTWEAPON").Fields["materialWeaponId"]);
				// Left open, the review's start button would send again with no material.
				UIPopupMagicWeaponEnchant enchant = UIManager.GetInstance().popupRelicBag.popupMagicWeaponEnchant;
				Assert.False(enchant.popupEnchantReview.activeSelf);
				// An empty addMagic means no material is chosen, and the list slot shows again so
				// one can be picked.
				Assert.Equal("", enchant.addMagic);
				Assert.NotNull(game.Shown("slots0/btnClick"));
			}
		});
	}

	[Fact]
	public void AnAccessoryIsBrokenDownForPowder()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = Bag(new GameRun().ToMenu()))
			{
				Taps(game, "btnAccBagInfo", "slots0/btnClick", "btnDecomposeAcc");
				// Before breaking down, the sell label shows 10, and the confirm panel states the
				// same count.
				Assert.Contains("\"10\"", game.Shown("popupSellRelic/lblSell"));
				Taps(game, "popupSellRelic/btnSell");
				Assert.Contains("10개", game.Shown("defaultPanel/lblContent"));
				Taps(game, "defaultPanel/btnOk");
				Assert.Equal("4002", (string)game.Last("ToS_ACCESSORYTOPOWDER").Fields["accessoryIds"]);
				// After the reply the label drops to 0, so the count is refreshed once the
				// accessory is gone.
				Assert.Contains("\"0\"", game.Shown("popupSellRelic/lblSell"));
			}
		});
	}

	[Fact]
	public void ABlessingIsAddedThenDrawnAndChosen()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = Bag(new GameRun().ToMenu()))
			{
				// The equipped main weapon's second blessing button adds that blessing; ordinal is
				// sent as the number 2.
				Taps(game, "btnMagic", "equippedMainMagic/btnClick", "btnMagic_2");
				Assert.Equal("5001", (string)game.Last("ToS_ADDWEAPONBLESS").Fields["targetId"]);
				Assert.Equal(2, (int)game.Last("ToS_ADDWEAPONBLESS").Fields["ordinal"]);

				// The first blessing is drawn with the P cost button.
				Taps(game, "btnMagic_1", "btnSendCostP");
				JObject draw = game.Last("ToS_GETWEAPONBLESSCANDIDATE").Fields;
				// Joined with | for one check: ordinal 1, price type P, price 50, redo 0.
				Assert.Equal("1|P|50|0", draw["ordinal"] + "|" + draw["priceType"] + "|" + draw["price"] + "|" + draw["redo"]);
				Assert.NotNull(game.Shown("blessSelect/lblSel2"));
				Taps(game, "btnSel1");
				// btnSel1 sends selectedIndex 0, so candidates count from zero, and the choice
				// panel closes after it.
				Assert.Equal(0, (int)game.Last("ToS_SELECTWEAPONBLESSCANDIDATE").Fields["selectedIndex"]);
				Assert.Null(game.Shown("blessSelect/btnSel1"));
			}
		});
	}

	[Fact]
	public void ABlessingChoiceLeftOpenShowsWithTheListOfItsKind()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().Consented().Launch())
			{
				// A blessing choice left pending rides in the INIT reply: magic weapon 5001 with
				// two candidates. It is set after Launch and before the login tap, so INIT carries
				// it.
				game.Server.Data["commands"]["ToS_INIT"]["changeBless"] = JObject.Parse("{'type':'MAGIC','ID':'5001','CODE':'MW_1','ORDINAL':'1','PC':['B03-B','B05-A']}");
				game.Wait(10);
				game.Tap("btnLogin");
				game.Wait(15);
				Bag(game);
				// Opening the bag shows the pending choice at once, with the magic tab checked and
				// the magic list filled.
				Assert.NotNull(game.Shown("blessSelect/btnSel1"));
				Assert.Contains("checkbox on", game.Shown("popupRelicBag/btnMagic"));
				Assert.Contains("\"magicWeapon02\"", game.Shown("slots0/pnlRuneStone"));
			}
		});
	}

	[Fact]
	public void ABoughtRuneStoneShowsInTheShop()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = Bag(new GameRun().ToMenu()))
			{
				Taps(game, "btnRelicBuy", "UISystemPopup/btns0");
				// The first system-popup button buys a NORMAL relic, with the price sent as the
				// number 3000.
				Assert.Equal("NORMAL", (string)game.Last("ToS_BUYRELIC").Fields["type"]);
				Assert.Equal(3000, (int)game.Last("ToS_BUYRELIC").Fields["price"]);
				Assert.Contains("운명의 룬스톤", game.Shown("shopPanel/popupResult(Clone)/lblName"));
				Taps(game, "popupResult(Clone)/btnClose");
				// Closing the result popup removes its label from the screen.
				Assert.Null(game.Shown("popupResult(Clone)/lblName"));
			}
		});
	}

	[Fact]
	public void TheBooksCountWhatWasCollected()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = Bag(new GameRun().ToMenu()))
			{
				Taps(game, "btnRelicBook", "popupRelicBook/btnFossil");
				// Each tab counts collected over total in the same label: 3 of 11 fossils, then 3
				// of 24 magic weapons.
				Assert.Contains("3/11", game.Shown("popupRelicBook/lblTotalNumRuneStoneAcc"));
				Taps(game, "popupRelicBook/btnMagicweapon");
				Assert.Contains("3/24", game.Shown("popupRelicBook/lblTotalNumRuneStoneAcc"));
				Taps(game, "popupRelicBook/slots0/btnClick");
				// The book's first slot opens that relic's info with its name.
				Assert.Contains("클로이의 장창", game.Shown("popupRelicInfo/lblRuneStoneName"));
			}
		});
	}

	[Fact]
	public void FossilsAreShownAndTheGoldFossilAddsToTheRunsMoney()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = Bag(new GameRun().ToMenu()))
			{
				Taps(game, "popupRelicBag/btnFossil", "slots0/btnClick");
				// The fossil tab's first slot is the gold fossil.
				Assert.Contains("황금 화석", game.Shown("popupRelicInfo/lblRuneStoneName"));
				// What Main.GameOver adds to a run's money: the gold fossil's 3% a level, at level 5.
				Assert.Equal(15f, PlayerInfo.GetInstance().fossilDataDic.GetMoneyBonus());
			}
		});
	}
}
