/*
 * Runs one cloud obstacle that scrolls left as the run distance grows and decides what happens
 * when it meets the player. Init places it and picks particle or animation display by performance
 * level. MoveAndUpdate is called with the current distance; it moves the cloud, then checks the
 * magnet, booster or dash, and body overlap in that order. Die awards score and bonuses, plays a
 * throttled pop effect, parks the cloud off-screen and removes it from the cloud field manager.
 */
using UnityEngine;

public class Cloud : FieldObject {
    private float _startX;
    private float _startDistance;

    public bool isChecked;
    public bool isPressable;
    
    /// <summary>
    /// Set false at the start of each MoveAndUpdate and true on every exit, so finding it false on
    /// entry means an earlier call stopped midway.
    /// </summary>
    private Xbool2 isCompleteProcess = new Xbool2(true);

    private float _tmpFloat;

    private Xint _monsterScore = 50;
    
    /// <summary>
    /// Static, so at performance level 1 the pop effect and sound play at most once per 0.5 seconds
    /// across all clouds.
    /// </summary>
    private static float popEffectLockTime = 0;

    public Cloud() {
    }
    
    public void Init(float startX_p, float startDistance_p) {
        z = 250;
        _startX = startX_p;
        _startDistance = startDistance_p;
        isChecked = false;
        // Level 3 shows the particle and hides the animator; every other level does the reverse.
        if (Options.staticPerformanceLevel == 3) {
            EffectManager.GetInstance().StartParticle(particle);
            ani.gameObject.SetActive(false);
        } else {
            EffectManager.GetInstance().StopParticle(particle);
            ani.gameObject.SetActive(true);
        }
    }
    
    public void MoveAndUpdate(float nowDistance_p) {
        if (isCompleteProcess == false) {
            PerformanceManager.GetInstance().SetCheater();
        }
        isCompleteProcess.Set(false);
        // Example: startX 800, startDistance 100 and nowDistance 350 give x = 800 - 250 = 550.
        x = _startX - (nowDistance_p - _startDistance);
        // Removal here awards no score.
        if (x < -300.0f) { ///범위를 벗어나면
            main.cloudFieldManager.RemoveNowSearchingObject();
        } else if (!isChecked) {
            // A magnet turns the cloud into a lollipop at x, which is passed by reference, without
            // calling Die, so no score is awarded.
            if (main.itemStatusManager.CheckSkillMagnet(ref x)) {
                main.CreateFieldLollipop(x, y, false);
                isChecked = true;
                Effect effect = main.CreateFieldEffect("pop", x + 20, y - 90);
                effect.dx = main.player.speed;
                x = -1000; ///범위를 벗어나게 한다
                main.cloudFieldManager.RemoveNowSearchingObject();
                isCompleteProcess.Set(true);
                return;
            } else if (main.itemStatusManager.isStartBooster || main.player.isDash) {
                // Booster or dash only pops clouds already left of the player.
                if (x < main.player.x) {
                    isChecked = true;
                    Effect effect = main.CreateFieldEffect("pop", x + 20, y - 90);
                    effect.dx = main.player.speed;
                    Die();
                    isCompleteProcess.Set(true);
                    return;
                }
            }
            // A big player uses body index 1 during the overlap test; it is set back to 0 after
            // the checks.
            if (main.player.isBig == true) {
                main.player.SetBodyIndex(1);
            }
            if(main.isAllKilling == true) {
                Die();
            } else if (((main.itemStatusManager.isGhostOn || main.itemStatusManager.isShadowDashOn) && !main.itemStatusManager.isBombOn) || main.player.isLastBoosting) { 
            }
            else if (body_left < main.player.body_right && main.player.body_left < body_right && body_top > main.player.body_bottom && main.player.body_top > body_bottom) {
                // Defences are tried in order: attack, breath, cloud count, hurdle count, shield.
                // The player dies only if none applies.
                if (main.player.CanDie()) {
                    if (main.player.isDashAttack == true || main.player.isRollingAttack == true) {
                        Die();
                    } else if (main.player.StartBreath()) {

                    } else if (main.player.defanceCloudCount > 0) {
                        main.player.defanceCloudCount--;
                        main.player.updateCloudCount();
                        Die();
                    } else if (main.player.defanceHurdleCount > 0) {
                        main.player.defanceHurdleCount--;
                        main.player.updateHurdleCount();
                        Die();
                    } else if (main.itemStatusManager.isShieldOn) {
                        main.itemStatusManager.StopShield();
                        main.player.Press();
                        Die();
                    } else {
                        if (main.player.isDied == false) {
                            // The log is written only while the player is alive, but the counter
                            // rises on every overlapping call.
                            PlayerInfo.GetInstance().WriteLog("DIE_CLOUD", GameData.GetDistance());
                        }
                        GameData.number_TryPlayerDie++;
                        main.player.Die();
                    }
                } else {
                    Die();
                }
            } 

            main.player.SetBodyIndex(0);
        }
    
        isCompleteProcess.Set(true);
    }

    private void Die() {
        isChecked = true;
        if (popEffectLockTime < Time.time) {
            main.CreateFieldEffect("pop", body_center_x, y + 150);
            SoundManager.GetInstance().pressBig.PlaySound(true);
            if (Options.staticPerformanceLevel == 1) {
                popEffectLockTime = Time.time + 0.5f;
            }
        }
        GameData.AddScore(_monsterScore, false);
        GameData.AddScoreRuneStoneBonus(_monsterScore, "RSTA3", true);
        // Example: scale 1.5 with score 50 adds a bonus of (int)(0.5 * 50) = 25, plus the rune
        // stone bonus on that 25.
        _tmpFloat = PlayerInfo.GetInstance().GetBonusMonsterScoreScale();
        if(_tmpFloat > 1) {
            GameData.AddBonus((int)((_tmpFloat - 1) * (int)_monsterScore));
            main.CreateFieldLabel("+" + _monsterScore, body_center_x, body_center_y, "*" + _tmpFloat);
            GameData.AddScoreRuneStoneBonus((int)((_tmpFloat - 1) * (int)_monsterScore), "RSTA3", true);
        } else {
            main.CreateFieldLabel("+" + _monsterScore, body_center_x, body_center_y);
        }
        x = -1000;
        main.cloudFieldManager.RemoveNowSearchingObject();
    }
}
