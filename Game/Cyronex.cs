/*
 * Plays the intro movie and then hands over to the loading scene. Start shows the camera, and
 * StartVideo runs a second later and picks the movie by the BGM setting. NextScene hides this
 * object, shows the load scene object and starts its connection. Update also steps a cover alpha
 * through fade in, wait and fade out, ending in NextScene.
 */
using UnityEngine;

public class Cyronex : MonoBehaviour
{
	public GameObject		loadSceneObject;
	public GameObject		cyronexCameraObject;
	public LoadScene		loadScene;
	public tk2dSprite		cover1;
	public tk2dSprite		cover2;
	
	private		string[]	_dummies;
	private		int			step = 0;
	private		Color		coverColor;
	
	void	Start()
	{
		StartFadeIn();
	}
	
	private	void	StartFadeIn()
	{
		cyronexCameraObject.SetActive( true );
		Invoke( "StartVideo", 1f );
	}
	
	private	void	StartVideo()
	{
		// A missing BGM key counts as off and plays the version without music.
		if( PlayerPrefs.HasKey( "BGM" ) && PlayerPrefs.GetInt( "BGM" ) != 0 )
			Handheld.PlayFullScreenMovie( "intro.mp4", new Color( 1, 10.0f / 9.0f, 0 ), FullScreenMovieControlMode.CancelOnInput );
		else
			Handheld.PlayFullScreenMovie( "intro_nobgm.mp4", new Color( 1, 10.0f / 9.0f, 0 ), FullScreenMovieControlMode.CancelOnInput );

		Invoke( "NextScene", 2f );
	}
	
	void	Update()
	{
		switch( step )
		{
		case 0:
			// coverColor starts with alpha 0, so this step ends on the first frame.
			coverColor.a -= (0.12f) * Time.timeScale;
			if( coverColor.a < 0.05f )
			{
				coverColor.a = 0f;
				step = 1;
			}
			
			break;
		case 1:
			Invoke( "StartFadeOut", 1.3f );
			break;
		case 2:
			// At timeScale 1 the alpha rises by 0.12 per frame. From 0 it passes 0.95 on the
			// eighth frame (0.96), is clamped to 1 and moves to step 3.
			coverColor.a += (0.12f) * Time.timeScale;
			if( coverColor.a > 0.95f )
			{
				coverColor.a = 1;
				step = 3;
				NextScene();
			}
			
			break;
		}
	}
	
	private	void	StartFadeOut()
	{
		step = 2;
	}
	
	private	void	NextScene()
	{
		Handheld.ClearShaderCache();
		this.gameObject.SetActive( false );
		loadSceneObject.gameObject.SetActive( true );
		loadScene.LoadConnect();
	}
}
