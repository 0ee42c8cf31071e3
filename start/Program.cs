// The program's start: it does what the Unity player does for the game and no more. It starts
// the game-server stand-in on 127.0.0.1, installs the phone's plug-in stand-ins, points the
// game's server settings at the stand-in, loads the logo scene and runs frames, reading a
// player's touches from standard input:
//   tap NAME          taps the active object of that name (or the end of its path, "popup/btnOk")
//                     NAME#N takes the N-th of several objects of that name
//   type NAME TEXT    puts TEXT into the input field of that name
//   wait SECONDS      runs frames for that much time
//   screen            prints what is on screen
//   pause             the game goes to the background (the phone's home button)
//   resume [LINK]     it comes back (through a messenger link, e.g. kakaoevent://..., when given)
//   quit              ends (so does the end of the input)
// Settings: GAME_SERVER_PORT (default: a free port), GAME_DATA_DIR (where PlayerPrefs are kept),
// GAME_SERVER_DATA (a player data file for the game server, laid out as its player.json),
// KAKAO_FRIENDS_DATA (the sign-in account's friends, laid out as stubs/Phone/friends.json).
using System;

namespace GameStart
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 0;
			string setting = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			if (!string.IsNullOrEmpty(setting))
				port = int.Parse(setting);
			Session session = Session.Boot(port);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (!session.Run(line))
					break;
			}
			session.Shutdown();
			return 0;
		}
	}
}
