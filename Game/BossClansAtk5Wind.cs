/*
 * Replaces the boss's wind attack with clan-specific waves when the run is a clans run, and falls
 * back to the inherited behaviour for other run types or clan types. SetWind opens the phase with
 * a warning or a wing sound and animation, sets loopCnt as the wave limit and schedules nextTime.
 * Each NextWind call spawns one wave, then either schedules the next wave or ends the phase once
 * step reaches loopCnt. For Kraken and Leviathan, DoWind adds nothing. SetFinishMasterWind picks a
 * Prau follow-up move.
 */
using UnityEngine;

public class BossClansAtk5Wind : BossClansAtk4Mini
{
    protected override void SetWind()
    {
        // Run types other than CLANS keep the inherited behaviour; every override here opens with
        // the same check.
        if (main.m_runType != Main.RUNTYPE.CLANS)
        {
            base.SetWind();
            return;
        }

        var type = mgr.ui.GetClanType();
        switch (type)
        {
            case UIBoss.CLANTYPE.KRAKEN:
                {
                    ViewWarning();
                    // loopCnt caps the number of waves NextWind spawns before EndPhase, and the
                    // first wave waits the startani ability time.
                    loopCnt = GetAbilityTime();
                    nextTime = Time.time + GetAbility(startani);
                }
                break;
            case UIBoss.CLANTYPE.LEVIATHAN:
                {
                    // The wing sound loops until NextWind stops it at the end of the Leviathan
                    // phase.
                    SoundManager.GetInstance().boss_wing.PlaySound(true, true);
                    AniPlay(ANI_WIND_DO, false);
                    loopCnt = GetAbilityTime();
                    nextTime = Time.time + GetAbility(startani);
                }
                break;
            default:
                base.SetWind();
                break;
        }
    }

    protected override void NextWind()
    {
        if (main.m_runType != Main.RUNTYPE.CLANS)
        {
            base.NextWind();
            return;
        }


        var type = mgr.ui.GetClanType();
        switch (type)
        {
            case UIBoss.CLANTYPE.KRAKEN:
                {
                    // The warning shown in SetWind is hidden as soon as the first wave spawns.
                    HideWarning();

                    // For example, random 0 forces lane 0 to an item while lanes 1 and 2 are coin
                    // flips; random 2 forces lanes 1 and 2.
                    int random = Random.Range(0, 3);
                    tmpDir = FieldBossManager.DIR.RIGHT;
                    // All three lanes start from the same position: the right base position plus
                    // 1000.
                    int tmpInt3 = mgr.GetBasePos(tmpDir) + 1000;

                    // Each of the three lanes is an item or a rock; lane 1 is forced to an item
                    // when random is 2, so at least one item always spawns.
                    for (int i = 0; i < 3; ++i)
                    {
                        // 돌이 방해하지 못하도록 정신킄 1개 이상 확정
                        if (Random.Range(0, 2) == 0 || random == i || (i == 1 && random == 2))
                        {
                            _tempItem = main.bossManager.GetBossItem();
                            BaseShotItem(-430, tmpInt3, -300, tmpDir);
                            // y is set after the shot call, so the lane height is the value that
                            // applies: 730, 980 or 1230 for i = 0, 1, 2.
                            _tempItem.y = 730 + (i * 250);
                            _tempItem.RenderPosition();
                            _tempItem.gameObject.SetActive(true);
                        }
                        else
                        {
                            _tempItem = main.bossManager.GetBossItem();
                            ShotRock(-430, tmpInt3, -300, tmpDir);
                            _tempItem.y = 730 + (i * 250);
                            // A rock reuses the pooled boss item with a swapped sprite resized to
                            // its native pixel size.
                            _tempItem.sp.spriteName = "SeaCon";
                            _tempItem.sp.MakePixelPerfect();
                            _tempItem.RenderPosition();
                            _tempItem.gameObject.SetActive(true);
                        }
                    }

                    // The whole step count is checked against loopCnt.
                    if (step >= loopCnt)
                    {
                        EndPhase(GetAbility(endwait));
                    }
                    else
                    {
                        nextTime = Time.time + GetAbility(inter);
                    }
                }
                break;
            case UIBoss.CLANTYPE.LEVIATHAN:
                {
                    // For example, if the previous lane was 1 and the draw is 1, it redraws until
                    // it gets 0 or 2.
                    int dropLand = Random.Range(0, 3);
                    // Picks a lane other than the previous one so two drops in a row never use the
                    // same lane; -1 allows any lane.
                    if (createDropLand != -1)
                    {
                        while (dropLand == createDropLand)
                        {
                            dropLand = Random.Range(0, 3);
                        }
                    }

                    _tempItem = main.bossManager.GetBossItem();
                    // Poison drops and normal items are equally likely and use the same launch
                    // arguments.
                    if (Random.Range(0, 2) == 0)
                    {
                        _tempItem.SetDropPoison(main.distance, -200, 0, 2300);
                    }
                    else
                    {
                        _tempItem.ShotItem(main.distance, -200, 0, 2300);
                    }

                    // Lanes are 210 apart: y 160, 370 or 580.
                    _tempItem.y = 160 + (dropLand * 210);
                    _tempItem.RenderPosition();
                    _tempItem.gameObject.SetActive(true);

                    // Remembered so the next call avoids this lane.
                    createDropLand = dropLand;

                    if (step >= loopCnt)
                    {
                        EndPhase(GetAbility(endwait));
                        SoundManager.GetInstance().boss_wing.Stop();
                    }
                    else if (step % 2 == 1)
                    {
                        nextTime = Time.time + GetAbility(inter2);
                    }
                    else
                    {
                        nextTime = Time.time + GetAbility(inter);
                    }
                }
                break;
            default:
                base.NextWind();
                break;
        }
    }

    protected override void DoWind()
    {
        if (main.m_runType != Main.RUNTYPE.CLANS)
        {
            base.DoWind();
            return;
        }

        var type = mgr.ui.GetClanType();
        switch (type)
        {
            // These clans spawn everything in NextWind, so no per-frame work is done.
            case UIBoss.CLANTYPE.KRAKEN:
            case UIBoss.CLANTYPE.LEVIATHAN:
                break;
            default:
                base.DoWind();
                break;
        }
    }

    protected override void SetFinishMasterWind()
    {
        if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
        {
            base.SetFinishMasterWind();
            return;
        }

        var type = Main.GetInstance().bossManager.ui.GetClanType();
        switch (type)
        {
            case UIBoss.CLANTYPE.PRAU:
                nextTime = Time.time + GetAbility(endwait);
                // The Prau finish sets z to 400 and waits endwait before either follow-up.
                z = 400;

                // Dash is picked only when neither outside state is already dashing.
                if (Random.Range(0, 2) == 0 && OUTSIDE_STATE1 != BossChamp.STATE.ATK_DASH && OUTSIDE_STATE2 != BossChamp.STATE.ATK_DASH)
                {
                    SetDashShot();

                    SetOutsideState(BossChamp.STATE.ATK_DASH);
                }
                else
                {
                    // Without a dash, the boss moves sideways and then returns.
                    SetLeftRight();
                    SetReturn();
                }
                break;
            default:
                base.SetFinishMasterWind();
                break;
        }
    }
}
