/*
 * Runs a distance marker that scrolls in from the right as main.distance grows and pays a score
 * bonus when the player passes it. init positions the marker and labels it with distance * 0.01
 * followed by "m". It may also roll a skill variant, which swaps the label for the spSkill icon.
 * In Update, once the player's x passes the marker, it flies up and spins away while addScore
 * awards points and triggers item effects. When the marker leaves the screen by either route, goal
 * calls init with a further distance, so one panel keeps cycling through the run.
 */
using UnityEngine;
using System;

public class DistanceBonusPanel : FieldObject
{
    /// <summary>
    /// Keeps the skill roll so that Update can bring the icon back after a boss.
    /// </summary>
    Xbool isSkill = false;
    float _startX;
    public bool isStart;
    bool _isFly;
    public UILabel distanceLabel;
    public UISprite spSkill;
    float _startDistance;

    float _prevDistance;

    bool isChecked;
    public void init(float distance)
    {
        // In ADVENTURE runs, no marker is placed at or beyond goalDistance * 10. In that case
        // isStart keeps its old value, which is false when this is reached through goal.
        if(Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE 
            && Main.GetInstance().goalDistance * 10 <= distance)
        {
            return;
        }
        isStart = true;
        _isFly = false;
        _startDistance = distance;
        _prevDistance = distance;
        // _startX 1300 is the screen x at the moment main.distance equals _startDistance. x 3000
        // holds the marker off screen until the next Update.
        _startX = 1300;
        y = 300;
        x = 3000;
        rotation = 0;
        isChecked = false;

        RenderRotation();
        RenderPosition();

        // For example, 500000 is shown as "5,000m" under comma digit grouping.
        distanceLabel.text = string.Format("{0:n0}m", _startDistance * 0.01f);

        spSkill.gameObject.SetActive(false);
        isSkill.Set(false);
        if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().skillAbillity_panel > 0)
        {
            // Range(0, 101) yields 0 to 100, so skillAbillity_panel acts as a percent chance; a
            // value of 30 passes on 31 of 101 outcomes.
            if (UnityEngine.Random.Range(0, 101) <= PlayerInfo.GetInstance().GetCharacterAbillity_playing().skillAbillity_panel)
            {
                isSkill.Set(true);
                spSkill.gameObject.SetActive(true);
                distanceLabel.text = string.Empty;
            }
        }
    }
    void goal()
    {        
        if (Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE)
        {
            // The next marker is placed this far past the previous one, minus the accessory value:
            // 100000, or 50000 when the day's character is CHAR4. For example, with prev 300000
            // and value 5000, the next marker sits at 395000.
            int distance = 100000;
            if(PlayerInfo.GetInstance().TYPE_DAY_CHAR[main.m_day] == "CHAR4")
            {
                distance = 50000;
            }
            int value = (int)PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA(false).distancePanelDegreeMinus;
            // init stores its argument in _prevDistance, so spacing accumulates from the last
            // placed marker.
            init(_prevDistance + distance - value);
        }
        else {
            int value = (int)PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA(false).distancePanelDegreeMinus;
            init(_prevDistance + 50000 - value);
        }
    }
    void addScore()
    {
        // Stops a second award for the same pass; init clears the flag.
        if(isChecked)
        {
            return;
        }
        isChecked = true;

        if("CHAR" + PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType == "CHAR5")
        {
            GameData.number_event_4_panel++;
        }


        // Base bonus of 10000. multi starts from the character ability and can gain the
        // shadow-dash bonus while the roar lasts, and the gold-shield bonus once goldNextTime has
        // passed.
        int value = 10000;        
        float multi = PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_DistanceBonusPanelMulti;
        if (PlayerInfo.GetInstance().shadowDashScoreMulti > 0 && PlayerInfo.GetInstance().roarFinishTime > Time.time)
        {
            multi += PlayerInfo.GetInstance().shadowDashScoreMulti;
        }

        if (Main.GetInstance().player.isGoldshield && Main.GetInstance().player.goldNextTime < Time.time && PlayerInfo.GetInstance().goldsheldMulti > 0)
        {
            multi += PlayerInfo.GetInstance().goldsheldMulti;
        }


        int skillRandValue = 0;
        if (spSkill.gameObject.activeSelf)
        {
            // The roll is 0 to 90. Below 30 starts a bomb. From 30 to 59 starts a booster, but
            // only while the player is alive and not caught in a tornado. 60 and up starts fever
            // further down. During fever the roll is forced to 0.
            skillRandValue = UnityEngine.Random.Range(0, 91);



            if (main.itemStatusManager.isFever == true)
            {
                skillRandValue = 0;
            }
            if (skillRandValue < 30)
            {
                main.itemStatusManager.StartBombItem(true);
            }
            else if (skillRandValue < 60
                && Main.GetInstance().player.isDied == false
                && Main.GetInstance().player.isTornadoDying == false
                && Main.GetInstance().player.isTornadoDie == false)
            {
                main.itemStatusManager.StartBoosterItem(true);
            }
        }

        if (PlayerInfo.GetInstance().distancePanelFlyTime > 0.1f && main.itemStatusManager.isFever == false)
        {
            main.itemStatusManager.StartBoosterItem((float)PlayerInfo.GetInstance().distancePanelFlyTime, false);
        }


        if (spSkill.gameObject.activeSelf && skillRandValue >= 60)
        {
            // Empties the fever gauge before fever is started.
            Main.GetInstance().fever = 0;
            UIManager.GetInstance().UpdateFeverGauge();
            main.itemStatusManager.StartFever(false);

        }


        if (main.itemStatusManager.isFever == false && PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA(false).distancePanelHitBigTime > 0)
        {
            Main.GetInstance().itemStatusManager.StartBombItem((float)PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA(false).distancePanelHitBigTime, false);
        }

        if (PlayerInfo.GetInstance().isSaveShieldInDistancePanel.Get() == true)
        {
            Main.GetInstance().player.CreateDistanceSheild();
        }

        // Flat perk and pet bonuses are each truncated to int. For example, 10000 + 500 perk + 300
        // pet = 10800; with multi 1.5, AddScore receives 16200.
        value += (int)PlayerInfo.GetInstance().GetSettingAccessoryNowChar(false).perk_distancePanelBonus;


        if (PlayerInfo.GetInstance().petData != null)
        {
            value += (int)PlayerInfo.GetInstance().petData.distancePanelBonus + (int)PlayerInfo.GetInstance().petData.perk_distancePanelBonus;
        }
        if (PlayerInfo.GetInstance().petData2 != null)
        {
            value += (int)PlayerInfo.GetInstance().petData2.distancePanelBonus + (int)PlayerInfo.GetInstance().petData2.perk_distancePanelBonus;
        }  

        if(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_DistanceHitMulti > 0.01f)
        {
            // Passes an end moment that lies the ability's value in seconds after now.
            GameData.SetEndDistancePanelMulti((float)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_DistanceHitMulti + Time.time);
        }

        // The "*multi" tag is shown only when the multiplier exceeds 1.
        if (multi > 1)
        {
            main.CreateFieldLabel("+"+value, main.player.body_center_x, main.player.body_top + 50, "*"+multi);
        }
        else
        {
            main.CreateFieldLabel("+" + value, main.player.body_center_x, main.player.body_top + 50, string.Empty);
        }
        GameData.AddScore(value * multi, true);        
    }
    void Update()
    {
        if (isStart)
        {
            // The skill icon is shown only while no boss is on (type NONE). isSkill keeps the
            // roll so the icon returns when the boss has gone.
            if (spSkill.gameObject.activeSelf)
            {
                if (Main.GetInstance().bossManager.GetCurrentType() != FieldBossManager.TYPE.NONE)
                {
                    spSkill.gameObject.SetActive(false);
                    // Brings back the distance text the icon was covering.
                    distanceLabel.text = string.Format("{0:n0}m", _startDistance * 0.01f);
                }
            }
            if (isSkill.Get() && spSkill.gameObject.activeSelf == false)
            {
                if (Main.GetInstance().bossManager.GetCurrentType() == FieldBossManager.TYPE.NONE)
                {
                    spSkill.gameObject.SetActive(true);
                    distanceLabel.text = string.Empty;
                }
            }

            // In tutorial the marker is parked and stopped without calling goal, so no next marker
            // is placed.
            if (main.playStatus == Main.STATUS_TUTORIAL)
            {
                isStart = false;
                x = -1000;
                RenderPosition();
                return;
            }
            if (_isFly == false)
            {                
                float nowDistance = main.distance;
                // x falls one unit per unit of distance run. Once main.distance is just over 1800
                // past _startDistance, x drops below -500 and the next marker is placed.
                x = _startX - (nowDistance - _startDistance);
                if (x < -500)
                {
                    isStart = false;
                    goal();
                }

                if (main.player.x > x)
                {
                    _isFly = true;
                    // The upward speed starts at 1500 and loses 100 every frame, while the
                    // position moves by smoothDeltaTime. The marker rises, then falls, and goal
                    // runs once y drops below -500.
                    dy = 1500;
                    SoundManager.GetInstance().passingFriend.PlaySound();
                    addScore();
                }


            }
            else if (_isFly == true)
            {
                dy = dy - 100;

                x = x + (900 * Time.smoothDeltaTime);
                y = y + (dy * Time.smoothDeltaTime);
                rotation = rotation + 2400 * Time.smoothDeltaTime;
                RenderRotation();
                if (y < -500)
                {
                    isStart = false;
                    goal();
                }
            }
            RenderPosition();
        }
    }
}
