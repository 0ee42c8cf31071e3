using System;
using System.IO;
using System.Linq;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void SignInReachesTheMenuWithThePlayersData()
	{
		Fresh.Run(() =>
		{
			// The engine logs a script's exception to standard output and goes on.
			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			try
			{
				using (GameRun game = new GameRun().ToMenu())
				{
					Assert.DoesNotContain("Exception:", log.ToString());
					Assert.Contains("ToS_AUTH", game.Commands());
					Assert.Contains("ToS_INIT", game.Commands());
					Assert.Equal(3, lormevex.GAME_DATA.appFriendDic.Count);
					Assert.Equal(1, lormevex.GAME_DATA.friendDic.Count);
					Assert.Contains("\"Tester\"", game.Shown("lblRankPointName"));
				}
			}
			finally
			{
				Console.SetOut(console);
			}
		});
	}
}
