/*
 * Overrides the land-attack hooks of BossClansAtk2Fire for clan runs. It picks behaviour by clan
 * type and falls back to the base method outside clan runs or for clans it does not handle.
 * SetLandAtk prepares a pattern, DoLandAtk advances it every frame, and NextLand fires each timed
 * step, calling EndPhase once step reaches loopCnt + 1. Leviathan splits by c_dir: the right side
 * swings a tail sprite and then drops poison items over lowered lands, while the left side sinks
 * the boss, bursts lands and raises it again. The fields landNum, landMax and landDrop are shared
 * scratch state that several loops reuse.
 */
using UnityEngine;

public class BossClansAtk3Land : BossClansAtk2Fire
{
    int landNum;
    int landMax;

    /// <summary>
    /// Holds the HP slider's local y, captured when the left Leviathan pattern starts.
    /// NextLandLeviathanLeft uses it to put the slider back after DoLandAtk moved it to -170.
    /// </summary>
    float levi_slidePos;

    /// <summary>
    /// One slot per drop lane for Bahamut in SetLandDrop: 2 selects SetDropMace and 1 selects
    /// SetDropItem.
    /// </summary>
    int[] landDrop = new int[3];

    protected override void SetLandAtk(int subValue = -1)
    {
        // Outside clan runs the base pattern runs unchanged; every override in this class opens
        // with the same guard.
        if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
        {
            base.SetLandAtk(subValue);
            return;
        }

        var type = mgr.ui.GetClanType();
        switch (type)
        {
            case UIBoss.CLANTYPE.LEVIATHAN: // 랜드 어택 2, 3번 패턴
                if (c_dir == FieldBossManager.DIR.LEFT)
                {
                    // Saved before the sink, because DoLandAtk later overwrites the slider's y.
                    levi_slidePos = hpSlider.transform.localPosition.y;

                    // The boss sinks to 600 below its base height at 350 units per second, and
                    // DoLandAtk moves y toward this dy.
                    dy = basePosY - 600;
                    degreeY = -350;
                    // Reads the timing with the "2" key, matching the "2" interval and end wait
                    // used elsewhere on the left side.
                    loopCnt = GetAbilityTime("2");
                }
                else
                {
                    // The first right-side step fires only after the startani wait.
                    nextTime = Time.time + GetAbility(startani);

                    loopCnt = GetAbilityTime();

                    aniLeg1.gameObject.SetActive(true);
                    // Copies ani.anim into aniLeg1 before tail_do is played on it, at the fixed
                    // local position below.
                    aniLeg1.anim = ani.anim;
                    aniLeg1.Play("tail_do");
                    vec3 = aniLeg1.transform.localPosition;
                    vec3.x = 272;
                    vec3.y = -285;
                    vec3.z = -200;
                    aniLeg1.transform.localPosition = vec3;

                    // stateSub 0 makes DoLandAtk wait for tail_do to near its end before the
                    // strike.
                    stateSub = 0;

                    SetEffectLand(false, -120);
                }
                break;
            default:
                base.SetLandAtk(subValue);
                break;
        }
    }

    protected override void NextLand()
    {
        if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
        {
            base.NextLand();
            return;
        }

        var type = mgr.ui.GetClanType();
        switch (type)
        {
            case UIBoss.CLANTYPE.LEVIATHAN: // 랜드 어택 2, 3번 패턴
                if (c_dir == FieldBossManager.DIR.LEFT)
                {
                    NextLandLeviathanLeft();
                }
                else
                {
                    NextLandLeviathanRight();
                }
                break;
            case UIBoss.CLANTYPE.PRAU: // 랜드 어택 3번 패턴
                // Prau steps run only while stateSub is 0; any other stateSub goes to the base
                // handling.
                if (stateSub == 0)
                {
                    nextTime = Time.time + GetAbility(inter, "2");

                    // With loopCnt 3, any step from 4 up ends the phase. Step 0 still reaches
                    // SetLandDrop, but SetLandDrop spawns nothing for it.
                    if (step >= loopCnt + 1) // 다 했으면
                    {
                        EndPhase(GetAbility(endwait, "2"));
                    }
                    else
                    {
                        SetLandDrop();
                    }
                }
                else
                {
                    base.NextLand();
                }
                break;
            default:
                base.NextLand();
                break;
        }
    }

    protected override void DoLandAtk()
    {
        if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
        {
            base.DoLandAtk();
            return;
        }

        var type = mgr.ui.GetClanType();
        switch (type)
        {
            case UIBoss.CLANTYPE.LEVIATHAN: // 랜드 어택 2, 3번 패턴
                if (c_dir == FieldBossManager.DIR.RIGHT)
                {
                    // Waits until tail_do is within its last two frames, for example frame 28 of a
                    // 30-frame clip. Switching to stateSub 1 then keeps this block from running
                    // again.
                    if (stateSub == 0 && aniLeg1.GetCurrentFrame() >= aniLeg1.CurrentClip.frames.Length - 2)
                    {
                        stateSub = 1;

                        CameraManager.GetInstance().StartEarthquake();
                        aniLeg1.Play("tail_back");

                        SetEffectLand(true, -300);

                        nextState();
                    }
                }
                else
                {
                    // Updated on every frame of the left pattern, whatever the step.
                    isLandDown = y > 0;
                    if (step == 0)
                    {
                        // Steps y by degreeY per second. If a step lands exactly on dy, a second
                        // step pushes past it, so the overshoot test below can fire instead of
                        // movement stalling.
                        if (dy != y)
                        {
                            y += degreeY * Time.smoothDeltaTime;
                            if (dy == y)
                                y += degreeY * Time.smoothDeltaTime;
                        }

                        // Once below dy the sink is done. NextLand is called directly, so the
                        // first left-side burst happens on this frame, and y is clamped to -600.
                        if (dy > y)
                        {
                            step = 1;
                            NextLand();

                            vec3 = hpSlider.transform.localPosition;
                            vec3.y = -170;
                            hpSlider.transform.localPosition = vec3;

                            y = -600;
                            RenderPosition();
                        }

                        // The slider hides once the boss drops under 200 and reappears above 200
                        // during the rise.
                        if (y < 200 && hpSlider.gameObject.activeSelf)
                        {
                            hpSlider.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        // Only after the last burst, when NextLandLeviathanLeft has set dy =
                        // basePosY and degreeY = 350, does the rise run. For steps 1 to loopCnt
                        // this branch does nothing.
                        if (step >= loopCnt + 1)
                        {
                            if (dy != y)
                            {
                                y += degreeY * Time.smoothDeltaTime;
                                if (dy == y)
                                    y += degreeY * Time.smoothDeltaTime;
                            }

                            // dy < y means the boss has risen past basePosY. The rise covers 600
                            // units at 350 per second, about 1.7 s.
                            if (dy < y)
                            {
                                EndPhase(GetAbility(endwait, "2"));
                            }

                            if (y > 200 && !hpSlider.gameObject.activeSelf)
                            {
                                hpSlider.gameObject.SetActive(true);
                            }
                        }
                    }
                }

                break;
            default:
                base.DoLandAtk();
                break;
        }
    }

    protected override void SetLandIcevolt()
    {
        if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
        {
            base.SetLandIcevolt();
            return;
        }

        // landMax is read before the switch, so it is set even for clans that fall through to the
        // base method.
        landMax = (int)GetAbility(objcnt);
        var type = mgr.ui.GetClanType();
        switch (type)
        {
            case UIBoss.CLANTYPE.PRAU:
                // landNum is the shared field, reused here as the loop counter. With landMax 3,
                // icevolts sit at x, x+140 and x+280, 30 below the last land. The coin row below
                // has 4 items at x-50, x+70, x+190 and x+310, with jump effects at x, x+160, x+320
                // and x+480.
                for (landNum = 0; landNum < landMax; ++landNum)
                {
                    _tmpHurdle = main.bigIcevoltFieldManager.GetNewObject();
                    _tmpHurdle.Init(x + (140 * landNum), main.distance, "icevolt", false);
                    _tmpHurdle.ani.Play("icevolt_big");
                    _tmpHurdle.y = main.lands[main.bossManager.LANDLENGTH - 1].y - 30;
                    vec3 = _tmpHurdle.ani.transform.localPosition;
                    vec3.y = -80;
                    _tmpHurdle.ani.transform.localPosition = vec3;
                }

                for (landNum = 0; landNum < landMax + 1; ++landNum)
                {
                    _tempItem = main.bossManager.GetBossItem();
                    _tempItem.SetItemWithCoin(main.distance, x + (120 * landNum) - 50);
                    _tempItem.y = main.lands[main.bossManager.LANDLENGTH - 1].y + 260;
                    _tempItem.RenderPosition();
                    _tempItem.gameObject.SetActive(true);

                    main.CreateFieldEffect("jump_start", x + (160 * landNum), _tempItem.y + 220);
                }
                break;
            case UIBoss.CLANTYPE.BAHAMUT:
                for (landNum = 0; landNum < landMax; ++landNum)
                {
                    _tempItem = main.bossManager.GetBossItem();
                    // Maces are placed at 1400, 1520, 1640 and so on, at y 850. The boolean
                    // argument is true for every mace except the last.
                    _tempItem.SetMace(main.distance, 1400 + (120 * landNum), landNum < landMax - 1, 1400);
                    _tempItem.y = 850;
                    _tempItem.RenderPosition();
                    _tempItem.gameObject.SetActive(true);
                }
                break;
            default:
                base.SetLandIcevolt();
                break;
        }
    }

    protected override void SetLandDrop()
    {
        if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
        {
            base.SetLandDrop();
            return;
        }

        var type = mgr.ui.GetClanType();
        switch (type)
        {
            case UIBoss.CLANTYPE.BAHAMUT:
                // Each call rebuilds the three lanes. One random lane gets 1, a different random
                // lane gets 2, and the remaining lane gets 1 or 2, so every wave has at least one
                // item and at least one mace.
                landDrop[0] = 0;
                landDrop[1] = 0;
                landDrop[2] = 0;
                landDrop[Random.Range(0, 3)] = 1;

                landNum = Random.Range(0, 3);
                // Redraws until it hits a lane still at 0. Two lanes are 0 at this point, so the
                // loop ends.
                while (landDrop[landNum] != 0)
                    landNum = Random.Range(0, 3);

                landDrop[landNum] = 2;

                for (landNum = 0; landNum < 3; ++landNum)
                {
                    if (landDrop[landNum] == 0)
                    {
                        // Random.Range with ints excludes the upper bound, so this gives 1 or 2.
                        landDrop[landNum] = Random.Range(1, 3);
                    }
                }

                for (landNum = 0; landNum < 3; ++landNum)
                {
                    _tempItem = main.bossManager.GetBossItem();
                    if (landDrop[landNum] == 2) // 메이스
                    {
                        // Lane n uses 20 + n*180 here and y 850 + n*180 below: lane 0 is 20/850,
                        // lane 1 is 200/1030 and lane 2 is 380/1210.
                        _tempItem.SetDropMace(main.distance, 1800, 20 + Mathf.RoundToInt(landNum * 180), 1700);
                    }
                    else // 무기/동전
                    {
                        _tempItem.SetDropItem(main.distance, 1800, 20 + Mathf.RoundToInt(landNum * 180), 1700);
                    }
                    _tempItem.y = 850 + (landNum * 180);
                    _tempItem.RenderPosition();
                    _tempItem.gameObject.SetActive(true);
                }
                break;
            case UIBoss.CLANTYPE.PRAU:
                // Step 0 spawns nothing.
                if (step == 0)
                {
                    break;
                }

                _tempItem = main.bossManager.GetBossItem();
                // Outcomes 0 and 1 give a normal drop half the time. Outcomes 2 and 3 each give a
                // snow drop a quarter of the time, with different sprites and third arguments.
                switch (Random.Range(0, 4))
                {
                    case 0:
                    case 1:
                        // Only a drop that SetDropItemNormal reports as DROPNORMALCOIN gets
                        // SetDropUpSpeed(100).
                        if (_tempItem.SetDropItemNormal(main.distance, 1400, 1000)
                            == BasePlayerWeapon.TYPE.DROPNORMALCOIN)
                        {
                            _tempItem.SetDropUpSpeed(100);
                        }
                        break;

                    case 2:
                        _tempItem.SetDropSnow(main.distance, 1400, 1000);
                        _tempItem.sp.spriteName = "snow_boss";
                        _tempItem.sp.MakePixelPerfect();
                        break;
                    default:
                        _tempItem.SetDropSnow(main.distance, 1400, 100);
                        _tempItem.sp.spriteName = "snow";
                        _tempItem.sp.MakePixelPerfect();
                        break;
                }

                _tempItem.y = 850;
                _tempItem.RenderPosition();
                _tempItem.gameObject.SetActive(true);
                break;
            default:
                base.SetLandDrop();
                break;
        }
    }

    protected void NextLandLeviathanRight()
    {
        nextTime = Time.time + GetAbility(inter);

        if (step >= loopCnt + 1)
        {
            // On the last step, the land effect and the tail sprite shown in SetLandAtk are turned
            // off before the phase ends.
            SetEffectLand(false, -120);

            aniLeg1.gameObject.SetActive(false);

            EndPhase(GetAbility(endwait));
        }
        else // 땅 모루 낙하
        {
            // Land index 16, or 17 when main.landOdd is false, starts the four lowered lands, for
            // example 17 to 20.
            tmpInt = 16;
            if (main.landOdd == false)
                ++tmpInt;

            main.bossManager.ui.LandDown(tmpInt);
            main.bossManager.ui.LandDown(tmpInt + 1);
            main.bossManager.ui.LandDown(tmpInt + 2);
            main.bossManager.ui.LandDown(tmpInt + 3);

            // One of the two items, chosen at random, is a poison drop rotated 90 degrees and the
            // other is a shot item. Both start at the first lowered land's x + 80.
            var randomMaceNum = Random.Range(0, 2);

            for (int i = 0; i < 2; ++i)
            {
                _tempItem = main.bossManager.GetBossItem();
                if (i == randomMaceNum)
                {
                    _tempItem.SetDropPoison(main.distance, main.lands[tmpInt].x + 80, 950, 0);
                    _tempItem.rotation = 90;
                    _tempItem.RenderRotation();
                }
                else
                {
                    _tempItem.ShotItem(main.distance, main.lands[tmpInt].x + 80, 950, 0);
                }

                // Item 0 starts at y -350 and item 1 at -100, so under the same gravity of -15
                // they stay offset in height.
                if (i == 0)
                    _tempItem.y = -350;

                if (i == 1)
                    _tempItem.y = -100;

                _tempItem.gravity = -15;
                _tempItem.RenderPosition();
                _tempItem.gameObject.SetActive(true);
            }

            SoundManager.GetInstance().clans_17_levi_land_poisonup.PlaySound();
        }
    }

    protected void NextLandLeviathanLeft()
    {
        nextTime = Time.time + GetAbility(inter, "2");

        if (step >= loopCnt + 1)
        {
            // Overwrites the interval set above on the final step.
            nextTime = -1;

            // Puts the boss 600 below its base and sets dy = basePosY with degreeY +350. The step
            // >= loopCnt + 1 branch of DoLandAtk uses these values to raise it back.
            y = basePosY - 600;
            RenderPosition();

            dy = basePosY;
            degreeY = 350;

            vec3 = hpSlider.transform.localPosition;
            vec3.y = levi_slidePos;
            hpSlider.transform.localPosition = vec3;
        }
        else // 땅 모루 폭발
        {
            // Index 1, or 2 when main.landOdd is false, starts six consecutive lands, for example
            // 2 to 7, each passed true.
            tmpInt = 1;
            if (main.landOdd == false)
                ++tmpInt;

            main.bossManager.ui.LandDown(tmpInt, true);
            main.bossManager.ui.LandDown(tmpInt + 1, true);
            main.bossManager.ui.LandDown(tmpInt + 2, true);
            main.bossManager.ui.LandDown(tmpInt + 3, true);
            main.bossManager.ui.LandDown(tmpInt + 4, true);
            main.bossManager.ui.LandDown(tmpInt + 5, true);

            _tempItem = main.bossManager.GetBossItem();

            // Half the time this is a shot item. Otherwise it is a rock with the bigstonepoison
            // sprite at 0.7 of its sprite scale, object scale 3.5 and rotation speed 5.
            if (Random.Range(0, 2) == 0)
            {
                _tempItem.ShotItem(main.distance, main.lands[tmpInt].x + 100, 1000, 2500);
            }
            else
            {
                _tempItem.SetShotRock(main.distance, main.lands[tmpInt].x + 100, 1000, 2500);
                _tempItem.sp.spriteName = "bigstonepoison";
                _tempItem.sp.MakePixelPerfect();

                vec3 = _tempItem.sp.transform.localScale;
                vec3.x *= 0.7f;
                vec3.y *= 0.7f;
                _tempItem.sp.transform.localScale = vec3;

                _tempItem.scaleX = _tempItem.scaleY = 3.5f;
                _tempItem.RenderScale();

                _tempItem.rotationSpeed = 5f;
            }

            _tempItem.y = -100;
            _tempItem.gravity = -24;
            _tempItem.RenderPosition();
            _tempItem.gameObject.SetActive(true);

            ShowPoisonWavePong(300, 0);

            SoundManager.GetInstance().clans_19_levi_pongdown.PlaySound();
        }
    }
}
