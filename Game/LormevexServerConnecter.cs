// LormevexServerConnecter: the game-server client's HTTP transport, through which every
// LormevexOrgServer request goes (connecter.request), and the RequestComplete callback it answers.
//
// Wire format (kept plain):
// - A request with a packet (a ToS_* object) is an HTTP POST to the given URL whose body is that
//   object serialized by JsonFx.Json.JsonWriter (its public fields as one JSON object, UTF-8,
//   Content-Type application/json). The packet's "cmd" field names it ("ToS_INIT", ...).
// - A request without a packet (the check.php maintenance check, the Cyronex gate) is a plain GET.
// - The reply body is one JSON object, read with JsonFx.Json.JsonReader into the ToC_* class of
//   the command: the packet ToS_X is answered by ToC_X (the one name that differs is
//   ToS_INVITEFRIEND -> ToC_INVITEFREIND); the packet-less "SERVER CHECK" by ToC_CHECK, any other
//   packet-less request by CyronexGateData.
// - request(cmd, url, packet, callback, arg) takes an extra text (a friend's user id) that comes
//   back in the reply's "arg" field: the server may echo it there; when it does not, the connecter
//   puts it in.
// - An error reply is a ToC_ERROR object: {"cmd":"ToC_ERROR","errAct":"<code>","errMsg":"<text>"}
//   (any reply with a non-empty errAct counts as one); errAct holds the numeric error code.
// - While isCheckHash is on, a reply must carry the header "Hash" holding the SHA-1 of the reply
//   body (SecurityData.SHAstring: lower-case hex of the UTF-8 bytes); LormevexOrgServer turns it off
//   only for the check.php and gate requests, which are not answered by the game server.
// Failures reach onServerReqError as (cmd, errCode, message): the server's error code and text, or
// one of the client codes in lormevex.ErrorMsgString (10001 request failed, 10003 time-out,
// 10004 hash mismatch, 10006 unreadable reply).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using UnityEngine;
using JsonFx.Json;

public delegate void RequestComplete(string cmd, object data);

public class LormevexServerConnecter : MonoBehaviour
{
	public delegate void RequestError(string cmd, int errCode, string msg);

	public const int ERR_REQUEST_FAILED = 10001;
	public const int ERR_TIMEOUT = 10003;
	public const int ERR_HASH = 10004;
	public const int ERR_UNREADABLE = 10006;

	/// <summary>
	/// Time-out in seconds of a request made without one; LormevexOrgServer.severTimeOutDelay
	/// overrides it when the server object is there.
	/// </summary>
	public float defaultTimeOut = 10f;

	public bool isCheckHash = true;

	public RequestError onServerReqError;

	private static LormevexServerConnecter _instance;

	private static Dictionary<string, Type> replyTypes;

	/// <summary>
	/// The one connecter; made on first use on an object of its own that survives scene loads.
	/// </summary>
	public static LormevexServerConnecter instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (LormevexServerConnecter)UnityEngine.Object.FindObjectOfType(typeof(LormevexServerConnecter));
				if (_instance == null)
				{
					GameObject go = new GameObject("LormevexServerConnecter");
					UnityEngine.Object.DontDestroyOnLoad(go);
					_instance = go.AddComponent<LormevexServerConnecter>();
				}
			}
			return _instance;
		}
	}

	private void Awake()
	{
		if (_instance == null)
			_instance = this;
	}

	private float DefaultTimeOut
	{
		get
		{
			if (LormevexServer.instance != null && LormevexServer.instance.severTimeOutDelay > 0f)
				return LormevexServer.instance.severTimeOutDelay;
			return defaultTimeOut;
		}
	}

	public void request(string cmd, string url, object param, RequestComplete callback)
	{
		request(cmd, url, param, callback, DefaultTimeOut);
	}

	public void request(string cmd, string url, object param, RequestComplete callback, float timeOut)
	{
		// The hash setting is taken now: callers switch it back on in their reply handler.
		StartCoroutine(DoRequest(cmd, url, param, callback, timeOut, isCheckHash, null));
	}

	/// <summary>
	/// arg (the friend a message goes to) is handed back in the reply's arg field.
	/// </summary>
	public void request(string cmd, string url, object param, RequestComplete callback, string arg)
	{
		StartCoroutine(DoRequest(cmd, url, param, callback, DefaultTimeOut, isCheckHash, arg));
	}

	private IEnumerator DoRequest(string cmd, string url, object param, RequestComplete callback, float timeOut, bool checkHash, string arg)
	{
		Type replyType = GetReplyType(cmd, param);
		lormevex.GUIDebug.Log("REQUEST " + cmd + " -> " + url);

		float startTime = Time.realtimeSinceStartup;
		Stopwatch watch = Stopwatch.StartNew();
		WWW www;
		if (param == null)
		{
			www = new WWW(url);
		}
		else
		{
			Dictionary<string, string> headers = new Dictionary<string, string>();
			headers["Content-Type"] = "application/json";
			www = new WWW(url, Encoding.UTF8.GetBytes(JsonWriter.Serialize(param)), headers);
		}

		while (!www.isDone)
		{
			if (Time.realtimeSinceStartup - startTime > timeOut)
			{
				Fail(cmd, ERR_TIMEOUT, null);
				yield break;
			}
			yield return null;
		}
		watch.Stop();
		// The request itself may have taken longer than allowed even though it finished.
		if (watch.Elapsed.TotalSeconds > timeOut)
		{
			Fail(cmd, ERR_TIMEOUT, null);
			yield break;
		}
		// The reply is handed on in the frame after the request, as the engine does for a WWW.
		yield return null;

		string text = www.text;
		ToC_ERROR error = ReadError(text);
		if (error != null)
		{
			int code;
			if (!int.TryParse(error.errAct, out code))
				code = -1;
			Fail(cmd, code, error.errMsg);
			yield break;
		}
		if (!string.IsNullOrEmpty(www.error))
		{
			// The player is told the game's own text for a failed request; the cause goes to the log.
			lormevex.GUIDebug.LogError("REQUEST " + cmd + ": " + www.error);
			Fail(cmd, ERR_REQUEST_FAILED, null);
			yield break;
		}
		if (checkHash)
		{
			string hash = null;
			if (www.responseHeaders != null)
				www.responseHeaders.TryGetValue("HASH", out hash);
			if (hash == null || hash.ToLowerInvariant() != SecurityData.SHAstring(text))
			{
				Fail(cmd, ERR_HASH, null);
				yield break;
			}
		}

		object data;
		try
		{
			data = Read(text, replyType);
		}
		catch (Exception e)
		{
			lormevex.GUIDebug.LogError("unreadable reply to " + cmd + ": " + e.Message);
			data = null;
		}
		if (data == null)
		{
			Fail(cmd, ERR_UNREADABLE, null);
			yield break;
		}

		ToC_PACKETBASE reply = data as ToC_PACKETBASE;
		if (arg != null && reply != null && string.IsNullOrEmpty(reply.arg))
			reply.arg = arg;

		if (callback != null)
			callback(cmd, data);
	}

	/// <summary>
	/// An unknown code keeps the given message; a client code without one takes the table's.
	/// </summary>
	private void Fail(string cmd, int errCode, string msg)
	{
		if (string.IsNullOrEmpty(msg) && lormevex.ErrorMsgString.msgDic.ContainsKey(errCode))
			msg = lormevex.ErrorMsgString.msgDic[errCode].msg;
		if (msg == null)
			msg = string.Empty;
		lormevex.GUIDebug.LogError("REQUEST " + cmd + " failed: " + errCode + " " + msg);
		if (onServerReqError != null)
			onServerReqError(cmd, errCode, msg);
	}

	private static ToC_ERROR ReadError(string text)
	{
		if (string.IsNullOrEmpty(text) || text.TrimStart().StartsWith("{") == false)
			return null;
		try
		{
			ToC_ERROR error = JsonReader.Deserialize<ToC_ERROR>(text);
			if (error != null && (error.cmd == "ToC_ERROR" || !string.IsNullOrEmpty(error.errAct)))
				return error;
		}
		catch (Exception)
		{
		}
		return null;
	}

	private static object Read(string text, Type type)
	{
		MethodInfo deserialize = typeof(JsonReader).GetMethod("Deserialize").MakeGenericMethod(type);
		try
		{
			return deserialize.Invoke(null, new object[] { text });
		}
		catch (TargetInvocationException e)
		{
			throw e.InnerException;
		}
	}

	/// <summary>
	/// ToS_X is answered by ToC_X; a request without a packet is the maintenance check (ToC_CHECK)
	/// or the Cyronex gate (CyronexGateData).
	/// </summary>
	public static Type GetReplyType(string cmd, object param)
	{
		if (param == null)
			return cmd == "SERVER CHECK" ? typeof(ToC_CHECK) : typeof(CyronexGateData);

		if (replyTypes == null)
		{
			replyTypes = new Dictionary<string, Type>();
			foreach (Type t in typeof(LormevexServerConnecter).Assembly.GetTypes())
			{
				if (t.Name.StartsWith("ToC_") && t.DeclaringType == null && !replyTypes.ContainsKey(t.Name))
					replyTypes.Add(t.Name, t);
			}
		}

		string name = param.GetType().Name;
		if (name == "ToS_INVITEFRIEND")
			return replyTypes["ToC_INVITEFREIND"];
		Type type;
		if (name.StartsWith("ToS_") && replyTypes.TryGetValue("ToC_" + name.Substring(4), out type))
			return type;
		lormevex.GUIDebug.LogError("no reply class for " + cmd + " (" + name + ")");
		return typeof(ToC_PACKETBASE);
	}
}
