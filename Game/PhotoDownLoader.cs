using System.Collections;
using UnityEngine;

/// <summary>
/// A picture from the web (a friend's face, a banner, an ad) drawn with the UITexture on the same
/// object. init names the picture and shows it at once when PhotoPool already holds it; down
/// downloads it through WWW when it does not. A later URL always wins over a download still
/// running for an earlier one.
/// </summary>
[RequireComponent(typeof(UITexture))]
public class PhotoDownLoader : MonoBehaviour
{
	private string _url = string.Empty;

	/// <summary>
	/// Set by init: true scales the picture to its own pixel size when it is shown; false keeps the
	/// frame's scale.
	/// </summary>
	private bool _isOriginalSize;

	/// <summary>
	/// Set by down(url, width): the picture is scaled to this width and keeps its proportions; 0
	/// leaves the scale to _isOriginalSize.
	/// </summary>
	private float _width;

	private Texture2D _tex;

	private bool _isPending;

	private UITexture _ut;

	private UITexture ut
	{
		get
		{
			if (_ut == null)
			{
				_ut = GetComponent<UITexture>();
			}
			return _ut;
		}
	}

	/// <summary>
	/// True while a picture is shown.
	/// </summary>
	public bool textureEnabled
	{
		get { return ut != null && ut.enabled && _tex != null; }
	}

	public string url
	{
		get { return _url; }
	}

	public void init(string url_p, bool isOriginalSize_p = false)
	{
		_url = url_p ?? string.Empty;
		_isOriginalSize = isOriginalSize_p;
		_width = 0f;
		_isPending = false;

		Texture2D cached = PhotoPool.instance.getTexture(_url);
		if (cached != null)
		{
			Show(cached);
		}
		else
		{
			Hide();
		}
	}

	public void down(string url_p)
	{
		down(url_p, 0f);
	}

	public void down(string url_p, float width_p)
	{
		if (url_p != _url)
		{
			_url = url_p ?? string.Empty;
			Hide();
		}
		_width = width_p;

		if (_url == string.Empty)
		{
			_isPending = false;
			Hide();
			return;
		}

		Texture2D cached = PhotoPool.instance.getTexture(_url);
		if (cached != null)
		{
			_isPending = false;
			Show(cached);
			return;
		}

		// A hidden object cannot run the download; OnEnable starts it once the object is shown.
		_isPending = true;
		if (gameObject.activeInHierarchy)
		{
			StartDownLoad();
		}
	}

	/// <summary>
	/// Width of the picture shown, in pixels; 0 before one has arrived.
	/// </summary>
	public float GetWidth()
	{
		return _tex == null ? 0f : _tex.width;
	}

	public float GetHeight()
	{
		return _tex == null ? 0f : _tex.height;
	}

	protected virtual void OnEnable()
	{
		if (_isPending)
		{
			StartDownLoad();
		}
	}

	private void StartDownLoad()
	{
		_isPending = false;
		StartCoroutine(DoDownLoad(_url));
	}

	private IEnumerator DoDownLoad(string url_p)
	{
		WWW www = new WWW(url_p);
		yield return www;

		// The answer for a URL that has been replaced in the meantime is only kept in the pool.
		if (string.IsNullOrEmpty(www.error) && www.texture != null)
		{
			Texture2D tex = www.texture;
			PhotoPool.instance.setTexture(url_p, tex);
			if (url_p == _url)
			{
				Show(tex);
			}
		}
		else
		{
			Debug.Log("PhotoDownLoader : " + url_p + " : " + www.error);
		}
		www.Dispose();
	}

	private void Show(Texture2D tex)
	{
		_tex = tex;
		if (ut == null)
		{
			return;
		}
		ut.mainTexture = tex;
		ut.enabled = true;

		if (_width > 0f && tex.width > 0)
		{
			transform.localScale = new Vector3(_width, _width * tex.height / tex.width, 1f);
		}
		else if (_isOriginalSize)
		{
			transform.localScale = new Vector3(tex.width, tex.height, 1f);
		}
	}

	private void Hide()
	{
		_tex = null;
		if (ut != null)
		{
			ut.enabled = false;
		}
	}
}
