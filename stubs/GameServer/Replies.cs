// Stand-in for the game server's command handling: turns a ToS_* packet into the JSON of the ToC_*
// reply the client reads for it. A reply is filled field by field, by name, from (1) the data
// file's entry for the command, (2) the player's state, (3) the request's own fields (an entry that
// gives a part of the player's state leaves the player so); on top of that only protocol is done
// (the session token, INIT's friends as AUTH named them, the start key the client checks, the
// finish code it sends back, coupon codes, unverifiable payments refused). No game rule is rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

class Replies
{
	// The server's own error codes (ToC_ERROR.errAct); the client shows errMsg.
	const int ERR_UNKNOWN_COMMAND = 20001;
	const int ERR_UNREADABLE = 20002;
	const int ERR_NOT_SIGNED_IN = 20003;
	const int ERR_COUPON = 20004;
	const int ERR_PLAY_RECORD = 20005;
	const int ERR_DATA_FILE = 20006;

	readonly GameServer server;
	readonly Random random = new Random();
	/// <summary>The start key of each player's run in progress, by user id.</summary>
	readonly Dictionary<string, string> runKeys = new Dictionary<string, string>();
	/// <summary>The friends each player's AUTH named, by user id.</summary>
	readonly Dictionary<string, JArray> authFriends = new Dictionary<string, JArray>();

	public Replies(GameServer server)
	{
		this.server = server;
	}

	JObject Data { get { return server.Data; } }

	/// <summary>The reply to a GET the data file answers (check.php, the gate), or null.</summary>
	public string AnswerGet(string path, GameServer.Request logged)
	{
		// The maintenance check (check.php, dev_check.php on the ALPHA server) is answered by
		// ToC_CHECK, the Cyronex gate (service.json) by CyronexGateData.
		string file = path.Substring(path.LastIndexOf('/') + 1);
		Type type = file.EndsWith("check.php") ? typeof(ToC_CHECK) : file == "service.json" ? typeof(CyronexGateData) : null;
		JObject entry = Entry(file);
		if (type == null || entry == null)
			return null;
		logged.Answer = type.Name;
		return JsonConvert.SerializeObject(Fill(type, entry, null, new JObject()).ToObject(type));
	}

	/// <summary>The JSON reply to a POSTed packet; fills in the log entry.</summary>
	public string Answer(string text, GameServer.Request logged)
	{
		JObject request;
		try
		{
			request = JObject.Parse(text);
		}
		catch (JsonException e)
		{
			logged.Command = "?";
			logged.Line = "[server] unreadable request: " + Shorten(text);
			return Error(logged, ERR_UNREADABLE, "요청을 읽을 수 없습니다. (" + e.Message + ")");
		}
		string cmd = (string)request["cmd"] ?? string.Empty;
		logged.Command = cmd;
		logged.Fields = request;
		logged.Line = LogLine(cmd, request);

		Type type = ReplyType(cmd);
		if (type == null)
			return Error(logged, ERR_UNKNOWN_COMMAND, "알 수 없는 요청입니다: " + cmd);

		string userId = (string)request["userId"] ?? string.Empty;
		if (cmd != "ToS_START" && cmd != "ToS_AUTH" && (string)request["accessToken"] != Token(userId))
			return Error(logged, ERR_NOT_SIGNED_IN, "로그인 정보가 올바르지 않습니다. 다시 로그인해 주세요.");

		if (cmd == "ToS_COUPON_REWARD" && !IsCoupon((string)request["couponNumber"]))
			return Error(logged, ERR_COUPON, "사용할 수 없는 쿠폰 번호입니다.");

		if (!FinishMatchesStart(cmd, request))
			return Error(logged, ERR_PLAY_RECORD, "게임 기록이 올바르지 않습니다.");

		JObject entry = Entry(cmd);
		JObject reply = Fill(type, entry, IsPacketBase(type) ? Player : null, request);
		reply["cmd"] = type.Name;
		if (IsPacketBase(type))
			Keep(entry);
		Protocol(cmd, request, reply);

		object typed;
		try
		{
			typed = reply.ToObject(type);
		}
		catch (Exception e)
		{
			return Error(logged, ERR_DATA_FILE, "player.json does not fit " + type.Name + ": " + e.Message);
		}
		logged.Answer = type.Name;
		return JsonConvert.SerializeObject(typed);
	}

	/// <summary>
	/// ToS_X is answered by ToC_X (the client's class for ToS_INVITEFRIEND is spelt
	/// ToC_INVITEFREIND); null when the client has no such packet.
	/// </summary>
	static Type ReplyType(string cmd)
	{
		Assembly game = typeof(ToC_PACKETBASE).Assembly;
		if (!cmd.StartsWith("ToS_") || cmd == "ToS_PACKETBASE" || game.GetType(cmd) == null)
			return null;
		string name = cmd == "ToS_INVITEFRIEND" ? "ToC_INVITEFREIND" : "ToC_" + cmd.Substring(4);
		return game.GetType(name);
	}

	static bool IsPacketBase(Type type)
	{
		return typeof(ToC_PACKETBASE).IsAssignableFrom(type);
	}

	/// <summary>The player's state: "player" in the data file.</summary>
	JObject Player { get { return Data["player"] as JObject; } }

	/// <summary>A command's own reply fields: "commands" in the data file, by packet or file name.</summary>
	JObject Entry(string name)
	{
		JObject commands = Data["commands"] as JObject;
		return commands == null ? null : commands[name] as JObject;
	}

	/// <summary>
	/// The reply's fields, by name: the command's entry first, then the player's state, then a
	/// request field of the same name that fits. In the data file "{base}" stands for the server's
	/// address, and an entry value "=name" for the request's field of that name.
	/// </summary>
	JObject Fill(Type type, JObject entry, JObject player, JObject request)
	{
		JObject reply = new JObject();
		foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			JToken value = null;
			if (entry != null && entry[field.Name] != null)
			{
				value = entry[field.Name];
				string text = value.Type == JTokenType.String ? (string)value : null;
				if (text != null && text.StartsWith("="))
					value = request[text.Substring(1)] ?? JValue.CreateNull();
			}
			else if (player != null && player[field.Name] != null)
			{
				value = player[field.Name];
			}
			else if (request[field.Name] != null && Fits(request[field.Name], field.FieldType))
			{
				value = request[field.Name];
			}
			if (value != null)
				reply[field.Name] = WithBase(value.DeepClone());
		}
		return reply;
	}

	/// <summary>A command whose entry gives the player's state that every reply carries (a field of
	/// ToC_PACKETBASE the player has: cards, pets, rides, ...) leaves the player so: later replies
	/// carry what this one told.</summary>
	void Keep(JObject entry)
	{
		if (entry == null)
			return;
		foreach (FieldInfo field in typeof(ToC_PACKETBASE).GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (entry[field.Name] != null && Player[field.Name] != null)
				Player[field.Name] = entry[field.Name].DeepClone();
	}

	static bool Fits(JToken value, Type type)
	{
		try
		{
			value.ToObject(type);
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}

	JToken WithBase(JToken token)
	{
		if (token.Type == JTokenType.String)
			return new JValue(((string)token).Replace("{base}", server.BaseUrl));
		foreach (JToken child in token.Children())
		{
			if (child is JProperty)
				((JProperty)child).Value = WithBase(((JProperty)child).Value);
		}
		if (token is JArray)
		{
			JArray array = (JArray)token;
			for (int i = 0; i < array.Count; i++)
				array[i] = WithBase(array[i]);
		}
		return token;
	}

	/// <summary>What the server itself puts in, as a real server would: protocol, not game rules.</summary>
	void Protocol(string cmd, JObject request, JObject reply)
	{
		string userId = (string)request["userId"] ?? string.Empty;
		switch (cmd)
		{
			case "ToS_AUTH":
				// The token every later packet of this player carries.
				reply["accessToken"] = Token(userId);
				lock (authFriends)
					authFriends[userId] = request["friends"] as JArray ?? new JArray();
				break;

			case "ToS_INIT":
				// The player's friends are those the AUTH named (a guest names none).
				JObject friendDatas = reply["friendDatas"] as JObject;
				JArray named;
				lock (authFriends)
					authFriends.TryGetValue(userId, out named);
				if (friendDatas != null)
					foreach (JProperty friend in new List<JProperty>(friendDatas.Properties()))
						if (named == null || !named.Values<string>().Contains(friend.Name))
							friend.Remove();
				break;

			case "ToS_PLAYGAME":
			case "ToS_PLAY_STAGE":
			case "ToS_PLAY_TEAMBATTLE":
				StartKey(cmd, userId, (string)request["accessToken"], reply);
				break;

			case "ToS_PAYMENT":
				// The store stand-in never pays and this server holds no key to verify a receipt
				// with: every purchase is answered as failed, and nothing is granted.
				reply["ok_orderIdList"] = string.Empty;
				reply["failedPaymentData"] = OrderId(request) + ":NOT_VERIFIED";
				reply["giftToIdList"] = null;
				reply["paidInfo"] = null;
				reply["addedGold"] = 0;
				reply["status"] = -1;
				reply["message"] = "purchase not verified";
				break;
		}
	}

	/// <summary>
	/// A run's start key. The client accepts a PLAYGAME reply only when sKey equals its own hash of
	/// mode + userId, the access token, the play items, character, ride, both pets and the random
	/// value (LormevexOrgServer.sendStartComplete); its finish then signs the result with a hash of
	/// the key, which FinishMatchesStart checks.
	/// </summary>
	void StartKey(string cmd, string userId, string accessToken, JObject reply)
	{
		string randomValue;
		lock (random)
			randomValue = random.Next(100000000, 999999999).ToString();
		reply["random"] = randomValue;
		string first;
		if (cmd == "ToS_PLAYGAME")
			first = (string)reply["mode"] + userId;
		else if (cmd == "ToS_PLAY_STAGE")
			first = "STAGE" + userId;
		else
			first = "TEAM" + userId;
		string key = ShaStr(first, accessToken, (string)reply["playItems"], (string)reply["characterCode"], (string)reply["rideCode"],
			(string)reply["petId"] + (string)reply["petId2"], randomValue);
		reply["sKey"] = key;
		lock (runKeys)
			runKeys[userId] = key;
	}

	/// <summary>
	/// A finish packet's sCode must be the hash the client makes from its result and the key of the
	/// run's start (LormevexOrgServer.sendFinish, sendFinishStage, SendClansFinish).
	/// </summary>
	bool FinishMatchesStart(string cmd, JObject request)
	{
		if (cmd != "ToS_FINISHGAME" && cmd != "ToS_FINISH_STAGE" && cmd != "ToS_FINISH_TEAMBATTLE")
			return true;
		string userId = (string)request["userId"] ?? string.Empty;
		string key;
		lock (runKeys)
		{
			if (!runKeys.TryGetValue(userId, out key))
				return false;
		}
		string expected;
		if (cmd == "ToS_FINISHGAME")
			expected = ShaStr((string)request["mode"] + userId, (string)request["playScore"], (string)request["playDistance"],
				(string)request["playMoney"], (string)request["beatCount"], GameServer.Sha1(key));
		else if (cmd == "ToS_FINISH_STAGE")
			expected = ShaStr("STAGE" + userId, (string)request["playScore"], (string)request["playDistance"],
				(string)request["stageLevel"], GameServer.Sha1(key));
		else
			expected = ShaStr("TEAM" + userId, (string)request["playDamage"], (string)request["playDistance"],
				(string)request["bossType"], (string)request["playMoney"], (string)request["teamId"], GameServer.Sha1(key));
		if ((string)request["sCode"] != expected)
			return false;
		lock (runKeys)
			runKeys.Remove(userId);
		return true;
	}

	/// <summary>The client's getShaStr: each value between '@' marks, joined by '_', then SHA-1.</summary>
	static string ShaStr(params string[] values)
	{
		string[] marked = new string[values.Length];
		for (int i = 0; i < values.Length; i++)
			marked[i] = "@" + values[i] + "@";
		return GameServer.Sha1(string.Join("_", marked));
	}

	/// <summary>The session token AUTH hands out; the same for a user id every time.</summary>
	static string Token(string userId)
	{
		return "token-" + GameServer.Sha1("game-server-stand-in:" + userId).Substring(0, 24);
	}

	bool IsCoupon(string code)
	{
		JArray coupons = Data["coupons"] as JArray;
		if (coupons == null || string.IsNullOrEmpty(code))
			return false;
		foreach (JToken coupon in coupons)
		{
			if (string.Equals((string)coupon, code.Trim(), StringComparison.OrdinalIgnoreCase))
				return true;
		}
		return false;
	}

	/// <summary>The store order named by the receipt (its JSON "orderId"), or the packet's order token.</summary>
	static string OrderId(JObject request)
	{
		try
		{
			JObject receipt = JObject.Parse((string)request["signedData"] ?? string.Empty);
			if (receipt["orderId"] != null)
				return (string)receipt["orderId"];
		}
		catch (JsonException)
		{
		}
		return (string)request["orderToken"] ?? string.Empty;
	}

	static string Error(GameServer.Request logged, int code, string message)
	{
		logged.Answer = "ToC_ERROR";
		logged.Line += " -> ToC_ERROR " + code + " " + message;
		ToC_ERROR error = new ToC_ERROR { cmd = "ToC_ERROR", errAct = code.ToString(), errMsg = message };
		return JsonConvert.SerializeObject(error);
	}

	static string LogLine(string cmd, JObject request)
	{
		// The user first; the session token is left out of the line (it is in Fields).
		StringBuilder line = new StringBuilder("[server] " + cmd);
		if (request["userId"] != null && request["userId"].Type != JTokenType.Null)
			line.Append(" userId=").Append((string)request["userId"]);
		foreach (JProperty field in request.Properties())
		{
			if (field.Name == "cmd" || field.Name == "userId" || field.Name == "accessToken" || field.Value.Type == JTokenType.Null)
				continue;
			string value = field.Value.Type == JTokenType.String ? (string)field.Value : field.Value.ToString(Formatting.None);
			line.Append(' ').Append(field.Name).Append('=').Append(Shorten(value));
		}
		return line.ToString();
	}

	static string Shorten(string text)
	{
		return text.Length > 200 ? text.Substring(0, 200) + "..." : text;
	}
}
