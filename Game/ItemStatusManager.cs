/*
 * Tracks the timed power-ups of a run (magnet, booster, bridge, big pet, bomb, fever, shield,
 * invincibility blink, shadow dash, big star, legend coin, rocket), each as an on-flag plus an end
 * time compared with Time.time, except shadow dash, which counts down a remaining duration. Each
 * item follows the same cycle: a Start method, often reached through an overload that adds level,
 * accessory and pet bonuses into a duration, then a Check or ...AndUpdate method, polled by the
 * caller, that expires the item and moves its particle after the player, then a Stop method. Items
 * are linked: a booster also starts a magnet, fever waits while a booster runs and starts a short
 * booster itself, and losing a shield or ending fever grants invincibility. Effects that are not
 * shown are parked at (-1000,-1000). Player speeds live in one randomly chosen slot of larger
 * arrays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemStatusManager : MonoBehaviour
{
	/// <summary>
	/// Length of the warning flash before a bomb ends, and the remaining-seconds threshold for the
	/// shadow-dash warning.
	/// </summary>
	private const float ALERT_DEFAULT_SEC = 3f;
	
	public const int BOSS_DMG_LAST = 500;
	/// <summary>
	/// Damage passed to bossManager.ItemDamage each time a shield is used up while item 0 is ready.
	/// </summary>
	public const int BOSS_DMG_SHIELD = 500;
	public const int BOSS_DMG_REVIVE = 500;
	
	public const float BIG_PET_TIME = 20f;
	public const float TIME_BIGITEM = 7f;
	public const float TIME_LEGEND_COIN_ITEM = 4f;
	
	private Main _main = null;
	/// <summary>
	/// Scratch total shared by the Get...ItemTime helpers; each one resets it to zero before adding
	/// bonuses.
	/// </summary>
	private Xfloat _tmpTimeBonus = 0f;	
	/// <summary>
	/// Set by the first fever after Init, so the FEVER log entry is written once per run.
	/// </summary>
	private bool isFirstFever = false;	
	private PlayerInfo _pi = null;
	private LevelInfo _li = null;
	
	/// <summary>
	/// Slot that the playerSpeed and playerBaseSpeed properties read and write; -1 means the arrays
	/// are not allocated yet.
	/// </summary>
	private Xint index = -1;
	/// <summary>
	/// Array length, drawn once from 100 to 149.
	/// </summary>
	private Xint index_max = -1;
	/// <summary>
	/// Slot in use when Init_GameStart last ran; Init_SelectIndex moves away from it.
	/// </summary>
	private Xint index_except = 0;
	private Xbool isFirstGotItem = false;
	
	private Xfloat[] playerSpeeds = null;
	private Xfloat[] playerBaseSpeeds = null;
	/// <summary>
	/// Latest end time of any item counted as in use; IsUsingItem compares Time.time against it.
	/// </summary>
	private float itemEndTime = 0;
	private float _itemEndTime = 0;
	private Xfloat SetUsingItemTimeWithoutBomb_maxTime = 0f;
	
	public Xfloat FireStartEndTime = 0f;
	
	public Xbool2 isMagnetOn = new Xbool2(false);
	public Xbool2 isSkillMagnet = new Xbool2(false);
	/// <summary>
	/// Percent from the latest StartMagnetItem call; it is overwritten on every call, even when the
	/// end time is not extended.
	/// </summary>
	public float magnetPercent = 0;
	public Xfloat magnetEndTime = 0f;
	public bool isMagnetEffect = false;
	public FieldObject effMagnet = null;
	
	public Xbool2 isBoosterOn = new Xbool2(false);
	public Xbool2 isBoosterLegendOn = new Xbool2(false);
	public Xfloat boosterStartTime = 0f;
	public Xfloat boosterEndTime = 0f;
	/// <summary>
	/// boosterEndTime plus one second; isBoosterAndUpdate calls SetCheater when the player is still
	/// dashing after this time.
	/// </summary>
	public Xfloat boosterEndTimeLimit = 0f;
	/// <summary>
	/// Keeps the booster trails following the player. It stays true for one second after
	/// StopBooster, so the fading trail keeps moving with the player.
	/// </summary>
	private bool _isBoosterEffFallow = false;
	public Xbool isStartBooster = false;
	public FieldObject effBooster = null;
	public FieldObject effBooster_pet = null;
	public FieldObject effBooster_pet2 = null;
	public FieldObject effBooster_last = null;
	public FieldObject effShadowDash = null;
	
	public Xbool2 isBridgeOn = new Xbool2(false);
	public Xfloat bridgeEndTime = 0f;
	public Xfloat bridgeEndTimeLimit = 0f;
	
	public Xbool2 isBigPetOn = new Xbool2(false);
	public Xfloat bigPetEndTime = 0f;
	
	public Xbool2 isBombOn = new Xbool2(false);
	public Xfloat bombEndTime = 0f;
	public Xfloat bombEndTimeLimit = 0f;
	private bool _wasAlertBomb = false;
	public FieldObject effBomb = null;
	
	public Xbool2 isFever = new Xbool2(false);
	public Xbool2 isReserveFever = new Xbool2(false);
	public Xbool2 isSuperFever = new Xbool2(false);
	public Xbool2 isMagicFever = new Xbool2(false);
	public Xbool2 isSpecialFever = new Xbool2(false);
	/// <summary>
	/// Map index at which the current fever ends; CheckFever ends fever once
	/// Main.mapFullDataStartIndex passes it.
	/// </summary>
	public Xint feverEndIndex = 0;
	
	public GameObject aniFever = null;
	public GameObject aniSuperFever = null;
	public GameObject aniMagicFever = null;
	public GameObject aniSpecialFever = null;
	
	public ParticleSystem[] effFevers = null;
	/// <summary>
	/// Random roll that StartFever compares with feverMagnetCheck, the bonus total, to decide on
	/// the fever magnet.
	/// </summary>
	private int feverMagnetPercent = 0;
	/// <summary>
	/// Magic fever chance in percent, read from the character ability at each fever start.
	/// </summary>
	private int magicFeverPercent;
	private int feverMagnetCheck;
	
	public Xbool2 isHurdleLockOn = new Xbool2(false);
	private float _hurdleLockEndTime = 0f;
	
	public Xint readyShieldNum = 0;
	public Xbool2 isShieldOn = new Xbool2(false);
	public float shieldEndTime = 0;
	public FieldObject effShield = null;
	public ParticleSystem[] eff_shields = null;
	/// <summary>
	/// Loop counter shared by the shield methods.
	/// </summary>
	private int _tmpShieldIndex = 0;
	
	public Xbool2 isGhostOn = new Xbool2(false);
	public float ghostEndTime = 0;
	/// <summary>
	/// Time of the next blink toggle.
	/// </summary>
	private float _ghostNextChangedTime = 0;
	/// <summary>
	/// Current blink alpha. It starts at 1, so the first toggle gives 0.7.
	/// </summary>
	private float _ghostLastAlpha = 0;
	
	public Xbool2 isShadowDashOn = new Xbool2(false);
	/// <summary>
	/// Unlike the other end times, this holds the seconds remaining, which CheckShadowDashItem
	/// counts down.
	/// </summary>
	public float shadowDashEndTime = 0;
	/// <summary>
	/// Seconds until the next trail effect; it is reset to the 0.4 s interval each time a trail is
	/// spawned.
	/// </summary>
	private float _ShadowDashNextChangedTime = 0;
	private float _ShadowDashAlpha = 0.9f;
	private float _ShadowDashColor = 0.4f;
	private float _ShadowDashNextChangedIntervalTime = 0.4f;
	private bool _wasAlertShadowDash = false;
	
	public Xbool2 isBigStarOn = new Xbool2(false);
	public Xfloat bigStarEndTime = 0f;
	public Dictionary<float, int> bigStarList = new Dictionary<float, int>();
	
	public Xbool2 isLegendCoinOn = new Xbool2(false);
	public Xfloat LegendCoinEndTime = 0f;
	public Dictionary<float, int> LegendCoinList = new Dictionary<float, int>();
	
	public Xbool2 isRocketOn = new Xbool2(false);
	public Xfloat rocketEndTime = 0f;
	
	/// <summary>
	/// Allocates the speed slots first, then clears item state with shields included.
	/// </summary>
	private void Start()
	{
		Init_GameStart();
		Init();
	}
	
	/// <summary>
	/// On the first call, while index is still -1, allocates both speed arrays with a random length
	/// of 100-149, zeroes every slot and picks a random current slot. Later calls keep the arrays
	/// and the slot. Every call zeroes the current slot and records it in index_except, so
	/// Init_SelectIndex can move away from it.
	/// </summary>
	public void Init_GameStart()
	{
		if (index == -1) {
			index_max = Random.Range(100, 150);
			index = Random.Range(0, index_max);
			playerSpeeds = new Xfloat[index_max];
			playerBaseSpeeds = new Xfloat[index_max];
			for (int i = 0; i < index_max; i++) {
				InitAllSecurityDataAtIndex(i);
			}
		}
		
		index_except = index;
		InitAllSecurityDataAtIndex(index);
	}
	/// <summary>
	/// Loops until it draws a different slot, then zeroes the old slot and switches to the new one.
	/// The new slot holds zero, because only the current slot is ever written and every abandoned
	/// slot is cleared, so the speeds read 0 until they are set again. After the move, index no
	/// longer equals index_except, so further calls do nothing until Init_GameStart runs again.
	/// </summary>
	public void Init_SelectIndex()
	{
		int x = 0;
		while (index == index_except) {
			x = Random.Range(0, index_max);
			if (x != index) {
				InitAllSecurityDataAtIndex(index);
				index = x;
			}
		}
	}
	
	public void InitAllSecurityDataAtIndex(int index_p)
	{
		playerSpeeds[index_p] = 0f;
		playerBaseSpeeds[index_p] = 0f;
	}
	
	public void Init()
	{
		Init(false);
	}
	
	/// <summary>
	/// Clears flags and parks effects for a new run. With isExceptShield_p true, readyShieldNum and
	/// the shield effect are kept. The ghost, shadow dash, rocket, hurdle lock, shield-on and
	/// fever-variant flags are not reset here. Every effect object referenced here must be
	/// assigned, since none is null-checked.
	/// </summary>
	public void Init(bool isExceptShield_p)
	{
		_main = Main.GetInstance();
		
		FireStartEndTime = 0f;
		
		isSkillMagnet.Set(false);
		isMagnetOn.Set(false);
		
		isStartBooster.Set(false);
		isBoosterOn.Set(false);
		isBoosterLegendOn.Set(false);
		
		isBombOn.Set(false);
		isFever.Set(false);
		isReserveFever.Set(false);
		isBridgeOn.Set(false);
		isBigStarOn.Set(false);
		isLegendCoinOn.Set(false);
		isBigPetOn.Set(false);
		
		effBomb.x = -1000f;
		effBomb.y = -1000f;
		effBomb.RenderPosition();
		
		effBooster.x = -1000f;
		effBooster.y = -1000f;
		effBooster.RenderPosition();
		
		effBooster_last.x = -1000f;
		effBooster_last.y = -1000f;
		effBooster_last.RenderPosition();
		
		effBooster_pet.x = -1000f;
		effBooster_pet.y = -1000f;
		effBooster_pet.RenderPosition();
		
		effBooster_pet2.x = -1000f;
		effBooster_pet2.y = -1000f;
		effBooster_pet2.RenderPosition();
		
		effMagnet.x = -1000f;
		effMagnet.y = -1000f;
		effMagnet.RenderPosition();
		
		bigStarList.Clear();
		
		_tmpTimeBonus = 0f;
		isFirstFever = false;
		
		if (!isExceptShield_p) {
			readyShieldNum = 0;
			effShield.x = -1000f;
			effShield.y = -1000f;
			effShield.RenderPosition();
		}
		
		isFirstGotItem = false;
		aniFever.gameObject.SetActive(false);
		aniSuperFever.gameObject.SetActive(false);
		aniMagicFever.gameObject.SetActive(false);
		aniSpecialFever.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Stops every running item. Bomb and rocket are stopped without their end-of-item all-kill,
	/// but StopBooster still all-kills if a booster was running. With isShield, each loop pass uses
	/// up one shield through StopShield, which logs, may damage the boss and calls StartGhostItem.
	/// Because StopGhostItem runs before this loop, clearing shields here leaves invincibility
	/// active.
	/// </summary>
	public void StopAllItemEffects(bool isShield = true)
	{
		FireStartEndTime = 0f;
		
		StopGhostItem();
		StopMagnet();
		StopBombItem(false);
		StopBooster();
		StopBridgeItem();
		StopLegendCoinItem();
		StopShadowDashItem();
		StopRocketItem(false);
		
		UICharAbilityDisplayer.instance.hide();
		
		if (isShield) {
			while (readyShieldNum > 0) {
				StopShield();
			}
		}
		
		StopFeverEffect();
	}
	
	/// <summary>
	/// Both properties go through the current slot, so they need the arrays that Init_GameStart
	/// allocates.
	/// </summary>
	public float playerSpeed
	{
		get { return playerSpeeds[index]; }
		set { playerSpeeds[index] = value; }
	}
	public float playerBaseSpeed
	{
		get { return playerBaseSpeeds[index]; }
		set { playerBaseSpeeds[index] = value; }
	}
	
	/// <summary>
	/// Still true at the exact end time.
	/// </summary>
	public bool IsUsingItem()
	{
		return Time.time <= itemEndTime;
	}
	
	/// <summary>
	/// Only extends the window. With itemEndTime 10 and Time.time 5, sec_p 3 gives 8 and leaves 10,
	/// while sec_p 7 raises it to 12.
	/// </summary>
	public void SetUsingItemTime(float sec_p)
	{
		_itemEndTime = Time.time + sec_p;
		if (itemEndTime < _itemEndTime) {
			itemEndTime = _itemEndTime;
		}
	}
	
	/// <summary>
	/// Recomputes the window from zero as the latest of the booster, bridge, magnet and big-star
	/// end times. Unlike SetUsingItemTime it can shorten itemEndTime, and bombEndTime is left out.
	/// Example: booster 12, magnet 15 and bomb 20 give 15.
	/// </summary>
	public void SetUsingItemTimeWithoutBomb()
	{
		SetUsingItemTimeWithoutBomb_maxTime = 0f;
		if (SetUsingItemTimeWithoutBomb_maxTime < boosterEndTime) {
			SetUsingItemTimeWithoutBomb_maxTime = boosterEndTime;
		}
		if (SetUsingItemTimeWithoutBomb_maxTime < bridgeEndTime) {
			SetUsingItemTimeWithoutBomb_maxTime = bridgeEndTime;
		}
		if (SetUsingItemTimeWithoutBomb_maxTime < magnetEndTime) {
			SetUsingItemTimeWithoutBomb_maxTime = magnetEndTime;
		}
		if (SetUsingItemTimeWithoutBomb_maxTime < bigStarEndTime) {
			SetUsingItemTimeWithoutBomb_maxTime = bigStarEndTime;
		}
		
		itemEndTime = SetUsingItemTimeWithoutBomb_maxTime;
	}
	
	// 스킬 마그네틱
	public bool CheckSkillMagnet(ref float x_p)
	{
		// x_p is only read. Returns true while the skill magnet is on and x_p is below the boss's
		// magnetGuide plus 100.
		if (isSkillMagnet && x_p < Main.GetInstance().bossManager.magnetGuide + 100) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Level base magnet time plus magnetTime from each equipped pet. For example, a 5 s base with
	/// pets adding 1 and 0.5 gives 6.5 s. Overwrites the shared _pi, _li and _tmpTimeBonus.
	/// </summary>
	private float GetMagnetItemTime()
	{
		_pi = PlayerInfo.GetInstance();
		_li = PlayerInfo.GetInstance().GetPlayingLevelInfo();
		_tmpTimeBonus = 0f;
		if (_pi.petData != null) {
			_tmpTimeBonus += _pi.petData.magnetTime;
		}
		if (_pi.petData2 != null) {
			_tmpTimeBonus += _pi.petData2.magnetTime;
		}
		return _li.timeMagnet + _tmpTimeBonus;
	}
	// 자기장
	public void StartMagnetItem(float per_p, bool isGameItem_p)
	{
		StartMagnetItem(GetMagnetItemTime(), per_p, isGameItem_p);
	}
	/// <summary>
	/// isGameItem_p also extends the in-use window. The end time only moves later, so a shorter
	/// magnet during a longer one keeps the old end but still replaces magnetPercent.
	/// GameData.number_MagnetTime keeps the largest duration seen, truncated to whole seconds (6.5
	/// becomes 6).
	/// </summary>
	public void StartMagnetItem(float sec_p, float per_p, bool isGameItem_p)
	{
		if (isGameItem_p) {
			SetUsingItemTime(sec_p);
		}
		
		isMagnetEffect = true;
		magnetPercent = per_p;
		isMagnetOn.Set(true);
		if (magnetEndTime < Time.time + sec_p)
		{
			GameData.number_MagnetTime = (GameData.number_MagnetTime > (int)sec_p ? GameData.number_MagnetTime : (int)sec_p);
			magnetEndTime = Time.time + sec_p;
		}

		SoundManager.GetInstance().magnet.PlaySound();
		if (Options.staticPerformanceLevel == 3) {
			EffectManager.GetInstance().StartParticle(effMagnet.particle);
		}
		if (!isMagnetEffect)
		{
			effMagnet.x = -1000f;
			effMagnet.y = -1000f;
			effMagnet.RenderPosition();
			EffectManager.GetInstance().StopParticle(effMagnet.particle);
		}
	}
	/// <summary>
	/// Expires the magnet, then at performance level 3 keeps its particle at offset (-5,-10) from
	/// the player.
	/// </summary>
	public void CheckMagnetItem()
	{
		if (isMagnetOn == true && magnetEndTime < Time.time)
		{
			StopMagnet();
		}
		
		if (isMagnetOn == true && isMagnetEffect) {
			if (Options.staticPerformanceLevel == 3) {
				effMagnet.x = _main.player.x - 5f;
				effMagnet.y = _main.player.y - 10f;
				effMagnet.RenderPosition();				
			}
		}
	}
	/// <summary>
	/// Also clears the skill magnet. The effect is parked only at level 3, the only level where it
	/// is started.
	/// </summary>
	public void StopMagnet()
	{
		isMagnetOn.Set(false);
		isSkillMagnet.Set(false);
		magnetEndTime = 0f;
		if (Options.staticPerformanceLevel == 3) {
			effMagnet.x = -1000f;
			effMagnet.y = -1000f;
			effMagnet.RenderPosition();
			EffectManager.GetInstance().StopParticle(effMagnet.particle);
		}
	}
	
	/// <summary>
	/// Level base booster time plus the accessory perk plus each pet's boosterTime and
	/// perk_boosterTime.
	/// </summary>
	private float GetBoosterItemTime()
	{
		_pi = PlayerInfo.GetInstance();
		_li = PlayerInfo.GetInstance().GetPlayingLevelInfo();
		_tmpTimeBonus = 0f;
		_tmpTimeBonus += _pi.GetSettingAccessoryNowChar(false).perk_boosterTime;
		if (_pi.petData != null) {
			_tmpTimeBonus += _pi.petData.boosterTime + _pi.petData.perk_boosterTime;
		}
		if (_pi.petData2 != null) {
			_tmpTimeBonus += _pi.petData2.boosterTime + _pi.petData2.perk_boosterTime;
		}
		return _li.timeBooster + _tmpTimeBonus;
	}
	// 부스터
	public void StartBoosterItem(bool isGameItem_p)
	{
		StartBoosterItem(GetBoosterItemTime(), isGameItem_p);
	}
	/// <summary>
	/// The player's acceleration and rocket end on every call, even when a booster is already
	/// running. In that case nothing else changes, so a second booster does not extend the first.
	/// Otherwise the booster records its times and a limit one second past the end, starts a dash
	/// if none is running, shakes the camera, starts a magnet of the same length and refreshes the
	/// dark background.
	/// </summary>
	public void StartBoosterItem(float sec_p, bool isGameItem_p = false)
	{
		_isBoosterEffFallow = true;
		
		Main.GetInstance().player.EndAccelerate(false);
		Main.GetInstance().player.EndRocket();
		
		{
			if (isBoosterOn == false)
			{
				if (isGameItem_p) {
					SetUsingItemTime(sec_p);
				}
				
				GameData.number_BoosterTime = (GameData.number_BoosterTime > (int)sec_p ? GameData.number_BoosterTime : (int)sec_p);
				isBoosterOn.Set(true);
				boosterStartTime = Time.time;
				boosterEndTime = Time.time + sec_p;
				boosterEndTimeLimit = boosterEndTime + 1f;
				Main mainObject = Main.GetInstance();
				if (mainObject.player.isDash == false) {
					mainObject.player.Dash();
				}
				CameraManager.GetInstance().StartEarthquake();
				StartMagnetItem(sec_p, PlayerInfo.GetInstance().boosterMagnetPercent, false);		// 부스터 시간에 맞추어 자석에도 아이템 사용으로 걸림.
				RefreshDarkEffect();
				
				// In the last-booster case, usingItems[3] plays its icon animation and only the
				// last-booster particle starts. Otherwise each trail starts only at level 3 and
				// only while the player is not breathing, and pet trails start only for pets that
				// are ready.
				if (_main.player.isLastBoosting == true) {
					UIManager.GetInstance().usingItems[3].animation.Play("icon_using");
					if (Options.staticPerformanceLevel == 3) {
						EffectManager.GetInstance().StartParticle(effBooster_last.particle);
					}
				} else {
					if (Options.staticPerformanceLevel == 3 
						&& _main.player.isBreath == false)
					{
						EffectManager.GetInstance().StartParticle(effBooster.particle);
					}
					if (_main.petLand.isReady == true 
						&& Options.staticPerformanceLevel == 3 
						&& _main.player.isBreath == false)
					{
						EffectManager.GetInstance().StartParticle(effBooster_pet.particle);
					}
					if (_main.petSky.isReady == true
						&& Options.staticPerformanceLevel == 3 
						&& _main.player.isBreath == false)
					{
						EffectManager.GetInstance().StartParticle(effBooster_pet2.particle);
					}
					
					// While relaying, the using-item icons are removed at once.
					if (_main.player.isRelaying == true) {
						UIManager.GetInstance().StartRemoveUsingItems();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Polled each frame. The booster stops on time, or when startDashDistance is set and the run
	/// distance has passed it; in that case the distance is zeroed and booster and magnet stop
	/// together. Trails then follow the player while the follow flag holds. Returns the booster
	/// flag after these checks.
	/// </summary>
	public bool isBoosterAndUpdate()
	{
		if (isBoosterOn == true)
		{
			if (boosterEndTime < Time.time)
			{
				StopBooster();
			}
			// 캐릭터가 종점 도달 시 종료되는 문제 픽스.
			else if (_main.player.startDashDistance > 0 && _main.player.startDashDistance < GameData.GetDistance()) {
				_main.player.startDashDistance = 0f;
				StopBooster();
				StopMagnet();
			}
		}
		
		if (_isBoosterEffFallow && Options.staticPerformanceLevel == 3) {
			if (_main.player.isLastBoosting == true) {
				effBooster_last.x = _main.player.x - 100f;
				effBooster_last.y = _main.player.y;
				effBooster_last.RenderPosition();
			} else {
				// The player trail sits 100 units behind without a vehicle and 30 units behind
				// with one.
				if (PlayerInfo.GetInstance().vehicle == string.Empty) {
					effBooster.x = _main.player.x - 100f;
				} else {
					effBooster.x = _main.player.x - 30f;
				}
				effBooster.y = _main.player.y;
				effBooster.RenderPosition();
				// Particle size grows with the player's scale: scaleX 1 gives 350 and 1.5 gives
				// 400.
				effBooster.particle.startSize = 250f + (_main.player.scaleX * 100f);
				if (_main.petLand.isReady == true) {
					effBooster_pet.x = _main.petLand.x - 37f;
					effBooster_pet.y = _main.petLand.y - 50f;
					effBooster_pet.RenderPosition();
				}
				if (_main.petSky.isReady == true) {
					effBooster_pet2.x = _main.petSky.x - 40f;
					effBooster_pet2.y = _main.petSky.y - 50f;
					effBooster_pet2.RenderPosition();
				}
			}
		}
		
		// A dash lasting more than a second past boosterEndTime, that is past boosterEndTimeLimit,
		// calls SetCheater.
		if (_main.player.isDash == true) {
			if (Time.time > boosterEndTimeLimit) {
				PerformanceManager.GetInstance().SetCheater();
			}
		}
		
		return isBoosterOn;
	}
	
	/// <summary>
	/// Acts only while the booster is on. It all-kills, clears both booster flags, removes the dark
	/// background unless fever is on, stops the trails, parks them after a second and removes the
	/// using-item icons.
	/// </summary>
	public void StopBooster()
	{
		if (isBoosterOn == true)
		{
			StartAllKill();
			isBoosterOn.Set(false);
			isBoosterLegendOn.Set(false);
			RefreshDarkEffect();
			isStartBooster = false;
			if (Options.staticPerformanceLevel == 3) {
				EffectManager.GetInstance().StopParticle(effBooster.particle);
				EffectManager.GetInstance().StopParticle(effBooster_last.particle);
				EffectManager.GetInstance().StopParticle(effBooster_pet.particle);
				EffectManager.GetInstance().StopParticle(effBooster_pet2.particle);
				StartCoroutine(StopBoosterEff());
			}
			UIManager.GetInstance().StartRemoveUsingItems();
		}
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so during slow motion the parking comes later in real
	/// time.
	/// </summary>
	IEnumerator StopBoosterEff()
	{
		yield return new WaitForSeconds(1f);
		_isBoosterEffFallow = false;
		effBooster.x = -1000f;
		effBooster.y = -1000f;
		effBooster.RenderPosition();
		
		effBooster_last.x = -1000f;
		effBooster_last.y = -1000f;
		effBooster_last.RenderPosition();
		
		if (_main.petLand.isReady == true) {
			effBooster_pet.x = -1000f;
			effBooster_pet.y = -1000f;
			effBooster_pet.RenderPosition();
		}
		if (_main.petLand.isReady == false) {
			effBooster_pet2.x = -1000f;
			effBooster_pet2.y = -1000f;
			effBooster_pet2.RenderPosition();
		}
	}
	
	/// <summary>
	/// Negative once the booster has expired.
	/// </summary>
	public float GetBoosterLeftTime()
	{
		return (boosterEndTime - Time.time);
	}
	
	public float GetBoosterElapsedTime()
	{
		return Time.time - boosterStartTime;
	}
	
	/// <summary>
	/// Only the pets' bridgeTime values, with no level base, so the result is 0 s when no pet is
	/// equipped.
	/// </summary>
	private float GetBridgeItemTime()
	{
		_pi = PlayerInfo.GetInstance();
		_tmpTimeBonus = 0f;
		if (_pi.petData != null) {
			_tmpTimeBonus += _pi.petData.bridgeTime;
		}
		if (_pi.petData2 != null) {
			_tmpTimeBonus += _pi.petData2.bridgeTime;
		}
		return _tmpTimeBonus;
	}
	// 발판
	public void StartBridgeItem(bool isGameItem_p)
	{
		StartBridgeItem(GetBridgeItemTime(), isGameItem_p);
	}
	/// <summary>
	/// The end time is replaced rather than extended, so a shorter call cuts a running bridge
	/// short. The limit is set one second past the end.
	/// </summary>
	public void StartBridgeItem(float sec_p, bool isGameItem_p)
	{
		{
			if (isGameItem_p) {
				SetUsingItemTime(sec_p);
			}
			isBridgeOn.Set(true);
			bridgeEndTime = Time.time + sec_p;
			bridgeEndTimeLimit = bridgeEndTime + 1f;
			
			SoundManager.GetInstance().bridge.PlaySound();
		}
	}
	
	/// <summary>
	/// The stop runs whenever the end time has passed, even if the bridge is already off; the
	/// second check compares against bridgeEndTimeLimit.
	/// </summary>
	public void CheckBridge()
	{
		if (bridgeEndTime < Time.time)
		{
			StopBridgeItem();
		}
		
		if (isBridgeOn == true) {
			if (Time.time > bridgeEndTimeLimit) {
				PerformanceManager.GetInstance().SetCheater();
			}
		}
	}
	
	public void StopBridgeItem()
	{
		isBridgeOn.Set(false);
	}
	
	public float GetBridgeLeftSec()
	{
		return (bridgeEndTime - Time.time);
	}
	// 빅펫
	public void StartBigPetItem()
	{
		// Runs for 20 s and is not counted as a game item.
		StartBigPetItem(BIG_PET_TIME, false);
	}
	/// <summary>
	/// The end time is replaced on each call, and the bomb sound plays.
	/// </summary>
	public void StartBigPetItem(float sec_p, bool isGameItem_p)
	{
		{
			if (isGameItem_p) {
				SetUsingItemTime(sec_p);
			}
			GameData.number_BigPetTime = (GameData.number_BigPetTime > (int)sec_p ? GameData.number_BigPetTime : (int)sec_p);
			isBigPetOn.Set(true);
			bigPetEndTime = Time.time + sec_p;
			SoundManager.GetInstance().bomb.PlaySound();        
		}
	}
	
	/// <summary>
	/// On each call, each pet's scale steps 0.1 toward 2 while the item is on and toward 1 while it
	/// is off. The clamp hits the exact target, which stops further steps, so going from 1 to 2
	/// takes ten calls. Pets are scaled only when their code is non-empty and their data is
	/// present.
	/// </summary>
	public void BigPetAndUpdate()
	{
		if (bigPetEndTime < Time.time)
		{
			if (isBigPetOn.Get() == true) {
				StopBigPetItem();
			}
		}
		
		if (isBigPetOn.Get() == true)
		{
			if (PlayerInfo.GetInstance().pet != string.Empty
				&& PlayerInfo.GetInstance().petData != null
				&& Main.GetInstance().petLand.scaleX != 2f)
			{
				Main.GetInstance().petLand.scaleX += 0.1f;
				if (Main.GetInstance().petLand.scaleX > 2f) {
					Main.GetInstance().petLand.scaleX = 2f;
				}
				Main.GetInstance().petLand.scaleY = Main.GetInstance().petLand.scaleX;
				Main.GetInstance().petLand.RenderScale();
				// Only the land pet gets a margin, set to (scale - 1) × 50: for example, scale 1.5
				// gives 25.
				Main.GetInstance().petLand.marginY = (Main.GetInstance().petLand.scaleX - 1f) * 50f;
			}
			if (PlayerInfo.GetInstance().pet2 != string.Empty
				&& PlayerInfo.GetInstance().petData2 != null
				&& Main.GetInstance().petSky.scaleX != 2f)
			{
				Main.GetInstance().petSky.scaleX += 0.1f;
				if (Main.GetInstance().petSky.scaleX > 2f) {
					Main.GetInstance().petSky.scaleX = 2f;
				}
				Main.GetInstance().petSky.scaleY = Main.GetInstance().petSky.scaleX;
				Main.GetInstance().petSky.RenderScale();
			}
		}
		
		if (isBigPetOn.Get() == false)
		{
			if (PlayerInfo.GetInstance().pet != string.Empty
				&& PlayerInfo.GetInstance().petData != null
				&& Main.GetInstance().petLand.scaleX != 1f)
			{
				Main.GetInstance().petLand.scaleX -= 0.1f;
				if (Main.GetInstance().petLand.scaleX < 1f) {
					Main.GetInstance().petLand.scaleX = 1f;
				}
				Main.GetInstance().petLand.scaleY = Main.GetInstance().petLand.scaleX;
				Main.GetInstance().petLand.RenderScale();
				Main.GetInstance().petLand.marginY = (Main.GetInstance().petLand.scaleX - 1f) * 50f;
			}
			if (PlayerInfo.GetInstance().pet2 != string.Empty
				&& PlayerInfo.GetInstance().petData2 != null
				&& Main.GetInstance().petSky.scaleX != 1f)
			{
				Main.GetInstance().petSky.scaleX -= 0.1f;
				if (Main.GetInstance().petSky.scaleX < 1f) {
					Main.GetInstance().petSky.scaleX = 1f;
				}
				Main.GetInstance().petSky.scaleY = Main.GetInstance().petSky.scaleX;
				Main.GetInstance().petSky.RenderScale();
			}
		}
	}
	
	public void StopBigPetItem()
	{
		isBigPetOn.Set(false);
	}
	
	/// <summary>
	/// Level base timeBig plus the accessory perk_bombTime plus each pet's bombTime and
	/// perk_bombTime.
	/// </summary>
	private float GetBombItemTime()
	{
		_pi = PlayerInfo.GetInstance();
		_li = PlayerInfo.GetInstance().GetPlayingLevelInfo();
		_tmpTimeBonus = 0f;
		_tmpTimeBonus += _pi.GetSettingAccessoryNowChar(false).perk_bombTime;
		if (_pi.petData != null) {
			_tmpTimeBonus += _pi.petData.bombTime + _pi.petData.perk_bombTime;
		}
		if (_pi.petData2 != null) {
			_tmpTimeBonus += _pi.petData2.bombTime + _pi.petData2.perk_bombTime;
		}
		return _li.timeBig + _tmpTimeBonus;
	}
	// 빅뻥
	public void StartBombItem(bool isGameItem_p)
	{
		StartBombItem(GetBombItemTime(), isGameItem_p);
	}
	
	/// <summary>
	/// Overwrites rebirthCount with n rather than adding to it, then calls updateRebirthCount and
	/// resets the skill UI.
	/// </summary>
	public void StartReviveItem(int n)
	{
		Main mainObject = Main.GetInstance();
		mainObject.player.rebirthCount = n;
		mainObject.player.updateRebirthCount();
		UIManager.GetInstance().InitUsingSkills();
	}
	
	/// <summary>
	/// The end time is replaced, the end warning is re-armed and the player is made big.
	/// </summary>
	public void StartBombItem(float sec_p, bool isGameItem_p = false)
	{
		{
			if (isGameItem_p) {
				SetUsingItemTime(sec_p);
			}
			GameData.number_BombTime = (GameData.number_BombTime > (int)sec_p ? GameData.number_BombTime : (int)sec_p);
			isBombOn.Set(true);
            _wasAlertBomb = false;
			bombEndTime = Time.time + sec_p;
			bombEndTimeLimit = bombEndTime + 1f;
			Main.GetInstance().player.goBig();
			SoundManager.GetInstance().bomb.PlaySound();
			if (Options.staticPerformanceLevel == 3) {
				EffectManager.GetInstance().StartParticle(effBomb.particle);
			}
		}
	}
	
	/// <summary>
	/// Marks the end warning as already shown, so isBombAndUpdate skips the flash.
	/// </summary>
	public void SetUnexcuteAlertBomb()
	{
		_wasAlertBomb = true;
	}
	
	/// <summary>
	/// StopBombItem() runs whenever the end time has passed, but it all-kills only while the bomb
	/// is still on, so one expiry gives one all-kill.
	/// </summary>
	public bool isBombAndUpdate()
	{
		if (bombEndTime < Time.time)
		{
			StopBombItem();
		}
		
		if (isBombOn == true)
		{
			// The warning fires once, when under 3 s remain and no shadow dash is on. With an end
			// at 20 it flashes from just after 17 and lasts 3 s.
			if (bombEndTime - ALERT_DEFAULT_SEC < Time.time && _wasAlertBomb == false && isShadowDashOn == false) {
				_wasAlertBomb = true;
				EffectManager.GetInstance().StartEffect("type_flash", Main.GetInstance().player, ALERT_DEFAULT_SEC);
			}
			
			// Effect offsets are (+5,+20) without a vehicle and (-15,+115) with one.
			if (Options.staticPerformanceLevel == 3) {
				effBomb.x = _main.player.x + 5f;
				if (_main.player.vehicle == string.Empty) {
					effBomb.x = _main.player.x + 5f;
					effBomb.y = _main.player.y + 20f;
				} else {
					effBomb.x = _main.player.x - 15f;
					effBomb.y = _main.player.y + 115f;
				}
				effBomb.RenderPosition();
			}
		}
		
		// Staying big more than one second past the bomb end calls SetCheater.
		if (_main.player.isBig == true) {
			if (Time.time > bombEndTimeLimit) {
				PerformanceManager.GetInstance().SetCheater();
			}
		}
		
		return isBombOn;
	}
	
	public void StopBombItem()
	{
		StopBombItem(true);
	}
	
	/// <summary>
	/// The all-kill is skipped in the tutorial, during the last big mode, or when
	/// called with false. The flag and effect are cleared even when the item was not on.
	/// </summary>
	public void StopBombItem(bool isAllkill_p)
	{
		if (isBombOn == true) {
			if (isAllkill_p && 
				_main.playStatus != Main.STATUS_TUTORIAL &&	// gameOver일 때는 StartAllKill 하지 않음.
				_main.player.isLastBig == false) {
				StartAllKill();
			}
		}
		isBombOn.Set(false);
		// Parking is skipped when the effect already sits at (-1000,-1000), so repeated calls do
		// not stop the particle again.
		if (Options.staticPerformanceLevel == 3 && effBomb.x != -1000f && effBomb.y != -1000f) {
			effBomb.x = -1000f;
			effBomb.y = -1000f;
			effBomb.RenderPosition();
			EffectManager.GetInstance().StopParticle(effBomb.particle);
		}
		
		if (_main.player.isLastBig == true && _main.player.isLastGhost == true) {
			_main.player.wasLastGhost = true;
		}
	}
	
	/// <summary>
	/// Sets Main's all-kill flag for one second and plays the all-kill effect at the player's
	/// position. It is reached from booster, bomb and rocket stops and from fever start and end.
	/// </summary>
	public void StartAllKill()
	{
		SoundManager.GetInstance().allkill.PlaySound();			
		Main mainObject = Main.GetInstance();
		mainObject.isAllKilling.Set(true);
		mainObject.allKillingEndTime = Time.time + 1f;
		mainObject.allKillEffect.gameObject.SetActive(true);
		mainObject.allKillEffect.x = mainObject.player.x;
		mainObject.allKillEffect.y = mainObject.player.y;
		mainObject.allKillEffect.RenderPosition();
		EffectManager.GetInstance().StartParticle(mainObject.allKillEffect.particle);
	}
	
	// 피버 시작
	public void StartFever(bool isSpecial = false)
	{
		// While a booster runs, fever is only reserved, and CheckFever starts it once the booster
		// is off. A call during fever is ignored.
		if (isBoosterOn == true)
		{
			isReserveFever.Set(true);
			return;
		}
		
		if (isFever == true) {
			return ;
		}
		
		StartFeverEffect();
		
		_pi = PlayerInfo.GetInstance();
		if (isFirstFever == false) {
			isFirstFever = true;
			PlayerInfo.GetInstance().WriteLog("FEVER", GameData.GetDistance());
		}
		
		GameData.number_fever++;
		if ("CHAR" + PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType == "CHAR4") {
			GameData.number_event_3_fever++;
		}
		// feverMax is recomputed only while it is under 1600, from the count after the increment:
		// count 1 gives 1000 and count 2 gives 1200. It is then reduced by the accessory minus
		// plus the fever bonus in percent, so 10 turns 1000 into 900. Once it reaches 1600 it no
		// longer changes.
		if (_main.feverMax < 1600f) {
			_main.feverMax = 800f + (200 * (int)GameData.number_fever);
			_main.feverMax *= (1f - (((float)PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA(false).feverGaugeaMinus + PlayerInfo.GetInstance().GetFeverBonus()) * 0.01f));
		}

		// 캐릭터 관련 초기화
		isFever.Set(true);
		if (isBigStarOn == true) {
			StopBigStarItem();
		}
		if (isLegendCoinOn == true) {
			StopLegendCoinItem();
		}
		_main.createNewMapDelayTime = Time.time + 2f;
		StartAllKill();
		// The switch reads the count after the increment, so count 2 gives 20%. Pet multipliers
		// above 1 then multiply, and perks add after truncation to int: 20 × 2 + 5 = 45.
		switch ((int)GameData.number_fever) {
		case 0:
			PlayerInfo.GetInstance().superFeverPercent = 10f;
			break;
		case 1:
			PlayerInfo.GetInstance().superFeverPercent = 15f;
			break;
		case 2:
			PlayerInfo.GetInstance().superFeverPercent = 20f;
			break;
		case 3:
			PlayerInfo.GetInstance().superFeverPercent = 20f;
			break;
		default:
			PlayerInfo.GetInstance().superFeverPercent = 25f;			
			break;
		}
				
		if (_pi.petData != null && _pi.petData.superFeverPercentMultiple > 1) {
			_pi.superFeverPercent *= _pi.petData.superFeverPercentMultiple;
		}
		
		if (_pi.petData2 != null && _pi.petData2.superFeverPercentMultiple > 1) {
			_pi.superFeverPercent *= _pi.petData2.superFeverPercentMultiple;
		}
		
		_pi.superFeverPercent += (int)_pi.GetSettingAccessoryNowChar(false).perk_superFeverPercentPlus;
		
		if (_pi.petData != null) {
			_pi.superFeverPercent += (int)_pi.petData.perk_superFeverPercentPlus;
		}
		if (_pi.petData2 != null) {
			_pi.superFeverPercent += (int)_pi.petData2.perk_superFeverPercentPlus;
		}
		
		isSuperFever.Set(false);
		isMagicFever.Set(false);
		isSpecialFever.Set(false);
		// When the character has any magic fever chance and either pet slot holds that pet code,
		// the chance becomes 100, so magic fever is certain unless special fever wins.
		magicFeverPercent = (int)_pi.GetCharacterAbillity_playing().charAbillity_magicFeverPercent;
		if (magicFeverPercent > 0) {
			if (_pi.petData != null && (_pi.petData.code == "PET_X_004")
				||
				_pi.petData2 != null && (_pi.petData2.code == "PET_X_004"))
			{
				magicFeverPercent = 100;
			}
		}
		
		// Variants are tried in order. Special comes first, either forced or when a 0-100 roll is
		// below the accessory rate plus the character rate. Magic follows on a 0-99 roll below
		// magicFeverPercent, then super, then normal. Each branch stores the end index of the map
		// it inserts.
		if (isSpecial == true || Random.Range(0, 100 + 1) < _pi.GetSettingAccessoryNowCharGradeA(false).specialFeverRate + _pi.GetCharacterAbillity_playing().charAbillity_specialFeverRate) {
			isSpecialFever.Set(true);
			PlayFeverText(ref aniSpecialFever);
			feverEndIndex = Main.GetInstance().InsertSpecialFeverCurvedMap();
			SoundManager.GetInstance().feverStart_super.PlaySound();
		} else if (Random.Range(0, 99 + 1) < magicFeverPercent) {
			isMagicFever.Set(true);
			PlayFeverText(ref aniMagicFever);
			feverEndIndex = Main.GetInstance().InsertDaisyFeverCurvedMap();
			SoundManager.GetInstance().feverStart_super.PlaySound();
		} else if (Random.Range(0, 99 + 1) < PlayerInfo.GetInstance().superFeverPercent && magicFeverPercent == 0) {	// 데이지 피버 사용할시 슈퍼 피버 발동 못하게.
			isSuperFever.Set(true);
			PlayFeverText(ref aniSuperFever);
			feverEndIndex = Main.GetInstance().InsertSuperFeverCurvedMap();
			SoundManager.GetInstance().feverStart_super.PlaySound();
		} else {
			PlayFeverText(ref aniFever);
			feverEndIndex = Main.GetInstance().InsertFeverCurvedMap();
			if (_pi.nowPlayingChar == "CHAR12") {
				SoundManager.GetInstance().feverStart_psy.PlaySound();
			} else {
				SoundManager.GetInstance().feverStart.PlaySound();
			}
		}
		
		// The super chance is cleared after the roll and rebuilt at the next fever.
		_pi.superFeverPercent = 0f;

		RefreshDarkEffect();
		
		if (Options.staticPerformanceLevel == 3) {
			Main.GetInstance().player.AfterimageOn();
		}
		// Fever always starts a 0.5 s booster, bringing a dash, a camera shake and a magnet; the
		// booster cannot already be running here because of the reserve check above.
		StartBoosterItem(0.5f, false);
		
		if (PerformanceManager.performanceLevel < 3) {
			PerformanceManager.SetPerformanceLevel(1);
		}

		// Slow motion: RestoreTime waits 0.5 scaled seconds, about one real second at this scale,
		// then sets the scale to 1.
		Time.timeScale = 0.5f;
		StartCoroutine(RestoreTime());
		
		// feverMagnetPercent
		feverMagnetPercent = Random.Range(0, 100 + 1);
		feverMagnetCheck = 0;
		
		feverMagnetCheck += (int)_pi.GetSettingAccessoryNowChar(false).perk_feverMagnetPercent;
		if (_pi != null && _pi.pet != string.Empty) {
			feverMagnetCheck += Mathf.RoundToInt(_pi.petData.feverMagnetPercent + _pi.petData.perk_feverMagnetPercent);
		}
		if (_pi != null && _pi.pet2 != string.Empty) {
			feverMagnetCheck += Mathf.RoundToInt(_pi.petData2.feverMagnetPercent + _pi.petData2.perk_feverMagnetPercent);
		}
		
		if (feverMagnetCheck > feverMagnetPercent)
		{
			StartMagnetItem(12f, 100f, false);
			// A tail effect plays for each pet slot whose data is marked isSky.
			if (_pi != null && _pi.pet != string.Empty && _pi.petData.isSky) {
				_main.petSky.PlayParticleTail(4);// feverMagnet Effect. (ItemType: 자석)
			}
			if (_pi != null && _pi.pet2 != string.Empty && _pi.petData2.isSky) {
				_main.petSky.PlayParticleTail(4);// feverMagnet Effect. (ItemType: 자석)
			}
		}
		
		Main.GetInstance().changeBackground(false,-1);
		System.GC.Collect();
	}
	IEnumerator RestoreTime()
	{
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1f;
	}
	
	/// <summary>
	/// Turning the object off and then on re-enables it even if it is already active, so its
	/// animation starts again. A null object is ignored.
	/// </summary>
	private void PlayFeverText(ref GameObject ani)
	{
		if (ani == null) {
			return ;
		}
		
		ani.gameObject.SetActive(false);
		ani.gameObject.SetActive(true);
	}
	
	// 피버 체크 (피버 끝나는지 체크)
	public void CheckFever()
	{
		// During fever, fever ends once the map start index passes feverEndIndex. Outside fever,
		// and only with no booster, a check starts fever when the gauge is within 1 of feverMax or
		// fever is reserved, zeroing the gauge first; feverMax 900 triggers at 899.
		if (isFever == true)
		{
			if (Main.GetInstance().mapFullDataStartIndex > feverEndIndex) 	// feverEndMapIndex
			{
				EndFever();
			}
		}
		else
		{
			if (isBoosterOn == false) {
				float x = Main.GetInstance().fever;
				// A time scale of zero stops the check, so fever cannot start while time is
				// frozen.
				if (Time.timeScale == 0) {
					return ;
				}
				
				if (x >= (float)Main.GetInstance().feverMax - 1f || isReserveFever.Get() == true)
				{
					isReserveFever.Set(false);
					Main.GetInstance().fever = 0f;
					UIManager.GetInstance().UpdateFeverGauge();
					StartFever(false);
	      		}
			}
		}
	}
	
	// 피버 끝
	public void EndFever()
	{
		// Fever end grants a 4 s ghost plus the character bonus and sets the time scale back to
		// the speed manager's speed. The variant flags stay set until the next StartFever.
		StopFeverEffect();
		isFever.Set(false);
		isReserveFever.Set(false);
		StartAllKill();															// 이것 때문에 피버후 무적 중첩 가능함. (유니티쪽 로직 쓰면서 문제점 고치기 어려웠음)
		RefreshDarkEffect();
		StartGhostItem(4f);

		if (Options.staticPerformanceLevel == 3) {
			Main.GetInstance().player.AfterimageOff();
		}
		
		if (_pi.nowPlayingChar == "CHAR12") {
			SoundManager.GetInstance().feverStart_psy.PlaySound();
		}
		Time.timeScale = Main.GetInstance().speedManager.GetSpeed();
		System.GC.Collect();
	}
	
	/// <summary>
	/// At level 3 every fever particle is enabled and played; at lower levels all are disabled.
	/// </summary>
	private void StartFeverEffect()
	{
		int i = 0;
		if (Options.staticPerformanceLevel == 3) {
			for (i = 0; i < effFevers.Length; i++) {
				effFevers[i].gameObject.SetActive(true);
				effFevers[i].Play();
			}
		} else {
			for (i = 0; i < effFevers.Length; i++) {
				effFevers[i].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// The normal text is always hidden, but a variant text is hidden only while its flag is on.
	/// Particles are stopped only at level 3.
	/// </summary>
	private void StopFeverEffect()
	{
		// 피버 종료
		aniFever.gameObject.SetActive(false);
		if (isSuperFever.Get() == true) {
			aniSuperFever.gameObject.SetActive(false);
		}
		if (isMagicFever.Get() == true) {
			aniMagicFever.gameObject.SetActive(false);
		}
		if (isSpecialFever.Get() == true) {
			aniSpecialFever.gameObject.SetActive(false);
		}
		if (Options.staticPerformanceLevel == 3) {
			for (int i = 0; i < effFevers.Length; i++) {
				effFevers[i].Stop();
			}
		}
	}
	
	/// <summary>
	/// CheckHurdleLock clears the flag after time_p seconds, and a new call replaces the end time.
	/// </summary>
	public void StartHurdleLock(float time_p)
	{
		isHurdleLockOn.Set(true);
		_hurdleLockEndTime = Time.time + time_p;
	}
	
	public void CheckHurdleLock()
	{
		if (isHurdleLockOn == true && Time.time > _hurdleLockEndTime) {
			isHurdleLockOn.Set(false);
		}
	}
	// 방패막이
	public void StartNewOneShield()			// 1 steps
	{
		// Sets the count to exactly 1, whatever it was before.
		readyShieldNum = 1;
		StartShieldItem();
	}
	
	/// <summary>
	/// The duration of 100000000 s means the shield ends through StopShield in practice, not by
	/// timing out.
	/// </summary>
	public void StartShieldItem()
	{
		StartShieldItem(100000000f);
	}
	
	/// <summary>
	/// Leaves readyShieldNum unchanged, so the caller sets the count first.
	/// </summary>
	public void StartShieldItem(float sec_p)
	{
		isShieldOn.Set(true);
		shieldEndTime = Time.time + sec_p;
		UIManager.GetInstance().UpdateUsingShieldItem((int)readyShieldNum);
		RefreshShieldEffect();
		UIManager.GetInstance().InitUsingSkills();
	}
	
	/// <summary>
	/// Without a vehicle the effect sits at offset (-5,-10) with size 200, and with one at (-25,-3)
	/// with size 250. It is parked while the player is big. Sizes are written only when they differ
	/// from the current value.
	/// </summary>
	public bool isShieldAndUpdate()
	{
		if (isShieldOn == true && shieldEndTime < Time.time)
		{
			StopShield();
		}
		
		if (isShieldOn == true)
		{
			if (_main.player.vehicle == string.Empty) {
				if (_main.player.isBig == false) {
					effShield.x = _main.player.x - 5f;
					effShield.y = _main.player.y - 10f;
					if (effShield.particle.startSize != 200f) {
						effShield.particle.startSize = 200f;
						for (_tmpShieldIndex = 0; _tmpShieldIndex < eff_shields.Length; _tmpShieldIndex++) {
							eff_shields[_tmpShieldIndex].startSize = 200f;
						}
					}
				} else if (_main.player.isBig == true) {
					effShield.x = -1000f;
					effShield.y = -1000f;
				}
			} else {
				if (_main.player.isBig == false) {
					effShield.x = _main.player.x - 25f;
					effShield.y = _main.player.y - 3f;
					if (effShield.particle.startSize != 250f) {
						effShield.particle.startSize = 250f;
						for (_tmpShieldIndex = 0; _tmpShieldIndex < eff_shields.Length; _tmpShieldIndex++) {
							eff_shields[_tmpShieldIndex].startSize = 250f;
						}
					}
				} else if (_main.player.isBig == true) {
					effShield.x = -1000f;
					effShield.y = -1000f;
				}
			}
			
			effShield.RenderPosition();
		}
		
		return isShieldOn;
	}
	
	/// <summary>
	/// Collapses any count to 1 and uses it, so all shields go at once with a single log entry, one
	/// boss hit and one ghost start.
	/// </summary>
	public void StopShieldAllGrade()
	{
		if (readyShieldNum > 0) {
			readyShieldNum = 1;
			StopShield();
		}
	}
	
	/// <summary>
	/// Uses up one boss shield. It damages the boss when item 0 is ready, drops the player unless
	/// dashing, removes the shield effect once the count reaches zero and always starts a 3 s
	/// ghost.
	/// </summary>
	public void StopBossshield()
	{
	    _main.player.bossshieldCount--;//보스 방어막 감소
		_main.player.updateBossShieldCount();
	    
	    if (_main.IsReadyItem(0))
	    {
		    _main.bossManager.ItemDamage(BOSS_DMG_SHIELD, true);			// DMG_001
			UIManager.GetInstance().usingItems[0].animation.Play("icon_using_one");
	    }
	    
	    if (_main.player.isDash == false)
	    {
	        _main.player.y = _main.player.body_top + (_main.player.body_center_y - _main.player.body_bottom) - 1f;//보스 방어막 감소시 캐릭터 떨어트리기
	        _main.player.Press();
	    }
	    
	    if (_main.player.bossshieldCount <= 0)
	    {
	        EffectManager.GetInstance().StopParticle(_main.player.eff_boss_shield.particle);
			EffectManager.GetInstance().StartParticle(_main.player.eff_boss_shield.particle2);
	        StartCoroutine(_main.player.DoRemoveBossShieldFromScreen());
	    }
	    
		StartGhostItem();
	}
	
	/// <summary>
	/// Uses up one shield: it logs, damages the boss when item 0 is ready and lowers the count. At
	/// zero or below the shield turns off, particle2 plays and the effect is parked a second later.
	/// Otherwise the shield layers are refreshed.
	/// </summary>
	public void StopShield()
	{
		PlayerInfo.GetInstance().WriteLog("ITEM_SHIELD", GameData.GetDistance());
		
		if (_main.IsReadyItem(0)) {
			_main.bossManager.ItemDamage(BOSS_DMG_SHIELD, true);			// DMG_001
			UIManager.GetInstance().usingItems[0].animation.Play("icon_using_one");
		}

		readyShieldNum--;
		if (readyShieldNum <= 0)
		{
			isShieldOn.Set(false);
			EffectManager.GetInstance().StopParticle(effShield.particle);
			EffectManager.GetInstance().StartParticle(effShield.particle2);
			StartCoroutine(RemoveShieldFromScreen());
		}
		else
		{
			RefreshShieldEffect();
		}

		UIManager.GetInstance().UpdateUsingShieldItem((int)readyShieldNum);
		
		StartGhostItem();	// 쉴드 제거시 무적 추가
	}
	
	IEnumerator RemoveShieldFromScreen()
	{
		yield return new WaitForSeconds(1f);
		effShield.x = -1000f;
		effShield.y = -1000f;
		effShield.RenderPosition();
	}
	
	private void RefreshShieldEffect()
	{
		// Starts only the first shield particle and stops every other one.
		for (_tmpShieldIndex = 0; _tmpShieldIndex < eff_shields.Length; _tmpShieldIndex++) {
			if (_tmpShieldIndex == 0 && 0 < eff_shields.Length) {
				EffectManager.GetInstance().StartParticle(eff_shields[_tmpShieldIndex]);
			} else {
				EffectManager.GetInstance().StopParticle(eff_shields[_tmpShieldIndex]);
			}
		}
		if (0 >= eff_shields.Length) {
			EffectManager.GetInstance().StartParticle(eff_shields[eff_shields.Length-1]);
		}
	}

	// 무적
	public void StartGhostItem()
	{
		StartGhostItem(3f);
	}
	/// <summary>
	/// With the character's GhostBig ability a bomb starts first, which replaces the end time of
	/// any running bomb. The duration is sec_p plus the character ghost time, for example 3 + 1 = 4
	/// s. Setting the next toggle to now makes blinking start on the next check.
	/// </summary>
	public void StartGhostItem(float sec_p)
	{
		isGhostOn.Set(true);
		if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_GhostBig) {
			StartBombItem((float)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_GhostBig_time, false);
		}
		// 능력치 추가. 사용할 때 추가치만큼 +해서 저장해 두어야함.
		sec_p += (float)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_GhostTime;
		ghostEndTime = Time.time + sec_p;
		_ghostLastAlpha = 1f;
		_ghostNextChangedTime = Time.time;
	}
	
	/// <summary>
	/// Alpha switches between 0.7 and 0.3 every 0.05 s, and the first flip from 1 gives 0.7. The
	/// exact float comparison holds because only the literal 0.7f is ever stored.
	/// </summary>
	public void CheckGhostItem()
	{
		if (isGhostOn == true)
		{
			if (ghostEndTime < Time.time)
			{
				StopGhostItem();
			}
			else if (_ghostNextChangedTime < Time.time)
			{
				_ghostNextChangedTime = Time.time + 0.05f;
				
				if (_ghostLastAlpha == 0.7f) {
					_ghostLastAlpha = 0.3f;
				}
				else {
					_ghostLastAlpha = 0.7f;
				}
				SetGhostColor(_ghostLastAlpha);
			}
		}
	}
	
	/// <summary>
	/// Restores full alpha. wasLastGhost is set when the last ghost runs without the last big.
	/// </summary>
	public void StopGhostItem()
	{
		isGhostOn.Set(false);
		SetGhostColor(1f);
		
		if (_main.player.isLastBig == false && _main.player.isLastGhost == true) {
			_main.player.wasLastGhost = true;
		}
	}
	
	/// <summary>
	/// Applies the alpha to the player and, if present, to the vehicle and its wing.
	/// </summary>
	private void SetGhostColor(float col_p)
	{
		_main.player.colorA = col_p;
		_main.player.RenderColor(false);
		if (_main.player.vehicle != string.Empty) {
			_main.player.vehicleObject.colorA = col_p;
			_main.player.vehicleObject.RenderColor(false);
			if (_main.player.vehicleObject.isWing) {
				_main.player.vehicleObject.wing.colorA = col_p;
				_main.player.vehicleObject.wing.RenderColor(false);
			}
		}
	}
	
	// 그림자 대시.
	public void StartShadowDashItem(float sec_p)
	{
		// Ignored after death. sec_p is a duration that is counted down, the first trail comes
		// after 0.4 s and the player is dimmed to 0.4 grey at 0.9 alpha.
		if (Main.GetInstance().player.isDied == true) {
			return ;
		}

		isShadowDashOn.Set(true);
		shadowDashEndTime = sec_p;
		_wasAlertShadowDash = false;
		
		// 플레이어
		_ShadowDashNextChangedTime = _ShadowDashNextChangedIntervalTime;

		SetShadowDashColor(_ShadowDashAlpha, _ShadowDashColor);
		Time.timeScale = Main.GetInstance().speedManager.GetSpeed();
	}
	
	/// <summary>
	/// Counts down with deltaTime divided by timeScale, which approximates real seconds: at scale
	/// 0.5 a deltaTime of 0.01 counts as 0.02. Frames with a time scale of zero do not count. The
	/// warning fires once when under 3 s remain, and a trail spawns every 0.4 s.
	/// </summary>
	public void CheckShadowDashItem()
	{
		if (isShadowDashOn == true)
		{
			if (shadowDashEndTime < ALERT_DEFAULT_SEC && _wasAlertShadowDash == false) {
				_wasAlertShadowDash = true;
				EffectManager.GetInstance().StartEffect("type_flash", Main.GetInstance().player, ALERT_DEFAULT_SEC);
			}
			
			if (Time.timeScale > 0f) 
			{
				_ShadowDashNextChangedTime -= Time.deltaTime / Time.timeScale;
				shadowDashEndTime -= Time.deltaTime / Time.timeScale;
			}
			
			if (shadowDashEndTime <= 0f)
			{
				StopShadowDashItem();
			}
			else if (_ShadowDashNextChangedTime < 0f)
			{
				// 플레이어
				_ShadowDashNextChangedTime = _ShadowDashNextChangedIntervalTime;
				Main.GetInstance().player.StartEffShadowDash();
			}
		}
	}
	
	/// <summary>
	/// Colour and time scale are restored only if the dash was on; the ability gauge is always
	/// reset.
	/// </summary>
	public void StopShadowDashItem()
	{
		if (isShadowDashOn == true) {
			SetShadowDashColor(1f, 1f);
			isShadowDashOn.Set(false);
			Time.timeScale = Main.GetInstance().speedManager.GetSpeed();
		}
		
		isShadowDashOn.Set(false);
		UICharAbilityDisplayer.instance.showTimeGauge(0f);
	}
	
	/// <summary>
	/// Sets alpha and one grey level on the player, the vehicle and the wing.
	/// </summary>
	private void SetShadowDashColor(float alpha_p, float color_p)
	{
		_main.player.colorA = alpha_p;
		_main.player.colorR = _main.player.colorG = _main.player.colorB = color_p;
		_main.player.RenderColor(false);
		if (_main.player.vehicle != string.Empty) {
			_main.player.vehicleObject.colorA = alpha_p;
			_main.player.vehicleObject.colorR = _main.player.vehicleObject.colorG = _main.player.vehicleObject.colorB = color_p;
			_main.player.vehicleObject.RenderColor(false);
			if (_main.player.vehicleObject.isWing) {
				_main.player.vehicleObject.wing.colorA = alpha_p;
				_main.player.vehicleObject.wing.colorR = _main.player.vehicleObject.wing.colorG = _main.player.vehicleObject.wing.colorB = color_p;
				_main.player.vehicleObject.wing.RenderColor(false);
			}
		}
	}
	
	public void StartBigStarItem()
	{
		StartBigStarItem(TIME_BIGITEM);
	}
	
	/// <summary>
	/// Ignored during fever. The end time only moves later, and only then are the item window
	/// extended and number_BigstarTime recorded. Starting a fever also stops big star.
	/// </summary>
	public void StartBigStarItem(float sec_p)
	{
		if (isFever == false)
		{
			isBigStarOn.Set(true);
			if (bigStarEndTime < Time.time + sec_p)
			{
				GameData.number_BigstarTime = (GameData.number_BigstarTime > (int)sec_p ? GameData.number_BigstarTime : (int)sec_p);
				bigStarEndTime = Time.time + sec_p;
				
				SetUsingItemTime(sec_p);
			}
		}
	}
	
	public void CheckBigStarItem()
	{
		if (isBigStarOn == true && bigStarEndTime < Time.time)
		{
			StopBigStarItem();
		}
		else
		{
			
		}
	}
	
	public void StopBigStarItem()
	{
		isBigStarOn.Set(false);
	}
	
	public void StartLegendCoinItem()
	{
		StartLegendCoinItem(TIME_LEGEND_COIN_ITEM);
	}
	
	/// <summary>
	/// Works like big star, including the fever guard and later-only end time, but does not touch
	/// the in-use window.
	/// </summary>
	public void StartLegendCoinItem(float sec_p)
	{
		if (isFever == false)
		{
			isLegendCoinOn.Set(true);
			if (LegendCoinEndTime < Time.time + sec_p)
			{
				GameData.number_LegendCoinTime = (GameData.number_LegendCoinTime > (int)sec_p ? GameData.number_LegendCoinTime : (int)sec_p);
				LegendCoinEndTime = Time.time + sec_p;
			}
		}
	}
	
	public void CheckLegendCoinItem()
	{
		if (isLegendCoinOn == true && LegendCoinEndTime < Time.time)
		{
			StopLegendCoinItem();
		}
		else
		{
			
		}
	}
	
	public void StopLegendCoinItem()
	{
		isLegendCoinOn.Set(false);
	}
	
	private void RefreshDarkEffect()
	{
		// The background plane is active exactly while fever is on.
		if (isFever == true) {
			Main.GetInstance().spBackgroundPlane.gameObject.SetActive(true);
		} else {
			Main.GetInstance().spBackgroundPlane.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The end time is replaced, the player is marked ready for a rocket and the rocket effect is
	/// shown. StartBoosterItem ends the player's rocket.
	/// </summary>
	public void StartRocketItem(float sec_p)
	{
		isRocketOn.Set(true);
		rocketEndTime = Time.time + sec_p;
		
		Main.GetInstance().player.isReadyRocket = true;
		Main.GetInstance().player.eff_Rocket.gameObject.SetActive(true);
		EffectManager.GetInstance().StartParticle(Main.GetInstance().player.eff_Rocket.particle);
	}
	
	/// <summary>
	/// The effect follows the player's left edge at body centre height, and expiry stops the rocket
	/// with an all-kill.
	/// </summary>
	public void CheckRocketItem()
	{
		if (isRocketOn == true)
		{
			if (Time.time > rocketEndTime)
			{
				StopRocketItem(true);
			}
			else
			{
				Main.GetInstance().player.eff_Rocket.x = Main.GetInstance().player.body_left;
				Main.GetInstance().player.eff_Rocket.y = Main.GetInstance().player.body_center_y;
				Main.GetInstance().player.eff_Rocket.RenderPosition();
			}
		}
	}
	
	/// <summary>
	/// Acts only while the rocket is on. It all-kills unless isAllkill is false, and at level 3 it
	/// also parks and stops the bomb effect.
	/// </summary>
	public void StopRocketItem(bool isAllkill = true)
	{
		if (isRocketOn == true) {
			isRocketOn.Set(false);
			Main.GetInstance().player.isReadyRocket = false;
			EffectManager.GetInstance().StopParticle(Main.GetInstance().player.eff_Rocket.particle);
			Main.GetInstance().player.eff_Rocket.gameObject.SetActive(false);
			rocketEndTime = 0f;
			if (isAllkill) {
				StartAllKill();
			}
			if (Options.staticPerformanceLevel == 3) {
				effBomb.x = -1000f;
				effBomb.y = -1000f;
				effBomb.RenderPosition();
				effBomb.particle.Stop();
			}
		}
	}
}
