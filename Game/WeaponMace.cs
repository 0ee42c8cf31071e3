/*
 * Setup and update for maces. SetSpinMace builds a mace, screw and chain that rotate around a
 * pivot. SetMace and SetDropMace make a falling mace that MoveAndUpdate lands through LandDrop.
 * MoveUpdateWeaponSpinMace hit-tests the spinning mace, then scrolls and rotates it each frame.
 */
using UnityEngine;

public class WeaponMace : WeaponKrakenLeg
{
	public WeaponMace()
	{
	}
	

	
	public void SetSpinMace(float valueStartDis, float valueStartX, float valueRotSpeed)
	{
        // 스핀메이스
		SetItem(valueStartDis, valueStartX);
		
        m_type = TYPE.SPINMACE;
        rotationSpeed = valueRotSpeed;
		
		sp.spriteName = "Boss_Mace";
        sp.MakePixelPerfect();
		
		
		sp1.spriteName = "Boss_Screw";
        sp1.MakePixelPerfect();
		
		sp2.spriteName = "Boss_Chain";
        sp2.MakePixelPerfect();
		
		vec3 = sp.transform.localPosition;
		// Offsetting the head by -112 makes it swing around the object's origin as rotation
		// changes.
		vec3.x = -112;
		sp.transform.localPosition = vec3;
		sp1.gameObject.SetActive(true);
        sp2.gameObject.SetActive(true);
		
        scaleX = scaleY = 1.5f;
        RenderScale();
        rotation = -90;
        RenderRotation();
		SoundManager.GetInstance().clans_22_baga_macespin.PlaySound(true);
	}
	
	public void SetMace(float valueStartDis, float valueStartX, bool valueItem = false, int valueStartDrop = 1400)
	{
        // 메이스
		SetItem(valueStartDis, valueStartX);
		
        m_type = TYPE.MACE;
		isCreateItem = valueItem;
		sp.spriteName = "Boss_Mace";
        sp.MakePixelPerfect();
        scaleX = scaleY = 1.7f;
        RenderScale();
		
		RenderResetRotation();
		sp.transform.localRotation = Quaternion.identity;
		
        gravity = -50;
		
		startDrop = valueStartDrop;
	}
	
	public void SetDropMace(float valueStartDis, float valueStartX, int valueDropPosEdit = 30,int valueStartDrop = 1400)
	{
        // 높이 떨어지는 메이스
		SetMace(valueStartDis, valueStartX, false, valueStartDrop);
		
        // The drop mace gets an extra 1.3 on top of the 1.7 scale.
        scaleX = scaleY = 1.7f;
        RenderScale();
		
		vec3 = sp.transform.localScale;
        vec3.x *= 1.3f;
        vec3.y *= 1.3f;
        sp.transform.localScale = vec3;
		
		dropPosEdit = valueDropPosEdit;
		
		dropUpSpeed = 200;
		SoundManager.GetInstance().clans_20_baha_macedown.PlaySound(true);
	}
	
	protected void MoveUpdateWeaponSpinMace()
	{
        if (CheckAllKill())
            return;

        // The collider follows the spin direction: 3 when spinning negative, 2 when positive.
        if (rotationSpeed < 0)
        {
            SetBodyIndex(3);
        }
        else
        {
            SetBodyIndex(2);
        }

        if (PlayerHitCheck(false, 1))
        {
            SetBodyIndex(0);
            return;
        }
        SetBodyIndex(0);

        x = _startX - (main.distance - _startDistance);
        RenderPosition();
		
        // This rotation is scaled by frame time, so rotationSpeed is in degrees per second. The
        // screw is turned the opposite way.
        rotation += rotationSpeed * Time.smoothDeltaTime;
        RenderRotation();
		
		
		sp1.transform.localRotation = Quaternion.identity;
        sp1.transform.Rotate(Vector3.forward, 360 - rotation);
	}
}
