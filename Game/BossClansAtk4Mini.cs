/*
 * Overrides the minion hooks for clan runs, choosing by clan type and falling back to the base
 * methods outside clan runs or for other clans. SetMiniboss prepares the phase, and
 * SetRightMiniBoss and LeftMiniBoss take minions or items from main.bossManager and place them.
 * For Kraken, LeftMiniBoss keeps spawning seagulls until step passes loopCnt.
 */
using UnityEngine;

public class BossClansAtk4Mini : BossClansAtk3Land
{
    protected override void SetMiniboss()
    {
        if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
        {
            base.SetMiniboss();
            return;
        }

        var type = Main.GetInstance().bossManager.ui.GetClanType();
        switch (type)
        {
            case UIBoss.CLANTYPE.KRAKEN:
                // Kraken skips the base setup. It shows the warning, reads loopCnt and waits for
                // startani before the first spawn; LeftMiniBoss hides the warning again.
                ViewWarning();

                loopCnt = GetAbilityTime();
                nextTime = Time.time + GetAbility(startani);
                break;
            case UIBoss.CLANTYPE.BAHAMUT:
                // Base runs first, so the dy and degreeY set here replace its values. degreeY is
                // proportional to the distance left: from y 200 to dy 600 with moveSpeed 0.025 it
                // is 10.
                base.SetMiniboss();
                dy = 600;
                degreeY = (dy - y) * moveSpeed;
                break;
            case UIBoss.CLANTYPE.LEVIATHAN:
                base.SetMiniboss();
                dy = basePosY + 20;
                degreeY = (dy - y) * moveSpeed;
                break;
            default:
                base.SetMiniboss();
                break;
        }
    }

    protected override void SetRightMiniBoss()
    {
        if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
        {
            base.SetRightMiniBoss();
            return;
        }

        var type = Main.GetInstance().bossManager.ui.GetClanType();
        switch (type)
        {
            case UIBoss.CLANTYPE.PRAU:
                _tempMiniboss = main.bossManager.GetMiniBoss();
                _tempMiniboss.y = 600;
                _tempMiniboss.Init(main.distance, basePosX + 500, -300, MiniBoss.TYPE.WHITE_ICE);
                break;
            case UIBoss.CLANTYPE.BAHAMUT:
                _tempItem = main.bossManager.GetBossItem();
                // Picks 380 or -400 for the third argument with equal chance.
                _tempItem.SetSpinMace(main.distance, 1600, Random.Range(0, 2) == 0 ? 380 : -400);
                _tempItem.y = 350;
                _tempItem.RenderPosition();
                _tempItem.gameObject.SetActive(true);
                break;
            case UIBoss.CLANTYPE.LEVIATHAN:
                _tempMiniboss = main.bossManager.GetMiniBoss();
                // Spawns a blue or a red frog with equal chance, both at 1400.
                if (Random.Range(0, 2) == 0)
                {
                    _tempMiniboss.Init(main.distance, 1400, 0, MiniBoss.TYPE.BLUE_FROG);
                }
                else
                {
                    _tempMiniboss.Init(main.distance, 1400, 0, MiniBoss.TYPE.RED_FROG);
                }
                break;
            default:
                base.SetRightMiniBoss();
                break;
        }
    }

    protected override void LeftMiniBoss()
    {
        if (main.m_runType != Main.RUNTYPE.CLANS)
        {
            base.LeftMiniBoss();
            return;
        }

        var type = mgr.ui.GetClanType();
        switch (type)
        {
            case UIBoss.CLANTYPE.KRAKEN:
                {
                    HideWarning();

                    // With loopCnt 4, steps up to 4 spawn a seagull and step 5 ends the phase.
                    if (step > loopCnt)
                    {
                        EndPhase(GetAbility(endwait));
                    }
                    else
                    {
                        _tempMiniboss = main.bossManager.GetMiniBoss();
                        _tempMiniboss.y = 570;
                        // The seagull spawns 500 past the right base position at y 570, and the
                        // next spawn is scheduled after inter.
                        _tempMiniboss.Init(main.distance, mgr.GetBasePos(FieldBossManager.DIR.RIGHT) + 500, -300, MiniBoss.TYPE.SEAGULL_ATK);
                        nextTime = Time.time + GetAbility(inter);
                    }
                }
                break;
            default:
                base.LeftMiniBoss();
                break;
        }
    }
}
