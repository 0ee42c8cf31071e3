using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Downloaded pictures by URL, shared by every picture on screen (FaceDownLoadTexture,
/// PhotoDownLoader, NoticeDownloader), so a face or banner seen once is not downloaded again.
/// Holds at most MAX_COUNT pictures; the oldest one is dropped first.
/// </summary>
public class PhotoPool
{
	public const int MAX_COUNT = 100;

	private static PhotoPool _instance;

	public static PhotoPool instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new PhotoPool();
			}
			return _instance;
		}
	}

	private Dictionary<string, Texture2D> _textures = new Dictionary<string, Texture2D>();
	private List<string> _order = new List<string>();

	/// <summary>
	/// The picture kept for url, or null when there is none. A picture that its owner has destroyed
	/// since is forgotten and gives null too.
	/// </summary>
	public Texture2D getTexture(string url)
	{
		if (string.IsNullOrEmpty(url))
		{
			return null;
		}
		Texture2D tex;
		if (!_textures.TryGetValue(url, out tex))
		{
			return null;
		}
		if (tex == null)
		{
			_textures.Remove(url);
			_order.Remove(url);
			return null;
		}
		return tex;
	}

	/// <summary>
	/// Whether tex is a picture the pool keeps, and so may be shown by other instances too.
	/// </summary>
	public bool hasTexture(Texture tex)
	{
		return _textures.ContainsValue(tex as Texture2D);
	}

	public void setTexture(string url, Texture2D tex)
	{
		if (string.IsNullOrEmpty(url) || tex == null)
		{
			return;
		}
		if (_textures.ContainsKey(url))
		{
			_order.Remove(url);
		}
		_textures[url] = tex;
		_order.Add(url);
		while (_order.Count > MAX_COUNT)
		{
			_textures.Remove(_order[0]);
			_order.RemoveAt(0);
		}
	}
}
