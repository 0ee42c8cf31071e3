/*
 * Runs the loading overlay, shown by enabling a dedicated camera and this GameObject. It has three
 * looks: a normal screen with animated sprites, typing text, a tip and a percentage bar; an
 * adventure screen with a background picked by day; and a clan screen with a background picked by
 * clan type. StartLoadingScreenWithGoGame is the entry point before a run. It applies the preset
 * loadout and checked item slots, then either sends a start request to the server or starts the
 * scene change itself after a short delay. It then shows the screen for the current run type. The
 * camera's enabled flag marks the screen as up: each show method does nothing while it is set, and
 * RemoveLoadingScreen clears it.
 */
using UnityEngine;
using System.Collections;

public class LoadingCameraManager : MonoBehaviour {
	/// <summary>
	/// Set by the first Awake only, so a later instance never replaces it.
	/// </summary>
	private static LoadingCameraManager _instance;
	public Camera loadingCam;

	public UILabel            label;
	public UILabel            lblTip;
	public UILabel            lblLoading;
	public tk2dAnimatedSprite crow;
	public tk2dAnimatedSprite treasure;
	public UISlider           barLoading;
	public GameObject         pnlTip;
	public GameObject         theaf;
	public GameObject         stageLoading;

	public UITexture background;

	/// <summary>
	/// Typing state for the normal screen: _textAnimationSrc holds the full text, and
	/// _textAnimationLength is how many leading characters Update shows next, starting at 1.
	/// </summary>
	private bool   _isTextAnimation;
	private string _textAnimationSrc;
	private int    _textAnimationLength;

	public int assetLoadingStep = 0;

	private string _tip;
	/// <summary>
	/// True only for the normal screen, and Update types text only while it is true.
	/// </summary>
	private bool isNormalLoading;

	private float _absoluteProgressValue;
	/// <summary>
	/// Realtime moment before which Update pauses typing; it is set 0.7 seconds ahead after each
	/// full pass of the text.
	/// </summary>
	private float _delayTargetTime;

	#region Basic MonoBehaviour Method
	/// <summary>
	/// return this class instance
	/// </summary>
	/// <returns></returns>
	public static LoadingCameraManager GetInstance() {
		return _instance;
	}

	/// <summary>
	/// initialize instance object
	/// </summary>
	private void Awake() {
		if (_instance == null) {
			_instance = this;
		}
	}

	private void Start() {
		// Caches the label text placed in the scene as the default for the parameterless
		// StartLoadingScreen, before any SetText call overwrites it.
		_textAnimationSrc = label.text;

		//default turn off the loading camera, and wait for requesting 
		loadingCam.enabled = false;
		// Deactivating also stops Update; each show method reactivates the object.
		gameObject.SetActive(false);
	}
	#endregion

	#region Instance Method
	/// <summary>
	/// use selected string
	/// </summary>
	public void StartLoadingScreen() {
		StartLoadingScreen(_textAnimationSrc);
	}

	public void StartLoadingScreenWithGoGame(string text_p) {
		//send start message to server
		if (PlayerInfo.GetInstance().tutorialStep > 0 && NetworkManager.isGuest == false) {
			// Only a non-guest past tutorial step 0 goes through the preset loadout and server
			// paths; otherwise the else branch below changes scene directly.
			PlayerInfo pInfo = PlayerInfo.GetInstance();

			if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS) {
				// UI ITEM
				string itemString = string.Empty;
				// Checked clan slots 0, 3 and 4 become a comma list; for example, slots 0 and 4
				// checked give "ITM_C1,ITM_T3".
				if (UIManager.GetInstance().ClansReady.readyItem.checkItems[0].isChecked)
					itemString = addItem(itemString, "ITM_C1");
				if (UIManager.GetInstance().ClansReady.readyItem.checkItems[3].isChecked)
					itemString = addItem(itemString, "ITM_C4");
				if (UIManager.GetInstance().ClansReady.readyItem.checkItems[4].isChecked)
					itemString = addItem(itemString, "ITM_T3");

				// Backs up the current player setup before the clan preset overwrites character
				// and equipment.
				SceneManager.GetInstance().isAdventureSet = true;
				SceneManager.GetInstance().BackupPlayerInfo();
				//\u04~[상태: RunGame] 세트로 설정된 사냥터 정보 적용
				PlayerInfo.GetInstance().SelectCharacter(lormevex.GAME_DATA.clansSettingDatas["C"]);

				//\u04~[상태: RunGame] 세트로 설정된 사냥터 정보 적용
				if (lormevex.GAME_DATA.clansSettingDatas.ContainsKey("AC") && lormevex.GAME_DATA.clansSettingDatas["AC"] != "" && lormevex.GAME_DATA.clansSettingDatas["AC"] != "0")
					lormevex.GAME_DATA.equippedAccessorys["M"] = lormevex.GAME_DATA.clansSettingDatas["AC"];
				else
					lormevex.GAME_DATA.equippedAccessorys["M"] = "";
				// As with the accessory slot, a missing, empty or "0" preset value clears the slot
				// instead of equipping it.
				if (lormevex.GAME_DATA.clansSettingDatas.ContainsKey("WP") && lormevex.GAME_DATA.clansSettingDatas["WP"] != "" && lormevex.GAME_DATA.clansSettingDatas["WP"] != "0")
					lormevex.GAME_DATA.equippedMagics["M"] = lormevex.GAME_DATA.clansSettingDatas["WP"];
				else
					lormevex.GAME_DATA.equippedMagics["M"] = "";
				if (lormevex.GAME_DATA.clansSettingDatas.ContainsKey("AG") && lormevex.GAME_DATA.clansSettingDatas["AG"] != "" && lormevex.GAME_DATA.clansSettingDatas["AG"] != "0")
					lormevex.GAME_DATA.equippedAncients["M"] = lormevex.GAME_DATA.clansSettingDatas["AG"];
				else
					lormevex.GAME_DATA.equippedAncients["M"] = "";

				// Clan runs clear the relay character, vehicle, both pets and runes, so only
				// character, magic, accessory and ancient from the preset reach the server.
				PlayerInfo.GetInstance().relayReadyCharacter = "";
				PlayerInfo.GetInstance().SelectVehicleNone();
				PlayerInfo.GetInstance().SelectPetAllNone(0);
				PlayerInfo.GetInstance().SelectPetAllNone(1);
				lormevex.GAME_DATA.equippedRunes["M"] = "";

				NetworkManager.GetInstance().SendClansPlay(
					pInfo.type,
					lormevex.GAME_DATA.equippedMagics["M"],
					lormevex.GAME_DATA.equippedAccessorys["M"],
					lormevex.GAME_DATA.equippedAncients["M"],
					itemString
				);
			} else if (Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE) {
				// UI ITEM
				string itemString = string.Empty;
				// Checked adventure slots 0, 1 and 3 map to ITM_S1, ITM_S2 and ITM_S4.
				if (UIManager.GetInstance().AdventureReadyPanel.rightItemPanel.checkItems[0].isChecked)
					itemString = addItem(itemString, "ITM_S1");
				if (UIManager.GetInstance().AdventureReadyPanel.rightItemPanel.checkItems[1].isChecked)
					itemString = addItem(itemString, "ITM_S2");
				if (UIManager.GetInstance().AdventureReadyPanel.rightItemPanel.checkItems[3].isChecked)
					itemString = addItem(itemString, "ITM_S4");

				SceneManager.GetInstance().isAdventureSet = true;
				SceneManager.GetInstance().BackupPlayerInfo();
				//[상태: RunGame] 세트로 설정된 사냥터 정보 적용
				PlayerInfo.GetInstance().SelectCharacter(lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["C"]);

				// stageDowKey picks which stage preset supplies the character, vehicle, pets,
				// runes and equipment below; each missing, empty or "0" value falls back to none.
				PlayerInfo.GetInstance().relayReadyCharacter = "";
				if (lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey].ContainsKey("R") && lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["R"] != "" && lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["R"] != "0")
					PlayerInfo.GetInstance().SelectVehicle(lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["R"]);
				else
					PlayerInfo.GetInstance().SelectVehicleNone();
				if (lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey].ContainsKey("P") && lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["P"] != "" && lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["P"] != "0")
					PlayerInfo.GetInstance().SelectPet(lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["P"]);
				else
					PlayerInfo.GetInstance().SelectPetAllNone(0);
				if (lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey].ContainsKey("P2") && lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["P2"] != "" && lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["P2"] != "0")
					PlayerInfo.GetInstance().SelectPet(lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["P2"]);
				else
					PlayerInfo.GetInstance().SelectPetAllNone(1);
				if (lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey].ContainsKey("AC") && lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["AC"] != "" && lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["AC"] != "0")
					lormevex.GAME_DATA.equippedAccessorys["M"] = lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["AC"];
				else
					lormevex.GAME_DATA.equippedAccessorys["M"] = "";
				if (lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey].ContainsKey("RS") && lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["RS"] != "" && lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["RS"] != "0")
					lormevex.GAME_DATA.equippedRunes["M"] = lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["RS"];
				else
					lormevex.GAME_DATA.equippedRunes["M"] = "";
				if (lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey].ContainsKey("WP") && lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["WP"] != "" && lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["WP"] != "0")
					lormevex.GAME_DATA.equippedMagics["M"] = lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["WP"];
				else
					lormevex.GAME_DATA.equippedMagics["M"] = "";
				if (lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey].ContainsKey("AG") && lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["AG"] != "" && lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["AG"] != "0")
					lormevex.GAME_DATA.equippedAncients["M"] = lormevex.GAME_DATA.stageSettingDatas[lormevex.GAME_DATA.stageDowKey]["AG"];
				else
					lormevex.GAME_DATA.equippedAncients["M"] = "";

				// Reads pInfo after the preset selections above, so the vehicle and pets sent are
				// the preset ones.
				NetworkManager.GetInstance().SendPlayStage(
					pInfo.type,
					pInfo.vehicle,
					pInfo.pet,
					pInfo.pet2,
					PlayerInfo.GetInstance().mapType,
					PlayerInfo.GetInstance().relayReadyCharacter,
					itemString
				);
			} else {
				// UI ITEM
				string itemString = string.Empty;
				// Shop slots 0 to 3 map in order to ITM_C1 to ITM_C4.
				if (UIManager.GetInstance().uiShopPanel.itemSlots[0].isChecked) {
					itemString = addItem(itemString, "ITM_C1");
				}
				if (UIManager.GetInstance().uiShopPanel.itemSlots[1].isChecked) {
					itemString = addItem(itemString, "ITM_C2");
				}
				if (UIManager.GetInstance().uiShopPanel.itemSlots[2].isChecked) {
					itemString = addItem(itemString, "ITM_C3");
				}
				if (UIManager.GetInstance().uiShopPanel.itemSlots[3].isChecked) {
					itemString = addItem(itemString, "ITM_C4");
				}

				//클래스 변경 체험권 사용중이면..
				if (!string.IsNullOrEmpty(PlayerInfo.GetInstance().playVehicleExperienceCode)) {
					// With a vehicle experience code set, no start request is sent: the setup is
					// backed up, the trial vehicle is selected, and the scene change starts
					// locally.
					SceneManager.GetInstance().BackupPlayerInfo();
					PlayerInfo.GetInstance().SelectVehicle(PlayerInfo.GetInstance().playVehicleExperienceCode);

					// 이건 게임으로 인도하기 전에 설정한다
					GameData.classBonusMain = (float)PlayerInfo.GetInstance().nowPlayingRankPointBonusPercent * 0.01f + 1f;
					// The main multiplier set above turns a bonus percent into a factor; for
					// example, 15 gives 15 * 0.01 + 1 = 1.15. The relay multiplier stays 1.
					GameData.classBonusRelay = 1f;

					// StartCoroutine fails on an inactive GameObject, so the object is activated
					// first.
					if (!gameObject.activeSelf) {
						gameObject.SetActive(true);
					}

					StartCoroutine(GoGame());
				} else {
					//클래스 체험권의 사용을 대비한 후원체 바로세팅
					SceneManager.GetInstance().SetBackupPets();

					// Pets are backed up before the request, and the relay vehicle and pets are
					// sent alongside the main ones.
					NetworkManager.GetInstance().SendStartGame(
						pInfo.type,
						pInfo.vehicle,
						pInfo.pet,
						pInfo.pet2,
						pInfo.mapType,
						pInfo.relayReadyCharacter,
						itemString,
						pInfo.relayVehicle,
						pInfo.relayPet,
						pInfo.relayPet2
					);
				}
			}
		} else {
			// Guests and players at tutorial step 0 skip the server and go straight to the scene
			// change.
			if (!gameObject.activeSelf) {
				gameObject.SetActive(true);
			}

			// 이건 마지막 로딩 시간을 위해서 여기 들어가야 한다
			GameData.classBonusMain = (float)PlayerInfo.GetInstance().nowPlayingRankPointBonusPercent * 0.01f + 1f;
			GameData.classBonusRelay = 1f;

			StartCoroutine(GoGame());
		}

		// Runs on every path. GoGame's coroutine stops at its first yield, so the screen is shown
		// here before SceneManager.GoGame is called.
		switch (Main.GetInstance().m_runType) {
			case Main.RUNTYPE.ADVENTURE:
				stageModeLoadionScreen();
				break;
			case Main.RUNTYPE.CLANS:
				clansModeLoadingScreen();
				break;
			default:
				StartLoadingScreen(text_p);
				break;
		}
	}

	/// <summary>
	/// Builds a comma-separated list; "" plus "ITM_S1" gives "ITM_S1", and then adding "ITM_S2"
	/// gives "ITM_S1,ITM_S2".
	/// </summary>
	string addItem(string target, string item) {
		if (target == string.Empty)
			target += item;
		else
			target = target + "," + item;

		return target;
	}

	IEnumerator GoGame() {
		// Waits a hundredth of a second (at least a frame), so the caller finishes selecting the
		// loading screen before SceneManager.GoGame runs.
		yield return new WaitForSeconds(0.01f);

		SceneManager.GetInstance().GoGame();
	}

	/// <summary>
	/// \u04~[상태: 튜토리얼] 튜토리얼에 오기 전 로딩화면 켜기
	/// </summary>
	public void StartLoadingScreen(string text_p) {
		// Guard against starting over an open screen, which would restart the animations and reset
		// the bar.
		if (!loadingCam.enabled) {
			isNormalLoading = true;

			loadingCam.enabled = true;
			pnlTip.gameObject.SetActive(true);

			// Starts typing text_p from its first character; the label stays empty until Update
			// fills it.
			SetText(text_p);
			gameObject.SetActive(true);
			lblTip.text = NetworkManager.GetInstance().GetTip();

			theaf.SetActive(true);
			crow.Play(0);
			treasure.animation.Play();
			theaf.animation.Play("loading_theaf");
			pnlTip.animation.Play();

			barLoading.gameObject.SetActive(true);
			// Resets the bar to 0, except in adventure mode, where SetProgressBar hides it
			// instead.
			SetProgressBar(0f);
			background.gameObject.SetActive(false);
			stageLoading.SetActive(false);

			SoundManager.StopBGM();
		}
	}

	public void stageModeLoadionScreen() {
		if (!loadingCam.enabled) {
			isNormalLoading = false;
			loadingCam.enabled = true;
			pnlTip.gameObject.SetActive(true);

			// Plain empty text with no typing; isNormalLoading is false, so Update leaves the
			// label alone.
			SetText(string.Empty, false);
			gameObject.SetActive(true);
			lblTip.text = NetworkManager.GetInstance().GetTip();

			barLoading.gameObject.SetActive(false);
			background.gameObject.SetActive(true);
			stageLoading.SetActive(true);
			theaf.SetActive(false);
			pnlTip.animation.Play();
			SoundManager.StopBGM();
			// Leaves the background hidden, even though it was switched on a few lines above,
			// until OnLoadImgLoad delivers the texture and shows it.
			background.gameObject.SetActive(false);

			// Day 7 uses img_loading_12; any other day uses day plus one after "img_loading_0", so
			// day 2 gives "img_loading_03".
			if (Main.GetInstance().m_day == 7)
				ResourceManager.GetInstance().SetLoadBackground(OnLoadImgLoad, "img_loading_12");
			else
				ResourceManager.GetInstance().SetLoadBackground(OnLoadImgLoad, "img_loading_0" + (Main.GetInstance().m_day + 1));
		}
	}

	public void clansModeLoadingScreen() {
		if (!loadingCam.enabled) {
			isNormalLoading = false;
			loadingCam.enabled = true;
			gameObject.SetActive(true);
			theaf.SetActive(false);
			pnlTip.gameObject.SetActive(false);

			SetText(string.Empty, false);

			background.gameObject.SetActive(true);
			stageLoading.SetActive(true);
			SoundManager.StopBGM();
			background.gameObject.SetActive(false);

			// Clan type plus 7, padded to two digits; for example, type 0 gives "img_loading_07"
			// and type 3 gives "img_loading_10".
			ResourceManager.GetInstance().SetLoadBackground(OnLoadImgLoad, string.Format("img_loading_{0:00}", (int)(Main.GetInstance().bossManager.ui.GetClanType() + 7)));
		}
	}

	/// <summary>
	/// Load callback for the stage and clan screens; it assigns the texture, sizes the quad to
	/// fixed dimensions and only then shows it.
	/// </summary>
	public void OnLoadImgLoad(Texture texture) {
		background.mainTexture = texture;
		background.transform.localScale = new Vector3(1066.875f, 600f, 1f);
		background.gameObject.SetActive(true);
	}

	public void EndLoadingScreen() {
		// Does nothing when no screen is up. Otherwise it plays the exit animation, then removes
		// the screen at once at tutorial step 0, or after a one-second delay.
		if (loadingCam.enabled) {
			theaf.animation.Play("loading_theaf_goout");
			if (PlayerInfo.GetInstance().tutorialStep == 0) {
				GetInstance().RemoveLoadingScreen();
			} else
				StartCoroutine(StartRemoveLoadingScene());
		}
	}

	private IEnumerator StartRemoveLoadingScene() {
		yield return new WaitForSeconds(1f);

		GetInstance().RemoveLoadingScreen();
	}

	/// <summary>
	/// remove loading screen and scene
	/// </summary>
	public void RemoveLoadingScreen() {
		// Clearing mainTexture keeps the previous image from appearing on the next stage or clan
		// screen before its own load finishes.
		loadingCam.enabled = false;
		gameObject.SetActive(false);
		stageLoading.gameObject.SetActive(false);
		background.mainTexture = null;
	}

	/// <summary>
	/// \u04~[상태: 튜토리얼] 현재 진행 상황 지정
	/// \u04~[상태: ClansBoss] 현재 진행 상황 지정
	/// </summary>
	public void SetProgressBar(float percent_p) {
		// Expects percent_p in the 0 to 100 range; for example, 42.7 shows "42%" and sets the
		// slider to 0.427. Adventure mode only hides the bar.
		switch (Main.GetInstance().m_runType) {
			case Main.RUNTYPE.ADVENTURE:
				barLoading.gameObject.SetActive(false);
				break;
			default:
				if (barLoading.gameObject.activeSelf == false) {
					_absoluteProgressValue = 0.0f;
					barLoading.gameObject.SetActive(true);
				}
				if (percent_p > 0.0f)
					_absoluteProgressValue = 0.2f;

				lblLoading.text = Mathf.FloorToInt(percent_p).ToString() + "%";
				barLoading.sliderValue = (percent_p / 100f);
				break;
		}
	}

	public void SetText(string text_p) {
		SetText(text_p, true);
	}

	/// <summary>
	/// With isAnimation_p false the text is shown at once; otherwise it is stored and typed out by
	/// Update.
	/// </summary>
	public void SetText(string text_p, bool isAnimation_p) {
		_isTextAnimation = isAnimation_p;

		if (!_isTextAnimation) {
			label.text = text_p;
		} else {
			label.text = string.Empty;
			_textAnimationSrc = text_p;
			_textAnimationLength = 1;
		}
	}

	private void Update() {
		// Advances every third frame while the normal screen is up and no pause is pending. For
		// "Load" this shows L, Lo, Loa, Load, then waits 0.7 real seconds and starts again from L.
		if (loadingCam.enabled && (Time.frameCount % 3 == 0) && (Time.realtimeSinceStartup > _delayTargetTime && isNormalLoading)) {
			label.text = _textAnimationSrc.Substring(0, _textAnimationLength);

			_textAnimationLength++;

			if (_textAnimationLength > _textAnimationSrc.Length) {
				_textAnimationLength = 1;
				_delayTargetTime = Time.realtimeSinceStartup + 0.7f;
			}
		}
	}
	#endregion
}
