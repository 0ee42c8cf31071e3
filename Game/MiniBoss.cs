/*
 * Drives one mini-boss enemy through a run. Init resets its state and sets sprite, start height
 * and vertical motion from TYPE. MoveAndUpdate then runs each frame: it derives x from the run
 * distance, applies the type's own motion, tests contact with the player and, for some types
 * moving left, fires up to two shots. Die gives out score, or only counts the kill in clan mode,
 * and then calls Hide, which parks the object off screen and deactivates it. moveY is shared
 * between types: it is a vertical speed for marlins and frogs, and a signed step for the flying
 * types.
 */
using UnityEngine;

public class MiniBoss : FieldObject {
    public enum TYPE {
        DEFAULT,
        WHITE_ICE,
        WHITE_FLY,
        SEAGULL,
        SEAGULL_ATK,
        SEAGULL_WIND,
        RED_MARLIN,
        BLUE_MARLIN,
        BLACK_DRAGON,
        RED_FROG,
        BLUE_FROG,
    }

	/// <summary>
	/// Negative speeds handed to projectiles. The first shot uses dropSpeed1 and the second uses
	/// shotSpeed.
	/// </summary>
	const float shotSpeed = -350;
	const float dropSpeed1 = -500;
	const float dropSpeed2 = -350;

	TYPE c_type;

	public bool isPlay;
	public Transform pnl;
	Vector3 vec3 = Vector3.zero;
    /// <summary>
    /// x is recomputed each frame as _startX - (main.distance - _startDistance), and _startDistance
    /// grows by _speedX per second. With startX 1200, speed 0 and startDistance 100, a run distance
    /// of 150 gives x = 1150.
    /// </summary>
    private float _speedX;
    private float _startX;
    private float _startDistance;
	[HideInInspector]
	public bool isPressUp = true;	// up 체크용

	float playerLastY;
	/// <summary>
	/// Shot counter. It starts at 1, and CreateWeapon stops once it passes 2.
	/// </summary>
	int createWeapon;
	float weaponTime;
	PlayerWeapon tmpItem;
	Fireball tmpFire;
	Iceball tmpIce;
	bool isFire, isDied;
	float moveY;
	float bodyRot;
	int tmpInt;
	bool isSound;

	/// <summary>
	/// Every field is reset here so a pooled instance can be reused. The RED_FROG and BLUE_FROG
	/// cases set their height again at the end.
	/// </summary>
	public void Init(float startDistance, float startX, float speedX = 0, TYPE valueType = TYPE.DEFAULT) {
		isSound = false;
		c_type = valueType;
		isDied = false;
		_startDistance = startDistance;
		_startX = startX;
		_speedX = speedX;

		x = startX;

		isPressUp = true;

		isFire = false;
		createWeapon = 1;
		moveY = 0;
		RenderResetRotation();

		// Mirroring follows the speedX argument. The marlin override of _speedX below does not
		// change this flip.
		if(speedX > 0) {
			vec3.x = -1;
			vec3.y = 1;
			vec3.z = 1;
			pnl.localScale = vec3;
		} else {
			pnl.localScale = Vector3.one;
		}

		// Marlins start below the view, at depth 600, and always move at 330 whatever speedX was
		// passed.
		if (c_type == MiniBoss.TYPE.RED_MARLIN || c_type == MiniBoss.TYPE.BLUE_MARLIN) {
			y = -150;
			z = 600;
			_speedX = 330;
		}

		RenderPosition();

		gameObject.SetActive(true);
		ani.Play("empty");

		switch(c_type) {
		case TYPE.DEFAULT:
			if (speedX > 0) {
				ResourceManager.GetInstance().GetBossSprite("MINIBOSS_001", ani, "normal");
			} else {
				ResourceManager.GetInstance().GetBossSprite("MINIBOSS_002", ani, "normal");
			}
			break;
		case TYPE.WHITE_ICE:
		case TYPE.WHITE_FLY:
			ResourceManager.GetInstance().GetBossSprite("MINIBOSS_003", ani, "normal");
			break;
		case TYPE.SEAGULL:
		case TYPE.SEAGULL_ATK:
		case TYPE.SEAGULL_WIND:
			ResourceManager.GetInstance().GetBossSprite("MINIBOSS_004", ani, "normal");
			break;
		case TYPE.BLUE_MARLIN:
			// Starting upward speed of the leap. RED_MARLIN uses 1300.
			moveY = 1000;
			ResourceManager.GetInstance().GetBossSprite("MINIBOSS_005", ani, "normal");
			break;
		case TYPE.RED_MARLIN:
			moveY = 1300;
			ResourceManager.GetInstance().GetBossSprite("MINIBOSS_006", ani, "normal");
			break;
		case TYPE.BLACK_DRAGON:
			ResourceManager.GetInstance().GetBossSprite("MINIBOSS_009", ani, "normal");
			break;
		case TYPE.RED_FROG:
			ResourceManager.GetInstance().GetBossSprite("MINIBOSS_007", ani, "normal");
			break;
		case TYPE.BLUE_FROG:
			ResourceManager.GetInstance().GetBossSprite("MINIBOSS_008", ani, "normal");
			break;
		}

		// The first shot can come 0.2 seconds after Init at the earliest.
		weaponTime = Time.time + 0.2f;

		// Picks level flight (0), rising (2) or falling (-2) with equal chance.
		if (c_type == TYPE.WHITE_FLY || c_type == TYPE.SEAGULL || c_type == TYPE.BLACK_DRAGON) {
			switch(Random.Range(0, 3)) {
			case 0:
				moveY = 0;
				break;
			case 1:
				moveY = 2;
				break;
			case 2:
				moveY = -2;
				break;
			}
		}

		bodyRot = 0;
		// The wind seagull falls steadily at 4.3 × 100 = 430 units per second, tilted 25 degrees.
		if(c_type == TYPE.SEAGULL_WIND) {
			moveY = -4.3f;
			bodyRot = 25;
		}
		RenderBodyRot();

		// Frogs start on the ground line at y 180.
		if(c_type == TYPE.RED_FROG || c_type == TYPE.BLUE_FROG) {
			y = 180;
			RenderPosition();
		}
	}

	/// <summary>
	/// The rotation is reset before each Rotate, so bodyRot is an absolute angle and does not add
	/// up frame to frame.
	/// </summary>
	void RenderBodyRot() {
		ani.transform.localRotation = Quaternion.identity;
		ani.transform.Rotate(Vector3.forward, bodyRot);
	}

	/// <summary>
	/// 이동
	/// </summary>
	public void MoveAndUpdate() {
		// Leaving the band -200..3000 hides the object and skips the rest of the update.
		if (x > 3000 || x < -200) {
			Hide();
			return;
		}

		_startDistance += _speedX * Time.smoothDeltaTime;
		x = (_startX - ((float)main.distance - _startDistance));
		
		switch(c_type) {
		case TYPE.RED_FROG:
		case TYPE.BLUE_FROG:
			// Simple ballistic jump with a gravity of 10000 per second squared.
			y += moveY * Time.smoothDeltaTime;
			moveY -= 10000 * Time.smoothDeltaTime;

			// 점프 다운
			if ((c_type == TYPE.RED_FROG && x < 400 && ani.CurrentClip.name == "normal") ||
			    (c_type == TYPE.BLUE_FROG && x < 900 && ani.CurrentClip.name == "normal")) {
				// The jump fires only while "normal" is playing. Once "up" starts it cannot fire
				// again. Red frogs wait until x < 400, blue ones until x < 900.
				moveY = 2500;
				ani.Play("up");
				ani.SetFPS(30);
				main.CreateFieldEffect("landing", x, y + 210);

				if(c_type == TYPE.BLUE_FROG) {
					SoundManager.GetInstance().clans_16_levi_bluefrog.PlaySound();
				}
				if (c_type == TYPE.RED_FROG) {
					SoundManager.GetInstance().clans_15_levi_redfrog.PlaySound();
				}
			}

			// 맵 월드 높이
			if(y <= 180) {
				// Checks lands 5, 3 and 1; even indices are skipped. tmpInt = -10 marks ground
				// under the frog. Ground is found when the frog is past the left edge with lands 0
				// and 1 at y 200, when it is right of land 5, or when body_left passes the first
				// such land whose y is 200. Any other land ends the loop without a floor.
				for (tmpInt = 5; tmpInt >= 0; tmpInt--) {
					if(tmpInt % 2 == 0) {
						continue;
					}

					if (x < 0 && main.lands[1].y == 200 && main.lands[0].y == 200) {
						tmpInt = -10;
						break;
					}

					if(tmpInt == 5) {
						if(x > main.lands[tmpInt].x) {
							tmpInt = -10;
							break;
						}
					}
					if(body_left > main.lands[tmpInt].x) {
						if(main.lands[tmpInt].y == 200) {
							tmpInt = -10;
						}
						break;
					}
				}

				// On ground the frog snaps to 180 and loses its downward speed. "down" starts once
				// "up" is within its last five frames.
				if(tmpInt == -10) {
					y = 180;
					if(moveY < 0) {
						moveY = 0;
					}

					if ( ani.CurrentClip != null && ani.CurrentClip.name == "up" && ani.GetCurrentFrame() >= ani.CurrentClip.frames.Length - 5) {
						ani.Play("down");
						ani.SetFPS(50);
					}
				} else {
					// Without ground the frog keeps falling below 180 and shows the jump pose.
					ani.Play("up");
					ani.SetFPS(30);
				}
			}
			
			CheckHitTest();
			RenderPosition();
			break;
        // Blue marlin leap. It grows at 0.4 scale per second while the upward speed decays to at
        // least 300. At y 270 it turns downward, moves to depth 0 and spins. Below -130 it
        // triggers the field boss splash and starts over.
        case TYPE.BLUE_MARLIN:
			y += moveY * Time.smoothDeltaTime;

			vec3 = pnl.localScale;
			vec3.x += 0.4f * Time.smoothDeltaTime;
			vec3.y = vec3.x;
			pnl.localScale = vec3;

			if (moveY > 0) {
				// 100 × dt × 10 is 1000 per second. At dt 0.02 that is 20.
				moveY -= 100 * Time.smoothDeltaTime * 10;
				if(moveY < 300) {
					moveY = 300;
				}
				if (y >= 270) {
					moveY = -300;
					z = 0;
					ani.Play("spin");
					ani.SetFPS(30);
				}
			} else {
				moveY -= 100 * Time.smoothDeltaTime * 10;
				if(moveY < -1000) {
					moveY = -1000;
				}

				if (y < -130) {
					main.bossManager.fieldBoss.ShowMarlinPong(x + 50);

					moveY = 1000;
					z = 600;
					ani.Play("normal");
					pnl.localScale = Vector3.one;

					SoundManager.GetInstance().clans_8_kraken_pongdown.PlaySound();
				}
			}

			CheckHitTest();
			RenderPosition();

			// Returns so the shared render, hit test and weapon code below are skipped.
			return;
        case TYPE.RED_MARLIN:
			y += moveY * Time.smoothDeltaTime;

			vec3 = pnl.localScale;
			vec3.x += 0.4f * Time.smoothDeltaTime;
			vec3.y = vec3.x;
			pnl.localScale = vec3;

			if (moveY > 0) {
				moveY -= 100 * Time.smoothDeltaTime * 10;
				if(moveY < 300) {
					moveY = 300;
				}
				// Red marlin peaks higher, at 450, and restarts at 1300.
				if (y >= 450) {
					moveY = -300;
					z = 0;
					ani.Play("spin");
					ani.SetFPS(30);
				}
			} else {
				moveY -= 100 * Time.smoothDeltaTime * 10;
				if(moveY < -1300) {
					moveY = -1300;
				}

				if (y < -130) {
					moveY = 1300;
					z = 600;
					ani.Play("normal");
					pnl.localScale = Vector3.one;
					main.bossManager.fieldBoss.ShowMarlinPong(x + 50);

					SoundManager.GetInstance().clans_8_kraken_pongdown.PlaySound();
				}
			}

			CheckHitTest();
			RenderPosition();
            return;
		case TYPE.WHITE_FLY:
		case TYPE.SEAGULL:
		case TYPE.BLACK_DRAGON:
			// Triggers when a leftward flier is under x 1100. A rightward one triggers past x 400,
			// or past x 300 if the player is below x 1200.
			if (((_speedX < 0) && (x < 1100)) || ((_speedX > 0) && (main.player.x >= 1200) && (x > 400)) || (_speedX > 0) && (main.player.x < 1200) && (x > 300)) {
				// The sound plays once per Init, picked by the direction of moveY.
				if(!isSound) {
					isSound = true;

					if (moveY > 0) {
						SoundManager.GetInstance().clans_3_seagulup.PlaySound();
					} else if (moveY < 0) {
						SoundManager.GetInstance().clans_5_seaguldown.PlaySound();
					} else {
						SoundManager.GetInstance().clans_4_seagul.PlaySound();
					}
				}
			}

			if (moveY != 0) {
				if(((_speedX < 0) && (x < 1100)) || ((_speedX > 0) && (main.player.x >= 1200) && (x > 400)) || (_speedX > 0) && (main.player.x < 1200) && (x > 300)) {
					y += moveY * Time.smoothDeltaTime * 100;
				}

				// Tilt rate is 40 degrees per second. For rightward fliers moveY is negated for
				// the test only and then restored, so the tilt mirrors the flip. The tilt keeps
				// turning before the trigger zone is reached, even though y does not move yet.
				tmpInt = -40;
				if(_speedX > 0) {
					moveY *= -1;
					tmpInt = 40;
				}

				if (moveY > 0) {
					bodyRot += tmpInt * Time.smoothDeltaTime;
				} else {
					bodyRot -= tmpInt * Time.smoothDeltaTime;
				}

				if(_speedX > 0) {
					moveY *= -1;
				}

				if(bodyRot > 25) {
					bodyRot = 25;
				}
				if(bodyRot < -25) {
					bodyRot = -25;
				}

				RenderBodyRot();
			}
			break;
		case TYPE.SEAGULL_WIND:
			y += moveY * Time.smoothDeltaTime * 100;
			break;
		}

		RenderPosition();
		CheckHitTest();

		// Only leftward movers of these three types shoot.
		switch(c_type) {
		case TYPE.DEFAULT:
        case TYPE.WHITE_ICE:
		case TYPE.SEAGULL_ATK:
			if (_speedX < 0) {
				CreateWeapon();
			}
			break;
		}
	}

	// 플레이어 와의 충돌 체크
	void CheckHitTest() {
		playerLastY = main.player.body_center_y;
		// A field-wide kill ends this enemy before any contact test.
		if(main.isAllKilling == true) {
			Die();
			return;
		}

		// 보스 중에 충돌하지 않음
		if (!main.bossManager.fieldBoss.IsHitTest()) {
			return;
		}

		if (!HitTest(main.player)) {
			return;
		}

		// A big player uses body index 1 during the test. It is reset to 0 afterwards.
		if(main.player.isBig == true) {
			main.player.SetBodyIndex(1);
		}

		// up press check
		if ((body_top < main.player.body_center_y || body_top < playerLastY) && c_type != TYPE.SEAGULL_WIND) {
			if (main.player.dy <= 0) {
				Press();
			}
		} else if ((body_bottom > main.player.body_center_y || body_bottom > playerLastY) && isPressUp && c_type != TYPE.SEAGULL_WIND) {
			if (main.player.dy > 0) {
				PressUpper();
			}
		} else if ((bool)main.itemStatusManager.isBombOn) {
			Die();
		} else if (main.player.bossshieldCount > 0) {
			main.itemStatusManager.StopBossshield();
			Die();
		} else if (main.player.defanceMonsterCount > 0) {
			main.player.defanceMonsterCount--;
			main.player.updateMonsterCount();
			Die();
		} else if (main.itemStatusManager.isShieldOn == true) {
			main.itemStatusManager.StopShield();
			Press();
		} else {
			GameData.number_TryPlayerDie++;
			main.player.Die();
		}


		main.player.SetBodyIndex(0);
	}

	// 플레이어가 보스물고기를 위에서 공격 (맞음)
	void Press() {
		if (main.player.isDash == false) {
			// Rests the player one unit above this body's top, keeping the player's own
			// center-to-bottom offset. A dashing player is not moved.
			main.player.y = body_top + (main.player.body_center_y - main.player.body_bottom) - 1;
			main.player.Press();
		}

		GameData.number_minibossDownpress++;

		if(main.m_runType == Main.RUNTYPE.CLANS) {
			// In clan mode the field boss press attack is added to the clan monster tally and
			// shown as a label.
			GameData.number_clans_monster += System.Convert.ToInt32(main.bossManager.fieldBoss.GetPressAtk());
			main.bossManager.CreatLabel(body_center_x, body_center_y, Mathf.RoundToInt(main.bossManager.fieldBoss.GetPressAtk()));
		}

		Die();
	}
	// 플레이어가 보스물고기를 아래에서 공격 (맞음)
	void PressUpper() {
		if (main.player.isDash == false) {
			// Mirror of Press: places the player one unit under this body's bottom.
			main.player.y = body_bottom + (main.player.body_center_y - main.player.body_top) + 1;
			main.player.PressUpper();
		}

		GameData.number_minibossUppress++;

		if (main.m_runType == Main.RUNTYPE.CLANS) {
			GameData.number_clans_monster += System.Convert.ToInt32(main.bossManager.fieldBoss.GetPressUpperAtk());
			main.bossManager.CreatLabel(body_center_x, body_center_y, Mathf.RoundToInt(main.bossManager.fieldBoss.GetPressUpperAtk()));
		}

		Die();
	}

	void CreateWeapon() {
		// At most two shots per Init, spaced 0.3 seconds apart.
		if (createWeapon > 2) {
			return;
		}

		if (Time.time > weaponTime) {
			// Each shot has a 50% chance to be an attack. After the first attack, isFire forces
			// plain items for the rest.
			if(!isFire && UnityEngine.Random.Range(0, 2) == 0) {
				switch(c_type) {
				case TYPE.SEAGULL_ATK:
					tmpItem = main.bossManager.GetBossItem();
					tmpItem.y = y - 50;

					if (createWeapon == 1) {
						tmpItem.SetShotRock((float)main.distance, x, dropSpeed1, shotSpeed);
					} else {
						tmpItem.SetShotRock((float)main.distance, x, shotSpeed, shotSpeed);
					}
					tmpItem.RenderPosition();
					tmpItem.gameObject.SetActive(true);
					isFire = true;
					break;
				default:
					// In the PRAU clan type an iceball replaces the fireball. Both are launched
					// with the same arguments.
					if(Main.GetInstance().m_runType == Main.RUNTYPE.CLANS && Main.GetInstance().bossManager.ui.GetClanType() == UIBoss.CLANTYPE.PRAU) {
						tmpIce = main.iceballFieldManager.GetNewObject();
						
						if (createWeapon == 1) {
							tmpIce.Init(x, (float)main.distance, false, dropSpeed1, 0, dropSpeed1, true);
						} else {
							tmpIce.Init(x, (float)main.distance, false, shotSpeed, 0, dropSpeed1, true);
						}
						tmpIce.rotation = 70;
						tmpIce.RenderRotation();
						tmpIce.dx = -350;
						tmpIce.y = y;
					} else {
						tmpFire = main.fireballFieldManager.GetNewObject();
						
						if (createWeapon == 1) {
							tmpFire.Init(x, (float)main.distance, false, dropSpeed1, 0, dropSpeed1, true);
						} else {
							tmpFire.Init(x, (float)main.distance, false, shotSpeed, 0, dropSpeed1, true);
						}
						tmpFire.rotation = 70;
						tmpFire.RenderRotation();
						tmpFire.dx = -350;
						tmpFire.y = y;
					}
					isFire = true;
					break;
				}
			} else {
				tmpItem = main.bossManager.GetBossItem();
				tmpItem.y = y - 50;
				
				if (createWeapon == 1) {
					tmpItem.ShotItem((float)main.distance, x, dropSpeed1, shotSpeed);
				} else {
					tmpItem.ShotItem((float)main.distance, x, shotSpeed, shotSpeed);
				}
				tmpItem.RenderPosition();
				tmpItem.gameObject.SetActive(true);
			}
			weaponTime = Time.time + 0.3f;
			createWeapon++;
		}
	}

	public void Die() {
		// isDied stops double scoring when several kill paths fire in one frame. Init clears it.
		if (isDied) {
			return;
		}
		isDied = true;

		// Clan mode only counts the kill and shows the pop, with no score or coin.
		if (main.m_runType == Main.RUNTYPE.CLANS) {
			GameData.number_KilledMonster++;
			
			main.CreateFieldEffect("pop", x + 50, y + 200);
			Hide();

			return;
		}

		// Base score of 50 plus the playing character's monster score ability.
		int tmp = 50;
		tmp += (int)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbility_monsterScoreAdd;
		GameData.AddScore(tmp);
		GameData.AddScoreRuneStoneBonus(tmp, "RSTA1");
		GameData.AddScoreRuneStoneBonus(tmp, "RSTA2");
		GameData.AddScoreRuneStoneBonus(tmp, "RSTA3");

		float bonus = PlayerInfo.GetInstance().GetBonusMonsterScoreScale();
		if (bonus > 1) {
			// Bonus is scale minus one times the score, e.g. scale 2.5 gives 1.5 x 50 extra
			// points.
			GameData.AddBonus((int)((bonus - 1) * tmp));
			main.CreateFieldLabel("+" + tmp, body_center_x, body_center_y, "*" + bonus);
			GameData.AddScoreRuneStoneBonus((int)((bonus - 1) * tmp), "RSTA1");
			GameData.AddScoreRuneStoneBonus((int)((bonus - 1) * tmp), "RSTA2");
			GameData.AddScoreRuneStoneBonus((int)((bonus - 1) * tmp), "RSTA3");
		} else {
			main.CreateFieldLabel("+" + tmp, body_center_x, body_center_y);
		}

		// The wing coin appears 20 units ahead of the player's right edge, not at the enemy.
		main.CreateFieldWingCoin(main.player.body_right + 20, body_center_y);

		GameData.number_KilledMonster++;
		main.CreateFieldEffect("pop", x + 50, y + 200);
		Hide();
	}

	public void Hide() {
		// Moves the object far off screen before deactivating it and clears isPlay.
		x = -2000;
		y = -2000;
		RenderPosition();
		gameObject.SetActive(false);
		isPlay = false;
		ani.Play("empty");
	}
}
