/*
 * Setup for rocks that bounce along or fly across the screen. Both start from the pickup setup,
 * then get a rock or snow sprite, scale 1.2 and a random starting spin.
 */
using UnityEngine;

public class Weapon0Rock : PlayerWeaponItem
{
	public Weapon0Rock()
	{
	}
	
	public void SetRock(float startDis, float startx, float speedY)
	{
        // 그냥 땅에 튕기는 돌
		SetItem(startDis, startx);
		
        m_type = TYPE.ROCK;
		sp.spriteName = "smallstone";
		
		if(PlayerInfo.GetInstance().isEventSnow)
		{
			sp.spriteName = "snow_boss";
		}
		sp.MakePixelPerfect();		

        scaleX = scaleY = 1.2f;
		
        rotation = Random.Range(0, 90);
        rotationSpeed = Random.Range(5, 10);
        // The spin speed is 5 to 9, with a random sign.
        rotationSpeed = Random.Range(0, 2) == 0 ? rotationSpeed : rotationSpeed * -1;
		
        dropSpeed = speedY;
		
		RenderRotation();
	    RenderScale();
    }
	
	public void SetShotRock(float startDis, float startx, float speedY, float speed = -500)
	{
        // 그냥 날라가는 돌
		SetRock(startDis, startx, speedY);
        // A shot rock spins at a fixed 10. MoveAndUpdate sets its direction from speedX.
        m_type = TYPE.SHOTROCK;
        rotationSpeed = 10;
		speedX = speed;
	}
}
