using System.Collections;
using UnityEngine;

/// <summary>
/// A notice or guide image (shop banner, event notice, explanation pages) downloaded through WWW and
/// drawn with the UITexture on the same object at its own pixel size. The picture is kept in
/// PhotoPool, so opening the same page again shows it at once.
/// </summary>
[RequireComponent(typeof(UITexture))]
public class NoticeDownloader : MonoBehaviour
{
	private string _url = string.Empty;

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

	public void StartDownLoad(string url_p)
	{
		_url = url_p ?? string.Empty;
		_isPending = false;

		if (_url == string.Empty)
		{
			if (ut != null)
			{
				ut.enabled = false;
			}
			return;
		}

		Texture2D cached = PhotoPool.instance.getTexture(_url);
		if (cached != null)
		{
			Show(cached);
			return;
		}

		// The old picture is hidden until the new one arrives.
		if (ut != null)
		{
			ut.enabled = false;
		}
		_isPending = true;
		if (gameObject.activeInHierarchy)
		{
			_isPending = false;
			StartCoroutine(DoDownLoad(_url));
		}
	}

	void OnEnable()
	{
		if (_isPending)
		{
			_isPending = false;
			StartCoroutine(DoDownLoad(_url));
		}
	}

	private IEnumerator DoDownLoad(string url_p)
	{
		WWW www = new WWW(url_p);
		yield return www;

		if (string.IsNullOrEmpty(www.error) && www.texture != null)
		{
			Texture2D tex = www.texture;
			PhotoPool.instance.setTexture(url_p, tex);
			// A page that was asked for after this one keeps its own picture.
			if (url_p == _url)
			{
				Show(tex);
			}
		}
		else
		{
			Debug.Log("NoticeDownloader : " + url_p + " : " + www.error);
		}
		www.Dispose();
	}

	private void Show(Texture2D tex)
	{
		if (ut == null)
		{
			return;
		}
		ut.mainTexture = tex;
		ut.enabled = true;
		transform.localScale = new Vector3(tex.width, tex.height, 1f);
	}
}
