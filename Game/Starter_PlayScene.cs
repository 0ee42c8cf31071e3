/*
 * Keeps a static reference to the scene's starter and begins resource loading on Start. StartMain
 * enters the game after one second for a guest, or sends the server init for a logged-in player.
 */
using UnityEngine;

public class Starter_PlayScene : MonoBehaviour
{
	public static Starter_PlayScene	GetInstance()
	{
        return _instance;
	}
	
	void	Awake()
	{
        _instance = this;
	}
	
	void	OnDestroy()
	{
        // Guest mode is cleared when the scene object is destroyed.
        NetworkManager.isGuest = false;
	}
	
	void	Start()
	{
		StartLoadResources();
	}
	
	void	StartLoadResources()
	{
		ResourceManager.GetInstance().StartLoadResource();
	}
	
	public void	StartMain()
	{
		PlayerInfo.isLoadedGame = true;
		if(NetworkManager.isGuest)	SceneManager.GetInstance().Invoke( "GoGameWithLoading", 1 );
		else if(NetworkManager.isLogined)
		{
            ((LormevexOrgServer)LormevexServer.instance).sendInit();
		}
	}
	
	private		static	Starter_PlayScene		_instance;
}
