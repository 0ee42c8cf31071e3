/*
 * Per-frame movement, collision and landing for every kind of boss-fight projectile and pickup in
 * this class chain. A setup method from the base classes first sets m_type, sprite, speeds and
 * gravity, and MoveAndUpdate then runs each frame and branches on m_type. Most branches place the
 * object on screen with x = _startX - (main.distance - _startDistance), so scrolling and the
 * object's own motion both move it. LandDrop handles the ground bounce for falling types.
 * Collected starballs are turned into homing shots at the boss through SetDir or SetDirBig.
 */
using UnityEngine;

public class PlayerWeapon : WeaponPoison
{
	string tmpStr;
	
	public PlayerWeapon()
	{
	}

	/// <summary>
	/// Reuses the pickup setup and then switches the type to MACE, so the object takes the mace
	/// path with a ground bounce. It starts falling at x &lt; 1400 under gravity -40 and bounces up
	/// at vlaueDropUpSpeed. The sprite stays the one SetItem chose.
	/// </summary>
	public void SetDropSnow(float valueStartDis, float valueStartX, int vlaueDropUpSpeed)
	{
        // 높이 떨어지는 눈덩이
		SetItem(valueStartDis, valueStartX);
		m_type = TYPE.MACE;
		dropUpSpeed = vlaueDropUpSpeed;
		dropPosEdit = 0;
		startDrop = 1400;
		gravity = -40f;
	}
	
	public void MoveAndUpdate()
	{
		// Anything this far outside the play area is hidden, and nothing else runs for it this
		// frame.
		if(x > 3000 || x < -2000 || y < -400)
		{
            Hide();
            return;
		}
		
		// Gravity builds up in dropSpeed for every type, scaled to 60 fps. At 60 fps, gravity -40
		// lowers dropSpeed by about 40 each frame. Types that never read dropSpeed ignore it.
		dropSpeed += gravity * 60f * Time.smoothDeltaTime;
		
		// LEGVOLT and POISONPOOL run their own update. Neither type appears in any later branch,
		// so nothing else moves them this frame.
		if(m_type == TYPE.LEGVOLT)
		{
			MoveUpdateKrakenLegVolt();
		}
		
		if(m_type == TYPE.POISONPOOL)
		{
			MoveUpdatePoisonPool();
		}
		
        if(m_type == TYPE.SPINMACE)
        {
            MoveUpdateWeaponSpinMace();
            return;
        }
		
        if(m_type == TYPE.ROCK || m_type == TYPE.SHOTROCK ||  m_type == TYPE.SHOTKRAKEN ||  m_type == TYPE.MACE ||  m_type == TYPE.DROPPOISON ||  m_type == TYPE.POISONSHOT)
		{
            // A true result from either check ends this frame's update before any movement or
            // rendering.
            if (CheckAllKill())
                return;

			if(PlayerHitCheck())
                return;
			
			if(m_type == TYPE.ROCK || m_type == TYPE.SHOTROCK)
			{
				// The spin direction follows the horizontal direction of travel. A leftward speedX
				// adds to rotation, and a rightward one subtracts.
				rotation += rotationSpeed * (speedX < 0 ? 1 : -1);
				RenderRotation();
			}
			
			if(m_type == TYPE.SHOTKRAKEN || m_type == TYPE.POISONSHOT)
			{
				// The tilt tracks vertical speed, so the shot noses down as gravity builds.
				rotation = dropSpeed * 0.05f;
				RenderRotation();
			}
				
			if(m_type == TYPE.ROCK)
			{
				y += dropSpeed * Time.smoothDeltaTime;
				// A ROCK also loses a fixed 10 per frame on top of gravity. This part does not
				// scale with frame time.
				dropSpeed -= 10;
			}
			
            if (m_type == TYPE.SHOTROCK || m_type == TYPE.SHOTKRAKEN || m_type == TYPE.DROPPOISON || m_type == TYPE.POISONSHOT)
			{
				// Horizontal motion goes into _startDistance, not x, because x is rebuilt from it
				// below.
				_startDistance += speedX * Time.smoothDeltaTime;
                y += dropSpeed * Time.smoothDeltaTime;
			}

            if (m_type == TYPE.MACE)
            {
                LandDrop();
            }
			
            // Example: _startX 1200, _startDistance 500, main.distance 700 gives x = 1200 - 200 =
            // 1000.
            x = _startX - (main.distance - _startDistance);
            RenderPosition();
		}
		
		
		if(m_type == TYPE.ITEM || m_type == TYPE.SHOTITEM ||  m_type == TYPE.SHOTCOIN ||  m_type == TYPE.COIN ||  m_type == TYPE.DROPITEMBIG ||  m_type == TYPE.DROPCOINBIG ||  m_type == TYPE.DROPNORMALITEM ||  m_type == TYPE.DROPNORMALCOIN)
		{
            // During an all-kill, only pickups showing these three sprites pop and vanish. Pickups
            // with other sprites carry on.
            if (main.isAllKilling == true)
            {
                if (sp.spriteName == "icon_starball" || sp.spriteName == "Coin_53" || sp.spriteName == "icon_starball2" )
                {
                    main.CreateFieldEffect("pop", x + 50, y + 200);
                    Hide();
                    return;
                }
            }				
			
			//충돌체크
			if(HitTest(main.player))
			{
                // Coins pay out and are hidden at once. Any other pickup falls through and becomes
                // a shot.
                if(m_type == TYPE.SHOTCOIN || m_type == TYPE.COIN || m_type == TYPE.DROPCOINBIG || m_type == TYPE.DROPNORMALCOIN)
                {
					SoundManager.GetInstance().clans_1_coin.PlaySound(false);
                    main.CreateFieldEffect("get", x, y + 210);
					
					if (m_type == TYPE.DROPCOINBIG)
					{
						SoundManager.GetInstance().coin_big_1.PlaySound(true);
						// A big coin pays 600 and a normal coin pays 300. Either way, the clan
						// money label is refreshed.
						GameData.AddClanMoeny(600);
						if(Options.staticPerformanceLevel == 3)
						{
							main.CreateFieldParticle(Particle3D.TYPE.WING_EFFECT, x, y, z);
						}		
					}
					else
					{
						SoundManager.GetInstance().coin5.PlaySound(true);
						GameData.AddClanMoeny(300);
					}
                    
					
					main.bossManager.ui.UpdateClanMoney();
                    
                    Hide();
                    return;
                }

                // A collected starball is not hidden. It is counted and then relaunched at the
                // boss.
                GameData.number_Startball++;

                if (PlayerInfo.GetInstance().isHalloween)
                {
                    UIManager.GetInstance().lblBigStarEvent.text = "*" + GameData.number_Startball;
                }
                main.CreateFieldEffect("jump_air", x, y + 250);
				SoundManager.GetInstance().starball.PlaySound(true);
				
                // When GetTarget returns null, the shot falls back to the field boss with collider
                // 0. Otherwise it uses the returned target with collider 1.
                targetObject = main.bossManager.GetTarget();

                tmpStr = "icon_starball";
                if (PlayerInfo.GetInstance().isHalloween)
                {
                    tmpStr = "icon_starball2";
                }

				// Big items fly at scale 2.1 and others at 1.5. SetDirBig changes m_type to
				// WEAPON_BIG, so the type checks below see the new type in this same call.
				if(m_type == TYPE.DROPITEMBIG)
				{
					if (targetObject == null)
						SetDirBig(main.bossManager.fieldBoss, tmpStr, 2.1f, 0);
					else
						SetDirBig(targetObject,  tmpStr, 2.1f, 1);
				}
				else
				{
					if (targetObject == null)
						SetDir(main.bossManager.fieldBoss, tmpStr, 1.5f, 0);
					else
						SetDir(targetObject,  tmpStr, 1.5f, 1);
				}
	
			}
			
			// Shot pickups fly on their own speeds and spin a fixed 10 per frame.
			if(m_type == TYPE.SHOTITEM || m_type == TYPE.SHOTCOIN)
			{
                _startDistance += speedX * Time.smoothDeltaTime;
				y += dropSpeed * Time.smoothDeltaTime;
				rotation += 10 * (speedX < 0 ? 1 : -1);
				RenderRotation();
			}

                        
            if (m_type == TYPE.DROPCOINBIG || m_type == TYPE.DROPITEMBIG || m_type == TYPE.DROPNORMALCOIN || m_type == TYPE.DROPNORMALITEM)
			{
				LandDrop();
			}
		
            x = _startX - (main.distance - _startDistance);
            RenderPosition();
		}
		
		//레이저와 볼트에 관련된 행동
		if(m_type == TYPE.WEAPON0 || m_type == TYPE.WEAPON_BIG)
		{
            // This only applies while the Leviathan clan boss is in step 4 of its dash. GetDegreeX
            // picks collider 4 or 3. Otherwise targetColIdx keeps its earlier value, since it is a
            // field.
            if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS &&
				Main.GetInstance().bossManager.ui.GetClanType() == UIBoss.CLANTYPE.LEVIATHAN &&
				Main.GetInstance().bossManager.fieldBoss.GetState() == BossChamp.STATE.ATK_DASH &&
			    Main.GetInstance().bossManager.fieldBoss.GetStep() == 4)
			{
				if(Main.GetInstance().bossManager.fieldBoss.GetDegreeX() == 0)
				{
					targetColIdx = 4;
				}
				else
				{
					targetColIdx = 3;
				}
			}
			
			//머리를 콜라이더에 연결
			if(targetColIdx != 0)
			{
                // The target is briefly switched to that collider so the hit test and the body
                // center use it. It is reset to 0 after rendering.
                targetObject.SetBodyIndex(targetColIdx);
			}
            //충돌체크
			if (HitTest(targetObject))
			{
                // Bomb gets false only when the boss is in autoShot and the sprite is icon_bomb or
                // snow.
                Bomb(!((sp.spriteName == "icon_bomb" || sp.spriteName == "snow") && main.bossManager.autoShot));
				return;
			}
			
			//움직이기
			dx = targetObject.body_center_x;
			dy = targetObject.body_center_y;
			
            // Each axis steps 80 * frame time, signed toward the target.
            degreeX = degreeY = 80 * Time.smoothDeltaTime;
			
			
			degreeX *= dx > x ? 1 : -1;
			degreeY *= dy > y ? 1 : -1;
			
			// y moves along the straight line to the target: the horizontal step times the slope
			// (dy - y) / (dx - x). Example: x 100, y 0, target (300, 100), step 10 gives y += 10 /
			// 200 * 100 = 5. When dx equals x, the division yields NaN or infinity, which the next
			// check resets to 0.
			y = (speedX * degreeX / (dx - x) * (dy - y)) + y;
			
			
            if (double.IsNaN(y) || double.IsInfinity(y))
			{
            y = 0;
			}

            x += speedX * degreeX;
			
			// 스프라이트 회전시키기
			if(sp.spriteName == "bullet")
			{
				// A bullet tilts by the vertical gap left to the target. Other sprites keep
				// spinning against the boss's dirNum.
				rotation = 0;
	            tranSp.localRotation = Quaternion.identity;
				tranSp.Rotate(Vector3.forward, (dy - y) * 0.1f);
			}
			else
			{
				spRotation -= 10 * Main.GetInstance().bossManager.fieldBoss.dirNum;
				if(tranSp != null)
				{
					tranSp.localRotation = _spRotation;
					tranSp.Rotate(Vector3.forward, spRotation);
				}
			}

            //렌더
            RenderRotation();
            RenderPosition();
			
			//머리를 콜라이더에서 풀어줌
			if(targetColIdx != 0)
			{
                targetObject.SetBodyIndex(0);
			}
			
            // The dash-step collider is applied again after the reset. While the condition holds,
            // the target keeps collider 3 or 4 between frames.
            if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS &&
				Main.GetInstance().bossManager.ui.GetClanType() == UIBoss.CLANTYPE.LEVIATHAN &&
				Main.GetInstance().bossManager.fieldBoss.GetState() == BossChamp.STATE.ATK_DASH &&
			    Main.GetInstance().bossManager.fieldBoss.GetStep() == 4)
			{
				if(Main.GetInstance().bossManager.fieldBoss.GetDegreeX() == 0)
				{
					targetColIdx = 4;
				}
				else
				{
					targetColIdx = 3;
				}
				//머리를 콜라이더에 연결
                targetObject.SetBodyIndex(targetColIdx);
			}

		}
	}
	
	/// <summary>
	/// Falling and landing only happen once x is left of startDrop. The ground level is the front
	/// land's y - 30 + dropPosEdit. With both flags false, the first contact bounces up at
	/// dropUpSpeed, plays effects and may spawn a mace item. The second contact sets isCheck2. From
	/// then on the object stays clamped to the ground with no more bounces.
	/// </summary>
	void LandDrop()
	{
		if(x < startDrop)
		{
            y += dropSpeed * Time.smoothDeltaTime;
			
			//제일 앞에 지형의 중앙위치에서 체크함
			if(y < main.lands[0].y - 30 + dropPosEdit)
			{
                y = main.lands[0].y - 30 + dropPosEdit;
                if (!isBrokenLand && !isCheck2)
				{
					isBrokenLand = true;
                    dropSpeed = dropUpSpeed;
					main.CreateFieldEffect("jump", x, y + 190);
					
					if (isCreateItem == true)
					{
                        main.bossManager.fieldBoss.CreateMaceItem(x + 50, 400);
					}
					
					if(m_type == TYPE.MACE)
					{
						SoundManager.GetInstance().clans_21_baha_maceland.PlaySound(true);
					}
					
					if(m_type == TYPE.DROPITEMBIG || m_type == TYPE.DROPNORMALITEM || m_type == TYPE.ITEM || m_type == TYPE.SHOTITEM)
					{
						SoundManager.GetInstance().starball.PlaySound(true);
					}
					
					if(m_type == TYPE.DROPCOINBIG || m_type == TYPE.DROPNORMALCOIN || m_type == TYPE.COIN || m_type == TYPE.SHOTCOIN)
					{
						SoundManager.GetInstance().clans_1_coin.PlaySound(false);
					}
				}
                else if (!isCheck2)
                {
					isCheck2 = true;
                }
			}

		}		
	}

}
