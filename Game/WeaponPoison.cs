/*
 * Setup and update for poison shots, dropping poison and poison pools. Shots and drops move
 * through the rock branch of MoveAndUpdate. A pool falls as poison2 until y < 200, then switches
 * to a landing sprite. It reuses dropPosEdit as a frame counter, and after the delay it shows its
 * effect, spawns a mace item and plays a sound.
 */
using UnityEngine;

public class WeaponPoison : WeaponMace
{
	public WeaponPoison()
	{
	}

	
	public void SetShotPoison(float startDis, float startx, float speedY, float speed = -500)
	{
		SetRock(startDis, startx, speedY);
		
		if(Options.staticPerformanceLevel == 3)
		{
			effPoisonShot.gameObject.SetActive(true);
		}
		
	    m_type = TYPE.POISONSHOT;
		sp.spriteName = "posison_shot";
        sp.MakePixelPerfect();
		vec3 = tranSp.localScale;
        // The shot scales its sprite by 1.8, where the drop version uses 2. POISONSHOT also tilts
        // with its fall speed, and DROPPOISON does not.
        vec3.x *= 1.8f;
        vec3.y *= 1.8f;
        tranSp.localScale = vec3;

        RenderResetRotation();
        if(tranSp != null)
		   tranSp.localRotation = Quaternion.identity;
        speedX = speed;
	}
	
	public void SetDropPoison(float startDis, float startx, float speedY, float speed = -500)
	{
		SetRock(startDis, startx, speedY);
		
		if(Options.staticPerformanceLevel == 3)
		{
			effPoisonShot.gameObject.SetActive(true);
		}
		
	    m_type = TYPE.DROPPOISON;
		sp.spriteName = "posison_shot";
        sp.MakePixelPerfect();
		vec3 = tranSp.localScale;
        vec3.x *= 2;
        vec3.y *= 2;
        tranSp.localScale = vec3;

        RenderResetRotation();
        if(tranSp != null)
		   tranSp.localRotation = Quaternion.identity;
        speedX = speed;
	}
	
	public void SetPoisonPool(float startDis, float startx, float speed = -500)
	{
		// The pool starts with no vertical speed, so only gravity from MoveAndUpdate pulls it
		// down.
		SetRock(startDis, startx, 0);
		
		m_type = TYPE.POISONPOOL;
		sp.spriteName = "poison2";
        sp.MakePixelPerfect();
		vec3 = tranSp.localScale;
        vec3.x *= 1.8f;
        vec3.y *= 1.8f;
        tranSp.localScale = vec3;

        RenderResetRotation();
        if(tranSp != null)
		   tranSp.localRotation = Quaternion.identity;
        speedX = speed;
	}
	
	protected void MoveUpdatePoisonPool()
	{
	    if (CheckAllKill())
	        return;

	    if (PlayerHitCheck(false, 1))
	        return;

        // The pool drifts at speedX until landing sets it to 0.
        _startDistance += speedX * Time.smoothDeltaTime;
        x = _startX - (main.distance - _startDistance);
		
		if(sp.spriteName == "poison2")
		{
		    y += dropSpeed * Time.smoothDeltaTime;
		}
		

		// Landing swaps the sprite, enlarges and lowers it, stops drift and starts the counter at
		// 0.
		if(y < 200 && sp.spriteName == "poison2")
		{
			y = 200;
			RenderResetRotation();
			sp.spriteName = "poison_land_0";
			sp.MakePixelPerfect();
			vec3 = tranSp.localScale;
	        vec3.x *= 2f;
	        vec3.y *= 2f;
	        tranSp.localScale = vec3;
			vec3 = tranSp.localPosition;
			vec3.y -= 40;
			tranSp.localPosition = vec3;
			speedX = 0;
			dropPosEdit = 0;
		}
		
		// The landing frame itself raises the counter to 1. The block below fires on the ninth
		// update, when the counter reaches 9, counting the landing frame.
		if(sp.spriteName == "poison_land_0" && dropPosEdit != -1)
		{
			dropPosEdit++;
		}
		
		if(dropPosEdit > 8)
		{
			if(Options.staticPerformanceLevel == 3)
			{
				// 포이즌풀에 이펙트를 2가지 종료로 보여줌
				if(Random.Range(0, 2) == 0)
				{	
					effPoisonPool.gameObject.SetActive(true);
					EffectManager.GetInstance().StartParticle(effPoisonPool);
				}
				else
				{	
					effPoisonPool2.gameObject.SetActive(true);
					EffectManager.GetInstance().StartParticle(effPoisonPool2);
				}
			}
			
			// -1 stops the counter and never passes > 8, so this block runs only once.
			dropPosEdit = -1;
			sp.spriteName = "poison_land";
			sp.MakePixelPerfect();
			vec3 = tranSp.localScale;
	        vec3.x *= 1.8f;
	        vec3.y *= 1.8f;
	        tranSp.localScale = vec3;
			vec3 = tranSp.localPosition;
			vec3.y -= 20;
			tranSp.localPosition = vec3;
            main.bossManager.fieldBoss.CreateMaceItem(x, y + 150);
			SoundManager.GetInstance().clans_10_kraken_pongup.PlaySound(true);
		}
		
		RenderPosition();
	}
}
