/*
 * Drives a clan boss's charge-up particles, sea waves, pooled splash effects, ink shots, warning
 * marker and blizzard, along with the matching skill and alarm sounds. InitEffect first calls
 * ResetEffect to destroy earlier instances, then instantiates and hides the prefabs needed for the
 * current clan (or a single generic effect in SUBDUE runs). SetEnergyEff later shows and positions
 * those objects according to the boss state. Splash effects borrow inactive entries from the
 * manager's pools, are moved each frame through UpdateMarlingPong and are handed back by
 * coroutines after a fixed delay. Most visuals run only when Options.staticPerformanceLevel is 3.
 */
using UnityEngine;
using System.Collections;

public class BossClansEffects : BossClans {
	
	/// <summary>
	/// Scratch reference used while configuring freshly instantiated objects in InitEffect.
	/// </summary>
	private GameObject tmpGo;
	/// <summary>
	/// Loop index kept as a field and shared by both pool update loops.
	/// </summary>
	private int updatePong;
	
	//	Effect
	public void SetEffectScale (FieldBossManager.DIR dirValue = FieldBossManager.DIR.NONE) {
		
		vec3 = Vector3.one;
		vec3.y = 2;
		if(dirValue == FieldBossManager.DIR.LEFT) vec3.x = -2;
		else vec3.x = 2;
		pnl.localScale = vec3;
		
		// Reset so the effects get unit y and z, not the panel's doubled y.
		vec3 = Vector3.one;
		if(dirValue == FieldBossManager.DIR.LEFT) vec3.x = -1;
		
		if(EffReady != null) EffReady.transform.localScale = vec3;
		if(goEffReadyInk != null) goEffReadyInk.transform.localScale = vec3;
		if(goEffIceEnergy != null) goEffIceEnergy.transform.localScale = vec3;
		if(tranEffShotInk != null) tranEffShotInk.transform.localScale = vec3;
	}
	
	/// <summary>
	/// Outside CLANS runs the base behaviour is used. Otherwise this handles the skill sound, then
	/// places and toggles the particle object that belongs to the clan.
	/// </summary>
	protected override void SetEnergyEff (bool value) {
		
		if(Main.GetInstance().m_runType != Main.RUNTYPE.CLANS) {
			base.SetEnergyEff(value);
			return;
		}
		
		if(value) {
			// For BAHAMUT and PRAU, a dash while x is at neither base position leaves the sound as
			// it is. Every other case with value true plays it.
			if(mgr.ui.GetClanType() == UIBoss.CLANTYPE.BAHAMUT || mgr.ui.GetClanType() == UIBoss.CLANTYPE.PRAU) {
				if(_state == BossChamp.STATE.ATK_DASH && x != mgr.GetBasePos(FieldBossManager.DIR.LEFT) && x != mgr.GetBasePos(FieldBossManager.DIR.RIGHT)) {}
				else SoundManager.GetInstance().boss_skill.PlaySound(true);
			}else SoundManager.GetInstance().boss_skill.PlaySound(true);
		}else SoundManager.GetInstance().boss_skill.Stop();
		
		// Only turning effects on is skipped at lower performance levels. Turning off still runs,
		// so effects started earlier get hidden.
		if(value && Options.staticPerformanceLevel != 3) return;
		
		switch(main.bossManager.ui.GetClanType()) {
			case UIBoss.CLANTYPE.KRAKEN :
				// Both fire states use the ink charge and also place the shot container. Any other
				// state uses the ice charge object.
				if(_state == BossChamp.STATE.ATK_FIRE || _state == BossChamp.STATE.ATK_FIRE_CURVE) {
					goEffReadyInk.gameObject.SetActive(value);
					if(value) {
						vec3 = goEffReadyInk.transform.localPosition;
						vec3.x = -22; vec3.y = -20; vec3.z = -350;
						if(_state == BossChamp.STATE.ATK_FIRE_CURVE) {
							vec3.x = -25;
							vec3.y = 0;
						}
						goEffReadyInk.transform.localPosition = vec3;
						
						// Shot particles sit at the origin of this container, so this position
						// decides where CreateEffInkShot's ink appears.
						vec3 = tranEffShotInk.localPosition;
						vec3.x = -40; vec3.y = 0; vec3.z = -350;
						if(_state == BossChamp.STATE.ATK_FIRE_CURVE) {
							vec3.x = -50;
							vec3.y = 40;
						}
						tranEffShotInk.localPosition = vec3;
						
						EffectManager.GetInstance().StartParticle(effReadyInk);
					}else EffectManager.GetInstance().StopParticle(effReadyInk);
				}else {
					goEffIceEnergy.gameObject.SetActive(value);
					if(value) {
						vec3 = effIceEnergy.transform.localPosition;
						vec3.y = -20; vec3.z = -50;
						goEffIceEnergy.transform.localPosition = vec3;
						EffectManager.GetInstance().StartParticle(effIceEnergy);
					}else EffectManager.GetInstance().StopParticle(effIceEnergy);
				}
				break;
			case UIBoss.CLANTYPE.PRAU :
				goEffIceEnergy.gameObject.SetActive(value);
				if(value) {
					// The master check applies only to the wind attack. For example, the master in
					// ATK_WIND gets (-4,-10,-350), and any non-wind state gets (-22,0,-350).
					if(isMaster() && _state == BossChamp.STATE.ATK_WIND) {
						vec3.x = -4;
						vec3.y = -10;
					}else if(_state == BossChamp.STATE.ATK_WIND) {
						vec3.x = -41;
						vec3.y = 58;
					}else {
						vec3.x = -22;
						vec3.y = 0;
					}
					
					vec3.z = -350;
					goEffIceEnergy.transform.localPosition = vec3;
					EffectManager.GetInstance().StartParticle(effIceEnergy);
				}else EffectManager.GetInstance().StopParticle(effIceEnergy);
				break;
			case UIBoss.CLANTYPE.LEVIATHAN :
				goEffPoisonReady.gameObject.SetActive(value);
				if(value) {
					// Dash takes priority over facing. When facing LEFT, curve fire overrides the
					// offsets to (50,-96).
					if(_state == BossChamp.STATE.ATK_DASH) {
						vec3.x = 22;
						vec3.y = -74;
					}else if(c_dir != FieldBossManager.DIR.LEFT) {
						vec3.x = 23;
						vec3.y = -60;
					}else {
						vec3.x = 70;
						vec3.y = -44;
						if(_state == BossChamp.STATE.ATK_FIRE_CURVE) {
							vec3.x = 50;
							vec3.y = -96;
						}
					}
					
					vec3.z = -350;
					goEffPoisonReady.transform.localPosition = vec3;
					EffectManager.GetInstance().StartParticle(effPoisonReady);
				}else EffectManager.GetInstance().StopParticle(effPoisonReady);
				break;
			case UIBoss.CLANTYPE.BAHAMUT :
				goEffSteelReady.gameObject.SetActive(value);
				if(value) {
					if(isMaster() && _state == BossChamp.STATE.ATK_WIND) {
						vec3.x = -4;
						vec3.y = -10;
					}else if(_state == BossChamp.STATE.ATK_WIND) {
						vec3.x = -41;
						vec3.y = 58;
					}else {
						vec3.x = -30;
						vec3.y = 19;
					}
					
					vec3.z = -350;
					goEffSteelReady.transform.localPosition = vec3;
					EffectManager.GetInstance().StartParticle(effSteelReady);
				}else EffectManager.GetInstance().StopParticle(effSteelReady);
				break;
			default :
				base.SetEnergyEff(value);
				break;
		}
	}
	
	
	//	Sea Effect
	protected void ShowSeaWave (bool isEff = true) {
		
		// Also skipped when the third sea panel is already active, so a second wave cannot restart
		// one in flight.
		if(Options.staticPerformanceLevel != 3) return;
		if(!mgr.ui.pnlSea.activeSelf) return;
		if(mgr.ui.pnlSea3.activeSelf) return;
		
		// Launch values for DoSeaWave: start height 800, initial upward speed 155 reduced by 2.3
		// per tick, and horizontal speed 800 per second.
		waveBaseY = 800;
		waveUp = 155;
		waveGravity = 2.3f;
		waveSpeed = 800;
		
		main.bossManager.ui.pnlSea3.SetActive(true);
		vec3 = main.bossManager.ui.pnlSea3.transform.localPosition;
		vec3.x = 0; vec3.y = waveBaseY;
		main.bossManager.ui.pnlSea3.transform.localPosition = vec3;
		
		if(isEff) {
			ShowSeaWavePong();
		}
		StartCoroutine(DoSeaWave());
	}
	
	/// <summary>
	/// Moves the panel along an arc. On each wait the vertical speed drops by waveGravity, and both
	/// axes advance by speed times smoothDeltaTime. The loop ends once y falls below 750, 50 under
	/// the start. The speed turns negative after about 155/2.3 ≈ 67 waits.
	/// </summary>
	protected IEnumerator DoSeaWave () {
		
		float sea_gravity = waveUp;
		while(true) {
			yield return new WaitForSeconds(0.01f);
			
			vec3 = main.bossManager.ui.pnlSea3.transform.localPosition;
			sea_gravity -= waveGravity;
			vec3.y += sea_gravity*Time.smoothDeltaTime;
			vec3.x += waveSpeed*Time.smoothDeltaTime;
			main.bossManager.ui.pnlSea3.transform.localPosition = vec3;
			
			if(main.bossManager.ui.pnlSea3.transform.localPosition.y < 750) break;
		}
		main.bossManager.ui.pnlSea3.SetActive(false);
		yield break;
	}
	
	/// <summary>
	/// The active state of the effect's parent is the busy flag, so only one splash runs at a time.
	/// DoSeaWavePong clears it after 3 seconds.
	/// </summary>
	protected void ShowSeaWavePong () {	
		
		if(Options.staticPerformanceLevel != 3) return;
		if(!mgr.ui.pnlSea.activeSelf) return;
		if(mgr.EffSeaWave.transform.parent.gameObject.activeSelf) return;
		
		mgr.EffSeaWave.transform.parent.gameObject.SetActive(true);
		EffectManager.GetInstance().StartParticle(mgr.EffSeaWave);
		StartCoroutine(DoSeaWavePong());
	}

	protected IEnumerator DoSeaWavePong () {
		
		yield return new WaitForSeconds(3f);
		// Covers the manager's effect being destroyed during the wait.
		if(mgr.EffSeaWave == null) yield break;
		
		EffectManager.GetInstance().StopParticle(mgr.EffSeaWave);
		mgr.EffSeaWave.transform.parent.gameObject.SetActive(false);
		yield break;
	}
	
	/// <summary>
	/// Takes the first inactive pooled entry. When every entry is active, nothing is shown. dy
	/// stores main.distance and dx the spawn x, which DoMarlingPong uses to scroll the entry.
	/// </summary>
	public void ShowPoisonWavePong (float posX = 0, float rot = 0) {
		
		if(Options.staticPerformanceLevel != 3) return;
		for(int i=0; i<mgr.effPoisonPong.Length; ++i) {
			if(!mgr.effPoisonPong[i].gameObject.activeSelf) {
				mgr.effPoisonPong[i].gameObject.SetActive(true);
				mgr.effPoisonPong[i].dy = main.distance;
				mgr.effPoisonPong[i].dx = mgr.effPoisonPong[i].x = posX;
				mgr.effPoisonPong[i].RenderPosition();
				mgr.effPoisonPong[i].rotation = rot;
				mgr.effPoisonPong[i].RenderRotation();
				EffectManager.GetInstance().StartParticle(mgr.effPoisonPong[i].particle);
				// Passes the index so the same entry is stopped and returned to the pool after 2
				// seconds.
				StartCoroutine(DoPoisonWavePong(i));
				break;
			}
		}		
	}

	protected IEnumerator DoPoisonWavePong (int paridx) {
		
		yield return new WaitForSeconds(2);
		if(mgr.effPoisonPong == null) yield break;
			
		EffectManager.GetInstance().StopParticle(mgr.effPoisonPong[paridx].particle);
		mgr.effPoisonPong[paridx].gameObject.SetActive(false);
		yield break;
	}
	
	/// <summary>
	/// Same pool rule as the poison splash. Activation happens in the coroutine, which runs
	/// synchronously up to its first yield, so the entry is already active before the loop breaks.
	/// </summary>
	public void ShowMarlinPong (float valueX) {
		
		if(Options.staticPerformanceLevel != 3) return;
		for(int i=0; i<mgr.effWaterPong.Length; ++i) {
			if(!mgr.effWaterPong[i].gameObject.activeSelf) {
				StartCoroutine(DoShowMarlinPong(mgr.effWaterPong[i], valueX));
				break;
			}
		}
	}
	
	protected IEnumerator DoShowMarlinPong (FieldObject eff, float valueX) {
		
		if(eff == null) yield break;
		
		// Spawns the splash 50 units left of the requested x.
		valueX -= 50f;
		
		eff.dy = main.distance;
		eff.dx = eff.x = valueX;
		
		eff.gameObject.SetActive(true);
		EffectManager.GetInstance().StartParticle(eff.particle);
		eff.RenderPosition();
		yield return new WaitForSeconds(1);
		if(eff == null) yield break;
		
		EffectManager.GetInstance().StopParticle(eff.particle);
		eff.gameObject.SetActive(false);
		yield break;
	}
	
	/// <summary>
	/// Advances both pools. It relies on smoothDeltaTime, so it is meant to be called once per
	/// frame.
	/// </summary>
	protected void UpdateMarlingPong () {
		UpdateEffWaterPong();
		UpdateEffPoisionPong();
	}
	
	protected void UpdateEffWaterPong () {
		if(mgr.effWaterPong == null) return;
		
		for(updatePong=0; updatePong<mgr.effWaterPong.Length; ++updatePong) {
			DoMarlingPong(mgr.effWaterPong[updatePong]);
		}
	}
	
	protected void UpdateEffPoisionPong () {
		if(mgr.effPoisonPong == null) return;
		
		for(updatePong=0; updatePong<mgr.effPoisonPong.Length; ++updatePong) {
			DoMarlingPong(mgr.effPoisonPong[updatePong]);
		}
	}
	
	/// <summary>
	/// dy grows by 300 units per second, and x = dx - (main.distance - dy). Example: spawned at dx
	/// 100 with distance 1000, so dy 1000 and x 100. If distance later reads 1020 while dy has
	/// reached 1005, x = 100 - 15 = 85.
	/// </summary>
	protected void DoMarlingPong (FieldObject eff) {
		
		if(Options.staticPerformanceLevel != 3) return;
		if(!eff.gameObject.activeSelf) return;
		
		eff.dy += 300 * Time.smoothDeltaTime;
		eff.x = eff.dx - (main.distance - eff.dy);
		
		eff.RenderPosition();
	}
	
	
	//	Shot Eff
	protected void CreateEffInkShot () {
		
		// Only KRAKEN has shot particles. Other clans do nothing here.
		if(Options.staticPerformanceLevel != 3) return;
		switch(mgr.ui.GetClanType()) {
			case UIBoss.CLANTYPE.KRAKEN :
				tranEffShotInk.gameObject.SetActive(true);
				bool isCheck = true;
				
				// Each call starts at most one of the four particles: the first one that is
				// stopped. The chain ends as soon as one starts. If all four are busy, nothing
				// fires.
				isCheck = StartEffInkShot(effShotInk1);
				if(isCheck) isCheck = StartEffInkShot(effShotInk2);
				if(isCheck) isCheck = StartEffInkShot(effShotInk3);
				if(isCheck) isCheck = StartEffInkShot(effShotInk4);
				break;
		}
	}
	
	/// <summary>
	/// Returns false when it started the particle, meaning stop searching, and true when the
	/// particle was busy.
	/// </summary>
	protected bool StartEffInkShot (ParticleSystem eff) {
		if(eff.isStopped) {
			
			eff.gameObject.SetActive(true);
			EffectManager.GetInstance().StartParticle(eff);
			
			StartCoroutine(DoEffInkShot(eff));
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Each ink shot lives for half a second.
	/// </summary>
	protected IEnumerator DoEffInkShot (ParticleSystem eff) {
		
		yield return new WaitForSeconds(0.5f);
		if(eff == null) yield break;
		
		EffectManager.GetInstance().StopParticle(eff);
		eff.gameObject.SetActive(false);
		
		// The shared container is hidden only after all four shots have stopped, so overlapping
		// shots are not cut off.
		if(effShotInk1.isStopped && effShotInk2.isStopped && effShotInk3.isStopped && effShotInk4.isStopped) {
			tranEffShotInk.gameObject.SetActive(false);
		}
	}
	
	
	//	Warning
	protected void ViewWarning () {
		
		SoundManager.GetInstance().alarm.PlaySound(true);
		
		mgr.ui.tranWarning.parent.gameObject.SetActive(true);
		// Rotation is reset before the state-specific Rotate, so repeated warnings do not pile up
		// the 25-degree tilt.
		mgr.ui.tranWarning.localRotation = Quaternion.identity;

		vec3 = mgr.ui.tranWarning.parent.localPosition;
		// States other than the three listed keep the parent's current height.
		switch(_state) {
			case BossChamp.STATE.ATK_WIND :
				mgr.ui.tranWarning.Rotate(Vector3.forward, 25);

				vec3.y = 590;
				break;
			case BossChamp.STATE.ATK_MINI :
				vec3.y = 490;
				break;
			case BossChamp.STATE.ATK_MARLIN :
				vec3.y = 290;
				break;
		}
		mgr.ui.tranWarning.parent.localPosition = vec3;
	}
	
	protected void HideWarning () {
		mgr.ui.tranWarning.parent.gameObject.SetActive(false);
	}


	/// <summary>
	/// NONE means the boss's current direction. LEFT mirrors the effect on x.
	/// </summary>
	protected void SetBlizzardEff (FieldBossManager.DIR valueDir = FieldBossManager.DIR.NONE) {
		
		effBlizzadStart.SetActive(true);
		if(valueDir == FieldBossManager.DIR.NONE) valueDir = c_dir;
		
		vec3 = Vector3.one;
		if(valueDir == FieldBossManager.DIR.LEFT) vec3.x = -1;
		
		effBlizzadStart.transform.localScale = vec3;
	}
	
	protected void SetBlizzardEffDo (FieldBossManager.DIR valueDir = FieldBossManager.DIR.NONE) {
		
		if(valueDir == FieldBossManager.DIR.NONE) valueDir = c_dir;

		SoundManager.GetInstance().clans_11_prau_breath.PlaySound();
		
		effBlizzardDo.SetActive(true);
		// Reset first because Rotate adds to the current rotation. The Euler angles are
		// (31,90,180) for LEFT and (31,270,180) otherwise.
		effBlizzardDo.transform.localRotation = Quaternion.identity;
		if(valueDir == FieldBossManager.DIR.LEFT) {
			vec3.x = 31;
			vec3.y = 90;
			vec3.z = 180;
		}else {
			vec3.x = 31;
			vec3.y = 270;
			vec3.z = 180;
		}
		effBlizzardDo.transform.Rotate(vec3);
	}
	
	
	//	Init & Deinit
	public override void InitEffect () {
		
		ResetEffect();
		
		if(main.m_runType == Main.RUNTYPE.SUBDUE) {
			tmpGo = (GameObject) Instantiate(mgr.PrefabEffReady);
			SetEffectPos(ref tmpGo, -22, 0, -50);
			SetEffectScale(ref tmpGo, 0.5f);
			// EffReady is a child of the instance. ResetEffect destroys its parent, which is the
			// instantiated root.
			EffReady = tmpGo.transform.FindChild("EffReady").gameObject;
			EffReady.SetActive(false);
			tmpGo = null;
			
			// Stops the skill sound and leaves effects hidden. In SUBDUE the run type is not
			// CLANS, so the base version handles this.
			SetEnergyEff(false);
			return;
		}
		
		switch(mgr.ui.GetClanType()) {
			case UIBoss.CLANTYPE.PRAU :
				InitIceReady();
				
				effBlizzadStart = (GameObject) Instantiate (mgr.PrefabEffBlizzardStart);
				effBlizzadStart.transform.parent = tranBlizzard;
				// isParent is false, so the object stays under tranBlizzard instead of moving to
				// the animator's parent.
				SetEffectPos(ref effBlizzadStart, 70, 20, 0, false);
				SetEffectScale(ref effBlizzadStart, 1f);
				
				effBlizzardDo = (GameObject) Instantiate (mgr.PrefabEffBlizzardSnow);
				effBlizzardDo.transform.parent = tranBlizzard;
				SetEffectPos(ref effBlizzardDo, 0, 0, 0, false);
				SetEffectScale(ref effBlizzardDo, 1f);
				
				effBlizzadStart.SetActive(false);
				effBlizzardDo.SetActive(false);
				break;
			case UIBoss.CLANTYPE.BAHAMUT :
				goEffSteelReady = (GameObject) Instantiate(mgr.PrefabEffSteelReady);
				SetEffectPos(ref goEffSteelReady, -22, 0, -50);
				SetEffectScale(ref goEffSteelReady, 1f);
				effSteelReady = goEffSteelReady.GetComponentInChildren<ParticleSystem>();
				EffectManager.GetInstance().StopParticle(effSteelReady);
				goEffSteelReady.SetActive(false);
				break;
			case UIBoss.CLANTYPE.KRAKEN :
				InitIceReady();
				
				goEffReadyInk = (GameObject) Instantiate(mgr.PrefabEffInkReady);
				SetEffectPos(ref goEffReadyInk, -22, 0, -50);
				SetEffectScale(ref goEffReadyInk, 1f);
				effReadyInk = goEffReadyInk.GetComponentInChildren<ParticleSystem>();
				EffectManager.GetInstance().StopParticle(effReadyInk);
				goEffReadyInk.SetActive(false);
				
				effShotInk1 = ((GameObject)Instantiate(mgr.PrefabEffInkShot)).GetComponent<ParticleSystem>();
				effShotInk2 = ((GameObject)Instantiate(mgr.PrefabEffInkShot)).GetComponent<ParticleSystem>();
				effShotInk3 = ((GameObject)Instantiate(mgr.PrefabEffInkShot)).GetComponent<ParticleSystem>();
				effShotInk4 = ((GameObject)Instantiate(mgr.PrefabEffInkShot)).GetComponent<ParticleSystem>();
				// Parents each of the four shot particles under tranEffShotInk at its origin and
				// half scale.
				for(int i=0; i<4; ++i) {
					if(i == 0) tmpGo = effShotInk1.gameObject;
					if(i == 1) tmpGo = effShotInk2.gameObject;
					if(i == 2) tmpGo = effShotInk3.gameObject;
					if(i == 3) tmpGo = effShotInk4.gameObject;
					
					tmpGo.transform.parent = tranEffShotInk;
					SetEffectPos(ref tmpGo, 0, 0, 0, false);
					SetEffectScale(ref  tmpGo, 0.5f);
				}
				
				EffectManager.GetInstance().StopParticle(effShotInk1);
				EffectManager.GetInstance().StopParticle(effShotInk2);
				EffectManager.GetInstance().StopParticle(effShotInk3);
				EffectManager.GetInstance().StopParticle(effShotInk4);
				
				effShotInk1.gameObject.SetActive(false);
				effShotInk2.gameObject.SetActive(false);
				effShotInk3.gameObject.SetActive(false);
				effShotInk4.gameObject.SetActive(false);
				
				tranEffShotInk.gameObject.SetActive(false);
				break;
			case UIBoss.CLANTYPE.LEVIATHAN :
				goEffPoisonReady = (GameObject) Instantiate(mgr.PrefabEffPoisonReady);
				SetEffectPos(ref goEffPoisonReady, -22, 0, -50);
				SetEffectScale(ref goEffPoisonReady, 1f);
				effPoisonReady = goEffPoisonReady.GetComponentInChildren<ParticleSystem>();
				EffectManager.GetInstance().StopParticle(effPoisonReady);
				goEffPoisonReady.SetActive(false);
				break;
		}
		// Starts every clan with its effects hidden and the skill sound stopped.
		SetEnergyEff(false);
	}

	protected void InitIceReady () {		
		goEffIceEnergy = (GameObject) Instantiate(mgr.PrefabEffIceReady);
		SetEffectPos(ref goEffIceEnergy, -22, 0, -50);
		SetEffectScale(ref goEffIceEnergy, 1f);
		effIceEnergy = goEffIceEnergy.GetComponentInChildren<ParticleSystem>();
		EffectManager.GetInstance().StopParticle(effIceEnergy);
		goEffIceEnergy.SetActive(false);
	}
	
	/// <summary>
	/// By default the effect is reparented to the animator's parent, so its local position is
	/// measured relative to the boss's container.
	/// </summary>
	private void SetEffectPos (ref GameObject go, float _x, float _y, float _z, bool isParent = true) {
		if(isParent) go.transform.parent = ani.transform.parent;
		vec3.x = _x; vec3.y = _y; vec3.z = _z;
		go.transform.localPosition = vec3;
	}
	
	/// <summary>
	/// 0.999 for y is a sentinel meaning "same as x". For example, (ref go, 0.5f) gives
	/// (0.5,0.5,1). A real y scale of exactly 0.999 cannot be requested.
	/// </summary>
	private void SetEffectScale (ref GameObject go, float _x, float _y = 0.999f, float _z = 1) {
		vec3.x = _x;
		if(_y == 0.999f) _y = _x;
		vec3.y = _y;
		vec3.z = _z;
		go.transform.localScale = vec3;
	}

	/// <summary>
	/// Particle references are cleared first, because they point at children of the objects
	/// destroyed below. Each destroy is null-guarded, so this is harmless before the first
	/// InitEffect.
	/// </summary>
	public void ResetEffect() {
		effIceEnergy = null;
		effReadyInk = null;
		effPoisonReady = null;
		effSteelReady = null;
		
		if(EffReady != null) Destroy(EffReady.transform.parent.gameObject);
		if(effBlizzadStart != null) Destroy(effBlizzadStart);
		if(effBlizzardDo != null) Destroy(effBlizzardDo);
		
		if(goEffIceEnergy != null) Destroy(goEffIceEnergy);
		if(goEffReadyInk != null) Destroy(goEffReadyInk);
		if(goEffPoisonReady != null) Destroy(goEffPoisonReady);
		if(goEffSteelReady != null) Destroy(goEffSteelReady);
		
		if(effShotInk1 != null) Destroy(effShotInk1.gameObject);
		if(effShotInk2 != null) Destroy(effShotInk2.gameObject);
		if(effShotInk3 != null) Destroy(effShotInk3.gameObject);
		if(effShotInk4 != null) Destroy(effShotInk4.gameObject);

		EffReady = null;
		effBlizzadStart = null;
		effBlizzardDo = null;
		
		goEffIceEnergy = null;
		goEffReadyInk = null;
		goEffPoisonReady = null;
		goEffSteelReady = null;
		
		// The shot container is hidden rather than destroyed, because this class does not
		// instantiate it.
		tranEffShotInk.gameObject.SetActive(false);
		effShotInk1 = null;
		effShotInk2 = null;
		effShotInk3 = null;
		effShotInk4 = null;
	}
}
