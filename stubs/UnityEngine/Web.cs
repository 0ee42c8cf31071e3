// Stand-in for UnityEngine.WWW, WWWForm and AssetBundle. WWW does real HTTP to the URL it is
// given (the local stand-in servers); it finishes the request before its constructor returns, so a
// coroutine that yields it goes on in the next frame. Asset bundles hold blank placeholders; a
// bundle's bytes may name the components of its prefab (a line "components: AudioSource ...").
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		/// <summary>Every URL requested, in order (for the tests and the start's log).</summary>
		public static List<string> requested = new List<string>();

		/// <summary>The phone's host table: a host (or host:port) named here is reached at the address
		/// given instead ("cdn.example" -> "127.0.0.1:5000"), as the start points the code's fixed
		/// servers at the stand-ins on this machine.</summary>
		public static Dictionary<string, string> hosts = new Dictionary<string, string>();

		static string resolve(string url)
		{
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
				return url;
			string to;
			if (!hosts.TryGetValue(uri.Authority, out to) && !hosts.TryGetValue(uri.Host, out to))
				return url;
			return uri.Scheme + "://" + to + uri.PathAndQuery;
		}

		internal byte[] body;
		AssetBundle bundle;

		public string url { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers)
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			requested.Add(url);
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, resolve(url));
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					string type = "application/x-www-form-urlencoded";
					if (headers != null && headers.ContainsKey("Content-Type"))
						type = headers["Content-Type"];
					request.Content.Headers.TryAddWithoutValidation("Content-Type", type);
				}
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers)
						if (h.Key != "Content-Type")
							request.Headers.TryAddWithoutValidation(h.Key, h.Value);
				HttpResponseMessage response = client.Send(request);
				body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
					responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				body = new byte[0];
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			WWW www = new WWW(url);
			if (www.error == null)
				www.bundle = new AssetBundle(url, www.body);
			return www;
		}

		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s ?? string.Empty);
		}

		public static string UnEscapeURL(string s)
		{
			return Uri.UnescapeDataString(s ?? string.Empty);
		}

		public string text
		{
			get { return body == null ? string.Empty : Encoding.UTF8.GetString(body); }
		}

		public byte[] bytes
		{
			get { return body; }
		}

		/// <summary>The downloaded picture is not decoded: a blank texture stands in for it.</summary>
		public Texture2D texture
		{
			get { return new Texture2D(2, 2) { name = url }; }
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && error == null)
					bundle = new AssetBundle(url, body);
				return bundle;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
		}

		public void Dispose()
		{
		}
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}

		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); }
		}

		public void AddField(string fieldName, string value)
		{
			fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? string.Empty));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}
	}

	/// <summary>A downloaded bundle. The art in it is not here, so a load of a type gives a blank
	/// placeholder; a load without a type gives the downloaded file itself as a text asset (the
	/// stand-in server's bundles of text, such as the tips).</summary>
	public class AssetBundle : Object
	{
		readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		readonly byte[] content;

		internal AssetBundle(string url, byte[] content)
		{
			name = url;
			this.content = content ?? new byte[0];
		}

		public Object Load(string name, Type type)
		{
			string key = name + "/" + type.FullName;
			Object asset;
			if (!loaded.TryGetValue(key, out asset))
			{
				loaded[key] = asset = Placeholder.Make(name, type);
				if (asset is GameObject)
					foreach (Type component in Components())
						((GameObject)asset).AddComponent(component);
			}
			return asset;
		}

		/// <summary>The component types the content names on its "components:" line, in order.</summary>
		IEnumerable<Type> Components()
		{
			foreach (string line in Encoding.UTF8.GetString(content).Split('\n'))
			{
				if (!line.StartsWith("components:"))
					continue;
				foreach (string typeName in line.Substring("components:".Length).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
					foreach (System.Reflection.Assembly assembly in System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(AssetBundle).Assembly).Assemblies)
					{
						Type type = assembly.GetType(typeName) ?? assembly.GetType("UnityEngine." + typeName);
						if (type != null && typeof(Component).IsAssignableFrom(type))
						{
							yield return type;
							break;
						}
					}
			}
		}

		public Object Load(string name)
		{
			return new TextAsset { name = name, text = Encoding.UTF8.GetString(content) };
		}

		public Object mainAsset
		{
			get { return Load(name, typeof(GameObject)); }
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			loaded.Clear();
		}
	}
}
