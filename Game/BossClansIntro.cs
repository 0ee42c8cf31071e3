/*
 * Drives the entrance, appearance and exit motion of the KRAKEN and LEVIATHAN clan bosses when the
 * run type is CLANS. Each public entry point checks the run type, then dispatches on the clan type
 * to a per-boss routine. Other run types or clan types leave the caller's values alone or return
 * false, so the caller keeps its own path. The Set methods seed position, speed and step values
 * once. The Do and View methods then advance one step per call, scaled by Time.smoothDeltaTime,
 * through the caller's ref variables and the shared x, y, introStep and basePosY fields.
 */
using UnityEngine;

public class BossClansIntro : BossClansEffects
{
	/// <summary>
    /// 클랜보스 인트로 초기 세팅
	/// </summary>
	public void SetIntroClans( ref float bossIntroSpeed )
	{
		// 보스 체력 ㄴㅏ오게 하기(연출용)
		vec3 = hpSlider.transform.localPosition;
		// This runs before the CLANS check, so every run type gets the slider at y = -170; the
		// KRAKEN and LEVIATHAN setups later raise it to 270 or 150.
		vec3.y = -170;
		hpSlider.transform.localPosition = vec3;

		if(main.m_runType != Main.RUNTYPE.CLANS)
		{
			return;
		}

		// Any other clan type leaves bossIntroSpeed as the caller passed it.
		switch( mgr.ui.GetClanType() )
		{
		case UIBoss.CLANTYPE.KRAKEN: // 클랜보스인트로 세팅 - 쿠르켄
			SetIntroKraken( ref bossIntroSpeed );
			break;
		case UIBoss.CLANTYPE.LEVIATHAN: // 클랜보스인트로 세팅 - 리바이아당
			SetIntroLeviathan( ref bossIntroSpeed );
			break;
		}
	}

	/// <summary>
    /// 클랜보스 인트로
	/// </summary>
	public bool DoIntroClans( ref float speed )
	{
		if(main.m_runType != Main.RUNTYPE.CLANS)
		{
			return false;
		}

		// True means a clan intro moved the boss this call; false tells the caller that no clan
		// intro handled it.
		switch( mgr.ui.GetClanType() )
		{
		case UIBoss.CLANTYPE.KRAKEN: // 클랜보스인트로 적용 - 쿠르켄
			DoIntroKraken( ref speed );
			return true;
		case UIBoss.CLANTYPE.LEVIATHAN: // 클랜보스인트로 적용 - 리바이아당
			DoIntroLeviathan( ref speed ); 
			return true;
		default:
			return false;
		}
	}


	// 등장 관련
	/// <summary>
    /// 클랜보스 등장 세팅
	/// </summary>
	public void SetViewClans( ref int bossDirX, ref float bossDirY, ref float introDegree )
	{
		if( Main.GetInstance().m_runType != Main.RUNTYPE.CLANS )
		{
			return;
		}

		switch(Main.GetInstance().bossManager.ui.GetClanType())
		{
		case UIBoss.CLANTYPE.KRAKEN: // 클랜보스 등장세팅 - 쿠르켄
			SetStartViewKraken( ref bossDirX, ref bossDirY, ref introDegree );
			break;
		case UIBoss.CLANTYPE.LEVIATHAN: // 클랜보스 등장세팅 - 리바이아탄
			SetStartViewLeviathan( ref bossDirX, ref bossDirY, ref introDegree );
			break;
		}
	}

	/// <summary>
    /// 클랜보스 등장 수치 변경
	/// </summary>
	public bool ViewClans( ref float bossDirY, ref bool isCheck, ref float introDegree )
	{
		if(main.m_runType != Main.RUNTYPE.CLANS)
		{
			return false;
		}

		switch( mgr.ui.GetClanType() )
		{
		case UIBoss.CLANTYPE.KRAKEN: // 클랜보스 등장 던지기 - 쿠르켄
			DoStartViewKraken( ref bossDirY, ref isCheck, ref introDegree );
			return true;
		case UIBoss.CLANTYPE.LEVIATHAN: // 클랜보스 등장 던지기 - 리바이아탄
			DoStartViewLeviathan( ref bossDirY, ref isCheck, ref introDegree );
			return true;
		default:
			return false;
		}
	}

	// 쿠르켄----
	/// <summary>
    /// 클랜보스 인트로 세팅
	/// </summary>
	protected void SetIntroKraken( ref float bossIntroSpeed )
	{
		// Speed is negative because DoIntroKraken subtracts speed * dt from x and y, so -500 moves
		// the boss right and up by 500 units per second at first.
		bossIntroSpeed = -500.0f;

		mgr.BOSSBASEX = 100;
		// With BOSSBASEX 100 the boss starts at (-100, -350), and DoIntroKraken brings it to (100,
		// -125).
		x = mgr.BOSSBASEX - 200;
		y = -350.0f;

		z = 400.0f;

		colorR = colorG = colorB = colorA = 1.0f;
		scaleX = scaleY = 1.0f;

		RenderPosition();
		RenderScale();
		RenderColor(false);

		// 보스 체력 보이기
		vec3 = hpSlider.transform.localPosition;
		vec3.y = 270;
		hpSlider.transform.localPosition = vec3;
	}

	/// <summary>
    /// 클랜보스 인트로 던지기
	/// </summary>
	public void DoIntroKraken( ref float speed )
	{
		// 던지기
		if(speed < -50.0f)
		{
			// Eases by 10 per call toward a floor of -50. From -500 it takes 45 calls, after which
			// the boss keeps moving at 50 units per second.
			speed = speed + 10.0f;
		}

		if(y < -125.0f)
		{
			// Subtracting a negative speed raises y; for example, speed -500 with dt 0.02 adds 10.
			y = y - (speed * Time.smoothDeltaTime);
		}

		if(x < mgr.BOSSBASEX)
		{
			x = x - (speed * Time.smoothDeltaTime);
		}

		// These clamps stop each axis on its target independently, so one axis can finish before
		// the other without overshooting.
		if(y > -125.0f)
		{
			y = -125.0f;
		}
		if(x > mgr.BOSSBASEX)
		{
			x = mgr.BOSSBASEX;
		}

		RenderPosition();
	}

	/// <summary>
    /// 클랜보스 등장 세팅
	/// </summary>
	protected void SetStartViewKraken( ref int bossDirX, ref float bossDirY, ref float introDegree )
	{
		// introDegree is used as a vertical velocity here: DoStartViewKraken adds introDegree * dt
		// to y.
		introStep = 0;
		introDegree = -500.0f;

		x = bossDirX = mgr.BOSSBASEX;
		basePosY = bossDirY = -180.0f;

		y = -125.0f;
		isLandDown = true;

		RenderPosition();

		ShowSeaWave( true );

		SoundManager.GetInstance().clans_10_kraken_pongup.PlaySound( false, false);
	}

	/// <summary>
    /// 클랜보스 등장 던지기
	/// </summary>
	protected void DoStartViewKraken( ref float bossDirY, ref bool isCheck, ref float introDegree )
	{
		// Cleared on each call so that only a call that lands on the final target reports true.
		isCheck = false;

		switch(introStep)
		{
		case 0:	// 위 방향
		// Step 0 starts at -500 and rises by 10 per call to -100, so y falls from -125 until it
		// passes bossDirY -180 and is snapped there.
		if(introDegree < -100.0f)
		{
			introDegree = introDegree + 10.0f;
		}
		
		y = y + (introDegree * Time.smoothDeltaTime);

		if(bossDirY > y)
		{
			y = bossDirY;
			
			introStep = 1;
			// Step 1 uses velocity 2000, easing by 200 per call to 1000, and aims at 120, so y
			// climbs from -180 to 120.
			introDegree = 2000.0f;
			
			basePosY = bossDirY = 120.0f;
		}
		
		break;
	case 1: // 아래 방향
		if(introDegree > 1000.0f)
		{
			introDegree = introDegree - 200.0f;
		}
		
		y = y + (introDegree * Time.smoothDeltaTime);
		
		// Once y passes 120 it is snapped there and isCheck becomes true; later calls keep
		// snapping and report true again.
		if(bossDirY < y)
		{
			y = bossDirY;
			isCheck = true;
			}
			break;
		}
	}


	// 리바이아탄----
	/// <summary>
    /// 클랜보스 인트로 세팅
	/// </summary>
	protected void SetIntroLeviathan( ref float bossIntroSpeed )
	{
        // 기본 포지션으로 이동
        AniPlay (ANI_FRONT_IDLE, false);

		// Leviathan launches faster than Kraken (-800 against -500), starting at (700, -350) and
		// aiming at (900, 200).
		bossIntroSpeed = -800.0f;

		mgr.BOSSBASEX = 900;
		x = mgr.BOSSBASEX - 200;
		y = -350.0f;

		z = 1000.0f;

		colorR = colorG = colorB = colorA = 1.0f;
		scaleX = scaleY = 1.0f;

		RenderPosition();
		RenderScale();
		RenderColor(false);

		// 보스 체력 보이기
		vec3 = hpSlider.transform.localPosition;
		vec3.y = 150;
		hpSlider.transform.localPosition = vec3;
	}

    public bool DoIntroLeviathan(ref float speed)
    {
        // 던지기
        if (speed < -50.0f)
        {
            speed = speed + 10.0f;
        }

        if (y < 200.0f)
        {
            y = y - (speed * Time.smoothDeltaTime);
        }

        if (x < mgr.BOSSBASEX)
        {
            x = x - (speed * Time.smoothDeltaTime);
        }

        if (y > 200.0f)
        {
            y = 200.0f;
        }
        if (x > mgr.BOSSBASEX)
        {
            x = mgr.BOSSBASEX;
        }

        RenderPosition();
		// The exact float comparison can succeed because the clamps above set x and y to the
		// target values themselves.
		if( x == mgr.BOSSBASEX && y == 200.0f )
		{
			return true;
		}
		return false;
    }
    

	/// <summary>
    /// 클랜보스 등장 세팅
	/// </summary>
	protected void SetStartViewLeviathan( ref int bossDirX, ref float bossDirY, ref float introDegree )
	{
		y = 200.0f;
		z = 1000.0f;
		RenderPosition();

		introDegree = -500.0f;
		// Starts at y 200, the intro end point. Step 0 then drops y to 150, and step 1 raises it
		// to 400.
		SetViewLeviathanRightBaseY( ref bossDirY );
	}

	/// <summary>
	/// 클랜보스 등장 세팅 - 
	/// </summary>
	protected void SetViewLeviathanRightBaseY( ref float bossDirY )
	{
		introStep = 0;

		x = mgr.BOSSBASEX;
		basePosY = bossDirY = 150.0f;

		ShowPoisonWavePong( x, 15.0f );
		ShowPoisonWavePong( x, 25.0f );

		SoundManager.GetInstance().clans_19_levi_pongdown.PlaySound( false, false);
	}

	/// <summary>
    /// 클랜보스 등장 던지기
	/// </summary>
	protected void DoStartViewLeviathan( ref float bossDirY, ref bool isCheck, ref float introDegree )
	{
		isCheck = false;

		switch(introStep)
		{
		case 0:	// 위 방향
		if(introDegree < -100.0f)
		{
			introDegree = introDegree + 10.0f;
		}
		
		y = y + (introDegree * Time.smoothDeltaTime);
		
		if(bossDirY > y)
		{
			y = bossDirY;
			
			introStep = 1;
			introDegree = 2000.0f;
			
			basePosY = bossDirY = 400.0f;
		}
		
		break;
	case 1: // 아래 방향
		if(introDegree > 1000.0f)
		{
			introDegree = introDegree - 200.0f;
		}
		
		y = y + (introDegree * Time.smoothDeltaTime);
		
		if(bossDirY < y)
		{
			y = bossDirY;
			isCheck = true;
			}
			break;
		}
	}


	
	// 퇴장----
	public override void Hide( ref float bossDirY )
	{
		// The base Hide runs first, and the clan branches then override bossDirY and position.
		base.Hide( ref bossDirY );

		if(main.m_runType != Main.RUNTYPE.CLANS)
		{
			return;
		}

		switch( mgr.ui.GetClanType() )
		{
		case UIBoss.CLANTYPE.KRAKEN:
			// The target is 500 below basePosY; after a finished Kraken appearance, basePosY 120
			// gives -380.
			bossDirY = basePosY - 500.0f;
			ShowSeaWave( true );
			break;
		case UIBoss.CLANTYPE.LEVIATHAN:
			bossDirY = basePosY - 500.0f;
			ShowSeaWave( true );
			// Leviathan also snaps to y 350 and clears its rotation and panel offsets before
			// sinking.
			y = 350;
			RenderPosition();

			ResetRotation();
			pnlRot.localRotation = Quaternion.identity;
			pnlRot.localPosition = Vector3.zero;
			pnl.localPosition = Vector3.zero;
			break;
		}
	}

	/// <summary>
	/// Moves y 15 units per call toward bossDirY and clamps it there: down for the two sea bosses,
	/// up for everything else. check is only set false while y is still moving, so once y arrives
	/// it keeps the value the caller gave it.
	/// </summary>
	public void HideBoss( ref float bossDirY, ref bool check )
	{
		if(main.m_runType == Main.RUNTYPE.CLANS)
		{
			if(mgr.ui.GetClanType() == UIBoss.CLANTYPE.KRAKEN || mgr.ui.GetClanType() == UIBoss.CLANTYPE.LEVIATHAN)
			{
				if(y > bossDirY)
				{
					y = y - 15.0f;
					check = false;
				}
				if(y < bossDirY)
				{
					y = bossDirY;
				}
				return;
			}
		}
		
		if(y < bossDirY)
		{
			y = y + 15.0f;
			check = false;
		}
		if(y > bossDirY)
		{
			y = bossDirY;
		}

	}

	public void DestroyBossDropY( ref float checkY )
	{
		// Both sea bosses use a drop threshold of -200; any other case leaves checkY unchanged.
		if(main.m_runType == Main.RUNTYPE.CLANS)
		{
			if(mgr.ui.GetClanType() == UIBoss.CLANTYPE.KRAKEN)
			{
				checkY = -200.0f;
			}
		}

		if(main.m_runType == Main.RUNTYPE.CLANS)
		{
			if(mgr.ui.GetClanType() == UIBoss.CLANTYPE.LEVIATHAN)
			{
				checkY = -200.0f; 
			}
		}

	}

	public void DestroyBoss( ref float dropSpeed )
	{
		// Kraken shows the sea wave on destruction, and Leviathan instead repeats Hide's
		// reposition to y 350 and its panel reset.
		if(main.m_runType == Main.RUNTYPE.CLANS && mgr.ui.GetClanType() == UIBoss.CLANTYPE.KRAKEN)
		{
			dropSpeed = -5.0f;
			ShowSeaWave( true );
		}
		
		if(main.m_runType == Main.RUNTYPE.CLANS && mgr.ui.GetClanType() == UIBoss.CLANTYPE.LEVIATHAN )
		{
			dropSpeed = -5.0f;
			
			y = 350;
			RenderPosition();

			ResetRotation();
			pnlRot.localRotation = Quaternion.identity;
			pnlRot.localPosition = Vector3.zero;
			pnl.localPosition = Vector3.zero;
		}
	}
}
