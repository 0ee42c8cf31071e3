/*
 * Drives the game through a GameRun inside Fresh.Run and checks the result after each step. Each
 * step taps a named object and waits, then checks one of three things: the last request of a
 * command sent to the test server, the text an object shows, or the lines of the screen. ToMenu
 * starts at the signed-in menu. Consented().Launch() stops before sign-in, so game.Server.Data can
 * be changed first and SignIn then brings that data in. A test that changes the server's data
 * mid-run does it before the tap whose reply should carry it.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>Characters, pets and rides, as a player runs them through the start.</summary>
public class CardsPetsRidesTests
{
	[Fact]
	public void CardsShowTheServersMainCardTakeARelayASkillAndOpenTheBook()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				game.Tap("btnChangeCharacter");
				game.Wait(1);
				// A guide popup opens over the list here and is closed before any slot is tapped.
				game.Tap("popupTutorialGuide/btnClose");
				// A new phone shows the main card the server keeps (1001, Chloe S).
				Assert.Contains("card_c1_s", game.Shown("popupChangeChar/mainSlot/character"));

				game.Tap("slotPrefab(Clone)#3");
				game.Tap("btnSelectSub");
				// Both fields come from the same last ToS_EQUIPCHARACTER request: the relay
				// becomes 1003 while the main card stays 1001.
				Assert.Equal("1003", (string)game.Last("ToS_EQUIPCHARACTER").Fields["relay"]);
				Assert.Equal("1001", (string)game.Last("ToS_EQUIPCHARACTER").Fields["character"]);

				// The skill card 1005 goes to the main card's second slot; the result shows its skills.
				game.Tap("slotPrefab(Clone)#6");
				game.Tap("btnOpenAssign");
				game.Tap("slotPrefab(Clone)#1");
				game.Tap("btnOpenAssignPopup");
				game.Tap("btnAssignSubmit");
				game.Wait(1);
				JObject assign = game.Last("ToS_ASSIGN_CHAR_SKILL").Fields;
				// The three fields are joined with spaces so one assert checks them all and a
				// failure prints every value: target 1001, material 1005, slot 2.
				Assert.Equal("1001 1005 2", assign["targetCharId"] + " " + assign["materialCardId"] + " " + assign["slotNum"]);
				Assert.Contains("text_skillsuccess", game.Shown("charInfo/uiTitle"));
				Assert.Contains("img_skillinfo1", game.Shown("charInfo/SprBgs3"));

				game.Tap("btnCloseInfo");
				game.Tap("btnCardListOpenBook");
				game.Wait(1);
				// Commands() lists the names of the commands sent so far; the book's list is
				// matched by a screen line ending in a slot's sprite name.
				Assert.Contains("ToS_CHARCATALOGUE", game.Commands());
				Assert.Contains(game.Screen(), l => l.EndsWith("slotPrefab(Clone)/character sprite \"card_c2_s\""));
			}
		});
	}

	[Fact]
	public void PetsTakePerksAndABoughtSecondSlot()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().Consented().Launch())
			{
				// Set before SignIn so the sign-in's player data has one pet slot and the second
				// slot button offers to buy one.
				game.Server.Data["player"]["totalPetSlot"] = 1;
				game.SignIn();
				game.Tap("UIPetSelectPanelInMain/btnSub2");
				// The buy prompt must show the slot's ruby price before OK sends ToS_ADDPETSLOT.
				Assert.Contains("30루비", game.Shown("defaultPanel/lblContent"));
				game.Tap("defaultPanel/btnOk");
				game.Wait(1);
				Assert.Contains("ToS_ADDPETSLOT", game.Commands());

				game.Tap("btnChangePet");
				game.Wait(1);
				game.Tap("popupTutorialGuide/btnClose");
				// The third pet is the level-5 magic pet 2005: perk 1 set, perk 2 empty.
				game.Tap("slotField/slotPrefab(Clone)/btnSelectPet#3");
				game.Tap("btnMagic2");
				game.Wait(1);
				// Tapping the empty second perk adds it; the request's ordinal is the perk's
				// number, 2.
				Assert.Equal("2", (string)game.Last("ToS_ADDPETPERK").Fields["ordinal"]);
				game.Tap("btnMagic1");
				game.Tap("btnPerkRuby");
				game.Wait(1);
				Assert.Contains("별 보너스 3배", game.Shown("popupDetail/lblSelectPerk1"));
				game.Tap("btnSelect2");
				game.Wait(1);
				JObject selected = game.Last("ToS_SELECTPETPERKCANDIDATE").Fields;
				// btnSelect2 picks the second candidate, sent as selectedIndex 1, so the index
				// counts from zero while ordinal 1 names the first perk.
				Assert.Equal("2005 1 1", selected["petId"] + " " + selected["ordinal"] + " " + selected["selectedIndex"]);

				// A summon in the shop shows in the shop; once it and the shop are closed, a ticket
				// summon shows in the pet list's popup.
				game.Tap("btnPopupClose");
				game.Tap("btnPetShop");
				game.Tap("btns0");
				game.Wait(1);
				// The summon result popup opens over the shop and is closed before the shop
				// itself.
				Assert.NotNull(game.Shown("popupDetail(Clone)/btnPopupCloseAmount10"));
				game.Tap("popupDetail(Clone)/btnPopupCloseAmount10");
				game.Tap("btnShopOk");
				game.Tap("btnBuyPetTicket0");
				game.Tap("btnTicket3");
				game.Wait(1);
				// Sent gives a request's fields as text, so the ticket code is matched as
				// name=value inside it.
				Assert.Contains("ticketCode=L", game.Sent("ToS_SUMMONPETWITHTICKET"));
				// This time the result opens inside popupChangePet, not over the shop.
				Assert.NotNull(game.Shown("popupChangePet/popupDetail/btnPopupCloseAmount10"));
			}
		});
	}

	[Fact]
	public void AnEnhanceWhoseReplyNoLongerHoldsTheMaterialOpensTheResultAndDropsItFromTheList()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				game.Tap("btnChangePet");
				game.Wait(1);
				game.Tap("popupTutorialGuide/btnClose");
				// The legendary pet 2004 takes the rare pet 2002; the server consumes 2002.
				game.Tap("slotField/slotPrefab(Clone)/btnSelectPet#1");
				game.Tap("btnEnchant");
				// After the material is ticked, 2002 is removed from the server's pet data, so the
				// enhance reply comes back without the material.
				game.Tap("btnChkpetD#1");
				((JObject)game.Server.Data["player"]["C_PetExDatas"]).Remove("2002");
				game.Tap("btnCombineSend");
				game.Wait(1);
				JObject enhance = game.Last("ToS_ENHANCEPET").Fields;
				// materialPetIds is an array; its first entry is the one pet ticked.
				Assert.Equal("2004 2002", enhance["targetPetId"] + " " + enhance["materialPetIds"][0]);
				// The result opens in the pet popup's detail with the target's name, and no screen
				// line keeps the consumed material's name.
				Assert.Contains(game.Screen(), l => l.Contains("popupChangePet/popupDetail/") && l.Contains("골드펠리컨"));
				Assert.DoesNotContain(game.Screen(), l => l.Contains("블루와이번"));
			}
		});
	}

	[Fact]
	public void RidesAreUnlockedAndLevelledUp()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				game.Tap("btnChangeVehicle");
				game.Wait(1);
				game.Tap("vehicleSlots0/btnLevelUp");
				game.Tap("popupChangeVehicle/btnLevelUP");
				game.Wait(1);
				// The slot's level-up button leads to the popup's own level-up button, which sends
				// the ride's code.
				Assert.Equal("RIDE2", (string)game.Last("ToS_RIDELEVELUP").Fields["rideCode"]);

				game.Tap("popupChangeVehicle/btnNext");
				game.Tap("vehicleSlots0");
				game.Tap("defaultPanel/btnOk");
				game.Wait(1);
				JObject unlock = game.Last("ToS_RIDEUNLOCK").Fields;
				// Unlocking goes through a confirm panel; the request's code, type and price are
				// joined for one check: RIDE8, G, 50.
				Assert.Equal("RIDE8 G 50", unlock["rideCode"] + " " + unlock["type"] + " " + unlock["price"]);
			}
		});
	}

	[Fact]
	public void APromotionPackTheStoreRefusesTellsThePlayerThePaymentFailed()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().Consented().Launch())
			{
				JObject player = (JObject)game.Server.Data["player"];
				// Without C_EventDatas the special button opens the sale market.
				player.Remove("C_EventDatas");
				// A SETITEM product with an empty price text; buying it goes to the phone's store,
				// not to a server request.
				player["C_SpecialProduct"] = JObject.Parse("{'productType': 'SETITEM', 'productId': 'ride_pack', 'options': {}, 'priceText': ''}");
				game.SignIn();
				game.Tap("btnSpecialProduct");
				game.Tap("popupSaleMarket/btnBuy");
				game.Wait(2);
				// The store stub records the purchase unpaid, so ToS_PAYMENT is never sent.
				Assert.False(Phone.Store.purchases.Single(p => p.itemId == "ride_pack").paid);
				Assert.DoesNotContain("ToS_PAYMENT", game.Commands());
				// Shown renders a line break as a backslash followed by n, so the expected text is
				// escaped the same way.
				Assert.Contains(TextDatas.PURCHASE_FAIL.Replace("\n", "\\n"), game.Shown("defaultPanel/lblContent"));
			}
		});
	}
}
