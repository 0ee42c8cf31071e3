// Stand-in for the game's servers: the game server LormevexOrgServer talks to through
// LormevexServerConnecter (the check.php maintenance check, START, AUTH and every game command),
// the Cyronex gate, and the resource site ResourceManager downloads from. An HTTP server on
// 127.0.0.1 that answers from a small player data file (player.json) and the request's own fields;
// it rebuilds no game rules. Replies.cs builds the answers, Resources.cs serves the files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

public class GameServer
{
	/// <summary>One request the server answered, as the log keeps it.</summary>
	public class Request
	{
		/// <summary>"GET" or "POST".</summary>
		public string Method;
		public string Path;
		/// <summary>The packet's cmd ("ToS_INIT", ...); for a GET, the path.</summary>
		public string Command;
		/// <summary>The packet's fields (empty for a GET).</summary>
		public JObject Fields;
		/// <summary>The log line: "[server] ToS_INIT userId=... deviceToken=...".</summary>
		public string Line;
		/// <summary>The reply's cmd ("ToC_INIT", "ToC_ERROR", ...), or the HTTP status of a file.</summary>
		public string Answer;

		public override string ToString()
		{
			return Line;
		}
	}

	HttpListener listener;
	Thread thread;
	Replies replies;
	Resources resources;
	readonly List<Request> requests = new List<Request>();

	public int Port { get; private set; }

	/// <summary>"http://127.0.0.1:PORT", no trailing slash.</summary>
	public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }

	/// <summary>
	/// The player data file as loaded. A test may change entries before the requests it makes
	/// (e.g. the START reply's guestId); the server reads it on every request.
	/// </summary>
	public JObject Data { get; private set; }

	/// <summary>Every request answered so far, oldest first (a copy).</summary>
	public List<Request> Requests
	{
		get { lock (requests) return new List<Request>(requests); }
	}

	/// <summary>Starts the server on 127.0.0.1 with the player data file it ships.</summary>
	/// <param name="port">0 picks a free port.</param>
	public static GameServer Start(int port)
	{
		return Start(port, null);
	}

	/// <summary>Starts the server with another player data file (same layout as player.json).</summary>
	public static GameServer Start(int port, string dataFile)
	{
		GameServer server = new GameServer();
		server.Data = JObject.Parse(dataFile == null ? ReadShipped("player.json") : File.ReadAllText(dataFile));
		server.replies = new Replies(server);
		server.resources = new Resources();
		server.Listen(port);
		return server;
	}

	public void Stop()
	{
		if (listener == null)
			return;
		listener.Close();
		listener = null;
		thread.Join(2000);
	}

	/// <summary>A file shipped inside the assembly (player.json, res/...).</summary>
	internal static string ReadShipped(string name)
	{
		using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("GameServer." + name))
		{
			if (stream == null)
				return null;
			using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
				return reader.ReadToEnd();
		}
	}

	/// <summary>Lower-case hex SHA-1 of the UTF-8 text, as the client's SecurityData.SHAstring.</summary>
	internal static string Sha1(string text)
	{
		byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(text ?? string.Empty));
		return Convert.ToHexString(hash).ToLowerInvariant();
	}

	void Listen(int port)
	{
		// With port 0 a free port is asked of the system first; another program may take it in
		// between, so a few ports are tried.
		for (int attempt = 0; ; attempt++)
		{
			int tried = port != 0 ? port : FreePort();
			HttpListener candidate = new HttpListener();
			candidate.Prefixes.Add("http://127.0.0.1:" + tried + "/");
			try
			{
				candidate.Start();
			}
			catch (HttpListenerException)
			{
				candidate.Close();
				if (port != 0 || attempt >= 5)
					throw;
				continue;
			}
			listener = candidate;
			Port = tried;
			break;
		}
		thread = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
		thread.Start();
		Console.WriteLine("[server] listening on " + BaseUrl);
	}

	static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	void Loop()
	{
		HttpListener own = listener;
		while (own.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = own.GetContext();
			}
			catch (Exception)
			{
				return; // stopped
			}
			try
			{
				Serve(context);
			}
			catch (Exception e)
			{
				Console.WriteLine("[server] failed to answer " + context.Request.Url + ": " + e);
				try
				{
					context.Response.StatusCode = 500;
					context.Response.Close();
				}
				catch (Exception)
				{
				}
			}
		}
	}

	void Serve(HttpListenerContext context)
	{
		HttpListenerRequest http = context.Request;
		Request logged = new Request { Method = http.HttpMethod, Path = http.Url.PathAndQuery, Fields = new JObject() };
		int status = 200;
		string contentType = "application/json; charset=utf-8";
		byte[] body;

		if (http.HttpMethod == "POST" && http.Url.AbsolutePath.StartsWith("/p007/"))
		{
			// The client's step log (LormevexOrgServer's CLIENT_LOG form): kept and answered OK.
			using (StreamReader reader = new StreamReader(http.InputStream, Encoding.UTF8))
				logged.Fields["form"] = Uri.UnescapeDataString(reader.ReadToEnd().Replace('+', ' '));
			logged.Command = "CLIENT_LOG";
			logged.Line = "[server] CLIENT_LOG " + http.Url.AbsolutePath + " " + logged.Fields["form"];
			body = Encoding.UTF8.GetBytes("OK");
			contentType = "text/plain; charset=utf-8";
		}
		else if (http.HttpMethod == "POST")
		{
			string text;
			using (StreamReader reader = new StreamReader(http.InputStream, Encoding.UTF8))
				text = reader.ReadToEnd();
			string json = replies.Answer(text, logged);
			body = Encoding.UTF8.GetBytes(json);
			context.Response.AddHeader("Hash", Sha1(json));
		}
		else
		{
			logged.Command = http.Url.AbsolutePath;
			string json = replies.AnswerGet(http.Url.AbsolutePath, logged);
			if (json != null)
			{
				body = Encoding.UTF8.GetBytes(json);
				context.Response.AddHeader("Hash", Sha1(json));
			}
			else
			{
				body = resources.Get(http.Url.AbsolutePath);
				contentType = "application/octet-stream";
				if (body == null)
				{
					status = 404;
					body = Encoding.UTF8.GetBytes("not found: " + http.Url.AbsolutePath);
					contentType = "text/plain; charset=utf-8";
				}
				logged.Answer = status.ToString();
			}
			logged.Line = "[server] GET " + http.Url.PathAndQuery + (status == 200 ? string.Empty : " (" + status + ")");
		}

		lock (requests)
			requests.Add(logged);
		Console.WriteLine(logged.Line);

		context.Response.StatusCode = status;
		context.Response.ContentType = contentType;
		context.Response.ContentLength64 = body.Length;
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}
}
