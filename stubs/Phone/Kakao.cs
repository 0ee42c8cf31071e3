// Stand-in for the Kakao sign-in SDK inside the phone's activity (login, login check, my info,
// friends, agreement view, link messages, execute URL, logout, unregister): one local test account
// and its friends (friends.json, or the file KAKAO_FRIENDS_DATA names). The sign-in is kept, as the
// SDK keeps its token on the phone, in a file beside PlayerPrefs, so that a second launch finds the
// player logged in. Messages are recorded, not sent.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public static partial class Phone
{
	public static class Kakao
	{
		public class Account
		{
			public long userId;
			public string nickname;
			public string profileImageUrl;
			public bool messageBlocked;

			public Account(long userId, string nickname)
			{
				this.userId = userId;
				this.nickname = nickname;
				profileImageUrl = "http://images.example/res/profile/" + userId + ".jpg";
			}
		}

		public class SentMessage
		{
			public string receiver;
			public string message;
			public string templateId;
			/// <summary>The link parameters as JSON ("" when none were given).</summary>
			public string param;
			public string state;
			/// <summary>sendKakaoMessage only: to a chat room rather than a user.</summary>
			public bool room;
		}

		/// <summary>The test account that logs in.</summary>
		public static Account me;
		/// <summary>Friends who play the game (app_friends_info).</summary>
		public static List<Account> appFriends;
		/// <summary>Friends who do not (friends_info).</summary>
		public static List<Account> friends;
		/// <summary>The access token a login hands out.</summary>
		public static string accessToken;
		/// <summary>The link the app was started through, as getExecuteURL gives it (e.g.
		/// "kakaoevent://..."); empty when the app was started from the home screen.</summary>
		public static string executeURL;

		public static bool initialized { get; private set; }
		public static List<SentMessage> sentMessages = new List<SentMessage>();

		static string sessionFile { get { return Path.Combine(Application.persistentDataPath, "kakao_session.txt"); } }

		/// <summary>The token of the kept sign-in, or null when the player is not logged in.</summary>
		public static string sessionToken
		{
			get { return File.Exists(sessionFile) ? File.ReadAllText(sessionFile) : null; }
		}

		public static bool loggedIn { get { return sessionToken != null; } }

		/// <summary>Drops the kept sign-in, as if the player had never logged in on this phone.</summary>
		public static void Forget()
		{
			if (File.Exists(sessionFile))
				File.Delete(sessionFile);
		}

		internal static void reset()
		{
			me = new Account(100000001, "Tester");
			// The friends: from the file KAKAO_FRIENDS_DATA names, else the shipped friends.json.
			string file = Environment.GetEnvironmentVariable("KAKAO_FRIENDS_DATA");
			string json;
			if (string.IsNullOrEmpty(file))
			{
				using (StreamReader reader = new StreamReader(typeof(Kakao).Assembly.GetManifestResourceStream("Phone.friends.json")))
					json = reader.ReadToEnd();
			}
			else
				json = File.ReadAllText(file);
			Dictionary<string, List<Account>> lists = JsonConvert.DeserializeObject<Dictionary<string, List<Account>>>(json);
			appFriends = lists["appFriends"];
			friends = lists["friends"];
			accessToken = "kakao-test-access-token-100000001";
			executeURL = string.Empty;
			initialized = false;
			sentMessages.Clear();
		}

		static Kakao()
		{
			reset();
		}

		internal static void register()
		{
			calls["kakaoInit"] = a => initialized = true;
			calls["kakaoLogin"] = a => login();
			calls["checkKakaoLogined"] = a => checkLogin();
			calls["getMyKakaoInfo"] = a => myInfo();
			calls["getKakaoFriends"] = a => friendList();
			calls["kakaoShowAgreementView"] = a => answer("kakaoAgreementComplete", "KAKAOAGREEMENT^true");
			calls["getExecuteURL"] = a => answer("kakaoComplete", "EXECURL^" + (string.IsNullOrEmpty(executeURL) ? "null" : executeURL));
			calls["kakaoLogout"] = a => logout("LOGOUT");
			calls["kakaoUnregister"] = a => logout("UNREGISTER");
			calls["sendKakaoLinkMessage"] = a => send(new SentMessage { receiver = str(a, 0), message = str(a, 1), templateId = str(a, 2), param = a.Length >= 5 ? str(a, 3) : string.Empty, state = str(a, a.Length >= 5 ? 4 : 3) });
			calls["sendKakaoMessage"] = a => send(new SentMessage { receiver = str(a, 0), room = a.Length > 1 && a[1] is bool && (bool)a[1], message = str(a, 2), templateId = string.Empty, param = string.Empty, state = str(a, 3) });
		}

		static void login()
		{
			File.WriteAllText(sessionFile, accessToken);
			answer("kakaoLoginComplete", JsonConvert.SerializeObject(new Dictionary<string, object> { { "access_token", accessToken } }));
		}

		static void checkLogin()
		{
			string token = sessionToken;
			if (token == null)
				answer("kakaoError", "LOGINCHECK^not logged in");
			else
				answer("kakaoCheckLoginComplete", token);
		}

		static void myInfo()
		{
			if (!loggedIn)
				answer("kakaoError", "MYINFO^not logged in");
			else
				answer("myKakaoInfo", JsonConvert.SerializeObject(user(me, false)));
		}

		static void friendList()
		{
			if (!loggedIn)
			{
				answer("kakaoError", "FRIENDS^not logged in");
				return;
			}
			List<Dictionary<string, object>> app = new List<Dictionary<string, object>>();
			foreach (Account a in appFriends)
				app.Add(user(a, true));
			List<Dictionary<string, object>> others = new List<Dictionary<string, object>>();
			foreach (Account a in friends)
				others.Add(user(a, true));
			answer("kakaoFreindsComplete", JsonConvert.SerializeObject(new Dictionary<string, object> { { "app_friends_info", app }, { "friends_info", others } }));
		}

		/// <summary>The JSON of one user, as KakaoJsonUser reads it.</summary>
		static Dictionary<string, object> user(Account a, bool asFriend)
		{
			Dictionary<string, object> d = new Dictionary<string, object>
			{
				{ "user_id", a.userId },
				{ "nickname", a.nickname },
				{ "profile_image_url", a.profileImageUrl },
				{ "message_blocked", a.messageBlocked },
			};
			if (asFriend)
				d["friend_nickname"] = string.Empty;
			return d;
		}

		/// <summary>The player opens the game through a link in the messenger (e.g. "kakaoevent://...")
		/// while it runs in the background: the SDK hands the link over as the execute URL, unasked.</summary>
		public static void OpenLink(string url)
		{
			executeURL = url;
			answer("kakaoComplete", "EXECURL^" + url);
		}

		static void logout(string request)
		{
			Forget();
			answer("kakaoComplete", request + "^true");
		}

		static void send(SentMessage message)
		{
			if (!loggedIn)
			{
				answer("kakaoError", "SENDMSG^not logged in");
				return;
			}
			sentMessages.Add(message);
			answer("kakaoComplete", "SENDMSG^" + message.receiver);
		}
	}
}
