/*
 * Moves the boss to a clan-specific height, spawns a minion or an item at timed steps, then
 * returns it to basePosY and ends the phase. SetMiniCurve sets the target dy and a speed
 * proportional to the distance, and DoMiniCurve moves y every frame and snaps it on arrival.
 * NextMiniCurve spawns through CreateSpinMini until step passes loopCnt, pauses one second, and
 * then sends the boss back. Arrival at basePosY is what lets DoMiniCurve call EndPhase.
 */
using UnityEngine;

public class BossClansAtk6Minicurve : BossClansAtk5Wind
{
    MiniBoss.TYPE miniType;

    protected void SetMiniCurve()
    {
        AniPlay(ANI_IDLE, false);
        nextTime = Time.time + GetAbility(startani);
        createDropLand = -1;
        loopCnt = GetAbilityTime();
        // Clans other than these three leave dy unchanged.
        switch (Main.GetInstance().bossManager.ui.GetClanType())
        {
            case UIBoss.CLANTYPE.KRAKEN:
                dy = 20;
                break;
            case UIBoss.CLANTYPE.PRAU:
            case UIBoss.CLANTYPE.BAHAMUT:
                dy = 600;
                break;
        }
        moveSpeed = 0.025f;
        // From y 0 to dy 600, degreeY is 15. DoMiniCurve multiplies by 100, so y climbs 1500 per
        // second and arrives in 0.4 s.
        degreeY = (dy - y) * moveSpeed;
        ShowSeaWave(false);
    }

    protected void DoMiniCurve()
    {
        if (y != dy)
        {
            y += degreeY * Time.smoothDeltaTime * 100;
            // A step that lands exactly on dy is nudged off it, so movement continues until the
            // overshoot test snaps y.
            if (y == dy)
                y += 0.01f;
        }

        if ((degreeY < 0 && y < dy) || (degreeY > 0 && y > dy))
        {
            AniPlay(ANI_IDLE, false);

            y = dy;
            // Arriving at basePosY is the return leg set in NextMiniCurve and ends the phase. Any
            // other target starts the energy effect instead.
            if (dy == basePosY)
            {
                EndPhase(GetAbility(endwait));
            }
            else
            {
                SetEnergyEff(true);
            }
        }
    }

    protected void CreateSpinMini()
    {
        // Left-facing spawns use basePosX - 200 with 2300; right-facing spawns use basePosX + 500
        // with -300.
        if (c_dir == FieldBossManager.DIR.LEFT)
        {
            tmpFloat = basePosX - 200;
            tmpInt = 2300;
        }
        else
        {
            tmpFloat = basePosX + 500;
            tmpInt = -300;
        }

        // 미니보스 1개 생성
        if (Random.Range(0, 2) == 0)
        {
            _tempMiniboss = main.bossManager.GetMiniBoss();
            _tempMiniboss.y = 370;

            switch (mgr.ui.GetClanType())
            {
                case UIBoss.CLANTYPE.KRAKEN:
                    miniType = MiniBoss.TYPE.SEAGULL;
                    break;
                case UIBoss.CLANTYPE.PRAU:
                    miniType = MiniBoss.TYPE.WHITE_FLY;
                    break;
                case UIBoss.CLANTYPE.BAHAMUT:
                    miniType = MiniBoss.TYPE.BLACK_DRAGON;
                    break;
                default:
                    miniType = MiniBoss.TYPE.WHITE_FLY;
                    break;
            }

            _tempMiniboss.Init(main.distance, tmpFloat, tmpInt, miniType);
        }
        else
        {
            _tempItem = main.bossManager.GetBossItem();
            _tempItem.ShotItem(main.distance, tmpFloat, 0, tmpInt);
            _tempItem.y = 370;
            _tempItem.RenderPosition();
            _tempItem.gameObject.SetActive(true);
        }
    }

    protected void NextMiniCurve()
    {
        // With loopCnt 3, steps up to 3 spawn, step 4 waits one second, and step 5 starts the
        // return to basePosY.
        if (step > loopCnt + 1)
        {
            AniPlay(ANI_IDLE, false);
            SetEnergyEff(false);

            nextTime = -1;
            dy = basePosY;
            moveSpeed = 0.025f;
            degreeY = (dy - y) * moveSpeed;
            ShowSeaWave(true);
        }
        else if (step > loopCnt)
        {
            nextTime = Time.time + 1;
        }
        else
        {
            CreateSpinMini();

            nextTime = Time.time + GetAbility(inter);
        }
    }
}
