using UnityEngine;

/// <summary>
/// The logo scene's hand-over: once Cyronex has shown the logo and the intro movie, LoadConnect
/// loads the title scene (level 1), where SceneManager starts the connection to the server.
/// </summary>
public class LoadScene : MonoBehaviour
{
	private const int TITLE_SCENE = 1;

	private bool _isLoading;

	/// <summary>
	/// Starts loading the title scene; later calls while it loads do nothing (Cyronex may call it
	/// twice).
	/// </summary>
	public void LoadConnect()
	{
		if (_isLoading)
		{
			return;
		}
		_isLoading = true;
		gameObject.SetActive(true);
		Application.LoadLevelAsync(TITLE_SCENE);
	}
}
