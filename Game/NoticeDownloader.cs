using UnityEngine;

/// <summary>
/// A notice or guide image (shop banner, event notice, explanation pages) downloaded through WWW and
/// drawn with the UITexture on the same object at its own pixel size. The picture is kept in
/// PhotoPool, so opening the same page again shows it at once.
/// </summary>
public class NoticeDownloader : PhotoDownLoader
{
	public void StartDownLoad(string url_p)
	{
		init(url_p, true);
		down(url_p);
	}
}
