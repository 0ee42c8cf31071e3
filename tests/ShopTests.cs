/*
 * Taps through the options, the coupon, the shop tabs, the gold shop's store purchase and the sale
 * market. Each step checks both what reaches the test server and what the phone's stubs keep: the
 * push switch, store purchases and consumed orders. A store purchase left unpaid never sends
 * ToS_PAYMENT. Phone.Store.PayNext makes the next purchase paid, so it reaches the server's
 * verification.
 */
using System.Linq;
using Xunit;

/// <summary>The menu's options, coupon, shops and payments, tapped as a player does.</summary>
public class ShopTests
{
	[Fact]
	public void OptionsAreSentAndThePushSwitchReachesServerAndPhone()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				// the server's kept options reach Options after INIT (GAME_ALERT Y)
				Assert.True(Options.GetInstance().GetPushEnable());
				// Push was already on from INIT before any tap; the options panel then toggles
				// sound and push once each.
				game.Tap("btnOpenEtc");
				game.Tap("chkSound");
				game.Tap("chkPush");
				game.Wait(1);
				GameServer.Request sound = game.Last("ToS_SETGAMEOPTION");
				Assert.Equal("SEF", (string)sound.Fields["optionId"]);
				Assert.Equal(0, (int)sound.Fields["onOff"]);
				// Sound off sends SEF with onOff 0, and push off sends notifyYn N and also turns
				// the phone's push stub off.
				Assert.Equal("N", (string)game.Last("ToS_SET_NOTIMSG").Fields["notifyYn"]);
				Assert.False(Phone.Push.enabled);
			}
		});
	}

	[Fact]
	public void CouponEmptyIsNotSentWrongIsRefusedAcceptedShowsTheNotice()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				game.Tap("goBuyShop");
				game.Tap("btnCoupon");
				game.Tap("btnCouponOK");
				game.Wait(1);
				// An empty code is stopped before any request is sent.
				Assert.DoesNotContain("ToS_COUPON_REWARD", game.Commands());
				game.Type("inputCoupon", "BADCODE");
				game.Tap("btnCouponOK");
				game.Wait(1);
				// A wrong code gets the refusal notice, which is closed before the next try.
				Assert.Contains("사용할 수 없는 쿠폰", game.Shown("defaultPanel/lblContent"));
				game.Tap("defaultPanel/btnOk");
				game.Type("inputCoupon", "welcome");
				game.Tap("btnCouponOK");
				game.Wait(1);
				// The accepted code shows a different notice.
				Assert.Contains("쿠폰 보상이 우편함으로", game.Shown("defaultPanel/lblContent"));
			}
		});
	}

	[Fact]
	public void MoneyPackIsBoughtWithRubiesAndATooDearCpPackIsNotAsked()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				game.Tap("goBuyShop");
				game.Tap("btnShopTabs5");
				game.Tap("UISystemPopup/btns0");
				game.Wait(1);
				GameServer.Request buy = game.Last("ToS_BUYMONEY");
				// Tab 5's first pack sends a money count of 10000 for a price of 10, both as
				// numbers.
				Assert.Equal(10000, (int)buy.Fields["moneyCount"]);
				Assert.Equal(10, (int)buy.Fields["price"]);
				game.Tap("goBuyCPShop");
				game.Tap("UISystemPopup/btns4");
				game.Wait(1);
				// The CP pack costs more CP than the player has, so nothing is sent and a notice
				// explains why.
				Assert.DoesNotContain("ToS_BUY_CPSTORE", game.Commands());
				Assert.Contains("CP가 부족하여", game.Shown("defaultPanel/lblContent"));
			}
		});
	}

	[Fact]
	public void GoldPackGoesToTheStoreWhichDoesNotPayAndTheSpecialTabSellsForRubies()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				game.Tap("menu/btnGoGoldShop");
				game.Tap("UISystemPopup/btns0");
				game.Tap("btnGoogle");
				game.Wait(1);
				// Assert.Single fails unless exactly one purchase was made, and returns it.
				Phone.Store.Purchase purchase = Assert.Single(Phone.Store.purchases);
				Assert.Equal("gold_100", purchase.itemId);
				// Without PayNext the store stub leaves the purchase unpaid, so no ToS_PAYMENT
				// follows and the failure notice shows.
				Assert.False(purchase.paid);
				Assert.DoesNotContain("ToS_PAYMENT", game.Commands());
				Assert.Contains("결제가 실패", game.Shown("defaultPanel/lblContent"));
				game.Tap("defaultPanel/btnOk");
				game.Tap("btnShopTabs0");
				// The special tab's product is bought from the server after a confirm.
				game.Tap("btnSpecials0/m_btnBuy");
				game.Tap("defaultPanel/btnOk");
				game.Wait(1);
				Assert.Equal("SP001", (string)game.Last("ToS_BUY_SPECIALTAB_PRODUCT").Fields["productId"]);
			}
		});
	}

	[Fact]
	public void AStorePaidPurchaseIsStillRefusedByTheServersVerification()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				// PayNext makes the next store purchase come back paid with this receipt and
				// signature, so the payment is sent and the server refuses it.
				Phone.Store.PayNext("{\"orderId\":\"GPA.0001\",\"productId\":\"gold_100\",\"purchaseToken\":\"token\"}", "c2lnbmF0dXJl");
				game.Tap("menu/btnGoGoldShop");
				game.Tap("UISystemPopup/btns0");
				game.Tap("btnGoogle");
				game.Wait(2);
				Assert.Contains("ToS_PAYMENT", game.Commands());
				Assert.Contains("결제가 실패", game.Shown("defaultPanel/lblContent"));
				// The order is consumed on the phone even though the server refused it, and gold
				// is 350 afterwards.
				Assert.Contains("GPA.0001", Phone.Store.consumed);
				Assert.Equal(350, (int)PlayerInfo.GetInstance().gold);
			}
		});
	}

	/// <summary>With a product on offer and no events, the special button opens the sale
	/// market, whose gold-priced product is bought from the server.</summary>
	[Fact]
	public void SaleMarketBuysTheOfferedMoneyForItsRubies()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().Consented().Launch())
			{
				Newtonsoft.Json.Linq.JObject player = (Newtonsoft.Json.Linq.JObject)game.Server.Data["player"];
				player.Remove("C_EventDatas");
				// The product id becomes the money count and PRICEVALUE the price: 120000 money
				// for 100.
				player["C_SpecialProduct"] = Newtonsoft.Json.Linq.JObject.Parse("{productType:'MONEY',productId:'120000',options:{PRICETYPE:'GOLD',PRICEVALUE:'100'},priceText:'http://images.example/res/sale.png'}");
				game.SignIn();
				game.Tap("btnSpecialProduct");
				game.Tap("popupSaleMarket/btnBuy");
				game.Wait(1);
				GameServer.Request buy = game.Last("ToS_BUYMONEY");
				Assert.Equal(120000, (int)buy.Fields["moneyCount"]);
				Assert.Equal(100, (int)buy.Fields["price"]);
				// Once bought, the sale market is closed.
				Assert.Null(game.Shown("popupSaleMarket/btnBuy"));
			}
		});
	}
}
