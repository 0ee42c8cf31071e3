using System.Collections;
using UnityEngine;

/// <summary>
/// The logo scene's hand-over: once Cyronex has shown the logo and the intro movie, LoadConnect
/// loads the title scene (level 1), where SceneManager starts the connection to the server. The
/// loading bar, when there is one, follows the load.
/// </summary>
public class LoadScene : MonoBehaviour
{
	/// <summary>The title scene's index in the build.</summary>
	public int titleSceneIndex = 1;

	public UISlider sliderProgress;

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
		StartCoroutine(Load());
	}

	private IEnumerator Load()
	{
		AsyncOperation operation = Application.LoadLevelAsync(titleSceneIndex);
		while (!operation.isDone)
		{
			if (sliderProgress != null)
			{
				sliderProgress.sliderValue = operation.progress;
			}
			yield return null;
		}
		if (sliderProgress != null)
		{
			sliderProgress.sliderValue = 1f;
		}
	}
}
