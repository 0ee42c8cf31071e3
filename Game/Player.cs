/*
 * Drives the runner character during a run. Input calls such as Jump, Press, FastFall and Dash set
 * flags and the vertical speed dy, and UpdateMotion applies them each frame through SetMoveUpdate,
 * moves effect objects, fills skill sliders and keeps the ride object in step. Init must run
 * first: it sums revive, boss-shield and defence counters, fills _jumpSpeeds and calls SetVehicle.
 * Horizontal speed lives in main.itemStatusManager, and Play sends motion names to the ride's
 * animator while riding. Die leads through the game-over coroutines, which either pick one revive
 * in a fixed order of priority or end the game.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// プレイヤー
/// </summary>
public class Player : FieldObject {
	//----- 定数 -----//
	public const int BASE_X_PLAYING = 205;

	/// <summary>
	/// SetMoveUpdate passes the literal values 2 and 0 to SetBodyIndex around dust spawning, which
	/// match BODY_TYPE_LAND and BODY_TYPE_BASE.
	/// </summary>
	public const int BODY_TYPE_BASE = 0;        //FieldObject.BodyTypeと連動。本体モデルの配列番号
	public const int BODY_TYPE_ITEM = 1;        //FieldObject.BodyTypeと連動。本体モデルの配列番号
	public const int BODY_TYPE_LAND = 2;        //FieldObject.BodyTypeと連動。本体モデルの配列番号
	
	// モーション名 LPの場合はsetmotionを参照してください。
	private const string kick_down = "kick_down";	// パンチ落下中
	/// <summary>
	/// While a ride is set, Play keeps the player's own animator on boarding and sends every other
	/// name in this list to the ride's animator instead.
	/// </summary>
	private const string boarding = "boarding";		// 乗り物乗る
	private const string descent = "descent";		// 滞空
	private const string jump_down = "jump_down";	// 落下中
	public  const string jump_start = "jump_start";	// ジャンプ直前
	private const string jump_up = "jump_up";		// ジャンプ直後1
	private const string jump_up2 = "jump_up2";		// ジャンプ直後2
	public  const string run = "run";				// 走ってる
	private const string run_dust = "run_dust";		// 走りエフェクト
	private const string dust = "dust";				// ほこり
	private const string roll = "roll";				// 回転
	private const string dash = "dash";				// ダッシュ
	
	/// <summary>
	/// SetVehicle adds pi.reviveFlyTime to this value. For example, a pi.reviveFlyTime of 1 gives a
	/// reviveFlyTime of 1.5, which Revive(true) then passes as the booster duration.
	/// </summary>
	private const float REVIBLE_FLY_TIME = 0.5f;	// 復活時の空中ブースト無敵時間
	
	/// <summary>
	/// ReadyAccelerate sets this to one second after the call. If StartAccelerate is called after
	/// that moment, it ends the acceleration instead of starting it.
	/// </summary>
	private float accelEndTime;
	public FieldObject effobj_dashattack;
	public ParticleSystem eff_dashattack;
		
	// Status
	public int lastGotItemType;

	public bool isDieLeftFall;
	public bool isDieDownFall;
	
	/// <summary>
	/// ダッシュジャンプに行くY座標
	/// </summary>
	public float accel_y;
	// 発射物種類
	public string[] listFireTypes;
	// 発射間隔
	public float[] listFireRates;
	
	public Xint lastGotItemNum = 0;

	/// <summary>
	/// Counts only first jumps: Jump increments it when jumpCount reaches 1. Air jumps, presses and
	/// spring jumps do not count. Init resets it.
	/// </summary>
	public Xint totalJumpNum = 0;

	/// <summary>
	/// Press and PressUpper increment this and Land sets it to 0, so it counts the presses since
	/// the last landing. Before the first landing it starts from -1.
	/// </summary>
	public Xint nonstopPressNum = -1;
	
	/// <summary>
	/// Init sets this from startedPi.type. ReviveRelay replaces it with the relay character code
	/// and also writes that code back to PlayerInfo.nowPlayingChar.
	/// </summary>
	public string nowCharType;
 	
	// Flags
	/// <summary>
	/// 加速ダッシュ中か
	/// </summary>
	public Xbool isAccelerate = false;
	
	/// <summary>
	/// 加速ダッシュの準備ができたかどうか
	/// </summary>
	public Xbool isAccelerable = false;
	
	/// <summary>
	/// While set, SetMoveUpdate raises y by 300 units per second up to a ceiling of 700. It calls
	/// EndRocket on the first frame that isReadyRocket is false.
	/// </summary>
	public Xbool isRocket = false;
	
	public Xbool isReadyRocket = false;

	/// <summary>
	/// Allows one descent per airborne stretch, because StartDescent requires 0 and increments it.
	/// Land, SpringJump, SpringDown and Press reset it.
	/// </summary>
	private Xint _descentCount = 0;
	
	
	/// <summary>
	/// 足場に立っているか
	/// </summary>
	public bool isFootHold;
	
	/// <summary>
	/// Init sets jumpCountMax to 2, but SetVehicle at the end of Init overwrites it from
	/// pi.jumpCountMax. GetdownVehicle sets it back to 2. Jump has motion branches only for counts
	/// 1 to 3.
	/// </summary>
	public Xint jumpCountMax;
	/// <summary>
	/// Jump increments this, Land zeroes it, and SpringJump, SpringDown, Press and EndAccelerate
	/// set it to 1, which leaves the remaining air jumps available.
	/// </summary>
	public Xint jumpCount;
	public Xfloat startDashDistance;
	
	public bool isChangeSpeed;

	/// <summary>
	/// Base opacity. Dash renders at 0.7 times this value and StopDash restores it, so an
	/// objectAlpha of 0.5 gives 0.35 while dashing.
	/// </summary>
	public float objectAlpha = 1f;

	/// <summary>
	/// Init sets this to 530. SetMoveUpdate pushes x up to it while dashing, except during
	/// Main.STATUS_INTRO.
	/// </summary>
	public Xfloat baseX = 0f;	// プレイヤーの本体をDistribution.Xに置く場合、Mainのプレイヤー描画Xからこの値を引く.

	/// <summary>
	/// Backing field for vehicle. An empty string means no ride, and every ride branch in this
	/// class tests against string.Empty.
	/// </summary>
	private string _vehicleStr = string.Empty;
	/// <summary>
	/// SetVehicle activates and initialises the ride object. UpdateVehicle copies x, y and scale to
	/// it every frame, and the rolling code copies rotation to it.
	/// </summary>
	public Vehicle vehicleObject;
	
	/// <summary>
	/// Set on take-off. SetMoveUpdate clears it on the first frame dy turns negative and switches
	/// to jump_down at that point, unless a rolling attack is running.
	/// </summary>
	public Xbool2 isJump = new Xbool2(false);
	public Xfloat speedLast = 0f;
	public Xbool2 isDash = false;
	public Xbool2 isDied = false;
	public Xbool2 isBig = false;
	
	/// <summary>
	/// Set by StartBreath. StopDash, EndAccelerate and SetVehicle clear it. While it is true,
	/// UpdateMotion draws eff_breath at x+100, y+30.
	/// </summary>
	public Xbool2 isBreath = new Xbool2(false);
	
	/// <summary>
	/// SetVehicle makes this true when either breathLimitSec0 or breathLimitSec1 of the given
	/// PlayerInfo is above zero.
	/// </summary>
	public Xbool2 isBreathable = new Xbool2(false);
	/// <summary>
	/// SetVehicle sets this to the current time, so breath is ready at once. StartBreath then
	/// pushes it _breathMaxTime ahead.
	/// </summary>
	public Xfloat breathNextTime = 0f;	// 発動可能時間.
	/// <summary>
	/// Read from the PlayerInfo singleton's breathLimitSec1, not from the pi passed to SetVehicle.
	/// It is the divisor of the breath slider fill.
	/// </summary>
	private Xfloat _breathMaxTime;
	
	public Xbool isDescentable = false;
	/// <summary>
	/// Copied from startedPi. When true, the jump that reaches jumpCountMax starts a rolling
	/// attack, which keeps the spin going and suppresses the switch to jump_down.
	/// </summary>
	public Xbool isRollingAttackable = false;
 	/// <summary>
 	/// Set by CreateDistanceSheild and spent by StartBreath, which bounces the player with Press
 	/// and starts a ghost item.
 	/// </summary>
 	public Xbool2 isDistancePanelShield = new Xbool2(false); // ダメージ一回受け最後HomeRun突入
	public Xbool2 isBossShield = new Xbool2(false);          // ボスシールドActive
	public Xbool2 isGoldshield = new Xbool2(false);
	/// <summary>
	/// True when the singleton's goldshieldLimitSec is above zero. UpdateMotion then grants a new
	/// gold shield each time goldNextTime passes.
	/// </summary>
	public Xbool2 isGoldshieldable = new Xbool2(false);
	/// <summary>
	/// SetVehicle sets this to the current time, so the first UpdateMotion grants a gold shield.
	/// StartBreath moves it goldMaxTime ahead when the shield is used.
	/// </summary>
	public Xfloat goldNextTime = 0f;
	public Xfloat goldMaxTime;
	public Xbool2 isFlyshield = new Xbool2(false);           // フライの羽
	/// <summary>
	/// Works like the gold shield pair: flyshieldLimitSec above zero enables it, UpdateMotion
	/// grants the shield once flyNextTime passes, and StartBreath restarts the wait.
	/// </summary>
	public Xbool2 isFlyshieldable = new Xbool2(false);
	public Xfloat flyNextTime = 0f;
	public Xfloat flyMaxTime;
	/// <summary>
	/// Marks that this character's one last-ghost revive has been used. StartGameOverSequence2
	/// refuses a second one, and a relay clears it again.
	/// </summary>
	public Xbool isLastGhost = false;
	public Xbool isLastBig = false;
	
	/// <summary>
	/// Set by FastFall. Land turns it into a bounce: it clears the flag, plays roll, sets dy to 850
	/// and marks the player airborne again.
	/// </summary>
	public Xbool isFastFall = false;
	public Xbool isDescent = false;
	public Xbool isRollingAttack = false;
	
	/// <summary>
	/// ReviveLastBooster sets this. While it is true, StartBreath refuses to fire, the breath-ready
	/// effect is hidden and usingSkills[1] is deactivated.
	/// </summary>
	public Xbool wasLastSpurt = false;
	public Xbool wasLastGhost = false;
	
	public Xint revivableCount = 0;	// そのキャラが復活できる回数.
	public Xint rebirthCount = 0;	// 実際に復活できる回数.
	/// <summary>
	/// Init fills these defence counters from startedPi, and ReviveRelay adds to them. Each has an
	/// update method that pushes the value to its UI icon after every change.
	/// </summary>
	public Xint defanceHurdleCount = 0;	// acc.
	public Xint defanceFireBallCount = 0;	// fireball.
	public Xint defanceCloudCount = 0;		// cloud.
	public Xint defanceIcevoltCount = 0;	// icevolt.
	public Xint defanceTornadoCount = 0;	// tornado.
	public Xint defanceMonsterCount = 0;	// monster.
	public Xint defanceBigstoneCount = 0;
	/// <summary>
	/// The sum of the bless_bossShield values from the magic weapon, ancient and accessory
	/// settings. ReviveRelay recomputes it from zero rather than adding to it.
	/// </summary>
	public Xint bossshieldCount = 0;
	
	
	/// <summary>
	/// Init adds this to rebirthCount and then zeroes it, so a value placed here counts toward one
	/// Init only.
	/// </summary>
	public Xint bonusRebirth = 0; // ボーナス復活(ハナコ)
	
	/// <summary>
	/// Overwritten by SetVehicle as REVIBLE_FLY_TIME plus the ride's bonus. Revive uses it for the
	/// booster length when isRideFly is true.
	/// </summary>
	public Xfloat reviveFlyTime = 0.5f;
	
	public Xbool isDashAttackable = false;
	public Xbool isDashAttack = false;
	/// <summary>
	/// Allows one dash attack per airborne stretch. StartDashAttack requires 0 and increments it,
	/// and Land resets it.
	/// </summary>
	public int _dashAttackCount;
	/// <summary>
	/// StartDashAttack sets this ten seconds ahead and Land shortens it to 0.3 seconds.
	/// SetMoveUpdate calls EndDashAttack once the time passes.
	/// </summary>
	public float dashAttackEndTime;
	
	public Xbool2 isStartBoosting = new Xbool2(false);
	/// <summary>
	/// Guards the last-spurt revive: StartGameOverSequence2 uses it only while this is false and
	/// sets it, so that revive fires once until Init clears it.
	/// </summary>
	public Xbool2 isLastBoosting = new Xbool2(false);
	/// <summary>
	/// Guards the relay revive in the same way, allowing one relay per Init.
	/// </summary>
	public Xbool2 isRelaying = new Xbool2(false);
	/// <summary>
	/// The tornado hit has two phases. TornadoDieStart sets isTornadoDying for a 0.2 second spin;
	/// SetMoveUpdate then either frees control or sets isTornadoDie, which pins the player to the
	/// scrolling ground.
	/// </summary>
	public Xbool2 isTornadoDying = new Xbool2(false);
	public Xbool2 isTornadoDie = new Xbool2(false);
	/// <summary>
	/// Set during the tornado phases and cleared by StartBreath, SetDie, Init and half of the
	/// tornado outcomes.
	/// </summary>
	public Xbool2 isControlLock = new Xbool2(false);
	
	// エフェクト
	public FieldObject effAirJump;
	public FieldObject eff_breath;
	public FieldObject eff_breath_ready;
	public FieldObject eff_distance_shield;
	public FieldObject eff_boss_shield;
	public FieldObject eff_gold_shield;
	public FieldObject eff_boss_freeze;
	public FieldObject eff_fly_shield;
	public FieldObject eff_Rocket;
	public FieldObject eff_Accel;
	public FieldObject eff_Accel_line;
	public FieldObject effShadowDash;
	/// <summary>
	/// Init initialises it, and UpdateMotion calls MoveAndUpdate on it at the end of every frame.
	/// </summary>
	public EffectDradonShield effDragonShield;
	
	/// <summary>
	/// StartDescent sets this to now plus startedPi.descentTimeMax. SetMoveUpdate calls EndDescent
	/// once it passes.
	/// </summary>
	private float _descentEndTime;
	
	// 連射
	public int fireType;
	public int fireGrade;
	public float fireSpeedRate;
	
	/// <summary>
	/// While true, SetMoveUpdate turns rotation by 3000 degrees per second and copies it to the
	/// ride. When it is false, a non-zero rotation snaps back to 0.
	/// </summary>
	private bool _isRolling;
	/// <summary>
	/// goBig and goSmall set these. SetMoveUpdate eases the scale 30% of the way toward 1.75 or 1.0
	/// each frame and snaps it once it comes within 0.05 or 0.1.
	/// </summary>
	private bool _isBigging;
	private bool _isSmalling;
	
	public bool hasGun;
	
	/// <summary>
	/// Set in Init. Index 0 is the first jump, 1 the second, 2 the third jump, Press and the dash
	/// attack, 3 the fall speed after StopDash, and 4 the downward PressUpper.
	/// </summary>
	private float[] _jumpSpeeds;
	/// <summary>
	/// Dash records y here. SetMoveUpdate then eases it toward 530 and adds a bob on top of it.
	/// </summary>
	private float _dashStartY;
	
	public int delayCount;
	
	// トルネード
	private float _endTimeTornadoDie;
	/// <summary>
	/// Tornado anchor values. With a start x of 400 and a distance of 1000 at the hit, a distance
	/// of 1100 places x at 300, so the player drifts left with the scrolling ground.
	/// </summary>
	private float _startXTornadoDie;
	private float _startYTornadoDie;
	private float _distanceTornadoDie;
	private int _frameTornadoDie;
	
	/*
	 * 走るモーションの際の乗り物の位置.
	 */
	private Vector3[] fenrirRunPositions = 
	{
		new Vector3(-10,0,3), 
		new Vector3(-10, -3, 5), 
		new Vector3(-10, -4, 7), 
		new Vector3(-10, -6, 9), 
		new Vector3(-10, -5, 8), 
		new Vector3(-10, -4, 4), 
		new Vector3(-10,-2,0), 
		new Vector3(-10,-1,-2), 
		new Vector3(-10,-1,-4), 
		new Vector3(-10,0,-7), 
		new Vector3(-10, 1, -5), 
		new Vector3(-10, 2, -3)
	};
	
	/// <summary>
	/// Each offset table shown has twelve entries with the same y and z sequence and differs only
	/// in x. UpdateVehicleMarginPos uses x and y as margins and z as rotation for the current run
	/// frame.
	/// </summary>
	private Vector3[] griffinRunPositions = 
	{
		new Vector3(-15, 0, 3), 
		new Vector3(-15, -3, 5), 
		new Vector3(-15, -4, 7), 
		new Vector3(-15, -6, 9), 
		new Vector3(-15, -5, 8), 
		new Vector3(-15, -4, 4), 
		new Vector3(-15, -2, 0), 
		new Vector3(-15, -1, -2), 
		new Vector3(-15, -1, -4), 
		new Vector3(-15, 0, -7), 
		new Vector3(-15, 1, -5), 
		new Vector3(-15, 2, -3)
	};
	
	private Vector3[] uniconRunPositions = 
	{
		new Vector3(0,0,3), 
		new Vector3(0, -3, 5), 
		new Vector3(0, -4, 7), 
		new Vector3(0, -6, 9), 
		new Vector3(0, -5, 8), 
		new Vector3(0, -4, 4), 
		new Vector3(0,-2,0), 
		new Vector3(0,-1,-2), 
		new Vector3(0,-1,-4), 
		new Vector3(0,0,-7), 
		new Vector3(0, 1, -5), 
		new Vector3(0, 2, -3)
	};
	
	private Vector3[] whitetigerRunPositions = 
	{
		new Vector3(-10,0,3), 
		new Vector3(-10, -3, 5), 
		new Vector3(-10, -4, 7), 
		new Vector3(-10, -6, 9), 
		new Vector3(-10, -5, 8), 
		new Vector3(-10, -4, 4), 
		new Vector3(-10,-2,0), 
		new Vector3(-10,-1,-2), 
		new Vector3(-10,-1,-4), 
		new Vector3(-10,0,-7), 
		new Vector3(-10, 1, -5), 
		new Vector3(-10, 2, -3)
	};
	
	private Vector3[] faunRunPositions = 
	{
		new Vector3(10,0,3), 
		new Vector3(10, -3, 5), 
		new Vector3(10, -4, 7), 
		new Vector3(10, -6, 9), 
		new Vector3(10, -5, 8), 
		new Vector3(10, -4, 4), 
		new Vector3(10,-2,0), 
		new Vector3(10,-1,-2), 
		new Vector3(10,-1,-4), 
		new Vector3(10,0,-7), 
		new Vector3(10, 1, -5), 
		new Vector3(10, 2, -3)
	};
	
	private Vector3[] dragonRunPositions = 
	{
		new Vector3(-20,0,3), 
		new Vector3(-20, -3, 5), 
		new Vector3(-20, -4, 7), 
		new Vector3(-20, -6, 9), 
		new Vector3(-20, -5, 8), 
		new Vector3(-20, -4, 4), 
		new Vector3(-20,-2,0), 
		new Vector3(-20,-1,-2), 
		new Vector3(-20,-1,-4), 
		new Vector3(-20,0,-7), 
		new Vector3(-20, 1, -5), 
		new Vector3(-20, 2, -3)
	};
	private Vector3[] pegasusRunPositions = 
	{
		new Vector3(0,0,3), 
		new Vector3(0, -3, 5), 
		new Vector3(0, -4, 7), 
		new Vector3(0, -6, 9), 
		new Vector3(0, -5, 8), 
		new Vector3(0, -4, 4), 
		new Vector3(0,-2,0), 
		new Vector3(0,-1,-2), 
		new Vector3(0,-1,-4), 
		new Vector3(0,0,-7), 
		new Vector3(0, 1, -5), 
		new Vector3(0, 2, -3)
	};
	
	private Vector3[] skylionRunPositions = 
	{
		new Vector3(0,0,3), 
		new Vector3(0, -3, 5), 
		new Vector3(0, -4, 7), 
		new Vector3(0, -6, 9), 
		new Vector3(0, -5, 8), 
		new Vector3(0, -4, 4), 
		new Vector3(0,-2,0), 
		new Vector3(0,-1,-2), 
		new Vector3(0,-1,-4), 
		new Vector3(0,0,-7), 
		new Vector3(0, 1, -5), 
		new Vector3(0, 2, -3)
	};
	
	private Vector3[] axebeakRunPositions = 
	{
		new Vector3(0,0,3), 
		new Vector3(0, -3, 5), 
		new Vector3(0, -4, 7), 
		new Vector3(0, -6, 9), 
		new Vector3(0, -5, 8), 
		new Vector3(0, -4, 4), 
		new Vector3(0,-2,0), 
		new Vector3(0,-1,-2), 
		new Vector3(0,-1,-4), 
		new Vector3(0,0,-7), 
		new Vector3(0, 1, -5), 
		new Vector3(0, 2, -3)
	};
	
	private Vector3[] smilodonRunPositions = 
	{
		new Vector3(0,0,3), 
		new Vector3(0, -3, 5), 
		new Vector3(0, -4, 7), 
		new Vector3(0, -6, 9), 
		new Vector3(0, -5, 8), 
		new Vector3(0, -4, 4), 
		new Vector3(0,-2,0), 
		new Vector3(0,-1,-2), 
		new Vector3(0,-1,-4), 
		new Vector3(0,0,-7), 
		new Vector3(0, 1, -5), 
		new Vector3(0, 2, -3)
	};
	
	private Vector3[] elkRunPositions = 
	{
		new Vector3(0,0,3), 
		new Vector3(0, -3, 5), 
		new Vector3(0, -4, 7), 
		new Vector3(0, -6, 9), 
		new Vector3(0, -5, 8), 
		new Vector3(0, -4, 4), 
		new Vector3(0,-2,0), 
		new Vector3(0,-1,-2), 
		new Vector3(0,-1,-4), 
		new Vector3(0,0,-7), 
		new Vector3(0, 1, -5), 
		new Vector3(0, 2, -3)
	};

	private Vector3[] manticoreRunPositions = 
	{
		new Vector3(-20,0,3), 
		new Vector3(-20, -3, 5), 
		new Vector3(-20, -4, 7), 
		new Vector3(-20, -6, 9), 
		new Vector3(-20, -5, 8), 
		new Vector3(-20, -4, 4), 
		new Vector3(-20,-2,0), 
		new Vector3(-20,-1,-2), 
		new Vector3(-20,-1,-4), 
		new Vector3(-20,0,-7), 
		new Vector3(-20, 1, -5), 
		new Vector3(-20, 2, -3)
	};
	private Vector3[] hippogriffRunPositions = 
	{
		new Vector3(0,0,3), 
		new Vector3(0, -3, 5), 
		new Vector3(0, -4, 7), 
		new Vector3(0, -6, 9), 
		new Vector3(0, -5, 8), 
		new Vector3(0, -4, 4), 
		new Vector3(0,-2,0), 
		new Vector3(0,-1,-2), 
		new Vector3(0,-1,-4), 
		new Vector3(0,0,-7), 
		new Vector3(0, 1, -5), 
		new Vector3(0, 2, -3)
	};
	
	private Vector3[] helldogRunPositions = 
	{
		new Vector3(-20,0,3), 
		new Vector3(-20, -3, 5), 
		new Vector3(-20, -4, 7), 
		new Vector3(-20, -6, 9), 
		new Vector3(-20, -5, 8), 
		new Vector3(-20, -4, 4), 
		new Vector3(-20,-2,0), 
		new Vector3(-20,-1,-2), 
		new Vector3(-20,-1,-4), 
		new Vector3(-20,0,-7), 
		new Vector3(-20, 1, -5), 
		new Vector3(-20, 2, -3)
	};
	
	private Vector3[] goomihoRunPositions = 
	{
		new Vector3(-20,0,3), 
		new Vector3(-20, -3, 5), 
		new Vector3(-20, -4, 7), 
		new Vector3(-20, -6, 9), 
		new Vector3(-20, -5, 8), 
		new Vector3(-20, -4, 4), 
		new Vector3(-20,-2,0), 
		new Vector3(-20,-1,-2), 
		new Vector3(-20,-1,-4), 
		new Vector3(-20,0,-7), 
		new Vector3(-20, 1, -5), 
		new Vector3(-20, 2, -3)
	};
	
	private Vector3[] blackDragonRunPositions = 
	{
		new Vector3(-20,0,3), 
		new Vector3(-20, -3, 5), 
		new Vector3(-20, -4, 7), 
		new Vector3(-20, -6, 9), 
		new Vector3(-20, -5, 8), 
		new Vector3(-20, -4, 4), 
		new Vector3(-20,-2,0), 
		new Vector3(-20,-1,-2), 
		new Vector3(-20,-1,-4), 
		new Vector3(-20,0,-7), 
		new Vector3(-20, 1, -5), 
		new Vector3(-20, 2, -3)
	};
	
	private Vector3[] blueDragonRunPositions = 
	{
		new Vector3(-20,0,3), 
		new Vector3(-20, -3, 5), 
		new Vector3(-20, -4, 7), 
		new Vector3(-20, -6, 9), 
		new Vector3(-20, -5, 8), 
		new Vector3(-20, -4, 4), 
		new Vector3(-20,-2,0), 
		new Vector3(-20,-1,-2), 
		new Vector3(-20,-1,-4), 
		new Vector3(-20,0,-7), 
		new Vector3(-20, 1, -5), 
		new Vector3(-20, 2, -3)
	};
	
	private Vector3[] boneDragonRunPositions = 
	{
		new Vector3(-20,0,3), 
		new Vector3(-20, -3, 5), 
		new Vector3(-20, -4, 7), 
		new Vector3(-20, -6, 9), 
		new Vector3(-20, -5, 8), 
		new Vector3(-20, -4, 4), 
		new Vector3(-20,-2,0), 
		new Vector3(-20,-1,-2), 
		new Vector3(-20,-1,-4), 
		new Vector3(-20,0,-7), 
		new Vector3(-20, 1, -5), 
		new Vector3(-20, 2, -3)
	};
	
	private Vector3[] greenDragonRunPositions = 
	{
		new Vector3(-20,0,3), 
		new Vector3(-20, -3, 5), 
		new Vector3(-20, -4, 7), 
		new Vector3(-20, -6, 9), 
		new Vector3(-20, -5, 8), 
		new Vector3(-20, -4, 4), 
		new Vector3(-20,-2,0), 
		new Vector3(-20,-1,-2), 
		new Vector3(-20,-1,-4), 
		new Vector3(-20,0,-7), 
		new Vector3(-20, 1, -5), 
		new Vector3(-20, 2, -3)
	};
	
	private Vector3[] starRudolphRunPositions = 
	{
		new Vector3(0,0,3), 
		new Vector3(0, -3, 5), 
		new Vector3(0, -4, 7), 
		new Vector3(0, -6, 9), 
		new Vector3(0, -5, 8), 
		new Vector3(0, -4, 4), 
		new Vector3(0,-2,0), 
		new Vector3(0,-1,-2), 
		new Vector3(0,-1,-4), 
		new Vector3(0,0,-7), 
		new Vector3(0, 1, -5), 
		new Vector3(0, 2, -3)
	};
	
	private Vector3[] moonRudolphRunPositions = 
	{
		new Vector3(0,0,3), 
		new Vector3(0, -3, 5), 
		new Vector3(0, -4, 7), 
		new Vector3(0, -6, 9), 
		new Vector3(0, -5, 8), 
		new Vector3(0, -4, 4), 
		new Vector3(0,-2,0), 
		new Vector3(0,-1,-2), 
		new Vector3(0,-1,-4), 
		new Vector3(0,0,-7), 
		new Vector3(0, 1, -5), 
		new Vector3(0, 2, -3)
	};
	/// <summary>
	/// Chosen by SetVehiclePositions. It holds the same array object as the table it names, not a
	/// copy.
	/// </summary>
	private Vector3[] marginRunPositions;
	
	public Sash sash0;
	public Sash sash1;

	/// <summary>
	/// Rounded on both read and write and stored in itemStatusManager. Setting 612.6 stores 613.
	/// </summary>
	public float baseSpeed
	{
		get
		{
			return Mathf.Round(main.itemStatusManager.playerBaseSpeed);
		}
		set
		{
			main.itemStatusManager.playerBaseSpeed = Mathf.Round(value);
		}
	}


	/// <summary>
	/// Stored in itemStatusManager, so other systems and this class share one value. FastFall sets
	/// it to 30 and CheckForBigDashSpeed scales it.
	/// </summary>
	public float speed
	{
		get
		{
			return main.itemStatusManager.playerSpeed;
		}
		set
		{
			main.itemStatusManager.playerSpeed = value;
		}
	}

	public string vehicle
	{
		get
		{
			return _vehicleStr;
		}
		set
		{
			_vehicleStr = value;
		}
	}
	
	/// <summary>
	/// Holds the previous frame's animation frame index. SetMoveUpdate compares it with
	/// previousFrame to detect the frame on which the run cycle crosses frame 4 or 11, and spawns
	/// dust exactly once there.
	/// </summary>
	private int _tmpLastFrame;
	
	
	
	private PlayerInfo startedPi;
	/// <summary>
	/// パラメータ初期値設定
	/// </summary>
	public void Init(PlayerInfo pi)
	{
		// startedPi is kept for later calls such as StartDescent, RefreshRunFPS and the defence
		// counts added in ReviveRelay.
		startedPi = pi;

		lastGotItemType = 0;
		totalJumpNum = 0;

		//選択キャラクター情報を取得
		CharacterData cd = startedPi.GetCharacterData(startedPi.type);

		//キャラクター画像を設定
		ResourceManager.GetInstance().GetRunnerSprite(cd.getSpriteName(), ani);

		//ジャンプカウントと二段ジャンプの有無.
		rebirthCount = 0;
		// Provisional only: SetVehicle, called near the end of Init, replaces it with the ride's
		// jump count.
		jumpCountMax = 2;

		//復活可能数
		revivableCount = startedPi.revivableCount;

		//復活情報を取得.
		rebirthCount = rebirthCount + revivableCount + bonusRebirth;
		// rebirthCount sums the character's revivableCount, bonusRebirth, ready item 3, the
		// character and skill revive abilities, ready pets and stage item 0. For example, 1 + 0 +
		// 1 + 1 + 0 + a sky pet with 1 gives 4.
		bonusRebirth = 0;
		if(main.IsReadyItem(3))
			rebirthCount++;
		
		//キャラアビリティとスキルアビリティを取得.
		rebirthCount += pi.GetCharacterData(pi.nowPlayingChar).charAbillity_reviveNum;
		rebirthCount += pi.GetCharacterData(pi.nowPlayingChar).skillAbillity_revive;
		
		if(main.petSky.isReady == true)
			rebirthCount += main.petSky.reviveNum;

		if(main.petLand.isReady == true)
			rebirthCount += main.petLand.reviveNum;
	
		if(pi.readyStageItems[0] > 0)
			rebirthCount++;
			
		// Added to rather than assigned, so the total reported by WriteLog includes every Init and
		// relay in the run.
		GameData.number_ReviveNum += rebirthCount;
		
		// ボスシールド
		bossshieldCount = 0;
		bossshieldCount = bossshieldCount + PlayerInfo.GetInstance().GetSettingMagicweaponNowChar(false).bless_bossShield +
			PlayerInfo.GetInstance().GetSettingAncientNowChar(false).bless_bossShield +
			PlayerInfo.GetInstance().GetSettingAccessoryNowChar(false).blessData.bless_bossShield;
		GameData.number_BossshieldNum += bossshieldCount;
		updateBossShieldCount();
		effDragonShield.Init();
		
		// Init passes true for both flags. ReviveRelay passes whether each pet slot changed and
		// adds the result to the existing count.
		defanceFireBallCount = startedPi.getDefanceFireBallCount(true, true);
		GameData.number_FireBallNum += defanceFireBallCount;
		updateFireballCount();
		
		defanceCloudCount = startedPi.getDefanceCloudCount(true, true);
		GameData.number_CloudNum += defanceCloudCount;
		updateCloudCount();
		
		defanceIcevoltCount = startedPi.getDefanceIceVoltCount(true, true);
		GameData.number_IceVoltNum += defanceIcevoltCount;
		updateIcevoltCount();
		
		defanceTornadoCount = startedPi.getDefanceTornadoCount(true, true);
		GameData.number_TornadoNum += defanceTornadoCount;
		updateTornadoCount();
		
		defanceMonsterCount = startedPi.getDefanceMonsterCount(true, true);
		GameData.number_MonsterNum += defanceMonsterCount;
		updateMonsterCount();
		
		defanceBigstoneCount = startedPi.getDefanceBigStoneCount(true, true);
		GameData.number_BigstoneNum += defanceBigstoneCount;
		updateBigStoneCount();
		
		defanceHurdleCount = startedPi.getDefanceHurdleCount(true, true);
		GameData.number_HurdleNum += defanceHurdleCount;
		updateHurdleCount();
		
		delayCount = 0;
		
		// Pushed only after every revive source has been summed, so the icon shows the final
		// count.
		updateRebirthCount();
		
		// 走る
		ani.Play(run);
		
		// 銃を持たないモードで初期化（廃止）
		hasGun = false;
		
		// 一度も飛んでないモードで初期化
		jumpCount = 0;
		// Init resets the movement flags so a new run never inherits jump, dash, fast-fall or size
		// state.
		isJump.Set(false);
		
		// ダッシュしてないモードで初期化
		isDash.Set(false);
		
		// Fast-Fallモードを無効化して初期化
		isFastFall = false;
	
		// 肥大化してない状態で初期化
		isBig.Set(false);

		// 連射に関する定数初期化
		fireSpeedRate = 1f;
		fireType = 0;
		fireGrade = 0;
		
		startDashDistance = 0;
		
		// Zeroing these makes every big jump and big dash check compare the current time against 0
		// and return false until something is set again.
		_timeBigDashReady = 0f;
		_timeBigDashEnd = 0f;
		_timeBigDashStop = 0f;
		_timeBigJumpReady = 0f;
		_timeBigJumpEnd = 0f;
		
		_descentCount = 0;
		_isRolling = false;
		
		isAccelerable = false;
		isAccelerate = false;
		isRocket = false;
		isReadyRocket = false;
		isDashAttack = false;
		isDashAttackable = startedPi.isDashAttack;
		isRollingAttackable = startedPi.isRollingAttack;
		
		isStartBoosting.Set(false);
		isLastBoosting.Set(false);

		isLastGhost.Set(false);
		isLastBig.Set(false);
		isRelaying.Set(false);

		nowCharType = startedPi.type;
		
		isDied.Set(false);
		isDieLeftFall = false;
		isDieDownFall = false;
		
		isTornadoDie.Set(false);
		isTornadoDying.Set(false);
		isControlLock.Set(false);
		
		wasLastSpurt = false;
		wasLastGhost = false;
		
		dx = 0;
		dy = 0;
		
		
		// Init places the dash clamp at 530, which SetMoveUpdate uses while dashing.
		baseX = 530f;
		
		
		// 各機能のコネクション
		listFireTypes =		new string[]{"normal", "wave", "missile", "laser"};
		// listFireRates is parallel to listFireTypes by index.
		listFireRates =     new float[]{0.2f, 0.1f, 0.4f, 0.00001f};
		// Read by Jump, Press, PressUpper, StopDash, StartDashAttack and EndAccelerate, so Init
		// must run before any of them.
		_jumpSpeeds =			new float[]{20.64f, 16.8f, 14.4f, 9.6f, -5};
		
		// サイズ、色、表示の初期化
		scaleX = 1f;
		scaleY = 1f;
		// Scale and colour are applied at once so a revived or restarted player never keeps a big
		// or faded look.
		RenderScale();
		
		colorR = 1f;
		colorG = 1f;
		colorB = 1f;
		colorA = objectAlpha;
		RenderColor();
		
		// The ride object is activated before SetVehicle because SetVehicle only initialises it
		// when activeSelf is true.
		vehicleObject.gameObject.gameObject.SetActive(true);
		SetVehicle(startedPi);
		eff_breath.RemoveFromScreen();

		// Reissues the run motion after Init in case the animator state set here does not stick.
		StartCoroutine (InitForDelay());
	}
	
	/// <summary>
	/// Called by Init and by ReviveRelay. It copies the ride limits, rearms the breath, gold and
	/// fly cooldowns to ready-now, stops every shield and boost effect, then initialises the ride
	/// object or removes it.
	/// </summary>
	public void SetVehicle(PlayerInfo pi){
		jumpCountMax = pi.jumpCountMax;
		isDescentable = pi.isDescents;
		reviveFlyTime = REVIBLE_FLY_TIME + pi.reviveFlyTime;
		
		// Breath is enabled if either limit is positive. A PlayerInfo with both limits at 0
		// disables it and stops both breath particles.
		if(pi.breathLimitSec0 > 0 || pi.breathLimitSec1 > 0)
			isBreathable.Set(true);
		else
			isBreathable.Set(false);
		isBreath.Set(false);

		breathNextTime = Time.time;
		_breathMaxTime = PlayerInfo.GetInstance().breathLimitSec1;

		if (isBreathable == true) {
			// Only performance level 3 plays the idle breath particle; the ready particle plays on
			// every level while breath is enabled.
			if (Options.staticPerformanceLevel == 3) {
				EffectManager.GetInstance().StartParticle (eff_breath.particle);
			} else {
				EffectManager.GetInstance().StopParticle (eff_breath.particle);
			}
			EffectManager.GetInstance().StartParticle (eff_breath_ready.particle);
		} else {
			EffectManager.GetInstance().StopParticle (eff_breath.particle);
			EffectManager.GetInstance().StopParticle (eff_breath_ready.particle);
		}

		EffectManager.GetInstance().StopParticle(eff_distance_shield.particle);
		EffectManager.GetInstance().StopParticle(eff_distance_shield.particle2);
		isDistancePanelShield.Set(false);

		EffectManager.GetInstance().StopParticle(eff_boss_shield.particle);
		EffectManager.GetInstance().StopParticle(eff_boss_shield.particle2);
		isBossShield.Set(false);

		// Gold
		goldNextTime = Time.time;
		// goldNextTime was just set to now, so a positive limit gives a gold shield on the next
		// UpdateMotion.
		goldMaxTime = PlayerInfo.GetInstance().goldshieldLimitSec;
		if(PlayerInfo.GetInstance().goldshieldLimitSec > 0f)
			isGoldshieldable.Set(true);
		else
			isGoldshieldable.Set(false);
		EffectManager.GetInstance().StopParticle(eff_gold_shield.particle);
		EffectManager.GetInstance().StopParticle(eff_gold_shield.particle2);
		isGoldshield.Set(false);
		
		// Fly
		flyNextTime = Time.time;
		flyMaxTime = PlayerInfo.GetInstance().flyshieldLimitSec;
		if(PlayerInfo.GetInstance().flyshieldLimitSec > 0f)
			isFlyshieldable.Set(true);
		else
			isFlyshieldable.Set(false);
		EffectManager.GetInstance().StopParticle(eff_fly_shield.particle);
		EffectManager.GetInstance().StopParticle(eff_fly_shield.particle2);
		isFlyshield.Set(false);
				
		EffectManager.GetInstance().StopParticle(eff_Rocket.particle);
		eff_Rocket.gameObject.SetActive(false);
		
		EffectManager.GetInstance().StopParticle(eff_Accel.particle);
		eff_Accel.gameObject.SetActive(false);

		EffectManager.GetInstance().StopParticle(eff_Accel_line.particle);
		eff_Accel_line.gameObject.SetActive(false);
		
		// Outside boss play the ride object is reactivated here. During boss play it keeps its
		// current state, and the activeSelf test below skips vehicleObject.Init when it is
		// inactive.
		if (!main.bossManager.IsTypePlay()) vehicleObject.gameObject.SetActive(true);
		if(pi.vehicle != string.Empty && vehicleObject.gameObject.activeSelf){
			vehicleObject.Init(pi);
			if(vehicleObject.isWing){
				vehicleObject.wing.gameObject.SetActive(true);
			}
			else{
				vehicleObject.wing.gameObject.SetActive(false);
			}
		}
		
		// 描画
		vehicle = pi.vehicle;
		// Chooses the offset table, then either attaches the ride as the body delegate or hides it
		// and detaches it when no ride is set.
		SetVehiclePositions(this.vehicle);
		if(vehicle == string.Empty){
			vehicleObject.gameObject.SetActive(false);
			RemoveBodyDelegateObject();
		}else{
			SetBodyDelegateObject(vehicleObject);
		}
	}

	/// <summary>
	/// Replays the run motion three times, 0.5 seconds apart, over the 1.5 seconds after Init.
	/// </summary>
	private IEnumerator InitForDelay()
	{
		for(int i = 0; i < 3; ++i)
		{
			yield return new WaitForSeconds (0.5f);
			Play (run);
		}
	}
	
	public void SetVehiclePositions(){
		SetVehiclePositions(this.vehicle);
	}
	
	/// <summary>
	/// Maps ride codes to offset tables. Several codes share one table, and any unlisted code,
	/// including the empty string, gets uniconRunPositions.
	/// </summary>
	public void SetVehiclePositions(string vehicleType_p){
		switch(vehicleType_p){
		case "RIDE1":
			marginRunPositions = fenrirRunPositions;
			break;
		case "RIDE3":
		case "RIDE24":
			marginRunPositions = griffinRunPositions;
			break;
		case "RIDE2":
			marginRunPositions = uniconRunPositions;
			break;
		case "RIDE4":
			marginRunPositions = whitetigerRunPositions;
			break;
		case "RIDE5":
			marginRunPositions = faunRunPositions;
			break;
		case "RIDE6":
			marginRunPositions = dragonRunPositions;
			break;
		case "RIDE7":
			marginRunPositions = pegasusRunPositions;
			break;
		case "RIDE8":
		case "RIDE35":
			marginRunPositions = pegasusRunPositions;
			break;
		case "RIDE9":
			marginRunPositions = pegasusRunPositions;
			break;
		case "RIDE10":
			marginRunPositions = pegasusRunPositions;
			break;
		case "RIDE11":
			marginRunPositions = pegasusRunPositions;
			break;
		case "RIDE12":
			marginRunPositions = manticoreRunPositions;
			break;
		case "RIDE13":
			marginRunPositions = hippogriffRunPositions;
			break;
		case "RIDE14":
			marginRunPositions = helldogRunPositions;
			break;
		case "RIDE15":
		case "RIDE25":
		case "RIDE34":
			marginRunPositions = goomihoRunPositions;
			break;
		case "RIDE16":
			marginRunPositions = blackDragonRunPositions;
			break;
		case "RIDE17":
			marginRunPositions = blueDragonRunPositions;
			break;
		case "RIDE18":
			marginRunPositions = boneDragonRunPositions;
			break;
		case "RIDE19":
			marginRunPositions = greenDragonRunPositions;
			break;
		case "RIDE20":
			marginRunPositions = starRudolphRunPositions;
			break;
		case "RIDE21":
			marginRunPositions = moonRudolphRunPositions;
			break;
		default:
			marginRunPositions = uniconRunPositions;
			break;
		}
	}
	
	public FieldObject GetVehicleObject(){
		return vehicleObject;
	}
	
	public PlayerInfo startPI(){
		return startedPi;
	}
	
	// ダッシュアタック.
	public virtual void StartDashAttack(){
		
		// Allowed only once per airborne stretch, while not dashing, and only after every jump is
		// used. For example, with jumpCountMax 2 it needs the second jump already made. It gives
		// an upward dy of 14.4.
		if (isDashAttack == false && _dashAttackCount == 0 && isDash == false && isAir == true && jumpCount == jumpCountMax) {
			Play(dash);
			isDashAttack = true;
			dy = 0;
			_dashAttackCount++;
			dashAttackEndTime = Time.time + 10;
			_isRolling = false;
			dy = _jumpSpeeds[2];
			if((Options.staticPerformanceLevel==3)&&(effAirJump !=null)){
				eff_dashattack.Play();
				effAirJump.x = x;
				effAirJump.y = body_bottom - 5;
				effAirJump.RenderPosition();
				EffectManager.GetInstance().StartParticle(effAirJump.particle);
			}
		}
	}
	/// <summary>
	/// Moves the effect to x -1000 as well as stopping it, so any lingering particles leave the
	/// view.
	/// </summary>
	public void EndDashAttack(){
		if(isDashAttack == true){
			isDashAttack = false;
			effobj_dashattack.x = -1000;
			effobj_dashattack.RenderPosition();
			eff_dashattack.Stop();
		}
	}
	
	
	public void StartDescent(){
		// limitDescentTime is set by the first jump, 0.05 or 0.12 seconds ahead, so a descent
		// cannot start in the same instant as the jump that makes it legal.
		if (isDescent == false && _descentCount == 0 && isDash == false && isAir == true && jumpCount == jumpCountMax && Time.time > limitDescentTime) {
			Play(descent);
			isDescent = true;
			dy = 0;
			_descentCount++;
			_descentEndTime = Time.time + startedPi.descentTimeMax;
		}
	}
	
	public void EndDescent(){
		if(isDescent == true){
			Play(jump_down);
			isDescent = false;
			_isRolling = false;
		}
	}
	
	/// <summary>
	/// Zeroes both speeds; SetMoveUpdate then drives the climb itself while isRocket is set.
	/// </summary>
	public void StartRocket(){
		if(isDash == false && isAir == true){
			SoundManager.GetInstance().rocket.PlaySound();
			Play(dash);
			isRocket = true;
			dy = 0;
			dx = 0;
		}
	}
	public void EndRocket(){
		if(isRocket == true){
			Play(jump_down);
			isRocket = false;
			_isRolling = false;
		}
	}
	
	/// <summary>
	/// Opens a one-second window. StartAccelerate after it ends the acceleration, and EndAccelerate
	/// only acts while isAccelerable is set.
	/// </summary>
	public void ReadyAccelerate(){
		isAccelerable = true;
		accelEndTime = Time.time + 1f;
	}
	public void StartAccelerate(){
		if(isDash == false){
			if (accelEndTime < Time.time) {
				EndAccelerate();
				return;
			}
			SoundManager.GetInstance().accel_up.PlaySound();
			isAccelerate = true;
			dx = 0;
			dy = 0;
			isFootHold = false;
			_isRolling = false;
			Play(dash);
			// The height is pinned to accel_y plus ACC_ADJUST_Y. With accel_y at 300 the player
			// holds y 365, and SetMoveUpdate reapplies it each frame.
			y = accel_y + ACC_ADJUST_Y;
			if(Options.staticPerformanceLevel==3){
				eff_Accel.gameObject.SetActive(true);
				EffectManager.GetInstance().StartParticle(eff_Accel.particle);
				eff_Accel_line.gameObject.SetActive(true);
				EffectManager.GetInstance().StartParticle(eff_Accel_line.particle);
				eff_Accel_line.y = y;
				eff_Accel_line.RenderPosition();
			}
		}
		
	}

	public const float ACC_ADJUST_Y = 65f;
	/// <summary>
	/// With isFinish and an active acceleration it launches like a first jump with dy 20.64;
	/// otherwise it drops with jump_down. Either way jumpCount becomes 1, so the remaining air
	/// jumps stay usable.
	/// </summary>
	public void EndAccelerate(bool isFinish = false){
		if(isAccelerable == true){
			isAccelerable = false;
			
			SoundManager.GetInstance().accel_up.Stop();
			
			if(Options.staticPerformanceLevel==3){
				eff_Accel.y = -1000;
				eff_Accel_line.y = -1000;
				eff_Accel_line.RenderPosition();
				eff_Accel.RenderPosition();
				EffectManager.GetInstance().StopParticle(eff_Accel.particle);
				eff_Accel.gameObject.SetActive(false);
				EffectManager.GetInstance().StopParticle(eff_Accel_line.particle);
				eff_Accel_line.gameObject.SetActive(false);
			}
			
			isDash.Set(false);
			isBreath.Set(false);
			isAir.Set(true);
			_isRolling = false;
			
			if(isFinish && (bool)isAccelerate){
				y = accel_y + ACC_ADJUST_Y;	
				Play(jump_up);
				dy = _jumpSpeeds[0];
				
				main.CreateFieldEffect(jump_start, main.shadow.x + 30, body_bottom + 255);
				if(Options.staticPerformanceLevel==3){
					main.CreateFieldParticle(Particle3D.TYPE.ACCEL_END, x + 30, body_bottom, 50);
				}
			}
			else{
				Play(jump_down);
			}
			
			isAccelerate = false;
			jumpCount = 1;
		}
	}
	
	
	public Xfloat _timeBigJumpReady = 0f;
	public Xfloat _timeBigJumpEnd = 0f;
	public Xfloat _timeBigDashReady = 0f;
	public Xfloat _timeBigDashEnd = 0f;
	public Xfloat _timeBigDashStop = 0f;
	private float _bigDashMultiple = 1.0f;
	/// <summary>
	/// The end time is exclusive: once Time.time equals _timeBigJumpEnd, the window is closed.
	/// </summary>
	private bool IsBigJumpReady(){
		if(Time.time < _timeBigJumpEnd){
			return true;
		}
		return false;
	}
	/// <summary>
	/// SetBigJumpReady(2) at time 10 makes IsBigJumpReady true until time 12.
	/// </summary>
	public void SetBigJumpReady(float sec_p = 1f){
		_timeBigJumpEnd = Time.time + sec_p;
	}
	public bool IsBigDashReady(){
		if(Time.time < _timeBigDashEnd){
			return true;
		}
		return false;
	}
	public void SetBigDashReady(float sec_p = 1f){
		_timeBigDashEnd = Time.time + sec_p;
	}
	public bool IsBigDash(){
		if(Time.time < _timeBigDashStop){
			return true;
		}
		return false;
	}
	/// <summary>
	/// Jump calls this with 1 second and 1.5 after a big jump. The multiple stays stored after the
	/// stop time passes.
	/// </summary>
	public void SetBigDash(float sec_p, float speedMultiple_p){
		_timeBigDashStop = Time.time + sec_p;
		_bigDashMultiple = speedMultiple_p;
	}
	/// <summary>
	/// Multiplies the shared speed by the last stored multiple, 1.0 until SetBigDash runs. It does
	/// not check IsBigDash, so each call scales the speed again.
	/// </summary>
	public void CheckForBigDashSpeed(){
		speed *= _bigDashMultiple;
	}
	
	
	
	/// <summary>
	/// Records the start position and distance so SetMoveUpdate can hold the player relative to the
	/// scrolling ground during the 0.2 second spin.
	/// </summary>
	public void TornadoDieStart(){
		SoundManager.GetInstance().tornado.PlaySound();
		Play(jump_up2);
		isControlLock.Set(true);
		isTornadoDie.Set(false);
		isTornadoDying.Set(true);
		_endTimeTornadoDie = Time.time + 0.2f;
		_startXTornadoDie = x;
		_startYTornadoDie = y;
		_distanceTornadoDie = (float)main.distance;
		_frameTornadoDie = 0;
	}
	
	/// <summary>
	/// Gives dy 30 and sets jumpCount to 1, so a spring launch still leaves the later air jumps
	/// available.
	/// </summary>
	public void SpringJump(){
		isFootHold = false;
		Play(jump_up);
		isJump.Set(true);
		isAir.Set(true);
		_isRolling = false;
		dy = 30;
		jumpCount = 1;
		isDescent = false;
		_descentCount = 0;
		CreateAbillityJumpWingCoin();
	}

	/// <summary>
	/// Same as SpringJump but with dy -30, which forces the player down.
	/// </summary>
	public void SpringDown(){
		isFootHold = false;
		Play(jump_up);
		isJump.Set(true);
		isAir.Set(true);
		_isRolling = false;
		dy = -30;
		jumpCount = 1;
		isDescent = false;
		_descentCount = 0;
		CreateAbillityJumpWingCoin();
    }

	public void Jump()
	{
		Jump(false);
	}

	/// <summary>
	/// Refused while dead or dashing. Each call increments jumpCount even past jumpCountMax, but
	/// motion and speed change only while the count is within the maximum.
	/// </summary>
	public void Jump(bool isDrop)
	{
		if(isDied == false && isDash == false){
			isFootHold = false;
			//ジャンプ数加算
			jumpCount++;
			if(jumpCount <= jumpCountMax){
					
				isJump.Set(true);
				isAir.Set(true);
				// StopDash sets dy to 9.6, which the branches below then overwrite.
				if (!isDrop)
					StopDash();
				// The drop variant, used by SetDie, goBig and goSmall, only marks the player
				// airborne with dy 0 and no sound or effect.
				if (isDrop) {
					Play(jump_up);
					dy = 0;
				} else if (jumpCount == 1) {
					totalJumpNum++;

					//ジャンプ時に下りキャンセル.
					main.bossManager.ui.SetLandDownPlayer();

					CreateAbillityJumpWingCoin();
					
					// フィーバー時は0.12秒後に滞空可能になる
					if(main.itemStatusManager.isFever == true){
						// Sets how soon a descent may start after the first jump: 0.12 seconds in
						// fever, 0.05 seconds otherwise.
						limitDescentTime = Time.time + 0.12f;	
					}else{
						limitDescentTime = Time.time + 0.05f;
					}

					Play(jump_up);
					dy = _jumpSpeeds[0];
					
					// ビッグジャンプ
					if(IsBigJumpReady()){
						dy *= 1.5f;
						SetBigDash( 1.0f, 1.5f);
					}
					
					if(isBig == true)
						SoundManager.GetInstance().jump_big.PlaySound();
					else if(vehicle == string.Empty)
						SoundManager.GetInstance().jump.PlaySound();
					else
						SoundManager.GetInstance().jump_pet.PlaySound();
					
					main.CreateFieldEffect(jump_start, main.shadow.x + 30, body_bottom + 255);

				} else if (jumpCount == 2) {
					Main.GetInstance().bossManager.PlayerJumpShot();
					CreateAbillityJumpWingCoin();

					Play(jump_up2);
					
					// The second and third jumps spin the body until landing, a descent, a rocket
					// or the next fall switch stops it.
					_isRolling = true;
					
					dy = _jumpSpeeds[1];
					
					if(Options.staticPerformanceLevel==3 && effAirJump != null){
						effAirJump.x = x;
						effAirJump.y = body_bottom - 5;
						effAirJump.RenderPosition();
						EffectManager.GetInstance().StartParticle(effAirJump.particle);
					}
					
					if(isBig == true)
						SoundManager.GetInstance().jump2_big.PlaySound();
					else if(vehicle == string.Empty)
						SoundManager.GetInstance().jump2.PlaySound();
					else
						SoundManager.GetInstance().jump2_pet.PlaySound();
				
				} else if (jumpCount == 3) {
					CreateAbillityJumpWingCoin();
					Play(jump_up2);
					
					_isRolling = true;
					
					dy = _jumpSpeeds[2];
					
					if(Options.staticPerformanceLevel==3 && effAirJump != null){
						effAirJump.x = x;
						effAirJump.y = body_bottom - 5;
						effAirJump.RenderPosition();
						EffectManager.GetInstance().StartParticle(effAirJump.particle);
					}

					if(isBig == true)
						SoundManager.GetInstance().jump2_big.PlaySound();
					else if(vehicle == string.Empty)
						SoundManager.GetInstance().jump2.PlaySound();
					else
						SoundManager.GetInstance().jump2_pet.PlaySound();
						
				}

				//ローリングアタックの実行.
				if(jumpCount == jumpCountMax && isRollingAttackable == true){
					isRollingAttack = true;
					_isRolling = true;
				}
				
			}

			// The hook is called on every non-dead, non-dashing call, including ones past
			// jumpCountMax.
			sendUserJump();
			
		}
	}
	
	
	/// <summary>
	/// A forced bounce: it ignores the jump limit, sets jumpCount to 1, gives dy 14.4 and clears
	/// the descent lock. StartBreath uses it when a shield is spent.
	/// </summary>
	public void Press()
	{
		if(isDied == false && isDash == false){
			
			nonstopPressNum++;
			
			jumpCount = 1;
			
			isJump.Set(true);
			isAir.Set(true);
			
			Play(jump_up);
			dy = _jumpSpeeds[2];

			isDescent = false;
			_descentCount = 0;

			if(isDashAttack == true && Options.staticPerformanceLevel==3){
				eff_dashattack.Play();
			}
		}
	}

	public void CreateAbillityJumpWingCoin(){
		// A code of 0 or below means the character has no jump wing coin, and nothing is spawned.
		int jumpWingCoinCode = (int)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_jumpWingCoinCode;
		if(jumpWingCoinCode > 0){
			main.CreateFieldWingCoin(x, y, jumpWingCoinCode);
		}
	}
	
	private int Jump_jumpWingCoinCode;
	/// <summary>
	/// Pushes the player down with dy -5 and plays jump_down without changing jumpCount.
	/// </summary>
	public void PressUpper()
	{
		if(isDied == false && isDash == false){
			
			nonstopPressNum++;
			
			isJump.Set(true);
			isAir.Set(true);
					
			Play(jump_down);
			dy = _jumpSpeeds[4];
			if(isDashAttack == true && Options.staticPerformanceLevel==3){
				eff_dashattack.Play();
			}
		}
	}
	
	public float limitDescentTime;
	private int CreateAbillityJumpWingCoin_jumpWingCoinCode;
	
	/// <summary>
	/// A fall at dy -30. While alive it also sets the shared speed to 30 and plays the kick motion;
	/// Land later turns this into a bounce.
	/// </summary>
	public void FastFall(){
		if(isAir == true){
			dy = -30;
			isFastFall = true;
			if(isDied == false){
				speed = 30;
				Play(kick_down);
			}
		}
	}
	
	public void Land()
	{
		// Gives the dash-attack effect 0.3 seconds after touchdown before SetMoveUpdate ends it.
		dashAttackEndTime = Time.time + 0.3f;
		SoundManager.GetInstance().rocket.Stop();
		// Only a big player coming down from a jump shakes the camera. jumpCount is 0 for a plain
		// step off a ledge.
		if(jumpCount != 0 && isBig == true){
			// プレイヤー横揺れ開始.
			CameraManager.GetInstance().StartEarthquake();
			SoundManager.GetInstance().landing_big.PlaySound();
		}
		_descentCount = 0;

		_dashAttackCount = 0;

		jumpCount = 0;

		nonstopPressNum = 0;
		
		isJump.Set(false);
		
		isAir.Set(false);
		isDescent = false;

		isRollingAttack = false;
		
		// 回転停止
		_isRolling = false;
		
		if(isDied == false){
			Play(run);
		}
		// A dead player still plays run once the goal check passes, for the walk after the goal.
		if(isDied == true && main.CheckGoal()){
			Play(run);
		}
		
		dy = 0;
		

		// Landing ends a pending or active acceleration and an active rocket before the fast-fall
		// bounce below is considered.
		if(isAccelerable == true){
			EndAccelerate();
		}
		
		// ロケットローリング中なら終了
		if(isRocket == true){
			EndRocket();
		}
		
		// フィぱら中なら終了.
		if(isFastFall == true){
			isFastFall = false;
			if(isDied == false){
				Play(roll);
			}
			
			// The fast-fall bounce sets dy to 850 and marks the player airborne again, so this
			// landing leads straight into a new flight.
			dy = 850;
			isAir.Set(true);
		}
	}
	
	
	public void UpdateMotion(){
		if(isDied == true){
			
			// isDied is cleared only around SetMoveUpdate so movement runs as if alive, then
			// restored. x advances 500 per second in CLANS and 1500 otherwise, stopping once x
			// reaches 3000.
			if(main.CheckGoal() && main.isGoal){
				isDescent.Set(false);
				isDied.Set(false);
				SetMoveUpdate();
				isDied.Set(true);
				if (main.m_runType == Main.RUNTYPE.CLANS && x < 3000){
					x += (500.0f * Time.smoothDeltaTime);
				}else if(x<3000){
					x += (1500.0f * Time.smoothDeltaTime);
				}
			}else{
				// A dead player before the goal moves left at the world speed, so it drifts off
				// with the ground.
				x -= (speed * Time.smoothDeltaTime);
			}
			
		}else{
			
			SetMoveUpdate();
			
		}
		// The air jump effect is scrolled left at the world speed while it plays, so it stays
		// where the jump happened.
		if(effAirJump != null && (effAirJump.particle.isPlaying)){
			effAirJump.x -= (speed * Time.smoothDeltaTime);
			effAirJump.RenderPosition();
		}
		
		// The breath-ready marker shows only while breath is off cooldown, the player is normal
		// size and neither last spurt nor last ghost is active.
		if(isBreathable == true && breathNextTime <= Time.time && isBig == false && wasLastSpurt == false && wasLastGhost == false){
			eff_breath_ready.x = x - 25;
			eff_breath_ready.y = y - 3;
			eff_breath_ready.RenderPosition();
		}else if(eff_breath_ready.x > -500){
			eff_breath_ready.RemoveFromScreen();	
		}

		if(Main.GetInstance().itemStatusManager.isShadowDashOn){
			this.effShadowDash.x = body_left + this.effShadowDashX;
			this.effShadowDash.y = body_center_y + this.effShadowDashY;
			this.effShadowDash.RenderPosition();
		}else{
			effShadowDash.RemoveFromScreen();
		}

		// Shield effects follow the player only at normal size. The else branches hide an effect
		// when the player is big.
		if(isDistancePanelShield == true && isBig == false){
			eff_distance_shield.x = x - 25;
			eff_distance_shield.y = y - 3;
			eff_distance_shield.RenderPosition();
		}

		if(isBossShield == true && isBig == false){
			eff_boss_shield.x = x - 5;
			eff_boss_shield.y = y - 10;
			eff_boss_shield.RenderPosition();
		}else if(isBig){
			eff_distance_shield.RemoveFromScreen();	
		}
		
		if(isGoldshield == true && isBig == false && goldNextTime < Time.time){
			eff_gold_shield.x = x - 30;
			eff_gold_shield.y = y;
			eff_gold_shield.RenderPosition();
		}else if(isBig){
			eff_gold_shield.RemoveFromScreen();
		}
		
		if(isFlyshield == true && isBig == false && flyNextTime < Time.time){
			eff_fly_shield.x = x - 30;
			eff_fly_shield.y = y;
			eff_fly_shield.RenderPosition();
		}else if(isBig){
			eff_fly_shield.RemoveFromScreen();
		}

		if(main.m_runType == Main.RUNTYPE.CLANS && eff_boss_freeze != null){
			if(main.bossManager.ui.GetFreeze() && isBig == false){
				eff_boss_freeze.x = x;
				eff_boss_freeze.y = y;
				eff_boss_freeze.RenderPosition();
			}else if(isBig){
				eff_boss_freeze.RemoveFromScreen();
			}
		}
				
		// Once the cooldown passes, the slider is filled and a gold shield is created.
		// CreateGoldSheild returns early while a shield exists, so repeat calls each frame add
		// nothing.
		if(isGoldshieldable == true){
			if(goldNextTime <= Time.time){
				UIManager.GetInstance().sldSkills[1].sliderValue = 1;
				CreateGoldSheild();
				UICharAbilityDisplayer.instance.show2Panel(UICharAbilityDisplayer.BONUS_KIND.ALL_BONUS_2, 0f, 0.1f, true);
			}else{
				// The fill counts the time waited. With goldMaxTime 20 and 5 seconds left, it is 1
				// - 5/20 = 0.75.
				UIManager.GetInstance().sldSkills[1].sliderValue = 1 - ((float)goldNextTime - Time.time) / (float)goldMaxTime;
			}
		}
		
		if(isFlyshieldable == true){
			if(flyNextTime <= Time.time){
				UIManager.GetInstance().sldSkills[2].sliderValue = 1;
				CreateFlyShield();
				UICharAbilityDisplayer.instance.show2Panel(UICharAbilityDisplayer.BONUS_KIND.FLY_SHIELD, 0f, 0.1f, true);
			}else{
				// The same fill rule for the fly shield slider, with flyMaxTime as the divisor.
				UIManager.GetInstance().sldSkills[2].sliderValue = 1 - ((float)flyNextTime - Time.time) / (float)flyMaxTime;
			}
		}
		
		if(isBreathable == true){
			// アイテムで復活する場合の処理.
			if(wasLastSpurt == true){
				
				if(UIManager.GetInstance().usingSkills[1].gameObject.activeSelf)
					UIManager.GetInstance().usingSkills[1].gameObject.SetActive(false);
				
			}
			else{
				
				// 息ゲージ点灯.
				if(breathNextTime <= Time.time ){
					
					
					UIManager.GetInstance().sldSkills[0].sliderValue = 1;
				}else{
					
					// The same fill rule for breath. With _breathMaxTime 10 and 4 seconds left, it
					// is 0.6.
					UIManager.GetInstance().sldSkills[0].sliderValue = 
						1 - ((float)breathNextTime - Time.time) / (float)_breathMaxTime;
				}
				
			}
		}
		
		
		// 息エフェクト表示.
		if(isBreath == true){

			eff_breath.x = x + 100;
			eff_breath.y = y + 30;
			eff_breath.RenderPosition();
			
		}else if(eff_breath.x > 0){
			eff_breath.RemoveFromScreen();
		}
		
		
		
		// During the intro the item slider shows full. After it, the ready effect plays once the
		// cool time ends; before then the slider shows the fraction of useItemInPlayingCoolTime
		// that has passed.
		if(PlayerInfo.GetInstance().isUseItemInPlaying == true && UIManager.GetInstance().pnlUseItemAbillity.activeSelf == true){
			if(Main.GetInstance().isIntro == true){
				UIManager.GetInstance().sldUseItemAbillity.sliderValue = 1;	
			}else{
				if(PlayerInfo.GetInstance().useItemInPlaying_nextTime <= Time.time){
					UIManager.GetInstance().PlayRudolphItemReadyEffect();
				}else{
					UIManager.GetInstance().sldUseItemAbillity.sliderValue = 
						1-
						(PlayerInfo.GetInstance().useItemInPlaying_nextTime - Time.time) / PlayerInfo.GetInstance().useItemInPlayingCoolTime;
				}
			}
		}
		
		UpdateVehicle();
		
		effDragonShield.MoveAndUpdate();
	}
	
	/// <summary>
	/// 移動とモーションの状態を更新.
	/// </summary>
	private void SetMoveUpdate(){
		// Tornado states take over movement completely. Otherwise the branches give accelerate,
		// rocket, descent and dash that priority, and then the normal fall handling.
		if(isTornadoDie == true){
			// During the pinned phase x keeps the start x minus the distance run since the hit,
			// and y stays where it is.
			x = _startXTornadoDie + (_distanceTornadoDie - (float)main.distance);
			RenderPosition();
		}else if(isTornadoDying == true){
			if(Time.time > _endTimeTornadoDie){
				isTornadoDying.Set(false);
				SpringJump();
				// Random.Range with integer bounds 0 and 2 returns 0 or 1, so each outcome has an
				// even chance: control returns, or the player is pinned.
				if(Random.Range(0, 2) == 0){
					isControlLock.Set(false);
				}else{
					isTornadoDie.Set(true);
				}
			}else{
				x = _startXTornadoDie + (_distanceTornadoDie - (float)main.distance);
				// A vertical wobble of up to 10 units around the start height, driven by the frame
				// counter.
				y = _startYTornadoDie + MathDatas.Sin(_frameTornadoDie) * 10f;
				RenderPosition();
				rotation -= 3000.0f * Time.smoothDeltaTime;
				RenderRotation();
				if(vehicleObject != null && vehicle != string.Empty){
					vehicleObject.rotation = this.rotation;
					vehicleObject.RenderRotation();
				}
				_frameTornadoDie++;
			}
		}else{
			// lastX and lastY hold the position before this frame's motion.
			lastX = x;
			lastY = y;
			
			if(isDashAttack == true){
				if(Time.time > dashAttackEndTime){
					EndDashAttack();
				}else if(eff_dashattack.isPlaying){
					effobj_dashattack.x = x;
					effobj_dashattack.y = y;
					effobj_dashattack.RenderPosition();
				}
			}
			
			if(isAccelerate == true){
				y = accel_y + ACC_ADJUST_Y;
				dy = 0;
				eff_Accel.x = body_left;
				eff_Accel.y = body_bottom;
				eff_Accel.RenderPosition();
				if(GetAniStatus() != dash){
					Play(dash);
				}
			}else if(isRocket == true){
				if(_isRolling){
					_isRolling = false;
				}
				// The climb is per-second: at 60 frames per second, dy is about 5 per frame.
				dy = 300.0f * Time.smoothDeltaTime;
				y += dy;
				if(y >= 700){
					y = 700;
				}
				if(isReadyRocket == false){
					EndRocket();
				}
			}else if(isDescent == true){
				if(_isRolling){
					_isRolling = false;
				}
				// A rising dy is kept. Once dy reaches 0 or below, it becomes a slow sink of 50
				// units per second.
				if(dy <= 0){
					dy = -50.0f * Time.smoothDeltaTime;
				}
				y += dy;
				if(Time.time > _descentEndTime){
					EndDescent();
				}
			}else if(isDash == true){
				// STATUS_INTRO is exempt from the baseX clamp during a dash.
				if(x < baseX && main.playStatus != Main.STATUS_INTRO){
					x = baseX;
				}
				float boosterLeftTime = main.itemStatusManager.GetBoosterLeftTime();
				// Eases 20% toward 530 each frame: from 400 the next frame gives 426.
				_dashStartY += (530f - _dashStartY) * 0.2f;
				// Adds a bob of up to 30 units, driven by the remaining booster time times 600.
				y = _dashStartY + MathDatas.Cos((int)(boosterLeftTime * 600f)) * 30f;
				if(GetAniStatus() != dash){
					Play(dash);
				}
			}else if(isFastFall == false){
				// The rising-to-falling switch happens once, when dy first goes negative; isJump
				// is cleared at the same time.
				if(isJump == true && dy < 0){
					isJump.Set(false);
					if(isDied == false && ani.CurrentClip.name != jump_down && isRollingAttack == false){
						Play(jump_down);
						_isRolling = false;
					}
				}
			}
			
			if(_isBigging){
				scaleX += (1.75f - scaleX) * 0.3f;
				scaleY += (1.75f - scaleY) * 0.3f;
				
				// The snap thresholds, 1.7 for growing and 1.1 for shrinking, end the easing
				// instead of letting it approach the target forever.
				if(scaleX >= 1.7f){
					scaleX = 1.75f;
					scaleY = 1.75f;
					_isBigging = false;
				}
				RenderScale();
			}else if(_isSmalling){
				scaleX += (1.0f - scaleX) * 0.3f;
				scaleY += (1.0f - scaleY) * 0.3f;
				
				if(scaleX <= 1.1f){
					scaleX = 1;
					scaleY = 1;
					_isSmalling = false;
				}
				RenderScale();
			}
			
			sash0.UpdateMotion();


			// Dust appears only at performance level 3 and above speed 500. On foot it spawns at
			// run frames 4 and 11, and on a ride at frame 4 only.
			if (Options.staticPerformanceLevel == 3 && speed > 500) {
				if (vehicle == string.Empty) {
					if (ani.CurrentClip.name == run) {
						if (_tmpLastFrame < 4 && 4 <= ani.previousFrame) {
							// The body index switches to 2 so body_right and body_bottom read from
							// that body, then it returns to 0.
							SetBodyIndex (2);
							_effDust = main.CreateFieldEffect (dust, body_right - 170, body_bottom + 35 - (scaleX - 1)*10);
							// The dust moves at 80% of the world speed; at speed 800 its dx is
							// 640.
							_effDust.dx = speed * 0.8f;
							SetBodyIndex (0);
						} else if (_tmpLastFrame < 11 && 11 <= ani.previousFrame) {
							SetBodyIndex (2);
							_effDust = main.CreateFieldEffect (dust, body_right - 170, body_bottom + 35 - (scaleX - 1)*10);
							_effDust.dx = speed * 0.8f;
							SetBodyIndex (0);
						}
					}
				} else if (vehicle != string.Empty && vehicleObject != null && vehicleObject.ani.CurrentClip != null) {
					if (vehicleObject.ani.CurrentClip.name == run) {
						switch (vehicle) {
						default:
							if (_tmpLastFrame < 4 && 4 <= vehicleObject.ani.previousFrame) {
								SetBodyIndex (2);
								_effDust = main.CreateFieldEffect (run_dust, body_right - 170, body_bottom + 35 - (scaleX - 1)*10);
								_effDust.dx = speed * 0.8f;
								SetBodyIndex (0);
							}
							break;
						}
					}
				}
			}
			
			if(_isRolling){
				rotation -= 3000.0f * Time.smoothDeltaTime;
				RenderRotation();
				if(vehicle != string.Empty && vehicleObject != null){
					vehicleObject.rotation = this.rotation;
					vehicleObject.RenderRotation();
				}
			}else if(rotation != 0){
				rotation = 0;
				RenderRotation();
				if(vehicle != string.Empty && vehicleObject != null){
					vehicleObject.rotation = this.rotation;
					vehicleObject.RenderRotation();
				}
			}
			
			// Reads the animator that actually plays the run, the player's own or the ride's, so
			// the next frame's crossing test compares like with like.
			if(vehicle == string.Empty){
				_tmpLastFrame = ani.previousFrame;
			}else{
				_tmpLastFrame = vehicleObject.ani.previousFrame;
			}
		}
	}

	private Effect _effDust;
	
	/// <summary>
	/// Copies position every frame but scale only when it differs. Without a ride, the margins are
	/// zeroed so the body sits unshifted.
	/// </summary>
	private void UpdateVehicle(){
		if(vehicle != string.Empty && vehicleObject != null){
			vehicleObject.x = x;
			vehicleObject.y = y;
			
			vehicleObject.RenderPosition();

			if(scaleX != vehicleObject.scaleX){
				vehicleObject.scaleX = scaleX;
				vehicleObject.scaleY = scaleY;
				vehicleObject.RenderScale();
			}
			
			UpdateVehicleMarginPos();
		}else{
			marginX = 0;
			marginY = 0;
			marginZ = 0;
		}
	}
	 
	private int _vehicleFrame;
	/// <summary>
	/// Runs only on the ride's run clip. A frame beyond the table is held at the last entry, so
	/// frame 14 uses entry 11.
	/// </summary>
	public void UpdateVehicleMarginPos(){
		if(vehicleObject.ani.CurrentClip != null && vehicleObject.ani.CurrentClip.name == run){
			_vehicleFrame = vehicleObject.GetFrame();
			if(_vehicleFrame >= marginRunPositions.Length){
				_vehicleFrame = marginRunPositions.Length - 1;
			}
			marginX = marginRunPositions[_vehicleFrame].x;
			marginY = marginRunPositions[_vehicleFrame].y;
			rotation = marginRunPositions[_vehicleFrame].z;
			RenderRotation();
			RenderPosition();
		}
	}

	public string GetAniStatus(){
		if(vehicle != string.Empty){
			// The try and catch return string.Empty instead of throwing when the inspected
			// animator has no current clip.
			try{
				return ani.CurrentClip.name;
			}catch{
				return string.Empty;
			}
		}else{
			try{
				return vehicleObject.ani.CurrentClip.name;
			}catch{
				return string.Empty;
			}
		}
	}
	
	/// <summary>
	/// 手動再生用.
	/// </summary>
	/// <param name="clipname_p">Clipname_p.</param>
	public void Play(string clipname_p){
		// Returns early once the player is on boarding if the ride has no current clip, so the
		// ride clip change is skipped.
		if(vehicle != string.Empty){
			if(ani.CurrentClip.name != boarding)
				ani.Play(boarding);
			if(vehicleObject.ani.CurrentClip == null){
				return;
			}
			if(vehicleObject.ani.CurrentClip.name != clipname_p)
				vehicleObject.ani.Play(clipname_p);

			// The ride and its wing copy the player's fps, so RefreshRunFPS on the player controls
			// all three animators.
			vehicleObject.ani.CurrentClip.fps = ani.CurrentClip.fps;

			if(vehicleObject.isWing && vehicleObject.wing.ani.CurrentClip != null){
				if(vehicleObject.wing.ani.CurrentClip.name != clipname_p)
					vehicleObject.wing.ani.Play(clipname_p);
				if(vehicleObject.wing.ani.CurrentClip != null )
					vehicleObject.wing.ani.CurrentClip.fps = ani.CurrentClip.fps;
			}
			clipname_p = boarding;
		}else{
			if(ani.CurrentClip.name != clipname_p)
				ani.Play(clipname_p);
		}
	}

	/// <summary>
	/// Calling this again while the shield exists does nothing. It plays the idle particle and
	/// stops particle2, the burst StartBreath plays when the shield is spent.
	/// </summary>
	public void CreateDistanceSheild(){
		if(isDistancePanelShield == true)
			return;
		
		isDistancePanelShield.Set(true);

		EffectManager.GetInstance().StartParticle(eff_distance_shield.particle);
		EffectManager.GetInstance().StopParticle(eff_distance_shield.particle2);
	}
	
	/// <summary>
	/// After the spent-shield burst has had one second, the effect is parked at -1000, -1000.
	/// </summary>
	private IEnumerator RemoveShieldFromScreen()
	{
		yield return new WaitForSeconds(1);
		eff_distance_shield.x = -1000;
		eff_distance_shield.y = -1000;
		eff_distance_shield.RenderPosition();
	}
	
	/// <summary>
	/// The boss shield is never spent by StartBreath. RemoveBossShield or the delayed
	/// DoRemoveBossShieldFromScreen clears it.
	/// </summary>
	public void CreateBossSheild(){
		if(isBossShield == true)
			return;
		
		isBossShield.Set(true);
		
		eff_boss_shield.gameObject.SetActive(true);
		EffectManager.GetInstance().StartParticle(eff_boss_shield.particle);
		EffectManager.GetInstance().StopParticle(eff_boss_shield.particle2);
	}
	
	public IEnumerator DoRemoveBossShieldFromScreen(){
		yield return new WaitForSeconds(1);
		RemoveBossShield();
	}

	/// <summary>
	/// Clears the flag, parks the effect at -1000, stops both particles and deactivates the object.
	/// </summary>
	public void RemoveBossShield(){
		isBossShield.Set(false);
		
		eff_boss_shield.x = -1000;
		eff_boss_shield.y = -1000;
		eff_boss_shield.RenderPosition();
		
		EffectManager.GetInstance().StopParticle(eff_boss_shield.particle);
		EffectManager.GetInstance().StopParticle(eff_boss_shield.particle2);		
		eff_boss_shield.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Called by UpdateMotion when the gold cooldown ends. StartBreath spends it and its removal
	/// coroutine hides it one second later.
	/// </summary>
	public void CreateGoldSheild(){
		if(isGoldshield == true)
			return;
		
		isGoldshield.Set(true);
		
		eff_gold_shield.gameObject.SetActive(true);
		EffectManager.GetInstance().StartParticle(eff_gold_shield.particle);
		EffectManager.GetInstance().StopParticle(eff_gold_shield.particle2);
	}
	
	public IEnumerator DoRemoveGoldShieldFromScreen(){
		yield return new WaitForSeconds(1);
		RemoveGoldShield();
	}
	
	public void RemoveGoldShield(){
		isGoldshield.Set(false);
		
		eff_gold_shield.x = -1000;
		eff_gold_shield.y = -1000;
		eff_gold_shield.RenderPosition();
		
		EffectManager.GetInstance().StopParticle(eff_gold_shield.particle);
		EffectManager.GetInstance().StopParticle(eff_gold_shield.particle2);	
		eff_gold_shield.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Fly shield counterpart of CreateGoldSheild, called by UpdateMotion when flyNextTime passes.
	/// </summary>
	public void CreateFlyShield(){
		if(isFlyshield == true)
			return;
		
		isFlyshield.Set(true);
		
		eff_fly_shield.gameObject.SetActive(true);
		EffectManager.GetInstance().StartParticle(eff_fly_shield.particle);
		EffectManager.GetInstance().StopParticle(eff_fly_shield.particle2);
	}
	
	public IEnumerator DoRemoveFlyShieldFromScreen(){
		yield return new WaitForSeconds(1);
		RemoveFlyShield();
	}
	
	public void RemoveFlyShield(){
		isFlyshield.Set(false);
		
		eff_fly_shield.x = -1000;
		eff_fly_shield.y = -1000;
		eff_fly_shield.RenderPosition();
		
		EffectManager.GetInstance().StopParticle(eff_fly_shield.particle);
		EffectManager.GetInstance().StopParticle(eff_fly_shield.particle2);	
		eff_fly_shield.gameObject.SetActive(false);
	}

	
	
	// からだのフワフワエフェクト.
	public bool StartBreath(){
		
		// Tries breath first, then the distance, gold and fly shields in that order, and uses at
		// most one per call. It returns true when something fired.
		if(isBreathable == true && breathNextTime <= Time.time && wasLastSpurt == false && wasLastGhost == false){
			isBreath.Set(true);
			isTornadoDie.Set(false);
			isTornadoDying.Set(false);
			isControlLock.Set(false);
			
			// Starts the cooldown and a 1.5 second booster and bomb, which the itemStatusManager
			// calls then adjust.
			breathNextTime = Time.time + _breathMaxTime;
			main.itemStatusManager.StartBoosterItem(1.5f);
			main.itemStatusManager.StartBombItem(1.5f);
			main.itemStatusManager.SetUnexcuteAlertBomb();
			main.itemStatusManager.SetUsingItemTimeWithoutBomb();
			return true;
		}else if(isDistancePanelShield == true){
			// When the player is already below y -200 or left of x -180, the shield is removed but
			// the call returns false, so the caller gets no rescue.
			if(main.player.y < -200 || main.player.x < -180){
				isDistancePanelShield.Set(false);
				EffectManager.GetInstance().StopParticle(eff_distance_shield.particle);
				return false;
			}else{
				isDistancePanelShield.Set(false);
				
				Press();
				
				main.itemStatusManager.StartGhostItem();
				EffectManager.GetInstance().StopParticle(eff_distance_shield.particle);
				EffectManager.GetInstance().StartParticle(eff_distance_shield.particle2);
				
				StartCoroutine(RemoveShieldFromScreen());
				
				return true;
			}
		}
		else if(isGoldshield == true){
			// The cooldown restarts before the position check, so even a shield lost off screen
			// waits a full goldMaxTime for the next one.
			goldNextTime = Time.time + goldMaxTime;
			
			if(main.player.y < -200 || main.player.x < -180){
				isGoldshield.Set(false);
				EffectManager.GetInstance().StopParticle(eff_gold_shield.particle);
				return false;
			}else{
				Main.GetInstance().itemStatusManager.StartAllKill();
				isGoldshield.Set(false);
				
				Press();
				
				main.itemStatusManager.StartGhostItem();
				EffectManager.GetInstance().StopParticle(eff_gold_shield.particle);
				EffectManager.GetInstance().StartParticle(eff_gold_shield.particle2);
				
				StartCoroutine(DoRemoveGoldShieldFromScreen());
				
				return true;
			}
		}
		else if(isFlyshield == true){
			flyNextTime = Time.time + flyMaxTime;
			
			if(main.player.y < -200 || main.player.x < -180){
				isFlyshield.Set(false);
				EffectManager.GetInstance().StopParticle(eff_fly_shield.particle);
				return false;
			}else{
				isFlyshield.Set(false);
				
				Press();
				
				main.itemStatusManager.StartGhostItem();
				EffectManager.GetInstance().StopParticle(eff_fly_shield.particle);
				EffectManager.GetInstance().StartParticle(eff_fly_shield.particle2);
				
				StartCoroutine(DoRemoveFlyShieldFromScreen());
				
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// y is nudged up by 1 before dy is zeroed, and the dash bob is centred from this y.
	/// </summary>
	public void Dash(){
		y++;
		dy = 0;
		_dashStartY = y;
		isDash.Set(true);
		isFootHold = false;
		
		_isRolling = false;	// 回転停止
		
		if(isDied == false){
			Play(dash);
			SoundManager.GetInstance().booster.PlaySound();
		}
		
		colorA = 0.7f * objectAlpha;
		RenderColor();
	}

	/// <summary>
	/// The player falls out of the dash with dy 9.6 and full opacity. isAir is set even when the
	/// dash ends on the ground.
	/// </summary>
	public void StopDash(){
		isDash.Set(false);
		isBreath.Set(false);
		isAir.Set(true);
		
		if(isDied == false){
			Play(run);			
		}
		
		dy = _jumpSpeeds[3];
		colorA = objectAlpha;
		RenderColor();
	}

	/// <summary>
	/// Big size, a screen-wide kill or a dash all make the player immune.
	/// </summary>
	public bool CanDie(){
		if(isBig == false && main.isAllKilling == false && isDash == false){
			return true;
		}else{
			return false;
		}
	}

	public void SetDie(){
		// The drop jump only happens while airborne. It leaves dy at 0 and is refused if the
		// player is dashing.
		if(isAir == true)
			Jump(true);
		if(isBig == true)
			goSmall();
		isTornadoDie.Set(false);
		isTornadoDying.Set(false);
		isControlLock.Set(false);
		
		isDied.Set(true);
		if(main.itemStatusManager.isShadowDashOn)
			main.itemStatusManager.StopShadowDashItem();
		UICharAbilityDisplayer.instance.showTimeGauge(0f);

	}

	public void Die(){
		// Dying while dashing or already dead is ignored, so the counter and the game-over
		// sequence start once per death.
		if(isDash == false && isDied == false){
			GameData.number_ExcutePlayerDie++;
			SetDie();
			
			main.CreateFieldParticle(Particle3D.TYPE.CRASH, x + 10, y + 10, z - 10);
	
			Main.GetInstance().PlayBGMPause();
			
			// The listed character codes draw a random clip from chr_m_die; every other code draws
			// from chr_f_die.
			switch(PlayerInfo.GetInstance().GetCharacterData(PlayerInfo.GetInstance().nowPlayingChar).code){
			case "CHAR3":
			case "CHAR5":
			case "CHAR12":
			case "CHAR14":
			case "CHAR8":
			case "CHAR23":
			case "CHAR22":
			case "CHAR26":
			case "CHAR29":
			case "CHAR32":
			case "CHAR34":
			case "CHAR37":
			case "CHAR40":
			case "CHAR42":
			case "CHAR45":
			case "CHAR48":
			case "CHAR50":
			case "CHAR53":
			case "CHAR56":
			case "CHAR58":
				SoundManager.GetInstance().chr_m_die[Random.Range(0, SoundManager.GetInstance().chr_m_die.Length)].PlaySound();
				break;
			default:
				SoundManager.GetInstance().chr_f_die[Random.Range(0, SoundManager.GetInstance().chr_f_die.Length)].PlaySound();
				break;
			}
			AfterimageOff();
			
			CameraManager.GetInstance().StartEarthquake(0.5f, 3f, "H");
			
			// ペットの復活探索.
			if(y <= -130 && isDieLeftFall && IsPetReviveDownFall(false)){
			}else if(isDieLeftFall && IsPetReviveLeftFall(false)){
			}else if(isDieDownFall && IsPetReviveDownFall(false)){
			}else if(IsPetRevive(false)){
			}else{
				// The pet checks here pass false, so they only look and consume nothing. If any
				// pet revive would apply, the item effects are kept running.
				main.itemStatusManager.StopAllItemEffects(true);
			}
			
			// Starts the timed chain that either revives or ends the game.
			StartCoroutine(StartGameOverSequence());
			
		}
	}
	
	/// <summary>
	/// Checks the sky pet before the land pet. With isMinus_p true it uses up one revive and
	/// removes that pet's shield when its count reaches 0.
	/// </summary>
	private bool IsPetRevive(bool isMinus_p){
		
		if(main.petSky.isReady == true && main.petSky.reviveNum > 0){
			if(isMinus_p == true){
				main.petSky.reviveNum--;
				if(main.petSky.reviveNum == 0)
					main.petSky.RemoveShield();
			}
			return true;
		}else if(main.petLand.isReady == true && main.petLand.reviveNum > 0){
			if(isMinus_p == true){
				main.petLand.reviveNum--;
				if(main.petLand.reviveNum == 0)
					main.petLand.RemoveShield();
			}
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// The same sky-then-land check against the left-fall revive counts.
	/// </summary>
	private bool IsPetReviveLeftFall(bool isMinus_p){
		if(main.petSky.isReady == true && main.petSky.reviveFromLeftFallNum > 0){
			if(isMinus_p == true){
				main.petSky.reviveFromLeftFallNum--;
				if(main.petSky.reviveFromLeftFallNum == 0)
					main.petSky.RemoveShield();
			}
			return true;
		}else if(main.petLand.isReady == true && main.petLand.reviveFromLeftFallNum > 0){
			if(isMinus_p == true){
				main.petLand.reviveFromLeftFallNum--;
				if(main.petLand.reviveFromLeftFallNum == 0)
					main.petLand.RemoveShield();
			}
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// The same check against the down-fall revive counts.
	/// </summary>
	private bool IsPetReviveDownFall(bool isMinus_p){
		if(main.petSky.isReady == true && main.petSky.reviveFromDownFallNum > 0){
			if(isMinus_p == true){
				main.petSky.reviveFromDownFallNum--;
				if(main.petSky.reviveFromDownFallNum == 0)
					main.petSky.RemoveShield();
			}
			return true;
		}else if(main.petLand.isReady == true && main.petLand.reviveFromDownFallNum > 0){
			if(isMinus_p == true){
				main.petLand.reviveFromDownFallNum--;
				if(main.petLand.reviveFromDownFallNum == 0)
					main.petLand.RemoveShield();
			}
			return true;
		}else{
			return false;
		}
	}
	

	
	/// <summary>
	/// Sums startDashAddSec over both pet slots, skipping a slot whose pet code is empty.
	/// </summary>
	public float GetPetStartDashAddTime(){
		
		_returnGetPetStartDashAddTime = 0;
		
		if(PlayerInfo.GetInstance().pet != string.Empty){
			_returnGetPetStartDashAddTime = _returnGetPetStartDashAddTime + PlayerInfo.GetInstance().petData.startDashAddSec;
		}
		if(PlayerInfo.GetInstance().pet2 != string.Empty){
			_returnGetPetStartDashAddTime = _returnGetPetStartDashAddTime + PlayerInfo.GetInstance().petData2.startDashAddSec;
		}
		
		return _returnGetPetStartDashAddTime;
	}
	
	private Xfloat _returnGetPetStartDashAddTime;
	
	
	/// <summary>
	/// Sums lastSpurtAddSec and perk_lastSpurt for each pet slot that is filled. Two pets giving 1
	/// + 0.5 and 2 + 0 make 3.5.
	/// </summary>
	private float GetPetLastSpurtAddTime(){
		
		_returnGetPetLastSpurtAddTime = 0;
		
		
		if(PlayerInfo.GetInstance().pet != string.Empty){
			_returnGetPetLastSpurtAddTime = _returnGetPetLastSpurtAddTime + PlayerInfo.GetInstance().petData.lastSpurtAddSec + PlayerInfo.GetInstance().petData.perk_lastSpurt;
		}
		if(PlayerInfo.GetInstance().pet2 != string.Empty){
			_returnGetPetLastSpurtAddTime = _returnGetPetLastSpurtAddTime + PlayerInfo.GetInstance().petData2.lastSpurtAddSec + PlayerInfo.GetInstance().petData2.perk_lastSpurt;
		}
		return _returnGetPetLastSpurtAddTime;
	}
	
	private Xfloat _returnGetPetLastSpurtAddTime;

	/// <summary>
	/// isLastType -1 adds nothing after the revive; 0 adds a ghost item and 1 a bomb item for
	/// lastTime seconds.
	/// </summary>
	private IEnumerator Revive(bool isRideFly = true, int isLastType = -1, float lastTime = 0){
		yield return new WaitForSeconds(0.1f);//復活演出までのディレイを、入れてる
		isDied.Set(false);				// Dieモードを解除
		// A pet revive is consumed here. The shield item stops only when no pet revive applied.
		bool _isPet = IsPetRevive(true);
		if(!_isPet && main.itemStatusManager.isShieldOn == true)
			main.itemStatusManager.StopShield();
		
		//ファントムの復活処理
		Main.GetInstance().PlayBGMResume();			// カレントBGMを再生
		
		main.itemStatusManager.Init(true);	// すべてのアイテムをリセット
		
		// A normal revive boosts for reviveFlyTime; the last-ghost path passes false for a fixed
		// 0.5 seconds.
		if(isRideFly){
			main.itemStatusManager.StartBoosterItem(reviveFlyTime);	// 上昇エフェクト
		}else{
			main.itemStatusManager.StartBoosterItem(0.5f);	// 上昇エフェクト
		}
		CameraManager.GetInstance().ReleaseTimeDelay();
		
		if(isLastType != -1){
			wasLastGhost = false;
			if(isLastType == 0)
				main.itemStatusManager.StartGhostItem(lastTime);
			if(isLastType == 1)
				main.itemStatusManager.StartBombItem(lastTime);
			
		}
	}
	
	private IEnumerator RevivePet(){
		yield return new WaitForSeconds(0.1f);//復活演出までのディレイを、入れてる
		isDied.Set(false);				// Dieモードを解除
		
		//ファントムの復活処理
		Main.GetInstance().PlayBGMResume();			// カレントBGMを再生
		
		main.itemStatusManager.Init(true);	// すべてのアイテムをリセット
		main.itemStatusManager.StartBoosterItem(0.5f);	// 上昇エフェクト

		CameraManager.GetInstance().ReleaseTimeDelay();
	}
	
	/// <summary>
	/// Same as RevivePet, but it also clears isDieDownFall.
	/// </summary>
	private IEnumerator RevivePetDownFall(){
		yield return new WaitForSeconds(0.1f);//復活演出までのディレイを、入れてる
		isDied.Set(false);				// Dieモードを解除
		isDieDownFall = false;
		//ファントムの復活処理
		Main.GetInstance().PlayBGMResume();			// カレントBGMを再生
		
		main.itemStatusManager.Init(true);	// すべてのアイテムをリセット
		main.itemStatusManager.StartBoosterItem(0.5f);	// 上昇エフェクト

		CameraManager.GetInstance().ReleaseTimeDelay();
	}
	
	/// <summary>
	/// Same as RevivePet, but it also clears isDieLeftFall.
	/// </summary>
	private IEnumerator RevivePetLeftFall(){
		yield return new WaitForSeconds(0.1f);//復活演出までのディレイを、入れてる
		isDied.Set(false);				// Dieモードを解除
		isDieLeftFall = false;
		//ファントムの復活処理
		Main.GetInstance().PlayBGMResume();			// カレントBGMを再生
		
		main.itemStatusManager.Init(true);	// すべてのアイテムをリセット
		main.itemStatusManager.StartBoosterItem(0.5f);	// 上昇エフェクト

		CameraManager.GetInstance().ReleaseTimeDelay();
	}
	
	/// <summary>
	/// Calls itemStatusManager.Init with no argument instead of true and zeroes revivableCount,
	/// then adds the level bonus entries.
	/// </summary>
	private IEnumerator ReviveBlueWolf(){
		yield return new WaitForSeconds(0.1f);//復活演出までのディレイを、入れてる
		if(main.itemStatusManager.isShieldOn == true)
			main.itemStatusManager.StopShield();
		
		isDied.Set(false);				// Dieモードを解除
		revivableCount = 0;
	
		//ファントムの復活処理
		Main.GetInstance().PlayBGMResume();			// カレントBGMを再生
		
		main.itemStatusManager.Init();	// すべてのアイテムをリセット
		main.itemStatusManager.StartBoosterItem(0.5f);	// 上昇エフェクト
		CameraManager.GetInstance().ReleaseTimeDelay();
		
		PlayerInfo pi = PlayerInfo.GetInstance();
		pi.levelBonusScoreStack.Add("+" + pi.GetPlayingLevelBonusScorePercent() + "%");
		pi.levelBonusMoneyStack.Add("+" + pi.GetPlayingLevelBonusMoneyPercent() + "%");
		
		UIManager.GetInstance().PlayNowCharacterInGame();
	}
	
	private IEnumerator ReviveLastBooster(){
		yield return new WaitForSeconds(0.1f);
		if(main.itemStatusManager.isShieldOn == true)
			main.itemStatusManager.StopShield();
		
		GameData.display_score_lastspurt_before = GameData.GetTotalScoreWithClassBonus();
		// Each loop pass uses one left-fall revive, then one down-fall revive, until both pets
		// have none left.
		while(IsPetReviveLeftFall(true)){
		}
		while(IsPetReviveDownFall(true)){
		}
		
		isDied.Set(false);				// Dieモードを解除
	
		// A last-spurt lucky potion sets the booster length and is then marked used. Otherwise it
		// lasts 5 seconds plus the pet bonus, so 8.5 seconds with the pets in the
		// GetPetLastSpurtAddTime example.
		if(PlayerInfo.GetInstance().IsLuckyPotion_LastSpurt() == true){
			main.itemStatusManager.StartBoosterItem(PlayerInfo.GetInstance().GetLuckyPotionData().lastSpurtTime + GetPetLastSpurtAddTime());	// 上昇エフェクト
			PlayerInfo.GetInstance().luckyPotion = "EMPTY";
		}else{
			main.itemStatusManager.StartBoosterItem(5f + GetPetLastSpurtAddTime());	// 上昇エフェクト
		}
		wasLastSpurt = true;
		
		PlayerInfo.GetInstance().SaveLocalDatas();
	}

	private string nextCharCode_tmp_ReviveRelay;
	private int tmpInt_ReviveRelay;
	private int tmpInt_RebirthRelay;
	private float tmpFloat_ReviveRelay;
	/// <summary>
	/// Swaps in the relay character, ride and pets, then rebuilds shields, revives, bomb time,
	/// defence counts and boost.
	/// </summary>
	private IEnumerator ReviveRelay(){
		yield return new WaitForSeconds(0.1f);
		isDied.Set(false);				// Dieモードを解除
		if(main.itemStatusManager.isShieldOn == true){
			main.itemStatusManager.readyShieldNum = 1;
			main.itemStatusManager.StopShield();
		}
	
		Main.GetInstance().PlayBGMResume();
		
		PlayerInfo pi = PlayerInfo.GetInstance();
		nextCharCode_tmp_ReviveRelay = pi.nowPlayingChar;
		// A preset relay character is used as is. Otherwise AutoSelectRelayChar fills
		// relayReadyCharacter first.
		if(!string.IsNullOrEmpty(pi.relayReadyCharacter)){
			nextCharCode_tmp_ReviveRelay = pi.relayReadyCharacter;
		}else{//設定していない
			pi.AutoSelectRelayChar();
			nextCharCode_tmp_ReviveRelay = pi.relayReadyCharacter;
		}
		pi.usedRelayChar = pi.relayReadyCharacter;//キャラ再設定
		
		pi.nowPlayingVehicle = pi.relayVehicle;
		pi.SelectVehicle(pi.relayVehicle);
		
		main.bossManager.SetbackupVehicleRelay(pi.relayVehicle);
		
		// During any boss fight the relay ride is cleared after being chosen, but the backup given
		// to the boss manager keeps it.
		if(main.bossManager.GetCurrentType() != FieldBossManager.TYPE.NONE){ // ボス戦なら乗り物無し
			pi.SelectVehicleNone();
			pi.nowPlayingVehicle = string.Empty;
		}

		vehicleObject.gameObject.gameObject.SetActive(true);
		// SetVehicle also stops every shield effect and rearms breath, gold and fly, so the relay
		// character starts with fresh cooldowns.
		SetVehicle(pi);
		UIManager.GetInstance().RefreshItem();
		
		bool isNewPet = false;
		bool isNewPet2 = false;
		// The land pet is replaced only when the relay pet differs. isNewPet is set only if a pet
		// ends up selected, and only then are its shields and revives added below.
		if(pi.pet != pi.relayPet){
			pi.pet = string.Empty;
			pi.petData = null;
			pi.SelectPet(pi.relayPet);
			main.SetPetLand();
			main.petLand.ani.Play(run);
			if(pi.pet != string.Empty)
				isNewPet = true;
		}
		
		if(pi.pet2 != pi.relayPet2){
			pi.pet2 = string.Empty;
			pi.petData2 = null;
			pi.SelectPet(pi.relayPet2);
			main.SetPetSky();
			main.petSky.ani.Play(run);
			if(pi.pet2 != string.Empty)
				isNewPet2 = true;
		}

		
		nowCharType = nextCharCode_tmp_ReviveRelay;
		CharacterData cd = pi.GetCharacterData(nowCharType);
		ResourceManager.GetInstance().GetRunnerSprite( cd.getSpriteName(), ani);
		
		if(vehicle != string.Empty){
			ani.Play(boarding);
		}

		PlayerInfo.GetInstance().nowPlayingChar = nowCharType;

		// Rune stone data is looked up only when the new character has a rune stone set.
		if(pi.GetSettingRuneStoneTypeNowPlayingChar () != string.Empty) {
			pi.nowPlayingRuneStoneType1 = lormevex.GAME_DATA.runeStoneDatas[PlayerInfo.GetInstance().GetSettingRuneStoneTypeNowPlayingChar()].type;
			pi.nowPlayingRuneStoneBonus1 = pi.GetCharaterAbillityRunestoneBonus(pi.nowPlayingChar, pi.nowPlayingRuneStoneType1);
		}
		// ライフ関係
		tmpInt_ReviveRelay = 0;
		tmpInt_RebirthRelay = 0;
		
		tmpInt_ReviveRelay += cd.charAbillity_addShieldNum;
		tmpInt_RebirthRelay += cd.charAbillity_reviveNum;
		tmpInt_ReviveRelay += cd.skillAbillity_shield;
		tmpInt_RebirthRelay += cd.skillAbillity_revive;
		tmpInt_ReviveRelay += pi.GetSettingAccessoryNowChar(false).perk_shieldNumWhenRelay;
		tmpInt_RebirthRelay += pi.GetSettingAccessoryNowChar(false).perk_reviveNumWhenRelay;
		
		// ペットのパーク効果を計算する.
		
		if(string.IsNullOrEmpty(pi.pet) == false && pi.petData != null){
			tmpInt_ReviveRelay += pi.petData.shieldNumWhenRelay + pi.petData.perk_shieldNumWhenRelay;
			tmpInt_RebirthRelay += pi.petData.reviveNumWhenRelay + pi.petData.perk_reviveNumWhenRelay;
		}
		if(string.IsNullOrEmpty(pi.pet2) == false && pi.petData2 != null){
			tmpInt_ReviveRelay += pi.petData2.shieldNumWhenRelay + pi.petData2.perk_shieldNumWhenRelay;
			tmpInt_RebirthRelay += pi.petData2.reviveNumWhenRelay + pi.petData2.perk_reviveNumWhenRelay;
		}
		
		// ボスシールド
		bossshieldCount = 0;
		bossshieldCount = bossshieldCount + PlayerInfo.GetInstance().GetSettingMagicweaponNowChar(false).bless_bossShield +
			PlayerInfo.GetInstance().GetSettingAncientNowChar(false).bless_bossShield +
			PlayerInfo.GetInstance().GetSettingAccessoryNowChar(false).blessData.bless_bossShield;
		GameData.number_BossshieldNum += (int)bossshieldCount;
		updateBossShieldCount();
		
		if(pi.readyItems[1] > 0)
			tmpInt_ReviveRelay++;
		
		if(isNewPet == true)
			tmpInt_ReviveRelay += main.petLand.addShieldNum;
		
		if(isNewPet2 == true)
			tmpInt_ReviveRelay += main.petSky.addShieldNum;
		
		// The shield total replaces GameData.number_ShieldNum and readyShieldNum rather than
		// adding to them.
		if(tmpInt_ReviveRelay > 0){
			GameData.number_ShieldNum = tmpInt_ReviveRelay;
			main.itemStatusManager.readyShieldNum = tmpInt_ReviveRelay;
			main.itemStatusManager.StartShieldItem();
			UIManager.GetInstance().UpdateUsingShieldItem((int)main.itemStatusManager.readyShieldNum);
		}
		
		// 復活回数
		if(pi.readyStageItems[1] > 0)
			tmpInt_RebirthRelay++;
		
		if(isNewPet == true)
			tmpInt_RebirthRelay += main.petLand.reviveNum;
		
		if(isNewPet2 == true)
			tmpInt_RebirthRelay += main.petSky.reviveNum;
		
		if(tmpInt_RebirthRelay > 0){
			GameData.number_ReviveNum += tmpInt_RebirthRelay;
		}
		// Called even when the total is 0, so the revive item is always restarted with the relay's
		// own count.
		main.itemStatusManager.StartReviveItem(tmpInt_RebirthRelay);

		// ボムON.
		tmpFloat_ReviveRelay = 0;
		if(string.IsNullOrEmpty(pi.pet) == false && pi.petData != null && pi.petData.bombTimeWhenRelay > 0){
			tmpFloat_ReviveRelay += pi.petData.bombTimeWhenRelay;
		}
		if(string.IsNullOrEmpty(pi.pet2) == false && pi.petData2 != null && pi.petData2.bombTimeWhenRelay > 0){
			tmpFloat_ReviveRelay += pi.petData2.bombTimeWhenRelay;
		}
		
		// Bomb time from both pets is summed: 2 and 3 seconds start a 5 second bomb.
		if(tmpFloat_ReviveRelay > 0){
			main.itemStatusManager.StartBombItem(tmpFloat_ReviveRelay, true);
		}
		
		
		// The relay boost is the potion's relayDashTime, 1 second with the relay ability, or 0.5
		// seconds otherwise.
		if(PlayerInfo.GetInstance().IsLuckyPotion_RelayDash() == true){
			main.itemStatusManager.StartBoosterItem(PlayerInfo.GetInstance().GetLuckyPotionData().relayDashTime);	// 上昇エフェクト
			PlayerInfo.GetInstance().luckyPotion = null;
		}else if(PlayerInfo.GetInstance().GetCharacterAbillity_playing ().charAbillity_relayPlus1Sec > 0){
			main.itemStatusManager.StartBoosterItem(1f);	// 上昇エフェクト
		}else{
			main.itemStatusManager.StartBoosterItem(0.5f);	// 上昇エフェクト
		}
		
		// Defence counts are added on top of the previous character's counts. Only a changed pet
		// slot is flagged true.
		int tmpnum = 0;
		tmpnum = startedPi.getDefanceFireBallCount(isNewPet, isNewPet2);
		defanceFireBallCount += tmpnum;
		GameData.number_FireBallNum += tmpnum;
		updateFireballCount();
		
		tmpnum = startedPi.getDefanceCloudCount(isNewPet, isNewPet2);
		defanceCloudCount += tmpnum;
		GameData.number_CloudNum += tmpnum;
		updateCloudCount();
		
		tmpnum = startedPi.getDefanceIceVoltCount(isNewPet, isNewPet2);
		defanceIcevoltCount += tmpnum;
		GameData.number_IceVoltNum += tmpnum;
		updateIcevoltCount();
		
		tmpnum = startedPi.getDefanceTornadoCount(isNewPet, isNewPet2);
		defanceTornadoCount += tmpnum;
		GameData.number_TornadoNum += tmpnum;
		updateTornadoCount();
		
		tmpnum = startedPi.getDefanceMonsterCount(isNewPet, isNewPet2);
		defanceMonsterCount += tmpnum;
		GameData.number_MonsterNum += tmpnum;
		updateMonsterCount();

		tmpnum = startedPi.getDefanceBigStoneCount(isNewPet, isNewPet2);
		defanceBigstoneCount += tmpnum;
		GameData.number_BigstoneNum += tmpnum;
		updateBigStoneCount();

		tmpnum = startedPi.getDefanceHurdleCount(isNewPet, isNewPet2);
		defanceHurdleCount += tmpnum;
		GameData.number_HurdleNum += tmpnum;
		updateHurdleCount();
				
		// A 3.5 second ghost item covers the new character's entry.
		main.itemStatusManager.StartGhostItem(1.5f + 2f);
		
		PlayerInfo.GetInstance().SaveLocalDatas();
		pi.levelBonusScoreStack.Add("+" + pi.GetPlayingLevelBonusScorePercentUseRound() + "%");
		pi.levelBonusMoneyStack.Add("+" + pi.GetPlayingLevelBonusMoneyPercentUseRound() + "%");
		UIManager.GetInstance().InitUsingSkills();
		
		UIManager.GetInstance().PlayNowCharacterInGame();
	}


	/// <summary>
	/// Waits 0.01 seconds, starts the camera slow-down, then hands off to the next step 0.1 seconds
	/// later.
	/// </summary>
	private IEnumerator StartGameOverSequence(){
		yield return new WaitForSeconds(0.01f);
		CameraManager.GetInstance().StartTimeDelay();
		StartCoroutine(StartGameOverSequence2());
	}
	
	/// <summary>
	/// Revives are tried in a fixed order: down-fall pet, deep left fall using a down-fall pet,
	/// left-fall pet, stored rebirths, the character's last ghost, the relay item, the last-spurt
	/// item. If none applies, the game ends.
	/// </summary>
	private IEnumerator StartGameOverSequence2(){
		yield return new WaitForSeconds(0.1f);
		if(isDieDownFall && IsPetReviveDownFall(true)){
			StartCoroutine(RevivePetDownFall());
			PlayerInfo.GetInstance().WriteLog("REVIVE_PET_DOWN", GameData.GetDistance());
		}else if(y <= -130 && isDieLeftFall && IsPetReviveDownFall(true)){
			StartCoroutine(RevivePetDownFall());
			PlayerInfo.GetInstance().WriteLog("REVIVE_PET_DOWN", GameData.GetDistance());
		}else if(isDieLeftFall && IsPetReviveLeftFall(true)){
			StartCoroutine(RevivePetLeftFall());
			PlayerInfo.GetInstance().WriteLog("REVIVE_PET_LEFT", GameData.GetDistance());
		}else if(rebirthCount > 0){
			// While item 3 is ready, each rebirth also deals 500 damage to the boss and plays the
			// item's icon animation.
			if(main.IsReadyItem(3)){
				main.bossManager.ItemDamage(500, true);
				UIManager.GetInstance().usingItems[4].animation.Play("icon_using_one");
			}
			rebirthCount--;
			updateRebirthCount();
			StartCoroutine(Revive());
			PlayerInfo.GetInstance().WriteLog("REVIVE_PET", GameData.GetDistance());
		}else if(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_timeLastGhost > 0 && isLastGhost == false){
			isLastGhost = true;
			if(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_LastBig == true){
				isLastBig = true;
				StartCoroutine(Revive(false, 1, PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_timeLastGhost));
			}else{
				StartCoroutine(Revive(false, 0, PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_timeLastGhost));
			}
		}else if(isRelaying == false && main.IsReadyItem(1)){ 
			isLastGhost = false;
			isLastBig = false;
			wasLastGhost = false;
			isRelaying.Set(true);
			StartCoroutine(ReviveRelay());
			PlayerInfo.GetInstance().WriteLog("ITEM_RELAY", GameData.GetDistance());
			// The rune stone bonus is booked three times, for the distance, for the other score
			// and for their sum.
			long tmpDistance = GameData.GetScoreDistanceTotal();
			long tmpScore = GameData.GetScoreExceptedDistanceLong();
			GameData.AddScoreRuneStoneBonus(tmpDistance, "RSTF1", true);
			GameData.AddScoreRuneStoneBonus(tmpScore, "RSTF2", true);
			GameData.AddScoreRuneStoneBonus(tmpDistance + tmpScore, "RSTF3", true);
			
			if(!string.IsNullOrEmpty(lormevex.GAME_DATA.equippedAncients["R"]) && lormevex.GAME_DATA.ancientDatas.ContainsKey(lormevex.GAME_DATA.equippedAncients["R"])){
				Main.GetInstance().ancientGear.gameObject.SetActive(true);
				// The ancient type is split on '_' and the second part parsed as an integer, so a
				// type "A_02" selects animation "2". A type without a numeric second part throws
				// here.
				Main.GetInstance().ancientGear.ChangeAnimation(int.Parse(lormevex.GAME_DATA.ancientDatas[lormevex.GAME_DATA.equippedAncients["R"]].type.Split(new char[] {'_'})[1]).ToString());
				Main.GetInstance().ancientGear.Init();
			}else{
				Main.GetInstance().ancientGear.gameObject.SetActive(false);
			}
				
			
			GameData.isRelay.Set(true);
		}else if(isLastBoosting == false && main.IsReadyItem(2)){
			isLastBoosting.Set(true);
			StartCoroutine(ReviveLastBooster());
			main.bossManager.ItemDamage(500, true);
			PlayerInfo.GetInstance().WriteLog("ITEM_LASTSPURT", GameData.GetDistance());
		}else{
			StartCoroutine(StartGameOverSequence3());
		}
		
		// The fall flags are cleared after the chosen revive has started, so a later death must
		// set them again.
		isDieDownFall = false;
		isDieLeftFall = false;
	}
	
	/// <summary>
	/// Waits 0.5 seconds, returns the boss ride, writes the end log and then calls GameOver.
	/// </summary>
	public IEnumerator StartGameOverSequence3(){
		yield return new WaitForSeconds(0.5f);
		Main.GetInstance().bossManager.ReturnVehicle();
		WriteLog();
		main.GameOver();
	}
	
	
	public void WriteLog(){
		// Guests skip every log write, including the boss UI log.
		if(NetworkManager.isGuest) return;
		
		PlayerInfo.GetInstance().WriteLogFront("END", GameData.GetDistance());
		PlayerInfo.GetInstance().WriteLogFront("WING_NUM", GameData.number_WingStarBonus);
		PlayerInfo.GetInstance().WriteLogFront("MONSTER_NUM", GameData.number_KilledMonster);
		PlayerInfo.GetInstance().WriteLogFront("STARBONUS_NUM", GameData.number_StarComboBonus);
		PlayerInfo.GetInstance().WriteLogFront("PAUSE_NUM", GameData.number_Pause);
		PlayerInfo.GetInstance().WriteLogFront("FEVER_NUM", (int)GameData.number_fever);
		PlayerInfo.GetInstance().WriteLogFront("BIGSTAR_TIME", (int)GameData.number_BigstarTime);
		PlayerInfo.GetInstance().WriteLogFront("MAGNET_TIME", (int)GameData.number_MagnetTime);
		PlayerInfo.GetInstance().WriteLogFront("BOMB_TIME", (int)GameData.number_BombTime);
		PlayerInfo.GetInstance().WriteLogFront("BOOSTER_TIME", (int)GameData.number_BoosterTime);
		PlayerInfo.GetInstance().WriteLogFront("LOG_BIGPET_TIME", (int)GameData.number_BigPetTime);
		PlayerInfo.GetInstance().WriteLogFront("BOMB_NUM", GameData.number_BombNum);
		PlayerInfo.GetInstance().WriteLogFront("SHIELD_NUM", GameData.number_ShieldNum);
		PlayerInfo.GetInstance().WriteLogFront("REVIVE_NUM", GameData.number_ReviveNum);
		PlayerInfo.GetInstance().WriteLogFront("FIREBALL_NUM", GameData.number_FireBallNum);
		PlayerInfo.GetInstance().WriteLogFront("TORNADO_NUM", GameData.number_TornadoNum);
		PlayerInfo.GetInstance().WriteLogFront("ICEVOLT_NUM", GameData.number_IceVoltNum);
		PlayerInfo.GetInstance().WriteLogFront("CLOUD_NUM", GameData.number_CloudNum);
		PlayerInfo.GetInstance().WriteLogFront("DMONSTER_NUM", GameData.number_MonsterNum);
		PlayerInfo.GetInstance().WriteLogFront("BIGSTONE_NUM", GameData.number_BigstoneNum);
		PlayerInfo.GetInstance().WriteLogFront("LEGEND_COIN_TIME", GameData.number_LegendCoinTime);
		PlayerInfo.GetInstance().WriteLogFront("RING_NUM", GameData.number_ring);
		PlayerInfo.GetInstance().WriteLogFront("HURDLE_NUM", GameData.number_HurdleNum);
		PlayerInfo.GetInstance().WriteLogFront("GOLDDRAGON_DEFEAT", (int)GameData.number_golddragondefeat);

		Main.GetInstance().bossManager.ui.WriteLog();
	}
	
	/// <summary>
	/// ハードル回数を更新.
	/// </summary>
	public void updateHurdleCount(){
		UIManager.GetInstance().UpdateUsingHurdle((int)defanceHurdleCount);
	}

	/// <summary>
	/// クラウド回数を更新する.
	/// </summary>
	public void updateCloudCount(){
		UIManager.GetInstance().updateCloudCountIcon((int)defanceCloudCount);	
	}
	
	/// <summary>
	/// アイクルボルト回数を更新する.
	/// </summary>
	public void updateIcevoltCount(){
		UIManager.GetInstance().updateIceVoltCountIcon((int)defanceIcevoltCount);
	}
	
	/// <summary>
	/// トルネード回数を更新する.
	/// </summary>
	public void updateTornadoCount(){
		UIManager.GetInstance().updateTornadoCountIcon((int)defanceTornadoCount);
	}

	/// <summary>
	/// Update the monster count.
	/// </summary>
	public void updateMonsterCount(){
		UIManager.GetInstance().updateMonsterCountIcon((int)defanceMonsterCount);
	}

	/// <summary>
	/// Each update method only pushes its counter to a UI icon. Code that changes a counter has to
	/// call the matching method, as Init and ReviveRelay do.
	/// </summary>
	public void updateFireballCount(){
		UIManager.GetInstance().updateFireballCountIcon((int)defanceFireBallCount);
	}
	
	public void updateRebirthCount(){
		UIManager.GetInstance().updateRebirthIcon((int)rebirthCount);
	}
	
	public void updateBigStoneCount(){
		UIManager.GetInstance().updateBigStoneIcon((int)defanceBigstoneCount);
	}

	public void updateBossShieldCount(){
		UIManager.GetInstance().UpdateUsingBossShieldItem((int)bossshieldCount);
	}

	/// <summary>
	/// Gets down from the vehicle.
	/// </summary>
	public void GetdownVehicle(){
		// Dismounting restores two jumps and no descent and detaches the ride body. Play goes back
		// to the player's own animator because vehicle is now empty.
		vehicle = string.Empty;
		PlayerInfo.GetInstance().nowPlayingVehicle = vehicle;
		vehicleObject.gameObject.SetActive(false);
		jumpCountMax = 2;
		isDescentable.Set(false);
		RemoveBodyDelegateObject();
	}
	
	/// <summary>
	/// Growing starts only from normal size. A grounded player is nudged up and given a drop jump,
	/// so it becomes airborne and lands again at the new size.
	/// </summary>
	public void goBig(){
		if(isBig == false){
			_isSmalling = false;
			_isBigging = true;
		}
		isBig.Set(true);
		
		if(isAir == false){
			y++;
			Jump(true);
		}
	}
	
	/// <summary>
	/// The mirror of goBig, easing back to scale 1. SetDie calls it so a big player dies at normal
	/// size.
	/// </summary>
	public void goSmall()
	{
		if(isBig == true){
			_isSmalling = true;
			_isBigging = false;
		}
		isBig.Set(false);
		
		if(isAir == false){
			y++;
			Jump(true);
		}
	}
	
	
	/// <summary>
	/// アニメーションスピードをプレイヤーのスピードに応じて調整.
	/// </summary>
	public void RefreshRunFPS(){
		// Maps speed to 15 to 30 fps: speed 800 gives 15 + 200/20 = 25, speed 1000 gives 35
		// clamped to 30, and speed 500 gives 10 raised to 15.
		if(ani.CurrentClip.name == run || ani.CurrentClip.name == boarding){
			// 15fps~30fpsまで.
			ani.CurrentClip.fps = 15 + (int)(speed - 600) / 20;
			if(ani.CurrentClip.fps < 15){
				ani.CurrentClip.fps = 15;
			}else if(ani.CurrentClip.fps > 30){
				ani.CurrentClip.fps = 30;
			}
			if(vehicleObject != null && vehicleObject.ani.CurrentClip != null){
				vehicleObject.ani.CurrentClip.fps = ani.CurrentClip.fps;
				pi_tmp_RefreshRunFPS = startedPi;
				if(vehicleObject.isWing && vehicleObject.wing.ani.CurrentClip != null){
					vehicleObject.wing.ani.CurrentClip.fps = ani.CurrentClip.fps;
				}
			}
			main.bossManager.ui.SetPlayerFPS();
		}
	}
	private PlayerInfo pi_tmp_RefreshRunFPS;
	
	/// <summary>
	/// Afterimages use only sash0; sash1 is not touched here.
	/// </summary>
	public void AfterimageOn(){
		sash0.DrawStart ();
		
	}
	
	public void AfterimageOff(){
		sash0.ClearFromScreen();
	}
	
	public void remove(){
		// Destroy(this) removes only this component; the GameObject stays.
		Destroy(this);
	}
	
	/// <summary>
	/// Empty hooks that subclasses can override. Jump calls sendUserJump on every accepted jump
	/// attempt.
	/// </summary>
	public virtual void sendUserJump(){
	}
	
	public virtual void sendUserReleay( float _speed, float _distance, float playerY){
	}
	
	/// <summary>
	/// The shadow dash effect sits 80 units left of body_left, level with the body centre, and
	/// UpdateMotion keeps it there while the item is on.
	/// </summary>
	private float effShadowDashX = -80f;
	private float effShadowDashY;
	public void StartEffShadowDash(){
		this.effShadowDash.x = body_left + this.effShadowDashX;
		this.effShadowDash.y = body_center_y + this.effShadowDashY;
		this.effShadowDash.RenderPosition();
		EffectManager.GetInstance().StartParticle(this.effShadowDash.particle);
	}
}
