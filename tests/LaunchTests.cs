using System.Linq;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void SignInReachesTheMenuWithThePlayersData()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun())
			{
				// The engine logs a script's exception to standard output and goes on.
				Assert.DoesNotContain("Exception:", GameRun.Logged(() => game.ToMenu()));
				Assert.Contains("ToS_AUTH", game.Commands());
				Assert.Contains("ToS_INIT", game.Commands());
				Assert.Equal(3, lormevex.GAME_DATA.appFriendDic.Count);
				Assert.Equal(1, lormevex.GAME_DATA.friendDic.Count);
				Assert.Contains("\"Tester\"", game.Shown("lblRankPointName"));
			}
		});
	}
}
