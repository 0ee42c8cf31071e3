using Xunit;

public class ServerClientTests
{
	[Fact]
	public void AReplyReachesGameDataAndFailuresReachTheErrorPopup()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				// LIFETICK through LormevexServerConnecter: the server's money is applied.
				game.Server.Data["player"]["C_PlayerDatas"]["MONEY"] = "MONEY:777";
				NetworkManager.GetInstance().SendCheckShoes();
				game.Wait(1);
				Assert.Equal(777, lormevex.GAME_DATA.money);

				// A refused request (the server is gone) reaches the game's error popup.
				game.Server.Stop();
				NetworkManager.GetInstance().SendOpenMissionBox();
				game.Wait(1);
				Assert.True(UISystemPopup.GetInstance().gameObject.activeSelf);
				string refused = lormevex.ErrorMsgString.msgDic[LormevexServerConnecter.ERR_REQUEST_FAILED].msg;
				Assert.Contains(refused.Replace("\n", "\\n"), string.Join("\n", game.Screen()));
			}
		});
	}
}
