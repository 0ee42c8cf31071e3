/*
 * Customises boss projectiles and item drops per clan when the run type is CLANS. SetBigStone and
 * ShotRock call the base first, then restyle the shared _tmpBigstone or _tempItem that the base
 * prepared, so the base call has to come first. ShotFire and ShotItem instead choose between the
 * base path and a clan-specific launch, changing position or speed for PRAU, KRAKEN and LEVIATHAN.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class BossClansNewObject : BossClansAtkOutReturn
{
	protected override void SetBigStone()
	{
		base.SetBigStone();
	
		if(Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			return;
		}
		
		switch( Main.GetInstance().bossManager.ui.GetClanType() )
		{
		case UIBoss.CLANTYPE.PRAU:
			_tmpBigstone.ani.Play("boss_snow");
			break;
		case UIBoss.CLANTYPE.BAHAMUT:
			_tmpBigstone.ani.Play("Boss_Mace");
			break;
		}
	}
	protected override void ShotRock(int drop, [Optional, DefaultParameterValue(-0.01f)] float startX, [Optional, DefaultParameterValue(-500)] int speedX, [Optional, DefaultParameterValue(FieldBossManager.DIR.NONE)] FieldBossManager.DIR dirValue)
	{
		base.ShotRock(drop, startX, speedX, dirValue);

		if(Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			return;
		}

		switch( Main.GetInstance().bossManager.ui.GetClanType() )
		{
		case UIBoss.CLANTYPE.PRAU:
			_tempItem.sp.spriteName = "snow_boss";
			_tempItem.sp.MakePixelPerfect();
			break;
		case UIBoss.CLANTYPE.BAHAMUT:
			_tempItem.sp.spriteName = "Boss_Mace";
			_tempItem.sp.MakePixelPerfect();

			// The 1.2 scale is applied after MakePixelPerfect has sized the sprite; a 100 x 80
			// mace becomes 120 x 96.
			vec3 = _tempItem.sp.transform.localScale;
			vec3.x *= 1.2f;
			vec3.y *= 1.2f;
			_tempItem.sp.transform.localScale = vec3;
			break;
		}
	}

	protected override void ShotFire(int drop)
	{
		// 던지기
		if(Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			base.ShotFire(drop);
			return;
		}

		UIBoss.CLANTYPE clanType = Main.GetInstance().bossManager.ui.GetClanType();
		switch( clanType )
		{
		case UIBoss.CLANTYPE.PRAU:
			// PRAU iceballs start 50 units to the side the boss faces, with speed 2400 when facing
			// left and -500 otherwise.
			if(c_dir == FieldBossManager.DIR.LEFT)
			{
				_tmpIceball.Init( x - 50.0f, main.distance, true, drop, 0.0f, 2400, true );
			}
			else
			{
				_tmpIceball.Init( x + 50.0f, main.distance, true, drop, 0.0f, -500, true );
			}
			break;
		default:
			base.ShotFire(drop);
			break;
		}
	}

	// 쿠르켄 전용 발사
	protected void ShotKraken(int drop, [Optional, DefaultParameterValue(-0.01f)] float startX, [Optional, DefaultParameterValue(-500)] int speedX, [Optional, DefaultParameterValue(FieldBossManager.DIR.NONE)] FieldBossManager.DIR dirValue)
	{
		// -0.01 matches the default and means no start was given, so the boss x is used; an
		// explicit -0.01 is treated the same way.
		if (startX == -0.01f)
		{
			startX = x;
		}
		if (dirValue == FieldBossManager.DIR.NONE)
		{
			dirValue = c_dir;
		}

		// Launches 130 units right of startX with speed 3000 + speedX; the default -500 gives
		// 2500.
		_tempItem.SetShotKraken(main.distance, (startX + 130.0f), drop, 3000 + speedX);
	}

	protected override void ShotItem(int drop, [Optional, DefaultParameterValue(-0.01f)] float startX, [Optional, DefaultParameterValue(-500)] int speedX, [Optional, DefaultParameterValue(FieldBossManager.DIR.NONE)] FieldBossManager.DIR dirValue)
	{
		if(Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			base.ShotItem(drop, startX, speedX, dirValue);
			return;
		}

		switch( main.bossManager.ui.GetClanType() )
		{
		case UIBoss.CLANTYPE.KRAKEN:
			base.ShotItem(drop, startX + 260.0f, speedX, dirValue);
			break;
		case UIBoss.CLANTYPE.LEVIATHAN:
			// During fire attacks Leviathan ignores startX and launches from 100 units right of
			// the boss.
			if( _state == STATE.ATK_FIRE || _state == STATE.ATK_FIRE_CURVE )
			{
				base.ShotItem(drop, x + 100.0f, speedX, dirValue);
			}
			else
			{
				base.ShotItem(drop, startX, speedX, dirValue);
			}
			break;
		default:
			base.ShotItem(drop, startX, speedX, dirValue);
			break;
		}

	}

    protected override void CreateItem(int valueDrop, float valueY, float valueZ = 410)
    {
        base.CreateItem(valueDrop, valueY, valueZ);
    }

	// 기본 토탈 작업형
	protected void BaseShotItem(int drop, [Optional, DefaultParameterValue(-0.01f)] float startX, [Optional, DefaultParameterValue(-500)] int speedX, [Optional, DefaultParameterValue(FieldBossManager.DIR.NONE)] FieldBossManager.DIR dirValue)
	{
		// Calls the parent ShotItem directly, skipping this class's clan override.
		base.ShotItem(drop, startX, speedX, dirValue);
	}

	/// <summary>
    /// 메이스 코인 아이템 생성
	/// </summary>
	public void CreateMaceItem( float valueX, float valueY )
	{
		// Takes a pooled item from the boss manager, places it at (valueX, valueY), and spawns the
		// jump_start effect 220 units above it.
		_tempItem = main.bossManager.GetBossItem();
		_tempItem.SetItemWithCoin(this.main.distance, valueX);
		_tempItem.y = valueY;
		_tempItem.RenderPosition();
		_tempItem.gameObject.SetActive(true);

		main.CreateFieldEffect("jump_start", valueX, _tempItem.y + 220.0f);
	}
}
