/*
 * Runs the game's top-level screen flow by switching the title, menu and gameplay root objects on
 * and off and recording the current one in status, which Update reads each frame to decide what
 * the back key and device orientation do. Startup goes Awake, then Start, which hands PlayStart to
 * a permission check. On the first pass PlayStart calls GoTitle, which may download the agreement
 * texts before DoTitle wires the buttons through DoStart; when isInitialized is already set it
 * shows the title and calls DoStart directly. GoMenu rebuilds the lobby and opens pending daily
 * popups and notifications, and GoGame starts a run. A group of string fields holds the player's
 * loadout while the tutorial runs, so it can be put back afterwards.
 */
using lormevex;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneManager : MonoBehaviour
{
	/// <summary>
	/// The three values Update switches on. Awake, DoTitle, GoGame and GoMenu write the same text
	/// as string literals, so a change here has to be matched there.
	/// </summary>
	public const string STATUS_TITLE = "title";

	public const string STATUS_MENU = "menu";

	public const string STATUS_GAME_PLAY = "gameplay";

	/// <summary>
	/// Key names matching the literals that OpenMultiInvite reads from GAME_DATA.eventDatas and
	/// GAME_DATA.notAnymore and deletes from PlayerPrefs.
	/// </summary>
	private const string PREFAB_MULTI_INVITE = "PREFAB_MULTI_INVITE";

	private const string PREFAB_MULTI_WAKEUP = "PREFAB_MULTI_WAKEUP";

	public const string PREFAB_ONE_DAY_CHECK = "PREFAB_ONE_DAY_CHECK";

	private const string RESETHOUR = "RESETHOUR";

	private const string MULTI_WAKEUP = "MULTI_WAKEUP";

	private const string MULTI_INVITE = "MULTI_INVITE";

	public const bool checkPush = true;

	/// <summary>
	/// Set in Awake to the component that woke most recently; GetInstance returns null before that.
	/// </summary>
	private static SceneManager instance;

	public GameObject objReadyImage;

	public GameObject rootObject;

	public GameObject title;

	public GameObject menu;

	public GameObject gameplay;

	public GameObject gameui;

	public UILabel lblPolicy1;

	public UILabel lblPolicy2;

	public GameObject pnlAgreement;

	public UICheckbox cbxAgreement0;

	public UICheckbox cbxAgreement1;

	public UIButton btnLogin;

	public UIButton btnGuest;

	public UIButton btnSkipPreDownload;

	public UIButton btnPush;

	public UILabel loadingGuidMessageLabel;

	public UILabel lblVersion;

	public UILabel lblPushText;

	/// <summary>
	/// One-shot request: the next GoMenu opens the gift list and clears this flag.
	/// </summary>
	public bool isReadyGiftShopOpen;

	/// <summary>
	/// Holds one of the STATUS_ values; Awake starts it at the menu value before any scene is
	/// shown.
	/// </summary>
	public string status;

	/// <summary>
	/// Captures the device language at Awake.
	/// </summary>
	public SystemLanguage lastLanguage;

	/// <summary>
	/// PlayerPrefs key under which the agreement is stored as 1. Awake resets it, and LoadAgreement
	/// may append a marker, so which stored value counts depends on the downloaded text.
	/// </summary>
	public static string IS_AGREE = "IS_AGREE";

	public UIAtlas atlasLangKOR1;

	public UIAtlas atlasLangKOR2;

	public UIAtlas atlasLangENG1;

	public UIAtlas atlasLangENG2;

	public UIAtlas atlasLangJPN1;

	public UIAtlas atlasLangJPN2;

	/// <summary>
	/// Attendance state written by GoMenu: 1 after the first day of the new attendance event, 3
	/// after the first day of the return event. checkStartPack requires 0, and OpenMultiInvite does
	/// nothing while it is 1.
	/// </summary>
	[HideInInspector]
	public int stateAtten;

	/// <summary>
	/// Guest plays counted for the day held in _guestPlayDay; both are saved to PlayerPrefs by
	/// oldGuestMode.
	/// </summary>
	private int _guestPlayNum;

	/// <summary>
	/// Day of the month (1 to 31) the guest count belongs to; month and year are not kept.
	/// </summary>
	private int _guestPlayDay;

	/// <summary>
	/// Static, so it keeps its value when the scene is loaded again. DoStart sets it, and PlayStart
	/// reads it to choose between the full title setup and the short path.
	/// </summary>
	public static bool isInitialized;

	/// <summary>
	/// Static guard so the Facebook SDK is initialized and activated only once; it is set only
	/// after FB reports success.
	/// </summary>
	public static bool isFacebookInit;

	/// <summary>
	/// Created once in Start; its Init receives PlayStart as the callback that continues startup.
	/// </summary>
	private ScenePermitionCheck permission;

	/// <summary>
	/// One-shot request set by setReadyCampSettingOpen; the next GoMenu opens the champion settings
	/// popup and clears it.
	/// </summary>
	private bool _isReadyChampSettingOpen;

	public bool isAdventureSet;

	private static Dictionary<string, int> gm;

	/// <summary>
	/// Lets checkStartPack offer the starter pack; GoMenuCheck clears it after the offer is shown,
	/// so it appears at most once per instance.
	/// </summary>
	private bool viewStaterpack = true;

	/// <summary>
	/// Loadout saved by BackupPlayerInfo before the tutorial replaces it; an empty string means
	/// nothing was equipped, and the restore methods then select none.
	/// </summary>
	private string charBeforeTutorial = string.Empty;

	private string relayBeforeTutorial = string.Empty;

	private string vehicleBeforeTutorial = string.Empty;

	private string pet1BeforeTutorial = string.Empty;

	private string pet2BeforeTutorial = string.Empty;

	private string accBefore = string.Empty;

	private string runeBefore = string.Empty;

	private string magicBefore = string.Empty;

	private string ancientBefore = string.Empty;

	public static SceneManager GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// Caps the frame rate at 60 and prepares the shared state before Start runs.
	/// </summary>
	private void Awake()
	{
		instance = this;
		Application.targetFrameRate = 60;
		status = "menu";
		lastLanguage = Application.systemLanguage;
		SceneManager.IS_AGREE = "IS_AGREE";
		// The second assignment is the one that takes effect, so agreements stored under the plain
		// key are not counted.
		SceneManager.IS_AGREE = "IS_AGREE_201601";
		// The policy labels start empty, so the fixed prefix LoadAgreement adds is all they show
		// if the download fails.
		if (this.lblPolicy1 != null)
		{
			this.lblPolicy1.text = string.Empty;
		}
		if (this.lblPolicy2 != null)
		{
			this.lblPolicy2.text = string.Empty;
		}
	}

	/// <summary>
	/// The ready image stays up until PlayStart hides it. The null check keeps the permission check
	/// from being created twice, and the rest of startup waits for its callback.
	/// </summary>
	private void Start()
	{
		if (this.objReadyImage != null)
		{
			this.objReadyImage.SetActive(true);
		}
		if (this.permission == null)
		{
			this.permission = new ScenePermitionCheck();
			this.permission.Init(new Action(this.PlayStart));
		}
	}

	/// <summary>
	/// Starts the native plugin's application and session, then continues startup once permissions
	/// are settled.
	/// </summary>
	private void PlayStart()
	{
		IgaworksUnityPluginAOS.InitPlugin();
		IgaworksUnityPluginAOS.Common.startApplication();
		IgaworksUnityPluginAOS.Common.startSession();
		if (this.objReadyImage != null)
		{
			this.objReadyImage.SetActive(false);
		}
		// First pass: the title goes through GoTitle with its agreement and server check, and
		// Facebook is initialized. Later passes show the title with login, guest and the agreement
		// panel hidden, and only rewire the buttons.
		if (!SceneManager.isInitialized)
		{
			this.GoTitle();
			this.InitFacebook();
		}
		else
		{
			this.CloseAllScenes();
			this.status = "title";
			this.title.SetActive(true);
			this.btnLogin.gameObject.SetActive(false);
			this.btnGuest.gameObject.SetActive(false);
			this.pnlAgreement.SetActive(false);
			this.DoStart();
		}
	}

	/// <summary>
	/// Wires the title buttons. Each handler is removed before it is added, so the repeated calls
	/// from PlayStart and DoTitle leave exactly one subscription per button. The push button starts
	/// hidden until OnClickAgree finds both boxes checked.
	/// </summary>
	private void DoStart()
	{
		SceneManager.isInitialized = true;
		UIEventListener.Get(this.btnLogin.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickLogin);
		UIEventListener.Get(this.btnLogin.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickLogin);
		UIEventListener.Get(this.btnGuest.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickGuestMode);
		UIEventListener.Get(this.btnGuest.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickGuestMode);
		if (this.lblPushText != null)
		{
			this.lblPushText.text = string.Empty;
		}
		if (this.btnPush != null)
		{
			this.btnPush.gameObject.SetActive(false);
		}
		if (this.btnSkipPreDownload != null)
		{
			UIEventListener.Get(this.btnSkipPreDownload.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickSkipPreDownload);
			UIEventListener.Get(this.btnSkipPreDownload.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickSkipPreDownload);
		}
		UISystemPopup.GetInstance().Init();
		UIEventListener.Get(this.cbxAgreement0.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickAgree);
		UIEventListener.Get(this.cbxAgreement0.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickAgree);
		UIEventListener.Get(this.cbxAgreement1.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickAgree);
		UIEventListener.Get(this.cbxAgreement1.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickAgree);
		if (this.btnPush != null)
		{
			UIEventListener.Get(this.btnPush.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickPush);
			UIEventListener.Get(this.btnPush.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickPush);
		}
		if (this.btnSkipPreDownload != null)
		{
			this.btnSkipPreDownload.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// If the SDK is not initialized yet, InitCallback finishes the job asynchronously; otherwise
	/// the app is activated at once.
	/// </summary>
	private void InitFacebook()
	{
		if (SceneManager.isFacebookInit)
		{
			return;
		}
		UnityEngine.Debug.Log("InitFacbook");
		if (!FB.IsInitialized)
		{
			FB.Init(new Facebook.InitDelegate(this.InitCallback), null, null);
			UnityEngine.Debug.Log("FB.Init(InitCallback)");
		}
		else
		{
			FB.ActivateApp();
			UnityEngine.Debug.Log("FB.ActivateApp");
			SceneManager.isFacebookInit = true;
		}
	}

	/// <summary>
	/// Sets isFacebookInit only on success, so a failed init can be retried on a later InitFacebook
	/// call.
	/// </summary>
	private void InitCallback()
	{
		UnityEngine.Debug.Log("Facbook.InitCallback");
		if (FB.IsInitialized)
		{
			FB.ActivateApp();
			UnityEngine.Debug.Log("FB.ActivateApp");
			SceneManager.isFacebookInit = true;
		}
		else
		{
			UnityEngine.Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}

	/// <summary>
	/// The skip button appears only when the target server is Real.
	/// </summary>
	public void ShowSkipDownloadButton()
	{
		if (LormevexServer.instance._targetServer == LormevexOrgServer.SERVER.Real && this.btnSkipPreDownload != null)
		{
			this.btnSkipPreDownload.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Swaps every sprite under rootObject that uses any language variant of atlas set 1 or set 2
	/// to the variant of the same set for the device language: Korean picks KOR, Japanese picks
	/// JPN, and any other language picks ENG. For example, a sprite on atlasLangKOR2 on an English
	/// device moves to atlasLangENG2. Sprites on other atlases keep their atlas, but every sprite
	/// is still made pixel perfect.
	/// </summary>
	public void RefreshLanguageAtlas()
	{
		UISprite[] componentsInChildren = this.rootObject.GetComponentsInChildren<UISprite>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].atlas == this.atlasLangKOR1 || componentsInChildren[i].atlas == this.atlasLangENG1 || componentsInChildren[i].atlas == this.atlasLangJPN1)
			{
				SystemLanguage systemLanguage = Application.systemLanguage;
				if (systemLanguage != SystemLanguage.Korean)
				{
					if (systemLanguage != SystemLanguage.Japanese)
					{
						componentsInChildren[i].atlas = this.atlasLangENG1;
					}
					else
					{
						componentsInChildren[i].atlas = this.atlasLangJPN1;
					}
				}
				else
				{
					componentsInChildren[i].atlas = this.atlasLangKOR1;
				}
			}
			if (componentsInChildren[i].atlas == this.atlasLangKOR2 || componentsInChildren[i].atlas == this.atlasLangENG2 || componentsInChildren[i].atlas == this.atlasLangJPN2)
			{
				SystemLanguage systemLanguage2 = Application.systemLanguage;
				if (systemLanguage2 != SystemLanguage.Korean)
				{
					if (systemLanguage2 != SystemLanguage.Japanese)
					{
						componentsInChildren[i].atlas = this.atlasLangENG2;
					}
					else
					{
						componentsInChildren[i].atlas = this.atlasLangJPN2;
					}
				}
				else
				{
					componentsInChildren[i].atlas = this.atlasLangKOR2;
				}
			}
			componentsInChildren[i].MakePixelPerfect();
		}
	}

	public void ShowGuestBtn()
	{
	}

	/// <summary>
	/// Both checkboxes share this handler. Box 0 alone controls the consent notice, which carries
	/// today's date as yyyy.MM.dd; the push button is shown only while both boxes are checked.
	/// </summary>
	private void OnClickAgree(GameObject go)
	{
		if (this.cbxAgreement0.isChecked)
		{
			if (this.lblPushText != null)
			{
				this.lblPushText.text = string.Format("[노바게임즈]{0} 광고성정보 수신동의가 처리 되었습니다.", System.DateTime.Now.ToString("yyyy.MM.dd"));
			}
		}
		else if (this.lblPushText != null)
		{
			this.lblPushText.text = string.Empty;
		}
		if (this.cbxAgreement0.isChecked && this.cbxAgreement1.isChecked)
		{
			if (this.btnPush != null)
			{
				this.btnPush.gameObject.SetActive(true);
			}
		}
		else if (this.btnPush != null)
		{
			this.btnPush.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Hides the panel, asks NetworkManager to run ServerCheck by name after 0.5 s, and stores 1
	/// under the current IS_AGREE key, so the next DoTitle skips the panel.
	/// </summary>
	private void OnClickPush(GameObject go)
	{
		this.pnlAgreement.SetActive(false);
		NetworkManager.GetInstance().Invoke("ServerCheck", 0.5f);
		PlayerPrefs.SetInt(SceneManager.IS_AGREE, 1);
	}

	/// <summary>
	/// Clears the cached friend list before the server login starts.
	/// </summary>
	private void OnClickLogin(GameObject go)
	{
		GAME_DATA.clearFriendList();
		LormevexServer.instance.kakaoLogin();
	}

	/// <summary>
	/// Asks for confirmation first; DoGuest runs only through the popup's close callback.
	/// </summary>
	private void OnClickGuestMode(GameObject go)
	{
		UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_GUEST_ALERT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(this.DoGuest));
	}

	/// <summary>
	/// A guest ID of "0" falls back to the local daily-limit mode. Otherwise the first guest ID
	/// seen is saved under GUESTMODE_ID and reused on later runs, so the device keeps that identity
	/// even if the server hands out a different one. Authentication is then requested with an empty
	/// second argument and no quests.
	/// </summary>
	public void DoGuest()
	{
		GAME_DATA.isGuestMode = true;
		if (LormevexServer.instance.guestID == "0")
		{
			this.oldGuestMode();
			return;
		}
		string text;
		if (PlayerPrefs.HasKey("GUESTMODE_ID"))
		{
			text = PlayerPrefs.GetString("GUESTMODE_ID");
		}
		else
		{
			text = LormevexServer.instance.guestID;
			PlayerPrefs.SetString("GUESTMODE_ID", text);
		}
		PandoraManager.instance.makeGuestInfo(text);
		string[] quests = new string[0];
		LormevexServer.instance.getAuth(text, string.Empty, quests);
	}

	private void OnClickSkipPreDownload(GameObject go)
	{
		this.btnSkipPreDownload.gameObject.SetActive(false);
		ResourceManager.GetInstance().StopDownloading();
	}

	public void OnClickAbsStart(GameObject go)
	{
		this.GoMenu();
	}

	/// <summary>
	/// Allows up to 5 guest plays per day of the month. Example: stored count 5 for day 12; playing
	/// again on day 12 raises it to 6, shows the limit popup and saves nothing; playing on day 13
	/// resets the count to 0, raises it to 1, saves it and loads the game scene.
	/// </summary>
	private void oldGuestMode()
	{
		if (PlayerPrefs.HasKey("GUEST_PLAY_NUM"))
		{
			this._guestPlayNum = PlayerPrefs.GetInt("GUEST_PLAY_NUM");
			this._guestPlayDay = PlayerPrefs.GetInt("GUEST_PLAY_DAY");
		}
		else
		{
			this._guestPlayNum = 0;
			this._guestPlayDay = int.Parse(System.DateTime.Now.ToString("dd"));
		}
		int num = int.Parse(System.DateTime.Now.ToString("dd"));
		if (num != this._guestPlayDay)
		{
			this._guestPlayNum = 0;
			this._guestPlayDay = num;
		}
		this._guestPlayNum++;
		if (this._guestPlayNum > 5)
		{
			UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_GUEST_MAX, "ok");
		}
		else
		{
			NetworkManager.isGuest = true;
			this.btnGuest.isEnabled = false;
			this.btnGuest.gameObject.SetActive(false);
			PlayerPrefs.SetInt("GUEST_PLAY_NUM", this._guestPlayNum);
			PlayerPrefs.SetInt("GUEST_PLAY_DAY", this._guestPlayDay);
			this.LoadGameScene();
		}
	}

	/// <summary>
	/// Runs once per frame and acts only on the three known status values; any other value does
	/// nothing.
	/// </summary>
	private void Update()
	{
		switch (this.status)
		{
		case SceneManager.STATUS_TITLE:
			// Shows the version as "v", the network version, ".", and the map version; the map
			// part is dropped when ResourceManager is missing, and the label is blank when
			// NetworkManager is missing.
			if (this.lblVersion != null)
			{
				if (NetworkManager.GetInstance() != null && ResourceManager.GetInstance() != null)
				{
					this.lblVersion.text = string.Concat(new object[]
					{
						"v",
						NetworkManager.GetInstance().GetNowVersion(),
						".",
						ResourceManager.GetInstance().mapVersion
					});
				}
				else if (NetworkManager.GetInstance() != null)
				{
					this.lblVersion.text = "v" + NetworkManager.GetInstance().GetNowVersion();
				}
				else
				{
					this.lblVersion.text = string.Empty;
				}
			}
			// On the title the back key closes an open popup; with none open, it asks whether to
			// quit.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (UISystemPopup.IsClosed())
				{
					UISystemPopup.OpenPopup(string.Empty, TextDatas.APPLICATION_CLOSE, "ok_cancel", new UISystemPopup.ExcuteAfterClose(this.OnCloseApp));
				}
				else
				{
					UISystemPopup.GetInstance().CloseWithCloseEventMethod();
				}
			}
			this.CheckAutoLandScape();
			break;
		// In the menu the back key closes the first thing it finds in this order: system popup,
		// shop, other popups, then the page-specific back step; on a plain page it asks whether to
		// quit. The adventure list goes back only when neither its result popup nor its reward
		// popup is showing.
		case SceneManager.STATUS_MENU:
			if (Input.GetKeyDown(KeyCode.Escape) && this.IsPopupClosableByEscapeKey())
			{
				if (!UISystemPopup.IsClosed())
				{
					UISystemPopup.GetInstance().CloseWithCloseEventMethod();
				}
				else if (UISystemPopup.IsPopupShop())
				{
					UISystemPopup.GetInstance().CloseShop();
				}
				else if (UIManager.GetInstance().IsOpenedSomething())
				{
					UIManager.GetInstance().CloseAllPopups();
				}
				else if (UIManager.GetInstance().nowPageName == UIManager.PAGE.CHAMPION_READY)
				{
					UIManager.GetInstance().GoRankingFromShop();
				}
				else if (UIManager.GetInstance().nowPageName == UIManager.PAGE.ADVENTURE_LIST)
				{
					bool activeSelf = UIManager.GetInstance().AdventureListPanel.popupResult.gameObject.activeSelf;
					bool activeSelf2 = UIManager.GetInstance().AdventureListPanel.popupRewardAdventure.gameObject.activeSelf;
					if (!activeSelf && !activeSelf2)
					{
						UIManager.GetInstance().AdventureListPanel.OnGoMain(null);
					}
				}
				else if (UIManager.GetInstance().nowPageName == UIManager.PAGE.ADVENTURE_READY)
				{
					UIManager.GetInstance().AdventureReadyPanel.OnGoAdventureList(null);
				}
				else
				{
					UISystemPopup.OpenPopup(string.Empty, TextDatas.APPLICATION_CLOSE, "ok_cancel", new UISystemPopup.ExcuteAfterClose(this.OnCloseApp));
				}
			}
			this.CheckAutoLandScape();
			break;
		case SceneManager.STATUS_GAME_PLAY:
			// STATUS_GAMEOVER is the value GoMenuFirst sets; in that state only the orientation is
			// followed and the back key is ignored.
			if (Main.GetInstance().playStatus == Main.STATUS_GAMEOVER)
			{
				this.CheckAutoLandScape();
			}
			else if (Input.GetKeyDown(KeyCode.Escape) && this.IsPopupClosableByEscapeKey())
			{
				if (UIManager.GetInstance().popupPaused.gameObject.activeSelf)
				{
					UIManager.GetInstance().popupPaused.OnSelectResume(UIManager.GetInstance().popupPaused.gameObject);
				}
				else
				{
					UIManager.GetInstance().Pause();
				}
			}
			break;
		}
	}

	/// <summary>
	/// False while a loading screen, pet summoning, perk or bless selection, or any tutorial popup
	/// is visible, or while the tutorial guide is at step 2, so the back key cannot interrupt
	/// those.
	/// </summary>
	private bool IsPopupClosableByEscapeKey()
	{
		return !UISystemPopup.GetInstance().loadingProgressPanel.activeSelf && !LoadingCameraManager.GetInstance().gameObject.activeSelf && !UIManager.GetInstance().popupChangePet.popupDetail.isSummoning && !UIManager.GetInstance().popupChangePet.popupDetail.popupSelectPerk.gameObject.activeSelf && !UIManager.GetInstance().popupRelicBag.popupRelicInfo.blessSelect.gameObject.activeSelf && !UISystemPopup.GetInstance().popupTutorialGuide.gameObject.activeSelf && !UISystemPopup.GetInstance().popupTutorial.gameObject.activeSelf && !UISystemPopup.GetInstance().popupTutorialInfo.gameObject.activeSelf && UISystemPopup.GetInstance().popupTutorialGuide.GetStep() != 2;
	}

	/// <summary>
	/// Follows the device only between the two landscape orientations; portrait, face-up and
	/// unknown readings leave the screen unchanged.
	/// </summary>
	private void CheckAutoLandScape()
	{
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft && Screen.orientation != ScreenOrientation.LandscapeLeft)
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight && Screen.orientation != ScreenOrientation.LandscapeRight)
		{
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
	}

	/// <summary>
	/// Runs after the quit confirmation closes.
	/// </summary>
	private void OnCloseApp()
	{
		UISystemPopup.GetInstance().StartEndApp();
	}

	/// <summary>
	/// Each root is null-checked because GoMenuFirst destroys the title, and a destroyed Unity
	/// object compares equal to null.
	/// </summary>
	private void CloseAllScenes()
	{
		if (this.menu != null)
		{
			this.menu.SetActive(false);
		}
		if (this.gameplay != null)
		{
			this.gameplay.SetActive(false);
		}
		if (this.gameui != null)
		{
			this.gameui.SetActive(false);
		}
		if (this.title != null)
		{
			this.title.SetActive(false);
		}
	}

	/// <summary>
	/// Build index 2 is the scene LoadGameScene loads; there the agreement download is skipped and
	/// the title is set up at once.
	/// </summary>
	public void GoTitle()
	{
		if (Application.loadedLevel == 2)
		{
			this.DoTitle();
			return;
		}
		base.StartCoroutine(this.LoadAgreement());
	}

	/// <summary>
	/// Shows the title with all buttons hidden. A stored 1 under the current IS_AGREE key goes
	/// straight to the server check after 0.5 s; anything else, including a missing key, which
	/// reads as 0, shows the agreement panel. The buttons are wired in every case.
	/// </summary>
	private void DoTitle()
	{
		this.CloseAllScenes();
		this.status = "title";
		this.title.SetActive(true);
		this.btnLogin.gameObject.SetActive(false);
		this.btnGuest.gameObject.SetActive(false);
		this.pnlAgreement.SetActive(false);
		if (this.btnSkipPreDownload != null)
		{
			this.btnSkipPreDownload.gameObject.SetActive(false);
		}
		int @int = PlayerPrefs.GetInt(SceneManager.IS_AGREE);
		if (@int == 1)
		{
			NetworkManager.GetInstance().Invoke("ServerCheck", 0.5f);
		}
		else
		{
			SceneManager.GetInstance().pnlAgreement.SetActive(true);
			this.btnGuest.gameObject.SetActive(false);
		}
		this.DoStart();
	}

	/// <summary>
	/// Hides the panel and buttons while the two policy texts load, polling every 0.1 s, then shows
	/// them and hands over to DoTitle.
	/// </summary>
	private IEnumerator LoadAgreement()
	{
		if (this.pnlAgreement != null)
		{
			this.pnlAgreement.gameObject.SetActive(false);
		}
		if (this.btnGuest != null)
		{
			this.btnGuest.gameObject.SetActive(false);
		}
		if (this.btnLogin != null)
		{
			this.btnLogin.gameObject.SetActive(false);
		}
		// This prefix stays when there is no network or the download fails; a successful download
		// replaces the whole label.
		this.lblPolicy1.text = "[FF0000][광고성 정보 수신동의 포함]\n[-]" + this.lblPolicy1.text;
		// Without a network connection the downloads are skipped and the title is set up at once.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			this.DoTitle();
			yield break;
		}
		if (this.lblPolicy1 != null)
		{
			WWW www1 = new WWW("http://cdn.example/res/policy1.txt");
			while (!www1.isDone)
			{
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(0.1f);
			WWW www2 = new WWW("http://cdn.example/res/policy2.txt");
			while (!www2.isDone)
			{
				yield return new WaitForSeconds(0.1f);
			}
			if (this.pnlAgreement != null)
			{
				this.pnlAgreement.gameObject.SetActive(true);
			}
			if (this.btnGuest != null)
			{
				this.btnGuest.gameObject.SetActive(true);
			}
			if (this.btnLogin != null)
			{
				this.btnLogin.gameObject.SetActive(true);
			}
			// Substring(2) drops the first two characters of each downloaded text; the second of
			// those characters is also read as a marker below. A failed download or a response
			// shorter than two characters leaves the label as it is.
			bool ok1 = string.IsNullOrEmpty(www1.error) && www1.text != null && www1.text.Length >= 2;
			bool ok2 = string.IsNullOrEmpty(www2.error) && www2.text != null && www2.text.Length >= 2;
			if (ok1)
			{
				this.lblPolicy1.text = "[FF0000][광고성 정보 수신동의 포함]\n[-]" + www1.text.Substring(2);
			}
			if (ok2)
			{
				this.lblPolicy2.text = www2.text.Substring(2);
			}
			// A "J" marker changes the key, for example IS_AGREE_201601 becomes IS_AGREE_201601J,
			// so an agreement stored under the old key no longer counts and DoTitle shows the
			// panel again.
			if (ok1 && www1.text.Substring(1, 1) == "J")
			{
				SceneManager.IS_AGREE += "J";
			}
		}
		this.DoTitle();
		yield break;
	}

	/// <summary>
	/// Sets the 16:9 resolution and restores normal time before the loading screen that leads into
	/// the game.
	/// </summary>
	public void GoGameWithLoading()
	{
		CameraManager.GetInstance().SetResolution16x9();
		Time.timeScale = 1f;
		LoadingCameraManager.GetInstance().StartLoadingScreenWithGoGame(TextDatas.LOADING);
	}

	/// <summary>
	/// Frees loaded resources before the gameplay roots are shown and the run starts, then closes
	/// the result and pause popups so neither carries over into the new run. In guest mode the
	/// title is hidden as well.
	/// </summary>
	public void GoGame()
	{
		PlayUIPositionManager.GetInstance().SetPositionAuto();
		Time.timeScale = 1f;
		this.CloseAllScenes();
		ResourceManager.GetInstance().RemoveAllResources();
		this.status = "gameplay";
		this.gameplay.SetActive(true);
		this.gameui.SetActive(true);
		Main.GetInstance().GameStart();
		UIManager.GetInstance().popupResult.Close();
		UIManager.GetInstance().popupPaused.Close();
		if (NetworkManager.isGuest)
		{
			this.title.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// GoMenuCheck is invoked by name after 1.5 s, so the loading screen stays up at least that
	/// long before GoMenu ends it.
	/// </summary>
	public void GoMenuWithLoading()
	{
		Time.timeScale = 1f;
		LoadingCameraManager.GetInstance().StartLoadingScreen(TextDatas.LOADING);
		base.Invoke("GoMenuCheck", 1.5f);
	}

	/// <summary>
	/// Destroys the title for good, then builds the lobby before the multiplayer popup and the
	/// tutorial open over it. The tutorial is told whether GoMenu left the events viewer open.
	/// </summary>
	public void GoMenuFirst()
	{
		if (this.title != null)
		{
			UnityEngine.Object.DestroyImmediate(this.title.gameObject);
		}
		Main.GetInstance().playStatus = Main.STATUS_GAMEOVER;
		this.GoMenu();
		this.OpenMultiInvite();
		UISystemPopup.OpenTutorial(UIManager.GetInstance().popupEventsViewer.gameObject.activeSelf);
	}

	/// <summary>
	/// The wake-up event takes precedence over the invite event, and nothing runs while stateAtten
	/// is 1 or event data is missing. The stamp in notAnymore is read as yyyyMMddHH, and a stamp
	/// shorter than 10 characters counts as never shown. The popup opens when no stamp exists or
	/// its day differs from the day of now plus RESETHOUR hours; the stamp then sent uses that same
	/// shifted time. Example: with RESETHOUR 6 at 20:00 the shifted time is 02:00 of the next day,
	/// so the shown day moves forward at 18:00.
	/// </summary>
	private void OpenMultiInvite()
	{
		if (this.stateAtten != 1 && GAME_DATA.eventDatas != null)
		{
			PlayerPrefs.DeleteKey("PREFAB_MULTI_WAKEUP");
			PlayerPrefs.DeleteKey("PREFAB_MULTI_INVITE");
			int num = 0;
			System.DateTime dateTime = default(System.DateTime);
			string[] array = new string[4];
			string text = string.Empty;
			if (GAME_DATA.eventDatas.ContainsKey("MULTI_WAKEUP"))
			{
				if (GAME_DATA.eventDatas["MULTI_WAKEUP"].ContainsKey("RESETHOUR"))
				{
					num = int.Parse(GAME_DATA.eventDatas["MULTI_WAKEUP"]["RESETHOUR"]);
				}
				if (GAME_DATA.notAnymore.ContainsKey("PREFAB_MULTI_WAKEUP"))
				{
					text = GAME_DATA.notAnymore["PREFAB_MULTI_WAKEUP"].ToString();
					if (text.Length < 10)
					{
						text = "1111111111";
					}
					array[0] = text.Substring(0, 4);
					array[1] = text.Substring(4, 2);
					array[2] = text.Substring(6, 2);
					array[3] = text.Substring(8, 2);
					dateTime = new System.DateTime(int.Parse(array[0]), int.Parse(array[1]), int.Parse(array[2]), int.Parse(array[3]), 0, 0);
					dateTime.AddHours((double)num);
				}
				if (text == "1111111111")
				{
					text = string.Empty;
				}
				if (text == string.Empty || dateTime.ToString("yyyyMMdd") != System.DateTime.Now.AddHours((double)num).ToString("yyyyMMdd"))
				{
					UISystemPopup.OpenPopup(string.Empty, string.Empty, "multi_awake");
					NetworkManager.GetInstance().SendNotanymore("PREFAB_MULTI_WAKEUP", int.Parse(System.DateTime.Now.AddHours((double)num).ToString("yyyyMMddHH")));
				}
			}
			else if (GAME_DATA.eventDatas.ContainsKey("MULTI_INVITE"))
			{
				if (GAME_DATA.eventDatas["MULTI_INVITE"].ContainsKey("RESETHOUR"))
				{
					num = int.Parse(GAME_DATA.eventDatas["MULTI_INVITE"]["RESETHOUR"]);
				}
				if (GAME_DATA.notAnymore.ContainsKey("PREFAB_MULTI_INVITE"))
				{
					text = GAME_DATA.notAnymore["PREFAB_MULTI_INVITE"].ToString();
					if (text.Length < 10)
					{
						text = "1111111111";
					}
					array[0] = text.Substring(0, 4);
					array[1] = text.Substring(4, 2);
					array[2] = text.Substring(6, 2);
					array[3] = text.Substring(8, 2);
					dateTime = new System.DateTime(int.Parse(array[0]), int.Parse(array[1]), int.Parse(array[2]), int.Parse(array[3]), 0, 0);
					dateTime.AddHours((double)num);
				}
				if (text == "1111111111")
				{
					text = string.Empty;
				}
				if (text == string.Empty || dateTime.ToString("yyyyMMdd") != System.DateTime.Now.AddHours((double)num).ToString("yyyyMMdd"))
				{
					UISystemPopup.OpenPopup(string.Empty, string.Empty, "multi_invite");
					NetworkManager.GetInstance().SendNotanymore("PREFAB_MULTI_INVITE", int.Parse(System.DateTime.Now.AddHours((double)num).ToString("yyyyMMddHH")));
				}
			}
		}
	}

	/// <summary>
	/// Offers the starter pack only when it has not been shown yet, a product URL and code are set,
	/// its notice flag is on, no attendance popup is pending, no vehicle trial is running and the
	/// tutorial guide is not at step 2. LASTPLAYTIME is read as Unix seconds (empty counts as 0,
	/// the epoch) and converted to local time. The result is true only when its day of the month
	/// differs from today's.
	/// </summary>
	public bool checkStartPack()
	{
		if (SceneManager.GetInstance().viewStaterpack && Shop.startProductURL != string.Empty)
		{
			bool hasStartProduct = Shop.startProduct1.code != string.Empty;
			bool notice = Shop.startProduct1.notice;
			bool noAttendancePopup = SceneManager.GetInstance().stateAtten == 0;
			bool isVehicleTrial = PlayerInfo.GetInstance().IsPlayVehicleExperience();
			bool isGuideStep2 = UISystemPopup.GetInstance().popupTutorialGuide.GetStep() == 2;
			if (hasStartProduct && notice && noAttendancePopup && !isVehicleTrial && !isGuideStep2)
			{
				long value = 0L;
				if (Shop.gameGuideImgInfo != null && Shop.gameGuideImgInfo.ContainsKey("LASTPLAYTIME"))
				{
					if (string.IsNullOrEmpty(Shop.gameGuideImgInfo["LASTPLAYTIME"]) || long.TryParse(Shop.gameGuideImgInfo["LASTPLAYTIME"], out value))
					{
						System.DateTime d = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)value).ToLocalTime();
						if (value < System.DateTime.Now.Ticks)
						{
							if (System.DateTime.Now.Day != d.Day)
							{
								return true;
							}
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Shows the starter pack at most once, prompts the tutorial guide about step 2, then builds
	/// the lobby.
	/// </summary>
	public void GoMenuCheck()
	{
		if (this.checkStartPack())
		{
			UISystemPopup.OpenStartPackShop2();
			this.viewStaterpack = false;
		}
		UISystemPopup.GetInstance().popupTutorialGuide.CheckStep(2, 1f);
		this.GoMenu();
	}

	/// <summary>
	/// Rebuilds the lobby. Local data is loaded before the relay pets are re-applied from it, and
	/// popups are closed before the information refresh, so the refresh starts from a clean screen.
	/// The loading screen ends before the daily popups open.
	/// </summary>
	public void GoMenu()
	{
		CameraManager.GetInstance().SetResolution16x9();
		Time.timeScale = 1f;
		PlayerInfo instance = PlayerInfo.GetInstance();
		this.CloseAllScenes();
		instance.LoadLocalDatas();
		instance.SetRelayPet(instance.relayPet);
		instance.SetRelayPet2(instance.relayPet2);
		ShopDatas.GetInstance().Init();
		this.status = "menu";
		this.menu.SetActive(true);
		UIManager instance2 = UIManager.GetInstance();
		instance2.CloseAllPopups();
		instance2.RefreshAllInformations();
		LoadingCameraManager.GetInstance().EndLoadingScreen();
		SoundManager.GetInstance().bgm_lobby.PlayBGM();
		// The recommendation popup appears once; the text is cleared afterwards.
		if (!string.IsNullOrEmpty(GAME_DATA.recommendationPopupText))
		{
			UISystemPopup.inputCodeURL = GAME_DATA.recommendationPopupURL;
			UISystemPopup.OpenPopup(string.Empty, GAME_DATA.recommendationPopupText, "ok");
			GAME_DATA.recommendationPopupText = null;
		}
		// The new-attendance event takes precedence over the return event. Counts 1 and 4 schedule
		// the reminder and counts 2 and 5 cancel it; for the return event, 2 schedules and 3
		// cancels.
		if (GAME_DATA.eventDatas != null && GAME_DATA.eventDatas.ContainsKey("EVT_NEWBATTENDANCE"))
		{
			int num;
			if (GAME_DATA.eventDatas["EVT_NEWBATTENDANCE"].ContainsKey("ATTCNT") && Shop.gameGuideImgInfo.ContainsKey("ALARM_ATTANTION_TITLE") && Shop.gameGuideImgInfo.ContainsKey("ALARM_NEWATTANTION_CONTENT") && Shop.gameGuideImgInfo.ContainsKey("ALARM_ATTANTION_TIME") && int.TryParse(Shop.gameGuideImgInfo["ALARM_ATTANTION_TIME"], out num))
			{
				if (GAME_DATA.eventDatas["EVT_NEWBATTENDANCE"]["ATTCNT"] == "1" || GAME_DATA.eventDatas["EVT_NEWBATTENDANCE"]["ATTCNT"] == "4")
				{
					// Delay in milliseconds from now to the next midnight plus
					// ALARM_ATTANTION_TIME minutes. Example: at 22:30 with a time of 600, (1440 -
					// 1350 + 600) × 60 × 1000 = 41,400,000 ms, which is 10:00 the next day.
					num = (1440 - (System.DateTime.Now.Hour * 60 + System.DateTime.Now.Minute) + int.Parse(Shop.gameGuideImgInfo["ALARM_ATTANTION_TIME"])) * 60 * 1000;
					PandoraManager.instance.setLocalNotification(Shop.gameGuideImgInfo["ALARM_ATTANTION_TITLE"], Shop.gameGuideImgInfo["ALARM_NEWATTANTION_CONTENT"], num);
				}
				if (GAME_DATA.eventDatas["EVT_NEWBATTENDANCE"]["ATTCNT"] == "2" || GAME_DATA.eventDatas["EVT_NEWBATTENDANCE"]["ATTCNT"] == "5")
				{
					PandoraManager.instance.cancelLocalNotification();
				}
			}
		}
		else if (GAME_DATA.eventDatas != null && GAME_DATA.eventDatas.ContainsKey("EVT_RETURNATTENDANCE") && GAME_DATA.eventDatas["EVT_RETURNATTENDANCE"].ContainsKey("ATTCNT") && Shop.gameGuideImgInfo.ContainsKey("ALARM_ATTANTION_TITLE") && Shop.gameGuideImgInfo.ContainsKey("ALARM_RETURNATTANTION_CONTENT") && Shop.gameGuideImgInfo.ContainsKey("ALARM_ATTANTION_TIME"))
		{
			int num2;
			if (int.TryParse(Shop.gameGuideImgInfo["ALARM_ATTANTION_TIME"], out num2))
			{
				num2 = (1440 - (System.DateTime.Now.Hour * 60 + System.DateTime.Now.Minute) + int.Parse(Shop.gameGuideImgInfo["ALARM_ATTANTION_TIME"])) * 60 * 1000;
				if (GAME_DATA.eventDatas["EVT_RETURNATTENDANCE"].ContainsKey("ATTCNT") && GAME_DATA.eventDatas["EVT_RETURNATTENDANCE"]["ATTCNT"] == "2")
				{
					PandoraManager.instance.setLocalNotification(Shop.gameGuideImgInfo["ALARM_ATTANTION_TITLE"], Shop.gameGuideImgInfo["ALARM_RETURNATTANTION_CONTENT"], num2);
				}
				if (GAME_DATA.eventDatas["EVT_RETURNATTENDANCE"].ContainsKey("ATTCNT") && GAME_DATA.eventDatas["EVT_RETURNATTENDANCE"]["ATTCNT"] == "3")
				{
					PandoraManager.instance.cancelLocalNotification();
				}
			}
		}
		// Opens the first attendance viewer found among the new, return and plain events once per
		// new day, then clears the flag so a later GoMenu does not repeat it.
		if (GAME_DATA.isNewday)
		{
			if (GAME_DATA.eventDatas != null && GAME_DATA.eventDatas.ContainsKey("EVT_NEWBATTENDANCE"))
			{
				UIManager.GetInstance().popupEventsViewer.CheckBellTab();
				UIManager.GetInstance().popupEventsViewer.Open("EVT_NEWBATTENDANCE", UIPopupEventsViewer.VIEW_NEW_ATTENDANCE);
				if (GAME_DATA.eventDatas["EVT_NEWBATTENDANCE"]["ATTCNT"] == "1")
				{
					this.stateAtten = 1;
				}
			}
			else if (GAME_DATA.eventDatas != null && GAME_DATA.eventDatas.ContainsKey("EVT_RETURNATTENDANCE"))
			{
				UIManager.GetInstance().popupEventsViewer.Open("EVT_RETURNATTENDANCE", UIPopupEventsViewer.VIEW_RETURN_ATTENDANCE);
				if (GAME_DATA.eventDatas["EVT_RETURNATTENDANCE"]["ATTCNT"] == "1")
				{
					this.stateAtten = 3;
				}
			}
			else if (GAME_DATA.eventDatas != null && GAME_DATA.eventDatas.ContainsKey("EVT_ATTENDANCE"))
			{
				UIManager.GetInstance().popupEventsViewer.CheckBellTab();
				UIManager.GetInstance().popupEventsViewer.Open("EVT_ATTENDANCE", UIPopupEventsViewer.VIEW_ATTENDANCE);
			}
			GAME_DATA.isNewday = false;
		}
		UIManager.GetInstance().sprMissionClans.gameObject.SetActive(UIManager.GetInstance().ClansReady.readyMisson.CheckMission());
		// The later popups are one-shot: the ranking reward is zeroed here, the gift and champion
		// flags are cleared, and the clans and try popups are opened from pending data.
		if (PlayerInfo.GetInstance().IsPlayVehicleExperience())
		{
			UIManager.GetInstance().popupChangeVehicle.Open();
		}
		if (GAME_DATA.wrRewardPoint != 0)
		{
			UIManager.GetInstance().popupLastRanking.Open();
			GAME_DATA.wrRewardPoint = 0;
		}
		// Last week's clans result (INIT's tbRewardDatas): the popup clears it once shown.
		if (GAME_DATA.clansReward != null && GAME_DATA.clansReward.Count > 0)
		{
			UIManager.GetInstance().popupClansReward.Open();
		}
		// INIT's TRYPLAY offer (none when empty): the popup clears it once read.
		UIManager.GetInstance().popupTry.Open(GAME_DATA.tryCode);
		if (this.isReadyGiftShopOpen)
		{
			this.isReadyGiftShopOpen = false;
			UIManager.GetInstance().popupGiftList.Open();
		}
		if (this._isReadyChampSettingOpen)
		{
			this._isReadyChampSettingOpen = false;
			UIManager.GetInstance().popupChampSetting.Open();
		}
	}

	/// <summary>
	/// Queues the champion settings popup for the next GoMenu.
	/// </summary>
	public void setReadyCampSettingOpen()
	{
		this._isReadyChampSettingOpen = true;
	}

	/// <summary>
	/// Must run before GoTutorial changes the loadout, or the restore methods would bring back the
	/// tutorial's empty loadout. Only the "M" slot of each equipment table is saved.
	/// </summary>
	public void BackupPlayerInfo()
	{
		this.charBeforeTutorial = PlayerInfo.GetInstance().type;
		this.relayBeforeTutorial = PlayerInfo.GetInstance().relayReadyCharacter;
		this.vehicleBeforeTutorial = PlayerInfo.GetInstance().vehicle;
		this.pet1BeforeTutorial = PlayerInfo.GetInstance().pet;
		this.pet2BeforeTutorial = PlayerInfo.GetInstance().pet2;
		this.accBefore = GAME_DATA.equippedAccessorys["M"];
		this.runeBefore = GAME_DATA.equippedRunes["M"];
		this.magicBefore = GAME_DATA.equippedMagics["M"];
		this.ancientBefore = GAME_DATA.equippedAncients["M"];
	}

	/// <summary>
	/// Sets up the tutorial run: step 0, champion run type, the saved loadout, then CHAR1 with no
	/// relay character, vehicle, pets or equipment before the loading screen leads into the game.
	/// </summary>
	public void GoTutorial()
	{
		PlayerInfo.GetInstance().tutorialStep = 0;
		Main.GetInstance().m_runType = Main.RUNTYPE.CHAMPION;
		this.BackupPlayerInfo();
		PlayerInfo.GetInstance().SelectCharacter("CHAR1");
		PlayerInfo.GetInstance().relayReadyCharacter = string.Empty;
		PlayerInfo.GetInstance().SelectVehicleNone();
		PlayerInfo.GetInstance().SelectPetAllNone(0);
		PlayerInfo.GetInstance().SelectPetAllNone(1);
		GAME_DATA.equippedAccessorys["M"] = string.Empty;
		GAME_DATA.equippedRunes["M"] = string.Empty;
		GAME_DATA.equippedMagics["M"] = string.Empty;
		GAME_DATA.equippedAncients["M"] = string.Empty;
		UIManager.GetInstance().UIAnimationGoToChampionReady();
		this.GoGameWithLoading();
	}

	/// <summary>
	/// Puts back what BackupPlayerInfo saved; an empty saved vehicle or pet selects none. A
	/// restored vehicle is also handed to the boss manager, and the starting status is reset last.
	/// </summary>
	public void ResetAfterTutorial()
	{
		PlayerInfo.GetInstance().SelectCharacter(this.charBeforeTutorial);
		PlayerInfo.GetInstance().relayReadyCharacter = this.relayBeforeTutorial;
		if (this.vehicleBeforeTutorial == string.Empty)
		{
			PlayerInfo.GetInstance().SelectVehicleNone();
		}
		else
		{
			PlayerInfo.GetInstance().SelectVehicle(this.vehicleBeforeTutorial);
			Main.GetInstance().bossManager.SetbacupVehicle(this.vehicleBeforeTutorial);
		}
		if (this.pet1BeforeTutorial == string.Empty)
		{
			PlayerInfo.GetInstance().SelectPetAllNone(1);
		}
		else
		{
			PlayerInfo.GetInstance().SelectPet(this.pet1BeforeTutorial);
		}
		if (this.pet2BeforeTutorial == string.Empty)
		{
			PlayerInfo.GetInstance().SelectPetAllNone(2);
		}
		else
		{
			PlayerInfo.GetInstance().SelectPet(this.pet2BeforeTutorial);
		}
		GAME_DATA.equippedAccessorys["M"] = this.accBefore;
		GAME_DATA.equippedRunes["M"] = this.runeBefore;
		GAME_DATA.equippedMagics["M"] = this.magicBefore;
		GAME_DATA.equippedAncients["M"] = this.ancientBefore;
		PlayerInfo.GetInstance().ResetGameStartingStatus();
	}

	/// <summary>
	/// Works out both class bonuses as percent × 0.01 + 1 (for example, 15 becomes 1.15). The main
	/// character is made current for classBonusMain, the relay loadout is swapped in for
	/// classBonusRelay, and then character, type, vehicle and pets are restored. It overwrites the
	/// saved pet fields that ReturnPets later reads.
	/// </summary>
	public void SetBackupPets()
	{
		this.pet1BeforeTutorial = PlayerInfo.GetInstance().pet;
		this.pet2BeforeTutorial = PlayerInfo.GetInstance().pet2;
		string nowPlayingChar = PlayerInfo.GetInstance().nowPlayingChar;
		string type = PlayerInfo.GetInstance().type;
		string vehicle = PlayerInfo.GetInstance().vehicle;
		PlayerInfo.GetInstance().nowPlayingChar = PlayerInfo.GetInstance().type;
		GameData.classBonusMain = PlayerInfo.GetInstance().nowPlayingRankPointBonusPercent * 0.01f + 1f;
		PlayerInfo.GetInstance().nowPlayingChar = (PlayerInfo.GetInstance().type = PlayerInfo.GetInstance().relayReadyCharacter);
		PlayerInfo.GetInstance().vehicle = PlayerInfo.GetInstance().relayVehicle;
		PlayerInfo.GetInstance().pet = PlayerInfo.GetInstance().relayPet;
		PlayerInfo.GetInstance().pet2 = PlayerInfo.GetInstance().relayPet2;
		PlayerInfo.GetInstance().SelectVehicle(PlayerInfo.GetInstance().vehicle);
		PlayerInfo.GetInstance().petData = PlayerInfo.GetInstance().GetPetData(PlayerInfo.GetInstance().pet);
		PlayerInfo.GetInstance().petData2 = PlayerInfo.GetInstance().GetPetData(PlayerInfo.GetInstance().pet2);
		GameData.classBonusRelay = PlayerInfo.GetInstance().nowPlayingRankPointBonusPercent * 0.01f + 1f;
		PlayerInfo.GetInstance().nowPlayingChar = nowPlayingChar;
		PlayerInfo.GetInstance().type = type;
		PlayerInfo.GetInstance().vehicle = vehicle;
		PlayerInfo.GetInstance().pet = this.pet1BeforeTutorial;
		PlayerInfo.GetInstance().pet2 = this.pet2BeforeTutorial;
		PlayerInfo.GetInstance().SelectVehicle(PlayerInfo.GetInstance().vehicle);
		PlayerInfo.GetInstance().petData = PlayerInfo.GetInstance().GetPetData(PlayerInfo.GetInstance().pet);
		PlayerInfo.GetInstance().petData2 = PlayerInfo.GetInstance().GetPetData(PlayerInfo.GetInstance().pet2);
	}

	/// <summary>
	/// Restores the pets saved by SetBackupPets or BackupPlayerInfo; an empty value selects none.
	/// </summary>
	public void ReturnPets()
	{
		if (this.pet1BeforeTutorial == string.Empty)
		{
			PlayerInfo.GetInstance().SelectPetAllNone(1);
		}
		else
		{
			PlayerInfo.GetInstance().pet = this.pet1BeforeTutorial;
			PlayerInfo.GetInstance().petData = PlayerInfo.GetInstance().GetPetData(this.pet1BeforeTutorial);
		}
		if (this.pet2BeforeTutorial == string.Empty)
		{
			PlayerInfo.GetInstance().SelectPetAllNone(2);
		}
		else
		{
			PlayerInfo.GetInstance().pet2 = this.pet2BeforeTutorial;
			PlayerInfo.GetInstance().petData2 = PlayerInfo.GetInstance().GetPetData(this.pet2BeforeTutorial);
		}
	}

	/// <summary>
	/// Restores the vehicle saved before the tutorial; an empty value selects none.
	/// </summary>
	public void ResetVehicle()
	{
		if (this.vehicleBeforeTutorial == string.Empty)
		{
			PlayerInfo.GetInstance().SelectVehicleNone();
		}
		else
		{
			PlayerInfo.GetInstance().SelectVehicle(this.vehicleBeforeTutorial);
		}
	}

	/// <summary>
	/// Starts loading build index 2 in the background, the same index GoTitle tests for.
	/// </summary>
	public void LoadGameScene()
	{
		Application.LoadLevelAsync(2);
	}

	/// <summary>
	/// Waits for the request to finish and logs its error, if any; nothing else is done with the
	/// result.
	/// </summary>
	private IEnumerator loadImageUrl(WWW www)
	{
		yield return www;
		if (www.error != null)
		{
			UnityEngine.Debug.LogError("WWW Error: " + www.error);
		}
		yield break;
	}
}
