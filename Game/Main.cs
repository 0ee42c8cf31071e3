/*
 * Runs one play session from asset loading to result reporting. GameStart picks the stage art and
 * starts a chain of resource callbacks: InitMonster, then InitSRC, then InitBGM, and the last one
 * calls GameStartPreProcessing1. Update then polls the map blocks in eLoading2, calls Init in
 * eLoading3, and from eGame on runs ManageGameData before ManageMotion every frame. The map is a
 * set of parallel per-tile lists. RemoveRangeMap trims them at the front, and checkMapDataLength
 * and the Insert methods grow them, with mapStartIndex = mapFullDataStartIndex - _mapRemoveCount
 * keeping indices in step. SetEndGame marks the end of the run and EndGame does the cleanup on a
 * later Update, while GameOver scores the run and sends the result.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;

using System.Collections.Generic;
using System.Timers;
using lormevex;

/// <summary>
/// Owns one run from asset loading to result reporting. Awake publishes the instance, and Update
/// drives the loading steps and then the per-frame game loop.
/// </summary>
public class Main : MonoBehaviour
{
	/// <summary>
	/// The four playStatus values. They are only ever compared for equality, never by size. Init
	/// chooses TUTORIAL or INTRO, and SetEndGame and GameOver both set GAMEOVER.
	/// </summary>
	public const int STATUS_TUTORIAL = 5;
	public const int STATUS_INTRO = 10;
	public const int STATUS_PLAY = 20;
	public const int STATUS_GAMEOVER = 30;

	/// <summary>
	/// Loading phases in the order Update walks them. OnEnable resets to eLoading1,
	/// GameStartPreProcessing1 moves to eLoading2, GameStartPerProcessing2 moves to eLoading3, and
	/// GameStartPerProcessing3 moves to eGame.
	/// </summary>
	public enum E_STEP
	{
		eLoading1,
		eLoading2,
		eLoading3,
		eLoadingEnd,
		eGame
	}

	/// <summary>
	/// Hurdle type codes, read from element 0 of each mapMultiHurdleData entry.
	/// CreateFieldMultiHurdle splits them by range: below 100 are monsters, stones and gadgets, the
	/// 200s are ice bolts, the 300s clouds, the 400s tornado and fire, the 500s springs and the
	/// 600s big stones.
	/// </summary>
	public const int HURDLE_MON_SLEEP = 1;
	public const int HURDLE_MON = 3;
	public const int HURDLE_MON_LEFT = 9;
	public const int HURDLE_MON_RIGHT = 12;

	/// <summary>
	/// Big monster codes spawn only for characters whose bloodType is 8. Whatever the golden roll,
	/// they are always shown as "monster" or "normal", and they sit 310 higher and score 500.
	/// </summary>
	public const int HURDLE_BIG_MON_SLEEP = 21;
	public const int HURDLE_BIG_MON = 22;
	public const int HURDLE_BIG_MON_LEFT = 23;
	public const int HURDLE_BIG_MON_RIGHT = 24;

	/// <summary>
	/// A box stone also counts as ground. ManageMotion lifts the landing height to the stone's
	/// height plus BIGSTONE_HEIGHT.
	/// </summary>
	public const int HURDLE_BOX_STONE = 6;

	/// <summary>
	/// HURDLE_ODDCLOUD, HURDLE_CANNON and HURDLE_ACCEL are also in CreateFieldWingCoin's list of
	/// coin types that keep their own look instead of the character's.
	/// </summary>
	public const int HURDLE_ODDCLOUD = 51;
	public const int HURDLE_CANNON = 52;
	public const int HURDLE_RING = 54;
	public const int HURDLE_ACCEL = 53;
	public const int HURDLE_VOLTUP = 201;
	public const int HURDLE_VOLTDOWN = 202;
	public const int HURDLE_VOLTLEFT = 203;
	public const int HURDLE_CLOUD = 301;
	public const int HURDLE_FIRE = 401;
	public const int HURDLE_BIG_FIRE = 403;

	/// <summary>
	/// Code 402 spawns a tornado that moves. Code 4, below 100, spawns one from the same pool
	/// without SetTornadoMoving.
	/// </summary>
	public const int HURDLE_TORNADO = 402;
	/// <summary>
	/// HURDLE_SPRING spawns for every character. The super (510) and down (520) springs spawn only
	/// for bloodType 6.
	/// </summary>
	public const int HURDLE_SPRING = 501;
	public const int HURDLE_SPRING_SUP = 510;
	public const int HURDLE_SPRING_SDOWN = 520;

	/// <summary>
	/// Every code from 600 to 699 spawns a big stone, not just 601. DEGREE_SPEED is the x position
	/// given to the event wing coins in ManageGameData.
	/// </summary>
	public const int HURDLE_SPIN_STONE = 601;
	public const float DEGREE_SPEED = 1300f;

	/// <summary>
	/// Type names given to Hurdle.Init by CreateFieldMultiHurdle. Most of them are also the clip
	/// names those hurdles play.
	/// </summary>
	public const string MOVING_LEFT = "moving_left";
	public const string MOVING_RIGHT = "moving_right";
	public const string TORNADO = "tornado";
	public const string SPRING = "spring";
	public const string BIGDASH = "bigdash";
	public const string BIGJUMP = "bigjump";
	public const string ICEVOLT = "icevolt";
	public const string BIGICEVOLT = "icevolt_big";
	public const string ICEVOLT_LEFT = "icevolt_left";
	public const string BLOCKSTONE = "blockstone";
	public const string ACCELERATOR_START = "accelerator_01";
	public const string ACCELERATOR = "accelerator_02";
	public const string ACCELERATOR2 = "accelerator_03";
	public const string ACCELERATOR_END = "accelerator_04";
	public const string CANNON = "cannon";
	public const string RING = "item_ring_front";
	public const string RING_BACK = "item_ring_back";
	public const string icon_bomb = "icon_bomb";
	public const string snow = "snow";
	public const string icon_starball = "icon_starball";
	public const string icon_starball2 = "icon_starball2";
	public const string smallstone = "smallstone";
	public const string krakenBall = "krakenBall";
	public const string snow_boss = "snow_boss";
	public const string pop = "pop";
	public const string str_get = "get";
	public const string jump_air = "jump_air";
	public const string bigstone = "bigstone";
	public const string boss_snow = "boss_snow";

	/// <summary>
	/// Prefixes of monster clip names. They are joined to _monsterNumber and a suffix, so a golden
	/// standing monster with set 10 and code 3 plays "golden10_2".
	/// </summary>
	public const string gold = "gold";
	public const string golden = "golden";
	public const string monster = "monster";
	public const string normal = "normal";

	public const string Boss_Mace = "Boss_Mace";
	public const string boss_seacon = "SeaCon";
	public const string boss_poison2 = "poison2";
	public const string boss_poison2_0 = "poison_land_0";
	public const string boss_poison2_1 = "poison_land";
	public const string boss_poison_shot = "posison_shot";

	public const string SPR_COIN = "Coin_53";
	public const string normal0_damage = "normal0_damage";

	public const string empty = "empty";
	public const string CHAR = "CHAR";
	public const string S_SPRING = "S_SPRING";
	public const string SD_SPRING = "SD_SPRING";
	public const string icon_multi = "*";

	/// <summary>
	/// Added to a box stone's stored height to get its top. A stone entry at 220 makes the ground
	/// 350 for landing.
	/// </summary>
	private const int BIGSTONE_HEIGHT = 130;
	private const string item = "item";
	private const string end = "end";
	private const string start = "start";
	private const string middle = "middle";
	private const string landfront = "front";
	private const string landfront_brown = "landfront_brown";

	/// <summary>
	/// Set in Awake and returned by GetInstance. A second Main that awakes replaces it.
	/// </summary>
	public static Main instance;
	public c_tk2dGameCamera main2DCam;
	/// <summary>
	/// Background layers. changeBackground loads a texture only when there are more than two
	/// layers, and otherwise plays a "depth" clip on each one.
	/// </summary>
	public FieldObject[] bgObjects = new FieldObject[3];
	/// <summary>
	/// Land sprite pool. Init lays out all 30, but ManageMotion repositions only the first landsLen
	/// each frame. lands[12] is also the ground the land pet stands on.
	/// </summary>
	public Land[] lands = new Land[30];

	/// <summary>
	/// Set to -1.032 in Init and applied while the player is not dashing or descending. Pets,
	/// first-floor hurdles and big stones fall with 0.2 of it.
	/// </summary>
	private float gravityValue;
	/// <summary>
	/// True from Awake until Init and again from EndGame. Update returns early only while it is
	/// true and curvedMapData is empty.
	/// </summary>
	private bool isUpdateLock;

	private Xint _errorCount = 0;

	private const float _playerGapY = 0f;

	/// <summary>
	/// x of the left edge of the land row before scrolling, set to -120 in Init. The player's tile
	/// lookup subtracts it too, so land tiles and the player use the same origin.
	/// </summary>
	private int _marginX;

	/// <summary>
	/// Width of one map entry in distance units. Each frame ManageMotion places lands 79 apart,
	/// although Init lays them out 80 apart.
	/// </summary>
	public const int _tileWidth = 79;
	public Xint mapFullDataStartIndex = 0;
	public Xint mapStartIndex = 0;
	public Xint fulldataCount;
	/// <summary>
	/// Set by SetEndGame and read by Update, which then calls EndGame after that frame's logic and
	/// clears the flag.
	/// </summary>
	private bool _isEndGame;
	private string _targetEndAfterPageName;

	private int _backgroundType;

	/// <summary>
	/// Last positive map speed seen in play. Comparing it with GetNowSpeed each frame sets
	/// _isSpeedUp or _isSpeedDown.
	/// </summary>
	private float _lastNormalSpeed;

	/// <summary>
	/// _isSpeedUp also feeds _isChangeBackgroundColor in UpdateBackground.
	/// </summary>
	private bool _isSpeedUp;
	private bool _isSpeedDown;

	private bool _isChangeBackgroundColor;

	/// <summary>
	/// Event thresholds built in Init and used in order. bigStarEventDistanceIndex points at the
	/// next one, so at most one fires per frame.
	/// </summary>
	private float[] bigStarEventDistances;
	private int bigStarEventDistanceIndex;

	/// <summary>
	/// GameStart sets this to {1100}. Index 0 is the speed-up threshold, and the last entry plus 1
	/// (1101) is the speed key checkMapDataLength gives getDataAtSpeed outside adventure.
	/// </summary>
	public float[] speedLevels;
	/// <summary>
	/// GameStart clones advPanels[0] to add more panels, so the scene must provide at least one.
	/// </summary>
	public List<AdvertisePanel> advPanels;

	public string rollingMessage;

	/// <summary>
	/// The PlayerInfo captured by GameStart. The pet setup and player.Init read the equipped pets
	/// and character from it.
	/// </summary>
	public PlayerInfo startedGameData;

	public Player player;
	public AncientWeapon ancientGear;

	public PetSky petSky;
	public PetLand petLand;

	public Transform background;

	public GameObject spBackgroundPlane;

	/// <summary>
	/// Xfloat values. fever is raised by coin group payouts, and feverMax is recalculated in every
	/// Init from the accessory and fever bonuses.
	/// </summary>
	public Xfloat fever;
	public Xfloat feverMax;

	/// <summary>
	/// Run distance in internal units, ten times the displayed value, since GameData.SetDistance
	/// stores distance × 0.1. lastDistance holds the previous frame's value for crossing tests.
	/// </summary>
	public Xfloat distance;
	public Xfloat lastDistance;

	/// <summary>
	/// While true, distance does not advance. Init sets it false for the tutorial and true for the
	/// intro.
	/// </summary>
	public bool isRunLock;

	/// <summary>
	/// Cleared in ManageMotion once Time.time passes allKillingEndTime, which also hides
	/// allKillEffect.
	/// </summary>
	public Xbool2 isAllKilling = new Xbool2(false);

	public Xfloat allKillingEndTime = 0f;

	/// <summary>
	/// Scroll offset inside the current tile, in the range 0 to 78.99. ManageMotion subtracts it
	/// from every land tile's x.
	/// </summary>
	private float _localDistanceForTile;

	/// <summary>
	/// Init sets this to {210, 150, 90}. Only element 0 is read here, to place the first land row
	/// at y 200.
	/// </summary>
	private int[] _laneHors;
	private float _landingHor_standard;

	/// <summary>
	/// Per-tile flag telling whether the tile's footholds, items and hurdles have already spawned.
	/// It stays index-aligned with curvedMapData.
	/// </summary>
	public List<bool> isUseFieldItem;

	/// <summary>
	/// Parallel per-tile lists. In curvedMapData, element 0 is 1 for a slope half and 0 for flat,
	/// and element 1 is the height, with negative values for gaps and encoded moving tiles.
	/// curvedMapFootHoldData uses the same layout for footholds. Every append, insert and trim must
	/// touch all of these lists together.
	/// </summary>
	public List<float> mapSpeedData;
	public List<int[]> curvedMapData;
	public List<int[]> curvedMapFootHoldData;
	public List<int[]> mapItemData;
	public List<List<int[]>> mapMultiHurdleData;
	public List<int> mapMiddleData;

	/// <summary>
	/// Total entries trimmed from the front by RemoveRangeMap. Subtracting it turns an absolute
	/// tile index into a list index.
	/// </summary>
	public int _mapRemoveCount;

	public MouseTracker mouseTracker;
	public ItemStatusManager itemStatusManager_ori;
	/// <summary>
	/// Copies of itemStatusManager_ori. The itemStatusManager property reads the copy at
	/// itemStatusManagerIndex.
	/// </summary>
	private List<ItemStatusManager> itemStatusManagerList = new List<ItemStatusManager>();
	private int itemStatusManagerIndex;

	public IntroManager introManager;

	public TutorialManager tutorialManager;

	/// <summary>
	/// The list is empty until the first GameStart has filled it, so reading this earlier indexes
	/// an empty list.
	/// </summary>
	public ItemStatusManager itemStatusManager {
		get {
			return itemStatusManagerList[itemStatusManagerIndex];
		}
	}

	/// <summary>
	/// Object pools. ManageMotion steps each one with InitSearch, IsLeftNextObject and
	/// GetNextFieldObject, the Create methods take objects with GetNewObject, and Init and EndGame
	/// return all of them.
	/// </summary>
	public FieldCoinManager coinFieldManager;
	public FieldHurdleManager hurdle1fFieldManager;
	public FieldHurdleManager hurdle2fFieldManager;
	public FieldHurdleManager tornadoFieldManager;
	public FieldHurdleManager icevoltFieldManager;
	public FieldHurdleManager bigIcevoltFieldManager;
	public FieldFireballManager fireballFieldManager;
	public FieldCloudManager cloudFieldManager;
	public FieldEffectManager effectFieldManager;
	public Field3DEffectManager effect3DFieldManager;
	public FieldLabelManager labelFieldManager;
	public FieldBigstoneManager bigstoneFieldManager;
	public FieldBossManager bossManager;
	public FieldOddCloudManager oddCloudFieldManager;
	public FieldBossEffectManager effectBossManager;
	public FieldIceballManager iceballFieldManager;

	public SpeedManager speedManager;

	public Coin readyCoin;
	public Hurdle readyIcevolt;
	public Devil devil;
	public FieldObject effGetItem;
	public FieldBonusLabel bonusLabel;

	public GoldDragon goldDragon;

	public int playStatus;

	/// <summary>
	/// Thirty coin group slots. Nums counts the coins spawned in a group, Gets and GetScores track
	/// what was collected, Fails marks a broken group, and LastTime is when the group last got a
	/// coin. coinGroupNumIndex is the slot that new coins join.
	/// </summary>
	public int[] coinGroupNums;
	public int[] coinGroupGets;
	public int[] coinGroupGetScores;
	public bool[] coinGroupFails;
	public float[] coinGroupLastTime;
	public int coinGroupNumIndex;

	public FieldObject allKillEffect;

	/// <summary>
	/// Player and land pet shadows. An x or y of -1000 parks one off screen.
	/// </summary>
	public FieldSprite shadow;
	public FieldSprite shadow_pet;
	public LineRenderer[] lineRender;

	public UIButton touchBtn;

	/// <summary>
	/// Scratch vector reused for the right cloud position, so Update allocates nothing for it.
	/// </summary>
	private Vector3 vec3 = Vector3.zero;

	public MapDataList mapDataList;

	/// <summary>
	/// Counts of coins spawned per slot pair (0–1, 2–3, 4–5, 6–7) for moving the sky pet. All four
	/// reset whenever one reaches 2.
	/// </summary>
	private int[] _airCoinCount;

	public AudioSource audioSource;

	/// <summary>
	/// List indices, already reduced by _mapRemoveCount, of the tiles under the body's right and
	/// left edges. _playerLastStandingLevel is the ground height last landed on and is used to
	/// detect steps up or down.
	/// </summary>
	private int _playerMapNowIndex;
	private float _playerLastStandingLevel;
	private int _playerMapNowIndex_spare;

	public int skippedFrame;

	public DistanceBonusPanel disBonusPanel;
	public FriendPanel[] friendPanels;

	/// <summary>
	/// URLs of friends passed in this run. Its Count picks the friend bonus and is sent with the
	/// result.
	/// </summary>
	public List<string> passingFriendFaceUrls;

	/// <summary>
	/// Awake reads rightCloud.transform and its parent, so the scene must assign it.
	/// </summary>
	public GameObject rightCloud;
	private Transform tranRightCloud;
	private GameObject rightCloudParent;

	private float _tmpShadowDistanceScale;

	private float _tmpBackGroundDy;
	/// <summary>
	/// Stage and monster art set chosen in GameStartPreProcessing. They name the loaded asset sets
	/// ("sp_s3_land_" + stage) and appear in clip names such as "middle0_1".
	/// </summary>
	private int _stageNumber;
	private int _monsterNumber;

	/// <summary>
	/// Scratch heights for the landing test in ManageMotion. landY is the target ground, landY_min
	/// the lowest height that still lands this frame, landY_front the previous tile's height and
	/// landY_foothold the margin above a surface.
	/// </summary>
	private float landY;
	private float landY_min;
	private float landY_front;
	private float landY_foothold;

	private StringBuilder sb;

	public bool isIntro;

	[HideInInspector]
	public RUNTYPE m_runType;
	[HideInInspector]
	public int m_day = -1;
	[HideInInspector]
	public int m_difficult = -1;
	[HideInInspector]
	public int goalDistance;
	public FieldFlag flagStart;
	public FieldFlag flagGoal;
	/// <summary>
	/// Finish handling for adventure. makeFinish is set once the first finish block is inserted,
	/// FinishEndIndex is the absolute tile at which another block is added, and isGoal records that
	/// the goal ended the run.
	/// </summary>
	public bool makeFinish;
	public bool isGoal;
	private int FinishEndIndex;
	/// <summary>
	/// Added to distance for the land scroll offset and the background scroll. Init resets it to 0.
	/// </summary>
	private float readyDistance;
	private bool isMultiPlayReady;

	private float sendRelayDelay = 0.3f;

	/// <summary>
	/// Adventure map block keys, indexed by m_difficult. Difficulty 1 asks getDataAtSpeed for 1201.
	/// </summary>
	private int[] m_loopDistances = new int[] { 1101, 1201, 1301 };

	private Xbool2 isCompleteProcess = new Xbool2(true);

	/// <summary>
	/// Number of land tiles positioned each frame. The Insert methods also use it as the offset
	/// past the visible tiles.
	/// </summary>
	public int landsLen = 21;

	private Xfloat hurdleTypePercent = 0f;
	/// <summary>
	/// Pet golden-monster multiplier, re-read at the start of every CreateFieldMultiHurdle call.
	/// </summary>
	private Xfloat CreateFieldHurdle_goldenMonsterPercentMultiple = 0f;

	/// <summary>
	/// x is rewritten by UpdateBackground each time it runs, while y stays 158.
	/// </summary>
	private Vector3 _backgroundPosVector = new Vector3(0f, 158f, 0f);

	/// <summary>
	/// Player y at the end of the previous Update. The foothold crossing test compares against it.
	/// </summary>
	private float player_beforeY;
	private float _tmpNowSpeed;
	/// <summary>
	/// Offset of the body's right edge inside its tile, from 0 to 78.99. Values above 39.5 mean the
	/// edge is past the tile's midpoint.
	/// </summary>
	private float _localDistanceForTileWithPlayer;

	private Bounds currentBounds;

	/// <summary>
	/// Scratch references for the object most recently taken from each pool. tmp_Hurdle2 also
	/// carries the accelerator chain link from one tile to the next.
	/// </summary>
	private Coin tmp_Coin;
	private Hurdle tmp_Hurdle;
	private Hurdle tmp_Hurdle2;
	private Cloud tmp_Cloud;
	private Fireball tmp_Fireball;
	private Iceball tmp_Iceball;
	private OddCloud tmp_OddCloud;
	private Effect tmp_Effect;
	private Particle3D tmp_Particle3D;
	private FieldLabel tmp_FieldLabel;
	private BossParticleEffect tmp_BossParticle;
	private Bigstone tmp_Bigstone;

	/// <summary>
	/// Earliest Time.time at which checkMapDataLengthInFever may add data again.
	/// </summary>
	public float createNewMapDelayTime;

	/// <summary>
	/// Per-frame scratch state kept in fields. ManageMotion sets checkLandIndex and
	/// _localDistanceForTileWithPlayer before calling IsLandingFootHold, which reads them, so they
	/// must be computed first.
	/// </summary>
	private float shadowY;
	private string tileType;
	private int lastLandLevel;
	private bool isCreatedItem;
	private int tmpCoinGroupNumIndex;
	private float tmpBonusFever;
	private int checkLandIndex;
	private int checkLandIndex_spare;
	private int landData0;
	private int landData1;
	/// <summary>
	/// Sentinels: -1 means no ground was chosen, and -1000 means there is no front tile.
	/// </summary>
	private int landData = -1;
	private int landData_front = -1000;
	private int ManageMotion_tmpIndex;
	private float ManageMotion_tdx;
	/// <summary>
	/// Loop counters kept in fields, so a helper called inside a loop must not reuse that loop's
	/// counter. ManageMotion's tile loop uses i, while CreateFieldMultiHurdle, called inside it,
	/// uses j and _i.
	/// </summary>
	private int i;
	private int j;
	private float dist_ManageMotion;
	private float tdx_ManageMotion_1;
	private float tdx_ManageMotion_2;
	private int prevMapindex;
	private int mapDataCount;
	/// <summary>
	/// Parity latches for slope pairs. The land latch follows curvedMapData and the sky latch
	/// follows curvedMapFootHoldData.
	/// </summary>
	private bool landBaseOdd;
	private bool skyBaseOdd;
	[HideInInspector]
	public bool landOdd;
	private bool skyOdd;
	private bool mapOdd;
	/// <summary>
	/// Reset to -5 at the start of each ManageMotion and decremented for every item tile and every
	/// foothold effect, so later pieces sort in front.
	/// </summary>
	private int _zVal;
	private float tmpRotation;

	private int targetCoinIndex;
	/// <summary>
	/// Key into itemStatusManager.bigStarList for the coin group being spawned.
	/// </summary>
	private int bigstarindex;
	private float IsLandingFootHold_landY;
	private int tmpInt;
	private string hurdleType;
	/// <summary>
	/// The [type, height] hurdle entry being spawned. The accelerator flags are reset once per tile
	/// and stay true after any match on it.
	/// </summary>
	private int[] multiHurdleVal;
	private bool isPreAccel;
	private bool isAfterAccel;
	private int _i;
	private MapDataArray _tmpMapDataArray;

	/// <summary>
	/// Time-out warning state. startTime is taken in Init and timeOutLimit is in ticks.
	/// isCheckTimeOut keeps the warning to once per run, and timeoutReturn holds the time scale to
	/// restore.
	/// </summary>
	private float timeoutReturn;
	private bool isCheckTimeOut;
	private DateTime startTime;
	private TimeSpan ingTime;
	private long timeOutLimit;

	/// <summary>
	/// Run modes. They select map data, UI, music and which finish request GameOver sends.
	/// </summary>
	public enum RUNTYPE
	{
		CHAMPION,
		ADVENTURE,
		CLANS,
		NORMAL,
		EVENT,
		SUBDUE = 6,
		// The result popup's name for the champion run (the one with the rankings, the gold dragon's
		// treasure and the rank-up popup).
		CHAMPION_RANK = CHAMPION
	}

	// playStatus values by name: the tutorial, and the final fall that ends the run.
	public static class PLAYSTATUS
	{
		public const int TUTORIAL = STATUS_TUTORIAL;
		public const int DIE_TRY4 = STATUS_GAMEOVER;
	}

	// The status the run takes when the intro hands over to play.
	public enum GameStatus
	{
		MAIN = STATUS_PLAY
	}

	/// <summary>
	/// Returns the static instance, which is null before any Main has awoken.
	/// </summary>
	public static Main GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// Publishes the instance and puts the run into its locked, pre-load state. The right cloud
	/// references are cached here for Update.
	/// </summary>
	void Awake()
	{	
		instance = this;

		isUpdateLock = true;

		skippedFrame = 0;

		_backgroundType = 0;

		_isEndGame = false;

		passingFriendFaceUrls = new List<string>();

		if (spBackgroundPlane != null)
			spBackgroundPlane.gameObject.SetActive(false);

		GetInstance().m_runType = RUNTYPE.CHAMPION;
		tranRightCloud = rightCloud.transform;
		rightCloudParent = tranRightCloud.parent.gameObject;
	}

	/// <summary>
	/// The loading phase that Update is currently in.
	/// </summary>
	public E_STEP mGameStep
	{
		get
		{
			return m_eGameStep;
		}
	}

	/// <summary>
	/// Re-enabling the component sends loading back to its first phase. Update then does nothing
	/// until the asset callbacks reach GameStartPreProcessing1.
	/// </summary>
	void OnEnable()
	{
		m_eGameStep = E_STEP.eLoading1;
	}

	/// <summary>
	/// Starts a run. It sets up the UI, ads and item state, rebuilds the map lists, sets the pets
	/// and gear, and then starts the asynchronous asset chain. It returns before assets load, and
	/// Init runs later from Update.
	/// </summary>
	public void GameStart()
	{
		bonusLabel.gameObject.SetActive(false);

		CameraManager.GetInstance().SetResolutionAuto();

		// The icon option places the item ability panel on the left (x -330) or the right (x 630).
		if (Options.GetInstance().GetIcon())
		{
			UIManager.GetInstance().pnlUseItemAbillity.transform.localPosition = new Vector3(-330f, 35f, 30.9f);
		}
		else
		{
			UIManager.GetInstance().pnlUseItemAbillity.transform.localPosition = new Vector3(630f, 35f, 30.9f);
		}

		// Every existing panel is ended first, so panels left over from a longer previous list
		// stay ended. Init restarts only the ones marked isUse.
		for (int i = 0; i < advPanels.Count; i++)
		{
			advPanels[i].EndPanel();
		}

		if (lormevex.GAME_DATA.advList != null)
		{
			for (int i = 0; i < lormevex.GAME_DATA.advList.Length; i++)
			{
				// Grows the panel list by cloning the first panel so there is one per ad entry.
				if (i >= advPanels.Count)
				{
					advPanels.Add((AdvertisePanel)Instantiate(advPanels[0]));
					advPanels[i].transform.parent = advPanels[0].transform.parent;
				}

				advPanels[i].type = lormevex.GAME_DATA.advList[i].type;
				advPanels[i].text = lormevex.GAME_DATA.advList[i].text;
				advPanels[i].imgURL = lormevex.GAME_DATA.advList[i].imgUrl;
				advPanels[i].size = lormevex.GAME_DATA.advList[i].size;
				advPanels[i].distance = lormevex.GAME_DATA.advList[i].dist;
				
				advPanels[i].Init();
			}
		}

		speedLevels = new float[] { 1100f };

		// Clears the per-run GameData set before the data for this run is captured.
		GameData.ResetDataSet();

		// The ItemStatusManager copies are created only on the first run. The active one is the
		// last copy added.
		if(itemStatusManagerList.Count == 0)
		{
			for (int i = 0; i < UnityEngine.Random.Range(2, 5); i++)
			{
				ItemStatusManager newItemStatusManager = (ItemStatusManager)Instantiate(itemStatusManager_ori);
				newItemStatusManager.transform.parent = itemStatusManager_ori.transform.parent;
				itemStatusManagerList.Add(newItemStatusManager);
		
				itemStatusManagerIndex = itemStatusManagerList.Count - 1;
			}
		}

		// Runs the start-of-game reset on the active copy. The index is not changed after the
		// first run, so the same copy is reused.
		itemStatusManager.Init_GameStart();

		if (spBackgroundPlane != null)
			spBackgroundPlane.gameObject.SetActive(false);

		PerformanceManager.GetInstance().CheckRoot();

		// Performance level 1 limits repeated sounds to one per 0.1 s, and other levels to one per
		// 0.01 s.
		if (Options.staticPerformanceLevel == 1)
			SoundObject.limitPlayedTimeDelay = 0.1f;
		else
			SoundObject.limitPlayedTimeDelay = 0.01f;

		// The loading screen stays up until GameStartPerProcessing3. _isGamePreProcessing keeps
		// the main loop's speed block and game branch off until Init clears it.
		LoadingCameraManager.GetInstance().StartLoadingScreen(TextDatas.LOADING);
		_isGamePreProcessing = true;

		startedGameData = PlayerInfo.GetInstance();
		startedGameData.SetLastInfo();

		// New lists for each run, so map data from the previous run never carries over. They stay
		// empty until eLoading2 copies in the loaded blocks.
		curvedMapData = new List<int[]>();
		curvedMapFootHoldData = new List<int[]>();
		mapItemData = new List<int[]>();
		mapMultiHurdleData = new List<List<int[]>>();
		mapSpeedData = new List<float>();
		isUseFieldItem = new List<bool>();
		mapMiddleData = new List<int>();

		// Null pool objects are counted from zero again, giving each run its own limit of 5.
		_errorCount = 0;

		// Both pets are reset before this run's equipped pets are applied.
		SetPets();

		// The gear is shown only when an "M" ancient is equipped, its id is non-empty and its data
		// exists. Any other state hides it.
		if (lormevex.GAME_DATA.equippedAncients != null && lormevex.GAME_DATA.equippedAncients.ContainsKey("M") && !string.IsNullOrEmpty(lormevex.GAME_DATA.equippedAncients["M"]) && lormevex.GAME_DATA.ancientDatas.ContainsKey(lormevex.GAME_DATA.equippedAncients["M"]))
		{
			ancientGear.gameObject.SetActive(true);
			// Takes the number after the first underscore in the ancient's type as its animation
			// name.
			ancientGear.ChangeAnimation(int.Parse(lormevex.GAME_DATA.ancientDatas[lormevex.GAME_DATA.equippedAncients["M"]].type.Split('_')[1]).ToString());
			ancientGear.Init();
		}
		else
		{
			ancientGear.gameObject.SetActive(false);
		}

		// Passing true only in adventure lets adventure pick its day background. The other modes
		// take the random or clans choice.
		changeBackground(m_runType == RUNTYPE.ADVENTURE);

		// Begins the resource chain. Each callback raises assetLoadingStep, and the last one
		// switches Update to eLoading2.
		GameStartPreProcessing();

		// Adventure finish state is cleared, so CheckForAdventure will insert the first finish
		// block again.
		makeFinish = false;
		isGoal = false;
		FinishEndIndex = 0;

		// The fever UI is shown by default. It is then hidden in clans and on adventure days whose
		// character is not CHAR4.
		UIManager.GetInstance().feverNumberLabel.gameObject.SetActive(true);
		UIManager.GetInstance().feverGauge.transform.FindChild("Background").gameObject.SetActive(true);
		UIManager.GetInstance().feverGauge.foreground.gameObject.SetActive(true);
		if(m_runType == RUNTYPE.CLANS)
		{
			UIManager.GetInstance().feverNumberLabel.gameObject.SetActive(false);
			UIManager.GetInstance().feverGauge.transform.FindChild("Background").gameObject.SetActive(false);
			UIManager.GetInstance().feverGauge.foreground.gameObject.SetActive(false);
		}

		// Flags appear only in a real adventure run, meaning not the tutorial (tutorialStep 0) and
		// not a guest.
		if (m_runType == RUNTYPE.ADVENTURE && PlayerInfo.GetInstance().tutorialStep !=0 && !NetworkManager.isGuest)
		{
			flagGoal.gameObject.SetActive(true);
			flagStart.gameObject.SetActive(true);

			// Stage distance is in displayed units. The multiplier 10 converts it to internal
			// distance, which is compared after × 0.1.
			goalDistance = lormevex.GAME_DATA.stageLevelInfo[m_difficult].distance * 10;
			flagStart.Init(0);
			flagGoal.Init(goalDistance);

			// Only the CHAR4 day keeps fever visible in adventure. Init likewise gives that day a
			// 50000 distance bonus panel.
			if (PlayerInfo.GetInstance().TYPE_DAY_CHAR[m_day] != "CHAR4")
			{
				UIManager.GetInstance().feverNumberLabel.gameObject.SetActive(false);
				UIManager.GetInstance().feverGauge.transform.FindChild("Background").gameObject.SetActive(false);
				UIManager.GetInstance().feverGauge.foreground.gameObject.SetActive(false);
			}


		}
		else
		{
			flagGoal.gameObject.SetActive(false);
			flagStart.gameObject.SetActive(false);

			// Pushes flags far out of reach outside adventure.
			flagStart.Init(999999999);
			flagGoal.Init(999999999);
		}

		UICharAbilityDisplayer.instance.Reset ();

	}

	/// <summary>
	/// The land pet is set first, then the sky pet. Each is parked at y 1500 and made ready only if
	/// a pet of that kind is equipped.
	/// </summary>
	private void SetPets()
	{
		SetPetLand();
		SetPetSky();
	}

	/// <summary>
	/// Resets the land pet, parks it at y 1500 and marks it not ready. SetStartPet then readies it
	/// only when startedGameData has a land pet.
	/// </summary>
	public void SetPetLand()
	{
		petLand.Init();

		petLand.y = 1500;
		petLand.RenderPosition();

		petLand.isReady = false;
		petLand.StopAllParticleTails();

		if (startedGameData.pet != string.Empty)
		{
			SetStartPet(startedGameData.petData);
		}
	}

	/// <summary>
	/// Same reset for the sky pet, driven by the second pet slot.
	/// </summary>
	public void SetPetSky()
	{
		petSky.Init();

		petSky.y = 1500;
		petSky.RenderPosition();

		petSky.isReady = false;
		petSky.StopAllParticleTails();

		if (startedGameData.pet2 != string.Empty) {
			SetStartPet(startedGameData.petData2);
		}
	}


	/// <summary>
	/// Called with no argument, it does nothing in adventure, so only the adventure-aware call in
	/// GameStart changes the adventure background.
	/// </summary>
	public void changeBackground(bool isAdventure = false, int ranvalue=-1)
	{
		// A call without arguments returns here in adventure, so a mid-run call keeps the
		// adventure background.
		if (m_runType == RUNTYPE.ADVENTURE && isAdventure == false)
			return;

		// Integer Random.Range excludes the maximum, so the championship background is 1 to 7.
		int num = UnityEngine.Random.Range(1, 8);

		if(m_runType == RUNTYPE.ADVENTURE)
		{
			// Adventure uses background 10 + day + 1, so day 0 gives 11. Day 7 uses 22.
			num = 10 + (m_day + 1);
			if(m_day == 7)
			{
				num = 22;
			}
		}
		
		// Clans lets the boss UI switch to the clans type and replace num through the ref.
		if(m_runType == RUNTYPE.CLANS)
		{
			bossManager.ui.SetClansType();
			bossManager.ui.GetClansBackground(ref num);
		}
		
		

		// An explicit ranvalue overrides every choice above.
		if (ranvalue != -1)
			num = ranvalue;

		if (bgObjects.Length > 2)
		{
			// Loads "background_" + num asynchronously. OnLoadBackground then applies the texture
			// to all three layers.
			ResourceManager.GetInstance().SetLoadBackground(OnLoadBackground, "background_" + num);
		}
		else
		{
			int i = 0;
			// Without enough layers, a depth clip from 0 to 6 is played on each layer instead of
			// loading a texture.
			num = UnityEngine.Random.Range(0, 7);
			for (i = 0; i < bgObjects.Length; i++)
				bgObjects[i].ani.Play("depth" + num);
		}
	}

	/// <summary>
	/// All three layers share one material, so setting its texture once changes every layer.
	/// </summary>
	public void OnLoadBackground(Texture texture)
	{
		bgObjects[0].gameObject.renderer.sharedMaterial.mainTexture = texture;
		bgObjects[1].gameObject.renderer.sharedMaterial = bgObjects[0].gameObject.renderer.sharedMaterial;
		bgObjects[2].gameObject.renderer.sharedMaterial = bgObjects[0].gameObject.renderer.sharedMaterial;
	}
        
	/// <summary>
	/// Picks a random stage and monster art set. The snow event, adventure day and clans settings
	/// override it. Loading then chains monster, land and BGM callbacks, and each advances
	/// assetLoadingStep.
	/// </summary>
	private void GameStartPreProcessing()
	{
		// The tutorial keeps stage 0 and monster set 0. Other runs roll a stage from 0 to 2 and a
		// monster set from 10 to 12.
		_stageNumber = 0;
		_monsterNumber = 0;

		if (playStatus != Main.STATUS_TUTORIAL)
		{
			switch (UnityEngine.Random.Range(0, 3))
			{
				case 0:
					_stageNumber = 0;
					break;
				case 1:
					_stageNumber = 1;
					break;
				case 2:
					_stageNumber = 2;
					break;
			}
			
			// The snow event forces stage 5 but keeps the random monster set. Adventure and clans
			// may still override both below.
			if (PlayerInfo.GetInstance().isEventSnow)
				_stageNumber = 5;
			
			_monsterNumber = 10;
			switch (UnityEngine.Random.Range(0, 3))
			{
				case 0:
					_monsterNumber = 10;
					break;
				case 1:
					_monsterNumber = 11;
					break;
				case 2:
					_monsterNumber = 12;
					break;
			}
		}

		if (m_runType == RUNTYPE.ADVENTURE)
		{
			// Adventure monsters follow the day, so day 0 uses set 3. Day 7 uses stage 18 with
			// monster set 1.
			_monsterNumber = m_day + 3;
			
			switch(m_day)
			{
			case 0:
				_stageNumber = 11;
				break;
			case 1:
				_stageNumber = 12;
				break;
			case 2:
				_stageNumber = 13;
				break;
			case 3:
				_stageNumber =14;
				break;
			case 4:
				_stageNumber = 15;
				break;
			case 5:
				_stageNumber = 16;
				break;
			case 6:
				_stageNumber = 17;
				break;
			case 7:
				_stageNumber = 18;
				_monsterNumber = 1;
				break;
			}
		}
		
		// Clans lets the boss UI replace the stage number through the ref.
		if(m_runType == RUNTYPE.CLANS)
		{
			bossManager.ui.GetClansLands(ref _stageNumber);	
		}
		
		// The counter starts at 1, and InitMonster, InitSRC and InitBGM each add one. When it
		// reaches 4, GameStartPerProcessing2 moves on to map loading.
		LoadingCameraManager.GetInstance().assetLoadingStep = 1;
		ResourceManager.GetInstance().SetLoadMonster(InitMonster, "sp_s3_monster_" + _monsterNumber);
	}

	/// <summary>
	/// Monster callback. It keeps the animation library for hurdles and then asks for the land set,
	/// whose callback is InitSRC.
	/// </summary>
	public void InitMonster(tk2dSpriteAnimation ani)
	{
		LoadingCameraManager.GetInstance().assetLoadingStep++;
		ani.gameObject.SetActive(true);
		aniMonster = ani;
		ResourceManager.GetInstance().SetLoadLand(InitSRC, "sp_s3_land_" + _stageNumber);
	}

	/// <summary>
	/// Gives every land sprite the loaded library, so names such as "middle0_1" and "item0_1"
	/// resolve when ManageMotion plays them.
	/// </summary>
	public void InitLand(tk2dSpriteAnimation ani)
	{
		ani.gameObject.SetActive(true);

		for (int i = 0; i < lands.Length; i++)
		{
			lands[i].gameObject.GetComponent<tk2dAnimatedSprite>().anim = ani;
		}
	}

	public tk2dSpriteAnimation aniMonster;

	/// <summary>
	/// Land callback. It wires up the lands, destroys the previous run's play BGM so only one
	/// exists, and requests this run's music. Adventure day 0 asks for "bgm_adventure1".
	/// </summary>
	public void InitSRC(tk2dSpriteAnimation ani)
	{
		LoadingCameraManager.GetInstance().assetLoadingStep++;
		InitLand(ani);

		if (SoundManager.GetInstance().bgm_play != null)
			Destroy(SoundManager.GetInstance().bgm_play.gameObject);

		if (m_runType == RUNTYPE.ADVENTURE)
		{
			ResourceManager.GetInstance().SetLoadBGM(InitBGM, "bgm_adventure" + (m_day +1));
		}
		else
		{
			ResourceManager.GetInstance().SetLoadBGM(InitBGM, "bgm_championship");
		}
	}

	/// <summary>
	/// Final asset callback. It raises the counter to 4 and starts map loading.
	/// </summary>
	public void InitBGM(GameObject objBGM)
	{
		LoadingCameraManager.GetInstance().assetLoadingStep++;

		SetBGM(objBGM);

		GameStartPreProcessing1();
	}

	/// <summary>
	/// The loaded object is used as a template. A copy is instantiated next to the lobby BGM and
	/// becomes bgm_play.
	/// </summary>
	public void SetBGM(GameObject objBGM)
	{
		
		objBGM = (GameObject)Instantiate(objBGM);
		objBGM.transform.parent = SoundManager.GetInstance().bgm_lobby.transform.parent;
		SoundManager.GetInstance().bgm_play = objBGM.GetComponent<SoundObject>();
	}

	/// <summary>
	/// Number of map blocks that map loading must report before play can start. It stays 0 in the
	/// tutorial.
	/// </summary>
	public int m_nLoadMaxCount;
	private E_STEP m_eGameStep = E_STEP.eLoading1;

	private bool _isGamePreProcessing = false;

	private float _loadingProgressValue;

	/// <summary>
	/// Starts building map data. In the tutorial no blocks are requested, so step 2 waits only for
	/// getAllData to return a non-empty block.
	/// </summary>
	void GameStartPreProcessing1()
	{
		if (PlayerInfo.GetInstance().tutorialStep == 0 && !NetworkManager.isGuest)
		{
			MapDataArray _mda = mapDataList.getCurvedTutorialData();
			m_nLoadMaxCount = 0;
		}
		else
		{
			if(m_runType == RUNTYPE.ADVENTURE)
			{
				// Adventure must set its day and difficulty before LoadingMaxCount is asked how
				// many blocks to expect.
				mapDataList.setAdventrueMapData(m_day, m_difficult);
			}
			m_nLoadMaxCount = mapDataList.LoadingMaxCount(m_runType);
			mapDataList.startLoadingMakeMapData(m_runType);
		}
		
		m_eGameStep = E_STEP.eLoading2;
	}

	private float _rateLoading = 1;

	private void GameStartPerProcessing2()
	{
		_rateLoading =  1;
		
		if(m_runType == RUNTYPE.ADVENTURE)
		{
			 _rateLoading =  (0.1f);
		}
		
		// Polled once per frame until the loaded data is complete.
		MapDataArray _mda = mapDataList.getAllData();
		
		// The progress bar shows 5% per asset step until 4 steps are done, then 20% to 40% as map
		// blocks load. It waits until blocks are loaded and the data is not empty.
		if (LoadingCameraManager.GetInstance().assetLoadingStep < 4)
		{
			LoadingCameraManager.GetInstance().SetProgressBar(LoadingCameraManager.GetInstance().assetLoadingStep * 5);
		}
		else if (mapDataList.getNowLoadingCount() < m_nLoadMaxCount || _mda == null || _mda.curvedMapDatas.Count == 0)
		{
			// Maps block progress onto 20% to 40%. With 2 of 5 blocks loaded, the bar shows 2/5 ×
			// 20 + 20 = 28.
			LoadingCameraManager.GetInstance().SetProgressBar((float)mapDataList.getNowLoadingCount()/(float)(m_nLoadMaxCount ) * 20 + 20);
		}
		else
		{
			// Copies the loaded blocks into this run's parallel lists, in the same order for every
			// list, so a single index addresses one tile in all of them.
			mapSpeedData.AddRange(_mda.mapSpeedDatas);
			curvedMapData.AddRange(_mda.curvedMapDatas);
			curvedMapFootHoldData.AddRange(_mda.curvedFootHoldDatas);
			mapItemData.AddRange(_mda.mapItemDatas);
			mapMultiHurdleData.AddRange(_mda.mapMultiHurdleDatas);

			// Randomly picks middle tile art from 0 to 2 for each tile.
			while (isUseFieldItem.Count < curvedMapData.Count)
			{
				isUseFieldItem.Add(false);
				mapMiddleData.Add(UnityEngine.Random.Range(0, 3));
			}

			m_eGameStep = E_STEP.eLoading3;
		}
	}

	/// <summary>
	/// Switches to eGame before Init, so the next Update runs the game loop. Assets unused after
	/// loading are released and garbage is collected before play.
	/// </summary>
	public void GameStartPerProcessing3()
	{
		m_eGameStep = E_STEP.eGame;
		LoadingCameraManager.GetInstance().SetProgressBar(100);
		Init();

		LoadingCameraManager.GetInstance().EndLoadingScreen();

		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	public void ChangeStatus(int status)
	{
		playStatus = status;
	}

	/// <summary>
	/// Ratchet state for GetNowSpeed's map speed. It is cleared in Init, so each run starts from
	/// the first map speed.
	/// </summary>
	float _tmpGetLastSpeed = 0;
	float _tmpGetLastSpeedMax = 0;
	/// <summary>
	/// Resets everything for play once map data is loaded: status, GameData, UI, pools, counters,
	/// player, land row, items, touch handling, mode-specific UI and event thresholds. It must run
	/// after GameStartPerProcessing2 has filled the map lists.
	/// </summary>
	public void Init()
	{
		// Any system popup left open from loading is closed before play.
		if (UISystemPopup.IsClosed() == false)
			UISystemPopup.GetInstance().Close();
		
		_isGamePreProcessing = false;
		_tmpGetLastSpeed = 0;
		_tmpGetLastSpeedMax = 0;
		// tutorialStep 0 means the tutorial has not been done, so the run starts in the tutorial
		// status instead of the intro.
		if (PlayerInfo.GetInstance().tutorialStep == 0)
		{
			ChangeStatus(STATUS_TUTORIAL);
		}
		else
		{
			ChangeStatus(STATUS_INTRO);
		}

		PlayerInfo.GetInstance().ResetGameStartingStatus();

		// GameData is reset in two stages, prework first.
		GameData.Reset_prework();

		GameData.Reset();

		// Riding RIDE4 turns on the GameData money bonus for the run.
		if(PlayerInfo.GetInstance().nowPlayingVehicle == "RIDE4")
		{
			GameData.isMoneyBonus = true;

		}

		UIManager.GetInstance().InitInGame();
		// Returns every pooled object from the previous run before anything is spawned.
		coinFieldManager.RemoveAllUsingObjectsFromMemory();
		hurdle1fFieldManager.RemoveAllUsingObjectsFromMemory();
		hurdle2fFieldManager.RemoveAllUsingObjectsFromMemory();
		tornadoFieldManager.RemoveAllUsingObjectsFromMemory();
		fireballFieldManager.RemoveAllUsingObjectsFromMemory();
		icevoltFieldManager.RemoveAllUsingObjectsFromMemory();
		bigIcevoltFieldManager.RemoveAllUsingObjectsFromMemory();
		effectFieldManager.RemoveAllUsingObjectsFromMemory();
		effect3DFieldManager.RemoveAllUsingObjectsFromMemory();
		labelFieldManager.RemoveAllUsingObjectsFromMemory();
		cloudFieldManager.RemoveAllUsingObjectsFromMemory();
		bigstoneFieldManager.RemoveAllUsingObjectsFromMemory();
		oddCloudFieldManager.RemoveAllUsingObjectsFromMemory();
		effectBossManager.RemoveAllUsingObjectsFromMemory();
		iceballFieldManager.RemoveAllUsingObjectsFromMemory();

		_isChangeBackgroundColor = false;
		_isEndGame = false;

		isAllKilling.Set(false);

		skippedFrame = 0;
		gravityValue = -1.032f;

		// Distance and fever start from zero. Distance stays there through the intro while
		// isRunLock is set.
		distance = 0;
		readyDistance = 0;
		isMultiPlayReady = false;
		fever = 0f;

		feverMax = 800f;
		// Fever max shrinks by the accessory and fever bonus percentages. A 10 + 5 bonus gives 800
		// × 0.85 = 680.
		feverMax = (Xfloat)((float)feverMax * (1f - (((float)PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA().feverGaugeaMinus
			+ PlayerInfo.GetInstance().GetFeverBonus()
			) * 0.01f)));

		_marginX = -120;

		// The map lists were rebuilt in GameStart, so absolute and list indices both start at 0
		// with nothing trimmed.
		mapFullDataStartIndex = 0;
		mapStartIndex = 0;

		_mapRemoveCount = 0;

		_lastNormalSpeed = 0;

		_laneHors = new int[] { 210, 150, 90 };
		_landingHor_standard = 240f;

        _airCoinCount = new int[4];

        // Thirty coin group slots, all cleared. Slot 0 is the first group.
        coinGroupNums = new int[30];
        coinGroupGets = new int[30];
        coinGroupGetScores = new int[30];
		coinGroupLastTime = new float[30];
		coinGroupFails = new bool[30];
		coinGroupNumIndex = 0;

		_playerLastStandingLevel = 0;

		player.Init(startedGameData);

		// x starts equal to baseX, so no drift happens at the start. y 200 matches the first land
		// row at _laneHors[0] - 10.
		player.x = 530f;
		player.y = 200f;
		player_beforeY = player.y;

		player.baseX = 530f;

		bossManager.GameStart();
		UIManager.GetInstance().panelScore.Init();

		player.RenderPosition();

        if (player.sash0 != null)
        {
            player.sash0.Init(player);
        }

		// Background layers start at full white.
		for (int i = 0; i < bgObjects.Length; i++)
		{
			bgObjects[i].colorR = 1f;
			bgObjects[i].colorG = 1f;
			bgObjects[i].colorB = 1f;
			bgObjects[i].RenderColor();
		}

		// The land pet's shadow starts off screen until ManageMotion positions it.
		shadow_pet.x = -1000f;
		shadow_pet.y = -1000f;
		shadow_pet.RenderPosition();

		// Unlocks Update's early return now that map data exists.
		isUpdateLock = false;

		// Reads mapMiddleData up to index mapStartIndex + 30, so at least 31 entries must be
		// loaded. The boss UI may change each tile's art.
		for (int i = 0; i < lands.Length; i++)
		{
			// Lays the first tiles out 80 units apart starting at -20. ManageMotion repositions
			// them on its first frame.
			lands[i].ani.Play("middle" + _stageNumber + "_" + mapMiddleData[mapStartIndex + i + 1]);
			lands[i].SetPos(-20 + i * 80, _laneHors[0] - 10);
			bossManager.ui.SetLandInit(ref lands[i]);
		}

		devil.Init();

		// The start shield count is stored and also added to GameData.number_ShieldNum.
		itemStatusManager.Init_SelectIndex();
		itemStatusManager.Init();
		itemStatusManager.readyShieldNum = PlayerInfo.GetInstance().GetStartShieldNum();
		GameData.number_ShieldNum += itemStatusManager.readyShieldNum;
		
		EffectManager.GetInstance().EndAllEffects();

		// Unsubscribing first keeps repeated Init calls from stacking handlers.
		UIEventListener.Get(touchBtn.gameObject).onPress -= OnTouch;
		UIEventListener.Get(touchBtn.gameObject).onPress += OnTouch;

		// The tutorial hides distance, speed and equipment UI and leaves the run unlocked for the
		// tutorial manager.
		if (PlayerInfo.GetInstance().tutorialStep == 0 && !NetworkManager.isGuest )
		{
			isRunLock = false;
			tutorialManager.talkLabel.gameObject.SetActive(true);
			tutorialManager.Init();
			
			UIManager.GetInstance().distanceLabel.gameObject.SetActive(false);
			UIManager.GetInstance().speedGauge.gameObject.SetActive(false);
			UIManager.GetInstance().speedGauge2.gameObject.SetActive(false);
			UIManager.GetInstance().spAccessory.transform.parent.parent.gameObject.SetActive(false);
			UIManager.GetInstance().spRuneStone.transform.parent.parent.gameObject.SetActive(false);
			UIManager.GetInstance().spMagicweapon.transform.parent.parent.gameObject.SetActive(false);
			PlayUIPositionManager.GetInstance().spDifficult.gameObject.SetActive(false);
		}
		else
		{
			UIManager.GetInstance().distanceLabel.gameObject.SetActive(true);
			UIManager.GetInstance().speedGauge.gameObject.SetActive(true);
			
			UIManager.GetInstance().goldBonus.gameObject.SetActive(false);
			tutorialManager.pnlTalkBack.SetActive(false);
			tutorialManager.finger.gameObject.SetActive(false);

			// Intro runs start with distance frozen and the intro manager set up. The distance
			// label sits at x 416, which adventure moves to 447 below.
			isRunLock = true;
			tutorialManager.talkLabel.gameObject.SetActive(false);
			introManager.Init();
			UIManager.GetInstance().distanceLabel.transform.localPosition = new Vector3(416f, 558f, 1066f);
			UIManager.GetInstance().spAccessory.transform.parent.parent.gameObject.SetActive(true);
			UIManager.GetInstance().spRuneStone.transform.parent.parent.gameObject.SetActive(true);
		}


		UIManager uiMgr = UIManager.GetInstance();
		uiMgr.InitGamePlayUI();

		if (PlayerInfo.GetInstance().tutorialStep == 0 && !NetworkManager.isGuest)
		{
		}
		else
		{
			switch (m_runType)
			{
				case RUNTYPE.CLANS :
					uiMgr.speedGauge.gameObject.SetActive(false);
					uiMgr.speedGauge2.gameObject.SetActive(false);
					PlayUIPositionManager.GetInstance().spDifficult.gameObject.SetActive(false);
					uiMgr.distanceLabel.gameObject.SetActive(false);
					break;
				case RUNTYPE.ADVENTURE:
					uiMgr.distanceLabel.gameObject.SetActive(true);
					uiMgr.speedGauge.gameObject.SetActive(false);
					uiMgr.speedGauge2.gameObject.SetActive(false);
					PlayUIPositionManager.GetInstance().spDifficult.gameObject.SetActive(true);
					PlayUIPositionManager.GetInstance().spDifficult.spriteName = "img_difficulty_0" + (m_difficult + 1);
					uiMgr.distanceLabel.transform.localPosition = new Vector3(447f, uiMgr.distanceLabel.transform.localPosition.y, uiMgr.distanceLabel.transform.localPosition.z);
					break;
				default:
					uiMgr.distanceLabel.gameObject.SetActive(true);
					uiMgr.speedGauge.gameObject.SetActive(true);
					PlayUIPositionManager.GetInstance().spDifficult.gameObject.SetActive(false);
					uiMgr.distanceLabel.transform.localPosition = new Vector3(416f, uiMgr.distanceLabel.transform.localPosition.y, uiMgr.distanceLabel.transform.localPosition.z); 
					break;
			}
		}

		// The gold panel shows only in championship runs that are not vehicle trials.
		UIManager.GetInstance().pnlGold.SetActive( m_runType == RUNTYPE.CHAMPION && PlayerInfo.GetInstance().IsPlayVehicleExperience() == false);

		goldDragon.Init();

		speedManager.Init();

        PlayerInfo.GetInstance().fossilDataDic.InitFossilScore();

		// Friend panels start idle and no friends have been passed yet.
		passingFriendFaceUrls.Clear();
		for (int i = 0; i < friendPanels.Length; i++)
			friendPanels[i].isStart = false;

		// Outside try mode, friend panels are hidden and a distance bonus panel is prepared: 50000
		// for the CHAR4 adventure day and 100000 for the other non-clans runs. Clans gets none.
		if (PlayerInfo.GetInstance().isTry == false)
		{

			for (int i = 0; i < friendPanels.Length; i++)
				friendPanels[i].gameObject.SetActive(false);

			if (m_runType == RUNTYPE.ADVENTURE && PlayerInfo.GetInstance().TYPE_DAY_CHAR[m_day] == "CHAR4")
			{
					disBonusPanel.init(50000);
			}else
			{
				if (m_runType != RUNTYPE.CLANS)
					disBonusPanel.init(100000);
			}
		}

		for (int i = 0; i < advPanels.Count; i++)
		{
			if (advPanels[i].isUse)
				advPanels[i].StartPanel();
		}
		
		bigStarEventDistances = null;
		bigStarEventDistanceIndex = 0;
		if (PlayerInfo.GetInstance().isBigStarEvent)
		{
			// Big star distances are in internal units. Unused slots stay 0, which distance can
			// never cross again, so they never fire.
			bigStarEventDistances = new float[5];
			if (PlayerInfo.GetInstance().isEventNewyear || PlayerInfo.GetInstance().isTaegukgi || PlayerInfo.GetInstance().isEventTree || PlayerInfo.GetInstance().isEventAge || PlayerInfo.GetInstance().isEventSummer || PlayerInfo.GetInstance().isEventIceflakes)
			{
				if(m_runType == RUNTYPE.CLANS)
				{
					// Clans runs are shorter, so their two event stars come earlier, around 35000
					// and 70000.
					bigStarEventDistances[0] = UnityEngine.Random.Range(35000f, 36000f);
					bigStarEventDistances[1] = UnityEngine.Random.Range(70000f, 71000f);
				}
				else
				{
					bigStarEventDistances[0] = UnityEngine.Random.Range(70000f, 105000f);
					bigStarEventDistances[1] = UnityEngine.Random.Range(110000f, 145000f);
				}
			}
			else
			{
				// Without a listed event, five stars are spread from 120000 to 410000.
				bigStarEventDistances[0] = UnityEngine.Random.Range(120000f, 145000f);
				bigStarEventDistances[1] = UnityEngine.Random.Range(160000f, 170000f);
				bigStarEventDistances[2] = UnityEngine.Random.Range(200000f, 210000f);
				bigStarEventDistances[3] = UnityEngine.Random.Range(300000f, 310000f);
				bigStarEventDistances[4] = UnityEngine.Random.Range(400000f, 410000f);
			}
		}

		petSky.ani.Play("run");
		petLand.ani.Play("run");

		// Landing indices start at 0. ManageMotion skips the landing logic while either index is
		// 0.
		landData0 = 0;
		landData1 = 0;
		checkLandIndex_spare = 0;
		checkLandIndex = 0;
		_playerMapNowIndex = 0;
		_playerMapNowIndex_spare = 0;
		
		// Starts the play-time warning clock.
		CheckStartTimeOutAlarm();
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	/// <summary>
	/// Sky pets get particle tails by code on the highest performance level. Revive-capable pets
	/// add tail 10. Land pets start below the screen and drop in.
	/// </summary>
	private void SetStartPet(PetData petData_p)
	{
		// With no pet data, the pet stays not ready, as SetPetLand and SetPetSky left it.
		if (petData_p == null)
		{
			return;
		}
		
		if (petData_p.isSky)
		{
			// Set only by the PET_L_012 case below.
			bool isStarterPetOrEquipVoucher = false;

			petSky.isReady = true;

			petSky.nowPetData = petData_p;

			petSky.ChangeAnimation(petData_p.code);
			// Revive, shield and fall-revive counts are copied from the pet data onto the pet
			// object.
			petSky.reviveFromLeftFallNum = petData_p.reviveFromLeftFallNum;
			petSky.reviveFromDownFallNum = petData_p.reviveFromDownFallNum;

			petSky.addShieldNum = petData_p.addShieldNum;
			petSky.reviveNum = petData_p.reviveNum;

			if (Options.staticPerformanceLevel == 3)
			{
				// Pets of type "R" get one fixed tail whatever their code: 2 for sky pets and 3
				// for land pets.
				if (petData_p.type == "R")
				{
					petSky.PlayParticleTail(2);
				}
				else
				{
					// Codes not listed get no code-specific tail, and they may still get the
					// revive tail below.
					switch (petData_p.code)
					{
						case "PET_S_001":
							petSky.PlayParticleTail(0);
							break;
						case "PET_S_002":
							petSky.PlayParticleTail(1);
							break;
						case "PET_N_026":
							petSky.PlayParticleTail(3);
							break;
						case "PET_L_001":
							petSky.PlayParticleTail(5);
							break;
						case "PET_L_002":
							petSky.PlayParticleTail(6);
							break;
						case "PET_L_003":
							petSky.PlayParticleTail(7);
							break;
						case "PET_L_007":
							petSky.PlayParticleTail(8);
							break;
						case "PET_S_006":
							petSky.PlayParticleTail(9);
							break;
						case "PET_L_009":
							petSky.PlayParticleTail(11);
							break;
						case "PET_S_008":
							petSky.PlayParticleTail(12);
							break;
						case "PET_S_010":
							petSky.PlayParticleTail(13);
							break;
						case "PET_L_012":
							petSky.PlayParticleTail(14);
							isStarterPetOrEquipVoucher = true;
							break;
						case "PET_P_001":
							petSky.PlayParticleTail(15);
							break;
						case "PET_P_002":
							petSky.PlayParticleTail(16);
							break;
						case "PET_P_003":
							petSky.PlayParticleTail(17);
							break;
						case "PET_X_004":
							petSky.PlayParticleTail(18);
							break;
						case "PET_P_007":
							petSky.PlayParticleTail(19);
							break;
						case "PET_L_014":
							petSky.PlayParticleTail(20);
							break;
						case "PET_M_005":
							petSky.PlayParticleTail(21);
							break;
						case "PET_M_006":
							petSky.PlayParticleTail(22);
							break;
						case "PET_M_007":
							petSky.PlayParticleTail(23);
							break;
						case "PET_M_008":
							petSky.PlayParticleTail(24);
							break;
						case "PET_X_008":
						case "PET_M_009":
							petSky.PlayParticleTail(25);
							break;
						case "PET_X_006":
						case "PET_M_011":
						case "PET_X_010":
							petSky.PlayParticleTail(26);
							break;
						case "PET_X_007":
							petSky.PlayParticleTail(29);
							break;
						case "PET_U_001":
							petSky.PlayParticleTail(30);
							break;
						case "PET_U_002":
							petSky.PlayParticleTail(31);
							break;
						case "PET_U_003":
							petSky.PlayParticleTail(32);
							break;
						case "PET_U_004":
							petSky.PlayParticleTail(33);
							break;
						case "PET_U_005":
							petSky.PlayParticleTail(34);
							break;
						case "PET_U_006":
							petSky.PlayParticleTail(35);
							break;
						case "PET_U_007":
							petSky.PlayParticleTail(36);
							break;
						case "PET_U_016":
							petSky.PlayParticleTail(25);
							break;
					}
				}

				// The revive tail is added on top of any other tail, including the "R" type tail.
				if (petSky.nowPetData.reviveFromDownFallNum > 0 || petSky.nowPetData.reviveFromLeftFallNum > 0 || petSky.nowPetData.reviveNum > 0)
				{
					petSky.PlayParticleTail(10);
				}
			}
			
			// Only the pet flagged in the switch plays the "pet_sky" animation.
			if (isStarterPetOrEquipVoucher)
				((Animation)petSky.GetComponent("Animation")).Play("pet_sky");
			else
				((Animation)petSky.GetComponent("Animation")).Play("stop");
		}
		else
		{
			petLand.isReady = true;
			petLand.nowPetData = petData_p;

			petLand.ChangeAnimation(petData_p.code);
			// The land pet is put at y -1500 and sent into a jump.
			petLand.y = -1500f;
			petLand.RenderPosition();
			petLand.Jump(true);
			petLand.reviveFromLeftFallNum = petData_p.reviveFromLeftFallNum;
			petLand.reviveFromDownFallNum = petData_p.reviveFromDownFallNum;

			petLand.addShieldNum = petData_p.addShieldNum;
			petLand.reviveNum = petData_p.reviveNum;

			if (Options.staticPerformanceLevel == 3)
			{
				if (petData_p.type == "R")
				{
					petLand.PlayParticleTail(3);
				}
				else
				{
					switch (petData_p.code)
					{
						case "PET_S_003":
						case "PET_X_003":
							petLand.PlayParticleTail(0);
							break;
						case "PET_M_014":
						case "PET_S_004":
							petLand.PlayParticleTail(1);
							break;
						case "PET_S_005":
							petLand.PlayParticleTail(2);
							break;
						case "PET_L_004":
							petLand.PlayParticleTail(4);
							break;
						case "PET_L_005":
							petLand.PlayParticleTail(5);
							break;
						case "PET_X_005":
						case "PET_L_006":
						case "PET_X_002":
							petLand.PlayParticleTail(6);
							break;
						case "PET_S_007":
							petLand.PlayParticleTail(7);
							break;
						case "PET_S_008":
							petLand.PlayParticleTail(8);
							break;
						case "PET_X_001":
							petLand.PlayParticleTail(9);
							break;
						case "PET_L_008":
						case "PET_P_006":
							petLand.PlayParticleTail(11);
							break;
						case "PET_L_010":
						case "PET_P_008":
							petLand.PlayParticleTail(12);
							break;
						case "PET_S_009":
							petLand.PlayParticleTail(13);
							break;
						case "PET_X_009":
						case "PET_L_011":
							petLand.PlayParticleTail(14);
							break;
						case "PET_P_004":
							petLand.PlayParticleTail(15);
							break;
						case "PET_P_005":
							petLand.PlayParticleTail(16);
							break;
						case "PET_L_013":
							petLand.PlayParticleTail(17);
							break;
						case "PET_M_001":
							petLand.PlayParticleTail(18);
							break;
						case "PET_M_002":
							petLand.PlayParticleTail(19);
							break;
						case "PET_M_003":
							petLand.PlayParticleTail(20);
							break;
						case "PET_M_004":
							petLand.PlayParticleTail(21);
							break;
						case "PET_M_010":
							petLand.PlayParticleTail(22);
							break;
						case "PET_U_008":
							petLand.PlayParticleTail(28);
							break;
						case "PET_U_009":
							petLand.PlayParticleTail(27);
							break;
						case "PET_U_010":
							petLand.PlayParticleTail(24);
							break;
						case "PET_U_011":
							petLand.PlayParticleTail(23);
							break;
						case "PET_U_012":
							// This pet uses PlayGoTail instead of a particle tail.
							petLand.PlayGoTail(1);
							break;
						case "PET_U_013":
							petLand.PlayParticleTail(25);
							break;
						case "PET_U_014":
							petLand.PlayParticleTail(26);
							break;
						case "PET_U_015":
							petLand.PlayParticleTail(22);
							break;
					}
				}

				if (petLand.nowPetData.reviveFromDownFallNum > 0 || petLand.nowPetData.reviveFromLeftFallNum > 0 || petLand.nowPetData.reviveNum > 0)
				{
					petLand.PlayParticleTail(10);
				}
			}
		}
	}

	/// <summary>
	/// Sets speedLast to the first speed level before the start items run. A first play frame at
	/// baseSpeed 1100 then reports no speed change.
	/// </summary>
	public void CheckStartItems()
	{
		player.speedLast = speedLevels[0];

		StartCoroutine(DoStartItems());
	}

	public int GetStageNum()
	{
		return _stageNumber;
	}
	
	public void SetStageNum(int value)
	{
		_stageNumber = value;
	}

	/// <summary>
	/// Waits 0.1 s before applying start items. Adventure and clans skip the start dash, but the
	/// start shield still applies.
	/// </summary>
	IEnumerator DoStartItems()
	{
		// Start items are applied 0.1 s later from a coroutine, not in the same frame.
		yield return new WaitForSeconds(0.1f);

		PlayerInfo startedInfo = PlayerInfo.GetInstance();

			if(m_runType == RUNTYPE.ADVENTURE || m_runType == RUNTYPE.CLANS)
			{
				//skip start item
			}

			else if (startedInfo.GetCharacterAbillity_playing().charAbillity_startdash == true)
			{
				PlayerInfo.GetInstance().WriteLog("ITEM_STARTDASH", GameData.GetDistance());

				// The start dash puts distance back to 0 and runs the booster for 60, with a
				// horizontal camera shake of 3.75 s plus any pet start-dash time.
				itemStatusManager.isStartBooster = true;
				player.isStartBoosting.Set(true);
				distance = 0;
				itemStatusManager.StartBoosterItem(60f, false);
				CameraManager.GetInstance().StartEarthquake(3.75f + player.GetPetStartDashAddTime(), 5f, "H");

				// Dash length is the character's start-dash distance plus the pet bonus.
				player.startDashDistance = startedInfo.GetCharacterAbillity_playing().charAbillity_startdashDistance + GameData.getPetStartDash();
			}

			// The start shield applies in every mode, adventure and clans included.
			if (startedInfo.GetStartShieldNum() > 0)
			{
				itemStatusManager.StartShieldItem();
			}

		// Marks the intro as over and sets the ride item tutorial guide's stop step.
		isIntro = false;
		UISystemPopup.GetInstance().popupTutorialGuide.SetStopStep(UIPopupTutorialGuide.TYPE_RIDE_ITEM, 0.1f);
	}

	void Update()
	{
		// Loading runs one step per frame. Step 1 waits on asset callbacks, step 2 polls map
		// loading, and step 3 finishes setup.
		if (m_eGameStep == E_STEP.eLoading1)
			return;

		if (m_eGameStep == E_STEP.eLoading2)
		{
			GameStartPerProcessing2();
			return;
		}

		if (m_eGameStep == E_STEP.eLoading3)
		{
			GameStartPerProcessing3();
			return;
		}

		// Trimming happens before the frame's game logic, so all indices used this frame already
		// reflect the trim.
		RemoveRangeMap(100);
		
		// The game branch runs only after Init. Before that _isGamePreProcessing is true.
		if (player != null && _isGamePreProcessing == false && curvedMapData != null)
		{
			// Locked after EndGame, and also before Init has loaded any map data.
			if (isUpdateLock == true && curvedMapData.Count == 0)
			{
				return;
			}

			// During the intro and the tutorial the player clip runs at 20 fps, and each manager
			// advances its script before the usual data and motion steps.
			if (playStatus == STATUS_INTRO)
			{
				if(player.ani.CurrentClip != null)
				player.ani.CurrentClip.fps = 20;
				introManager.ManageIntroStory();
			}
			else if(playStatus == STATUS_TUTORIAL)
			{
				if(player.ani.CurrentClip != null)
				player.ani.CurrentClip.fps = 20;
				tutorialManager.ManageTutorialStep();	
			}
			// ManageGameData must run before ManageMotion. It advances distance and recomputes the
			// tile indices that ManageMotion reads.
			ManageGameData();
			ManageMotion();
			// Only adventure checks for the goal.
			if (m_runType == RUNTYPE.ADVENTURE)
				CheckForAdventure();

			CameraManager.GetInstance().UpdateCamera();
			CheckTimeOutAlarm();

			bossManager.ui.UpdateEnv();
			speedManager.UpdateSpeed();

			if (_isEndGame)
			{
				EndGame();
			}
		}

		// Recorded after the frame's motion, so the next frame's foothold crossing test compares
		// against this height.
		player_beforeY = player.y;

		// The right cloud slides left by 10 units per second until it reaches
		// speedManager.cloud_dis, and then stops moving. From 165 to 100 takes 6.5 s.
		if (rightCloud == null || speedManager.cloudLV == 0)
			return;
		

		if(!rightCloudParent.activeSelf)
			rightCloudParent.SetActive(true);

		if(tranRightCloud.localPosition.x == speedManager.cloud_dis)
			return;

		vec3.x = tranRightCloud.localPosition.x-Time.smoothDeltaTime * 10f;
		vec3.y = 2f;
		vec3.z = 503f;

		if(vec3.x < speedManager.cloud_dis)
			vec3.x = speedManager.cloud_dis;
		tranRightCloud.localPosition = vec3;
	}

	/// <summary>
	/// Puts the right cloud back at x 165 and hides it until Update shows it again.
	/// </summary>
	public void InitRightCloud()
	{
		vec3.x = 165f;
		vec3.y = 2f;
		vec3.z = 503f;
		tranRightCloud.localPosition = vec3;
		rightCloudParent.SetActive(false);
	}

	/// <summary>
	/// Ends the run without moving to a particular menu page.
	/// </summary>
	public void SetEndGame()
	{
		SetEndGame(null);
	}

	/// <summary>
	/// Ends the run. Pets and the vehicle are returned, trial data is restored and saved, and the
	/// menu page is chosen. The pools are cleared later, by EndGame on a following Update.
	/// </summary>
	public void SetEndGame(string targetPageName_p)
	{
		SceneManager.GetInstance().ReturnPets();
		bossManager.ReturnVehicle();

		DeleteStartTimeOutAlarm();

		// Adventure setup and vehicle trials restore the player's real data before saving.
		if (SceneManager.GetInstance().isAdventureSet)
		{
			SceneManager.GetInstance().isAdventureSet = false;
			SceneManager.GetInstance().ResetAfterTutorial();
			
			PlayerInfo.GetInstance().SaveLocalDatas();
		}

		if (PlayerInfo.GetInstance().IsPlayVehicleExperience())
		{
			SceneManager.GetInstance().ResetVehicle();
			PlayerInfo.GetInstance().SaveLocalDatas();
		}

		PlayerInfo.GetInstance().RemoveTryMode();

		_isEndGame = true;
		// playStatus becomes GAMEOVER here, so a later GameOver call skips scoring and sending the
		// result.
		playStatus = STATUS_GAMEOVER;
		// The target page decides which menu screen follows. A null target only ends the game.
		switch (targetPageName_p)
		{
			// ranking, champSetting and both multigame targets all open the ranking screen, and
			// champSetting also asks to open the champion settings.
			case "ranking" :
				UIManager.GetInstance().GoRankingFromShop();
				break;
			// Both shop targets refresh the main menu and go to the ready screen of the run's
			// mode. realShop then also opens the purchase popup.
			case "realShop" :
			case "shop":
				UIManager.GetInstance().RefreshMainMenu();
		
			
				switch (m_runType)
				{
					case RUNTYPE.ADVENTURE:
						UIManager.GetInstance().GoAdventureReady();
						break;
					case RUNTYPE.CLANS:
						UIManager.GetInstance().onGoClansReady(null);
						break;
					default:
		
						UIManager.GetInstance().GoShopFromRanking();
						break;
				}
				if (targetPageName_p == "realShop")
					UISystemPopup.GetInstance().OnGoBuyShop();
				break;
			case  "champSetting" :
				UIManager.GetInstance().GoRankingFromShop();
				SceneManager.GetInstance().setReadyCampSettingOpen();
				break;
			
				case "multigameStart" :
				UIManager.GetInstance().GoRankingFromShop();
				break;
			
				case "multigameStart_restart":
				UIManager.GetInstance().GoRankingFromShop();
				break;
		}

	}

	/// <summary>
	/// Runs on the frame after SetEndGame. It locks updates, clears every pool and returns to the
	/// menu.
	/// </summary>
	private void EndGame()
	{
		// Locks updates, clears the end flag, returns every pooled object, stops item effects and
		// music, and frees assets before going back to the menu.
		isUpdateLock = true;
		_isEndGame = false;
		UIClearCamera.cam.enabled = true;
		
		UIManager.GetInstance().EndInGame();

		// The speed level is reset, so the next run starts at level 0.
		speedManager.speedLv = 0;

		coinFieldManager.RemoveAllUsingObjectsFromMemory();
		hurdle1fFieldManager.RemoveAllUsingObjectsFromMemory();
		hurdle2fFieldManager.RemoveAllUsingObjectsFromMemory();
		tornadoFieldManager.RemoveAllUsingObjectsFromMemory();
		fireballFieldManager.RemoveAllUsingObjectsFromMemory();
		icevoltFieldManager.RemoveAllUsingObjectsFromMemory();
		bigIcevoltFieldManager.RemoveAllUsingObjectsFromMemory();
		effectFieldManager.RemoveAllUsingObjectsFromMemory();
		effect3DFieldManager.RemoveAllUsingObjectsFromMemory();
		labelFieldManager.RemoveAllUsingObjectsFromMemory();
		cloudFieldManager.RemoveAllUsingObjectsFromMemory();
		bigstoneFieldManager.RemoveAllUsingObjectsFromMemory();
		oddCloudFieldManager.RemoveAllUsingObjectsFromMemory();
		// Here the boss manager itself is cleared, unlike Init, which clears the boss effect pool.
		bossManager.RemoveAllUsingObjectsFromMemory();
		iceballFieldManager.RemoveAllUsingObjectsFromMemory();

		petLand.ResetTails();
		petSky.ResetTails();

		itemStatusManager.StopAllItemEffects(true);
		
		SoundManager.GetInstance().bgm_play.Stop();
		SoundManager.GetInstance().boss_wing.Stop();
		SoundManager.GetInstance().boss_alert.Stop();

		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		SceneManager.GetInstance().GoMenuWithLoading();
	}

	public void GameOver()
	{
		// Guests do not report a result. The application restarts instead.
		if(NetworkManager.isGuest)
		{
			// A guest run stops the player and restarts the application without scoring.
			isRunLock = true;
			NetworkManager.GetInstance().OnRestartApplication();
			return;
		}

		// Guarded so results are scored and sent once per run.
		if (playStatus != STATUS_GAMEOVER)
		{
			playStatus = STATUS_GAMEOVER;
			// The lap-end display score is read before the rune stone bonuses below are added.
			GameData.display_score_lastspurt_after = (float)GameData.GetTotalScoreWithClassBonus();

			// Rune stone bonuses use whole-run distance, or only the part after the relay when
			// relaying.
			if (GameData.isRelay == false)
			{
				// Total and excepted distance earn their own bonuses, and their sum earns a third.
				// With 5000 and 1200, RSTF3 gets 6200.
				long distance = GameData.GetScoreDistanceTotal();
				long exceptDistance = GameData.GetScoreExceptedDistanceLong();
				GameData.AddScoreRuneStoneBonus(distance, "RSTF1", true);
				GameData.AddScoreRuneStoneBonus(exceptDistance, "RSTF2", true);
				GameData.AddScoreRuneStoneBonus(distance + exceptDistance, "RSTF3", true);
			}
			else
			{
				long distance = GameData.GetScoreDistance_afterRelay() + GameData.GetScoreDistanceBonus_afterRelay();
				long exceptDistance = GameData.GetScoreExceptedDistance_afterRelay();
				GameData.AddScoreRuneStoneBonus(distance, "RSTF1", true);
				GameData.AddScoreRuneStoneBonus(exceptDistance, "RSTF2", true);
				GameData.AddScoreRuneStoneBonus((distance + exceptDistance), "RSTF3", true);
			}

			// Read after the rune stone bonuses, and this is the score that is sent.
			long totalscore = GameData.GetTotalScoreWithClassBonus();

			int money = GameData.GetGotMoney();
			// Rounds the money bonus up. For example, 1000 coins with 15% gives 1150.
			money = Mathf.CeilToInt(money * (1f + (PlayerInfo.GetInstance().fossilDataDic.GetMoneyBonus() * 0.01f)));
			
			// The friend bonus is not multiplied by the fossil money bonus.
			int _friendMoney = 0;

			if (passingFriendFaceUrls.Count > 0)
			{
				// The friend bonus is looked up by friends passed minus one.
				_friendMoney = (int)GameData.friendPassingBonusMoney[passingFriendFaceUrls.Count - 1];
			}

			// Only the coin money is credited locally. The friend bonus appears in the history and
			// in the value sent to the server.
			PlayerInfo.GetInstance().AddMoney(money);
			long gameRuneAmount = GameData.GetTotalRuneStoneScoreLong();
			PlayerInfo.GetInstance().AddHistoryData(GameData.GetScore()+GameData.GetScoreBonus()
			                                        , GameData.GetDistance(), money + _friendMoney);

			if (NetworkManager.isGuest)
				{
					isRunLock = true;
					NetworkManager.GetInstance().OnRestartApplication();
				}
			else if(PlayerInfo.GetInstance().IsPlayVehicleExperience())
			{
				// Vehicle trials send only the trial code, and try mode shows the result locally.
				// Neither sends a score.
				NetworkManager.GetInstance().SendFinishRideExperience(PlayerInfo.GetInstance().playVehicleExperienceCode);
			}
			else if (PlayerInfo.GetInstance().isTry == true)
			{
				NetworkManager.GetInstance().ShowResult();
			}
			else
			{
				
				// The adventure test flag on the DEV server sends an ordinary finish instead of a
				// stage finish.
				if(DebugManager.GetInstance().bAdventureTest && m_runType == RUNTYPE.ADVENTURE && ((LormevexOrgServer)LormevexServer.instance)._targetServer == LormevexOrgServer.SERVER.DEV)
				{
					NetworkManager.GetInstance().SendFinishGame(totalscore, (int)GameData.GetDistance(), money + _friendMoney, passingFriendFaceUrls.Count, gameRuneAmount);
				}else
				{
					if (m_runType == RUNTYPE.ADVENTURE)
					{
						NetworkManager.GetInstance().
							SendFinishStage(totalscore,
							                (int)GameData.GetDistance(),
							                money + _friendMoney,
							                passingFriendFaceUrls.Count,
							                gameRuneAmount);
					}
					else if (m_runType == RUNTYPE.CLANS)
					{
						// Clans reports boss damage plus monster score. Its money uses the clan
						// amount with the fossil bonus, rounded to nearest, so 1000 at 15% gives
						// 1150, and it has no friend bonus.
						NetworkManager.GetInstance().
							SendClansFinishGame((int)GameData.number_boss_damage[0]+(int)GameData.number_clans_monster,
							                (int)GameData.GetDistance(),
							                Mathf.RoundToInt((GameData.GetClanMoney() * (1f + (PlayerInfo.GetInstance().fossilDataDic.GetMoneyBonus() * 0.01f)))),
							                passingFriendFaceUrls.Count,
							                gameRuneAmount);
					}
					else
						NetworkManager.GetInstance().SendFinishGame(totalscore, (int)GameData.GetDistance(), money + _friendMoney, passingFriendFaceUrls.Count, gameRuneAmount);
				}
			}

			
		}
	}

	public float GetNowSpeed()
	{
		// A boss speed other than -1 takes priority over everything else.
		if (bossManager.GetSpeed() != -1)
			return bossManager.GetSpeed();

		if (player.isAccelerate == true)
			return 3300f;
		
		// Map speed only ratchets upward. The stored maximum is set 10 above the accepted speed,
		// so 1100 stores 1110, and 1105 is then ignored while 1200 is accepted. Boss speed and
		// accelerate take priority.
		if(_tmpGetLastSpeedMax < mapSpeedData[mapStartIndex])
		{
			// mapStartIndex has to be a valid index into mapSpeedData, which checkMapDataLength
			// keeps filled ahead.
			_tmpGetLastSpeedMax = mapSpeedData[mapStartIndex] + 10;
			_tmpGetLastSpeed = mapSpeedData[mapStartIndex];
		}
		return _tmpGetLastSpeed;
	}

	private void ManageGameData()
	{
		// Each big star distance fires once, on the frame distance crosses it. Guests, the
		// tutorial and vehicle trials are excluded.
		if (PlayerInfo.GetInstance().isBigStarEvent && bigStarEventDistances != null && bigStarEventDistances.Length > bigStarEventDistanceIndex && NetworkManager.isGuest == false && playStatus != STATUS_TUTORIAL && string.IsNullOrEmpty(PlayerInfo.GetInstance().playVehicleExperienceCode)
            && (distance > bigStarEventDistances[bigStarEventDistanceIndex] && bigStarEventDistances[bigStarEventDistanceIndex] > lastDistance))
		{
			// The index advances before the coin spawns, so a threshold fires only once. If
			// distance is 120520, the threshold 120500 and lastDistance 120400, it fires. On the
			// next frame lastDistance is past it.
			bigStarEventDistanceIndex++;
			// The coin type follows the first event flag set, in the order listed here.
			if (PlayerInfo.GetInstance().isEventSummer)
			{
				CreateFieldWingCoin(DEGREE_SPEED, 400f, 52);
			}
			else if (PlayerInfo.GetInstance().isEventTree)
			{
				CreateFieldWingCoin(DEGREE_SPEED, 400f, 50);
			}
			else if (PlayerInfo.GetInstance().isTaegukgi)
			{
				CreateFieldWingCoin(DEGREE_SPEED, 400f, 49);
			}
			else if (PlayerInfo.GetInstance().isEventWindBell)
			{
				CreateFieldWingCoin(DEGREE_SPEED, 400f, 40);
			}
			else if (PlayerInfo.GetInstance().isEventSongpyeon)
			{
				CreateFieldWingCoin(DEGREE_SPEED, 400f, 43);
			}
			else if (PlayerInfo.GetInstance().isEventIceflakes)
			{
				CreateFieldWingCoin(DEGREE_SPEED, 400f, 53);
			}
			else if (PlayerInfo.GetInstance().isEventAge)
			{
				CreateFieldWingCoin(DEGREE_SPEED, 400f, 51);
			}
			else if (PlayerInfo.GetInstance().isEventNewyear)
			{
				CreateFieldWingCoin(DEGREE_SPEED, 400f, 45);
			}
			else
			{
				Debug.LogError("error isBigStarEvent");
			}
		}

		// The previous value is saved before distance grows, so the crossing test above sees this
		// frame's step next frame.
		lastDistance = distance;
		if (isRunLock == false)
		{
			if (playStatus == STATUS_PLAY)
			{
				// Distance advances by speed × frame time in every status unless the run is
				// locked.
				distance += player.speed * Time.smoothDeltaTime;
			}
			else
			{
				distance += player.speed * Time.smoothDeltaTime;
			}

			UIManager.GetInstance().UpdateDistance();
		}

		// The stored distance stops changing at death, while distance itself keeps growing as
		// speed decays.
		if (player.isDied == false)
			GameData.SetDistance((int)((float)distance * 0.1f));

		// Offset inside the current 79-unit tile, which scrolls the land sprites. For example,
		// distance 1000 gives 1000 % 79 = 52, and 1000 / 79 = tile 12.
		_localDistanceForTile = ((float)distance + readyDistance)%_tileWidth;
		// Absolute tile index since the run began. It keeps growing even after old map entries are
		// trimmed.
		mapFullDataStartIndex = (int)((float)distance / _tileWidth);
		// Index into the trimmed map lists. It must always equal the absolute index minus
		// _mapRemoveCount, or every parallel list lookup drifts.
		mapStartIndex =  mapFullDataStartIndex - _mapRemoveCount;

		// Gravity pauses while dashing or descending, which keeps those moves level.
		if (player.isDash == false && player.isDescent == false)
		{
            player.MoveGravityDropWithDeltaTime(gravityValue);
        }

        // The land pet falls with 0.2 of the player's gravity, and only after it is ready.
        if (petLand.isReady == true)
        {
			petLand.MoveGravityDropWithDeltaTime(gravityValue * 0.2f);
		}

		// The edges below are read with body index 2, and the default is restored afterwards.
		// ManageMotion's wall push-back uses the same bracket.
		player.SetBodyIndex(2);
		// Tile under the body's right edge, offset by _marginX (-120) because the land row starts
		// off-screen.
		_localDistanceForTileWithPlayer = ((float)distance + player.body_right - _marginX) % _tileWidth;
		_playerMapNowIndex = (int)((float)(distance + player.body_right - _marginX) / _tileWidth);
		_playerMapNowIndex -= _mapRemoveCount;

		// The spare index uses the body's left edge. With distance 1000, body_left 500 and margin
		// -120, (1000 + 500 + 120) / 79 = tile 20, and body_right 560 gives tile 21 at offset 21.
		_playerMapNowIndex_spare = (int)((float)(distance + player.body_left - _marginX) / _tileWidth);
		_playerMapNowIndex_spare -= _mapRemoveCount;

		player.SetBodyIndex();

		// A dash ends when the booster runs out. Leaving jumpCount at 1 allows one more jump.
		if (itemStatusManager.isBoosterAndUpdate() == false && player.isDash == true)
		{
			// Ending the dash here only happens once the booster has run out.
			player.StopDash();
			player.jumpCount = 1;
		}

        // Each item check advances its own timer or effect for this frame.
        itemStatusManager.CheckMagnetItem();
        itemStatusManager.CheckBridge();
        itemStatusManager.CheckGhostItem();
        itemStatusManager.CheckShadowDashItem();
        itemStatusManager.CheckBigStarItem();
        itemStatusManager.CheckLegendCoinItem();
		// When the bomb item ends, the enlarged player returns to normal size.
		if (itemStatusManager.isBombAndUpdate() == false && player.isBig == true)
		{
			player.goSmall();
		}

		itemStatusManager.BigPetAndUpdate();
		itemStatusManager.CheckFever();
		itemStatusManager.isShieldAndUpdate();
		itemStatusManager.CheckHurdleLock();
		itemStatusManager.CheckRocketItem();

		// Speed is recalculated only during play or the tutorial, after loading, while alive. The
		// intro keeps whatever speed it set.
		if (_isGamePreProcessing == false && player.isDied == false)
		{
			if (playStatus == STATUS_PLAY || playStatus == STATUS_TUTORIAL)
			{
				// Only positive speeds replace baseSpeed. Fever fixes the speed at 1500. A start
				// booster dash is 10×, a breath dash 2× and any other dash 3×.
				_tmpNowSpeed = GetNowSpeed();
				// A speed of zero or less keeps the previous baseSpeed.
				if(_tmpNowSpeed > 0)
					player.baseSpeed = _tmpNowSpeed;

				if (itemStatusManager.isFever == true)
				{
					player.speed = 1500f;
				}
				else if (GetNowSpeed() == 0f)
				{
					player.speed = player.baseSpeed;
				}
				else if (player.isDash == true)
				{
					if (itemStatusManager.isStartBooster == true)
					{
						player.speed = player.baseSpeed * 10f;
					}
					else if (player.isBreath == true)
					{
						player.speed = player.baseSpeed * 2f;
					}
					else
					{
						player.speed = player.baseSpeed * 3f;
					}
				}
				else
				{
					player.speed = player.baseSpeed;
				}

				// isChangeSpeed is true on any frame where baseSpeed differs from the last normal
				// speed.
				if (player.baseSpeed != player.speedLast)
				{
					player.isChangeSpeed = true;
				}
				else
				{
					player.isChangeSpeed = false;
				}

				// speedLast tracks only the normal running speed, so fever and dash never count as
				// a speed change.
				if (player.baseSpeed > 0f && itemStatusManager.isFever == false && player.isDash == false)
				{
					player.speedLast = player.baseSpeed;
				}

				// Big dash speed is applied after the normal choice, so it overrides it.
				if (player.IsBigDash())
					player.CheckForBigDashSpeed();

				player.RefreshRunFPS();
			}
		}
		
		if(player.isDied == true)
		{
			// After death, speed decays by 300 per second until it drops below 0.5, then stops.
			if(player.speed < 0.5f)
			{
				// At 300 per second, a speed of 1100 takes about 3.7 s to stop.
				player.speed = 0f;
			}
			else
			{
				player.speed -= 300f * Time.smoothDeltaTime;
			}
		}
		else if (playStatus != STATUS_INTRO)
		{
			// The player drifts back to baseX. Moving right is 1 unit per frame, and moving left
			// is 0.8 × speed per second.
			if (player.x < player.baseX - 0.3f)
			{
				player.x ++;
			}
			else if (player.x > player.baseX + 0.3f)
			{
				player.x-= player.speed * Time.smoothDeltaTime * 0.8f;
			}
			else
				player.x = player.baseX;
		}

		if (playStatus == STATUS_PLAY)
		{
			// Cleared every frame, so each flag lasts only for the frame in which the speed
			// changed.
			_isSpeedUp = false;
			_isSpeedDown = false;
			// A speed rise plays the speed-up effect only above the first speed level, outside
			// accelerate, and not in clans mode.
			if (_lastNormalSpeed < GetNowSpeed() && !(bool) player.isAccelerate)
			{
				_isSpeedUp = true;
			}
			else if (_lastNormalSpeed > GetNowSpeed())
			{
				_isSpeedDown = true;
			}
            
			if (_isSpeedUp == true && player.baseSpeed > speedLevels[0] && m_runType != Main.RUNTYPE.CLANS)
			{
				EffectManager.GetInstance().StartParticle(UIManager.GetInstance().speedup.particle);
				UIManager.GetInstance().speedup.animation.Play();
				SoundManager.GetInstance().speedup.PlaySound();
			}

			// The speed gauge is refreshed on every play frame.
			UIManager.GetInstance().UpdateSpeedGauge();

			// Only positive speeds are remembered, so a zero speed frame is not reported as a
			// slowdown next frame.
			if (GetNowSpeed() > 0)
				_lastNormalSpeed = GetNowSpeed();
		}

		// The item pickup effect scrolls with the world while its particle is alive, and it is
		// stopped after passing x -300.
		if (effGetItem.particle.IsAlive() == true)
		{
			effGetItem.x -= player.speed * Time.smoothDeltaTime;
			effGetItem.RenderPosition();
			if (effGetItem.x < -300)
			{
				EffectManager.GetInstance().StopParticle(effGetItem.particle);
			}
		}
	}

	void OnTouch(GameObject go, bool isTouch)
	{
		// Touches count while paused only in the tutorial. Releasing ends accelerate, rocket and
		// descent.
		if (isTouch && (Time.timeScale > 0 || playStatus == STATUS_TUTORIAL))
		{
			if (player.isDied == false && player.isControlLock == false)
			{
				// Press priority: big dash, accelerate, rocket once two jumps are used, then at
				// maximum jumps descent or dash attack, and otherwise a jump. At maximum jumps
				// with neither move available, a press does nothing.
				if (playStatus == STATUS_PLAY)
				{
					if (player.IsBigDashReady())
					{
						player.SetBigDash(0.5f, 2.5f);
					}
					else if (player.isAccelerable == true)
					{
						player.StartAccelerate();
					}
					else if (player.jumpCount >= 2 && player.isReadyRocket == true)
					{
						player.StartRocket();
					}
					else if (player.jumpCount == player.jumpCountMax)
					{
						if (player.isDescentable == true)
						{
							player.StartDescent();
						}
						else if (player.isDashAttackable == true)
						{
							player.StartDashAttack();
						}
					}
					else
					{
						player.Jump();
					}
				}
				else if (playStatus == STATUS_TUTORIAL)
				{
					tutorialManager.OnTouch(true);
				}
			}
		}
		else
		{
			// This branch also runs for a press while time is stopped outside the tutorial, so
			// such a press is handled like a release.
			if (playStatus == STATUS_PLAY)
			{
				if (player.isAccelerable == true)
				{
					player.EndAccelerate(false);
				}
				if (player.isRocket == true)
				{
					player.EndRocket();
				}
				if (player.isDescent == true)
				{
					player.EndDescent();
				}
			}
			else if (playStatus == STATUS_TUTORIAL)
			{
				tutorialManager.OnTouch(false);
			}
		}
	}

	Vector2 CheckAutoProgram_touchPos;
	float CheckAutoProgram_lastPosX;
	float CheckAutoProgram_lastPosY;

	void CheckAutoProgram()
	{
		CheckAutoProgram_touchPos = Input.GetTouch(0).position;

		CheckAutoProgram_lastPosX = CheckAutoProgram_touchPos.x;
		CheckAutoProgram_lastPosY = CheckAutoProgram_touchPos.y;
	}

	void ManageMouse()
	{
	}

	private void checkMapDataLength(int length)
	{
		// Appends another block of map data when fewer than 100 tiles remain past the given index.
		// For example, with Count 300 and length 201, 200 < 201 triggers a load. The tutorial
		// reloads tutorial data, adventure uses its difficulty's loop distance, and other modes
		// use the top speed level plus one.
		if (curvedMapData.Count - 100 < length)
		{
			// Only the tutorial branch replaces this empty array. The other branches assign
			// getDataAtSpeed's result.
			MapDataArray _mda = new MapDataArray();
			bool bRandomPattern = true;
			
			if (PlayerInfo.GetInstance().tutorialStep == 0)
			{
				_mda = mapDataList.getCurvedTutorialData();
			}
			else if(m_runType == RUNTYPE.ADVENTURE)
			{
				// m_loopDistances is indexed by difficulty, so difficulty 2 asks for 1301.
				_mda = mapDataList.getDataAtSpeed(m_loopDistances[m_difficult], m_runType, bRandomPattern);
			}
			else
			{
				// With speedLevels {1100}, the key is 1101.
				_mda = mapDataList.getDataAtSpeed(speedLevels[speedLevels.Length-1] + 1f, m_runType, bRandomPattern);
			}

			// Appended in the same order as at load, keeping every list aligned.
			mapSpeedData.AddRange(_mda.mapSpeedDatas);
			curvedMapData.AddRange(_mda.curvedMapDatas);
			curvedMapFootHoldData.AddRange(_mda.curvedFootHoldDatas);
			mapItemData.AddRange(_mda.mapItemDatas);
			mapMultiHurdleData.AddRange(_mda.mapMultiHurdleDatas);

			// isUseFieldItem and mapMiddleData have no source data, so they are padded to the new
			// length. This keeps every list index-aligned.
			while (isUseFieldItem.Count < curvedMapData.Count)
			{
				isUseFieldItem.Add(false);
				// Appended middle art cycles 0, 1, 2 by position, where the data loaded first
				// picks it at random.
				mapMiddleData.Add(mapMiddleData.Count % 3);
			}
		}
	}
	
	/// <summary>
	/// During fever, tops up map data at most once every 1.5 seconds.
	/// </summary>
	private void checkMapDataLengthInFever(int length_p)
	{
		if (itemStatusManager.isFever && createNewMapDelayTime < Time.time)
		{
			// Passing the current Count always adds a block, since Count - 100 < Count. Additions
			// stop once Count reaches length_p + 5000.
			if (curvedMapData.Count < length_p + 5000)
			{
				checkMapDataLength(curvedMapData.Count);
				createNewMapDelayTime = Time.time + 1.5f;
			}
		}
	}
	
	public void clearMapMultiHurdleDataAsAllKill()
	{
		// Overwrites the shared landing indices with the player's current tiles.
		checkLandIndex = _playerMapNowIndex;
		checkLandIndex_spare = _playerMapNowIndex_spare;

		// Checks only that the starting tiles are valid. The loop reads the next 20 entries from
		// the right-edge tile on.
		if (checkLandIndex >= 0 && checkLandIndex < curvedMapData.Count && checkLandIndex_spare >= 0 &&
		    checkLandIndex_spare < curvedMapData.Count)
		{
			// All-kill disables hurdle data for the 20 tiles ahead by zeroing their type. Hurdles
			// already spawned are not affected.
			for (int i = 0; i < 20; i++)
			{
				for (j = 0; j < mapMultiHurdleData[checkLandIndex + i].Count; j++)
				{
					mapMultiHurdleData[checkLandIndex + i][j][0] = 0;
				}
			}
		}
	}

	private void ManageMotion()
	{
		// Item and foothold z values restart from -5 each frame.
		_zVal = -5;
		// The player, pets and ancient gear move before the land row is laid out.
		player.UpdateMotion();
        petLand.MoveAndUpdate();
        petSky.MoveAndUpdate();
		
		ancientGear.MoveAndUpdate();

		// Makes sure data exists at least 100 tiles past the current view.
		checkMapDataLength(mapStartIndex);
		shadowY = -1000f;
		// The tile loop stops early if the data runs out before landsLen tiles.
		mapDataCount = curvedMapData.Count;

		for (i = 0; i < landsLen && mapDataCount > mapStartIndex + i; i++)
		{
			// At offset 52, tile 0 sits at -120 - 52 - 2 = -174, and each next tile is 79 further
			// right.
			lands[i].x = _marginX - _localDistanceForTile + i * _tileWidth - 2f;

			// Slope tiles come in pairs. landBaseOdd is latched on the first tile of each slope
			// run, so each tile's half, landOdd, follows the run's start rather than the raw index
			// parity.
			mapOdd = ((mapStartIndex + i) % 2) == 1;

			// The latch is set only where a flat tile is followed by a slope tile.
			if (mapStartIndex + i > 0 && curvedMapData[mapStartIndex + i - 1][0] != 1 && curvedMapData[mapStartIndex + i][0] == 1)
			{
				landBaseOdd = ((mapStartIndex + i) % 2) == 1;
			}

			if (landBaseOdd)
			{
				landOdd = !mapOdd;
			}
			else
			{
				landOdd = mapOdd;
			}

			// A negative height marks a tile with no ground or a tile that rises or sinks.
			// Bomb-land stages turn it into a flat bridge at the last positive height during
			// all-kill or the bridge item.
			if (curvedMapData[mapStartIndex + i][1] < 0)
			{
				// Bridges appear only on stages whose boss UI enables bomb land, and only during
				// all-kill or the bridge item.
				if (bossManager.ui.isSetBombLand() && (isAllKilling == true || itemStatusManager.isBridgeOn == true))
				{
					if (landOdd == true)
					{
						tileType = MapDataStr.GetInstance().getItemMapAniName(_stageNumber, 1);
						if (string.IsNullOrEmpty(tileType))
						{
							tileType = "item" + _stageNumber + "_1";
							Debug.Log("error - Main.MapUpdate()" + tileType);
						}
						lands[i].ani.Play(tileType);
						// The two slope-half clips are shifted 40 right or left to meet at the
						// pair's centre.
						lands[i].marginX = 40;
					}
					else
					{

						tileType = MapDataStr.GetInstance().getItemMapAniName(_stageNumber, 0);
						if (string.IsNullOrEmpty(tileType))
						{
							tileType = "item" + _stageNumber + "_0";
							Debug.Log("error - Main.MapUpdate()" + tileType);
						}
						lands[i].ani.Play(tileType);
						lands[i].marginX = -40;
					}
					// Default bridge height when no earlier tile has ground.
					lastLandLevel = 220;
					// Walks backward to the most recent solid height. If there is none, it uses
					// 220.
					for (j = mapStartIndex + i; j >= 0; j--)
					{
						if (curvedMapData[j][1] > 0)
						{
							lastLandLevel = curvedMapData[j][1];
							break;
						}
					}

					// Writes the bridge height back into the map, so landing and later frames
					// treat the tile as solid flat ground.
					curvedMapData[mapStartIndex + i][1] = lastLandLevel;
					curvedMapData[mapStartIndex + i][0] = 0;
					lands[i].y = lastLandLevel;
				}
				else
				{
					// Encoded heights below -11000000 hold a positive y, so -11000300 becomes y
					// 300. Adding 10 each frame lowers that y by 10 per frame until it reaches 10
					// or less. The tile is then stored as -1, a plain gap.
					if (curvedMapData[mapStartIndex + i][1] < -11000000)
					{
						lands[i].marginX = -41;
						lands[i].y = (curvedMapData[mapStartIndex + i][1] + 11000000) * -1;
						lands[i].ani.Play("item" + _stageNumber + "_1");
						curvedMapData[mapStartIndex + i][1] += 10;
					}
					else if (curvedMapData[mapStartIndex + i][1] < -1000000)
					{
						// The other slope half uses the same scheme with offset 1000000. -1000300
						// gives y 300, clip "_0" and marginX +41, and the boss UI may adjust the
						// result.
						lands[i].marginX = 41;
						lands[i].y = (curvedMapData[mapStartIndex + i][1] + 1000000) * -1;
						lands[i].ani.Play("item" + _stageNumber + "_0");
						curvedMapData[mapStartIndex + i][1] += 10;
						bossManager.ui.CheckLandY(i, ref lands[i], landOdd);
					}
					else
					{
						// Any other negative height is a plain gap, and the tile is parked at y
						// -2000.
						lands[i].y = -2000;
					}
					// Once the sinking tile reaches 10 or below, it is stored as -1, so later
					// frames treat it as a gap.
					if (lands[i].y <= 10)
					{
						curvedMapData[mapStartIndex + i][1] = -1;
					}
				}
			}
			else
			{
				if (curvedMapData[mapStartIndex + i][0] == 1)
				{
					tileType = MapDataStr.GetInstance().getItemMapAniName(_stageNumber, landOdd == true ? 1 : 0);
					if (string.IsNullOrEmpty(tileType))
						tileType = "item" + _stageNumber + (landOdd ? "_1" : "_0");

					if (landOdd == true)
					{
						// A slope tile's height is the midpoint between its own height and its
						// pair partner's. This reads the previous entry for the second half and
						// the next entry for the first half.
						lands[i].y = (curvedMapData[mapStartIndex + i][1] + curvedMapData[mapStartIndex + i - 1][1]) * 0.5f;
					}
					else
					{
						lands[i].y = (curvedMapData[mapStartIndex + i][1] + curvedMapData[mapStartIndex + i + 1][1]) * 0.5f;
					}
				}
				else
				{
					// A flat tile has no slope offset and sits exactly at its stored height.
					lands[i].marginX = 0;
					lands[i].y = curvedMapData[mapStartIndex + i][1];
					// Tiles past the first 20 whose left neighbour differs in height or is a slope
					// get the start-edge art. Tiles whose right neighbour differs get the end-edge
					// art.
					if (mapStartIndex > 20 && (curvedMapData[mapStartIndex + i - 1][1] != curvedMapData[mapStartIndex + i][1] || curvedMapData[mapStartIndex + i - 1][0] > 0))
					{
						tileType = "start" + _stageNumber;
					}
					else if (i < landsLen - 1 && (curvedMapData[mapStartIndex + i + 1][1] != curvedMapData[mapStartIndex + i][1] || curvedMapData[mapStartIndex + i + 1][0] > 0))
					{
						// The end edge is never used on the last visible tile, because there is no
						// neighbour on screen to compare.
						tileType = "end" + _stageNumber;
					}
					else
					{
						// mapMiddleData is read at i + 1, matching the offset used when the lands
						// are first laid out in Init.
						tileType = MapDataStr.GetInstance().getMapAniName(_stageNumber, mapMiddleData[mapStartIndex + i + 1]);
						if (string.IsNullOrEmpty(tileType))
						{
							Debug.Log("error - Main.MapUpdate()");
							tileType = "middle" + _stageNumber + "_" + mapMiddleData[mapStartIndex + i + 1];
						}
					}
				}

				// The boss UI sets the final clip and may replace the chosen art.
				bossManager.ui.SetLand(i, ref lands[i], tileType, landOdd);

				// Rotation is cleared first because RotateAround adds to the current angle. A rise
				// from 300 to 380 gives 80 × 45 / 160 = 22.5 degrees.
				if (mapStartIndex + i > 1 && curvedMapData[mapStartIndex + i][0] == 1)
				{
					lands[i].tran.localEulerAngles = Vector3.zero;
					if (landOdd == true)
					{
						lands[i].marginX = -41;
						// Converts the height difference into a tilt of 45 degrees per 160 units,
						// so a 160 rise gives 45 degrees. Values below -180 are wrapped by 360.
						tmpRotation = (curvedMapData[mapStartIndex + i][1] - curvedMapData[mapStartIndex + i - 1][1]) * 45f / 160f;
						if (tmpRotation < -180f)
						{
							tmpRotation += 360f;
						}
						lands[i].tran.RotateAround(Vector3.right * 40f, Vector3.forward, tmpRotation);
					}
					else
					{
						lands[i].marginX = 41;
						tmpRotation = (curvedMapData[mapStartIndex + i + 1][1] - curvedMapData[mapStartIndex + i][1]) * 45f / 160f;
						lands[i].tran.RotateAround(Vector3.left * 40f, Vector3.forward, tmpRotation);
					}
				}
				else if (curvedMapData[mapStartIndex + i][0] == 0)
				{
					// Flat tiles are set level, while gap tiles keep whatever rotation they had.
					lands[i].rotation = 0f;
					lands[i].RenderRotation();
				}
			}
			// Item or slope clips get decreasing z each frame, starting at -5, so overlapping
			// slope pieces sort in a fixed order. Plain tiles stay at z 0.
			if (lands[i].ani.CurrentClip.name.Contains("item"))
			{
				lands[i].z = _zVal--;
			}
			else
				lands[i].z = 0;
				
			// Position is applied after x, y, z and rotation are all set.
			lands[i].RenderPosition();

			// The shadow is drawn 90 units below the land tile under the player's leading edge. If
			// no tile matches, shadowY stays -1000 and the shadow is hidden.
			if (_playerMapNowIndex - mapStartIndex == i)
			{
				shadowY = lands[i].y - 90f;
			}

			// Each map entry spawns its footholds, items and hurdles only once, on the first frame
			// it enters the visible lanes.
			if (isUseFieldItem[mapStartIndex + i] == false)
			{
				isUseFieldItem[mapStartIndex + i] = true;

				// The foothold pair parity is latched exactly like the land parity, but from
				// curvedMapFootHoldData.
				if (mapStartIndex + i > 0 && curvedMapFootHoldData[mapStartIndex + i - 1][0] != 1 &&
				    curvedMapFootHoldData[mapStartIndex + i][0] == 1)
				{
					skyBaseOdd = ((mapStartIndex + i) % 2) == 1;
				}

				if (skyBaseOdd)
				{
					skyOdd = !mapOdd;
				}
				else
				{
					skyOdd = mapOdd;
				}

				// Foothold heights of -9 or less mean the tile has no foothold. The same cutoff is
				// used by IsLandingFootHold.
				if (curvedMapFootHoldData[mapStartIndex + i][1] > -9)
				{
					// A foothold half is drawn 40 units toward its partner, at the pair's mid
					// height plus 20, rotated by the same 45 per 160 rule. Its z is 800 - _zVal,
					// for example 805, 806 and on.
					if (skyOdd == true)
					{
						tmp_Effect =
							CreateFieldEffect("foothold0", lands[i].x - 40f,
							                  (curvedMapFootHoldData[mapStartIndex + i][1] +
							                   curvedMapFootHoldData[mapStartIndex + i - 1][1]) * 0.5f + 20f,
							                  800f - _zVal--);
						tmp_Effect.tran.RotateAround(Vector3.right * 40f, Vector3.forward,
						                             (curvedMapFootHoldData[mapStartIndex + i][1] -
						                              curvedMapFootHoldData[mapStartIndex + i - 1][1]) * 45f/160f);
					}
					else
					{
						tmp_Effect =
							CreateFieldEffect("foothold1", lands[i].x + 40f,
							                  (curvedMapFootHoldData[mapStartIndex + i][1] +
							                   curvedMapFootHoldData[mapStartIndex + i + 1][1]) * 0.5f + 20f,
							                  800f - _zVal--);
						tmp_Effect.tran.RotateAround(Vector3.left * 40f, Vector3.forward,
						                             (curvedMapFootHoldData[mapStartIndex + i + 1][1] -
						                              curvedMapFootHoldData[mapStartIndex + i][1]) * 45f/160f);
					}
				}

				// Items spawn first. The return value tells the coin group code below whether this
				// tile had any.
				isCreatedItem = CreateFieldItem(i, mapStartIndex + i);
				// Hurdles are skipped only when the tile's clip is named exactly "item". Numbered
				// item clips such as "item0_1" still get hurdles.
				if(lands[i].ani.CurrentClip.name != "item")
				CreateFieldMultiHurdle(i, mapStartIndex + i);

				// Tiles without items recycle a coin group slot for the next coin cluster.
				if (isCreatedItem == false)
				{
					if (Options.staticPerformanceLevel == 1 && coinGroupNumIndex > 2 && player.isStartBoosting == true && player.isDash == true && distance < 100000)
					{
						// On the lowest performance level, during a start-boost dash before
						// distance 100000, the first four coin groups are paid out at once. Each
						// pays count × 1.2 fever, so 10 coins give 12.
						tmpBonusFever = coinGroupNums[0] * 3f * 0.4f;
						fever += tmpBonusFever;
						GameData.AddScore((int)(tmpBonusFever * PlayerInfo.GetInstance().GetBonusStarComboScale()), false);
						coinGroupGets[0] = 0;
						coinGroupNums[0] = 0;
						coinGroupFails[0] = false;

						tmpBonusFever = coinGroupNums[1] * 3f * 0.4f;
						fever += tmpBonusFever;
						GameData.AddScore((int)(tmpBonusFever * PlayerInfo.GetInstance().GetBonusStarComboScale()), false);
						coinGroupGets[1] = 0;
						coinGroupNums[1] = 0;
						coinGroupFails[1] = false;

						tmpBonusFever = coinGroupNums[2] * 3f * 0.4f;
						fever += tmpBonusFever;
						GameData.AddScore((int)(tmpBonusFever * PlayerInfo.GetInstance().GetBonusStarComboScale()), false);
						coinGroupGets[2] = 0;
						coinGroupNums[2] = 0;
						coinGroupFails[2] = false;

						tmpBonusFever = coinGroupNums[3] * 3f * 0.4f;
						fever += tmpBonusFever;
						GameData.AddScore((int)(tmpBonusFever * PlayerInfo.GetInstance().GetBonusStarComboScale()), false);
						coinGroupGets[3] = 0;
						coinGroupNums[3] = 0;
						coinGroupFails[3] = false;

						// After the payout, new coins start filling from slot 0.
						coinGroupNumIndex = 0;
					}

					for (j = 0; j < coinGroupNums.Length; j++)
					{
						
                        // Takes the first slot that is empty or whose last coin was spawned more
                        // than 30 seconds ago.
                        if(coinGroupNums[j] == 0 || coinGroupLastTime[j] + 30f < Time.time)
						{
							coinGroupNums[j] = 0;
							coinGroupGets[j] = 0;
							coinGroupGetScores[j] = 0;
							coinGroupFails[j] = false;
							coinGroupNumIndex = j;
							break;
						}
					}
				}
			}
			
		}

		// From here on, the tile under the body's right edge is the main landing candidate and the
		// tile under the left edge is the spare.
		checkLandIndex = _playerMapNowIndex;
		checkLandIndex_spare = _playerMapNowIndex_spare;

		// Off-map indices skip all landing work this frame, including the foothold catch.
		if (checkLandIndex < 0 || checkLandIndex >= curvedMapData.Count || checkLandIndex_spare < 0 || checkLandIndex_spare >= curvedMapData.Count)
		{
			return;
		}

		// Raw ground heights under the right and left body edges, before box stones raise them.
		landData0 = curvedMapData[checkLandIndex][1];
		landData1 = curvedMapData[checkLandIndex_spare][1];

		// Box stones on the right-edge tile raise landData0 to the stone's top.
		for (j = 0; j < mapMultiHurdleData[checkLandIndex].Count; j++)
		{
			if (mapMultiHurdleData[checkLandIndex][j][0] == HURDLE_BOX_STONE && landData0 < mapMultiHurdleData[checkLandIndex][j][1] + BIGSTONE_HEIGHT)
			{
				landData0 = mapMultiHurdleData[checkLandIndex][j][1] + BIGSTONE_HEIGHT;
			}
		}

		// 39.5 is half of the 79-unit tile. Past the midpoint the next tile's stones count, and
		// before it the previous tile's stones count.
		if (_localDistanceForTileWithPlayer > 39.5f)
		{
			for (j = 0; j < mapMultiHurdleData[checkLandIndex + 1].Count; j++)
			{
				if (mapMultiHurdleData[checkLandIndex + 1][j][0] == HURDLE_BOX_STONE && landData0 < mapMultiHurdleData[checkLandIndex + 1][j][1] + BIGSTONE_HEIGHT)
				{
					landData0 = mapMultiHurdleData[checkLandIndex + 1][j][1] + BIGSTONE_HEIGHT;
				}
			}

			for (j = 0; j < mapMultiHurdleData[checkLandIndex_spare + 1].Count; j++)
			{
				if (mapMultiHurdleData[checkLandIndex_spare + 1][j][0] == HURDLE_BOX_STONE && landData1 < mapMultiHurdleData[checkLandIndex_spare + 1][j][1] + BIGSTONE_HEIGHT)
				{
					landData1 = mapMultiHurdleData[checkLandIndex_spare + 1][j][1] + BIGSTONE_HEIGHT;
				}
			}
		}
		else if (_localDistanceForTileWithPlayer < 39.5f)
		{
			// Both indices have to be above 1 for the previous tile to be read safely.
			if (checkLandIndex > 1 && checkLandIndex_spare > 1)
			{
				for (j = 0; j < mapMultiHurdleData[checkLandIndex - 1].Count; j++)
				{
					if (mapMultiHurdleData[checkLandIndex - 1][j][0] == HURDLE_BOX_STONE && landData0 < mapMultiHurdleData[checkLandIndex - 1][j][1] + BIGSTONE_HEIGHT)
					{
						landData0 = mapMultiHurdleData[checkLandIndex - 1][j][1] + BIGSTONE_HEIGHT;
					}
				}

				for (j = 0; j < mapMultiHurdleData[checkLandIndex_spare - 1].Count; j++)
				{
					if (mapMultiHurdleData[checkLandIndex_spare - 1][j][0] == HURDLE_BOX_STONE && landData1 < mapMultiHurdleData[checkLandIndex_spare - 1][j][1] + BIGSTONE_HEIGHT)
					{
						landData1 = mapMultiHurdleData[checkLandIndex_spare - 1][j][1] + BIGSTONE_HEIGHT;
					}
				}
			}
		}

		// Index 0 is excluded because the landing math reads the entry before the current tile.
		if (checkLandIndex > 0 && checkLandIndex_spare > 0)
		{
			// While on a foothold, it is checked before any ground. Losing it starts a fall.
			if (player.isFootHold)
			{
				if (IsLandingFootHold())
				{
					// A big player stands 80 above a surface, a normal one 5.
					if (player.isBig == true)
					{
						landY_foothold = 80;
					}
					else
					{
						landY_foothold = 5;
					}

					// Foothold height is interpolated toward the neighbour on the side the player
					// has crossed into. For example, heights 300 and 380 with offset 59 give 80 ×
					// (19.5 / 79) ≈ 19.7 above 300, plus 5, so about 324.7.
					if (_localDistanceForTileWithPlayer > _tileWidth * 0.5f)
					{
						if (curvedMapFootHoldData[checkLandIndex + 1][0] == 1)
						{
							player.y = (curvedMapFootHoldData[checkLandIndex + 1][1] - curvedMapFootHoldData[checkLandIndex][1])
									   * ((_localDistanceForTileWithPlayer - _tileWidth * 0.5f) / _tileWidth) +
							           curvedMapFootHoldData[checkLandIndex][1] + landY_foothold;
						}
						else
						{
							player.y = curvedMapFootHoldData[checkLandIndex][1] + landY_foothold;
						}
					}
					else
					{
						if (curvedMapFootHoldData[checkLandIndex - 1][0] == 1)
						{
							player.y = (curvedMapFootHoldData[checkLandIndex - 1][1] - curvedMapFootHoldData[checkLandIndex][1])
									   * ((_tileWidth * 0.5f - _localDistanceForTileWithPlayer) / _tileWidth) +
							           curvedMapFootHoldData[checkLandIndex][1] + landY_foothold;
						}
						else
						{
							player.y = curvedMapFootHoldData[checkLandIndex][1] + landY_foothold;
						}
					}

					// Landing is called after y is set, so Land sees the final height.
					player.Land();
				}
				else if (IsLandingFootHold2())
				{
					// The left-edge foothold uses the same margins and interpolation as the
					// right-edge one.
					if (player.isBig == true)
					{
						landY_foothold = 80;
					}
					else
					{
						landY_foothold = 5;
					}

					if (_localDistanceForTileWithPlayer > _tileWidth * 0.5f)
					{
						if (curvedMapFootHoldData[checkLandIndex_spare + 1][0] == 1)
						{
							player.y = (curvedMapFootHoldData[checkLandIndex_spare + 1][1] -
							            curvedMapFootHoldData[checkLandIndex_spare][1])
									   * ((_localDistanceForTileWithPlayer - _tileWidth * 0.5f) / _tileWidth) +
							           curvedMapFootHoldData[checkLandIndex_spare][1] + landY_foothold;
						}
						else
						{
							player.y = curvedMapFootHoldData[checkLandIndex_spare][1] + landY_foothold;
						}
					}
					else
					{
						if (curvedMapFootHoldData[checkLandIndex_spare - 1][0] == 1)
						{
							player.y = (curvedMapFootHoldData[checkLandIndex_spare - 1][1] -
							            curvedMapFootHoldData[checkLandIndex_spare][1])
									   * ((_tileWidth * 0.5f - _localDistanceForTileWithPlayer) / _tileWidth) +
							           curvedMapFootHoldData[checkLandIndex_spare][1] + landY_foothold;
						}
						else
						{
							player.y = curvedMapFootHoldData[checkLandIndex_spare][1] + landY_foothold;
						}
					}

					player.Land();
				}
				else
				{
					// Standing on a foothold with nothing under either edge starts a fall through
					// Jump(true).
					player.Jump(true);
				}
			}
			else
			{
				// Ground landing is tested only in the air. A running player instead goes through
				// the slope and step logic below.
				if (player.isAir == true)
				{
					// While airborne, the right-edge tile is preferred and the left-edge tile is
					// the fallback. landData_front is the height of the tile before the chosen
					// one.
					landData = -1;
					landData_front = -1000;
					// landData0 already includes box stones, so a stone under the right edge can
					// be landed on.
					if (landData0 > 0)
					{
						landData = landData0;
						landData_front = curvedMapData[checkLandIndex - 1][1];
					}
					else if (landData1 > 0)
					{
						landData = landData1;
						landData_front = curvedMapData[checkLandIndex_spare - 1][1];
					}

					// No ground landing is allowed during the last boost or right after a ghost
					// item.
					if (landData > 0 && player.isLastBoosting == false && player.wasLastGhost == false)
					{
						landY = landData;

						// On a slope pair, the target height is interpolated toward the neighbour
						// on the side the right edge has crossed into.
						if (_localDistanceForTileWithPlayer > _tileWidth * 0.5f)
						{
							if (curvedMapData[checkLandIndex + 1][0] == 1 && curvedMapData[checkLandIndex][0] == 1)
							{
								landY = (curvedMapData[checkLandIndex + 1][1] - curvedMapData[checkLandIndex][1]) *
								        ((_localDistanceForTileWithPlayer - _tileWidth * 0.5f) / _tileWidth) + landData;
							}

							if (curvedMapData[checkLandIndex_spare][0] == 1 && curvedMapData[checkLandIndex_spare - 1][0] == 1)
							{
								landY_front = (curvedMapData[checkLandIndex_spare][1] - curvedMapData[checkLandIndex_spare - 1][1]) *
								              ((_localDistanceForTileWithPlayer - _tileWidth * 0.5f) / _tileWidth) + landData_front;
							}
						}
						else
						{
							if (curvedMapData[checkLandIndex - 1][0] == 1 && curvedMapData[checkLandIndex][0] == 1)
							{
								landY = (curvedMapData[checkLandIndex - 1][1] - curvedMapData[checkLandIndex][1]) *
								        ((_tileWidth * 0.5f - _localDistanceForTileWithPlayer) / _tileWidth) + landData;
							}

							if (checkLandIndex_spare >= 2 && curvedMapData[checkLandIndex_spare - 2][0] == 1 && curvedMapData[checkLandIndex_spare - 1][0] == 1)
							{
								landY_front = (curvedMapData[checkLandIndex_spare - 2][1] - curvedMapData[checkLandIndex_spare - 1][1]) * ((_tileWidth * 0.5f - _localDistanceForTileWithPlayer) / _tileWidth) + landData_front;
							}
						}

						// Lowest height that still counts as a landing this frame. dy is scaled by
						// the frame time relative to 1/60 s, so a fast fall cannot skip past the
						// ground between frames.
						landY_min = landY + player.dy * (Time.smoothDeltaTime / 0.0166666f);
						landY_front = landData_front;
						if (landData_front < 0)
						{
							landY_front = -1000f;
						}

						// A big player lands 60 higher and gets 5 more room below the ground line.
						if (player.isBig == true)
						{
							landY += 60f;
							landY_min -= 5f;
						}

						// Below the ground line, the player lands only if the ground was reachable
						// this frame or the previous tile is at least as high. Otherwise the
						// player hit a wall and is pushed back to the tile's left edge.
						if (landY >= player.y)
						{
							// The tutorial always snaps onto the ground, with no wall check.
							if (playStatus ==  Main.STATUS_TUTORIAL)
							{
								player.Land();
								player.y = landY;
								_playerLastStandingLevel = landData;
							}

							else if (landY_min <= player.y || landY_front >= player.y)
							{
								// The landing snaps y onto the ground and records it as the new
								// standing level.
								player.Land();
								player.y = landY;
								_playerLastStandingLevel = landData;
								
								// Big players make a pop effect where they land.
								if (player.isBig == true)
								{
									CreateFieldEffect("pop", player.x + 40, landY);
								}
							}
							else if (checkLandIndex >= mapStartIndex)
							{
								// Pushed back only at the first visible tile or when the tile
								// before is more than 100 lower. Ground at 350 with 200 before it
								// pushes the player to the tile's x minus the body's half width.
								player.SetBodyIndex(2);
								if (checkLandIndex - mapStartIndex == 0 || lands[checkLandIndex - mapStartIndex - 1].y < lands[checkLandIndex - mapStartIndex].y - 100)
								{
									tdx_ManageMotion_1 = player.body_right - player.body_center_x;
									player.x = lands[checkLandIndex - mapStartIndex].x - tdx_ManageMotion_1;
								}
									
								player.SetBodyIndex();
							}
						}
					}
				}
				else if (curvedMapData[checkLandIndex][0] == 1)
				{
					// Running onto a slope re-snaps the height only when the level changed and the
					// rise is less than 100 above the last standing level. Anything steeper starts
					// a fall.
					if (_playerLastStandingLevel != landData0 && player.isDash == false)
					{
						// A rise under 100 is followed. A drop is followed too, since any lower
						// landData0 passes the test.
						if (landData0 > 0 && landData0 + 100 > _playerLastStandingLevel)
						{
							landData = -1;
							if (landData0 > 0)
							{
								landData = landData0;
								landData_front = curvedMapData[checkLandIndex - 1][1];
							}
							else if (landData1 > 0)
							{
								landData = landData1;
								landData_front = curvedMapData[checkLandIndex_spare - 1][1];
							}


							if (landData > 0)
							{
								if (_localDistanceForTileWithPlayer > 39.5f)
								{
									if (curvedMapData[checkLandIndex + 1][0] == 1)
									{
										landY = (curvedMapData[checkLandIndex + 1][1] - curvedMapData[checkLandIndex][1]) *
										        ((_localDistanceForTileWithPlayer - 39.5f) / _tileWidth) + landData;
									}
									else
									{
										landY = curvedMapData[checkLandIndex][1];
									}
								}
								else
								{
									landY = (curvedMapData[checkLandIndex - 1][1] - curvedMapData[checkLandIndex][1]) *
									        ((39.5f - _localDistanceForTileWithPlayer) / _tileWidth) + landData;
								}

								// On a downhill slope the target is lifted by 5.
								if (curvedMapData[checkLandIndex + 1][1] < curvedMapData[checkLandIndex][1])
								{
									landY += 5;
								}
							}
							else
							{
								landY = landData;
							}
							landY_front = landData_front;
							if (landData_front == 0)
							{
								landY_front = -1000f;
							}

							if (player.isBig == true)
							{
								landY_foothold = 80;
							}
							else
							{
								landY_foothold = 5;
							}

							if (_localDistanceForTileWithPlayer > 39.5f)
							{
								if (curvedMapData[checkLandIndex + 1][0] == 1)
								{
									player.y = (curvedMapData[checkLandIndex + 1][1] - curvedMapData[checkLandIndex][1]) *
											   ((_localDistanceForTileWithPlayer - 39.5f) / _tileWidth) +
											   curvedMapData[checkLandIndex][1] + landY_foothold;
								}
								else
								{
									player.y = curvedMapData[checkLandIndex][1] + landY_foothold;
								}
							}
							else
							{
								if (curvedMapData[checkLandIndex - 1][0] == 1)
								{
									player.y = (curvedMapData[checkLandIndex - 1][1] - curvedMapData[checkLandIndex][1]) *
											   ((39.5f - _localDistanceForTileWithPlayer) / _tileWidth) +
											   curvedMapData[checkLandIndex][1] + landY_foothold;
								}
								else
								{
									player.y = curvedMapData[checkLandIndex][1] + landY_foothold;
								}
							}

							player.y = landY + landY_foothold;

							
							_playerLastStandingLevel = landY;
						}
						else
						{
							player.Jump(true);
						}
					}
				}
				else if (landData0 != _playerLastStandingLevel && player.isDash == false)
				{
					// A higher step pushes the player back like a wall. If the left-edge ground
					// also differs from the standing level, it starts a fall.
					if (landData0 > 0 && landData0 > _playerLastStandingLevel)
					{
						player.SetBodyIndex(2);

						// Half the body width, from centre to right edge, plus 10 for a big
						// player. The push-back places the right edge at the tile's left edge.
						tdx_ManageMotion_2 = player.body_right - player.body_center_x;

						if (player.isBig == true)
						{
							tdx_ManageMotion_2 = tdx_ManageMotion_2 + 10;
						}

						// Pushes back against the tile in view when its height differs. Otherwise
						// it searches backward for the tile matching the last standing level.
						if (checkLandIndex - mapStartIndex >= 0 && checkLandIndex - mapStartIndex < landsLen && landData0 != lands[checkLandIndex - mapStartIndex].y)
						{
							if (checkLandIndex - mapStartIndex < 0)
							{
								player.x = lands[0].x - tdx_ManageMotion_2 + 30f;
							}
							else
							{
								player.x = lands[checkLandIndex - mapStartIndex].x - tdx_ManageMotion_2 + 30f;
							}
						}
						else
						{
							// Reuses i after the tile loop to search backward for the tile at the
							// last standing height. The player is placed at the start of the tile
							// after it.
							for (i = checkLandIndex; i >= 0; i--)
							{
								if (_playerLastStandingLevel == curvedMapData[i][1])
								{
									if (player.isDied == false)
									{
										if (i - mapStartIndex < 0)
										{
											player.x = lands[0].x - tdx_ManageMotion_2;
										}
										else
										{
											player.x = lands[i - mapStartIndex + 1].x -
											        tdx_ManageMotion_2;
										}
									}

									break;
								}
							}
						}
						player.SetBodyIndex();
					}
					else if (landData1 != _playerLastStandingLevel)
					{
						player.Jump(true);
					}
					
				}

					// A descending player can catch a foothold. The margin here is 20, unlike the
					// 5 used while already standing.
					if (player.isAir == true && player.dy < 0)
					{
						if (player.isBig == true)
						{
							landY_foothold = 80;
						}
						else
						{
							landY_foothold = 20;
						}

						// The last boost blocks the foothold catch too.
						if (player.isLastBoosting == false)
						{
							if (IsLandingFootHold())
							{
								if (_localDistanceForTileWithPlayer > 39.5f)
								{
									if (curvedMapFootHoldData[checkLandIndex + 1][0] == 1)
									{
										player.y = (curvedMapFootHoldData[checkLandIndex + 1][1] - curvedMapFootHoldData[checkLandIndex][1]) *
												   ((_localDistanceForTileWithPlayer - 39.5f) / _tileWidth) +
												   curvedMapFootHoldData[checkLandIndex][1] + landY_foothold;
									}
									else
									{
										player.y = curvedMapFootHoldData[checkLandIndex][1] + landY_foothold;
									}
								}
								else
								{
									if (curvedMapFootHoldData[checkLandIndex - 1][0] == 1)
									{
										player.y = (curvedMapFootHoldData[checkLandIndex - 1][1] - curvedMapFootHoldData[checkLandIndex][1]) * ((39.5f - _localDistanceForTileWithPlayer) / _tileWidth) + curvedMapFootHoldData[checkLandIndex][1] + landY_foothold;
									}
									else
									{
										player.y = curvedMapFootHoldData[checkLandIndex][1] + landY_foothold;
									}
								}

								// isFootHold makes the next frame take the standing-on-foothold
								// branch above.
								player.isFootHold = true;
								player.Land();
							}
							else if (IsLandingFootHold2())
							{
								if (_localDistanceForTileWithPlayer > 39.5f)
								{
									if (curvedMapFootHoldData[checkLandIndex_spare + 1][0] == 1)
									{
										player.y = (curvedMapFootHoldData[checkLandIndex_spare + 1][1] - curvedMapFootHoldData[checkLandIndex_spare][1]) * ((_localDistanceForTileWithPlayer - 39.5f) / _tileWidth) + curvedMapFootHoldData[checkLandIndex_spare][1] + landY_foothold;
									}
									else
									{
										player.y = curvedMapFootHoldData[checkLandIndex_spare][1] + landY_foothold;
									}
								}
								else
								{
									if (curvedMapFootHoldData[checkLandIndex_spare - 1][0] == 1)
									{
										player.y = (curvedMapFootHoldData[checkLandIndex_spare - 1][1] - curvedMapFootHoldData[checkLandIndex_spare][1]) * ((39.5f - _localDistanceForTileWithPlayer) / _tileWidth) + curvedMapFootHoldData[checkLandIndex_spare][1] + landY_foothold;
									}
									else
									{
										player.y = curvedMapFootHoldData[checkLandIndex_spare][1] + landY_foothold;
									}
								}

								player.isFootHold = true;
								player.Land();
							}
						}
					}
			}
		}

		// The shadow hides when the ground under the player is above the body's bottom.
		if (shadowY > player.body_bottom)
		{
			shadow.x = player.x;
			shadow.y = -1000f;
			shadow.RenderPosition();
		}
		else
		{
			// With a vehicle, the shadow is sized from the vehicle's bounds instead of the
			// player's.
			if (player.vehicle == string.Empty)
				currentBounds = player.ani.GetBounds();
			else
				currentBounds = player.GetVehicleObject().ani.GetBounds();

			// Centred under the sprite's bounds.
			shadow.x = player.x + currentBounds.center.x;
			shadow.y = shadowY;
			shadow.RenderPosition();
			// Fades and shrinks with the gap between the body and the ground. A 140-unit gap gives
			// (700 - 140) / 700 = 0.8.
			_tmpShadowDistanceScale = (700 + shadowY - player.body_bottom) / 700f;
			// A player below y 0 has no shadow width.
			if (player.y < 0)
			{
				shadow.scaleX = 0;
			}
			else
			{
				// Width is the bounds width over 53, times scale, 0.9 and the gap factor. A
				// 106-wide sprite at scale 1 with a 0.8 factor gives 1.44.
				shadow.scaleX = (currentBounds.size.x * player.scaleX / 53f) * 0.9f * _tmpShadowDistanceScale;
			}
			shadow.RenderScale();

			shadow.colorA = _tmpShadowDistanceScale;
			shadow.RenderColor();
		}

		// From here on, the land pet stands on lands[12], a fixed screen slot. checkLandIndex is
		// reused only as that slot number.
		checkLandIndex = 12;
		checkLandIndex_spare = 14;

		// During the intro the pet shadow is parked off screen.
		if (playStatus == STATUS_INTRO)
		{
			shadow_pet.x = petLand.x + currentBounds.center.x;
			shadow_pet.y = -1000f;
			shadow_pet.RenderPosition();
		}
		else
		{
			// The land pet never sinks below its fixed tile. It is snapped up to the tile height
			// plus its margin and landed.
			if (petLand.y < lands[checkLandIndex].y + petLand.marginY)
			{
				petLand.Land();
				petLand.y = lands[checkLandIndex].y + petLand.marginY;
			}
			// The pet keeps the tile height it last stood on.
			petLand.lastCheckedLandY = lands[checkLandIndex].y;

			currentBounds = petLand.ani.GetBounds();

			shadow_pet.x = petLand.x + currentBounds.center.x;
			// The pet shadow sits 97 below the pet's tile.
			shadow_pet.y = lands[checkLandIndex].y - 97;
			shadow_pet.RenderPosition();
			// The fade uses the player's gap, not the pet's, so both shadows fade together.
			_tmpShadowDistanceScale = (700 + shadowY - player.body_bottom) / 700f;
			if (player.y < 0)
			{
				shadow_pet.scaleX = 0;
			}
			else
			{
				shadow_pet.scaleX = (currentBounds.size.x * petLand.scaleX / 53f) * 0.9f * _tmpShadowDistanceScale;
				// Scales above 100 are treated as invalid and hidden.
				if(shadow_pet.scaleX > 100)
					shadow_pet.scaleX = 0;
			}
			shadow_pet.RenderScale();

			shadow_pet.colorA = _tmpShadowDistanceScale;
			shadow_pet.RenderColor();
		}


		// Position changes made during landing are applied before the pools move.
		player.RenderPosition();
		petSky.RenderPosition();

		// Caps the land pet's height at 400.
		if (petLand.y > 400)
		{
			petLand.y = 400;
		}

		petLand.RenderPosition();

		// Score popups and the boss move after the player, so they use this frame's position.
		UIManager.GetInstance().panelScore.MoveUpdate();

		bossManager.MoveAndUpdate();

		// Every pooled manager is stepped in the same way. A null from a pool counts toward
		// ActivationErrorCount.
		coinFieldManager.InitSearch();
		// Coins get distance as a float, and they keep their own spawn distance from Init.
		while (coinFieldManager.IsLeftNextObject() == true)
		{
			tmp_Coin = coinFieldManager.GetNextFieldObject();
			if (tmp_Coin == null) {
				ActivationErrorCount();
				continue;
			}
			tmp_Coin.MoveAndUpdate((float) distance);
			tmp_Coin.RenderPosition();
		}

		hurdle1fFieldManager.InitSearch();
		while (hurdle1fFieldManager.IsLeftNextObject() == true)
		{
			tmp_Hurdle = hurdle1fFieldManager.GetNextFieldObject();
			if (tmp_Hurdle == null) {
				ActivationErrorCount();
				continue;
			}
			// Only first-floor hurdles and big stones fall under gravity, at 0.2 of the player's
			// value.
			tmp_Hurdle.MoveGravityDropWithDeltaTime(gravityValue * 0.2f);
			tmp_Hurdle.MoveAndUpdate((float) distance, hurdle1fFieldManager);
			tmp_Hurdle.RenderPosition();
		}

		hurdle2fFieldManager.InitSearch();
		while (hurdle2fFieldManager.IsLeftNextObject() == true)
		{
			tmp_Hurdle = hurdle2fFieldManager.GetNextFieldObject();
			if (tmp_Hurdle == null) {
				ActivationErrorCount();
				continue;
			}
			tmp_Hurdle.MoveAndUpdate((float) distance, hurdle2fFieldManager);
			tmp_Hurdle.RenderPosition();
		}

		tornadoFieldManager.InitSearch();
		while (tornadoFieldManager.IsLeftNextObject() == true)
		{
			tmp_Hurdle = tornadoFieldManager.GetNextFieldObject();
			if (tmp_Hurdle == null) {
				ActivationErrorCount();
				continue;
			}
			tmp_Hurdle.MoveAndUpdate((float) distance, tornadoFieldManager);
			tmp_Hurdle.RenderPosition();
		}

		icevoltFieldManager.InitSearch();
		while (icevoltFieldManager.IsLeftNextObject() == true)
		{
			tmp_Hurdle = icevoltFieldManager.GetNextFieldObject();
			if (tmp_Hurdle == null) {
				ActivationErrorCount();
				continue;
			}
			tmp_Hurdle.MoveAndUpdate((float) distance, icevoltFieldManager);
			tmp_Hurdle.RenderPosition();
		}

		bigIcevoltFieldManager.InitSearch();
		while (bigIcevoltFieldManager.IsLeftNextObject() == true)
		{
			tmp_Hurdle = bigIcevoltFieldManager.GetNextFieldObject();
			if (tmp_Hurdle == null) {
				ActivationErrorCount();
				continue;
			}
			tmp_Hurdle.MoveAndUpdate((float) distance, bigIcevoltFieldManager);
			tmp_Hurdle.RenderPosition();
		}
		
		bigstoneFieldManager.InitSearch();
		while (bigstoneFieldManager.IsLeftNextObject() == true)
		{
			tmp_Bigstone = bigstoneFieldManager.GetNextFieldObject();
			if (tmp_Bigstone == null) {
				ActivationErrorCount();
				continue;
			}
			tmp_Bigstone.MoveGravityDropWithDeltaTime(gravityValue * 0.2f);
			tmp_Bigstone.MoveAndUpdate((float) distance);
			tmp_Bigstone.RenderPosition();
		}

		cloudFieldManager.InitSearch();
		while (cloudFieldManager.IsLeftNextObject() == true)
		{
			tmp_Cloud = cloudFieldManager.GetNextFieldObject();
			if (tmp_Cloud == null) {
				ActivationErrorCount();
				continue;
			}
			tmp_Cloud.MoveAndUpdate((float) distance);
			tmp_Cloud.RenderPosition();
		}

		fireballFieldManager.InitSearch();
		while (fireballFieldManager.IsLeftNextObject() == true)
		{
			tmp_Fireball = fireballFieldManager.GetNextFieldObject();
			if (tmp_Fireball == null) {
				ActivationErrorCount();
				continue;
			}
			tmp_Fireball.MoveAndUpdate((float) distance);
			tmp_Fireball.RenderPosition();
		}

		oddCloudFieldManager.InitSearch();
		while (oddCloudFieldManager.IsLeftNextObject() == true)
		{
			tmp_OddCloud = oddCloudFieldManager.GetNextFieldObject();
			if (tmp_OddCloud == null) {
				ActivationErrorCount();
				continue;
			}
			tmp_OddCloud.MoveAndUpdate((float) distance);
			tmp_OddCloud.RenderPosition();
		}
		
		effectFieldManager.InitSearch();
		while (effectFieldManager.IsLeftNextObject() == true)
		{
			tmp_Effect = effectFieldManager.GetNextFieldObject();
			if (tmp_Effect == null) {
				ActivationErrorCount();
				continue;
			}
			tmp_Effect.MoveAndUpdate((float) distance);
			tmp_Effect.RenderPosition();
		}
		
		effect3DFieldManager.InitSearch();
		while (effect3DFieldManager.IsLeftNextObject() == true)
		{
			tmp_Particle3D = effect3DFieldManager.GetNextFieldObject();
			if (tmp_Particle3D == null)
			{
				ActivationErrorCount();
				continue;
			}
			tmp_Particle3D.MoveAndUpdate((float) distance);
			tmp_Particle3D.RenderPosition();
		}

		labelFieldManager.InitSearch();
		while (labelFieldManager.IsLeftNextObject() == true)
		{
			tmp_FieldLabel = labelFieldManager.GetNextFieldLabel();
			if (tmp_FieldLabel == null) {
				ActivationErrorCount();
				continue;
			}
			tmp_FieldLabel.MoveAndUpdate((float) distance);
			tmp_FieldLabel.RenderPosition();
		}
		
		effectBossManager.InitSearch();
		while (effectBossManager.IsLeftNextObject() == true)
		{
			tmp_BossParticle = effectBossManager.GetNextFieldObject();
			if (tmp_BossParticle == null)
			{
				ActivationErrorCount();
				continue;
			}
			tmp_BossParticle.MoveAndUpdate((float) distance);
			tmp_BossParticle.RenderPosition();
		}

		iceballFieldManager.InitSearch();
		while (iceballFieldManager.IsLeftNextObject() == true)
		{
			tmp_Iceball = iceballFieldManager.GetNextFieldObject();
			if (tmp_Iceball == null) {
				ActivationErrorCount();
				continue;
			}
			tmp_Iceball.MoveAndUpdate((float) distance);
			tmp_Iceball.RenderPosition();
		}
		
		// All-kill ends once its time has passed, and its effect is hidden off screen.
		if (isAllKilling == true && Time.time > allKillingEndTime)
		{
			isAllKilling.Set(false);
			allKillEffect.gameObject.SetActive(false);
			allKillEffect.x = -1000f;
			allKillEffect.y = -1000f;
			allKillEffect.RenderPosition();
		}

		// The snow emitter is kept in step with the current speed.
		EffectManager.GetInstance().RefreshSnowEmitterSpeed();

		if (bonusLabel.gameObject.activeSelf == true)
		{
			bonusLabel.MoveAndUpdate();
		}

		if (UIManager.GetInstance().goldBonus.gameObject.activeSelf == true)
		{
			UIManager.GetInstance().goldBonus.MoveAndUpdate();
		}

		// The gold dragon moves every frame whether or not it is active.
		goldDragon.MoveAndUpdate();

		// Snapshot of distance for the end-of-run checks below.
		dist_ManageMotion = distance;

		if (player.isDied == false && playStatus != STATUS_INTRO)
		{
			// Falling below -200 or being pushed left of -180 uses a breath revive if one is
			// available and clamps the position there. Without one, the player dies with the
			// matching fall cause.
			if (player.y < - 200f)
			{
				if (player.StartBreath())
				{
					player.y = -200f;

					if (PlayerInfo.GetInstance().isSaveShieldInBreath == false)
					{
						itemStatusManager.StopShieldAllGrade();
					}
				}
				else
				{
					if (player.isDash == false && player.isDied == false)
					{
						// A fall is logged only when not dashing, and it is always counted and
						// kills the player.
						PlayerInfo.GetInstance().WriteLog("DIE_FALL", GameData.GetDistance());
					}
					player.isDieDownFall = true;
					GameData.number_TryPlayerDie ++;
					player.Die();
				}
			}
			else if (player.x < - 180f)
			{
				// During fever, except while dying to a tornado, being pushed off the left edge
				// just moves the player back to x 100.
				if(itemStatusManager.isFever == true && player.isTornadoDying== false && player.isTornadoDie == false)
				{
					// The fever rescue moves the player back on screen without using a breath.
					player.x = 100f;
				}
				else if (player.StartBreath())
				{
					player.x = -180f;

					if (PlayerInfo.GetInstance().isSaveShieldInBreath == false)
					{
						itemStatusManager.StopShieldAllGrade();
					}
				}
				else
				{
					if (player.isDash == false && player.isDied == false)
					{
						PlayerInfo.GetInstance().WriteLog("DIE_BUMP", GameData.GetDistance());
					}
					GameData.number_TryPlayerDie ++;
					player.isDieLeftFall = true;
					player.Die();
				}
			}
			else if (dist_ManageMotion > 100000000)
			{
				// At 100,000,000 internal units, 10,000,000 displayed, every item effect stops and
				// the player dies.
				itemStatusManager.StopAllItemEffects(true);
				player.Die();
			}
		}
	}

	/// <summary>
	/// More than 5 null pool objects in one run freezes time and quits the application. The count
	/// is reset only in GameStart.
	/// </summary>
	public void ActivationErrorCount()
	{
		_errorCount++;

		if (_errorCount > 5)
		{
			Debug.Log("TIMESCALE 0");
			Time.timeScale = 0;
			Application.Quit();
		}
	}

	/// <summary>
	/// Scratch state for CreateFieldItem: the tile's item array, the return flag, the slot counter
	/// and the slot's position and band.
	/// </summary>
	int[] fieldItems;

	bool returnValue1 = false;
	private int _i_tmp2;
	int posData;
	float posGroup;
	private bool CreateFieldItem(int laneIndex_p, int mapIndex_p)
	{
		// Returns true when any slot holds a positive item code. Slots at 0 or below are empty.
		returnValue1 = false;

		fieldItems = mapItemData[mapIndex_p];
		if (fieldItems != null)
		{
			// Each positive slot spawns one pooled object, coins and other items alike.
			for (_i_tmp2 = 0; _i_tmp2 < fieldItems.Length; _i_tmp2++)
			{
				if (fieldItems[_i_tmp2] > 0)
				{
					returnValue1 = true;
					tmp_Coin = coinFieldManager.GetNewObject();
					// Item slots are grouped in fours per tile. slot % 4 chooses left or right and
					// the upper or lower row, and slot / 4 chooses the band. Slot 6 is slot 2 of
					// group 1: x is the land x minus 20, y is 565 - 120 = 445, and its group
					// centre is 60 above it.
					posData = _i_tmp2 % 4;
					// posGroup takes an integer quotient, so slots 0 to 3 are band 0 and slots 4
					// to 7 band 1.
					posGroup = _i_tmp2 / 4;

					// The key combines the absolute tile index and the group, so it stays unique
					// after trimming. Tile 12 with 100 trimmed, group 1, gives 11210. Each coin in
					// the group gets the next ordinal under that key.
					bigstarindex = (mapIndex_p + _mapRemoveCount) * 100 + (int)posGroup * 10;
					
					switch (posData)
					{
						case 0:
							tmp_Coin.x = lands[laneIndex_p].x - 20f;
							tmp_Coin.y = 625f - 120 * posGroup;
							tmp_Coin.Init(fieldItems[_i_tmp2], tmp_Coin.x, tmp_Coin.y, (float) distance, false, Coin.FLY_DIR.NONE, true);
							tmp_Coin.SetGroupPos(lands[laneIndex_p].x, tmp_Coin.y - 60);
							break;
						case 1:
							// Slot 1 of band 0 sits at land x + 20 and y 625, with its group
							// centre 60 lower, at 565.
							tmp_Coin.x = lands[laneIndex_p].x + 20f;
							tmp_Coin.y = 625f - 120 * posGroup;
							tmp_Coin.Init(fieldItems[_i_tmp2], tmp_Coin.x, tmp_Coin.y, (float) distance, false, Coin.FLY_DIR.NONE, true);
							tmp_Coin.SetGroupPos(lands[laneIndex_p].x, tmp_Coin.y - 60);
							break;
						case 2:
							tmp_Coin.x = lands[laneIndex_p].x - 20f;
							tmp_Coin.y = 565f - 120 * posGroup;
							tmp_Coin.Init(fieldItems[_i_tmp2], tmp_Coin.x, tmp_Coin.y, (float) distance, false, Coin.FLY_DIR.NONE, true);
							tmp_Coin.SetGroupPos(lands[laneIndex_p].x, tmp_Coin.y + 60);
							break;
						case 3:
							tmp_Coin.x = lands[laneIndex_p].x + 20f;
							tmp_Coin.y = 565f - 120 * posGroup;
							tmp_Coin.Init(fieldItems[_i_tmp2], tmp_Coin.x, tmp_Coin.y, (float) distance, false, Coin.FLY_DIR.NONE, true);
							tmp_Coin.SetGroupPos(lands[laneIndex_p].x, tmp_Coin.y + 60);
							break;
					}

					// The first coin under a key gets ordinal 0, and each later coin in the same
					// group gets the next ordinal.
					if (itemStatusManager.bigStarList.ContainsKey(bigstarindex) == false)
					{
						itemStatusManager.bigStarList.Add(bigstarindex, 0);
					}
					tmp_Coin.bigStarIndex = itemStatusManager.bigStarList[bigstarindex];
					itemStatusManager.bigStarList[bigstarindex]++;

					// Only coins join the current coin group, which is later scored as a combo.
					if (tmp_Coin.IsCoin())
					{
						// A group that was empty starts with its fail flag cleared.
						if (coinGroupNums[coinGroupNumIndex] == 0)
						{
							coinGroupFails[coinGroupNumIndex] = false;
						}

						// Coins join the group chosen by the last item-less tile, so consecutive
						// item tiles form one group.
						tmp_Coin.itemGroup = coinGroupNumIndex;
						coinGroupNums[coinGroupNumIndex]++;
						coinGroupLastTime[coinGroupNumIndex] = Time.time;
					}

					if (petSky.isReady == true)
					{
						targetCoinIndex = -1;

						// Slots 0–7 map to pairs 0–3. Two coins landing in the same pair move the
						// sky pet to a random height from 415 to 619, and all pair counts reset.
						if (_i_tmp2 == 0 || _i_tmp2 == 1)
						{
							targetCoinIndex = 0;
						}
						else if (_i_tmp2 == 2 || _i_tmp2 == 3)
						{
							targetCoinIndex = 1;
						}
						else if (_i_tmp2 == 4 || _i_tmp2 == 5)
						{
							targetCoinIndex = 2;
						}
						else if (_i_tmp2 == 6 || _i_tmp2 == 7)
						{
							targetCoinIndex = 3;
						}

						if (targetCoinIndex > -1)
						{
							_airCoinCount[targetCoinIndex]++;
							if (_airCoinCount[targetCoinIndex] >= 2)
							{
								// Integer Range excludes 620, so the target height is 415 to 619,
								// reached over 1 s.
								petSky.SetTargetY(UnityEngine.Random.Range(415, 620), 1f);

								_airCoinCount[0] = 0;
								_airCoinCount[1] = 0;
								_airCoinCount[2] = 0;
								_airCoinCount[3] = 0;
							}
						}
					}
				}
			}
		}
		
		return returnValue1;
	}

    /// <summary>
    /// True when the player crossed down through the foothold this frame, is within 10 above the
    /// interpolated foothold, or is already standing on a slope foothold. Dashing never lands.
    /// </summary>
    private bool IsLandingFootHold()
    {
        // A foothold at -9 or below counts as absent, and a dash never lands on one.
        if (curvedMapFootHoldData[checkLandIndex][1] <= -9 || player.isDash == true)
        {
            return false;
        }

        // Big players stand 80 above a foothold, normal players 5.
        if (player.isBig == true)
        {
            landY_foothold = 80;
        }
        else
        {
            landY_foothold = 5;
        }

        // Past the midpoint the height is interpolated toward the next slope half, and before it
        // toward the previous one.
        if (_localDistanceForTileWithPlayer > 39.5f)
        {
            if (curvedMapFootHoldData[checkLandIndex + 1][0] == 1)
            {
                IsLandingFootHold_landY = (curvedMapFootHoldData[checkLandIndex + 1][1] - curvedMapFootHoldData[checkLandIndex][1]) * ((_localDistanceForTileWithPlayer - 39.5f) / _tileWidth)
                    + curvedMapFootHoldData[checkLandIndex][1]
                    + landY_foothold;
            }
            else
            {
                IsLandingFootHold_landY = curvedMapFootHoldData[checkLandIndex][1] + landY_foothold;
            }
        }
        else
        {
            if (curvedMapFootHoldData[checkLandIndex - 1][0] == 1)
            {
                IsLandingFootHold_landY = (curvedMapFootHoldData[checkLandIndex - 1][1] - curvedMapFootHoldData[checkLandIndex][1]) * ((39.5f - _localDistanceForTileWithPlayer) / _tileWidth)
                    + curvedMapFootHoldData[checkLandIndex][1]
                    + landY_foothold;
            }
            else
            {
                IsLandingFootHold_landY = curvedMapFootHoldData[checkLandIndex][1] + landY_foothold;
            }
        }

        // A crossing test between the previous and current frame, so a fast fall still registers.
        if (curvedMapFootHoldData[checkLandIndex][1] > player.y && curvedMapFootHoldData[checkLandIndex][1] <= player_beforeY && player.y < player_beforeY)
        {
            return true;
        }
        else if (IsLandingFootHold_landY + 10 >= player.y && curvedMapFootHoldData[checkLandIndex][1] <= player.y)
        {
            // For a flat foothold at 300 with landY 305, a player at 312 passes (315 >= 312, 300
            // <= 312).
            return true;
        }
        else if (curvedMapFootHoldData[checkLandIndex][0] == 1 && player.isFootHold)
        {
            // Standing on a slope foothold keeps the player on it while climbing.
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Same test as IsLandingFootHold for the left-edge tile. This variant always interpolates
    /// toward the previous entry before the midpoint.
    /// </summary>
    private bool IsLandingFootHold2()
    {
        // Same cut-off and dash rule for the left-edge tile.
        if (curvedMapFootHoldData[checkLandIndex_spare][1] <= -9 || player.isDash == true)
        {
            return false;
        }

        if (player.isBig == true)
        {
            landY_foothold = 80;
        }
        else
        {
            landY_foothold = 5;
        }

        if (_localDistanceForTileWithPlayer > 39.5f)
        {
            if (curvedMapFootHoldData[checkLandIndex_spare + 1][0] == 1)
            {
                IsLandingFootHold_landY = (curvedMapFootHoldData[checkLandIndex_spare + 1][1] - curvedMapFootHoldData[checkLandIndex_spare][1]) * ((_localDistanceForTileWithPlayer - 39.5f) / _tileWidth)
                    + curvedMapFootHoldData[checkLandIndex_spare][1]
                    + landY_foothold;
            }
            else
            {
                IsLandingFootHold_landY = curvedMapFootHoldData[checkLandIndex_spare][1] + landY_foothold;
            }
        }
        else
        {
            IsLandingFootHold_landY = (curvedMapFootHoldData[checkLandIndex_spare - 1][1] - curvedMapFootHoldData[checkLandIndex_spare][1]) * ((39.5f - _localDistanceForTileWithPlayer) / _tileWidth)
                + curvedMapFootHoldData[checkLandIndex_spare][1]
                + landY_foothold;
        }

        // Same crossing test as IsLandingFootHold.
        if (curvedMapFootHoldData[checkLandIndex_spare][1] > player.y && curvedMapFootHoldData[checkLandIndex_spare][1] <= player_beforeY && player.y < player_beforeY)
        {
            return true;
        }
        else if (IsLandingFootHold_landY + 10 >= player.y && curvedMapFootHoldData[checkLandIndex_spare][1] < player.y)
        {
            return true;
        }
        else if (curvedMapFootHoldData[checkLandIndex_spare][0] == 1 && player.isFootHold)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

	public void CreateFieldWingCoin(float x_p, float y_p)
	{
		// One roll from 0 to 99 serves both coins. With roll 40 and percent 50 the first coin
		// spawns. A bomb rate of 15 lowers the roll to 25, which beats a double percent of 30, so
		// the second coin spawns too.
		tmpInt = UnityEngine.Random.Range(0, 100);
		// One roll decides both coins. Bomb and booster bonuses lower the roll, making the second
		// coin, from the character's double wing coin ability, more likely. The second coin is
		// placed 100 further along.
		if (tmpInt < PlayerInfo.GetInstance().GetWingCoinPercent())
		{
			tmp_Coin = coinFieldManager.GetNewObject();
			tmp_Coin.Init(30, x_p, y_p, (float)distance);
		}

		// The bomb and booster bonuses do not apply during the start booster, a breath or the last
		// boost.
		if (GetInstance().itemStatusManager.isBombOn == true && 
		    GetInstance().itemStatusManager.isStartBooster == false &&
		    GetInstance().player.isBreath == false &&
		    GetInstance().player.isLastBoosting == false
        )
		{
			tmpInt -= (int)(float)PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA().bombWingCoinRate;
        }

		if (GetInstance().itemStatusManager.isBoosterOn == true && 
		    GetInstance().itemStatusManager.isStartBooster == false &&
		    GetInstance().player.isBreath == false &&
		    GetInstance().player.isLastBoosting == false)
		{
			tmpInt -= (int)(float)PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA().boosterWingCoinRate;
        }

		// Compared against the double wing coin percentage after the bonuses.
		if (tmpInt < PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_doubleWingCoinPercent)
		{
			tmp_Coin = coinFieldManager.GetNewObject();
			tmp_Coin.Init(30, x_p, y_p, (float)distance + 100);
        }
	}

	public void CreateFieldWingCoinFixedPos(float x_p, float y_p)
	{
		// Only the single wing coin roll. Init gets the same extra arguments that map items use.
		if (UnityEngine.Random.Range(0, 100) < PlayerInfo.GetInstance().GetWingCoinPercent())
		{
			tmp_Coin = coinFieldManager.GetNewObject();
			tmp_Coin.Init(30, x_p, y_p, (float) distance, false, Coin.FLY_DIR.NONE, true);
		}
	}

	public void CreateFieldWingCoin(float x_p, float y_p, int coinType_p)
	{
		// This overload always spawns its coin, with no roll.
		tmp_Coin = coinFieldManager.GetNewObject();
		tmp_Coin.Init(30, x_p, y_p, (float)distance);
		// The character's own wing coin look replaces the requested type, except for the listed
		// types, which keep theirs.
		if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_wingcoinType > 0 &&
		    coinType_p != 40 &&
		    coinType_p != 43 &&
		    coinType_p != HURDLE_ACCEL &&
		    coinType_p != HURDLE_ODDCLOUD &&
		    coinType_p != 45 &&
		    coinType_p != 49 &&
		    coinType_p != 50 &&
		    coinType_p != HURDLE_CANNON
		    )
		{
			tmp_Coin.SetFlyCoin(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_wingcoinType);
		}
		else
		{
			tmp_Coin.SetFlyCoin(coinType_p);
		}
	}

	/// <summary>
	/// 47 is the red lollipop and 48 is the other lollipop. y is set again after Init.
	/// </summary>
	public void CreateFieldLollipop(float x_p, float y_p, bool isRed = false)
	{
		tmp_Coin = coinFieldManager.GetNewObject();
		if (isRed)
		{
			tmp_Coin.Init(47, x_p, y_p, (float) distance, false, Coin.FLY_DIR.NONE, true);
		}
		else
		{
			tmp_Coin.Init(48, x_p, y_p, (float) distance, false, Coin.FLY_DIR.NONE, true);
		}
		tmp_Coin.y = y_p;
	}

	public void CreateFieldWingCoinWithRainBow(float x_p, float y_p, int coinType_p)
	{
		// Both coins depend on the wing coin roll. A positive coinType_p adds a coloured second
		// coin, and here the character's type replaces it without an exception list.
		if (UnityEngine.Random.Range(0, 100) < PlayerInfo.GetInstance().GetWingCoinPercent())
		{
			tmp_Coin = coinFieldManager.GetNewObject();
			tmp_Coin.Init(30, x_p, y_p, (float)distance);

			if (coinType_p > 0) // bonus colorful
			{
				tmp_Coin = coinFieldManager.GetNewObject();
				tmp_Coin.Init(30, x_p, y_p, (float)distance);
				if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_wingcoinType > 0)
				{
					tmp_Coin.SetFlyCoin(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_wingcoinType);
				}
				else
				{
					tmp_Coin.SetFlyCoin(coinType_p);
				}
			}
		}
	}

	private void CreateFieldMultiHurdle(int laneIndex_p, int mapIndex_p)
	{
		// No hurdles spawn during fever or while the hurdle lock is on, so those tiles stay clear
		// for good. Each tile spawns only once.
		if (itemStatusManager.isFever == true || itemStatusManager.isHurdleLockOn == true)
		{
			return;
		}

		// The pet multiplier is refreshed for each tile spawned.
		CreateFieldHurdle_goldenMonsterPercentMultiple = PlayerInfo.GetInstance().GetGoldenMonsterPercentMultipleFromPet();
		
		// Golden monster chance in percent is the pet multiplier plus the character, accessory and
		// perk bonuses, and each equipped pet's perk.
		int _goldenMonsterPercentPlus = ((int)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_goldenMonsterPercentPlus + (int)PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA().goldenMosterPercentPlus) + (int)PlayerInfo.GetInstance().GetSettingAccessoryNowChar().perk_goldenMonsterPercentPlus;

		// Each equipped pet adds its own perk, only when that slot has both a name and data.
		if (PlayerInfo.GetInstance().pet != string.Empty && PlayerInfo.GetInstance().petData != null)
		{
			_goldenMonsterPercentPlus += (int)PlayerInfo.GetInstance().petData.perk_goldenMonsterPercentPlus;
		}
		
		if (PlayerInfo.GetInstance().pet2 != string.Empty && PlayerInfo.GetInstance().petData2 != null)
		{
			_goldenMonsterPercentPlus += (int)PlayerInfo.GetInstance().petData2.perk_goldenMonsterPercentPlus;
		}

		// A tile with no hurdle list or an empty one spawns nothing.
		if (mapMultiHurdleData[mapIndex_p] != null)
		{
			if (mapMultiHurdleData[mapIndex_p].Count > 0)
			{


				// Cleared once per tile. A match on any earlier entry keeps the flag true for the
				// remaining entries of that tile.
				isPreAccel = false;
				isAfterAccel = false;

				for (j = 0; j < mapMultiHurdleData[mapIndex_p].Count; j++)
				{
					multiHurdleVal = mapMultiHurdleData[mapIndex_p][j];

					// Entries with type 0, including those zeroed by
					// clearMapMultiHurdleDataAsAllKill, are skipped.
					if (multiHurdleVal[0] > 0)
					{
						if (multiHurdleVal[0] < 100)
						{
							// Big monster entries spawn only for bloodType 8. For other types the
							// whole tile's remaining hurdles are skipped, not just that entry.
							if ("CHAR" + PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType != "CHAR8")
							{
								if (multiHurdleVal[0] == HURDLE_BIG_MON_SLEEP || multiHurdleVal[0] == HURDLE_BIG_MON ||
								    multiHurdleVal[0] == HURDLE_BIG_MON_LEFT || multiHurdleVal[0] == HURDLE_BIG_MON_RIGHT)
								{
									
									return;
								}
							}

							// Type 2 uses the second-floor pool and type 4 the tornado pool. Every
							// other type below 100 is taken from the first-floor pool, even when
							// that object is not used.
							if (multiHurdleVal[0] == 2)
							{
								tmp_Hurdle = hurdle2fFieldManager.GetNewObject();
							}
							else if (multiHurdleVal[0] == 4)
							{
								tmp_Hurdle = tornadoFieldManager.GetNewObject();
							}
							else
							{
								tmp_Hurdle = hurdle1fFieldManager.GetNewObject();
							}

							// A type 4 tornado scores 50 and sits 240 above its stored height, but
							// it does not move.
							if (multiHurdleVal[0] == 4)
							{
								tmp_Hurdle.Init(lands[laneIndex_p].x, (float) distance, TORNADO, false);
								tmp_Hurdle.InitScore(50);
								tmp_Hurdle.y = multiHurdleVal[1] + 240;
							}
							else if (multiHurdleVal[0] == HURDLE_BOX_STONE)
							{
								// Box stones sit 30 below their stored height and play the
								// blockstone clip.
								tmp_Hurdle.Init(lands[laneIndex_p].x, (float) distance, BLOCKSTONE, false);
								tmp_Hurdle.y = multiHurdleVal[1] - 30;
								tmp_Hurdle.ani.Play("blockstone");
							}
							else if (multiHurdleVal[0] == HURDLE_ODDCLOUD)
							{
								// Odd clouds come from their own pool and sit 10 below the stored
								// height.
								tmp_OddCloud = oddCloudFieldManager.GetNewObject();
								tmp_OddCloud.y = 90 + multiHurdleVal[1] - 100;
								tmp_OddCloud.Init(lands[laneIndex_p].x, (float) distance);
							}
							else if (multiHurdleVal[0] == HURDLE_CANNON)
							{
								// Cannon and ring set y before Init, unlike most types.
								tmp_Hurdle.y = multiHurdleVal[1];
								tmp_Hurdle.Init(lands[laneIndex_p].x, (float) distance, CANNON, false);
							}
							else if (multiHurdleVal[0] == HURDLE_RING)
							{
								// A ring is two objects: the back half spawns first, and the front
								// half keeps a reference to it.
								tmp_Hurdle.y = multiHurdleVal[1];
								tmp_Hurdle.Init(lands[laneIndex_p].x, (float) distance, RING_BACK, false);
								tmp_Hurdle2 = tmp_Hurdle;
								
								tmp_Hurdle = hurdle1fFieldManager.GetNewObject();
								tmp_Hurdle.y = multiHurdleVal[1];
								tmp_Hurdle.Init(lands[laneIndex_p].x, (float) distance, RING, false);
								tmp_Hurdle.ringBackHurdle = tmp_Hurdle2;
							}
							else if (multiHurdleVal[0] == HURDLE_ACCEL)
							{
								// Accelerator pieces are chained using the neighbouring tiles. No
								// accelerator before means the start piece, none after means the
								// end piece. Each piece is linked to the next through
								// tmp_Hurdle2.frontAccel.
								if (mapIndex_p > 0 && mapIndex_p < mapMultiHurdleData.Count)
								{
									for (_i = 0; _i < mapMultiHurdleData[mapIndex_p - 1].Count; _i++)
										if (mapMultiHurdleData[mapIndex_p - 1][_i][0] == HURDLE_ACCEL)
											isPreAccel = true;
									for (_i = 0; _i < mapMultiHurdleData[mapIndex_p + 1].Count; _i++)
										if (mapMultiHurdleData[mapIndex_p + 1][_i][0] == HURDLE_ACCEL)
											isAfterAccel = true;

									if (isPreAccel == false && isAfterAccel == true)
									{
										tmp_Hurdle.Init(lands[laneIndex_p].x, (float) distance, ACCELERATOR_START, false);
										tmp_Hurdle.y = multiHurdleVal[1];
									}
									else if (isPreAccel == true && isAfterAccel == false)
									{
										tmp_Hurdle.Init(lands[laneIndex_p].x, (float) distance, ACCELERATOR_END, false);
										tmp_Hurdle.y = multiHurdleVal[1];
										tmp_Hurdle2.frontAccel = tmp_Hurdle.transform;
									}
									else
									{
										tmp_Hurdle.Init(lands[laneIndex_p].x, (float) distance, ACCELERATOR, false);
										tmp_Hurdle.y = multiHurdleVal[1];
										tmp_Hurdle2.frontAccel = tmp_Hurdle.transform;
									}

									// This piece becomes the link that the next accelerator piece,
									// on this tile or the next, attaches to through frontAccel.
									tmp_Hurdle2 = tmp_Hurdle;
								}
							}
							else
							{
								// One roll per monster. A hit turns moving monsters into "gold"
								// and standing ones into "golden", which score 100 plus the
								// accessory bonus.
								if (UnityEngine.Random.Range(0, 100) < (int)(float)CreateFieldHurdle_goldenMonsterPercentMultiple + _goldenMonsterPercentPlus)
								{
									if (multiHurdleVal[0] == HURDLE_MON_LEFT || multiHurdleVal[0] == HURDLE_MON_RIGHT)
									{
										hurdleType = gold;
									}
									else
									{
										hurdleType = golden;
									}
								}
								else if (multiHurdleVal[0] == HURDLE_MON_LEFT || multiHurdleVal[0] == HURDLE_MON_RIGHT)
								{
									hurdleType = monster;
								}
								else
								{
									hurdleType = normal;
								}

								// Big monsters never become golden, whatever the roll.
								if (multiHurdleVal[0] == HURDLE_BIG_MON_LEFT || multiHurdleVal[0] == HURDLE_BIG_MON_RIGHT)
								{
									hurdleType = monster;
								}
								else if (multiHurdleVal[0] == HURDLE_BIG_MON_SLEEP || multiHurdleVal[0] == HURDLE_BIG_MON)
								{
									hurdleType = normal;
								}

								// Moving monsters use the tile's x and play prefix plus monster
								// set, for example "monster10". Their direction comes from the
								// type name.
								if (multiHurdleVal[0] == HURDLE_MON_LEFT || multiHurdleVal[0] == HURDLE_BIG_MON_LEFT)
								{
									tmp_Hurdle.Init(lands[laneIndex_p].x, (float) distance, MOVING_LEFT, multiHurdleVal[0] == HURDLE_BIG_MON_LEFT ? true : false);
									tmp_Hurdle.ani.Play(hurdleType + _monsterNumber);
								}
								else if (multiHurdleVal[0] == HURDLE_MON_RIGHT || multiHurdleVal[0] == HURDLE_BIG_MON_RIGHT)
								{
									tmp_Hurdle.Init(lands[laneIndex_p].x, (float) distance, MOVING_RIGHT, multiHurdleVal[0] == HURDLE_BIG_MON_RIGHT ? true : false);
									tmp_Hurdle.ani.Play(hurdleType + _monsterNumber);
								}
								else
								{
									// Animation suffix is the hurdle value minus 1, so HURDLE_MON
									// (3) plays "_2". Big sleeping monsters play "_0" and big
									// awake monsters play "_2".
									tmp_Hurdle.Init(lands[laneIndex_p].x, (float) distance,
									                hurdleType + _monsterNumber + "_" + (multiHurdleVal[0] - 1),
									                (multiHurdleVal[0] == HURDLE_BIG_MON_SLEEP || multiHurdleVal[0] == HURDLE_BIG_MON)
										                ? true
										                : false);

									if (multiHurdleVal[0] == HURDLE_BIG_MON_SLEEP)
									{
										tmp_Hurdle.ani.Play(hurdleType + _monsterNumber + "_0");
									}
									else if (multiHurdleVal[0] == HURDLE_BIG_MON)
									{
										tmp_Hurdle.ani.Play(hurdleType + _monsterNumber + "_2");
									}
									else
									{
										tmp_Hurdle.ani.Play(hurdleType + _monsterNumber + "_" + (multiHurdleVal[0] - 1));
									}
								}

								// Monsters sit 240 above their stored height, and golden ones
								// score 100 plus the accessory bonus.
								tmp_Hurdle.y = multiHurdleVal[1] + 240;
								if (hurdleType == golden || hurdleType == gold)
								{
									tmp_Hurdle.InitScore(100 + (int)PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA().goldenMosterScorePlus);
									tmp_Hurdle.type2_1 = golden;
								}

								// Big monsters sit 310 higher and score 500.
								if (tmp_Hurdle.isBig == true)
								{
									tmp_Hurdle.y += 310f;
									tmp_Hurdle.InitScore(500);
								}
							}
						}
						else if (multiHurdleVal[0] < 300)
						{
							// Upward bolts sit 30 below the land tile rather than at the stored
							// height.
							if (multiHurdleVal[0] == HURDLE_VOLTUP)
							{
								tmp_Hurdle = icevoltFieldManager.GetNewObject();
								tmp_Hurdle.Init(lands[laneIndex_p].x, (float) distance, ICEVOLT, false);
								tmp_Hurdle.y = lands[laneIndex_p].y - 30f;
							}
							else if (multiHurdleVal[0] == HURDLE_VOLTDOWN)
							{
								tmp_Hurdle = icevoltFieldManager.GetNewObject();
								tmp_Hurdle.Init(lands[laneIndex_p].x, (float) distance, ICEVOLT, false);
								// Downward ice bolts hang 180 below the foothold and are flipped
								// 180 degrees.
								tmp_Hurdle.y = curvedMapFootHoldData[mapStartIndex + laneIndex_p][1] - 180;
								tmp_Hurdle.rotation = 180f;
								tmp_Hurdle.z = 900f;
								tmp_Hurdle.RenderRotation();
							}
							else if (multiHurdleVal[0] == HURDLE_VOLTLEFT)
							{
								tmp_Hurdle = icevoltFieldManager.GetNewObject();
								// Left bolts are shifted 42.5 left and sit 30 below the stored
								// height.
								tmp_Hurdle.Init(lands[laneIndex_p].x - 42.5f, (float) distance, ICEVOLT_LEFT, false);
								tmp_Hurdle.y = multiHurdleVal[1] - 30;
							}

							// Every 200s code starts the devil hovering, even when none of the
							// three bolt types matched.
							devil.StartHovering();
						}
						else if (multiHurdleVal[0] < 400)
						{
							// Clouds sit 10 below the stored height and also start the devil
							// hovering.
							tmp_Cloud = cloudFieldManager.GetNewObject();
							tmp_Cloud.Init(lands[laneIndex_p].x, (float) distance);
							tmp_Cloud.y = 90 + multiHurdleVal[1] - 100;
							devil.StartHovering();
						}
						else if (multiHurdleVal[0] < 500)
						{
							if (multiHurdleVal[0] == HURDLE_TORNADO)
							{
								tmp_Hurdle = tornadoFieldManager.GetNewObject();
								tmp_Hurdle.Init(lands[laneIndex_p].x, (float) distance, TORNADO, false);
								tmp_Hurdle.InitScore(50);
								tmp_Hurdle.y = multiHurdleVal[1] + 240;
								tmp_Hurdle.SetTornadoMoving();
							}
							else if (multiHurdleVal[0] == HURDLE_BIG_FIRE)
							{
								// Big fire entries spawn only for bloodType 2, and otherwise skip
								// the rest of the tile.
								if ("CHAR" + PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType != "CHAR2")
								{
									
									return;
								}

								// Big fire sits 40 above its stored height, a normal fireball 20.
								tmp_Fireball = fireballFieldManager.GetNewObject();
								tmp_Fireball.Init(lands[laneIndex_p].x, (float) distance, true, 0f, 0f, -500f, true);
								tmp_Fireball.y = multiHurdleVal[1] + 40;
							}
							else
							{
								tmp_Fireball = fireballFieldManager.GetNewObject();
								tmp_Fireball.Init(lands[laneIndex_p].x, (float) distance, false, 0f, 0f, -500f, true);
								tmp_Fireball.y = multiHurdleVal[1] + 20;
							}
						}
						else if (multiHurdleVal[0] < 600)
						{
							// A plain spring sits 240 above its stored height.
							if (multiHurdleVal[0] == HURDLE_SPRING)
							{
								tmp_Hurdle = hurdle1fFieldManager.GetNewObject();
								tmp_Hurdle.Init(lands[laneIndex_p].x, (float) distance, SPRING, false);
								tmp_Hurdle.y = multiHurdleVal[1] + 240;
								
							}
							// Super and down springs appear only for bloodType 6.
							if("CHAR"+PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType == "CHAR6")
							{
								if(multiHurdleVal[0] == HURDLE_SPRING_SUP)
								{
									tmp_Hurdle = hurdle1fFieldManager.GetNewObject();
									tmp_Hurdle.Init(lands[laneIndex_p].x, (float) distance, S_SPRING, false);
									tmp_Hurdle.y = multiHurdleVal[1] + 240;
								}
								if(multiHurdleVal[0] == HURDLE_SPRING_SDOWN)
								{
									tmp_Hurdle = hurdle1fFieldManager.GetNewObject();
									tmp_Hurdle.Init(lands[laneIndex_p].x, (float) distance, SD_SPRING, false);
									// The down spring sits higher, at 420 above.
									tmp_Hurdle.y = multiHurdleVal[1] + 420;
								}
							}
						}
						else if (multiHurdleVal[0] < 700)
						{
							// Every 600s code spawns a big stone 40 above its stored height.
							tmp_Bigstone = bigstoneFieldManager.GetNewObject();
							tmp_Bigstone.Init(lands[laneIndex_p].x, (float) distance, -500f);
							tmp_Bigstone.y = multiHurdleVal[1] + 40f;
						}
					}
				}
			}
		}
	}

	public Effect CreateFieldEffect(string type_p, float x_p, float y_p)
	{
		// Uses the pool's template z as the default depth.
		return CreateFieldEffect(type_p, x_p, y_p, effectFieldManager.targetObject.tran.localPosition.z);
	}

	public Effect CreateFieldEffect(string type_p, float x_p, float y_p, float depth_p)
	{
		tmp_Effect = effectFieldManager.GetNewObject();
		tmp_Effect.Init(type_p, x_p, y_p, (float) distance, depth_p);

		return tmp_Effect;
	}

	public FieldLabel CreateFieldLabel(string text_p, float x_p, float y_p, string subText_p = "")
	{
		// This overload always adds the random position jitter.
		return CreateFieldLabel(text_p, x_p, y_p, true, subText_p);
	}

	public FieldLabel CreateFieldLabel(string text_p, float x_p, float y_p, bool isRandomPos_p, string subText_p)
	{
		if (isRandomPos_p == true)
		{
			// Random jitter of 60–74 in x and 20–34 in y.
			x_p += UnityEngine.Random.Range(60, 75);
			y_p += UnityEngine.Random.Range(20, 35);
		}

		return CreateFieldLabel(text_p, x_p, y_p, labelFieldManager.targetLabel.z, subText_p);
	}

	public FieldLabel CreateFieldLabel(string text_p, float x_p, float y_p, float depth_p, string subText_p)
	{
		// Labels are skipped while dashing on the lowest performance level. Callers must accept
		// null.
		if (Options.staticPerformanceLevel == 1 && player.isDash == true)
		{
			return null;
		}

		// The label's distance is the spawn distance, used by MoveAndUpdate to scroll it.
		tmp_FieldLabel = labelFieldManager.GetNewObject();
		tmp_FieldLabel.Init(text_p, x_p, y_p, (float)distance, depth_p, subText_p);

		return tmp_FieldLabel;
	}

	public BossParticleEffect CreateFieldBossParticle(BossParticleEffect.TYPE type_p, float x_p, float y_p, float z_p, FieldObject valueTarget = null)
	{
		// Boss particles carry their spawn distance and an optional target object.
		tmp_BossParticle = effectBossManager.GetNewObject();
		tmp_BossParticle.Init(type_p, x_p, y_p, z_p, (float)distance, valueTarget);

		return tmp_BossParticle;
	}
	
	public Particle3D CreateFieldParticle(Particle3D.TYPE type_p, float x_p, float y_p, float z_p, FieldObject valueTarget = null)
	{
		// Same pattern for 3D particles, through their own pool.
		tmp_Particle3D = effect3DFieldManager.GetNewObject();
		tmp_Particle3D.Init(type_p, x_p, y_p, z_p, (float)distance, valueTarget);

		return tmp_Particle3D;
	}

	public void UpdateBackground()
	{
		// Does nothing until a player exists.
		if (player == null)
		{
			return;
		}
		// The colour flag simply follows this frame's speed-up flag.
		if (_isSpeedUp == true)
		{
			_isChangeBackgroundColor = true;
		}
		else
		{
			_isChangeBackgroundColor = false;
		}

			// Background scrolls at 0.2 × distance and wraps every 1024 units.
			_backgroundPosVector.x = -(((float) distance + readyDistance) * 0.2f%1024);

		// At distance 6000, 6000 × 0.2 = 1200 and 1200 % 1024 = 176, so x is -176.
		background.localPosition = _backgroundPosVector;
	}

	public bool IsReadyItem(int index_p)
	{
		// Item 5 comes from stage item 3. Item 3 is also counted as ready when stage item 1 is
		// held.
		if (index_p == 5)
		{
			return PlayerInfo.GetInstance().readyStageItems[3] > 0;
		}

		// Other indices are ready when their readyItems count is positive.
		tmpInt = (int) PlayerInfo.GetInstance().readyItems[index_p];
		if (index_p == 3 && PlayerInfo.GetInstance().readyStageItems[1] > 0)
		{
			return true;
		}

		if (tmpInt > 0)
		{
			return true;
		}

		return false;
	}

	public int InsertFeverCurvedMap()
	{
		_tmpMapDataArray = mapDataList.getCurvedMapFeverData();

		// New data goes right after the tiles currently on screen, so nothing visible changes. The
		// index is rounded up to even so slope pairs keep the same odd/even split that
		// ManageMotion uses to pick slope halves.
		int tmp_Index = mapStartIndex + landsLen;
		// With mapStartIndex 150, the insert goes at 171, rounded up to 172.
		if(tmp_Index % 2 == 1)
		tmp_Index ++;
		
		// Inserted into every data list at the same index in the same order.
		mapSpeedData.InsertRange(tmp_Index, _tmpMapDataArray.mapSpeedDatas);
		curvedMapFootHoldData.InsertRange(tmp_Index, _tmpMapDataArray.curvedFootHoldDatas);
		curvedMapData.InsertRange(tmp_Index, _tmpMapDataArray.curvedMapDatas);
		mapItemData.InsertRange(tmp_Index, _tmpMapDataArray.mapItemDatas);
		mapMultiHurdleData.InsertRange(tmp_Index, _tmpMapDataArray.mapMultiHurdleDatas);
		// Every tile from the insert point on has not spawned yet and is still false. Appending
		// falses at the end therefore keeps isUseFieldItem aligned.
		while (isUseFieldItem.Count < curvedMapData.Count)
		{
			isUseFieldItem.Add(false);
			// In this fever insert, middle art is appended by position, while the other inserts
			// pick it at random.
			mapMiddleData.Add(mapMiddleData.Count % 3);
		}

		// Returns an absolute tile index 6 tiles before the end of the inserted block. The caller
		// can use it to tell when the block has nearly been passed.
		return mapFullDataStartIndex + _tmpMapDataArray.curvedMapDatas.Count - 6;
	}
	
	/// <summary>
	/// Same insert for the super fever block.
	/// </summary>
	public int InsertSuperFeverCurvedMap()
	{
		_tmpMapDataArray = mapDataList.getCurvedMapSuperFeverData();

		int tmp_Index = mapStartIndex + landsLen;
		if(tmp_Index % 2 == 1)
			tmp_Index ++;

		mapSpeedData.InsertRange(tmp_Index, _tmpMapDataArray.mapSpeedDatas);
		curvedMapFootHoldData.InsertRange(tmp_Index, _tmpMapDataArray.curvedFootHoldDatas);
		curvedMapData.InsertRange(tmp_Index, _tmpMapDataArray.curvedMapDatas);
		mapItemData.InsertRange(tmp_Index, _tmpMapDataArray.mapItemDatas);
		mapMultiHurdleData.InsertRange(tmp_Index, _tmpMapDataArray.mapMultiHurdleDatas);
		while (isUseFieldItem.Count < curvedMapData.Count)
		{
			isUseFieldItem.Add(false);
			mapMiddleData.Add(UnityEngine.Random.Range(0, 3));
		}

		return mapFullDataStartIndex + _tmpMapDataArray.curvedMapDatas.Count - 6;
	}
	
	/// <summary>
	/// Same insert for the daisy fever block.
	/// </summary>
	public int InsertDaisyFeverCurvedMap()
	{
		_tmpMapDataArray = mapDataList.getCurvedMapDaisyFeverData();

		int tmp_Index = mapStartIndex + landsLen;
		if(tmp_Index % 2 == 1)
			tmp_Index ++;

		mapSpeedData.InsertRange(tmp_Index, _tmpMapDataArray.mapSpeedDatas);
		curvedMapFootHoldData.InsertRange(tmp_Index, _tmpMapDataArray.curvedFootHoldDatas);
		curvedMapData.InsertRange(tmp_Index, _tmpMapDataArray.curvedMapDatas);
		mapItemData.InsertRange(tmp_Index, _tmpMapDataArray.mapItemDatas);
		mapMultiHurdleData.InsertRange(tmp_Index, _tmpMapDataArray.mapMultiHurdleDatas);
		while (isUseFieldItem.Count < curvedMapData.Count)
		{
			isUseFieldItem.Add(false);
			mapMiddleData.Add(UnityEngine.Random.Range(0, 3));
		}

		return mapFullDataStartIndex + _tmpMapDataArray.curvedMapDatas.Count - 6;
	}
	
	/// <summary>
	/// Same insert for the special fever block.
	/// </summary>
	public int InsertSpecialFeverCurvedMap()
	{
		_tmpMapDataArray = mapDataList.getCurvedMapSpecialFeverData();

		int tmp_Index = mapStartIndex + landsLen;
		if(tmp_Index % 2 == 1)
			tmp_Index ++;

		mapSpeedData.InsertRange(tmp_Index, _tmpMapDataArray.mapSpeedDatas);
		curvedMapFootHoldData.InsertRange(tmp_Index, _tmpMapDataArray.curvedFootHoldDatas);
		curvedMapData.InsertRange(tmp_Index, _tmpMapDataArray.curvedMapDatas);
		mapItemData.InsertRange(tmp_Index, _tmpMapDataArray.mapItemDatas);
		mapMultiHurdleData.InsertRange(tmp_Index, _tmpMapDataArray.mapMultiHurdleDatas);
		while (isUseFieldItem.Count < curvedMapData.Count)
		{
			isUseFieldItem.Add(false);
			mapMiddleData.Add(UnityEngine.Random.Range(0, 3));
		}

		return mapFullDataStartIndex + _tmpMapDataArray.curvedMapDatas.Count - 6;
	}

	/// <summary>
	/// Inserts the adventure finish block. CheckForAdventure compares the returned index with
	/// mapFullDataStartIndex to add the next one.
	/// </summary>
	public int InsertFinishMap()
	{
		_tmpMapDataArray = mapDataList.getFinishMap();

		int tmp_Index = mapStartIndex + landsLen;
		if(tmp_Index % 2 == 1)
			tmp_Index ++;

		mapSpeedData.InsertRange(tmp_Index, _tmpMapDataArray.mapSpeedDatas);
		curvedMapFootHoldData.InsertRange(tmp_Index, _tmpMapDataArray.curvedFootHoldDatas);
		curvedMapData.InsertRange(tmp_Index, _tmpMapDataArray.curvedMapDatas);
		mapItemData.InsertRange(tmp_Index, _tmpMapDataArray.mapItemDatas);
		mapMultiHurdleData.InsertRange(tmp_Index, _tmpMapDataArray.mapMultiHurdleDatas);
		while (isUseFieldItem.Count < curvedMapData.Count)
		{
			isUseFieldItem.Add(false);
			mapMiddleData.Add(UnityEngine.Random.Range(0, 3));
		}

		// Same as the fever inserts, but the margin before the block end is 2 tiles.
		return mapFullDataStartIndex + _tmpMapDataArray.curvedMapDatas.Count - 2;
	}
	
	/// <summary>
	/// Same insert for the boss block, with the same 2-tile margin.
	/// </summary>
	public int InsertBossMap()
	{
		_tmpMapDataArray = mapDataList.getBossMap();
		int tmp_Index = mapStartIndex + landsLen;
		if(tmp_Index % 2 == 1)
			tmp_Index ++;

		mapSpeedData.InsertRange(tmp_Index, _tmpMapDataArray.mapSpeedDatas);
		curvedMapFootHoldData.InsertRange(tmp_Index, _tmpMapDataArray.curvedFootHoldDatas);
		curvedMapData.InsertRange(tmp_Index, _tmpMapDataArray.curvedMapDatas);
		mapItemData.InsertRange(tmp_Index, _tmpMapDataArray.mapItemDatas);
		mapMultiHurdleData.InsertRange(tmp_Index, _tmpMapDataArray.mapMultiHurdleDatas);
			while (isUseFieldItem.Count < curvedMapData.Count)
			{
				isUseFieldItem.Add(false);
				mapMiddleData.Add(UnityEngine.Random.Range(0, 3));
			}

		return mapFullDataStartIndex + _tmpMapDataArray.curvedMapDatas.Count - 2;
	}

	/// <summary>
	/// Once the view is 200 tiles into the lists, drops the oldest nSize entries from every
	/// parallel map list. All of them must be cut by the same amount, or tile data, items, hurdles
	/// and flags stop lining up.
	/// </summary>
	private void RemoveRangeMap(int nSize)
	{
		// Trimming starts only after 200 tiles and cuts 100, so after a trim mapStartIndex is at
		// least 100.
		if (mapStartIndex < 200)
			return;

		// Counts trimmed tiles so absolute indices can still be converted. With a full index of
		// 250 and one trim of 100, mapStartIndex becomes 150.
		_mapRemoveCount += nSize;

		// Every per-tile list is cut at the front by the same count.
		mapSpeedData.RemoveRange(0, nSize);
		curvedMapData.RemoveRange(0, nSize);
		curvedMapFootHoldData.RemoveRange(0, nSize);
		mapItemData.RemoveRange(0, nSize);
		mapMultiHurdleData.RemoveRange(0, nSize);
			mapMiddleData.RemoveRange(0, nSize);
		
		isUseFieldItem.RemoveRange(0, nSize);
		
		// Recomputed at once, so the rest of this frame uses the trimmed indices.
		mapStartIndex = mapFullDataStartIndex - _mapRemoveCount;
		
		// The devil keeps its own map index, so it is shifted back by the same amount.
		devil.AddMapStartIndex(-nSize);
		
		// A negative index is only logged.
		if (mapStartIndex < 0)
		{
			Debug.LogError("error"); 
		}
	}

	void OnApplicationPause(bool flag)
	{
		// Pauses only during play when the app goes to the background.
		if (flag == true)
		{
			if (playStatus == Main.STATUS_PLAY)
			{
				UIManager.GetInstance().Pause();
			}
		}
	}

	void CheckForAdventure()
	{
		// Both flags move every adventure frame.
		flagStart.UpdateMove();
		flagGoal.UpdateMove();

		if (makeFinish == true && mapFullDataStartIndex > FinishEndIndex)
		{
			FinishEndIndex = InsertFinishMap();
		}

		// The finish map is inserted once the goal is less than 300 displayed units ahead. After
		// that, another block is added each time the previous one is nearly passed.
		if (makeFinish == false && goalDistance - (float) distance * 0.1f < 300)
		{
			// With goalDistance 30000, distance 297100 gives 29710, and 30000 - 29710 = 290 is
			// under 300, so the first finish block is added.
			FinishEndIndex = InsertFinishMap();
			makeFinish = true;
		}

		// Reaching the goal ends the run like a death but sets isGoal.
		if (makeFinish == true && player.isDied == false && playStatus == Main.STATUS_PLAY &&CheckGoal())
		{
			// Music pauses and the run ends through GameOver, which sends the stage finish.
			GetInstance().PlayBGMPause();
			isGoal = true;
			player.SetDie();
			player.WriteLog();
			GameOver();
		}
	}

	public void PlayBGMPause()
	{
		SoundManager.GetInstance().bgm_play.Pause();
		SoundManager.GetInstance().boss_wing.Stop();
		SoundManager.GetInstance().boss_alert.Stop();
	}
	
	public void PlayBGMResume()
	{
		SoundManager.GetInstance().bgm_play.Resume();
	}

	public bool CheckGoal()
	{
		// Any clans call counts as reached.
		if (m_runType == RUNTYPE.CLANS)
		{
			return true;
		}

		if (m_runType == RUNTYPE.ADVENTURE)
		{
			// Clans always count as reached. Championship never ends by distance.
			return goalDistance - (int) ((float) distance*0.1f) <= 0;
		}

		return false;
	}

	/// <summary>
	/// Quits the application directly, without any end-of-run handling.
	/// </summary>
	public void SuspendGameOutByCheat()
	{
		Application.Quit();
	}
	
	private void CheckStartTimeOutAlarm()
	{
		// The warning is re-armed and its clock restarted for each run.
		isCheckTimeOut = false;
		startTime = DateTime.Now;
		// 13800 seconds is 3 h 50 m, and × 10,000,000 gives 138,000,000,000 ticks. That needs a
		// long.
		timeOutLimit = 13800;
		timeOutLimit *= 10000000;
	}
	
	private void DeleteStartTimeOutAlarm()
	{
	}
	
	private void CheckTimeOutAlarm()
	{
		// Only play time is checked, and only until the warning has been shown once.
		if(playStatus != STATUS_PLAY)
			return;
		if(isCheckTimeOut)
			return;
		
		// Uses wall-clock time, so paused time counts too. The warning pauses the game once per
		// run and restores the previous time scale on OK.
		ingTime = DateTime.Now - startTime;
		if(ingTime.Ticks > timeOutLimit)
		{
			isCheckTimeOut = true;
			// The current time scale is saved so OK can restore it exactly.
			timeoutReturn = Time.timeScale;
			Time.timeScale = 0;
			// Shows the run-length warning text as given, with OnClickTimeOutOK as its OK handler.
			UISystemPopup.OpenPopup(string.Empty, 
			                        "달리기를 시작하고\n[ffffff]3시간 50분[-]이 지났습니다.\n\n[ffc82b]4시간이 넘으면 기록이 저장되지 않으니[-]\n서둘러 달리기를 끝내 주세요!!",
			                               "ok", OnClickTimeOutOK);
			PlayBGMPause();
		}
	}
	
	public void OnClickTimeOutOK()
	{
		// Restores the time scale saved when the warning opened.
		Time.timeScale = timeoutReturn;
		// Music resumes only if the game was not already paused.
		if(Time.timeScale != 0)
		{
			Main.GetInstance().PlayBGMResume();
			PerformanceManager.GetInstance().CheckRoot();
		}
	}
}
