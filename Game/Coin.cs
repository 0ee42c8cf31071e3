/*
 * Coin is one collectible on the run field: a plain or big coin, a winged coin, an event token, or
 * a power-up item, picked by the integer in _type. Init resets a reused object and converts the
 * requested type through character, accessory and pet abilities. It then dresses the sprite and
 * wings and sets a base score. MoveAndUpdate must then run each frame with the current distance.
 * It moves the object through its flight states and magnet pull, and hit-tests it against the
 * player and pets, ending in ItemGetting on a catch or RemoveCoin when it leaves. Coins sharing an
 * itemGroup count down main.coinGroup* arrays together, and GetBonus pays out when a group is
 * collected with none lost.
 */
using UnityEngine;
using System.Collections;

public class Coin : FieldObject
{
	/// <summary>
	/// GetBonus multiplies a group's collected score by this plus coinBonusMulti percent; a group
	/// worth 100 with coinBonusMulti 10 yields (int)(100 * 0.5) = 50.
	/// </summary>
	public const float BONUS_COIN = 0.4f;
	/// <summary>
	/// GetBonus awards fever equal to coins collected in the group times this, truncated and raised
	/// to at least 1; 12 coins give (int)2.4 = 2.
	/// </summary>
	public const float BONUS_FEVER = 0.2f;
	
	/// <summary>
	/// Small coin tiers; CheckIsCoin and IsCoin_Small treat every value at or below 9 as a small
	/// coin, and Init builds their sprite name from the number itself, such as "coin3" for 3.
	/// </summary>
	public const int TYPE_COIN_1 = 1;
	public const int TYPE_COIN_2 = 2;
	public const int TYPE_COIN_3 = 3;
	public const int TYPE_COIN_4 = 4;
	public const int TYPE_COIN_5 = 5;
	public const int TYPE_COIN_6 = 6;
	public const int TYPE_COIN_7 = 7;
	public const int TYPE_COIN_8 = 8;
	public const int TYPE_COIN_9 = 9;
	
	/// <summary>
	/// Big coins; CheckIsCoin and IsCoin_Big count 21, 22, 23 and 25 as coins, while 24 is handled
	/// as a score balloon that spawns coins via CoinBomb.
	/// </summary>
	public const int TYPE_COIN_BIG_1 = 21;
	public const int TYPE_COIN_BIG_2 = 22;
	public const int TYPE_COIN_BIG_2_COIN = 23;
	public const int TYPE_COIN_BOMB = 24;
	public const int TYPE_COIN_BIG_2_KING = 25;
	
	/// <summary>
	/// Placeholder resolved by Init into a concrete winged tier from charAbillity_wingcoinType or
	/// GetWingCoinType, or by the Check*FlyTransform methods when a winged-coin ability is active.
	/// </summary>
	public const int TYPE_COIN_FLY_AUTO = 30;
	
	/// <summary>
	/// IsFlyCoin tests the contiguous range 30..42, so besides these nine tiers it also covers 40,
	/// 41 and 42 below.
	/// </summary>
	public const int TYPE_COIN_FLY_1 = 31;
	public const int TYPE_COIN_FLY_2 = 32;
	public const int TYPE_COIN_FLY_3 = 33;
	public const int TYPE_COIN_FLY_4 = 34;
	public const int TYPE_COIN_FLY_5 = 35;
	public const int TYPE_COIN_FLY_6 = 36;
	public const int TYPE_COIN_FLY_7 = 37;
	public const int TYPE_COIN_FLY_8 = 38;
	public const int TYPE_COIN_FLY_9 = 39;
	/// <summary>
	/// Bat tiers reached through CheckBatFlyTransform or SetFlyCoin; Init passes type - 106 + 1 to
	/// GetFlyCoinAniName, so BAT_3 (108) asks for tier 3.
	/// </summary>
	public const int TYPE_COIN_FLY_BAT_1 = 106;
	public const int TYPE_COIN_FLY_BAT_2 = 107;
	public const int TYPE_COIN_FLY_BAT_3 = 108;
	public const int TYPE_COIN_FLY_BAT_4 = 109;
	public const int TYPE_COIN_FLY_BAT_5 = 110;
	public const int TYPE_COIN_FLY_BAT_6 = 111;
	public const int TYPE_COIN_FLY_BAT_7 = 112;
	
	/// <summary>
	/// Summon tiers; Init's sprite lookup gives type - 114 + 1, so SUMMON_5 (118) is tier 5.
	/// </summary>
	public const int TYPE_COIN_FLY_SUMMON_1 = 114;
	public const int TYPE_COIN_FLY_SUMMON_2 = 115;
	public const int TYPE_COIN_FLY_SUMMON_3 = 116;
	public const int TYPE_COIN_FLY_SUMMON_4 = 117;
	public const int TYPE_COIN_FLY_SUMMON_5 = 118;
	public const int TYPE_COIN_FLY_SUMMON_6 = 119;
	public const int TYPE_COIN_FLY_SUMMON_7 = 120;
	
	/// <summary>
	/// Rabbit tiers, dressed with "item_wing4" and lowered by _flyRabbitCoinPos; RABBIT_1 (121)
	/// maps to tier 1.
	/// </summary>
	public const int TYPE_COIN_FLY_RABBIT_1 = 121;
	public const int TYPE_COIN_FLY_RABBIT_2 = 122;
	public const int TYPE_COIN_FLY_RABBIT_3 = 123;
	public const int TYPE_COIN_FLY_RABBIT_4 = 124;
	public const int TYPE_COIN_FLY_RABBIT_5 = 125;
	public const int TYPE_COIN_FLY_RABBIT_6 = 126;
	public const int TYPE_COIN_FLY_RABBIT_7 = 127;

	/// <summary>
	/// Maid tiers, dressed with "item_wing5"; MAID_7 (134) maps to tier 7.
	/// </summary>
	public const int TYPE_COIN_FLY_MAID_1 = 128;
	public const int TYPE_COIN_FLY_MAID_2 = 129;
	public const int TYPE_COIN_FLY_MAID_3 = 130;
	public const int TYPE_COIN_FLY_MAID_4 = 131;
	public const int TYPE_COIN_FLY_MAID_5 = 132;
	public const int TYPE_COIN_FLY_MAID_6 = 133;
	public const int TYPE_COIN_FLY_MAID_7 = 134;
	
	/// <summary>
	/// Cipao tiers, dressed with "item_wing7"; CIPAO_2 (136) maps to tier 2.
	/// </summary>
	public const int TYPE_COIN_FLY_CIPAO_1 = 135;
	public const int TYPE_COIN_FLY_CIPAO_2 = 136;
	public const int TYPE_COIN_FLY_CIPAO_3 = 137;
	public const int TYPE_COIN_FLY_CIPAO_4 = 138;
	public const int TYPE_COIN_FLY_CIPAO_5 = 139;
	public const int TYPE_COIN_FLY_CIPAO_6 = 140;
	public const int TYPE_COIN_FLY_CIPAO_7 = 141;
	
	/// <summary>
	/// Event and bomb specials; values 43 and above sit outside IsFlyCoin's range, yet the winged
	/// entries still get the wing dressing and curved fly-in in Init, while the two lollipops (47,
	/// 48) are plain ground pickups.
	/// </summary>
	public const int TYPE_COIN_FLY_EVT = 40;
	public const int TYPE_COIN_FLY_BOMB = 41;
	public const int TYPE_COIN_FLY_10 = 42;
	public const int TYPE_COIN_FLY_SONGPYEON_EVT = 43;
	public const int TYPE_COIN_FLY_NEWYEAR_EVT = 45;
	public const int TYPE_COIN_FLY_SKILL_BOMB = 46;
	public const int TYPE_COIN_LOLLIPOP_RED = 47;
	public const int TYPE_COIN_LOLLIPOP_PINK = 48;
	public const int TYPE_COIN_FLY_TAEGUKGI_EVT = 49;
	public const int TYPE_COIN_FLY_TREE_EVT = 50;
	public const int TYPE_COIN_FLY_AGE_EVT = 51;
	public const int TYPE_COIN_FLY_SUMMER_EVT = 52;
	public const int TYPE_COIN_FLY_ICEFLAKES_EVT = 53;
		
	/// <summary>
	/// IsItem covers 11..16 as one range plus 17 by name; TYPE_ITEM_RANDOM is replaced in Init
	/// before any sprite or score is chosen.
	/// </summary>
	public const int TYPE_ITEM_RANDOM = 11;
	public const int TYPE_BOOSTER = 12;
	public const int TYPE_MAGNET = 13;
	public const int TYPE_BIG = 14;
	public const int TYPE_BRIDGE = 15;
	public const int TYPE_BIGSTAR = 16;
	public const int TYPE_MAGNET_L = 17;
	
	/// <summary>
	/// Items numbered outside 11..17, which IsItem lists one by one; TYPE_ITEM_ROCKET is 58.
	/// </summary>
	public const int TYPE_BOMB = 102;
	public const int TYPE_FEVER = 103;
	public const int TYPE_FEVER_ADD = 104;
	public const int TYPE_BOOSTER_LEGEND = 105;
	public const int TYPE_FEVER_SPECIAL = 113;
	public const int TYPE_ITEM_ROCKET = 58;

	/// <summary>
	/// NONE and NORMAL both fall to the default movement branch in MoveAndUpdate; FLY_START eases
	/// into FLY_HOVERING, the _BACK pair does the same moving in the opposite x direction, and
	/// FLY_DIRECT is used by TYPE_COIN_FLY_BOMB.
	/// </summary>
	public enum STATUS
	{
		NONE,
		FLY_START,
		FLY_HOVERING,
		FLY_DIRECT,
		NORMAL,
		FLY_START_BACK,
		FLY_HOVERING_BACK
	};
	
	/// <summary>
	/// Chooses Init's fly-in height: UP targets 550, DOWN targets 150 with a steeper starting dy of
	/// -350, NONE picks one of the two at random.
	/// </summary>
	public enum FLY_DIR
	{
		NONE	= 0,
		UP		= 1,
		DOWN	= 2
	};


	public static int globalBigStarIndex;
	
	/// <summary>
	/// Main sprite; its atlas is swapped between the coin atlas and the event atlas, with
	/// isAtlasCoin recording which one is set.
	/// </summary>
	public UISprite spBody;
	/// <summary>
	/// Scale parent for the sprite; Init resets it to one and winged coins raise it to scale1_4.
	/// </summary>
	public Transform tranAni;
	public Transform tranBody;
	
	/// <summary>
	/// Refreshed from bossManager.magnetGuide at the top of every MoveAndUpdate; the magnet roll,
	/// hit tests and magnet curve all key on x passing below it.
	/// </summary>
	private float _magnetGuidLine = 1000;
	
	/// <summary>
	/// Position anchor: movement computes x = _startX - (nowDistance - _startDistance), so raising
	/// _startDistance raises x by the same amount and slows the coin's fall in x.
	/// </summary>
	private float _startX;
	private float _startY;
	private float _startTime;
	private float _startDistance;
	
	/// <summary>
	/// _targetY is the height a flying coin settles to, _targetDY the extra vertical rate added
	/// during FLY_START, and _magnetStartY the y at which magnet pull began.
	/// </summary>
	private float _targetY;
	private float _targetDY;
	private float _magnetStartY;
	
	/// <summary>
	/// Init sets this to -1; while big star or legend mode is on, only index 0 becomes the visible
	/// big coin and every other index, including -1, is hidden with zero score.
	/// </summary>
	public int bigStarIndex;
	/// <summary>
	/// Only used by the default, non-magnet movement; any nonzero value also makes the sprite spin.
	/// </summary>
	public float speedX, dropY;
	
	/// <summary>
	/// Current type; it is rewritten several times in Init and can change again each frame in
	/// CheckBigStarTransform.
	/// </summary>
	private int _type;
	/// <summary>
	/// _isMagnetChecked limits the magnet roll to once per Init, so an unlucky coin is never rolled
	/// again.
	/// </summary>
	private bool _isMagnet;
	private bool _isMagnetChecked;
	private bool _isMagnetPullable;
	/// <summary>
	/// Fever state captured at Init; fever coins add no fever gauge in GetFever and can show the
	/// "get_fever" effect.
	/// </summary>
	private bool _isFeverCoin;
	
	/// <summary>
	/// Set when the coin is caught, which stops further hit tests and the magnet curve for it.
	/// </summary>
	public bool isChecked;
	
	public STATUS status;
	/// <summary>
	/// Set by ItemGetting; RemoveCoin treats a visible coin that leaves without it as a lost group
	/// member.
	/// </summary>
	public bool isGot;
	
	/// <summary>
	/// Hidden coins are hit-tested like others but only increment GetHideCoinNum instead of
	/// scoring.
	/// </summary>
	private bool _isHide;
	
	/// <summary>
	/// Index into main.coinGroupNums, coinGroupGets, coinGroupGetScores and coinGroupFails.
	/// </summary>
	public int itemGroup;
	
	
	
	/// <summary>
	/// Wing attachment created once by CreateFlyCoin and kept across Inits, then shown or hidden
	/// per type.
	/// </summary>
	private FlyCoin		_flyCoin;
	private Transform	tranFlyCoin;
	
	/// <summary>
	/// Score before per-pickup multipliers; ItemGetting rounds it with Mathf.RoundToInt for most
	/// types.
	/// </summary>
	private float		_baseCoinScore;
	
	/// <summary>
	/// Last coin fetched from main.coinFieldManager by CreateCoinBomb or CreateCoinBombLeo.
	/// </summary>
	private Coin		_tmpCoin;
	
	/// <summary>
	/// Wing offsets; rabbit, maid and cipao wings sit 10 lower than the default _flyCoinPos.
	/// </summary>
	private	Vector3 _flyCipaoCoinPos = new Vector3(0, -10, 1);
	private	Vector3 _flyMaidCoinPos = new Vector3(0, -10, 1);
	private	Vector3 _flyRabbitCoinPos = new Vector3(0, -10, 1);
	private	Vector3 _flyCoinPos = new Vector3(0, 0, 1);
	
	private	Vector3 _flyCoinScale = new Vector3(1, 1, 1);
	private	Vector3 _flyCoinScale_daisy = new Vector3(0.5f, 0.5f, 1);
	private	Vector3 _flyCoinScaleTwo = new Vector3(2, 2, 1);
	private Vector3 _flyCoinScaleBomb = new Vector3(0.85f, 0.85f, 1);
	/// <summary>
	/// Explicit size for the "item_starBalloon" sprite, which is excluded from MakePixelPerfect so
	/// this scale is kept.
	/// </summary>
	private Vector3 _flyEvtCoinScale = new Vector3(163, 158, 1);
	
	/// <summary>
	/// Shared loop counter for the reroll loops in Init.
	/// </summary>
	private	int Init_i;
	
	/// <summary>
	/// Static, so every coin shares it: each hidden coin caught adds one, and RemoveCoin on any
	/// hidden coin resets it to 0.
	/// </summary>
	public static Xint		GetHideCoinNum = 0;
	
	/// <summary>
	/// Coins spawned by CoinBomb get false so CheckLegendFlyTransform cannot turn them into skill
	/// bombs, which would spawn more coins on pickup; CheckLegendFlyTransform sets it back to true
	/// after each use.
	/// </summary>
	private bool isCheckSkill = true;
	
	/// <summary>
	/// True while InitDelay waits; MoveAndUpdate returns at once during that time.
	/// </summary>
	private bool isDelay;
	
	
	/// <summary>
	/// The two wing sprites, copied from _flyCoin.spWing by CreateFlyCoin.
	/// </summary>
	private UISprite[]	spWing;
	
	public bool isRemoveCoin = false;

	/// <summary>
	/// Pool for TYPE_ITEM_RANDOM; every draw picks one of these seven with equal chance.
	/// </summary>
	private int[] tmpTypes = new int[]{TYPE_BIG
		,TYPE_MAGNET
		,TYPE_BOOSTER
		,TYPE_BIGSTAR
		,TYPE_BOMB
		,TYPE_FEVER
		,TYPE_ITEM_ROCKET
	};

	/// <summary>
	/// Lets Init and SetEventCoin swap the atlas only when it actually differs.
	/// </summary>
	private bool isAtlasCoin = true;
	private Vector3 scale1_4 = new Vector3(1.4f, 1.4f, 1f);
	
	public Coin()
	{
	}

	/// <summary>
	/// Caches the body transform so Init and SetEventCoin can scale it.
	/// </summary>
	public void Start()
	{
		tranBody = spBody.transform;
	}

	/// <summary>
	/// Plain entry: curved fly-in allowed, no fixed direction, character-exclusive check on.
	/// </summary>
	public void Init (int itemNum_p, float startX_p, float startY_p, float startDistance_p)
	{
		Init(itemNum_p, startX_p, startY_p, startDistance_p, true, 0);
	}
	/// <summary>
	/// Defers Init by delay seconds; isDelay keeps MoveAndUpdate idle until the coroutine finishes.
	/// </summary>
	public void InitDelay(int itemNum_p, float startX_p, float startY_p, float startDistance_p, FLY_DIR dir, float delay)
	{
		isDelay = true;
		StartCoroutine(DoInitDelay(itemNum_p, startX_p, startY_p, startDistance_p, dir, delay));
	}
	/// <summary>
	/// WaitForSeconds counts scaled time, so a paused game also pauses the pending Init.
	/// </summary>
	private IEnumerator DoInitDelay(int itemNum_p, float startX_p, float startY_p, float startDistance_p, FLY_DIR dir, float delay)
	{
		yield return new WaitForSeconds(delay);
		Init(itemNum_p, startX_p, startY_p, startDistance_p, true, dir);
		isDelay = false;
	}

	/// <summary>
	/// Moves the start to x -300, past the -200 removal line, so once nowDistance reaches the start
	/// distance the first MoveAndUpdate removes the coin instead of showing it.
	/// </summary>
	void NotCreate(ref float startX_p)
	{
		startX_p = -300;
	}


	/// <summary>
	/// Full reset and type resolution; the order of the steps below matters because each later step
	/// reads the _type left by the one before.
	/// </summary>
	public void Init
		(
			int itemNum_p, float startX_p, float startY_p, float startDistance_p, bool isCurveFlyIncomming,
			FLY_DIR dir = 0, bool isItemCheck = true
		)
	{
		// Five character-exclusive types are kept only when the playing character's bloodType,
		// prefixed with "CHAR", equals the string given for that type; otherwise the coin is
		// placed off-field by NotCreate.
		if(isItemCheck)
		{
			if(itemNum_p == TYPE_COIN_BOMB && "CHAR" + PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType !=  "CHAR1")
			{
				NotCreate(ref startX_p);
			}
			if(itemNum_p == TYPE_FEVER_ADD && "CHAR" + PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType !=  "CHAR4")
			{
				NotCreate(ref startX_p);
			}
			if(itemNum_p == TYPE_COIN_FLY_BOMB && "CHAR" + PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType !=  "CHAR3")
			{
				NotCreate(ref startX_p);
			}
			if(itemNum_p == TYPE_BOOSTER_LEGEND && "CHAR" + PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType !=  "CHAR5")
			{
				NotCreate(ref startX_p);
			}
			if(itemNum_p == TYPE_COIN_BIG_2_KING && "CHAR" + PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType !=  "CHAR7")
			{
				NotCreate(ref startX_p);
			}
		}

		// A previous SetEventCoin on this reused object may have left the event atlas in place.
		if(!isAtlasCoin)
		{
			isAtlasCoin = true;
			spBody.atlas = UIManager.GetInstance().atlasIngameCoin;
		}

		// Clears visual and motion leftovers from the object's previous use.
		spBody.alpha = 1;
		speedX = 0;
		dropY = 0;
		rotation = 0;
		RenderRotation();
		
		isRemoveCoin = false;


		_baseCoinScore = 0;
		_isFeverCoin = main.itemStatusManager.isFever;
		
		_isHide = false;
		_type = itemNum_p;

		// Callers that group coins for big-star mode set bigStarIndex after Init.
		bigStarIndex = -1;
		// Coin-up runs after super coin, so a coin raised to 7 stays 7; the winged chain runs
		// legend first, then each ability maps only its own source types, so once bat turns FLY_3
		// into BAT_3 (108) the later ones leave it.
		CheckSuperCoinTransform();
		CheckCoinUpTransform();
		CheckLegendCoinTransform();
		CheckLegendFlyTransform(ref _type);
		CheckBatFlyTransform(ref _type);
		CheckSummonFlyTransform(ref _type);
		CheckRabbitFlyTransform(ref _type);
		CheckMaidFlyTransform(ref _type);
		CheckCipaoFlyTransform(ref _type);
		
		// Reset before the switch so non-winged types get scale one unless a later case enlarges
		// them.
		tranAni.localScale = Vector3.one;
		switch(_type)
		{
			// Reached only when no conversion above replaced the placeholder.
			case TYPE_COIN_FLY_AUTO:
				if(_flyCoin == null)
				{
					CreateFlyCoin();
				}
				_flyCoin.gameObject.SetActive(true);
				// Wing flapping plays only at performance level 3; lower levels keep the wings
				// still.
				if(Options.staticPerformanceLevel == 3)
				{
					_flyCoin.wingAnimations[0].Play();
					_flyCoin.wingAnimations[1].Play();
				}else
				{
					_flyCoin.wingAnimations[0].Stop();
					_flyCoin.wingAnimations[1].Stop();
				}
				spWing[0].spriteName = "fly";
				spWing[1].spriteName = "fly";
				
				spWing[0].MakePixelPerfect();
				spWing[1].MakePixelPerfect();
				_flyCoin.Scale(1);
				
				// A positive charAbillity_wingcoinType overrides the tier and shows "coin9";
				// otherwise tiers 1..5 map to FLY_2..FLY_6, and tier 0 keeps TYPE_COIN_FLY_AUTO,
				// for which the score switch below has no case, leaving the base at 0.
				if(PlayerInfo.GetInstance ().GetCharacterAbillity_playing().charAbillity_wingcoinType > 0)
				{
					_type = (int)PlayerInfo.GetInstance ().GetCharacterAbillity_playing().charAbillity_wingcoinType;
					spBody.spriteName = "coin9";
				}
				else if(GetWingCoinType() == 1)
				{
					_type = TYPE_COIN_FLY_2;
					spBody.spriteName = "coin2";
				}else if(GetWingCoinType() == 2)
				{
					_type = TYPE_COIN_FLY_3;
					spBody.spriteName = "coin3";
				}else if(GetWingCoinType() == 3)
				{
					_type = TYPE_COIN_FLY_4;
					spBody.spriteName = "coin4";
				}else if(GetWingCoinType() == 4)
				{
					_type = TYPE_COIN_FLY_5;
					spBody.spriteName = "coin5";
				}else if(GetWingCoinType() == 5)
				{
					_type = TYPE_COIN_FLY_6;
					spBody.spriteName = "coin6";
				}
				
				
				spBody.MakePixelPerfect();

				tranAni.localScale = scale1_4;
				_flyCoin.Scale(1);
				break;
			// All winged and event-flyer types share the wing setup here; the inner switch then
			// picks sprites and wing art per family.
			case TYPE_COIN_FLY_1:
			case TYPE_COIN_FLY_2:
			case TYPE_COIN_FLY_3:
			case TYPE_COIN_FLY_4:
			case TYPE_COIN_FLY_5:
			case TYPE_COIN_FLY_6:
			case TYPE_COIN_FLY_7:
			case TYPE_COIN_FLY_8:
			case TYPE_COIN_FLY_9:
			case TYPE_COIN_FLY_EVT:
			case TYPE_COIN_FLY_BOMB:
			case TYPE_COIN_FLY_10:
			case TYPE_COIN_FLY_SONGPYEON_EVT:
			case TYPE_COIN_FLY_NEWYEAR_EVT:
			case TYPE_COIN_FLY_SKILL_BOMB:
			case TYPE_COIN_FLY_TAEGUKGI_EVT:
			case TYPE_COIN_FLY_TREE_EVT:
			case TYPE_COIN_FLY_AGE_EVT:
			case TYPE_COIN_FLY_SUMMER_EVT:
			case TYPE_COIN_FLY_ICEFLAKES_EVT:
			case TYPE_COIN_FLY_BAT_1:
			case TYPE_COIN_FLY_BAT_2:
			case TYPE_COIN_FLY_BAT_3:
			case TYPE_COIN_FLY_BAT_4:
			case TYPE_COIN_FLY_BAT_5:
			case TYPE_COIN_FLY_BAT_6:
			case TYPE_COIN_FLY_BAT_7:
			case TYPE_COIN_FLY_SUMMON_1:
			case TYPE_COIN_FLY_SUMMON_2:
			case TYPE_COIN_FLY_SUMMON_3:
			case TYPE_COIN_FLY_SUMMON_4:
			case TYPE_COIN_FLY_SUMMON_5:
			case TYPE_COIN_FLY_SUMMON_6:
			case TYPE_COIN_FLY_SUMMON_7:
			case TYPE_COIN_FLY_RABBIT_1:
			case TYPE_COIN_FLY_RABBIT_2:
			case TYPE_COIN_FLY_RABBIT_3:
			case TYPE_COIN_FLY_RABBIT_4:
			case TYPE_COIN_FLY_RABBIT_5:
			case TYPE_COIN_FLY_RABBIT_6:
			case TYPE_COIN_FLY_RABBIT_7:
			case TYPE_COIN_FLY_MAID_1:
			case TYPE_COIN_FLY_MAID_2:
			case TYPE_COIN_FLY_MAID_3:
			case TYPE_COIN_FLY_MAID_4:
			case TYPE_COIN_FLY_MAID_5:
			case TYPE_COIN_FLY_MAID_6:
			case TYPE_COIN_FLY_MAID_7:
			case TYPE_COIN_FLY_CIPAO_1:
			case TYPE_COIN_FLY_CIPAO_2:
			case TYPE_COIN_FLY_CIPAO_3:
			case TYPE_COIN_FLY_CIPAO_4:
			case TYPE_COIN_FLY_CIPAO_5:
			case TYPE_COIN_FLY_CIPAO_6:
			case TYPE_COIN_FLY_CIPAO_7:
				if(_flyCoin == null)
				{
					CreateFlyCoin();
				}
				_flyCoin.gameObject.SetActive(true);
				if(Options.staticPerformanceLevel == 3)
				{
					_flyCoin.wingAnimations[0].Play();
					_flyCoin.wingAnimations[1].Play();
				}else
				{
					_flyCoin.wingAnimations[0].Stop();
					_flyCoin.wingAnimations[1].Stop();
				}
				
				tranAni.localScale = scale1_4;
				// FLY_8 and FLY_9 get smaller wings at 0.75 scale.
				if(_type == TYPE_COIN_FLY_8 || _type == TYPE_COIN_FLY_9)
				{
					tranFlyCoin.localScale = Vector3.one;
					_flyCoin.Scale(0.75f);
				}
				
				// Default wing offset, which the rabbit, maid and cipao cases override.
				tranFlyCoin.localPosition = _flyCoinPos;
				switch(_type)
				{
					// Both bomb flyers show the star balloon with plain wings and the fixed
					// _flyEvtCoinScale body size.
					case TYPE_COIN_FLY_BOMB:
					case TYPE_COIN_FLY_SKILL_BOMB:
						tranAni.localScale = _flyCoinScaleBomb;
						spBody.spriteName = "item_starBalloon";
						tranBody.localScale = _flyEvtCoinScale;
						spWing[0].spriteName = "item_wing";
						spWing[1].spriteName = "item_wing";
						spWing[0].MakePixelPerfect();
						spWing[1].MakePixelPerfect();
						break;
					case TYPE_COIN_FLY_10:
						tranAni.localScale = Vector3.one;
						spBody.spriteName = "coin_big_2_coin";
						spWing[0].spriteName = "fly";
						spWing[1].spriteName = "fly";
						spWing[0].MakePixelPerfect();
						spWing[1].MakePixelPerfect();
						break;
					case TYPE_COIN_FLY_BAT_1:
					case TYPE_COIN_FLY_BAT_2:
					case TYPE_COIN_FLY_BAT_3:
					case TYPE_COIN_FLY_BAT_4:
					case TYPE_COIN_FLY_BAT_5:
					case TYPE_COIN_FLY_BAT_6:
					case TYPE_COIN_FLY_BAT_7:
						_flyCoin.Scale(1);
						// Tier number passed to GetFlyCoinAniName is the offset within the family
						// plus one, e.g. BAT_5 (110) gives 5.
						spBody.spriteName = CoinDataStr.GetInstance().GetFlyCoinAniName(_type - TYPE_COIN_FLY_BAT_1 + 1);
						spWing[0].spriteName = "item_wing2";
						spWing[1].spriteName = "item_wing2";
						spWing[0].MakePixelPerfect();
						spWing[1].MakePixelPerfect();
						break;
					case TYPE_COIN_FLY_SUMMON_1:
					case TYPE_COIN_FLY_SUMMON_2:
					case TYPE_COIN_FLY_SUMMON_3:
					case TYPE_COIN_FLY_SUMMON_4:
					case TYPE_COIN_FLY_SUMMON_5:
					case TYPE_COIN_FLY_SUMMON_6:
					case TYPE_COIN_FLY_SUMMON_7:
						_flyCoin.Scale(1);
						spBody.spriteName = CoinDataStr.GetInstance().GetFlyCoinAniName(_type - TYPE_COIN_FLY_SUMMON_1 + 1);
						spWing[0].spriteName = "item_wing3";
						spWing[1].spriteName = "item_wing3";
						spWing[0].MakePixelPerfect();
						spWing[1].MakePixelPerfect();
						break;
					case TYPE_COIN_FLY_RABBIT_1:
					case TYPE_COIN_FLY_RABBIT_2:
					case TYPE_COIN_FLY_RABBIT_3:
					case TYPE_COIN_FLY_RABBIT_4:
					case TYPE_COIN_FLY_RABBIT_5:
					case TYPE_COIN_FLY_RABBIT_6:
					case TYPE_COIN_FLY_RABBIT_7:
						_flyCoin.Scale(1);
						spBody.spriteName = CoinDataStr.GetInstance().GetFlyCoinAniName(_type - TYPE_COIN_FLY_RABBIT_1 + 1);
						spWing[0].spriteName = "item_wing4";
						spWing[1].spriteName = "item_wing4";
						spWing[0].MakePixelPerfect();
						spWing[1].MakePixelPerfect();
						tranFlyCoin.localPosition = _flyRabbitCoinPos;
						break;
					case TYPE_COIN_FLY_MAID_1:
					case TYPE_COIN_FLY_MAID_2:
					case TYPE_COIN_FLY_MAID_3:
					case TYPE_COIN_FLY_MAID_4:
					case TYPE_COIN_FLY_MAID_5:
					case TYPE_COIN_FLY_MAID_6:
					case TYPE_COIN_FLY_MAID_7:
						_flyCoin.Scale(1);
						spBody.spriteName = CoinDataStr.GetInstance().GetFlyCoinAniName(_type - TYPE_COIN_FLY_MAID_1 + 1);
						spWing[0].spriteName = "item_wing5";
						spWing[1].spriteName = "item_wing5";
						spWing[0].MakePixelPerfect();
						spWing[1].MakePixelPerfect();
						tranFlyCoin.localPosition = _flyMaidCoinPos;
						break;
					case TYPE_COIN_FLY_CIPAO_1:
					case TYPE_COIN_FLY_CIPAO_2:
					case TYPE_COIN_FLY_CIPAO_3:
					case TYPE_COIN_FLY_CIPAO_4:
					case TYPE_COIN_FLY_CIPAO_5:
					case TYPE_COIN_FLY_CIPAO_6:
					case TYPE_COIN_FLY_CIPAO_7:
						_flyCoin.Scale(1);
						spBody.spriteName = CoinDataStr.GetInstance().GetFlyCoinAniName(_type - TYPE_COIN_FLY_CIPAO_1 + 1);
						spWing[0].spriteName = "item_wing7";
						spWing[1].spriteName = "item_wing7";
						spWing[0].MakePixelPerfect();
						spWing[1].MakePixelPerfect();
						tranFlyCoin.localPosition = _flyCipaoCoinPos;
						break;
					default:
						_flyCoin.Scale(1);
						// Uses the original itemNum_p, not _type, so FLY_4 (34) asks for 4 and an
						// event type such as 43 asks for 13.
						spBody.spriteName = CoinDataStr.GetInstance().GetFlyCoinAniName(itemNum_p - 30);
						spWing[0].spriteName = "fly";
						spWing[1].spriteName = "fly";
						spWing[0].MakePixelPerfect();
						spWing[1].MakePixelPerfect();
						break;
				}
				
				break;
				
			// Non-winged types hide a wing left active from an earlier use.
			default:
				if(_flyCoin != null)
				{
					_flyCoin.gameObject.SetActive(false);
				}
				break;
			
		}
		
		isGot = false;
		SetVisible(true);

		// Anchors for all movement formulas in MoveAndUpdate.
		_startTime = UnityEngine.Time.time;
		_startX = startX_p;
		_startY = startY_p;
		_startDistance = startDistance_p;
		
		dx = 0;
		
		// NONE keeps the default movement unless a case below sets a flight status.
		status = STATUS.NONE;
		_isMagnet = false;
		_isMagnetChecked = false;
		
		
		
		// Random items: one draw, then rerolls granted by accessory and pet multipliers, then
		// distance gates, then tutorial overrides.
		if(_type == TYPE_ITEM_RANDOM) 
		{
			_type = tmpTypes[UnityEngine.Random.Range(0, tmpTypes.Length)];

			// Booster rerolls run N times for a multiplier of N and stop once TYPE_BOOSTER
			// appears; with N = 2 there are three draws, so the booster chance is 1 - (6/7)^3,
			// about 37%.
			if(PlayerInfo.GetInstance().GetSettingAccessoryNowChar(false).perk_boosterItemPercentMultiple > 1) {
				for(Init_i = 0; Init_i < PlayerInfo.GetInstance().GetSettingAccessoryNowChar(false).perk_boosterItemPercentMultiple; Init_i++) {
					if(_type != TYPE_BOOSTER)
					{
						_type = tmpTypes[UnityEngine.Random.Range(0, tmpTypes.Length)];
					}else
					{
						break;
					}
				}
			}
			// Each pet's base and perk multipliers are added together before the same booster
			// reroll.
			if(PlayerInfo.GetInstance().petData != null && PlayerInfo.GetInstance().petData.boosterItemPercentMultiple + PlayerInfo.GetInstance().petData.perk_boosterItemPercentMultiple > 1) {
				for(Init_i = 0; Init_i < PlayerInfo.GetInstance().petData.boosterItemPercentMultiple + PlayerInfo.GetInstance().petData.perk_boosterItemPercentMultiple; Init_i++) {
					if(_type != TYPE_BOOSTER)
					{
						_type = tmpTypes[UnityEngine.Random.Range(0, tmpTypes.Length)];
					}else
					{
						break;
					}
				}
			}
			if(PlayerInfo.GetInstance().petData2 != null && PlayerInfo.GetInstance().petData2.boosterItemPercentMultiple + PlayerInfo.GetInstance().petData2.perk_boosterItemPercentMultiple > 1) {
				for(Init_i = 0; Init_i < PlayerInfo.GetInstance().petData2.boosterItemPercentMultiple + PlayerInfo.GetInstance().petData2.perk_boosterItemPercentMultiple; Init_i++) {
					if(_type != TYPE_BOOSTER)
					{
						_type = tmpTypes[UnityEngine.Random.Range(0, tmpTypes.Length)];
					}else
					{
						break;
					}
				}
			}

			// Bomb rerolls start at 1, so a multiplier of N gives N - 1 rerolls; they run after
			// the booster loops and reroll anything that is not TYPE_BIG, including a booster just
			// won.
			if(PlayerInfo.GetInstance().GetSettingAccessoryNowChar(false).perk_bombItemPercentMultiple > 1) {
				for(Init_i = 1; Init_i < PlayerInfo.GetInstance().GetSettingAccessoryNowChar(false).perk_bombItemPercentMultiple; Init_i++) {
					if(_type != TYPE_BIG)
					{
						_type = tmpTypes[UnityEngine.Random.Range(0, tmpTypes.Length)];
					}else
					{
						break;
					}
				}
			}
			if(PlayerInfo.GetInstance().petData != null && PlayerInfo.GetInstance().petData.bombItemPercentMultiple + PlayerInfo.GetInstance().petData.perk_bombItemPercentMultiple > 1) {
				for(Init_i = 1; Init_i < PlayerInfo.GetInstance().petData.bombItemPercentMultiple + PlayerInfo.GetInstance().petData.perk_bombItemPercentMultiple; Init_i++) {
					if(_type != TYPE_BIG)
					{
						_type = tmpTypes[UnityEngine.Random.Range(0, tmpTypes.Length)];
					}else
					{
						break;
					}
				}
			}
			if(PlayerInfo.GetInstance().petData2 != null && PlayerInfo.GetInstance().petData2.bombItemPercentMultiple + PlayerInfo.GetInstance().petData2.perk_bombItemPercentMultiple > 1) {
				for(Init_i = 1; Init_i < PlayerInfo.GetInstance().petData2.bombItemPercentMultiple + PlayerInfo.GetInstance().petData2.perk_bombItemPercentMultiple; Init_i++) {
					if(_type != TYPE_BIG)
					{
						_type = tmpTypes[UnityEngine.Random.Range(0, tmpTypes.Length)];
					}else
					{
						break;
					}
				}
			}
			// Distance gates: before 30000 bridge becomes big, before 150000 big star becomes
			// magnet.
			if(_type == TYPE_BRIDGE && main.distance < 30000)
			{
				_type = TYPE_BIG;
			}
			if(_type == TYPE_BIGSTAR && main.distance < 150000)
			{
				_type = TYPE_MAGNET;
			}
			
			// Below 200000 the stronger items are swapped down; a big star drawn at distance
			// 160000 passes the check above and becomes a booster here.
			if(main.distance < 200000)
			{
				switch(_type)
				{
					case TYPE_FEVER:
						_type = TYPE_MAGNET;
						break;
					case TYPE_BOMB:
						_type = TYPE_BIG;
						break;
					case TYPE_BIGSTAR:
						_type = TYPE_BOOSTER;
						break;
				}
			}
			
			// Tutorial steps 0..3 force big, bridge, magnet, booster in turn; later steps keep the
			// random result but the step counter still advances.
			if(main.playStatus == Main.PLAYSTATUS.TUTORIAL)
			{
				switch(main.tutorialManager.tutorialItemStep)
				{
					case 0:
						_type = TYPE_BIG;
						break;
					case 1:
						_type = TYPE_BRIDGE;
						break;
					case 2:
						_type = TYPE_MAGNET;
						break;
					case 3:
						_type = TYPE_BOOSTER;
						break;
				}
				
				main.tutorialManager.tutorialItemStep++;
			}
		}
		
		if(IsItem())
		{
			z = 395;
		}
		// Random.Range(0, 101) returns 0..100, so "<= p" succeeds with chance (p + 1) / 101;
		// skillAbillity_fever 10 upgrades about 10.9% of fever items.
		if(_type == TYPE_FEVER && PlayerInfo.GetInstance().GetCharacterAbillity_playing().skillAbillity_fever > 0 && UnityEngine.Random.Range(0, 101) <= PlayerInfo.GetInstance().GetCharacterAbillity_playing().skillAbillity_fever)
		{
			_type = TYPE_FEVER_SPECIAL;
		}
		
		if(_type == TYPE_BOOSTER && PlayerInfo.GetInstance().GetCharacterAbillity_playing().skillAbillity_booster > 0 && UnityEngine.Random.Range(0, 101) <= PlayerInfo.GetInstance().GetCharacterAbillity_playing().skillAbillity_booster)
		{
			_type = TYPE_BOOSTER_LEGEND;
		}
		if(_type == TYPE_MAGNET && PlayerInfo.GetInstance().GetCharacterAbillity_playing().skillAbillity_magnet > 0 && UnityEngine.Random.Range(0, 101) <= PlayerInfo.GetInstance().GetCharacterAbillity_playing().skillAbillity_magnet)
		{
			_type = TYPE_MAGNET_L;
		}
		
		// Default draw order; flying coins raise depth to 2 below so they render above ground
		// coins.
		z = 400;
		if(spBody.depth != 0)	spBody.depth = 0;
		
		// Picks the sprite and whether the magnet may pull it: coins can be pulled, power-up items
		// cannot.
		switch(_type)
		{
			// Tiers 6 and 7 use the "_map" sprite variant.
			case TYPE_COIN_6:
			case TYPE_COIN_7:
				spBody.spriteName = "coin" + _type + "_map";
				_isMagnetPullable = true;
				break;
			case TYPE_COIN_1:
			case TYPE_COIN_2:
			case TYPE_COIN_3:
			case TYPE_COIN_4:
			case TYPE_COIN_5:
			case TYPE_COIN_8:
			case TYPE_COIN_9:
				spBody.spriteName = "coin" + _type;
				_isMagnetPullable = true;
				break;
			case TYPE_COIN_BIG_1:
				spBody.spriteName = "coin_big_1";
				_isMagnetPullable = true;
				break;
			case TYPE_COIN_BIG_2:
				spBody.spriteName = "coin_big_2";
				_isMagnetPullable = true;
				break;
			case TYPE_COIN_BIG_2_COIN:
				spBody.spriteName = "coin_big_2_coin";
				_isMagnetPullable = true;
				break;
			case TYPE_COIN_BOMB:
				spBody.spriteName = "item_starBalloon";
				_isMagnetPullable = true;
				
				tranBody.localScale = _flyEvtCoinScale;
				break;
			// The flying bomb skips the curved fly-in and uses FLY_DIRECT; its sprite was already
			// set by the wing switch.
			case TYPE_COIN_FLY_BOMB:
				status = STATUS.FLY_DIRECT;
				if(spBody.depth != 2)	spBody.depth = 2;
				_isMagnetPullable = true;
				
				break;
			case TYPE_COIN_BIG_2_KING:
				SetCoinBig2King();
				
				_isMagnetPullable = true;
				break;
			case TYPE_COIN_LOLLIPOP_PINK:
				tranAni.localScale = _flyCoinScaleTwo;
				spBody.spriteName = "item_lollipop_pink";
				_isMagnetPullable = true;
				break;
			case TYPE_COIN_LOLLIPOP_RED:
				tranAni.localScale = _flyCoinScaleTwo;
				spBody.spriteName = "item_lollipop_red";
				
				_isMagnetPullable = true;
				break;
			case TYPE_COIN_FLY_AUTO:
			case TYPE_COIN_FLY_1:
			case TYPE_COIN_FLY_2:
			case TYPE_COIN_FLY_3:
			case TYPE_COIN_FLY_4:
			case TYPE_COIN_FLY_5:
			case TYPE_COIN_FLY_6:
			case TYPE_COIN_FLY_7:
			case TYPE_COIN_FLY_8:
			case TYPE_COIN_FLY_9:
			case TYPE_COIN_FLY_EVT:
			case TYPE_COIN_FLY_10:
			case TYPE_COIN_FLY_SONGPYEON_EVT:
			case TYPE_COIN_FLY_NEWYEAR_EVT:
			case TYPE_COIN_FLY_SKILL_BOMB:
			case TYPE_COIN_FLY_TAEGUKGI_EVT:
			case TYPE_COIN_FLY_TREE_EVT:
			case TYPE_COIN_FLY_AGE_EVT:
			case TYPE_COIN_FLY_SUMMER_EVT:
			case TYPE_COIN_FLY_ICEFLAKES_EVT:
			case TYPE_COIN_FLY_BAT_1:
			case TYPE_COIN_FLY_BAT_2:
			case TYPE_COIN_FLY_BAT_3:
			case TYPE_COIN_FLY_BAT_4:
			case TYPE_COIN_FLY_BAT_5:
			case TYPE_COIN_FLY_BAT_6:
			case TYPE_COIN_FLY_BAT_7:
			case TYPE_COIN_FLY_SUMMON_1:
			case TYPE_COIN_FLY_SUMMON_2:
			case TYPE_COIN_FLY_SUMMON_3:
			case TYPE_COIN_FLY_SUMMON_4:
			case TYPE_COIN_FLY_SUMMON_5:
			case TYPE_COIN_FLY_SUMMON_6:
			case TYPE_COIN_FLY_SUMMON_7:
			case TYPE_COIN_FLY_RABBIT_1:
			case TYPE_COIN_FLY_RABBIT_2:
			case TYPE_COIN_FLY_RABBIT_3:
			case TYPE_COIN_FLY_RABBIT_4:
			case TYPE_COIN_FLY_RABBIT_5:
			case TYPE_COIN_FLY_RABBIT_6:
			case TYPE_COIN_FLY_RABBIT_7:
			case TYPE_COIN_FLY_MAID_1:
			case TYPE_COIN_FLY_MAID_2:
			case TYPE_COIN_FLY_MAID_3:
			case TYPE_COIN_FLY_MAID_4:
			case TYPE_COIN_FLY_MAID_5:
			case TYPE_COIN_FLY_MAID_6:
			case TYPE_COIN_FLY_MAID_7:
			case TYPE_COIN_FLY_CIPAO_1:
			case TYPE_COIN_FLY_CIPAO_2:
			case TYPE_COIN_FLY_CIPAO_3:
			case TYPE_COIN_FLY_CIPAO_4:
			case TYPE_COIN_FLY_CIPAO_5:
			case TYPE_COIN_FLY_CIPAO_6:
			case TYPE_COIN_FLY_CIPAO_7:
				// Curved entry: FLY_START with dx 2000 and dy -200; during boss play the direction
				// is forced DOWN.
				if(isCurveFlyIncomming)
				{
					status = STATUS.FLY_START;
					dx = 2000;
					dy = -200;
					y = _startY;
					z = 300;
					if(spBody.depth != 2)	spBody.depth = 2;
					
					if(main.bossManager.IsTypePlay())
					{
						dir = FLY_DIR.DOWN;
					}
					if(dir == FLY_DIR.UP)
					{
						_targetY = 550;
					}else if(dir == FLY_DIR.DOWN)
					{
						_targetY = 150;
						dy = -350;
					}else
					{
						if(UnityEngine.Random.Range(0, 2) == 0)
						{
							_targetY = 550;
						}
						else
						{
							_targetY = 150;
							dy = -350;
						}
					}
					// Extra vertical rate used throughout FLY_START; starting at y 300 and going
					// UP gives 550 - 300 = 250.
					_targetDY = _targetY - y;
				}
				
				_isMagnetPullable = true;
				break;
				
			case TYPE_ITEM_ROCKET:
				
				spBody.spriteName = "Coin_58";
				_isMagnetPullable = false;
				break;
			// During an event run with the Santa shoes event active, the booster shows the
			// "christmas" sprite instead.
			case TYPE_BOOSTER:
				spBody.spriteName = "booster";
				if(Main.GetInstance().m_runType == Main.RUNTYPE.EVENT && UIManager.GetInstance().popupEventsViewer.CheckSantaShoes())
				{
					spBody.spriteName = "christmas";
				}
				_isMagnetPullable = false;
				break;
			case TYPE_MAGNET:
				spBody.spriteName = "magnet";
				_isMagnetPullable = false;
				break;
			case TYPE_MAGNET_L:
				spBody.spriteName = "item_magnet_L";
				_isMagnetPullable = false;
				break;
			case TYPE_BIG:
				spBody.spriteName = "big";
				_isMagnetPullable = false;
				break;
			case TYPE_BRIDGE:
				spBody.spriteName = "mat";
				_isMagnetPullable = false;
				break;
			case TYPE_BIGSTAR:
				spBody.spriteName = "bigstar";
				_isMagnetPullable = false;
				break;
			case TYPE_BOMB:
				spBody.spriteName = "bomb";
				_isMagnetPullable = false;
				break;
			case TYPE_FEVER:
				spBody.spriteName = "fever";
				_isMagnetPullable = false;
				break;
			case TYPE_FEVER_ADD:
				spBody.spriteName = "item_feverRestoration";
				_isMagnetPullable = false;
				break;
			case TYPE_FEVER_SPECIAL:
				spBody.spriteName = "item_specialFever";
				_isMagnetPullable = false;
				break;
			case TYPE_BOOSTER_LEGEND:
				spBody.spriteName = "item_booster_legend";
				if(Main.GetInstance().m_runType == Main.RUNTYPE.EVENT && UIManager.GetInstance().popupEventsViewer.CheckSantaShoes())
				{
					spBody.spriteName = "christmas_gold";
				}
				_isMagnetPullable = false;
				break;
		}
		
		// MakePixelPerfect would resize the star balloon and undo its explicit body scale.
		if(spBody.spriteName != "item_starBalloon")
		{
			spBody.MakePixelPerfect();
		}
		
		isChecked = false;

		isFly = false;	// 여기에서 isFly를 미리 설정해놓는다.
		// Base score per type; isFly marks the winged tiers that get the flyshield and wing-coin
		// bonuses after the switch.
		switch(_type)
		{
			case TYPE_COIN_1:
				_baseCoinScore = 1;
				break;
			case TYPE_COIN_2:
				_baseCoinScore = 2;
				break;
			case TYPE_COIN_3:
				_baseCoinScore = 3;
				break;
			case TYPE_COIN_4:
				_baseCoinScore = 4;
				break;
			case TYPE_COIN_5:
				_baseCoinScore = 5;
				break;
			case TYPE_COIN_6:
				_baseCoinScore = 6;
				break;
			case TYPE_COIN_7:
				_baseCoinScore = 7;
				break;
			case TYPE_COIN_8:
				_baseCoinScore = 50;
				break;
			case TYPE_COIN_9:
				_baseCoinScore = 150;
				break;
			case TYPE_COIN_BIG_1:
				SetBigCoinScore();
				break;
			case TYPE_COIN_BIG_2:
				SetBigCoinScore();
				break;
			case TYPE_COIN_BIG_2_COIN:
				SetBigCoinScore2();
				break;
			
			case TYPE_COIN_LOLLIPOP_RED:
				
			case TYPE_COIN_LOLLIPOP_PINK:
				_baseCoinScore = 500;
				break;
			case TYPE_COIN_BOMB:
			case TYPE_COIN_FLY_BOMB:
			case TYPE_COIN_FLY_SKILL_BOMB:
				SetScoreWingBomb();
				break;
			case TYPE_COIN_BIG_2_KING:
				SetScoreCoinBig2King();
				break;
			case TYPE_COIN_FLY_1:
				_baseCoinScore = 10;
				isFly = true;
				break;
			case TYPE_COIN_FLY_2:
				_baseCoinScore = 20;
				isFly = true;
				break;
			case TYPE_COIN_FLY_3:
				_baseCoinScore = 30;
				isFly = true;
				break;
			case TYPE_COIN_FLY_4:
				_baseCoinScore = 40;
				isFly = true;
				break;
			case TYPE_COIN_FLY_5:
				_baseCoinScore = 50;
				isFly = true;
				break;
			case TYPE_COIN_FLY_6:
				_baseCoinScore = 60;
				isFly = true;
				break;
			case TYPE_COIN_FLY_7:
				_baseCoinScore = 100;
				isFly = true;
				break;
			case TYPE_COIN_FLY_8:
				_baseCoinScore = 50;
				isFly = true;
				break;
			case TYPE_COIN_FLY_9:
				// The skull bonus from PlayerInfo adds to FLY_9's 100.
				_baseCoinScore = (100 + PlayerInfo.GetInstance().GetSkullBonus());
				isFly = true;
				break;
			// Event flyers do not set isFly, so the wing multiplier is applied here instead; with
			// a base of 0 the result is just the truncated charAbillity_wingCoinBonusAdd.
			case TYPE_COIN_FLY_EVT:
			case TYPE_COIN_FLY_SONGPYEON_EVT:
			case TYPE_COIN_FLY_NEWYEAR_EVT:
			case TYPE_COIN_FLY_TAEGUKGI_EVT:
			case TYPE_COIN_FLY_TREE_EVT:
			case TYPE_COIN_FLY_AGE_EVT:
			case TYPE_COIN_FLY_SUMMER_EVT:
			case TYPE_COIN_FLY_ICEFLAKES_EVT:
				_baseCoinScore = 0;
				
				_baseCoinScore *= PlayerInfo.GetInstance ().GetCharacterAbillity_playing().charAbillity_wingCoinBonusMultiple;
				_baseCoinScore += (int)PlayerInfo.GetInstance ().GetCharacterAbillity_playing().charAbillity_wingCoinBonusAdd;
				break;
			case TYPE_COIN_FLY_10:
				_baseCoinScore = 200;
				isFly = true;
				break;
			case TYPE_COIN_FLY_BAT_1:
				_baseCoinScore = 40;
				isFly = true;
				break;
			case TYPE_COIN_FLY_BAT_2:
				_baseCoinScore = 50;
				isFly = true;
				break;
			case TYPE_COIN_FLY_BAT_3:
				_baseCoinScore = 60;
				isFly = true;
				break;
			case TYPE_COIN_FLY_BAT_4:
				_baseCoinScore = 70;
				isFly = true;
				break;
			case TYPE_COIN_FLY_BAT_5:
				_baseCoinScore = 80;
				isFly = true;
				break;
			case TYPE_COIN_FLY_BAT_6:
				_baseCoinScore = 90;
				isFly = true;
				break;
			case TYPE_COIN_FLY_BAT_7:
				_baseCoinScore = 130;
				isFly = true;
				break;
			case TYPE_COIN_FLY_SUMMON_1:
				_baseCoinScore = 45;
				isFly = true;
				break;
			case TYPE_COIN_FLY_SUMMON_2:
				_baseCoinScore = 55;
				isFly = true;
				break;
			case TYPE_COIN_FLY_SUMMON_3:
				_baseCoinScore = 65;
				isFly = true;
				break;
			case TYPE_COIN_FLY_SUMMON_4:
				_baseCoinScore = 75;
				isFly = true;
				break;
			case TYPE_COIN_FLY_SUMMON_5:
				_baseCoinScore = 85;
				isFly = true;
				break;
			case TYPE_COIN_FLY_SUMMON_6:
				_baseCoinScore = 95;
				isFly = true;
				break;
			case TYPE_COIN_FLY_SUMMON_7:
				_baseCoinScore = 135;
				isFly = true;
				break;
			case TYPE_COIN_FLY_RABBIT_1:
				_baseCoinScore = 50;
				isFly = true;
				break;
			case TYPE_COIN_FLY_RABBIT_2:
				_baseCoinScore = 60;
				isFly = true;
				break;
			case TYPE_COIN_FLY_RABBIT_3:
				_baseCoinScore = 70;
				isFly = true;
				break;
			case TYPE_COIN_FLY_RABBIT_4:
				_baseCoinScore = 80;
				isFly = true;
				break;
			case TYPE_COIN_FLY_RABBIT_5:
				_baseCoinScore = 90;
				isFly = true;
				break;
			case TYPE_COIN_FLY_RABBIT_6:
				_baseCoinScore = 100;
				isFly = true;
				break;
			case TYPE_COIN_FLY_RABBIT_7:
				_baseCoinScore = 140;
				isFly = true;
				break;
			case TYPE_COIN_FLY_MAID_1:
				_baseCoinScore = 55;
				isFly = true;
				break;
			case TYPE_COIN_FLY_MAID_2:
				_baseCoinScore = 65;
				isFly = true;
				break;
			case TYPE_COIN_FLY_MAID_3:
				_baseCoinScore = 75;
				isFly = true;
				break;
			case TYPE_COIN_FLY_MAID_4:
				_baseCoinScore = 85;
				isFly = true;
				break;
			case TYPE_COIN_FLY_MAID_5:
				_baseCoinScore = 95;
				isFly = true;
				break;
			case TYPE_COIN_FLY_MAID_6:
				_baseCoinScore = 105;
				isFly = true;
				break;
			case TYPE_COIN_FLY_MAID_7:
				_baseCoinScore = 145;
				isFly = true;
				break;
			case TYPE_COIN_FLY_CIPAO_1:
				_baseCoinScore = 60;
				isFly = true;
				break;
			case TYPE_COIN_FLY_CIPAO_2:
				_baseCoinScore = 70;
				isFly = true;
				break;
			case TYPE_COIN_FLY_CIPAO_3:
				_baseCoinScore = 80;
				isFly = true;
				break;
			case TYPE_COIN_FLY_CIPAO_4:
				_baseCoinScore = 90;
				isFly = true;
				break;
			case TYPE_COIN_FLY_CIPAO_5:
				_baseCoinScore = 100;
				isFly = true;
				break;
			case TYPE_COIN_FLY_CIPAO_6:
				_baseCoinScore = 110;
				isFly = true;
				break;
			case TYPE_COIN_FLY_CIPAO_7:
				_baseCoinScore = 150;
				isFly = true;
				break;
		}
		
		// Order is flyshield add, then multiply, then add; base 30, flyshield 10, multiple 2, add
		// 5 gives (30 + 10) * 2 + 5 = 85.
		if(isFly)
		{
			// The flyshield bonus applies only while the player has the flyshield and flyNextTime
			// has already passed.
			if(Main.GetInstance().player.isFlyshield == true && Main.GetInstance().player.flyNextTime < UnityEngine.Time.time && PlayerInfo.GetInstance().flyshieldAddScore > 0)
			{
				_baseCoinScore += PlayerInfo.GetInstance().flyshieldAddScore;
			}

			_baseCoinScore *= PlayerInfo.GetInstance ().GetCharacterAbillity_playing().charAbillity_wingCoinBonusMultiple;
			_baseCoinScore += (int)PlayerInfo.GetInstance ().GetCharacterAbillity_playing().charAbillity_wingCoinBonusAdd;
		}
	}

	/// <summary>
	/// Builds the wing attachment from the prefab, parents it under this coin and copies its two
	/// wing sprites; called at most once per object because _flyCoin is kept.
	/// </summary>
	void CreateFlyCoin()
	{
		_flyCoin = (FlyCoin)Object.Instantiate(PrefabManager.GetInstance().flyCoin);
		tranFlyCoin = _flyCoin.transform;
		tranFlyCoin.parent = gameObject.transform;
		tranFlyCoin.localPosition = _flyCoinPos;

		
		if(spWing == null)
		{	
			spWing = new UISprite[2];
		}

		spWing[0] = _flyCoin.spWing[0];
		spWing[1] = _flyCoin.spWing[1];
		
	}	
	
	/// <summary>
	/// Turns an already initialised coin into a winged one from a small-coin or winged type; it
	/// sets sprite and score but leaves _type and isFly as Init set them, except where SetEventCoin
	/// assigns _type, and it calls _flyCoin.Scale, which needs CreateFlyCoin to have run.
	/// </summary>
	public void SetFlyCoin(int type_p)
	{
		// While the legend booster is on, tiers 5..7 become the FLY_10 coin.
		if(type_p == TYPE_COIN_5 || type_p == TYPE_COIN_6 || type_p == TYPE_COIN_7)
		{
			if(main.itemStatusManager.isBoosterLegendOn == true)
			{
				type_p = TYPE_COIN_FLY_10;
			}
		}

		// Each ability maps only TYPE_COIN_5..7, so the first enabled ability in this order
		// decides the family and later ones no longer match.
		if(PlayerInfo.GetInstance ().GetCharacterAbillity_playing().charAbillity_BatFlyCoin)
		{
			switch(type_p)
			{
				case TYPE_COIN_5:
					type_p = TYPE_COIN_FLY_BAT_5;
					break;
				case TYPE_COIN_6:
					type_p = TYPE_COIN_FLY_BAT_6;
					break;
				case TYPE_COIN_7:
					type_p = TYPE_COIN_FLY_BAT_7;
					break;
			}

		}
		if(PlayerInfo.GetInstance ().GetCharacterAbillity_playing().charAbillity_SummonFlyCoin)
		{
			switch(type_p)
			{
				case TYPE_COIN_5:
					type_p = TYPE_COIN_FLY_SUMMON_5;
					break;
				case TYPE_COIN_6:
					type_p = TYPE_COIN_FLY_SUMMON_6;
					break;
				case TYPE_COIN_7:
					type_p = TYPE_COIN_FLY_SUMMON_7;
					break;
			}
			
		}
		if(PlayerInfo.GetInstance ().GetCharacterAbillity_playing().charAbillity_RabbitFlyCoin)
		{
			switch(type_p)
			{
				case TYPE_COIN_5:
					type_p = TYPE_COIN_FLY_RABBIT_5;
					break;
				case TYPE_COIN_6:
					type_p = TYPE_COIN_FLY_RABBIT_6;
					break;
				case TYPE_COIN_7:
					type_p = TYPE_COIN_FLY_RABBIT_7;
					break;
			}
		}

		if(PlayerInfo.GetInstance ().GetCharacterAbillity_playing().charAbillity_MaidFlyCoin)
		{
			switch(type_p)
			{
				case TYPE_COIN_5:
					type_p = TYPE_COIN_FLY_MAID_5;
					break;
				case TYPE_COIN_6:
					type_p = TYPE_COIN_FLY_MAID_6;
					break;
				case TYPE_COIN_7:
					type_p = TYPE_COIN_FLY_MAID_7;
					break;
			}
		}
		if(PlayerInfo.GetInstance ().GetCharacterAbillity_playing().charAbillity_CipaoFlyCoin)
		{
			switch(type_p)
			{
				case TYPE_COIN_5:
					type_p = TYPE_COIN_FLY_CIPAO_5;
					break;
				case TYPE_COIN_6:
					type_p = TYPE_COIN_FLY_CIPAO_6;
					break;
				case TYPE_COIN_7:
					type_p = TYPE_COIN_FLY_CIPAO_7;
					break;
			}
		}
		
		
		// The Check*FlyTransform chain runs again on the converted value; plain tiers 5..9 are not
		// in IsFlyCoin's range and pass through unchanged.
		CheckLegendFlyTransform(ref type_p);
		CheckBatFlyTransform(ref type_p);
		CheckSummonFlyTransform(ref type_p);
		CheckRabbitFlyTransform(ref type_p);
		CheckMaidFlyTransform(ref type_p);
		CheckCipaoFlyTransform(ref type_p);
		// Adds 150..249 to the start distance, which by the x formula raises x by the same amount.
		_startDistance += 150 + UnityEngine.Random.Range(0, 100);
		tranAni.localScale = scale1_4;
		switch(type_p)
		{
			case TYPE_COIN_5:
				spBody.spriteName = "coin5";
				_baseCoinScore = 50;
				_flyCoin.Scale(1);
				break;
			case TYPE_COIN_6:
				spBody.spriteName = "coin5";
				_baseCoinScore = 60;
				_flyCoin.Scale(1);
				break;
			case TYPE_COIN_7:
				spBody.spriteName = "coin7";
				_baseCoinScore = 100;
				_flyCoin.Scale(1);
				break;
			case TYPE_COIN_8:
				spBody.spriteName = "coin8";
				_flyCoin.Scale(0.75f);
				_baseCoinScore = 70;
				break;
			case TYPE_COIN_9:
				spBody.spriteName = "coin9";
				_flyCoin.Scale(0.75f);
				_baseCoinScore = 70;
				break;
			case TYPE_COIN_FLY_9:
				_flyCoin.Scale(1);
				spBody.spriteName = "coin9";
				_baseCoinScore = (100 + PlayerInfo.GetInstance().GetSkullBonus());
				break;
			case TYPE_COIN_FLY_10:
				_flyCoin.Scale(1);
				spBody.spriteName = "coin_big_2_coin";
				_baseCoinScore = 200;
				tranAni.localScale = Vector3.one;
				break;
			case TYPE_COIN_FLY_BAT_5:
				_baseCoinScore = 80;
				_flyCoin.Scale(1);
				// Sprite suffix is type minus 105, so BAT_5..7 (110..112) show "coin5".."coin7".
				spBody.spriteName = "coin" + (type_p - TYPE_BOOSTER_LEGEND);
				break;
			case TYPE_COIN_FLY_BAT_6:
				_baseCoinScore = 90;
				_flyCoin.Scale(1);
				spBody.spriteName = "coin" + (type_p - TYPE_BOOSTER_LEGEND);
				break;
			case TYPE_COIN_FLY_BAT_7:
				_baseCoinScore = 130;
				_flyCoin.Scale(1);
				spBody.spriteName = "coin" + (type_p - TYPE_BOOSTER_LEGEND);
				break;
			case TYPE_COIN_FLY_SUMMON_5:
				_baseCoinScore = 85;
				_flyCoin.Scale(1);
				// Subtracting 113 maps SUMMON_5..7 (118..120) to "coin5".."coin7".
				spBody.spriteName = "coin" + (type_p - TYPE_FEVER_SPECIAL);
				break;
			case TYPE_COIN_FLY_SUMMON_6:
				_baseCoinScore = 95;
				_flyCoin.Scale(1);
				spBody.spriteName = "coin" + (type_p - TYPE_FEVER_SPECIAL);
				break;
			case TYPE_COIN_FLY_SUMMON_7:
				_baseCoinScore = 135;
				_flyCoin.Scale(1);
				spBody.spriteName = "coin" + (type_p - TYPE_FEVER_SPECIAL);
				break;
			case TYPE_COIN_FLY_RABBIT_5:
				_baseCoinScore = 90;
				_flyCoin.Scale(1);
				// Subtracting 120 maps RABBIT_5..7 (125..127) to "coin5".."coin7".
				spBody.spriteName = "coin" + (type_p - TYPE_COIN_FLY_SUMMON_7);
				break;
			case TYPE_COIN_FLY_RABBIT_6:
				_baseCoinScore = 100;
				_flyCoin.Scale(1);
				spBody.spriteName = "coin" + (type_p - TYPE_COIN_FLY_SUMMON_7);
				break;
			case TYPE_COIN_FLY_RABBIT_7:
				_baseCoinScore = 140;
				_flyCoin.Scale(1);
				spBody.spriteName = "coin" + (type_p - TYPE_COIN_FLY_SUMMON_7);
				break;
			case TYPE_COIN_FLY_EVT:
				SetEventCoin(type_p, "coin_big_3");
				break;
			case TYPE_COIN_FLY_SONGPYEON_EVT:
				SetEventCoin(type_p, "coin_big_4");
				break;
			case TYPE_COIN_FLY_ICEFLAKES_EVT:
				SetEventCoin(type_p, "iceflakes");
				break;
			case TYPE_COIN_FLY_AGE_EVT:
				SetEventCoin(type_p, "age_rose");
				break;
				
			case TYPE_COIN_FLY_NEWYEAR_EVT:
				// Random.Range(1, TYPE_ITEM_RANDOM) returns 1..10 and is formatted as two digits,
				// e.g. "07"; ItemGetting later reads those digits back from the sprite name.
				if(lormevex.GAME_DATA.eventDatas["EVT_COLLECT_WORD"]["TYPE"] == "1") { 
					SetEventCoin(type_p, "icon_event_maple" + string.Format("{0:00}", UnityEngine.Random.Range(1, TYPE_ITEM_RANDOM)));
				}else {
					SetEventCoin(type_p, "img_newyear_" + string.Format("{0:00}", UnityEngine.Random.Range(1, TYPE_ITEM_RANDOM)));
				}
				break;
			case TYPE_COIN_FLY_TAEGUKGI_EVT:
				// Random.Range(1, 5) picks a suffix 1..4, which ItemGetting reads back after the
				// 10-character prefix.
				SetEventCoin(type_p, "Taegeukgi_" + UnityEngine.Random.Range(1, 5));
				break;
			case TYPE_COIN_FLY_TREE_EVT:
				SetEventCoin(type_p, "treeday");
				break;
			case TYPE_COIN_FLY_SUMMER_EVT:
				// Twelve letter sprites, each with chance 1/12; ItemGetting uses the text after
				// "event_" as the collection key.
				switch(UnityEngine.Random.Range(0, 12)) {
					case 0:	SetEventCoin(type_p, "event_h");	break;
					case 1:	SetEventCoin(type_p, "event_a");	break;
					case 2:	SetEventCoin(type_p, "event_p");	break;
					case 3:	SetEventCoin(type_p, "event_y");	break;
					case 4:	SetEventCoin(type_p, "event_c");	break;
					case 5:	SetEventCoin(type_p, "event_o");	break;
					case 6:	SetEventCoin(type_p, "event_l");	break;
					case 7:	SetEventCoin(type_p, "event_s");	break;
					case 8:	SetEventCoin(type_p, "event_u");	break;
					case 9:	SetEventCoin(type_p, "event_m");	break;
					case 10:	SetEventCoin(type_p, "event_e");	break;
					default:	SetEventCoin(type_p, "event_r");	break;
				}
				break;
				
			// The skill bomb scores 10000 and is excluded from the flyshield and wing bonuses
			// below.
			case TYPE_COIN_FLY_SKILL_BOMB:
				tranAni.localScale = _flyCoinScaleBomb;
				spBody.spriteName = "item_starBalloon";
				spWing[0].spriteName = "item_wing";
				spWing[1].spriteName = "item_wing";
				spWing[0].MakePixelPerfect();
				spWing[1].MakePixelPerfect();
				SetScoreWingBomb();
				tranBody.localScale = _flyEvtCoinScale;
				break;
		}

		if(type_p != TYPE_COIN_FLY_SKILL_BOMB &&
			Main.GetInstance().player.isFlyshield == true &&
			Main.GetInstance().player.flyNextTime < UnityEngine.Time.time && 
			PlayerInfo.GetInstance().flyshieldAddScore > 0)
		{
			_baseCoinScore += PlayerInfo.GetInstance().flyshieldAddScore;
		}

		if(spBody.spriteName != "item_starBalloon")
		{
			spBody.MakePixelPerfect();
		}

		// Applied to every other type, including event flyers whose base SetEventCoin reset to 0,
		// leaving just the added amount.
		if(type_p != TYPE_COIN_FLY_SKILL_BOMB)
		{
			_baseCoinScore *= PlayerInfo.GetInstance ().GetCharacterAbillity_playing().charAbillity_wingCoinBonusMultiple;
			_baseCoinScore += (int)PlayerInfo.GetInstance ().GetCharacterAbillity_playing().charAbillity_wingCoinBonusAdd;
		}
	}

	/// <summary>
	/// Event tokens use the event atlas, hide the wings, scale to 1.7 and start with zero score;
	/// during field-boss play with player.x over 1000 they enter with FLY_START_BACK instead of
	/// FLY_START.
	/// </summary>
	void SetEventCoin(int type_p, string spName) {
		if(isAtlasCoin) {
			isAtlasCoin = false;
			spBody.atlas = UIManager.GetInstance().atlasIngameEvent;
		}
		_type = type_p;
		_flyCoin.gameObject.SetActive(false);
		spBody.spriteName = spName;
		tranAni.localScale = new Vector3(1.7f, 1.7f, 0);
		_baseCoinScore = 0;
		if(Main.GetInstance().bossManager.GetCurrentType() == FieldBossManager.TYPE.PLAY && main.player.x > 1000f)
		{
			status = STATUS.FLY_START_BACK;
		}
		else
		{
			status = STATUS.FLY_START;
		}
		dx = 0;
		dy = 0;
		y = _startY;
		if(spBody.depth != 2)	spBody.depth = 2;
		
		// Target equals the start height, so _targetDY is 0 and the fly-in adds no vertical drift.
		_targetY = _startY;
		_targetDY = _targetY - y;
		_isMagnetPullable = false;
	}
	
	
	/// <summary>
	/// TYPE_COIN_FLY_TREE_EVT is 50, so the base is 50 plus the truncated bigCoinScorePlus plus pet
	/// points; 50 + 10 + 0 = 60.
	/// </summary>
	public void SetBigCoinScore()
	{
		_baseCoinScore = TYPE_COIN_FLY_TREE_EVT + (int)PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA(false).bigCoinScorePlus;
		_baseCoinScore += AddScoreRainbowLegendStarByEquipPet();
	}
	
	/// <summary>
	/// Legend-coin base: 70 plus the same accessory and pet additions.
	/// </summary>
	public void SetBigCoinScore2()
	{
		_baseCoinScore = 70 + (int)PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA(false).bigCoinScorePlus;
		_baseCoinScore += AddScoreRainbowLegendStarByEquipPet();
	}

	/// <summary>
	/// Pet points apply only when _type is already BIG_1 or BIG_2_COIN, so callers must set _type
	/// before calling the score setters; each equipped pet's rainbowStarAndLegendStarScore is
	/// truncated and summed.
	/// </summary>
	public int AddScoreRainbowLegendStarByEquipPet()
	{
		if(_type != TYPE_COIN_BIG_1 && _type != TYPE_COIN_BIG_2_COIN)
		{
			return 0;
		}

		int totalScore = 0;

		PetData petData = PlayerInfo.GetInstance().GetPetData(PlayerInfo.GetInstance().pet);
		if(petData != null)
		{
			totalScore += (int)petData.rainbowStarAndLegendStarScore;
		}

		petData = PlayerInfo.GetInstance().GetPetData(PlayerInfo.GetInstance().pet2);
		if(petData != null)
		{
			totalScore += (int)petData.rainbowStarAndLegendStarScore;
		}

		return totalScore;

	}
	
	
	
	
	/// <summary>
	/// Hides the sprite while keeping it hit-testable; Init clears the flag.
	/// </summary>
	public void SetHide()
	{
		spBody.alpha = 0;
		_isHide = true;
	}
	
	/// <summary>
	/// Only coins keep the group anchor, which CheckBigStarTransform snaps to when big-star or
	/// legend mode merges a group into one coin; other types store 0.
	/// </summary>
	public void SetGroupPos(float startX, float startY)
	{
		if(IsCoin()) {
			_groupStartX = startX;
			_groupStartY = startY;
		}else {
			_groupStartX = 0;
			_groupStartY = 0;
		}
	}
	
	
	private float _groupStartX, _groupStartY;
	
	/// <summary>
	/// Scratch values for the magnet curve computed in MoveAndUpdate.
	/// </summary>
	private float totalDX;
	private float dx_tmp;
	private float totalDY;
	private float dyRate;
	
	/// <summary>
	/// Per-frame step: move by status, maybe start magnet pull, then remove or hit-test; all rates
	/// are per second through Time.smoothDeltaTime.
	/// </summary>
	public void MoveAndUpdate(float nowDistance_p)
	{
		if(isDelay)
		{
			return;
		}

		// Runs first so a big-star conversion this frame already applies to this frame's hit test
		// and score.
		CheckBigStarTransform();
		_magnetGuidLine = Main.GetInstance().bossManager.magnetGuide;
		switch(status)
		{
			// SetEventCoin leaves dx at 0, so after one frame of +3000 per second dx is positive
			// and the token jumps to x -500 to hover.
			case STATUS.FLY_START_BACK:
				_startDistance += (main.player.speed + dx) * UnityEngine.Time.smoothDeltaTime;
				x = _startX - (nowDistance_p - _startDistance);
				y += (dy + _targetDY) * UnityEngine.Time.smoothDeltaTime;
				dx += 3000 * UnityEngine.Time.smoothDeltaTime;
				dy += 1200 * UnityEngine.Time.smoothDeltaTime;
				if(dx > 0)
				{
					status = STATUS.FLY_HOVERING_BACK;
					x = -500;
					_startX = -500;
					_startY = y;
					_startDistance = main.distance;
					_startTime = UnityEngine.Time.time;
					RenderPosition();
				}
				break;
			// Hover moving the other way: x rises as nowDistance grows, slowed by 0.6 ×
			// player.speed per second.
			case STATUS.FLY_HOVERING_BACK:
				_startDistance += main.player.speed * 0.6f * UnityEngine.Time.smoothDeltaTime;
				// Closes 85% of the gap to _targetY each frame, so the settling speed depends on
				// frame rate.
				_startY += (_targetY - _startY) * 0.85f;
				x = _startX + (nowDistance_p - _startDistance);
				// Bobs 150 either side of _startY with the angle from elapsed time × 270; capped
				// at 900 below.
				y = _startY + MathDatas.Sin((int)((UnityEngine.Time.time - _startTime) * 270)) * 150;
				if(y > 900)	y = 900;
				break;
			// dx falls from 2000 at 3000 per second, so the phase lasts about 0.67 s; if
			// nowDistance grows at player.speed, x gains about 2000t - 1500t², roughly 667 in all,
			// while dy rises by 1200 per second.
			case STATUS.FLY_START:
				_startDistance += (main.player.speed + dx) * UnityEngine.Time.smoothDeltaTime;
				x = _startX - (nowDistance_p - _startDistance);
				y += (dy + _targetDY) * UnityEngine.Time.smoothDeltaTime;
				dx -= 3000 * UnityEngine.Time.smoothDeltaTime;
				dy += 1200 * UnityEngine.Time.smoothDeltaTime;
				if(dx < 0)
				{
					// Re-anchors at the current point so the hover continues without a jump.
					status = STATUS.FLY_HOVERING;
					_startX = x;
					_startY = y;
					_startDistance = main.distance;
					_startTime = UnityEngine.Time.time;
				}
				break;
			// The 0.6 × player.speed added to _startDistance cancels part of the distance advance,
			// so a hovering coin falls in x more slowly than ground coins.
			case STATUS.FLY_HOVERING:
				_startDistance += main.player.speed * 0.6f * UnityEngine.Time.smoothDeltaTime;
				_startY += (_targetY - _startY) * 0.85f;
				x = _startX - (nowDistance_p - _startDistance);
				y = _startY + MathDatas.Sin((int)((UnityEngine.Time.time - _startTime) * 270)) * 150;
				if(y > 900)	y = 900;
				break;
			// Moves 500 per second faster than distance-anchored objects.
			case STATUS.FLY_DIRECT:
				_startDistance += -500 * UnityEngine.Time.smoothDeltaTime;
				x = _startX - (nowDistance_p - _startDistance);
				break;
			default:
				// Magnet pull: dx grows by 100 per second toward player.x, and because it is added
				// to _startX undivided each frame the approach speeds up; once a step would
				// overshoot, x snaps to player.x.
				if(_isMagnet)
				{
					if(x < main.player.x)
					{
						dx += 100 * UnityEngine.Time.smoothDeltaTime;
					}
					else
					{
						dx -= 100 * UnityEngine.Time.smoothDeltaTime;
					}
					if(Mathf.Abs(dx) > Mathf.Abs(main.player.x - x))
					{
						x = main.player.x;
					}
					else
					{ 
						_startX += dx;
						x = _startX - (nowDistance_p - _startDistance);
					}
				}else
				{
					// Plain movement: speedX shifts the anchor, dropY moves y, and any motion
					// spins the sprite at 200 degrees per second.
					_startDistance += speedX * UnityEngine.Time.smoothDeltaTime;
					x = _startX - (nowDistance_p - _startDistance);
					y += dropY * UnityEngine.Time.smoothDeltaTime;
					if(speedX != 0 || dropY != 0)
					{
						rotation += 200 * UnityEngine.Time.smoothDeltaTime;
						RenderRotation();
					}
				}
				break;
		}
		
		// One magnet roll per Init once the magnet item is on and x passes the guide line, never
		// during FLY_START; magnetPercent 30 pulls 30 of 100 rolls, and the switch to NORMAL ends
		// any flight motion.
		if(main.itemStatusManager.isMagnetOn == true && x < _magnetGuidLine && !_isMagnetChecked && status != STATUS.FLY_START)
		{
			if(_isMagnetPullable && UnityEngine.Random.Range(0, 100) < main.itemStatusManager.magnetPercent)
			{
				_isMagnet = true;
				_magnetStartY = y;
				dx = 0;
				status = STATUS.NORMAL;
			}
			_isMagnetChecked = true;
		}

		// dx_tmp / totalDX is 0 at the guide line and 1 at player.x, so the angle passed to
		// MathDatas.Sin runs 90..180 and scales the pull toward player.y; it is skipped while
		// timeScale is 0.
		if(!isChecked && _isMagnet && UnityEngine.Time.timeScale > 0)
		{
			totalDX = _magnetGuidLine - main.player.x;
			dx_tmp = _magnetGuidLine - x;
			totalDY = main.player.y - _magnetStartY;
			dyRate = (1 - MathDatas.Sin(90 + (int)(dx_tmp / totalDX * 90))) * totalDY; 
			y = _magnetStartY + dyRate;
		}
		
		// Reverse flyers leave at x > 1600 or y < -1000, and are hit-tested only while hovering,
		// not during their one-frame start.
		if(status == STATUS.FLY_HOVERING_BACK || status == STATUS.FLY_START_BACK)
		{
			if(x > 1600 || y < -1000)
			{
				// A start booster collects anything leaving the field before it is removed.
				if(main.itemStatusManager.isStartBooster == true)
				{
					ItemGetting(null);
				}
				RemoveCoin();
			}else if(!isChecked && status != STATUS.FLY_START_BACK)
			{
				if(main.itemStatusManager.isStartBooster == true && x > main.player.x)
				{
					isChecked = true;
					ItemGetting(null);
				}else
				{
					// The hit test is made with the player's body index set to 1, and index 0 is
					// restored afterwards.
					main.player.SetBodyIndex(1);
					if(HitTestUseLastPosX(main.player))
					{
						isChecked = true;
						ItemGetting(null);
					}
				}
				main.player.SetBodyIndex(0);
			}
		}
		else if(x < -200 || y < -1000)
		{
			if(main.itemStatusManager.isStartBooster == true)
			{
				ItemGetting(null);
			}
			RemoveCoin();
		}else if(!isChecked && status != STATUS.FLY_START)
		{
			// A start booster collects everything once x passes player.x without a hit test.
			if(main.itemStatusManager.isStartBooster == true && x < main.player.x)
			{
				isChecked = true;
				ItemGetting(null);
			}else if(x < _magnetGuidLine)
			{
				main.player.SetBodyIndex(1);
				if(HitTestUseLastPosX(main.player))
				{
					isChecked = true;
					ItemGetting(null);
				}else
				{
					// Winged, non-event coins the player missed can still be caught by a ready
					// land or sky pet, whose data ItemGetting uses as a score multiplier.
					if(IsFlyCoin()
					   && _type != TYPE_COIN_FLY_EVT
					   && _type != TYPE_COIN_FLY_BOMB
					   && _type != TYPE_COIN_FLY_SKILL_BOMB
					   && _type != TYPE_COIN_FLY_SONGPYEON_EVT && _type != TYPE_COIN_FLY_ICEFLAKES_EVT
					   && _type != TYPE_COIN_FLY_AGE_EVT
					   && _type != TYPE_COIN_FLY_NEWYEAR_EVT
					   && _type != TYPE_COIN_FLY_TAEGUKGI_EVT
					   && _type != TYPE_COIN_FLY_TREE_EVT
					   && _type != TYPE_COIN_FLY_SUMMER_EVT) {
						if(main.petLand.isReady == true)
						{
							if(HitTestUseLastPosX(main.petLand))
							{
								isChecked = true;
								ItemGetting(main.petLand.nowPetData);
							}
						}
						if(main.petSky.isReady == true)
						{
							if(HitTestUseLastPosX(main.petSky))
							{
								isChecked = true;
								ItemGetting(main.petSky.nowPetData);
							}
						}
					}
				}
				main.player.SetBodyIndex(0);
			}
		}
	}
	
	/// <summary>
	/// Unclaimed visible coins fail their group: the count drops, coinGroupFails blocks GetBonus,
	/// and the group's tallies are cleared.
	/// </summary>
	private void RemoveCoin()
	{
		isRemoveCoin = true;
		
		isDelay = false;
		main.coinFieldManager.RemoveNowSearchingObject();
		if(!isGot && IsCoin() && !_isHide)
		{
			main.coinGroupNums[itemGroup]--;
			main.coinGroupFails[itemGroup] = true;
			main.coinGroupGets[itemGroup] = 0;
			main.coinGroupGetScores[itemGroup] = 0;
		}
		if(_isHide)
		{
			GetHideCoinNum = 0;
		}
	}
	
	private Effect tmpEffect;
	
	private float _tmpFloat;
	
	/// <summary>
	/// Marks the object collected, then either counts a hidden coin or applies item timers and the
	/// per-type reward; the pet argument is non-null only for pet catches.
	/// </summary>
	public void ItemGetting(PetData useingAbilityPet_p)
	{
		
		isGot = true;
		SetVisible(false);
		
		if(_flyCoin != null)
		{
			_flyCoin.gameObject.SetActive(false);
		}
		
		if(_isHide)
		{
			GetHideCoinNum = (Xint)(GetHideCoinNum + 1);
		}
		else
		{
			// Every item pickup adds both pets' itemBigTime to a bomb item timer; pet values 2 and
			// 3 start it with 5.
			if(IsItem())
			{
				_tmpFloat = 0;
				if(PlayerInfo.GetInstance().pet != string.Empty && PlayerInfo.GetInstance().petData != null)
				{
					_tmpFloat += (int)PlayerInfo.GetInstance().petData.itemBigTime;
				}
				if(PlayerInfo.GetInstance().pet2 != string.Empty && PlayerInfo.GetInstance().petData2 != null)
				{
					_tmpFloat += (int)PlayerInfo.GetInstance().petData2.itemBigTime;
				}
				if(_tmpFloat > 0)
				{
					main.itemStatusManager.StartBombItem(_tmpFloat);
				}
				
				// Any item grants big-star time from the character ability, with 7 more when the
				// item itself is a big star.
				if(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_timeBigStarDuringUseItem > 0)
				{
					if(_type == TYPE_BIGSTAR)
					{
						main.itemStatusManager.StartBigStarItem(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_timeBigStarDuringUseItem + 7.0f);
					}else
					{
						main.itemStatusManager.StartBigStarItem(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_timeBigStarDuringUseItem);
					}
				}
				
				_li = PlayerInfo.GetInstance().GetPlayingLevelInfo();

				// Accessory and pet perks sum first; if they or the character's second ability are
				// positive, the time adds level timeBigStar and pets' itemBigCoinTime, so 0 + 2
				// perk + 5 level + 1 pet = 8, or 15 for a big star.
				_tmpFloat = 0;
				_tmpFloat += PlayerInfo.GetInstance().GetSettingAccessoryNowChar(false).perk_timeBigStarDuringUseItem2;
				
				if(PlayerInfo.GetInstance().pet != string.Empty && PlayerInfo.GetInstance().petData != null) {
					_tmpFloat += PlayerInfo.GetInstance().petData.perk_timeBigStarDuringUseItem2;
				}
				if(PlayerInfo.GetInstance().pet2 != string.Empty && PlayerInfo.GetInstance().petData2 != null) {
					_tmpFloat += PlayerInfo.GetInstance().petData2.perk_timeBigStarDuringUseItem2;
				}

				
				if(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_timeBigStarDuringUseItem2 > 0 || _tmpFloat > 0)
				{
					_tmpFloat += _li.timeBigStar;
					if(PlayerInfo.GetInstance().pet != string.Empty && PlayerInfo.GetInstance().petData != null)
					{
						_tmpFloat += (int)PlayerInfo.GetInstance().petData.itemBigCoinTime;
					}
					if(PlayerInfo.GetInstance().pet2 != string.Empty && PlayerInfo.GetInstance().petData2 != null)
					{
						_tmpFloat += (int)PlayerInfo.GetInstance().petData2.itemBigCoinTime;
					}
					
					if(_type == TYPE_BIGSTAR)
					{
						main.itemStatusManager.StartBigStarItem(
							PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_timeBigStarDuringUseItem2 + 7.0f + _tmpFloat
						);
					}else
					{
						main.itemStatusManager.StartBigStarItem(
							PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_timeBigStarDuringUseItem2 + _tmpFloat
						);
					}
				}
				
				if(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_timeLegendCoin > 0)
				{
					main.itemStatusManager.StartLegendCoinItem(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_timeLegendCoin);
				}
				
				if(PlayerInfo.GetInstance().isItemGetPetBig == true)
				{
					main.itemStatusManager.StartBigPetItem();
				}
			}

			// Truncated to int; for coin types a value above 1 adds score × (multiplePoint - 1) as
			// bonus on top of AddScore.
			int multiplePoint = (int)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple;

			if(_type == TYPE_COIN_BIG_1 || _type == TYPE_COIN_BIG_2_COIN)
			{
				if(("CHAR" + PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType) == "CHAR7")
				{
					GameData.number_event_6_legendcoin++;
				}
			}

			if (_type == TYPE_COIN_FLY_6 && ("CHAR" + PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType) == "CHAR3") {
				GameData.number_event_1_coinwing++;
			}

			switch(_type)
			{
				// The small-coin cases share one pattern: group tally, score, bonus, rune-stone
				// credit, one fever point, sound and effect; base 3 with multiplePoint 3 adds 3
				// score and 6 bonus.
				case TYPE_COIN_1:
					SetCoinDefault();
					GameData.AddScore(Mathf.RoundToInt( _baseCoinScore ));
					// charAbillity_starScoreMultiple 기능 수정
					if(multiplePoint > 1)
					{
						GameData.AddBonus(Mathf.RoundToInt( _baseCoinScore ) * (multiplePoint - 1));
					}
					// This tier passes the plain base score to both rune-stone calls whatever
					// multiplePoint is, while tiers 2..8 pass score × multiplePoint when it
					// exceeds 1.
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB1");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
					GetFever(1);
					SoundManager.GetInstance().coin1.PlaySound();
					SetGetEffect();
					break;
				case TYPE_COIN_2:
					SetCoinDefault();
					GameData.AddScore(Mathf.RoundToInt( _baseCoinScore ));
					// charAbillity_starScoreMultiple 기능 수정
					if(multiplePoint > 1)
					{
						GameData.AddBonus(Mathf.RoundToInt(_baseCoinScore ) * (multiplePoint - 1));
						// Tier 2 rounds before multiplying; tiers 3..8 multiply the float base.
						GameData.AddScoreRuneStoneBonus(Mathf.RoundToInt(_baseCoinScore) * multiplePoint, "RSTB1");
						GameData.AddScoreRuneStoneBonus(Mathf.RoundToInt(_baseCoinScore) * multiplePoint, "RSTB3");
					}
					else
					{
						GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB1");
						GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
					}
					GetFever(1);
					SoundManager.GetInstance().coin2.PlaySound();
					SetGetEffect();
					break;
				case TYPE_COIN_3:
					SetCoinDefault();
					GameData.AddScore(Mathf.RoundToInt( _baseCoinScore ));
					// charAbillity_starScoreMultiple 기능 수정
					if(multiplePoint > 1)
					{
						GameData.AddBonus(Mathf.RoundToInt( _baseCoinScore ) * (multiplePoint - 1));
						GameData.AddScoreRuneStoneBonus(_baseCoinScore * multiplePoint, "RSTB1");
						GameData.AddScoreRuneStoneBonus(_baseCoinScore * multiplePoint, "RSTB3");
					}
					else
					{
						GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB1");
						GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
					}
					GetFever(1);
					SoundManager.GetInstance().coin3.PlaySound();
					SetGetEffect();
					break;
				case TYPE_COIN_4:
					SetCoinDefault();
					GameData.AddScore(Mathf.RoundToInt( _baseCoinScore ));
					// charAbillity_starScoreMultiple 기능 수정
					if(multiplePoint > 1)
					{
						GameData.AddBonus(Mathf.RoundToInt( _baseCoinScore ) * (multiplePoint - 1));
						GameData.AddScoreRuneStoneBonus(_baseCoinScore * multiplePoint, "RSTB1");
						GameData.AddScoreRuneStoneBonus(_baseCoinScore * multiplePoint, "RSTB3");
					}
					else
					{
						GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB1");
						GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
					}
					GetFever(1);
					SoundManager.GetInstance().coin4.PlaySound();
					SetGetEffect();
					break;
				case TYPE_COIN_5:
					SetCoinDefault();
					GameData.AddScore(Mathf.RoundToInt( _baseCoinScore ));
					// charAbillity_starScoreMultiple 기능 수정
					if(multiplePoint > 1)
					{
						GameData.AddBonus(Mathf.RoundToInt( _baseCoinScore ) * (multiplePoint - 1));
						GameData.AddScoreRuneStoneBonus(_baseCoinScore * multiplePoint, "RSTB1");
						GameData.AddScoreRuneStoneBonus(_baseCoinScore * multiplePoint, "RSTB3");
					}
					else
					{
						GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB1");
						GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
					}
					GetFever(1);
					SoundManager.GetInstance().coin5.PlaySound();
					SetGetEffect();
					break;
				case TYPE_COIN_6:
					SetCoinDefault();
					GameData.AddScore(Mathf.RoundToInt( _baseCoinScore ));
					// charAbillity_starScoreMultiple 기능 수정
					if(multiplePoint > 1)
					{
						GameData.AddBonus(Mathf.RoundToInt( _baseCoinScore ) * (multiplePoint - 1));
						GameData.AddScoreRuneStoneBonus(_baseCoinScore * multiplePoint, "RSTB1");
						GameData.AddScoreRuneStoneBonus(_baseCoinScore * multiplePoint, "RSTB3");
					}
					else
					{
						GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB1");
						GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
					}
					GetFever(1);
					SoundManager.GetInstance().coin5.PlaySound();
					SetGetEffect();
					break;
				case TYPE_COIN_7:
					SetCoinDefault();
					GameData.AddScore(Mathf.RoundToInt( _baseCoinScore ));
					// charAbillity_starScoreMultiple 기능 수정
					if(multiplePoint > 1)
					{
						GameData.AddBonus(Mathf.RoundToInt( _baseCoinScore ) * (multiplePoint - 1));
						GameData.AddScoreRuneStoneBonus(_baseCoinScore * multiplePoint, "RSTB1");
						GameData.AddScoreRuneStoneBonus(_baseCoinScore * multiplePoint, "RSTB3");
					}
					else
					{
						GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB1");
						GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
					}
					GetFever(1);
					SoundManager.GetInstance().coin5.PlaySound();
					SetGetEffect();
					break;
				case TYPE_COIN_8:
					SetCoinDefault();
					GameData.AddScore(Mathf.RoundToInt( _baseCoinScore ));

					// charAbillity_starScoreMultiple 기능 수정
					if(multiplePoint > 1)
					{
						GameData.AddBonus(Mathf.RoundToInt( _baseCoinScore ) * (multiplePoint - 1));
						GameData.AddScoreRuneStoneBonus(_baseCoinScore * multiplePoint, "RSTB1");
						GameData.AddScoreRuneStoneBonus(_baseCoinScore * multiplePoint, "RSTB3");
					}
					else
					{
						GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB1");
						GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
					}
					GetFever(1);
					SoundManager.GetInstance().coin5.PlaySound();
					SetGetEffect();
					break;
				// Without a multiplier, BIG_1 credits only the RSTB3 rune stone.
				case TYPE_COIN_BIG_1:
					SetCoinDefault();
					GameData.AddScore(Mathf.RoundToInt( _baseCoinScore ));

					// charAbillity_starScoreMultiple 기능 수정
					if(multiplePoint > 1)
					{
						GameData.AddBonus(Mathf.RoundToInt( _baseCoinScore ) * (multiplePoint - 1));
						GameData.AddScoreRuneStoneBonus(_baseCoinScore * multiplePoint, "RSTB1");
						GameData.AddScoreRuneStoneBonus(_baseCoinScore * multiplePoint, "RSTB3");
					}
					else
					{
						GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
					}
					GetFever(1);
					SoundManager.GetInstance().coin_big_1.PlaySound();
					SetGetEffect();
					break;
				// Score is scaled by the monster-score scale; the label shows the unscaled amount
				// and adds "*n" only when the truncated scale exceeds 1, so 500 at scale 1.5 adds
				// 750 with label "+500".
				case TYPE_COIN_LOLLIPOP_PINK:
					_tmpFloat = PlayerInfo.GetInstance ().GetBonusMonsterScoreScale();
					GameData.AddScore(Mathf.RoundToInt( _baseCoinScore * _tmpFloat ));
					if((int)_tmpFloat <= 1)
					{
						main.CreateFieldLabel("+" + Mathf.RoundToInt(_baseCoinScore), body_center_x, body_center_y);
					}else
					{
						main.CreateFieldLabel("+" + Mathf.RoundToInt(_baseCoinScore), body_center_x, body_center_y, "*" + (int)_tmpFloat);
					}
					GameData.AddScoreRuneStoneBonus(Mathf.RoundToInt( _baseCoinScore * _tmpFloat ), "RSTA3");

					SoundManager.GetInstance().coin_big_1.PlaySound();
					SetGetEffect();
					break;
				// Red adds the character's monster-score bonus before scaling and credits three
				// rune stones instead of one.
				case TYPE_COIN_LOLLIPOP_RED:
					
					_baseCoinScore += (int)PlayerInfo.GetInstance ().GetCharacterAbillity_playing().charAbility_monsterScoreAdd;
					
					_tmpFloat = PlayerInfo.GetInstance ().GetBonusMonsterScoreScale();
					GameData.AddScore(Mathf.RoundToInt( _baseCoinScore * _tmpFloat ));
					if((int)_tmpFloat <= 1)
					{
						main.CreateFieldLabel("+" + Mathf.RoundToInt(_baseCoinScore), body_center_x, body_center_y);
					}else
					{
						main.CreateFieldLabel("+" + Mathf.RoundToInt(_baseCoinScore), body_center_x, body_center_y, "*" + (int)_tmpFloat);
					}
					GameData.AddScoreRuneStoneBonus(Mathf.RoundToInt( _baseCoinScore * _tmpFloat ), "RSTA1");
					GameData.AddScoreRuneStoneBonus(Mathf.RoundToInt( _baseCoinScore * _tmpFloat ), "RSTA2");
					GameData.AddScoreRuneStoneBonus(Mathf.RoundToInt( _baseCoinScore * _tmpFloat ), "RSTA3");

					SoundManager.GetInstance().coin_big_1.PlaySound();
					SetGetEffect();
					break;
				case TYPE_COIN_BIG_2:
				case TYPE_COIN_BIG_2_COIN:
					SetCoinDefault();
					GameData.AddScore(Mathf.RoundToInt( _baseCoinScore ));

					// charAbillity_starScoreMultiple 기능 수정
					if(multiplePoint > 1)
					{
						GameData.AddBonus(Mathf.RoundToInt( _baseCoinScore ) * (multiplePoint - 1));
						GameData.AddScoreRuneStoneBonus(_baseCoinScore * multiplePoint, "RSTB1");
						GameData.AddScoreRuneStoneBonus(_baseCoinScore * multiplePoint, "RSTB3");
					}
					else
					{
						GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
					}
					GetFever(1);
					SoundManager.GetInstance().coin_big_1.PlaySound();
					SetGetEffect();
					break;
				// Bomb flyers add their 10000 and spawn coins through CoinBomb; they skip group
				// tallies and fever.
				case TYPE_COIN_FLY_BOMB:
				case TYPE_COIN_FLY_SKILL_BOMB:
					GameData.AddScore(_baseCoinScore);
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB1");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
					main.CreateFieldLabel("+" + Mathf.RoundToInt(_baseCoinScore), body_center_x, body_center_y);
					CreateEffectGetEvent();
					CoinBomb();
					SoundManager.GetInstance().lucky.PlaySound();
					break;
				// The star balloon scores and spawns coins like the bomb flyers but credits no
				// rune stone.
				case TYPE_COIN_BOMB:
					GameData.AddScore(_baseCoinScore);
					main.CreateFieldLabel("+" + Mathf.RoundToInt(_baseCoinScore), body_center_x, body_center_y);
					CreateEffectGetEvent();
					CoinBomb();
					SoundManager.GetInstance().lucky.PlaySound();
					break;
				case TYPE_COIN_BIG_2_KING:
					SetCoinDefault();
					GameData.AddScore(_baseCoinScore);

					// charAbillity_starScoreMultiple 기능 수정
					if(multiplePoint > 1)
					{
						GameData.AddBonus(Mathf.RoundToInt( _baseCoinScore ) * (multiplePoint - 1));
						GameData.AddScoreRuneStoneBonus(_baseCoinScore * multiplePoint, "RSTB1");
						GameData.AddScoreRuneStoneBonus(_baseCoinScore * multiplePoint, "RSTB3");
					}
					else
					{
						GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB1");
						GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
					}
					GetFever(1);
					SoundManager.GetInstance().lucky.PlaySound();
					CreateEffectGetEvent();
					break;
				// Winged coins skip group tallies and fever; a pet catch multiplies by the sum of
				// the pet's wingCoinMultiple, its perk and the accessory perk, so base 50 with 2,
				// 1 and 0 adds 150 with label "+50" "*3".
				case TYPE_COIN_FLY_AUTO:
				case TYPE_COIN_FLY_1:
				case TYPE_COIN_FLY_2:
				case TYPE_COIN_FLY_3:
				case TYPE_COIN_FLY_4:
				case TYPE_COIN_FLY_5:
				case TYPE_COIN_FLY_6:
				case TYPE_COIN_FLY_7:
				case TYPE_COIN_FLY_8:
				case TYPE_COIN_FLY_9:
				case TYPE_COIN_FLY_10:
				case TYPE_COIN_FLY_BAT_1:
				case TYPE_COIN_FLY_BAT_2:
				case TYPE_COIN_FLY_BAT_3:
				case TYPE_COIN_FLY_BAT_4:
				case TYPE_COIN_FLY_BAT_5:
				case TYPE_COIN_FLY_BAT_6:
				case TYPE_COIN_FLY_BAT_7:
				case TYPE_COIN_FLY_SUMMON_1:
				case TYPE_COIN_FLY_SUMMON_2:
				case TYPE_COIN_FLY_SUMMON_3:
				case TYPE_COIN_FLY_SUMMON_4:
				case TYPE_COIN_FLY_SUMMON_5:
				case TYPE_COIN_FLY_SUMMON_6:
				case TYPE_COIN_FLY_SUMMON_7:
				case TYPE_COIN_FLY_RABBIT_1:
				case TYPE_COIN_FLY_RABBIT_2:
				case TYPE_COIN_FLY_RABBIT_3:
				case TYPE_COIN_FLY_RABBIT_4:
				case TYPE_COIN_FLY_RABBIT_5:
				case TYPE_COIN_FLY_RABBIT_6:
				case TYPE_COIN_FLY_RABBIT_7:
				case TYPE_COIN_FLY_MAID_1:
				case TYPE_COIN_FLY_MAID_2:
				case TYPE_COIN_FLY_MAID_3:
				case TYPE_COIN_FLY_MAID_4:
				case TYPE_COIN_FLY_MAID_5:
				case TYPE_COIN_FLY_MAID_6:
				case TYPE_COIN_FLY_MAID_7:
				case TYPE_COIN_FLY_CIPAO_1:
				case TYPE_COIN_FLY_CIPAO_2:
				case TYPE_COIN_FLY_CIPAO_3:
				case TYPE_COIN_FLY_CIPAO_4:
				case TYPE_COIN_FLY_CIPAO_5:
				case TYPE_COIN_FLY_CIPAO_6:
				case TYPE_COIN_FLY_CIPAO_7:
					if(useingAbilityPet_p != null)
					{
						
						_tmpPetData = useingAbilityPet_p;
						
						// Each multiplier is truncated to int before summing.
						int valueBWCM = (int)(float)_tmpPetData.wingCoinMultiple;
						int valuePWCM = (int)(float)_tmpPetData.perk_wingCoinMultiple;
						int valueWCM = (int)(float)PlayerInfo.GetInstance().GetSettingAccessoryNowChar(false).perk_wingCoinMultiple;

						GameData.AddScore(Mathf.RoundToInt(_baseCoinScore) * (valueBWCM + valuePWCM + valueWCM));
						main.CreateFieldLabel
							(
								"+" + Mathf.RoundToInt(_baseCoinScore),
								body_center_x,
								body_center_y,
								"*" + (valueBWCM + valuePWCM + valueWCM)
							);
						GameData.AddScoreRuneStoneBonus(Mathf.RoundToInt(_baseCoinScore) * (valueBWCM + valuePWCM + valueWCM), "RSTB2");
						GameData.AddScoreRuneStoneBonus(Mathf.RoundToInt(_baseCoinScore) * (valueBWCM + valuePWCM + valueWCM), "RSTB3");
					}
					else
					{
						GameData.AddScore
							(
								Mathf.RoundToInt(Mathf.RoundToInt( _baseCoinScore ))
							);

						main.CreateFieldLabel("+" + Mathf.RoundToInt(_baseCoinScore), body_center_x, body_center_y, null);
						GameData.AddScoreRuneStoneBonus(Mathf.RoundToInt( _baseCoinScore ), "RSTB2");
						GameData.AddScoreRuneStoneBonus(Mathf.RoundToInt( _baseCoinScore ), "RSTB3");
					}
					SoundManager.GetInstance().coin_fly.PlaySound();
					// 효과 옵션 체크 추가
					if(Options.staticPerformanceLevel == 3)
					{
						main.CreateFieldEffect("get_coin_wing", x, y + 175);
					}
					GameData.number_WingStarBonus++;
					break;
				// Event tokens give no score; they raise event counters and refresh the in-game
				// event display.
				case TYPE_COIN_FLY_EVT:
				case TYPE_COIN_FLY_SONGPYEON_EVT:
				case TYPE_COIN_FLY_AGE_EVT:
				case TYPE_COIN_FLY_ICEFLAKES_EVT:
					SoundManager.GetInstance().coin_fly.PlaySound();
					SoundManager.GetInstance().lucky.PlaySound();
					
					PlayerInfo.GetInstance ().numTotalBigStarEvent++;
					PlayerInfo.GetInstance ().numTotalBigStarEventTemp++;
					
					PlayerInfo.GetInstance ().numGotBigStarEvent++;
					UIManager.GetInstance().RefreshEventInGame();
					SetGetEffect();
					CreateEffectGetEvent();
					
					break;
				case TYPE_COIN_FLY_TREE_EVT:
					SoundManager.GetInstance().coin_fly.PlaySound();
					SoundManager.GetInstance().lucky.PlaySound();
					PlayerInfo.GetInstance ().numGotBigStarEvent++;
					UIManager.GetInstance().RefreshEventInGame();
					SetGetEffect();
					CreateEffectGetEvent();
					break;
				case TYPE_COIN_FLY_NEWYEAR_EVT:
					SoundManager.GetInstance().coin_fly.PlaySound();
					SoundManager.GetInstance().lucky.PlaySound();
					SetGetEffect();
					CreateEffectGetEvent();
					
					// The digits after the 16-character maple prefix or the 12-character newyear
					// prefix give a 1-based index; "07" marks slot 6 collected and shows its UI
					// sprite.
					if(lormevex.GAME_DATA.eventDatas.ContainsKey("EVT_COLLECT_WORD") && lormevex.GAME_DATA.eventDatas["EVT_COLLECT_WORD"].ContainsKey("COLLECTED")) {
						if(lormevex.GAME_DATA.eventDatas["EVT_COLLECT_WORD"]["TYPE"] == "1") {
							PlayerInfo.GetInstance().numEventNewYear[System.Convert.ToInt16(spBody.spriteName.Substring(16)) - 1] = "1";
							UIManager.GetInstance().spNewyear[System.Convert.ToInt16(spBody.spriteName.Substring(16)) - 1].alpha = 1;
						}else {
							PlayerInfo.GetInstance().numEventNewYear[System.Convert.ToInt16(spBody.spriteName.Substring(12)) - 1] = "1";
							UIManager.GetInstance().spNewyear[System.Convert.ToInt16(spBody.spriteName.Substring(12)) - 1].alpha = 1;
						}
					}
					
					break;
				// The text after "event_", upper-cased, is the collection key; a new key starts at
				// 1.
				case TYPE_COIN_FLY_SUMMER_EVT:
					if(PlayerInfo.GetInstance().numSummercoll.ContainsKey(spBody.spriteName.Substring(6).ToUpper())) {
						PlayerInfo.GetInstance().numSummercoll[spBody.spriteName.Substring(6).ToUpper()]++;
					}else {
						PlayerInfo.GetInstance().numSummercoll.Add(spBody.spriteName.Substring(6).ToUpper(), 1);
					}
					UIManager.GetInstance().SetSummer();
					break;
				case TYPE_COIN_FLY_TAEGUKGI_EVT:
					SoundManager.GetInstance().coin_fly.PlaySound();
					SoundManager.GetInstance().lucky.PlaySound();
					SetGetEffect();
					CreateEffectGetEvent();
					
					// The digit after the 10-character prefix gives a 1-based slot, so suffix 3
					// bumps slot 2.
					if(lormevex.GAME_DATA.eventDatas.ContainsKey("EVT_COLLECT_TAEGUKGI") && PlayerInfo.GetInstance().isTaegukgi) {
						PlayerInfo.GetInstance().numTaegukgi[System.Convert.ToInt16(spBody.spriteName.Substring(10)) - 1] ++;
						UIManager.GetInstance().RefshTaegukgi();
					}
					break;
					
				case TYPE_ITEM_ROCKET:
					main.itemStatusManager.StartRocketItem(10);
					//effect 효과 옵션 체크 추가
					if(Options.staticPerformanceLevel == 3)
					{
						main.effGetItem.x = x;
						main.effGetItem.y = y;
						EffectManager.GetInstance().StartParticle(main.effGetItem.particle);
					}
					break;
				// Tutorial boosters run for 2 seconds; otherwise the booster starts only if the
				// player has not died, and an event run with Santa shoes counts the pickup.
				case TYPE_BOOSTER:
					if(main.playStatus == Main.PLAYSTATUS.TUTORIAL)
						main.itemStatusManager.StartBoosterItem(2F, false);
					else {
						//아이템을 받았을 때 캐릭터가 죽었는지 확인
						if(Main.GetInstance().player.isDied == false && 
						   Main.GetInstance().player.isTornadoDying == false && Main.GetInstance().player.isTornadoDie == false) {
							main.itemStatusManager.StartBoosterItem(true);
						}
						
						if(Main.GetInstance().m_runType == Main.RUNTYPE.EVENT && UIManager.GetInstance().popupEventsViewer.CheckSantaShoes()) {
							GameData.number_santa_shoes++;
							UIManager.GetInstance().lblBigStarEvent.text = "*" + GameData.number_santa_shoes;
						}
					}
					
					//effect 효과 옵션 체크 추가
					if(Options.staticPerformanceLevel == 3)
					{
						main.effGetItem.x = x;
						main.effGetItem.y = y;
						EffectManager.GetInstance().StartParticle(main.effGetItem.particle);
					}
					
					CheckStraightItem();
					break;
				// Tutorial magnets use 3 seconds at 100; the L variant also turns on
				// isSkillMagnet.
				case TYPE_MAGNET:
				case TYPE_MAGNET_L:
					if(main.playStatus == Main.PLAYSTATUS.TUTORIAL)
						main.itemStatusManager.StartMagnetItem(3F, 100, false);
					else {
						main.itemStatusManager.StartMagnetItem(PlayerInfo.GetInstance().magnetPercent, true);
						if(_type == TYPE_MAGNET_L) {
							main.itemStatusManager.isSkillMagnet.Set(true);
						}
					}
					
					//effect 효과 옵션 체크 추가
					if(Options.staticPerformanceLevel == 3)
					{
						main.effGetItem.x = x;
						main.effGetItem.y = y;
						EffectManager.GetInstance().StartParticle(main.effGetItem.particle);
					}
					
					CheckStraightItem();
					break;
				case TYPE_BRIDGE:
					if(main.playStatus == Main.PLAYSTATUS.TUTORIAL)
						main.itemStatusManager.StartBridgeItem(3F, false);
					else
						main.itemStatusManager.StartBridgeItem(true);
					
					//effect 효과 옵션 체크 추가
					if(Options.staticPerformanceLevel == 3)
					{
						main.effGetItem.x = x;
						main.effGetItem.y = y;
						EffectManager.GetInstance().StartParticle(main.effGetItem.particle);
					}
					
					CheckStraightItem();
					break;
				case TYPE_BIG:
					if(main.playStatus == Main.PLAYSTATUS.TUTORIAL)
						main.itemStatusManager.StartBombItem(3F, false);
					else
						main.itemStatusManager.StartBombItem(true);
					
					//effect 효과 옵션 체크 추가
					if(Options.staticPerformanceLevel == 3)
					{
						main.effGetItem.x = x;
						main.effGetItem.y = y;
						EffectManager.GetInstance().StartParticle(main.effGetItem.particle);
					}
					
					CheckStraightItem();
					break;
				case TYPE_BIGSTAR:
					main.itemStatusManager.StartBigStarItem();
					SoundManager.GetInstance().bigStar.PlaySound();
					
					//effect 효과 옵션 체크 추가
					if(Options.staticPerformanceLevel == 3)
					{
						main.effGetItem.x = x;
						main.effGetItem.y = y;
						EffectManager.GetInstance().StartParticle(main.effGetItem.particle);
					}
					break;
				case TYPE_BOMB:
					GameData.number_BombNum++;
					main.itemStatusManager.StartAllKill();
					break;
				// Both fever items empty the gauge before starting fever; the special one passes
				// true.
				case TYPE_FEVER:
					Main.GetInstance().fever = 0;
					UIManager.GetInstance().UpdateFeverGauge();
					main.itemStatusManager.StartFever();
					break;
				// Adds 10% of feverMax through GetFever, so a fever coin adds nothing.
				case TYPE_FEVER_ADD:
					SoundManager.GetInstance().lucky.PlaySound();
					GetFever(main.feverMax * 0.1f);
					SoundManager.GetInstance().bigStar.PlaySound();
					break;
				case TYPE_FEVER_SPECIAL:
					Main.GetInstance().fever = 0;
					UIManager.GetInstance().UpdateFeverGauge();
					main.itemStatusManager.StartFever(true);
					break;
				case TYPE_BOOSTER_LEGEND:
					SoundManager.GetInstance().lucky.PlaySound();
					
					main.itemStatusManager.StartBoosterItem(true);
					main.itemStatusManager.isBoosterLegendOn.Set(true);
					if(Main.GetInstance().m_runType == Main.RUNTYPE.EVENT && UIManager.GetInstance().popupEventsViewer.CheckSantaShoes())
					{
						GameData.number_santa_shoes++;
						UIManager.GetInstance().lblBigStarEvent.text = "*" + GameData.number_santa_shoes;
					}
					
					//effect 효과 옵션 체크 추가
					if(Options.staticPerformanceLevel == 3)
					{
						main.effGetItem.x = x;
						main.effGetItem.y = y;
						EffectManager.GetInstance().StartParticle(main.effGetItem.particle);
					}
					break;
					
			}
		}
		// Runs for every pickup, hidden ones included, so the manager stops searching this object.
		main.coinFieldManager.RemoveNowSearchingObject();
	}
	
	/// <summary>
	/// The wing particle appears only at performance level 3.
	/// </summary>
	private void CreateEffectGetEvent()
	{
		//파티클 옵션 체크 추가
		if(Options.staticPerformanceLevel == 3)
		{
			main.CreateFieldParticle(Particle3D.TYPE.WING_EFFECT, x, y, z, null);
		}
	}

	/// <summary>
	/// Counts consecutive pickups of the same item type; magnet, magnet, bridge gives 1, 2, 1.
	/// </summary>
	private void CheckStraightItem()
	{
		if(main.player.lastGotItemType == _type)
		{
			main.player.lastGotItemNum++;
		}else
		{
			main.player.lastGotItemNum = 1;
		}
		main.player.lastGotItemType = _type;
	}

	/// <summary>
	/// Static, so the throttle below is shared by every coin.
	/// </summary>
	private static float lowModeLastEffectTime = 0;
	
	/// <summary>
	/// 효과를 보이고 준다.
	/// </summary>
	private void SetGetEffect()
	{
		// At performance level 1 or below, at most one pickup effect plays per 0.2 s across all
		// coins; higher levels always play it.
		if(PerformanceManager.performanceLevel > 1 || lowModeLastEffectTime < UnityEngine.Time.time) {
			lowModeLastEffectTime = UnityEngine.Time.time + 0.2f;
			// Event tokens always use "get"; others use "get_fever" while any score-multiplier
			// state is active, with fever counting only for coins created during fever.
			if(_type == TYPE_COIN_FLY_EVT
			   || _type == TYPE_COIN_FLY_AGE_EVT
			   || _type == TYPE_COIN_FLY_SONGPYEON_EVT || _type == TYPE_COIN_FLY_ICEFLAKES_EVT
			   || _type == TYPE_COIN_FLY_NEWYEAR_EVT
			   || _type == TYPE_COIN_FLY_TAEGUKGI_EVT
			   || _type == TYPE_COIN_FLY_TREE_EVT
			   || _type == TYPE_COIN_FLY_SUMMER_EVT)
			{
				main.CreateFieldEffect("get", x + 10, y + 190, 501);
			}else if(GameData.IsMultipleScore_Fever() && _isFeverCoin)
			{
				main.CreateFieldEffect("get_fever", x + 10, y + 190, 501);
			}else if(GameData.IsMultipleScore_StartDash())
			{
				main.CreateFieldEffect("get_fever", x + 10, y + 190, 501);
			}else if(GameData.IsMultipleScore_Dash())
			{
				main.CreateFieldEffect("get_fever", x + 10, y + 190, 501);
			}else if(GameData.IsMultipleScore_UsingItem())
			{
				main.CreateFieldEffect("get_fever", x + 10, y + 190, 501);
			}else if(GameData.IsMultipleScore_DuringBomb())
			{
				main.CreateFieldEffect("get_fever", x + 10, y + 190, 501);
			}else
			{
				main.CreateFieldEffect("get", x + 10, y + 190, 501);
			}
		}
		
	}
	
	/// <summary>
	/// Hidden coins are excluded; when the group's remaining count reaches 0 without a failure, the
	/// group bonus fires, e.g. five coins counting 5 down to 0 on the last pickup.
	/// </summary>
	private void SetCoinDefault()
	{
		if(!_isHide)
		{
			main.coinGroupNums[itemGroup]--;
			main.coinGroupGets[itemGroup]++;
			main.coinGroupGetScores[itemGroup] += Mathf.RoundToInt( _baseCoinScore );
			if(!main.coinGroupFails[itemGroup] && main.coinGroupNums[itemGroup] == 0)
			{
				GetBonus();
			}else if(main.coinGroupNums[itemGroup] < 0)
			{
				main.coinGroupNums[itemGroup] = 0;
			}
		}
	}
	
	int tmpBonus;
	int tmpFever;
	int tmpAbilityBonus;
	/// <summary>
	/// Group bonus: score 40 gives (int)(40 × 0.4) = 16; the star-combo scale s adds 16 × (int)(s -
	/// 1) as bonus, so s = 3 adds 32 more and the label reads "+16" "*3".
	/// </summary>
	public void GetBonus()
	{
		GameData.number_StarComboBonus++;
		
		SoundManager.GetInstance().coin_bonus.PlaySound();
		
		tmpBonus = (int)(main.coinGroupGetScores[itemGroup] * (BONUS_COIN + PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA(false).coinBonusMulti * 0.01f));
		if(tmpBonus <= 0)	tmpBonus = 1;
		
		tmpFever = (int)(main.coinGroupGets[itemGroup] * BONUS_FEVER);
		if(tmpFever <= 0)	tmpFever = 1;
		
		_tmpFloat = PlayerInfo.GetInstance().GetBonusStarComboScale();
		
		
		
		// Bomb and booster coin bonuses raise the scale as whole numbers only outside the start
		// booster, breath and last-boost states.
		if(Main.GetInstance().itemStatusManager.isBombOn == true && Main.GetInstance().itemStatusManager.isStartBooster == false && Main.GetInstance ().player.isBreath == false && Main.GetInstance ().player.isLastBoosting == false)
		{
			_tmpFloat += (int)PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA(false).bombCoinBonus;
		}
		if(Main.GetInstance().itemStatusManager.isBoosterOn == true && Main.GetInstance().itemStatusManager.isStartBooster == false && Main.GetInstance ().player.isBreath == false  && Main.GetInstance ().player.isLastBoosting == false)
		{
			_tmpFloat += (int)PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA(false).boosterCoinBonus;
		}

		
//		charAbillity_starScoreMultiple 기능 수정
		tmpAbilityBonus = tmpBonus * (int)(_tmpFloat - 1);

		
		// Tallies are cleared so the group's next run starts from zero.
		main.coinGroupGets[itemGroup] = 0;
		main.coinGroupGetScores[itemGroup] = 0;
		GameData.AddScore(tmpBonus);
		
//		charAbillity_starScoreMultiple 기능 수정
		GameData.AddBonus(tmpAbilityBonus);
		
		
		
		if(_tmpFloat > 1)
		{
			main.bonusLabel.Init("+" + tmpBonus, "*" + _tmpFloat);
		}else
		{
			main.bonusLabel.Init("+" + tmpBonus);
		}
		// coinBonusRateMulti is a percent chance against 0..100 inclusive; on success tmpBonus ×
		// (int)scale is added again and "*2" is appended to the second label.
		if(PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA(false).coinBonusRateMulti > UnityEngine.Random.Range(0, 101))
		{
			GameData.AddBonus(tmpBonus * (int)_tmpFloat);
			
			
			main.bonusLabel.label2.text = main.bonusLabel.label2.text + "*2";
		}
		
		
		GetFever(tmpFever);
	}
	
	public bool IsCoin()
	{
		return CheckIsCoin(_type);
	}
	/// <summary>
	/// Any value at or below 9 counts, so zero and negative values are treated as small coins too.
	/// </summary>
	public static bool CheckIsCoin(int type)
	{
		return type <= TYPE_COIN_9 || type == TYPE_COIN_BIG_1 || type == TYPE_COIN_BIG_2 || type == TYPE_COIN_BIG_2_COIN || type == TYPE_COIN_BIG_2_KING;
	}
	public bool IsCoin_Small()
	{
		return _type <= TYPE_COIN_9;
	}
	public bool IsCoin_Big()
	{
		return _type == TYPE_COIN_BIG_1 || _type == TYPE_COIN_BIG_2 || _type == TYPE_COIN_BIG_2_COIN || _type == TYPE_COIN_BIG_2_KING;
	}
	/// <summary>
	/// -1 means "use _type"; other values are tested as given.
	/// </summary>
	public bool IsFlyCoin(int value = -1)
	{
		if(value == -1)
		{
			value = _type;
		}
		return value >= TYPE_COIN_FLY_AUTO && value <= TYPE_COIN_FLY_10
				|| value >= TYPE_COIN_FLY_BAT_1 && value <= TYPE_COIN_FLY_BAT_7
				|| value >= TYPE_COIN_FLY_SUMMON_1 && value <= TYPE_COIN_FLY_SUMMON_7
				|| value >= TYPE_COIN_FLY_RABBIT_1 && value <= TYPE_COIN_FLY_RABBIT_7
				|| value >= TYPE_COIN_FLY_MAID_1 && value <= TYPE_COIN_FLY_MAID_7
				|| value >= TYPE_COIN_FLY_CIPAO_1 && value <= TYPE_COIN_FLY_CIPAO_7;
	}
	/// <summary>
	/// The 11..16 range includes TYPE_ITEM_RANDOM itself.
	/// </summary>
	public bool IsItem()
	{
		return (_type >= TYPE_ITEM_RANDOM && _type <= TYPE_BIGSTAR) 
				|| _type == TYPE_BOMB || _type == TYPE_FEVER || _type == TYPE_FEVER_ADD || _type == TYPE_BOOSTER_LEGEND 
				|| _type == TYPE_ITEM_ROCKET || _type == TYPE_FEVER_SPECIAL || _type == TYPE_MAGNET_L;
	}
	
	/// <summary>
	/// In adventure runs fever is gained only when the day's TYPE_DAY_CHAR entry is "CHAR4"; coins
	/// created during fever never add fever.
	/// </summary>
	private void GetFever(float p_p)
	{
		if(main.m_runType == Main.RUNTYPE.ADVENTURE && PlayerInfo.GetInstance().TYPE_DAY_CHAR [main.m_day] != "CHAR4") {
			return;
		}
		
		if(!_isFeverCoin)
		{
			main.fever += p_p;
			UIManager.GetInstance().UpdateFeverGauge();
		}
	}
	
	
	
	int _tmpInt;
	
	PetData _tmpPetData;
	
	LevelInfo _li;
	
	/// <summary>
	/// Runs every frame: while legend or big-star mode is on, small coins snap to their group
	/// anchor and only index 0 stays visible, converting once; the others remain small, so they are
	/// re-hidden with zero score each frame.
	/// </summary>
	private void CheckBigStarTransform()
	{
		if(IsCoin_Small() || _type == TYPE_COIN_BIG_1)
		{
			if(main.itemStatusManager.isLegendCoinOn == true)
			{
				_startX = _groupStartX;
				_startY = _groupStartY;
				
				
				if(bigStarIndex == 0)
				{
					spBody.alpha = 1;
					spBody.spriteName = "coin_big_2_coin";
					spBody.MakePixelPerfect();
					_type = TYPE_COIN_BIG_2_COIN;
					SetBigCoinScore2();
				}else
				{
					spBody.alpha = 0;
					_baseCoinScore = 0;
				}
			}
		}
		// Index 0 becomes BIG_1, may at once become the legend coin, then rolls the king chance;
		// after that it is no longer small, so the roll happens once.
		if(IsCoin_Small() && (main.itemStatusManager.isBigStarOn == true))
		{
			_startX = _groupStartX;
			_startY = _groupStartY;
			
			if(bigStarIndex == 0)
			{
				spBody.alpha = 1;
				spBody.spriteName = "coin_big_1";
				spBody.MakePixelPerfect();
				_type = TYPE_COIN_BIG_1;
				SetBigCoinScore();
				
				CheckLegendCoinTransform();
				
				if(PlayerInfo.GetInstance().GetCharacterAbillity_playing().skillAbillity_bigcoin > 0 && UnityEngine.Random.Range(0, 101) <= PlayerInfo.GetInstance().GetCharacterAbillity_playing().skillAbillity_bigcoin)
				{
					SetCoinBig2King();
					SetScoreCoinBig2King();
					_type = TYPE_COIN_BIG_2_KING;
				}
			}else
			{
				spBody.alpha = 0;
				_baseCoinScore = 0;
			}
			
			
		}
	}
	
	/// <summary>
	/// Shows the legend-coin sprite at double scale.
	/// </summary>
	private void SetCoinBig2King()
	{
		tranAni.localScale = _flyCoinScaleTwo;
		spBody.spriteName = "coin_big_2_coin";
	}
	private void SetScoreCoinBig2King()
	{
		_baseCoinScore = 1500;
	}
	private void SetScoreWingBomb()
	{
		_baseCoinScore = 10000;
	}
	
	/// <summary>
	/// With isChangeLegendCoin, every BIG_1 becomes BIG_2_COIN and gets the 70-based score.
	/// </summary>
	private void CheckLegendCoinTransform()
	{
		if(_type == TYPE_COIN_BIG_1 && _type != TYPE_COIN_BIG_2_KING && PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA(false).isChangeLegendCoin == true)
		{
			spBody.spriteName = "coin_big_2_coin";
			spBody.MakePixelPerfect();
			_type = TYPE_COIN_BIG_2_COIN;
			SetBigCoinScore2();
		}
	}
	/// <summary>
	/// Upgrades tiers 1..6 to 7 when the roll 0..100 does not exceed superCoinRate; a rate of 30
	/// succeeds 31 times in 101.
	/// </summary>
	private void CheckSuperCoinTransform()
	{
		if(PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA(false).superCoinRate == 0 || PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA(false).superCoinRate < UnityEngine.Random.Range(0, 101))
		{
			return;
		}
		
		switch(_type)
		{
			case TYPE_COIN_1:
			case TYPE_COIN_2:
			case TYPE_COIN_3:
			case TYPE_COIN_4:
			case TYPE_COIN_5:
			case TYPE_COIN_6:
				_type = TYPE_COIN_7;
				break;
		}
	}
	/// <summary>
	/// Raises tiers 1..5 by one; tier 6 and above are unchanged.
	/// </summary>
	private void CheckCoinUpTransform()
	{
		if(PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA(false).isCoinUp == false)
		{
			return;
		}
		
		switch(_type)
		{
			case TYPE_COIN_1:
				_type = TYPE_COIN_2;
				break;
			case TYPE_COIN_2:
				_type = TYPE_COIN_3;
				break;
			case TYPE_COIN_3:
				_type = TYPE_COIN_4;
				break;
			case TYPE_COIN_4:
				_type = TYPE_COIN_5;
				break;
			case TYPE_COIN_5:
				_type = TYPE_COIN_6;
				break;
		}
	}
	
	/// <summary>
	/// Bomb flyers spawn two pairs of FLY_10 coins and the balloon five pairs of auto-tier coins;
	/// each pair has one UP and one DOWN, and pair i waits i × 0.1 s and sits i × 100 further
	/// along.
	/// </summary>
	private void CoinBomb()
	{
		if(_type == TYPE_COIN_FLY_BOMB || _type == TYPE_COIN_FLY_SKILL_BOMB)
		{
			for(int i = 0; i < 2; i++)
			{
				CreateCoinBombLeo(i * 0.1f, FLY_DIR.UP, i * 100);
				CreateCoinBombLeo(i * 0.1f, FLY_DIR.DOWN, i * 100);
			}
		}else {
			for(int i = 0; i < 5; i++)
			{
				CreateCoinBomb(i * 0.1f, FLY_DIR.UP, i*100);
				CreateCoinBomb(i * 0.1f, FLY_DIR.DOWN, i * 100);
			}
		}
	}
	/// <summary>
	/// Spawned 300 left of this coin and 500 plus offset ahead in distance; isCheckSkill is cleared
	/// before the delayed Init runs.
	/// </summary>
	private void CreateCoinBombLeo(float delay, FLY_DIR dir, float distance)
	{
		_tmpCoin = main.coinFieldManager.GetNewObject();
		_tmpCoin.isCheckSkill = false;
		_tmpCoin.InitDelay(TYPE_COIN_FLY_10, x - 300, y, main.distance + distance + 500, dir, delay);
	}
	
	private void CreateCoinBomb(float delay, FLY_DIR dir, float distance)
	{
		_tmpCoin = main.coinFieldManager.GetNewObject();
		_tmpCoin.isCheckSkill = false;
		_tmpCoin.InitDelay(TYPE_COIN_FLY_AUTO, x - 300, y, main.distance + distance + 500, dir, delay);
	}
	
	/// <summary>
	/// Eligible winged tiers become FLY_10 during the legend booster or at
	/// charAbillity_LegendCoinCreateRate percent; the skill-bomb roll comes after and can override
	/// that.
	/// </summary>
	private void CheckLegendFlyTransform(ref int value)
	{
		if(IsFlyCoin(value) && value != TYPE_COIN_FLY_BOMB && value != TYPE_COIN_FLY_SKILL_BOMB && value != TYPE_COIN_FLY_EVT && value != TYPE_COIN_FLY_SONGPYEON_EVT && value != TYPE_COIN_FLY_ICEFLAKES_EVT && value != TYPE_COIN_FLY_AGE_EVT && value != TYPE_COIN_FLY_NEWYEAR_EVT && value != TYPE_COIN_FLY_TAEGUKGI_EVT && value != TYPE_COIN_FLY_TREE_EVT && value != TYPE_COIN_FLY_SUMMER_EVT && value != TYPE_COIN_FLY_8 && value != TYPE_COIN_FLY_9)
		{
			if(main.itemStatusManager.isBoosterLegendOn == true || (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_LegendCoinCreateRate > 0 && (UnityEngine.Random.Range(0, 100)) < PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_LegendCoinCreateRate) && value != TYPE_COIN_FLY_BOMB)
			{
				value = TYPE_COIN_FLY_10;
			}

			if(PlayerInfo.GetInstance().GetCharacterAbillity_playing().skillAbillity_wingcoin > 0 && UnityEngine.Random.Range(0, 101) <= PlayerInfo.GetInstance().GetCharacterAbillity_playing().skillAbillity_wingcoin && isCheckSkill) {
				value = TYPE_COIN_FLY_SKILL_BOMB;
			}
		}
		isCheckSkill = true;
	}
	
	/// <summary>
	/// Skill bombs are left alone; the auto placeholder takes tier 1..5 as BAT_2..BAT_6 and tier 0
	/// as BAT_1, while FLY_1..FLY_7 map one to one.
	/// </summary>
	private void CheckBatFlyTransform(ref int value)
	{
		if(value == TYPE_COIN_FLY_SKILL_BOMB)
		{ 
			return;
		}
		if(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_BatFlyCoin == false)
		{
			return;
		}
		
		switch(value)
		{
			case TYPE_COIN_FLY_AUTO:
				switch(GetWingCoinType())
				{
					case 1: value = TYPE_COIN_FLY_BAT_2; break;
					case 2: value = TYPE_COIN_FLY_BAT_3; break;
					case 3: value = TYPE_COIN_FLY_BAT_4; break;
					case 4: value = TYPE_COIN_FLY_BAT_5; break;
					case 5: value = TYPE_COIN_FLY_BAT_6; break;
					default: value = TYPE_COIN_FLY_BAT_1; break;
				}
				break;
			case TYPE_COIN_FLY_1: value = TYPE_COIN_FLY_BAT_1; break;
			case TYPE_COIN_FLY_2: value = TYPE_COIN_FLY_BAT_2; break;
			case TYPE_COIN_FLY_3: value = TYPE_COIN_FLY_BAT_3; break;
			case TYPE_COIN_FLY_4: value = TYPE_COIN_FLY_BAT_4; break;
			case TYPE_COIN_FLY_5: value = TYPE_COIN_FLY_BAT_5; break;
			case TYPE_COIN_FLY_6: value = TYPE_COIN_FLY_BAT_6; break;
			case TYPE_COIN_FLY_7: value = TYPE_COIN_FLY_BAT_7; break;
		}
	}
	
	/// <summary>
	/// Same mapping onto the summon family.
	/// </summary>
	private void CheckSummonFlyTransform(ref int value)
	{
		if(value == TYPE_COIN_FLY_SKILL_BOMB)
		{ 
			return;
		}
		if(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_SummonFlyCoin == false)
		{
			return;
		}
		
		switch(value)
		{
			case TYPE_COIN_FLY_AUTO:
				switch(GetWingCoinType())
				{
					case 1: value = TYPE_COIN_FLY_SUMMON_2; break;
					case 2: value = TYPE_COIN_FLY_SUMMON_3; break;
					case 3: value = TYPE_COIN_FLY_SUMMON_4; break;
					case 4: value = TYPE_COIN_FLY_SUMMON_5; break;
					case 5: value = TYPE_COIN_FLY_SUMMON_6; break;
					default: value = TYPE_COIN_FLY_SUMMON_1; break;
				}
				break;
			case TYPE_COIN_FLY_1: value = TYPE_COIN_FLY_SUMMON_1; break;
			case TYPE_COIN_FLY_2: value = TYPE_COIN_FLY_SUMMON_2; break;
			case TYPE_COIN_FLY_3: value = TYPE_COIN_FLY_SUMMON_3; break;
			case TYPE_COIN_FLY_4: value = TYPE_COIN_FLY_SUMMON_4; break;
			case TYPE_COIN_FLY_5: value = TYPE_COIN_FLY_SUMMON_5; break;
			case TYPE_COIN_FLY_6: value = TYPE_COIN_FLY_SUMMON_6; break;
			case TYPE_COIN_FLY_7: value = TYPE_COIN_FLY_SUMMON_7; break;
		}
	}
	
	/// <summary>
	/// Same mapping onto the rabbit family.
	/// </summary>
	private void CheckRabbitFlyTransform(ref int value)
	{
		if(value == TYPE_COIN_FLY_SKILL_BOMB)
		{ 
			return;
		}
		if(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_RabbitFlyCoin == false)
		{
			return;
		}
		
		switch(value)
		{
			case TYPE_COIN_FLY_AUTO:
				switch(GetWingCoinType())
				{
					case 1: value = TYPE_COIN_FLY_RABBIT_2; break;
					case 2: value = TYPE_COIN_FLY_RABBIT_3; break;
					case 3: value = TYPE_COIN_FLY_RABBIT_4; break;
					case 4: value = TYPE_COIN_FLY_RABBIT_5; break;
					case 5: value = TYPE_COIN_FLY_RABBIT_6; break;
					default: value = TYPE_COIN_FLY_RABBIT_1; break;
				}
				break;
			case TYPE_COIN_FLY_1: value = TYPE_COIN_FLY_RABBIT_1; break;
			case TYPE_COIN_FLY_2: value = TYPE_COIN_FLY_RABBIT_2; break;
			case TYPE_COIN_FLY_3: value = TYPE_COIN_FLY_RABBIT_3; break;
			case TYPE_COIN_FLY_4: value = TYPE_COIN_FLY_RABBIT_4; break;
			case TYPE_COIN_FLY_5: value = TYPE_COIN_FLY_RABBIT_5; break;
			case TYPE_COIN_FLY_6: value = TYPE_COIN_FLY_RABBIT_6; break;
			case TYPE_COIN_FLY_7: value = TYPE_COIN_FLY_RABBIT_7; break;
		}
	}
	
	/// <summary>
	/// Same mapping onto the maid family.
	/// </summary>
	private void CheckMaidFlyTransform(ref int value)
	{
		if(value == TYPE_COIN_FLY_SKILL_BOMB)
		{ 
			return;
		}
		if(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_MaidFlyCoin == false)
		{
			return;
		}
		
		switch(value)
		{
			case TYPE_COIN_FLY_AUTO:
				switch(GetWingCoinType())
				{
					case 1: value = TYPE_COIN_FLY_MAID_2; break;
					case 2: value = TYPE_COIN_FLY_MAID_3; break;
					case 3: value = TYPE_COIN_FLY_MAID_4; break;
					case 4: value = TYPE_COIN_FLY_MAID_5; break;
					case 5: value = TYPE_COIN_FLY_MAID_6; break;
					default: value = TYPE_COIN_FLY_MAID_1; break;
				}
				break;
			case TYPE_COIN_FLY_1: value = TYPE_COIN_FLY_MAID_1; break;
			case TYPE_COIN_FLY_2: value = TYPE_COIN_FLY_MAID_2; break;
			case TYPE_COIN_FLY_3: value = TYPE_COIN_FLY_MAID_3; break;
			case TYPE_COIN_FLY_4: value = TYPE_COIN_FLY_MAID_4; break;
			case TYPE_COIN_FLY_5: value = TYPE_COIN_FLY_MAID_5; break;
			case TYPE_COIN_FLY_6: value = TYPE_COIN_FLY_MAID_6; break;
			case TYPE_COIN_FLY_7: value = TYPE_COIN_FLY_MAID_7; break;
		}
	}
	
	/// <summary>
	/// Same mapping onto the cipao family.
	/// </summary>
	private void CheckCipaoFlyTransform(ref int value)
	{
		if(value == TYPE_COIN_FLY_SKILL_BOMB)
		{ 
			return;
		}
		if(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_CipaoFlyCoin == false)
		{
			return;
		}
		
		switch(value)
		{
			case TYPE_COIN_FLY_AUTO:
				switch(GetWingCoinType())
				{
					case 1: value = TYPE_COIN_FLY_CIPAO_2; break;
					case 2: value = TYPE_COIN_FLY_CIPAO_3; break;
					case 3: value = TYPE_COIN_FLY_CIPAO_4; break;
					case 4: value = TYPE_COIN_FLY_CIPAO_5; break;
					case 5: value = TYPE_COIN_FLY_CIPAO_6; break;
					default: value = TYPE_COIN_FLY_CIPAO_1; break;
				}
				break;
			case TYPE_COIN_FLY_1: value = TYPE_COIN_FLY_CIPAO_1; break;
			case TYPE_COIN_FLY_2: value = TYPE_COIN_FLY_CIPAO_2; break;
			case TYPE_COIN_FLY_3: value = TYPE_COIN_FLY_CIPAO_3; break;
			case TYPE_COIN_FLY_4: value = TYPE_COIN_FLY_CIPAO_4; break;
			case TYPE_COIN_FLY_5: value = TYPE_COIN_FLY_CIPAO_5; break;
			case TYPE_COIN_FLY_6: value = TYPE_COIN_FLY_CIPAO_6; break;
			case TYPE_COIN_FLY_7: value = TYPE_COIN_FLY_CIPAO_7; break;
		}
	}
	
	/// <summary>
	/// Event runs use boss level (0..3 give 1..4, 4 and above give 5); other runs use baseSpeed in
	/// steps of 100 from 900, so 1050 gives 3, and anything above 1300 or a negative level gives 0.
	/// </summary>
	private int GetWingCoinType()
	{
		if(main.m_runType == Main.RUNTYPE.EVENT)
		{
			switch(main.bossManager.lv)
			{
				case 0: return 1;
				case 1: return 2;
				case 2: return 3;
				case 3: return 4;
				default:
					if(main.bossManager.lv >= 4)
					{
						return 5;
					}
					break;
			}
		}else
		{
			if(main.player.baseSpeed <= 900)
			{
				return 1;
			}else if(main.player.baseSpeed <= 1000)
			{
				return 2;
			}else if(main.player.baseSpeed <= 1100)
			{
				return 3;
			}else if(main.player.baseSpeed <= 1200)
			{
				return 4;
			}else if(main.player.baseSpeed <= 1300)
			{
				return 5;
			}
		}
		return 0;
	}

	/// <summary>
	/// Set in Init's score switch; it gates the flyshield and wing-coin bonuses there.
	/// </summary>
	private bool isFly;
	
}
