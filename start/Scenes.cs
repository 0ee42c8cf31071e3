using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace GameStart
{
	/// <summary>
	/// The game's three scenes as the engine would load them: their root objects, with the
	/// inspector values that the code cannot do without. Everything a root's fields refer to is
	/// made by the engine stand-in's filling (the scenes themselves are not written). Which roots a
	/// scene holds is read from the code: what each class's Awake, Start and GetInstance expect.
	/// </summary>
	public static class Scenes
	{
		public const int LOGO = 0;
		public const int TITLE = 1;
		public const int PLAY = 2;

		public const string GAME_CODE = "psp";
		public const string VERSION = "1.0";

		public static void Register(string serverUrl)
		{
			Engine.arrayLength = SavedState.ArrayLength;
			Engine.AddScene(LOGO, "Logo", BuildLogo, () =>
			{
				SavedState.Arrange();
				GameObject.Find("loadSceneObject").SetActive(false);
			});
			Engine.AddScene(TITLE, "Title", () => BuildTitle(serverUrl), SavedState.Arrange);
			Engine.AddScene(PLAY, "Play", BuildPlay, () =>
			{
				SavedState.Arrange();
				SceneParts.Arrange();
				SetMoneyViewers();
				ArrangePlay();
				NamePlay();
				ArrangeScreens();
			});
		}

		/// <summary>The currency each money viewer shows (its inspector string UIMoneyViewer.type):
		/// the field that holds the viewer names it (leftGold, viewerMoney, leftShoes2, viewerCP).</summary>
		static void SetMoneyViewers()
		{
			foreach (GameObject go in Engine.allObjects().ToList())
				foreach (UIMoneyViewer viewer in go.GetComponents<UIMoneyViewer>())
				{
					string name = go.name.ToUpperInvariant();
					foreach (string kind in new[] { "GOLD", "MONEY", "SHOES", "CP" })
						if (viewer.type == string.Empty && name.Contains(kind))
							viewer.type = kind;
				}
		}

		static T Root<T>(string name) where T : Component
		{
			return new GameObject(name).AddComponent<T>();
		}

		/// <summary>Names the play scene's objects that the code tells apart by name: the result's two
		/// character panels (UIResultCharacterPanel.Init and UIPopupResult2.FinishScoring read
		/// "First" and "Relay").</summary>
		static void NamePlay()
		{
			UIManager ui = UnityEngine.Object.FindObjectOfType<UIManager>();
			if (ui == null || ui.popupResult == null)
				return;
			UIPopupResult2 result = ui.popupResult;
			result.first.name = "First";
			result.relay.name = "Relay";
		}

		/// <summary>The logo: Cyronex fades the logo in, plays the intro movie and hands over to
		/// LoadScene, whose object waits inactive beside it.</summary>
		static void BuildLogo()
		{
			Root<Cyronex>("Cyronex");
			Root<LoadScene>("loadSceneObject");
		}

		/// <summary>The objects that talk to the server and the phone; PandoraManager keeps them across
		/// scene loads (a second copy destroys itself).</summary>
		static void BuildNetwork(string serverUrl)
		{
			GameObject network = new GameObject("PandoraManager");
			PandoraManager pandora = network.AddComponent<PandoraManager>();
			pandora._targetStore = Store.GooglePlay;
			LormevexOrgServer server = network.AddComponent<LormevexOrgServer>();
			server._targetServer = LormevexOrgServer.SERVER.REAL;
			server._currentServerInfo = new ServerInfo(LormevexOrgServer.SERVER.REAL);
			server._currentServerInfo.URL = serverUrl;
			server._currentServerInfo.gameCode = GAME_CODE;
			server._currentServerInfo.version = VERSION;
			network.AddComponent<LormevexServerConnecter>();
			network.AddComponent<NetworkManager>();
		}

		/// <summary>The screens SceneManager switches between, as roots it finds by name.</summary>
		static void BuildScreens()
		{
			foreach (string screen in new[] { "menu", "gameui" })
				new GameObject(screen);
		}

		static void BuildShared()
		{
			Root<TextDatas>("TextDatas");
			Root<Options>("Options");
			Root<SoundManager>("SoundManager");
			// The system popup draws with a camera of its own, which it switches on while it shows.
			UISystemPopup system = Root<UISystemPopup>("UISystemPopup");
			system.gameObject.AddComponent<Camera>();
			// Its default popup's title, text and buttons, and the panels of it that show a view of
			// their own (no code adds these views: the scene held them), inside the default popup
			// that Close hides.
			GameObject popup = View<Transform>(system.gameObject, "defaultPanel").gameObject;
			system.lblTitle = View<UILabel>(popup, "lblTitle");
			system.lblContent = View<UILabel>(popup, "lblContent");
			system.btnOk = View<UIButton>(popup, "btnOk");
			system.btnCancel = View<UIButton>(popup, "btnCancel");
			system.btnImageOK = View<UIButton>(popup, "btnImageOK");
			system.pnlSelectPayment = View<UIPopupSelectPayment>(popup, "pnlSelectPayment").gameObject;
			system.pnlEventReview = View<UIPopupEventReview>(popup, "pnlEventReview").gameObject;
			// The coupon's, lucky energy's, shop's, starter pack's and reward's own widgets sit on the
			// panel that the code shows for them.
			GameObject coupon = system.popupCoupon = View<Transform>(system.gameObject, "popupCoupon").gameObject;
			system.inputCoupon = View<UIInput>(coupon, "inputCoupon");
			system.btnCouponOK = View<UIButton>(coupon, "btnCouponOK");
			system.btnCouponCancel = View<UIButton>(coupon, "btnCouponCancel");
			GameObject lucky = system.popupLuckyInfo = View<Transform>(system.gameObject, "popupLuckyInfo").gameObject;
			system.btnLuckyInfoClose = View<UIButton>(lucky, "btnLuckyInfoClose");
			system.luckyImage = View<NoticeDownloader>(lucky, "luckyImage");
			system.shopPanel = View<Transform>(system.gameObject, "shopPanel").gameObject;
			system.btnShopOk = View<UIButton>(system.shopPanel, "btnShopOk");
			system.starterPackPanel = View<UIStartPackShopPopup>(system.gameObject, "starterPackPanel");
			system.starterPackCloseBtn = View<UIButton>(system.starterPackPanel.gameObject, "starterPackCloseBtn");
			UISystemPopupReward reward = system.rewardPanel = View<UISystemPopupReward>(system.gameObject, "rewardPanel");
			system.pnlRewardTitleText = View<UISprite>(reward.gameObject, "pnlRewardTitleText");
			// The reward's box on pnlBox (ShowResult hides it), a box's result on pnlResult, a
			// mission's on pnlMission, each with its got text; the pet and the close serve both.
			reward.pnlBox = View<Transform>(reward.gameObject, "pnlBox").gameObject;
			reward.btnBox = View<UIButton>(reward.pnlBox, "btnBox");
			reward.pnlBox_original = View<UISprite>(reward.pnlBox, "pnlBox_original");
			reward.pnlBox_level = View<UISprite>(reward.pnlBox, "pnlBox_level");
			reward.pnlResult = View<Transform>(reward.gameObject, "pnlResult").gameObject;
			reward.pnlItemIcon = View<UISprite>(reward.pnlResult, "pnlItemIcon");
			reward.lblItemQuentity = View<UILabel>(reward.pnlResult, "lblItemQuentity");
			reward.lblItemGot = View<UILabel>(reward.pnlResult, "lblItemGot");
			reward.pnlMission = View<Transform>(reward.gameObject, "pnlMission").gameObject;
			reward.pnlMissionItemIcon = View<UISprite>(reward.pnlMission, "pnlMissionItemIcon");
			reward.lblMissionItemQuentity = View<UILabel>(reward.pnlMission, "lblMissionItemQuentity");
			reward.lblMissionInfo = View<UILabel>(reward.pnlMission, "lblMissionInfo");
			reward.lblMissionItemGot = View<UILabel>(reward.pnlMission, "lblMissionItemGot");
			// The card result's buttons and its one-card and ten-card panels, with their cards, sit on
			// its panel, which its close hides (OnBtnClosePopup).
			GameObject cards = (system.pnlPopup = View<UIPanel>(system.gameObject, "pnlPopup")).gameObject;
			system.btngoChar = View<UIButton>(cards, "btngoChar");
			system.btnclosePopup = View<UIButton>(cards, "btnclosePopup");
			system.slot1 = View<CharSlotSpin>((system.pnlchar1 = View<UIPanel>(cards, "pnlchar1")).gameObject, "slot1");
			system.pnlchar10 = View<UIPanel>(cards, "pnlchar10");
			system.slot10 = new CharSlotSpin[SavedState.ArrayLength(typeof(UISystemPopup).GetField("slot10"))];
			for (int i = 0; i < system.slot10.Length; i++)
				system.slot10[i] = View<CharSlotSpin>(system.pnlchar10.gameObject, "slot10" + i);
			// The picture notice scrolls in a clipped, draggable panel (the code lays it out only
			// there): imgNotice.transform.parent.parent.
			GameObject scroll = View<Transform>(system.gameObject, "[[[imgNotice]]]").gameObject;
			scroll = View<UIPanel>(scroll, "[[imgNotice]]").gameObject;
			scroll.AddComponent<UIDraggablePanel>();
			scroll = View<Transform>(scroll, "[imgNotice]").gameObject;
			system.imgNotice = View<NoticeDownloader>(scroll, "imgNotice");
			// The special tab pages with the shop's own arrows (the popup's arrow handlers turn its
			// pages while it shows; it shows and hides the arrows).
			UISystemPopupSpecialShop special = View<UISystemPopupSpecialShop>(system.gameObject, "specialShop");
			special.btnNext = system.btnNext = View<UIButton>(system.gameObject, "btnNext");
			special.btnPrev = system.btnPrev = View<UIButton>(system.gameObject, "btnPrev");
			// The menu guide's purchase question and its OK sit on its message popup, which it shows at
			// the steps that ask (6, 23, 34) and hides at the others.
			UIPopupTutorialGuide guide = system.popupTutorialGuide = View<UIPopupTutorialGuide>(system.gameObject, "popupTutorialGuide");
			guide.tranMsgPopup = View<Transform>(guide.gameObject, "tranMsgPopup").transform;
			guide.lblmsgText = View<UILabel>(guide.tranMsgPopup.gameObject, "lblmsgText");
			guide.btnMsgPopupOK = View<UIButton>(guide.tranMsgPopup.gameObject, "btnMsgPopupOK");
			// The permission notice's buttons sit on its panel (obj), which it shows and hides.
			UIPopupPermission permission = Root<UIPopupPermission>("UIPopupPermission");
			permission.obj = View<Transform>(permission.gameObject, "obj").gameObject;
			permission.btnOk = View<UIButton>(permission.obj, "btnOk");
			permission.btnDetail = View<UIButton>(permission.obj, "btnDetail");
			Root<LoadingCameraManager>("LoadingCameraManager");
			Root<CameraManager>("CameraManager");
		}

		/// <summary>A component on a new child of that name (a field of the holder of that name, left
		/// null, is then filled with that child).</summary>
		static T View<T>(GameObject holder, string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(holder.transform, false);
			return go.GetComponent<T>() ?? go.AddComponent<T>();
		}

		/// <summary>Objects of the play scene that the code finds by name below a field's object.</summary>
		static void ArrangePlay()
		{
			// The run info's tabs: each shows its selected or normal look (UIPopupRunInfo.CreateList).
			UIPopupRunInfo info = GameObject.Find("UIManager").GetComponent<UIManager>().popupRuninfo;
			foreach (UIButton tab in new[] { info.btnItem, info.btnObj, info.btnBoss })
				foreach (string name in new[] { "SelectName", "BGSelect", "NormalName" })
					if (tab.transform.Find(name) == null)
						new GameObject(name).transform.SetParent(tab.transform, false);
		}

		// The screen each section of UIManager's fields (its [Header]) sits on; the other sections
		// (ATLAS, MAIN POPUP) stay on UIManager, as do the popups (popup*), which their own Open and
		// Close show and hide.
		static Dictionary<string, string> sectionScreens = new Dictionary<string, string>
		{
			{ "", "menu" },
			{ "INGAME UI", "gameui" },
			{ "MAIN", "menu" },
			{ "SHOP", "menu" },
		};

		/// <summary>The menu's and the run's widgets on their screens, which SceneManager shows (GoMenu,
		/// GoGame) and hides (CloseAllScenes), so the scene holds them hidden: UIManager's by the
		/// section of the field that holds them (sectionScreens), RankingManager's ranking lists on the
		/// menu. The guide buttons sit in the screens that the menu guide points at them in
		/// (UIPopupTutorialGuide 601, 401, 501; OnLinkGuideRELIC reads the open relic bag's page).
		/// Call after SavedState.Arrange (which reads what lies below UIManager).</summary>
		static void ArrangeScreens()
		{
			UIManager ui = UnityEngine.Object.FindObjectOfType<UIManager>();
			GameObject menu = GameObject.Find("/menu");
			GameObject gameui = GameObject.Find("/gameui");
			string section = string.Empty;
			foreach (FieldInfo f in typeof(UIManager).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(f => f.MetadataToken))
			{
				HeaderAttribute header = f.GetCustomAttribute<HeaderAttribute>();
				if (header != null)
					section = header.header;
				string screen;
				if (f.Name.StartsWith("popup") || !sectionScreens.TryGetValue(section, out screen))
					continue;
				object value = f.GetValue(ui);
				foreach (object item in value is Array ? (Array)value : new[] { value })
				{
					GameObject go = item as GameObject ?? (item is Component ? ((Component)item).gameObject : null);
					// The object itself, or the group SavedState put it in.
					Transform top = go == null ? null : go.transform;
					while (top != null && top.parent != ui.transform)
						top = top.parent;
					if (top != null)
						top.SetParent((screen == "menu" ? menu : gameui).transform, false);
				}
			}
			ui.btnGuideCHARACTER.transform.SetParent(ui.popupChangeChar.transform, false);
			ui.btnGuidePET.transform.SetParent(ui.popupChangePet.transform, false);
			ui.btnGuideRELIC.transform.SetParent(ui.popupRelicBag.transform, false);
			ui.btnGuideFIND.transform.SetParent(ui.popupFindRuneStone.transform, false);
			RankingManager ranking = UnityEngine.Object.FindObjectOfType<RankingManager>();
			ranking.listGrid.transform.SetParent(menu.transform, false);
			ranking.listGridWr.transform.SetParent(menu.transform, false);
			menu.SetActive(false);
			gameui.SetActive(false);
		}

		/// <summary>The title: sign-in, consent and the connection to the server.</summary>
		static void BuildTitle(string serverUrl)
		{
			BuildNetwork(serverUrl);
			BuildShared();
			BuildScreens();
			new GameObject("gameplay");
			// The sine tables and number masks every later scene reads from MathDatas' statics.
			Root<MathDatas>("MathDatas");
			ArrangeTitle(Root<SceneManager>("SceneManager"));
		}

		/// <summary>The title's widgets sit on the title screen (SceneManager.title), the consent's on
		/// its panel, so that closing the title hides them; those the code shows wait hidden.</summary>
		static void ArrangeTitle(SceneManager scenes)
		{
			GameObject title = scenes.title = View<Transform>(scenes.gameObject, "title").gameObject;
			scenes.pnlAgreement = View<Transform>(title, "pnlAgreement").gameObject;
			scenes.lblPolicy1 = View<UILabel>(scenes.pnlAgreement, "lblPolicy1");
			scenes.lblPolicy2 = View<UILabel>(scenes.pnlAgreement, "lblPolicy2");
			scenes.cbxAgreement0 = View<UICheckbox>(scenes.pnlAgreement, "cbxAgreement0");
			scenes.cbxAgreement1 = View<UICheckbox>(scenes.pnlAgreement, "cbxAgreement1");
			scenes.lblPushText = View<UILabel>(scenes.pnlAgreement, "lblPushText");
			scenes.btnPush = View<UIButton>(scenes.pnlAgreement, "btnPush");
			scenes.btnLogin = View<UIButton>(title, "btnLogin");
			scenes.btnGuest = View<UIButton>(title, "btnGuest");
			scenes.btnSkipPreDownload = View<UIButton>(title, "btnSkipPreDownload");
			scenes.loadingGuidMessageLabel = View<UILabel>(title, "loadingGuidMessageLabel");
			scenes.lblVersion = View<UILabel>(title, "lblVersion");
		}

		/// <summary>The play scene: resources, the menu and the run. The network objects come with
		/// it from the title scene.</summary>
		static void BuildPlay()
		{
			// The run and the UI first: the others reach them in their Awake.
			Root<Main>("gameplay");
			Root<UIManager>("UIManager");
			BuildShared();
			// The run's camera (CameraManager.cameraForGame) with the camera post-effects: nothing in
			// the code adds or enables them, so the scene held them there, running.
			GameObject camera = View<c_tk2dGameCamera>(GameObject.Find("CameraManager"), "cameraForGame").gameObject;
			camera.AddComponent<Camera>();
			camera.AddComponent<GrayscaleEffect>();
			camera.AddComponent<EdgeDetectEffect>();
			camera.AddComponent<ColorCorrectionEffect>();
			BuildScreens();
			Root<PlayerInfo>("PlayerInfo");
			Root<ShopDatas>("ShopDatas");
			Root<LevelDatas>("LevelDatas");
			Root<CoinDataStr>("CoinDataStr");
			Root<MapDataStr>("MapDataStr");
			Root<EffectManager>("EffectManager");
			Root<PerformanceManager>("PerformanceManager");
			Root<DebugManager>("DebugManager");
			Root<PlayUIPositionManager>("PlayUIPositionManager");
			Root<PrefabManager>("PrefabManager");
			Root<RankingManager>("RankingManager");
			Root<UICharAbilityDisplayer>("UICharAbilityDisplayer");
			// The camera that clears the screen behind the UI; the run switches it on at its end.
			Root<UIClearCamera>("UIClearCamera").gameObject.AddComponent<Camera>();
			// The menu's two pet buttons, found by type (NetworkManager redraws them), on the menu.
			Root<UIPetSelectPanelInMain>("UIPetSelectPanelInMain").transform.SetParent(GameObject.Find("menu").transform, false);
			Root<ResourceManager>("ResourceManager");
			ArrangeTitle(Root<SceneManager>("SceneManager"));
			Root<Starter_PlayScene>("Starter_PlayScene");
			SceneParts.Build();
		}
	}
}
