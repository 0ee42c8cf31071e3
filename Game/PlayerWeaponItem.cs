/*
 * Setup methods that turn this object into a starball or coin pickup. SetItem is the base that the
 * others call first. SetItemWithCoin turns it into a coin half the time in clan runs. The drop and
 * shot variants then change the type, scale and fall settings that MoveAndUpdate reads.
 */
using UnityEngine;

public class PlayerWeaponItem : BasePlayerWeapon
{
	public PlayerWeaponItem()
	{
	}

	/// <summary>
	/// SetDir does the aiming, and the WEAPON_BIG type is what selects the homing branch of
	/// MoveAndUpdate.
	/// </summary>
	public void SetDirBig(FieldObject valueTarget, string spName = "icon_bomb",  float scale = 1, int valueCol = 0)
	{
        SetDir(valueTarget, spName, scale, valueCol);

		m_type = TYPE.WEAPON_BIG;
	}
	


	public void SetItem(float startDis, float startx)
	{
        // Init runs before anything else, so every field set below overrides what Init left.
        Init();
		
		particle.gameObject.SetActive(false);
		m_type = TYPE.ITEM;
		checkUp = false;
		z = 0;
		
		if(PlayerInfo.GetInstance().isHalloween)
		{
			sp.spriteName = "icon_starball2";
			RenderResetRotation();
			tranSp.localRotation = Quaternion.identity;
		}
		else
		{
			sp.spriteName = "icon_starball";
		}

        sp.MakePixelPerfect();

        _startX = startx;
        _startDistance = startDis;
		
		scaleX = scaleY = 1.5f;
		RenderScale();	
	}
	
	public void SetItemWithCoin(float startDis, float startx)
	{
		SetItem(startDis, startx);
		
        // Random.Range(0, 2) returns 0 or 1, so clan runs give a coin half the time.
        if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS && Random.Range(0, 2) == 0)
        {
			m_type = TYPE.COIN;
		 	sp.spriteName = "Coin_53";
			sp.MakePixelPerfect();
       	}
	}
	
	public void SetDropItem(float valueStartDis, float valueStartX, int valueDropPosEdit = 30,int valueStartDrop = 1400)
	{
        // 아이템들을 비처럼 하늘에서 떨어짐.
		SetItemWithCoin(valueStartDis, valueStartX);

        // Coins become big coins at scale 2.4, and items become big items at scale 2.2. They start
        // falling once x < valueStartDrop and bounce up at 200.
        if (m_type == TYPE.COIN)
        {
			m_type = TYPE.DROPCOINBIG;
			scaleX = scaleY = 2.4f;
        }
        if (m_type == TYPE.ITEM)
        {
			m_type = TYPE.DROPITEMBIG;
			scaleX = scaleY = 2.2f;
		}
		
		RenderScale();
		
		dropPosEdit = valueDropPosEdit;
		startDrop = valueStartDrop;
		
        gravity = -50;
		dropUpSpeed = 200;
	}


    /// <summary>
    /// Returns the final type so the caller can tell whether a coin or an item was made.
    /// </summary>
    public BasePlayerWeapon.TYPE SetDropItemNormal(float valueStartDis, float valueStartX, int vlaueDropUpSpeed)
	{
        // 아이템들을 비처럼 하늘에서 떨어짐.
		SetItemWithCoin(valueStartDis, valueStartX);
		
		if(m_type == TYPE.COIN)
	        m_type = TYPE.DROPNORMALCOIN;
		if(m_type == TYPE.ITEM)
			m_type = TYPE.DROPNORMALITEM;
		
		dropUpSpeed = vlaueDropUpSpeed;
		dropPosEdit = 0;
		startDrop = 1400;
		
		gravity = -40f;
		
		return m_type;
	}
	
	public void ShotItem(float startDis, float startx, float drop = 0, float speed = -500)
	{
		SetItem(startDis, startx);

        m_type = TYPE.SHOTITEM;

        if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS && Random.Range(0, 2) == 0)
        {
			m_type = TYPE.SHOTCOIN;
		 	sp.spriteName = "Coin_53";
			sp.MakePixelPerfect();
       	}
		
		// By default the shot has no starting vertical speed and moves left at 500 per second.
		dropSpeed = drop;
		speedX = speed;
	}
}
