using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace GameStart
{
	/// <summary>
	/// One run of the game: the stand-in servers, the scenes, and the player's commands.
	/// </summary>
	public class Session
	{
		public GameServer Server { get; private set; }

		/// <summary>Starts the servers (the game server with the data file GAME_SERVER_DATA names, else
		/// the one it ships), registers the scenes and loads the logo scene.</summary>
		public static Session Boot(int port)
		{
			Session session = new Session();
			string data = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
			session.Server = GameServer.Start(port, string.IsNullOrEmpty(data) ? null : data);
			PointHostsAt(session.Server);
			Phone.Install();
			Scenes.Register(session.Server.BaseUrl);
			Engine.LoadScene(Scenes.LOGO);
			Engine.Frame();
			return session;
		}

		/// <summary>The servers that the code names by address (the policy texts and pictures, the
		/// client log, the gate) are reached at the stand-in on this machine.</summary>
		public static void PointHostsAt(GameServer server)
		{
			string here = new Uri(server.BaseUrl).Authority;
			foreach (string host in new[] { "cdn.example", "wr-cdn.example", "alpha-cdn.example", "images.example", "gameserver.example", "publog.example:8080", "beta-gate.example:8080" })
				WWW.hosts[host] = here;
		}

		public void Shutdown()
		{
			Server.Stop();
		}

		/// <summary>Runs one command line; false when the player quits.</summary>
		public bool Run(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return true;
			Console.WriteLine("> " + line.Trim());
			switch (words[0])
			{
				case "tap":
					if (words.Length < 2)
						Console.WriteLine("tap what?");
					else
						Tap(line.Trim().Substring(4).Trim());
					return true;
				case "type":
					if (words.Length < 3)
						Console.WriteLine("type NAME TEXT");
					else
						Type(words[1], words[2]);
					return true;
				case "wait":
					float seconds;
					if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
						Console.WriteLine("wait SECONDS");
					else
						Engine.RunSeconds(seconds);
					return true;
				case "screen":
					foreach (string shown in Screen())
						Console.WriteLine(shown);
					return true;
				case "pause":
					Engine.Pause(true);
					return true;
				case "resume":
					if (words.Length > 1)
						Phone.Kakao.OpenLink(line.Trim().Substring(6).Trim());
					Engine.Pause(false);
					return true;
				case "quit":
					return false;
				default:
					Console.WriteLine("unknown command: " + words[0] + " (tap, type, wait, screen, pause, resume, quit)");
					return true;
			}
		}

		/// <summary>The active object of that name, or null with the reason printed. "NAME#N" takes
		/// the N-th (from 1) of several objects of that name, in the order the screen lists them.</summary>
		public static GameObject Find(string name)
		{
			int nth = 0;
			int hash = name.LastIndexOf('#');
			if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth))
				name = name.Substring(0, hash);
			List<GameObject> found = Engine.FindAll(name, false);
			if (found.Count < Math.Max(nth, 1))
			{
				Console.WriteLine("no active object '" + name + "'" + (nth > 1 ? " #" + nth : string.Empty) + " on screen");
				return null;
			}
			if (nth > 0)
				return found[nth - 1];
			if (found.Count > 1)
				Console.WriteLine("'" + name + "' is " + found.Count + " objects, the first is taken: " + string.Join(", ", found.Select(Engine.PathOf)));
			return found[0];
		}

		/// <summary>Taps an object as a touch does, then lets a frame run.</summary>
		public static bool Tap(string name)
		{
			GameObject go = Find(name);
			if (go == null)
				return false;
			bool tapped = UICamera.Tap(go);
			if (!tapped)
				Console.WriteLine("'" + name + "' does not take a tap (disabled)");
			Engine.Frame();
			return tapped;
		}

		public static bool Type(string name, string text)
		{
			GameObject go = Find(name);
			if (go == null)
				return false;
			if (!NGUIScreen.Type(go, text))
			{
				Console.WriteLine("'" + name + "' is not an input field");
				return false;
			}
			Engine.Frame();
			return true;
		}

		public static List<string> Screen()
		{
			return NGUIScreen.Describe();
		}
	}
}
