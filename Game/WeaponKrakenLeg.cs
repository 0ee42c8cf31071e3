/*
 * Setup and update for kraken shots and leg-volt hazards. SetLegVolt places a hidden leg past a
 * land tile chosen by main.landOdd and shows only a warning effect. MoveUpdateKrakenLegVolt waits
 * until the leg scrolls to x < 1000. Once, it then reveals the sprite, lowers two land tiles and
 * plays a sound. The leg rises to its final height and checks the player each frame against
 * collider 1.
 */
using UnityEngine;

public class WeaponKrakenLeg : Weapon0Rock
{
	public WeaponKrakenLeg()
	{
	}

	public void SetShotKraken(float startDis, float startx, float speedY, float speed = -500)
	{
		SetRock(startDis, startx, speedY);
		
		if(Options.staticPerformanceLevel == 3)
		{
			particle2.gameObject.SetActive(true);
		}
	    m_type = TYPE.SHOTKRAKEN;
		sp.spriteName = "krakenBall";
        sp.MakePixelPerfect();
		// Doubles whatever local scale the sprite already has.
		vec3 = tranSp.localScale;
        vec3.x *= 2;
        vec3.y *= 2;
        tranSp.localScale = vec3;

        RenderResetRotation();
        if(tranSp != null)
		   tranSp.localRotation = Quaternion.identity;
        speedX = speed;
	}

	public void SetLegVolt(int posAdd = 0, bool valueCreateItem = false)
	{
		// The parity saved here chooses tile 18 or 19 as the anchor.
		isCheck2 = main.landOdd;
        posAdd *= 2;
		if(isCheck2)
		{
       		// posAdd is doubled, then the x offset is 79 * (2 + posAdd). For example, posAdd 1
       		// gives 79 * 4 = 316 past the tile.
       		SetRock(main.distance, main.lands[18].x + 79 * (2 + posAdd) , 0);
		}
		else
		{
           SetRock(main.distance, main.lands[19].x + 79 * (2 + posAdd), 0);
		}
		isCreateItem = valueCreateItem;

        m_type = TYPE.LEGVOLT;
        sp.spriteName = "legvolt";
        sp.MakePixelPerfect();
        // The leg sprite stays hidden until it emerges; only the warning effect is visible.
        sp.gameObject.SetActive(false);
		
		effLegVolt.gameObject.SetActive(true);
		EffectManager.GetInstance().StartParticle(effLegVolt);
		vec3 = effLegVolt.transform.localPosition;
		vec3.y = 0;
		effLegVolt.transform.localPosition = vec3;

        isBrokenLand = false;
        y = 120;
		if(tranSp != null)
		   tranSp.localRotation = Quaternion.identity;

        RenderResetRotation();
	}
	
	/// <summary>
	/// Same as SetLegVolt, but the effect sits 200 higher and the object sits lower, at y -100.
	/// </summary>
	public void SetLegVoltBottom(int posAdd = 0, bool valueCreateItem = false)
	{
		SetLegVolt(posAdd, valueCreateItem);
		vec3 = effLegVolt.transform.localPosition;
        vec3.y = 200;
		effLegVolt.transform.localPosition = vec3;
		
        y = -100;
        RenderResetRotation();
	}

	
	protected void MoveUpdateKrakenLegVolt()
	{
	    if (CheckAllKill())
	        return;

        x = _startX - (main.distance - _startDistance);
        RenderPosition();
	
		// isBrokenLand guards this block, so it runs once.
		if(!isBrokenLand && x < 1000)
		{
			isBrokenLand = true;
	        sp.gameObject.SetActive(true);
			vec3 = tranSp.localScale;
			vec3.x *= 2.6f;
			vec3.y *= 2.6f;
	        tranSp.localScale = vec3;
			vec3 = tranSp.localPosition;
			vec3.y = -300f;
			tranSp.localPosition = vec3;
			tranSp.localRotation = Quaternion.identity;
	        tranSp.Rotate(Vector3.forward, -90);
		
			EffectManager.GetInstance().StopParticle(effLegVolt);
			effLegVolt.gameObject.SetActive(false);

			// Which two land tiles drop depends on the same parity that chose the anchor tile.
			if(main.landOdd == true)
			{
				main.bossManager.ui.LandDown(14, false);
				main.bossManager.ui.LandDown(13, false);
			}
			else
			{
				main.bossManager.ui.LandDown(15, false);
				main.bossManager.ui.LandDown(14, false);
			}
			
			// A leviathan leg also sends out a poison wave 150 left of itself.
			if(sp.spriteName == "leviathan_leg")
			{
                Main.GetInstance().bossManager.fieldBoss.ShowPoisonWavePong(x - 150, 30);

				SoundManager.GetInstance().clans_18_levi_legvolt.PlaySound(true);
			}
			else
			{
				SoundManager.GetInstance().clans_9_kraken_legvolt.PlaySound(true);
			}
			
			
		}
		
		if(isBrokenLand)
		{
			// The leg rises 1300 per second and stops at 50. From -300, that takes about 0.27 s.
			vec3 = tranSp.localPosition;
			vec3.y += 1300f * Time.smoothDeltaTime;
			
			if(vec3.y >= 50)
				vec3.y = 50;
			
			tranSp.localPosition = vec3;

            // The hit test runs against collider 1, and the index goes back to 0 on both paths.
            SetBodyIndex(1);
            if (PlayerHitCheck(false, 0))
            {
            SetBodyIndex(0);
                return;
            }
            SetBodyIndex(0);

		}
	}
}
