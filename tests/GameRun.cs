using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameStart;
using UnityEngine;

/// <summary>
/// One launch of the game for a test, as the program's start joins it: the game-server stand-in on
/// 127.0.0.1, the phone's stand-ins, the scenes, frames and taps, with its own folder for PlayerPrefs.
/// </summary>
public sealed class GameRun : IDisposable
{
	public readonly string dataDir;
	public Session session;

	public GameServer Server { get { return session.Server; } }

	/// <summary>A fresh phone: no consent given, never signed in.</summary>
	public GameRun()
	{
		dataDir = Path.Combine(Path.GetTempPath(), "gamerun-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataDir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
	}

	/// <summary>Launches the program: the logo scene starts. (Run inside Fresh.Run, so the game's
	/// static state is that of a new launch.)</summary>
	public GameRun Launch()
	{
		session = Session.Boot(0);
		return this;
	}

	/// <summary>Permissions and consent already given on this phone, as after a first launch.</summary>
	public GameRun Consented()
	{
		PlayerPrefs.SetInt(ScenePermitionCheck.PERMISSION, 1);
		PlayerPrefs.SetInt("IS_AGREE_201601", 1);
		return this;
	}

	/// <summary>From a consented launch through sign-in, resources and INIT to the menu.</summary>
	public GameRun ToMenu()
	{
		return Consented().Launch().SignIn();
	}

	/// <summary>From the launched title through sign-in, resources and INIT to the menu (a test may
	/// change the server's data between Launch and this).</summary>
	public GameRun SignIn()
	{
		Wait(10);
		Tap("btnLogin");
		Wait(15);
		return this;
	}

	public void Wait(float seconds)
	{
		Engine.RunSeconds(seconds);
	}

	public bool Tap(string name)
	{
		return Session.Tap(name);
	}

	public bool Type(string name, string text)
	{
		return Session.Type(name, text);
	}

	public List<string> Screen()
	{
		return Session.Screen();
	}

	/// <summary>The screen's line for an object (its path ends with the name), or null.</summary>
	public string Shown(string name)
	{
		return Screen().FirstOrDefault(l => l.Split(' ')[0].EndsWith("/" + name) || l.Split(' ')[0] == name);
	}

	/// <summary>The commands the game server got, in order.</summary>
	public List<string> Commands()
	{
		lock (Server.Requests)
			return Server.Requests.Select(r => r.Command).ToList();
	}

	/// <summary>The last request of that command the game server got (null when none).</summary>
	public GameServer.Request Last(string command)
	{
		lock (Server.Requests)
			return Server.Requests.LastOrDefault(r => r.Command == command);
	}

	/// <summary>The log line of that command's last request ("" when none).</summary>
	public string Sent(string command)
	{
		GameServer.Request request = Last(command);
		return request == null ? string.Empty : request.Line;
	}

	/// <summary>What the game logs to standard output while body runs.</summary>
	public static string Logged(Action body)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			body();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	public void Dispose()
	{
		if (session != null)
			session.Shutdown();
		try
		{
			Directory.Delete(dataDir, true);
		}
		catch (IOException)
		{
		}
	}
}
