/*
 * Runs the boss encounter inside a normal run as a state machine over TYPE. MoveAndUpdate advances
 * the current state once per frame, and NextType does the one-time setup on entering a state. The
 * class's own transitions are SETLAND to DOSHOW, DOSHOW to HIDERIDE or DELAY, HIDERIDE to DELAY,
 * SHOWBOSS to PLAY, PLAY to HIDEBOSS, HIDEBOSS or DESTROYBOSS to SHOWRIDE, and SHOWRIDE to DOHIDE.
 * Most per-frame motion goes through CheckMove, which reads the shared fields checkValue and
 * introDegree and clears the shared check flag, so each caller sets those fields right before each
 * call. Before the fight the player is taken off the vehicle, and afterwards it is given back from
 * backupVehicle. Player weapons and mini bosses come from pools that reuse entries by their isPlay
 * flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class FieldBossManager : MonoBehaviour
{
    /// <summary>
    /// Depth the boss is placed at when SHOWBOSS begins. Init also uses it as the x of the poison
    /// effects.
    /// </summary>
    [HideInInspector]
    [Header("BOSS")]
    public const float BOSSBASEZ = 400;
    [HideInInspector]
    public const float BOSSBASEY = 500;
    /// <summary>
    /// Run distance that starts the first encounter in the default run type.
    /// </summary>
    const int VIEWDISTANCE = 150000;
    /// <summary>
    /// Seconds the boss stays in PLAY before hideTime ends the fight.
    /// </summary>
    public const float VIEWTIME = 90;
    /// <summary>
    /// Used as the 60 second wait after HIDE before the next showTime, and also as the frame-rate
    /// factor in CheckMove, so an introDegree step means units per frame at 60 fps.
    /// </summary>
    const float NEXTTIME = 60;


    /// <summary>
    /// Template for the debug buttons that Start adds to the pause popup.
    /// </summary>
    public GameObject PrefabBtn;
    /// <summary>
    /// Debug buttons by grid slot 0 to 59. Only Start allocates this array, and only on TEST or DEV
    /// servers, so CreateBtn and the label-updating handlers depend on that branch having run.
    /// </summary>
    GameObject[] btns;

    /// <summary>
    /// Empty animation library that RemoveAllUsingObjectsFromMemory puts on every boss animator
    /// before the pooled objects are destroyed.
    /// </summary>
    public tk2dSpriteAnimation animEmpty;

    /// <summary>
    /// Boss resting x. Init sets it from the zoom layout, and SetBossBaseX then overwrites it from
    /// the boss direction through GetBasePos.
    /// </summary>
    [HideInInspector]
    public int BOSSBASEX;
    /// <summary>
    /// Magnet guide value for the fight, copied into magnetGuide on DOSHOW. Init sets it per zoom
    /// layout.
    /// </summary>
    [HideInInspector]
    int MAGNETGUIDE;
    /// <summary>
    /// Ice bolt start position for the fight, copied into icevoltStartposition on DOSHOW.
    /// </summary>
    [HideInInspector]
    int ICEVOLTSTARTPOSITION;
    /// <summary>
    /// Player x that the ride sequences move toward: 205 without zoom, 1000 with zoom.
    /// </summary>
    [HideInInspector]
    public float PLAYERX;
    /// <summary>
    /// Land count applied to Main.landsLen when SETLAND begins. Outside the fight, Init uses 21.
    /// </summary>
    [HideInInspector]
    public int LANDLENGTH;
    /// <summary>
    /// Chooses the zoomed layout in Init, and turns on the camera, mask and pet animation in DOSHOW
    /// and DOHIDE.
    /// </summary>
    public bool isZoom;

	/// <summary>
	/// In-play item number saved when the player dismounts and put back when the vehicle is
	/// remounted.
	/// </summary>
	int backupItem = 0;
    public UIFont redFont;
    public UIFont yellowFont;
	public UIFont bossFont;

	/// <summary>
	/// Height one land above lands[10], set when DOSHOW begins.
	/// </summary>
	[HideInInspector]
	public float bigStoneLand;

    /// <summary>
    /// Loop counter shared by the Reset methods.
    /// </summary>
    int num = 0;

    /// <summary>
    /// Side the boss enters from. NONE is used as a default argument meaning "use c_dir".
    /// </summary>
    public enum DIR
    {
        LEFT,
        RIGHT,
        CENTER,
        NONE
    }
    /// <summary>
    /// Current boss side, chosen in SetBossType.
    /// </summary>
    public DIR c_dir;
    public Boss PrefabFieldBoss;
    [HideInInspector]
    public Boss fieldBoss;

    /// <summary>
    /// Encounter states. NONE and START are aliases of HIDE and DOSHOW, so they compare equal to
    /// those values.
    /// </summary>
    public enum TYPE
    {
        HIDE,//배경만
        DOHIDE,//돌아가고있음.
        SETLAND,//보스땅만들기
        DOSHOW,//시작연출중
        HIDERIDE,//타던거사라짐
        SHOWRIDE,//다시타기
        SHOWBOSS,//등장중
        HIDEBOSS,//퇴장중
        DESTROYBOSS,//격파중
        DELAY,
        PLAY,
        NONE = HIDE,//보스 없음
        START = DOSHOW//시작연출중
    }
    /// <summary>
    /// Current encounter state. HIDE means no boss is active.
    /// </summary>
    TYPE type = TYPE.HIDE;
    [HideInInspector]
    public int lv = 0;
    [HideInInspector]
    public int bossType;
    /// <summary>
    /// Marks which of the five boss types have been used this run. It is created only in GameStart,
    /// so GameStart has to run before SETLAND is entered.
    /// </summary>
    bool[] isBosstypes;
    /// <summary>
    /// 보스 방향성
    /// </summary>
    int bossDirX;
    /// <summary>
    /// 보스 높이 방향
    /// </summary>
    float bossDirY;


    /// <summary>
    /// Shared completion flag. Each state sets it true at the top of a frame, and every step that
    /// still has to move clears it. A state moves on only if it is still true at the end of the
    /// frame.
    /// </summary>
    bool check;
    /// <summary>
    /// Target value that the next CheckMove call moves toward.
    /// </summary>
    float checkValue;
    /// <summary>
    /// Flips whether boss map segments are inserted. Init turns it back on.
    /// </summary>
    public void ToggleMakeLand()
    {
        isMakeLand = !isMakeLand;
    }
    /// <summary>
    /// While true, MoveAndUpdate keeps inserting boss map segments, except during DOHIDE.
    /// </summary>
    bool isMakeLand;

    /// <summary>
    /// Flips auto fire. The flag is read by MoveAndUpdate, PlayerShot, PlayerJumpShot and SHOWBOSS.
    /// </summary>
    public void ToggleAutoShot()
    {
        autoShot = !autoShot;
    }
    /// <summary>
    /// When true, the weapon icon follows the player and fires at the boss once per second in PLAY,
    /// and jump shots no longer aim at the boss.
    /// </summary>
    public bool autoShot;

    /// <summary>
    /// Per-frame fall step for the destroyed boss, set from its height when DESTROYBOSS begins.
    /// </summary>
    float dropSpeed;
    /// <summary>
    /// Boss x where the fall ends.
    /// </summary>
    float dropX;
    /// <summary>
    /// Boss x where the fall starts. Together with dropX it turns the current x into a 0 to 1
    /// progress value.
    /// </summary>
    float dropStartX;

    /// <summary>
    /// Cached y positions of the two camera masks, moved in the zoomed DOSHOW and DOHIDE animation.
    /// </summary>
    float mask0y = 0;
    float mask1y = 0;

    /// <summary>
    /// Map index returned by the last InsertBossMap call. When the map start index passes it,
    /// another boss segment is inserted. SETLAND resets it to 0.
    /// </summary>
    int FinishEndIndex;
    [HideInInspector]
    public int magnetGuide;
    [HideInInspector]
    public float icevoltStartposition;

    /// <summary>
    /// Dust effect under the dismounting vehicle. It is created again when it is null or when its x
    /// is -1000.
    /// </summary>
    Effect _effDust;
    /// <summary>
    /// Bomb icon that follows the player while auto fire is on. Auto shots start from its position.
    /// </summary>
    PlayerWeapon weaponIcon;
    /// <summary>
    /// Copy of the player's shadow, drawn under the riderless vehicle while it leaves or comes
    /// back.
    /// </summary>
    FieldSprite shadowRide;

    public UIBoss ui;

    /// <summary>
    /// Scratch holder for the target returned by GetTarget.
    /// </summary>
    FieldObject tmpObject;
    string tmpstr;
    /// <summary>
    /// For each clan, two "CHAR" strings. A playing character whose blood type matches either one
    /// gets the clan attack bonus.
    /// </summary>
    Dictionary<UIBoss.CLANTYPE, string[]> dicClansATKCRT;

    /// <summary>
    /// Records whether the distance shield was active when the player dismounted, so the shield is
    /// created again on remount.
    /// </summary>
    Xbool2 backupVehicleDistanceShield = new Xbool2(false);

    /// <summary>
    /// Outside CLANS runs this returns 0. Otherwise it builds "CHAR" plus the character's bloodType
    /// and returns 0.3 if that string equals either entry for the current clan. Example: clan
    /// KRAKEN with bloodType 4 gives "CHAR4", which matches the second entry, so the result is 0.3.
    /// </summary>
    public float GetClansBonusATK()
    {
        if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
            return 0;
        tmpstr = "CHAR" + PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType;
        return dicClansATKCRT[ui.GetClanType()][0] == tmpstr || dicClansATKCRT[ui.GetClanType()][1] == tmpstr ? 0.3f : 0;
    }
    /// <summary>
    /// Substring(4) drops the "CHAR" prefix and parses the rest, so "CHAR5" gives 5. isFirst
    /// chooses the clan's first or second entry.
    /// </summary>
    public int GetClansATKBonusCRT(bool isFirst)
    {
        return int.Parse(dicClansATKCRT[ui.GetClanType()][isFirst ? 0 : 1].Substring(4));
    }

    /// <summary>
    /// Fills the five-entry life and score tables. SetBossType treats the last index of BossLifes
    /// as the final encounter, and lv equal to that index gives boss type 4.
    /// </summary>
    void Awake()
    {
        BossLifes = new List<float>();
        BossLifes.Add(3500);
        BossLifes.Add(7000);
        BossLifes.Add(11100);
        BossLifes.Add(17100);
        BossLifes.Add(20400);

        BossScores = new List<long>();
        BossScores.Add(10000000);
        BossScores.Add(20000000);
        BossScores.Add(30000000);
        BossScores.Add(40000000);
        BossScores.Add(50000000);

        // Each clan maps to two character codes. GetClansBonusATK and GetClansATKBonusCRT read
        // them.
        dicClansATKCRT = new Dictionary<UIBoss.CLANTYPE, string[]>();
        dicClansATKCRT[UIBoss.CLANTYPE.KRAKEN] = new string[] { "CHAR5", "CHAR4" };
        dicClansATKCRT[UIBoss.CLANTYPE.PRAU] = new string[] { "CHAR3", "CHAR7" };
        dicClansATKCRT[UIBoss.CLANTYPE.LEVIATHAN] = new string[] { "CHAR1", "CHAR6" };
        dicClansATKCRT[UIBoss.CLANTYPE.BAHAMUT] = new string[] { "CHAR8", "CHAR2" };
    }

    /// <summary>
    /// Debug buttons are created only when the server target is TEST or DEV. TESTCLANBOSS starts at
    /// MAX, so the clan button shows MAX until it is first clicked.
    /// </summary>
    void Start()
    {
        TESTCLANBOSS = UIBoss.CLANTYPE.MAX;
        if (((LormevexOrgServer)LormevexServer.instance)._targetServer == LormevexOrgServer.SERVER.TEST || ((LormevexOrgServer)LormevexServer.instance)._targetServer == LormevexOrgServer.SERVER.DEV)
        {
            btns = new GameObject[60];
            CreateBtn(0, "ADD LIFE 100", OnClickAddLife100);
            CreateBtn(1, "ADD SHELD 100", OnClickAddShield100);
            CreateBtn(2, "ADD LIFE", OnClickAddLife);
            CreateBtn(3, "ADD SHELD", OnClickAddShield);
            CreateBtn(5, "SHELD 0", OnClickShield0);
            CreateBtn(6, "LIFE 0", OnClickAddLife0);
            CreateBtn(10, "BACKGROUND▷", OnClickBackground);
            CreateBtn(11, "BACKGROUND◁", OnClickBackground2);
            CreateBtn(12, "LAND▷", OnClickLand);
            CreateBtn(13, "LAND◁", OnClickLand2);
            // The label shows the opposite of whether the key is present, the same way
            // OnClickOneDayCheck labels it.
            if (PlayerPrefs.HasKey("PREFAB_ONE_DAY_CHECK"))
                CreateBtn(15, "DAY_CHECK:false", OnClickOneDayCheck);
            else
                CreateBtn(15, "DAY_CHECK:true", OnClickOneDayCheck);
            CreateBtn(17, "SPEED Lv1. (1%)", OnClickSpeedUp);
            CreateBtn(18, "SPEED RESET", OnClickSpeedReset);
            CreateBtn(40, "BOSS VIEW 1sec", OnClickBossView);
            CreateBtn(41, "BOSS HIDE 1sec", OnClickBossHide);
            CreateBtn(43, TESTCLANBOSS.ToString(), OnClickChangeClanBoss);
            CreateBtn(50, "BOSS DMG 500", OnClickBOSSDMG500);
            CreateBtn(51, "BOSS DMG 50000", OnClickBOSSDMG50000);
            CreateBtn(52, "BOSS LIFE +500", OnClickBossLife);
            CreateBtn(53, "BOSS DEFEAT", OnClickBossDefeat);
            CreateBtn(54, "GD up " + Main.GetInstance().goldDragon.moveSpeed, OnClickGoldDragonSpeedUp);
            CreateBtn(55, "GD down " + Main.GetInstance().goldDragon.moveSpeed, OnClickGoldDragonSpeedDown);
            CreateBtn(56, "ITEM_BIG", OnClickItemBig);
        }
        // Runs for every server target. It puts the fever number label under the fever gauge's
        // transform.
        UIManager.GetInstance().feverNumberLabel.transform.parent = UIManager.GetInstance().feverGauge.transform;
    }

    /// <summary>
    /// Puts a debug button in a grid with ten rows per column. Column pos/10 adds 195 to x and row
    /// pos%10 lowers y by 60. Example: pos 17 is column 1, row 7, so it lands at x -400, y -450.
    /// Each button's background and collider are widened to 180.
    /// </summary>
    void CreateBtn(int pos, string str, UIEventListener.VoidDelegate cbk)
    {
        btns[pos] = (GameObject)Instantiate(PrefabBtn);
        // Parented beside the pause popup's menu button, so the button appears inside that popup.
        btns[pos].transform.parent = UIManager.GetInstance().popupPaused.btnGoMenu.transform.parent;
        UIEventListener.Get(btns[pos].gameObject).onClick = cbk;
        btns[pos].transform.localPosition = new Vector3(-595 + Mathf.FloorToInt(pos / 10) * 195, -30 - 60 * (pos % 10), 200);
        btns[pos].transform.FindChild("lbl").GetComponent<UILabel>().text = str;
        btns[pos].transform.FindChild("lbl").localScale = new Vector3(21, 21, 1);
        Vector3 size = btns[pos].transform.FindChild("Background").localScale;
        size.x = 180;
        btns[pos].transform.FindChild("Background").localScale = size;
        size = btns[pos].GetComponent<BoxCollider>().size;
        size.x = 180;
        btns[pos].GetComponent<BoxCollider>().size = size;
    }

    /// <summary>
    /// isBomb first starts the item manager's all-kill. The boss takes the damage only in PLAY and
    /// only while its life is above 0. The damage is applied at the boss's own position.
    /// </summary>
    public void ItemDamage(int dmgValue, bool isBomb = true)
    {
        if (isBomb)
            Main.GetInstance().itemStatusManager.StartAllKill();
        if (IsTypePlay() && fieldBoss.GetLife() > 0)
            fieldBoss.Damage(fieldBoss.x, fieldBoss.y, dmgValue, true);
    }

    /// <summary>
    /// Flips auto fire, rewrites the label of the button in slot 0 and shows the weapon icon only
    /// while auto fire is on.
    /// </summary>
    void OnClickBtn(GameObject go)
    {
        ToggleAutoShot();
        btns[0].transform.FindChild("lbl").GetComponent<UILabel>().text = autoShot ? "MAGIC:AUTO" : "MAGIC:JUMP";
        weaponIcon.gameObject.SetActive(autoShot);
    }
    /// <summary>
    /// Allowed only while no boss is active, because Init rebuilds the camera and positions for the
    /// new zoom mode and resets the state to HIDE.
    /// </summary>
    void OnClickCamera(GameObject go)
    {
        if (type != TYPE.HIDE)
            return;
        isZoom = !isZoom;
        btns[1].transform.FindChild("lbl").GetComponent<UILabel>().text = isZoom ? "CAM:ZOOMOUT" : "CAM:NONE";
        Init();
    }

    /// <summary>
    /// Sets showTime one second ahead. The showTime branch in MoveAndUpdate then enters SETLAND
    /// once that time has passed, in any run type that gets past the early returns.
    /// </summary>
    void OnClickBossView(GameObject go)
    {
        if (type != TYPE.HIDE)
            return;
        showTime = Time.time + 1;
    }
    /// <summary>
    /// Sets hideTime one second ahead. The PLAY state then triggers the last bomb and HIDEBOSS.
    /// </summary>
    void OnClickBossHide(GameObject go)
    {
        if (type == TYPE.HIDE)
            return;
        hideTime = Time.time + 1f;
    }

    /// <summary>
    /// Adds one rebirth, then refreshes the rebirth display and the skill buttons.
    /// </summary>
    void OnClickAddLife(GameObject go)
    {
        Main.GetInstance().player.rebirthCount++;
        Main.GetInstance().player.updateRebirthCount();
        UIManager.GetInstance().InitUsingSkills();
    }
    void OnClickAddLife100(GameObject go)
    {
        Main.GetInstance().player.rebirthCount += 100;
        Main.GetInstance().player.updateRebirthCount();
        UIManager.GetInstance().InitUsingSkills();
    }

    /// <summary>
    /// Adds a ready shield and starts the shield item so it takes effect.
    /// </summary>
    void OnClickAddShield(GameObject go)
    {
        Main.GetInstance().itemStatusManager.readyShieldNum++;
        Main.GetInstance().itemStatusManager.StartShieldItem();
    }
    void OnClickAddShield100(GameObject go)
    {
        Main.GetInstance().itemStatusManager.readyShieldNum += 100;
        Main.GetInstance().itemStatusManager.StartShieldItem();
    }

    void OnClickShield0(GameObject go)
    {
        Main.GetInstance().itemStatusManager.StopShieldAllGrade();
    }
    /// <summary>
    /// Only in PLAY. Passes -500 as the damage amount, then refreshes the boss UI.
    /// </summary>
    void OnClickBossLife(GameObject go)
    {
        if (type != TYPE.PLAY)
            return;
        fieldBoss.Damage(fieldBoss.x, fieldBoss.y, -500, true);
        ui.UpdateAndMove();
    }
    void OnClickBossDefeat(GameObject go)
    {
        fieldBoss.Defeat();

    }
    /// <summary>
    /// Both speed buttons show the current speed, so each handler updates its own label and the
    /// label of its partner in slot 55 or 54.
    /// </summary>
    void OnClickGoldDragonSpeedUp(GameObject go)
    {
        Main.GetInstance ().goldDragon.moveSpeed += 0.1f;
        go.GetComponentInChildren<UILabel> ().text = "GD up" + Main.GetInstance ().goldDragon.moveSpeed;
        btns [55].GetComponentInChildren<UILabel> ().text = "GD down" + Main.GetInstance ().goldDragon.moveSpeed;
    }
    void OnClickGoldDragonSpeedDown(GameObject go)
    {
        Main.GetInstance ().goldDragon.moveSpeed -= 0.1f;
        go.GetComponentInChildren<UILabel> ().text = "GD down" + Main.GetInstance ().goldDragon.moveSpeed;
        btns [54].GetComponentInChildren<UILabel> ().text = "GD up" + Main.GetInstance ().goldDragon.moveSpeed;
    }
    /// <summary>
    /// Toggles the bomb item: it starts with the argument 1800 when it is off and stops when it is
    /// on.
    /// </summary>
    void OnClickItemBig(GameObject go)
    {
		if (Main.GetInstance ().itemStatusManager.isBombOn == false) {
			Main.GetInstance ().itemStatusManager.StartBombItem (1800, false);
		} else {
			Main.GetInstance ().itemStatusManager.StopBombItem ();
		}
    }

    /// <summary>
    /// Toggles the saved key. The label shows "true" when the key is absent and "false" when it is
    /// present.
    /// </summary>
    void OnClickOneDayCheck(GameObject go)
    {
        if (PlayerPrefs.HasKey("PREFAB_ONE_DAY_CHECK"))
        {
            PlayerPrefs.DeleteKey("PREFAB_ONE_DAY_CHECK");
            go.GetComponentInChildren<UILabel>().text = "DAY_CHECK:true";
        }
        else
        {
            PlayerPrefs.SetInt("PREFAB_ONE_DAY_CHECK", 1);
            go.GetComponentInChildren<UILabel>().text = "DAY_CHECK:false";
        }
    }

    /// <summary>
    /// Clan boss chosen by the debug button. MAX means none has been chosen yet.
    /// </summary>
    public UIBoss.CLANTYPE TESTCLANBOSS = UIBoss.CLANTYPE.MAX;
    /// <summary>
    /// Cycles KRAKEN, PRAU, LEVIATHAN, BAHAMUT and back to KRAKEN. BAHAMUT and MAX both fall into
    /// the default case and go to KRAKEN.
    /// </summary>
    void OnClickChangeClanBoss(GameObject go)
    {
        switch (TESTCLANBOSS)
        {
            case UIBoss.CLANTYPE.KRAKEN:
                TESTCLANBOSS = UIBoss.CLANTYPE.PRAU;
                break;

            case UIBoss.CLANTYPE.PRAU:
                TESTCLANBOSS = UIBoss.CLANTYPE.LEVIATHAN;
                break;

            case UIBoss.CLANTYPE.LEVIATHAN:
                TESTCLANBOSS = UIBoss.CLANTYPE.BAHAMUT;
                break;

            default:
                TESTCLANBOSS = UIBoss.CLANTYPE.KRAKEN;
                break;
        }
        go.GetComponentInChildren<UILabel>().text = TESTCLANBOSS.ToString();
    }
    /// <summary>
    /// Only in PLAY. The damage passed is BOSSBASEY, which is 500.
    /// </summary>
    void OnClickBOSSDMG500(GameObject go)
    {
        if (type != TYPE.PLAY)
            return;
        fieldBoss.Damage(fieldBoss.x, fieldBoss.y, BOSSBASEY, true);
        ui.UpdateAndMove();
    }
    void OnClickBOSSDMG50000(GameObject go)
    {
        if (type != TYPE.PLAY)
            return;
        fieldBoss.Damage(fieldBoss.x, fieldBoss.y, 50000, true);
        ui.UpdateAndMove();
    }

    void OnClickAddLife0(GameObject go)
    {
        Main.GetInstance().player.rebirthCount = 0;
        Main.GetInstance().player.updateRebirthCount();
        UIManager.GetInstance().InitUsingSkills();
    }
    /// <summary>
    /// Background index for the debug buttons. It wraps between 1 and 26.
    /// </summary>
    int testbackground = 0;
    /// <summary>
    /// Steps forward and wraps 26 to 1. Indices 8, 9 and 10 jump to 11, so 7 is followed by 11.
    /// </summary>
    void OnClickBackground(GameObject go)
    {
        testbackground++;
        if (testbackground > 26)
            testbackground = 1;
        if(testbackground==8||testbackground==9||testbackground==10)
            testbackground = 11;

        Main.GetInstance().changeBackground(true, testbackground);
    }
    /// <summary>
    /// Steps back and wraps 0 to 26. Index 10 jumps to 7, so 11 is followed by 7 and 8 and 9 are
    /// never reached.
    /// </summary>
    void OnClickBackground2(GameObject go)
    {
        testbackground--;
        if (testbackground < 1)
            testbackground = 26;
        if(testbackground==10)
            testbackground = 7;

        Main.GetInstance().changeBackground(true, testbackground);
    }
    /// <summary>
    /// Starts at -1 so the first forward click loads land 0. It wraps between 0 and 14.
    /// </summary>
    int testland = -1;
    /// <summary>
    /// Sets the stage number, then loads the land sprite named with that index and passes
    /// Main.InitLand as the load callback.
    /// </summary>
    void OnClickLand(GameObject go)
    {
        testland++;
        if (testland > 14)
            testland = 0;
        Main.GetInstance().SetStageNum(testland);
        ResourceManager.GetInstance().SetLoadLand(Main.GetInstance().InitLand, "sp_s3_land_" + testland);

    }
    void OnClickLand2(GameObject go)
    {
        testland--;
        if (testland < 0)
            testland = 14;
        Main.GetInstance().SetStageNum(testland);
        ResourceManager.GetInstance().SetLoadLand(Main.GetInstance().InitLand, "sp_s3_land_" + testland);
    }
    /// <summary>
    /// Ends fever and moves the map read position to the index where fever ends.
    /// </summary>
    void OnClickFeverOut(GameObject go)
    {
		
        Main.GetInstance().itemStatusManager.EndFever();
        Main.GetInstance().mapFullDataStartIndex = Main.GetInstance().itemStatusManager.feverEndIndex;
    }
   
    /// <summary>
    /// Stops at MAX_SPEEDLV - 1. The label rounds the speed to two decimals, so 1.234 becomes
    /// RoundToInt(123.4) = 123, which prints as 1.23. The pause popup's time scale is set to the
    /// new speed.
    /// </summary>
    void OnClickSpeedUp(GameObject go)
    {
        if (Main.GetInstance().speedManager.speedLv >= Main.GetInstance().speedManager.MAX_SPEEDLV - 1)
        {
            return;
        }
        Main.GetInstance().speedManager.UpSpeed(Main.GetInstance().speedManager.speedLv + 1);
        btns[17].GetComponentInChildren<UILabel>().text = "SPEED Lv" + Main.GetInstance().speedManager.speedLv + ". (" + (Mathf.RoundToInt (Main.GetInstance ().speedManager.GetSpeed () * 100) * 0.01f) + "%)";

        UIManager.GetInstance().popupPaused.SetTimeScale(Main.GetInstance().speedManager.GetSpeed());
    }
    /// <summary>
    /// Goes back to speed level 1, relabels button 17 and syncs the time scale.
    /// </summary>
    void OnClickSpeedReset(GameObject go)
    {
        Main.GetInstance().speedManager.UpSpeed(1);
        btns[17].GetComponentInChildren<UILabel>().text = "SPEED Lv" + Main.GetInstance().speedManager.speedLv + ". (" + (Mathf.RoundToInt (Main.GetInstance ().speedManager.GetSpeed () * 100) * 0.01f) + "%)";

        UIManager.GetInstance().popupPaused.SetTimeScale(Main.GetInstance().speedManager.GetSpeed());
    }
    /// <summary>
    /// Returns -1 while no boss is active or the boss land is being built. In every other state it
    /// returns the boss UI's speed.
    /// </summary>
    public float GetSpeed()
    {
		
        if (type == TYPE.HIDE || type==TYPE.SETLAND)
            return -1;
        return ui.GetSpeed();

    }
    /// <summary>
    /// Sets the SETLAND deadline. The tutorial step in SETLAND needs a new value here after it
    /// clears nextTime to -1.
    /// </summary>
    public void SetNextTime(float value)
    {
        nextTime = Time.time + value;
    }

	public TYPE GetCurrentType(){
		return type;
	}

    /// <summary>
    /// True only during the fight itself. ItemDamage and the shot methods check it before they hit
    /// the boss.
    /// </summary>
    public bool IsTypePlay()
    {
        return type == TYPE.PLAY;
    }
	public float GetHideTime(){
		return hideTime;
	}

	///<summary> 보스 라이프 </summary>
	[HideInInspector]
	public List<float> BossLifes;

    /// <summary>
    /// Score per encounter, five entries filled in Awake.
    /// </summary>
    public List<long> BossScores;
    /// <summary>
    /// Clears the encounter count and the used-type flags, resets the UI and the state, and records
    /// the current vehicle as both the run-start vehicle and the one to give back after each fight.
    /// </summary>
    public void GameStart()
    {
        lv = 0;
        isBosstypes = new bool[5];
        ui.Init();
        Init();
        SetbacupVehicle(Main.GetInstance().player.vehicle);
    }
    /// <summary>
    /// Vehicle at run start, given back by ReturnVehicle.
    /// </summary>
    string mainBackupVehicle;

    /// <summary>
    /// 보스전에 사용하는 백업차량
    /// </summary>
    string backupVehicle;
    /// <summary>
    /// Also saves the current in-play item number before recording the new vehicle, so that number
    /// is put back on remount.
    /// </summary>
    public void SetbackupVehicleRelay(string str)
    {
        backupItem = (int)PlayerInfo.GetInstance().useItemInPlaying_ItemNum;
        SetbackupVehicleBase(str);

    }
    /// <summary>
    /// Sets the run-start vehicle as well, unlike the relay variant, which sets only the fight
    /// backup.
    /// </summary>
    public void SetbacupVehicle(string str)
    {

        mainBackupVehicle = str;
        SetbackupVehicleBase(str);
    }
    /// <summary>
    /// Stores the backup vehicle and copies the current jump count maximum and the descent flag
    /// into PlayerInfo's back fields.
    /// </summary>
    void SetbackupVehicleBase(string str)
    {

        backupVehicle = str;
        PlayerInfo.GetInstance().backjumpCountMax = (int)PlayerInfo.GetInstance().jumpCountMax;
        PlayerInfo.GetInstance().backisDescents = (bool)PlayerInfo.GetInstance().isDescents;
    }
    public string GetbackupVehicle()
    {
        return backupVehicle;
    }
    /// <summary>
    /// Level 0 picks a random type from 0 to 3, since the integer Random.Range excludes its
    /// maximum. The last level always uses type 4. The levels in between alternate between the
    /// pairs {0,1} and {2,3} and prefer the one not used yet. Example: 1, then a random choice from
    /// 2 or 3 (say 2), then 0 because 1 is marked, then 3 because 2 is marked, then 4. This way
    /// each of the five types shows up once.
    /// </summary>
    void SetBossType()
    {
        if (lv == 0)
        {
			bossType = Random.Range(0, 4);
        }
        else if (lv == BossLifes.Count - 1)
        {
            bossType = lv;
        }
        else
        {
            if (bossType == 0 || bossType == 1)
            {
                if (isBosstypes[2])
                {
                    bossType = 3;
                }
                else if (isBosstypes[3])
                {
                    bossType = 2;
                }
                else
                {
                    bossType = Random.Range(2, 4);
                }
            }
            else
            {
                if (isBosstypes[0])
                {
                    bossType = 1;
                }
                else if (isBosstypes[1])
                {
                    bossType = 0;
                }
                else
                {
                    bossType = Random.Range(0, 2);
                }
            }
        }
        // The type is marked as used before a CLANS run replaces it with 0 below.
        isBosstypes[bossType] = true;
        // Types 0 and 1 enter from the right, 2 and 3 from the left, and type 4 from the center.
        if (bossType == 0 || bossType == 1)
        {
            c_dir = DIR.RIGHT;
        }
        else if (bossType == 2 || bossType == 3)
        {
            c_dir = DIR.LEFT;
        }
        else
        {
            c_dir = DIR.CENTER;
        }

        if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
        {
            c_dir = fieldBoss.getStartDir();
            bossType = 0;
        }


        // Runs after c_dir is final. NONE means these calls use c_dir for the boss base x and the
        // effect scale.
        SetBossBaseX(DIR.NONE);
        SetBossScale(DIR.NONE);
        fieldBoss.Init();
        fieldBoss.SetDir(c_dir);
    }
    /// <summary>
    /// Runs when DOSHOW begins. It rebuilds the boss effects and the per-fight effects, and resets
    /// the weapon and mini boss pools before the boss enters.
    /// </summary>
    public void InitBossObjectEffect()
    {
        fieldBoss.InitEffect();
        fieldBoss.SetDir(c_dir);
        InitEffectLand();
        InitEffectFreeze();
        InitPlayerWeapon();
        InitMiniboss();

        fieldBoss.LoadeResourceMini();
    }
    public void SetBossScale(DIR dirValue = DIR.NONE)
    {
        if (dirValue == DIR.NONE)
            dirValue = c_dir;
        fieldBoss.SetEffectScale(dirValue);
    }
    /// <summary>
    /// Sets BOSSBASEX from the direction, replacing the value Init chose for the zoom layout.
    /// </summary>
    void SetBossBaseX(DIR dirValue = DIR.NONE)
    {
        if (dirValue == DIR.NONE)
            dirValue = c_dir;
        BOSSBASEX = GetBasePos(dirValue);
    }
    /// <summary>
    /// LEFT gives 0 and RIGHT gives 1205. CENTER and NONE both give 850.
    /// </summary>
    public int GetBasePos(DIR dirValue)
    {
        switch (dirValue)
        {
            case DIR.LEFT:
                return 0;
            case DIR.RIGHT:
                return 1205;
        }
        return 850;
    }
    /// <summary>
    /// Brings the encounter back to its idle layout. It is called from GameStart, from the camera
    /// debug button and each time HIDE is entered.
    /// </summary>
    public void Init()
    {
        type = TYPE.HIDE;

        // Stage 9 gets new sea wave and water effects on every Init. ResetSeaWave and
        // ResetWaterPong destroy the previous ones first.
        if (Main.GetInstance().GetStageNum() == 9)//clan water
        {
            ResetSeaWave();
            EffSeaWave = ((GameObject)Instantiate(PrefabSeaWave)).GetComponentInChildren<ParticleSystem>();
            // The particle system sits under a parent object. That parent is attached to Main's
            // parent, toggled on and off, and later destroyed by ResetSeaWave.
            EffSeaWave.transform.parent.parent = Main.GetInstance().transform.parent;
            EffSeaWave.transform.parent.localPosition = Vector3.zero;
            EffSeaWave.transform.parent.gameObject.SetActive(false);

            ResetWaterPong();
            effWaterPong = new FieldObject[3];

            // Three copies are placed at the same spot. They are then stopped and hidden until
            // boss code turns them on.
            for (int i = 0; i < effWaterPong.Length; i++)
            {
                effWaterPong[i] = ((GameObject)Instantiate(PrefabWaterPong)).GetComponent<FieldObject>();
                effWaterPong[i].transform.parent = Main.GetInstance().transform;
                vec3.x = 950;
                vec3.y = -100;
                vec3.z = 250;
                effWaterPong[i].transform.localPosition = vec3;
            }
            for (int i = 0; i < effWaterPong.Length; i++)
            {
                EffectManager.GetInstance().StopParticle(effWaterPong[i].particle);
                effWaterPong[i].gameObject.SetActive(false);
            }
        }
        // Stage 8 builds the poison effects the same way, at x BOSSBASEZ.
        if (Main.GetInstance().GetStageNum() == 8)//clan poison
        {
            ResetPoisonPong();
            effPoisonPong = new FieldObject[3];

            for (int i = 0; i < effPoisonPong.Length; i++)
            {
                effPoisonPong[i] = ((GameObject)Instantiate(PrefabPoisonPong)).GetComponent<FieldObject>();
                effPoisonPong[i].transform.parent = Main.GetInstance().transform;
                vec3.x = BOSSBASEZ;
                vec3.y = -30;
                vec3.z = 151;
                effPoisonPong[i].transform.localPosition = vec3;
            }
            for (int i = 0; i < effPoisonPong.Length; i++)
            {
                EffectManager.GetInstance().StopParticle(effPoisonPong[i].particle);
                effPoisonPong[i].gameObject.SetActive(false);
            }
        }

        // Every Init turns land insertion back on and clears both timers. -1 means "not scheduled"
        // for showTime and hideTime.
        isMakeLand = true;
        showTime = -1;
        hideTime = -1;
        if (ui == null)
        {
            ui.gameObject.SetActive(false);
        }
        // The boss object is created once, placed next to the player and reused for every later
        // encounter.
        if (fieldBoss == null)
        {
            fieldBoss = (Boss)Instantiate(PrefabFieldBoss);
            fieldBoss.transform.parent = Main.GetInstance().player.transform.parent;
        }


        fieldBoss.gameObject.SetActive(false);
        fieldBoss.pnl.localScale = new Vector3(2, 2, 1);

        // Zoom layout: wide camera masks, a 2x background, and positions for the boss, magnet, ice
        // bolt, player and land count that suit the wider view.
        if (isZoom)
        {
            CameraManager.GetInstance().mask0.transform.localScale = new Vector3(3000,CameraManager.GetInstance().mask0.transform.localScale.y, CameraManager.GetInstance().mask0.transform.localScale.z);
            CameraManager.GetInstance().mask1.transform.localScale = new Vector3(3000, CameraManager.GetInstance().mask1.transform.localScale.y, CameraManager.GetInstance().mask1.transform.localScale.z);
            Main.GetInstance().background.parent.localScale = new Vector3(2, 2, 1);
            Main.GetInstance().background.parent.localPosition = new Vector3(-1595, -480, 1000);



            BOSSBASEX = 2000;
            MAGNETGUIDE = 1500;
            ICEVOLTSTARTPOSITION = 2000;

            PLAYERX = 1000;
            LANDLENGTH = 30;
        }
        else
        {
            Main.GetInstance().background.parent.localScale = new Vector3(1.4f, 1.4f, 1);
            Main.GetInstance().background.parent.localPosition = new Vector3(-1595, -334, 1000);
            BOSSBASEX = 1205;
            MAGNETGUIDE = 1300;
            ICEVOLTSTARTPOSITION = 1000;

            PLAYERX = 205;

            LANDLENGTH = 21;
        }

        mask0y = CameraManager.GetInstance().mask0.transform.localPosition.y;
        mask1y = CameraManager.GetInstance().mask1.transform.localPosition.y;

        // Outside the fight the land count is 21. LANDLENGTH replaces it only when SETLAND begins.
        Main.GetInstance().landsLen = 21;
        CameraManager.GetInstance().centerX = -595;

        CameraManager.GetInstance().centerY = -320;
        mask0y = mask1y = 0;

        // Magnet and ice bolt values for the run without a boss. DOSHOW replaces them with the
        // fight values.
        magnetGuide = 1000;

        icevoltStartposition = 1000f;
        // These resting x values (205, 500 and 700) are the targets that MovePlayeRight uses when
        // moving left. The exit animation therefore returns the player and both pets to where Init
        // left them.
        Main.GetInstance().player.baseX = 205;
        Main.GetInstance().petSky.baseX = BOSSBASEY;
        Main.GetInstance().petLand.baseX = 700;
        // The ride shadow is copied once from the player's shadow and kept under the same parent.
        if (shadowRide == null)
        {
            shadowRide = (FieldSprite)Instantiate(Main.GetInstance().shadow);
            shadowRide.transform.parent = Main.GetInstance().shadow.transform.parent;
        }
        shadowRide.gameObject.SetActive(false);
        backupVehicleDistanceShield.Set(false);

        // DOSHOW turns off the item ability button, and this turns it back on.
        UIManager.GetInstance().btnUseItemAbillity.isEnabled = true;
        HideUI();

    }
    /// <summary>
    /// Spot beside the player, 110 units lower in x and 110 higher in y. The weapon icon follows
    /// it.
    /// </summary>
    float[] GetPlayerWeaponIcon()
    {
        return new float[] { Main.GetInstance().player.x - 110, Main.GetInstance().player.y + 110 };
    }
    /// <summary>
    /// 보스가 출현하는 시간을 왜곡시키는데 사용된다.
    /// </summary>
    float nextTime;
    /// <summary>
    /// Time of the next auto shot. It moves one second ahead after each check.
    /// </summary>
    float nextShot;
    /// <summary>
    /// Time that starts the next encounter while hidden. It is set to Time.time + 60 on entering
    /// HIDE, set by the debug button, and -1 when nothing is scheduled.
    /// </summary>
    float showTime;
    /// <summary>
    /// Time that ends PLAY. It is set to Time.time + VIEWTIME on entering PLAY and -1 otherwise.
    /// </summary>
    float hideTime;
    /// <summary>
    /// Main frame update. It first returns early in the listed cases: adventure runs, the
    /// unfinished tutorial for non-guests, playStatus other than STATUS_PLAY, all five levels
    /// completed, a paused game, fever, or a booster active while no boss is shown.
    /// </summary>
    public void MoveAndUpdate()
    {
        if (Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE)
            return;
        if(PlayerInfo.GetInstance().tutorialStep == 0 && !NetworkManager.isGuest){
            return;
        }

        if (Main.GetInstance().playStatus != Main.STATUS_PLAY)
            return;
        
        if (lv > 4 && type == TYPE.HIDE)
            return;
        if (Time.timeScale <= 0)
            return;


        if ((bool)Main.GetInstance().itemStatusManager.isFever)
            return;

        if ((bool)Main.GetInstance().itemStatusManager.isBoosterOn && type == TYPE.HIDE)
            return;


        // CLANS runs start an encounter once the distance passes 10 and no show is scheduled. A
        // character with the clan bonus waits 0.1 seconds in SETLAND instead of 3.
        if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS && Main.GetInstance().distance > 10 && type == TYPE.HIDE&&showTime ==-1)
        {
            NextType(TYPE.SETLAND);
            if (Main.GetInstance().bossManager.GetClansBonusATK() > 0)
            {
                nextTime = Time.time + 0.1f;
            }
            else {
                nextTime = Time.time + 3;
            }
            return;
        }

        // && binds tighter than ||. The first encounter of a default run starts by distance, but
        // only while showTime is -1. Later encounters start from the showTime that entering HIDE
        // sets 60 seconds ahead, and the second clause catches that once it passes.
        if (Main.GetInstance().m_runType == default(Main.RUNTYPE) && Main.GetInstance().distance > VIEWDISTANCE && type == TYPE.HIDE&&showTime ==-1||showTime>0&&type==TYPE.HIDE&&showTime<Time.time)
        {
            NextType(TYPE.SETLAND);
            return;
        }

        if (type == TYPE.HIDE)
            return;


        

        

        // Each time the map read position passes the end of the last inserted segment, another
        // boss segment is inserted and its end index is kept.
        if (isMakeLand && type != TYPE.DOHIDE)
        {
            if (Main.GetInstance().mapFullDataStartIndex > FinishEndIndex)
            {
                FinishEndIndex = Main.GetInstance().InsertBossMap();
            }
        }

        if(autoShot)
        {
            // Eases the icon 20% of the remaining gap per frame. Example: at x 0 with a target of
            // 100, it goes to 20, then 36, then 48.8.
            weaponIcon.x += (GetPlayerWeaponIcon()[0] - weaponIcon.x) * 0.2f;
            weaponIcon.y += (GetPlayerWeaponIcon()[1] - weaponIcon.y) * 0.2f;
            weaponIcon.RenderPosition();
        }        


        // Weapons and mini bosses update before the death check, so they keep moving while the
        // player is dead, even though the UI and the state do not.
        MoveAndUpdatePlayerWeapon();
        MoveAndUpdateMiniBoss();
        if (Main.GetInstance().player.isDied )
            return;
        ui.UpdateAndMove();

        switch (type)
        {
            case TYPE.SETLAND:
                    // Without zoom, the player's controls are locked for the last 0.7 seconds
                    // before nextTime.
                    if (nextTime - Time.time < 0.7f && !isZoom)
                        Main.GetInstance().player.isControlLock.Set(true);

                    if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
                    {
                        if (nextTime != -1 && nextTime < Time.time)
                        {
                            NextType(TYPE.DOSHOW);
                        }
                        break;
                    }

                    // When nextTime passes and the tutorial popup is not showing, nextTime becomes
                    // -1 and the popup opens. Both checks need nextTime != -1, so this state then
                    // waits until SetNextTime sets a new time. If the time passes while the popup
                    // is already showing, DOSHOW begins.
                    if ((nextTime < Time.time && nextTime != -1) && !UISystemPopup.GetInstance().popupTutorialInfo.isView)
                    {
                        nextTime = -1;
                        UISystemPopup.OpenPopup(null, string.Empty, "tutorialinfoboss");
                    }
                    if ((nextTime < Time.time && nextTime != -1)&&UISystemPopup.GetInstance().popupTutorialInfo.isView)
                    {
                        NextType(TYPE.DOSHOW);
                        UISystemPopup.GetInstance().popupTutorialInfo.isView = false;
                    }
                break;
            // Show and hide use the same code with mirrored targets: show moves things right and
            // in, hide moves them back.
            case TYPE.DOHIDE:
            case TYPE.DOSHOW:
				check = true;
				// With no vehicle, a LEFT boss, or a CENTER boss while hiding, moves the player at
				// walking speed. MovePlayeRight moves right on show and back left on hide.
				if (Main.GetInstance ().player.vehicle == "") {
					if (c_dir == DIR.LEFT || (c_dir == DIR.CENTER && type == TYPE.DOHIDE))
						MovePlayeRight (type == TYPE.DOSHOW, false);
				}

                // Zoom animation: the camera scale goes to 0.5 and back to 0.75, centerX to -1000
                // and back to -595, centerY to -480 and back to -320, and the player x to 1000 and
                // back to 205. Both pets follow.
                if(isZoom)
                {
                    checkValue = type == TYPE.DOSHOW ? 0.5f : 0.75f;
                    introDegree = type == TYPE.DOSHOW ? -0.007f : 0.007f;
                    CheckMove(ref CameraManager.GetInstance().cameraForGame.scale);

                    checkValue = type == TYPE.DOSHOW ? -1000 : -595;
                    introDegree = type == TYPE.DOSHOW ? -10 : 10;
                    CheckMove(ref CameraManager.GetInstance().centerX);

                    checkValue = type == TYPE.DOSHOW ? -480 : -320;
                    introDegree = type == TYPE.DOSHOW ? -5 : 8;
                    CheckMove(ref CameraManager.GetInstance().centerY);

                    checkValue = type == TYPE.DOSHOW ? 1000 : 205;
                    introDegree = type == TYPE.DOSHOW ? 10 : -22;
                    CheckMove(ref Main.GetInstance().player.x);
                    Main.GetInstance().player.baseX = Main.GetInstance().player.x;
                    // Reaching the player target sets check back to true, even if the camera steps
                    // above cleared it in this frame. Later steps can still clear it again.
                    if (Main.GetInstance().player.x == checkValue)
                    {
                        check = true;
                    }

                    checkValue = type == TYPE.DOSHOW ? 1295 : BOSSBASEY;
                    CheckMove(ref Main.GetInstance().petSky.baseX);

                    checkValue = type == TYPE.DOSHOW ? 1495 : 700;
                    CheckMove(ref Main.GetInstance().petLand.baseX);


                    // The masks are Transform positions, so they are moved here by hand instead of
                    // through CheckMove. The first if steps a mask toward its target, and the
                    // second pins it to the target once it has passed. mask0 goes up to 640 and
                    // mask1 down to -640 on show.
                    checkValue = type == TYPE.DOSHOW? 640: 450;
                    introDegree = type == TYPE.DOSHOW ? 10 : -15;
                    if (mask0y < checkValue && introDegree > 0 || mask0y > checkValue && introDegree < 0)
                    {
                        mask0y = CameraManager.GetInstance().mask0.transform.localPosition.y + introDegree;
                        CameraManager.GetInstance().mask0.transform.localPosition = new Vector3(CameraManager.GetInstance().mask0.transform.localPosition.x, mask0y, CameraManager.GetInstance().mask0.transform.localPosition.z);
                        check = false;
                    }
                    if (mask0y > checkValue && introDegree > 0 || mask0y < checkValue && introDegree < 0)
                    {
                        mask0y =  checkValue;
                        CameraManager.GetInstance().mask0.transform.localPosition = new Vector3(CameraManager.GetInstance().mask0.transform.localPosition.x, mask0y, CameraManager.GetInstance().mask0.transform.localPosition.z);
                    }
                    checkValue = type == TYPE.DOSHOW ? -640 : -450;
                    introDegree = type == TYPE.DOSHOW ? -10 : 15;
                     if (mask1y < checkValue && introDegree > 0 || mask1y > checkValue && introDegree < 0)
                    {
                        mask1y = CameraManager.GetInstance().mask1.transform.localPosition.y + introDegree;
                        CameraManager.GetInstance().mask1.transform.localPosition = new Vector3(CameraManager.GetInstance().mask1.transform.localPosition.x, mask1y, CameraManager.GetInstance().mask1.transform.localPosition.z);
                        check = false;
                    }
                    if (mask1y > checkValue && introDegree > 0 || mask1y < checkValue && introDegree < 0)
                    {
                        mask1y = checkValue ;
                        CameraManager.GetInstance().mask1.transform.localPosition = new Vector3(CameraManager.GetInstance().mask1.transform.localPosition.x, mask1y, CameraManager.GetInstance().mask1.transform.localPosition.z);
                    }


					// During show, controls are locked once the player passes x 300.
					if (Main.GetInstance ().player.x > 300&&!Main.GetInstance().player.isControlLock.Get()&&type==TYPE.DOSHOW) {
						Main.GetInstance ().player.isControlLock.Set (true);
					}
                }
				// A finished show goes to DELAY when the player has no vehicle. Otherwise it goes
				// to HIDERIDE so the player dismounts first. DOHIDE has no exit here.
				if (check && type == TYPE.DOSHOW) {
					if(Main.GetInstance().player.vehicle == "")
						NextType (TYPE.DELAY);
					else
						NextType (TYPE.HIDERIDE);
				}
                break;
            case TYPE.HIDERIDE:
				check = true;
				// Left boss: nothing happens until the player reaches x 350. Then RideEsc
				// dismounts the player once. After that the riderless vehicle runs right 30 per
				// frame, capped at 1800, with its shadow, while the player keeps moving right.
				if (c_dir == DIR.LEFT) {
					
					if (Main.GetInstance().player.x < 350) {

					} else if (vehicleAni != "run") {
						RideEsc ();
						check = false;
					} else {
						Main.GetInstance().player.vehicleObject.x += 30;
						Main.GetInstance().player.vehicleObject.y = Main.GetInstance().lands[2].y;
						shadowRide.x = Main.GetInstance().player.vehicleObject.x - 50;
						shadowRide.RenderPosition ();
						if (Main.GetInstance().player.vehicleObject.x > 1800)
							Main.GetInstance().player.vehicleObject.x = 1800;
					}

					MovePlayeRight (true);

				} else {

					// Other directions: the player steps back 5 per frame toward PLAYERX - 180
					// while the dismount animation plays.
					if (Main.GetInstance().player.x > PLAYERX - 180 && vehicleAni != "run") {
						Main.GetInstance().player.x -= 5;
						Main.GetInstance().player.baseX = Main.GetInstance().player.x;
						Main.GetInstance().player.RenderPosition ();
						check = false;
					}


					// While the vehicle is on screen the state cannot finish. Before the escape it
					// plays the dismount animation at the player's height with a dust effect.
					// After the escape ("run") it drives left 15 per frame.
					if (Main.GetInstance().player.vehicleObject.x > -300) {
						
						if(vehicleAni != "run") {
							Main.GetInstance().player.vehicleObject.ani.Play (vehicleAni);
							if (Main.GetInstance().player.vehicleObject.wing != null) {
								Main.GetInstance().player.vehicleObject.wing.ani.Play (vehicleAni);
							}

							Main.GetInstance().player.vehicleObject.y = Main.GetInstance().player.y - 25;
						}

						if (vehicleAni == "run") {
							Main.GetInstance().player.vehicleObject.x -= 15;
							Main.GetInstance().player.vehicleObject.y = Main.GetInstance().lands [2].y;
							shadowRide.x = Main.GetInstance().player.vehicleObject.x - 50;
							shadowRide.RenderPosition ();
						}

						check = false;

						if (vehicleAni != "run") {
							if (_effDust == null || _effDust.x == -1000) {
								_effDust = Main.GetInstance ().CreateFieldEffect ("run_dust", Main.GetInstance ().player.body_right - 100, Main.GetInstance ().player.body_bottom + 25 - (Main.GetInstance().player.scaleX - 1) * 10);
								_effDust.dx = Main.GetInstance ().player.speed * 0.8f;
							}
						}

						// The escape starts once the vehicle is left of PLAYERX - 180.
						if (Main.GetInstance().player.vehicleObject.x < PLAYERX-180&& vehicleAni != "run") {
							
							RideEsc ();
						}

					}

					// The vehicle stops at x -300. On the next frame the on-screen check fails,
					// check stays true and the state goes to DELAY.
					if (Main.GetInstance().player.vehicleObject.x < -300) {
						Main.GetInstance().player.vehicleObject.x = -300;
					}


				}
                Main.GetInstance().player.vehicleObject.RenderPosition();
				if(check)
					NextType(TYPE.DELAY);
                break;
            case TYPE.SHOWBOSS:
				check = true;
                // A CENTER boss moves the player to the center targets: player 600, pets 1000.
                if (c_dir == DIR.CENTER)
					MovePlayeRight(true, true, true);
				switch (c_dir)
                {
                    case DIR.LEFT:
                        // ViewClans returning true means a clan boss has run its own entrance this
                        // frame.
                        if (fieldBoss.ViewClans(ref bossDirY, ref check, ref introDegree))
                            break;


                        checkValue = bossDirX;

						// introDegree 0 marks the first frame, since SHOWBOSS entry sets it to 0
						// for side bosses. The boss first aims 700 past its base at speed 55.
						if (introDegree == 0)
						{
							bossDirX = BOSSBASEX + 700;
							fieldBoss.y  = 250;
							introDegree = 55; 
						}

						// Overshoot leg: the speed drops by 0.85 per frame down to at least 3.
						// When x arrives, the target becomes the base and the speed -2 to come
						// back. The rotation reuses introDegree scaled by -0.1, then restored by
						// -10, to tilt toward -10. Example: a speed of 40 turns 4 per frame.
						if (bossDirX != BOSSBASEX)
						{
							introDegree -= 0.85f;
							if (introDegree < 3)
								introDegree = 3;
							CheckMove(ref fieldBoss.x);
							if (check)
							{
								bossDirX = BOSSBASEX;
								check = false;
								introDegree = -2;
							}
							introDegree *= -0.1f;
							checkValue = -10;
							CheckMove(ref fieldBoss.rotation);
							introDegree *= -10;
						}
						else
						{
							// Return leg: the speed grows by -0.5 per frame down to -15. The same
							// scale and restore trick moves y toward bossDirY at half speed and
							// turns the rotation back toward 0.
							introDegree -= 0.5f;
							if (introDegree < -15)
								introDegree = -15;
							CheckMove(ref fieldBoss.x);
							introDegree *= -0.5f;
							checkValue = bossDirY;
							CheckMove(ref fieldBoss._y);
							introDegree *= -2;

							introDegree *= -0.1f;
							checkValue = 0;
							CheckMove(ref fieldBoss.rotation);
							introDegree *= -10;
						}
						break;
                    case DIR.RIGHT:
                        if (fieldBoss.ViewClans(ref bossDirY, ref check, ref introDegree))
                            break;


                        checkValue = bossDirX;

						// Mirror of the left case: the boss overshoots 700 toward the lower x,
						// with speed -55 rising to at most -3, and tilts toward +10.
						if (introDegree == 0)
						{
							bossDirX = BOSSBASEX-700;
							fieldBoss.y  = 250;
							introDegree = -55; 
						}

						if (bossDirX != BOSSBASEX)
						{
							introDegree += 0.85f;
							if (introDegree > -3)
								introDegree = -3;
							CheckMove(ref fieldBoss.x);
							if (check)
							{
								bossDirX = BOSSBASEX;
								check = false;
								introDegree = 2;
							}
							introDegree *= -0.1f;
							checkValue = 10;
							CheckMove(ref fieldBoss.rotation);
							introDegree *= -10;
						}
						else
						{
							introDegree += 0.5f;
							if (introDegree > 15)
								introDegree = 15;
							CheckMove(ref fieldBoss.x);
							introDegree *= 0.5f;
							checkValue = bossDirY;
							CheckMove(ref fieldBoss._y);
							introDegree *= 2;

							introDegree *= -0.1f;
							checkValue = 0;
							CheckMove(ref fieldBoss.rotation);
							introDegree *= -10;
						}
						break;
                    case DIR.CENTER:
                        if (fieldBoss.ViewClans(ref bossDirY, ref check, ref introDegree))
                            break;


                        // The center boss starts high and descends 3 per frame to bossDirY.
                        // Example: entry puts y at 1000 and bossDirY at 510, which takes about 164
                        // frames.
                        if (fieldBoss.y > bossDirY)
                        {
                            fieldBoss.y -= 3;
                            check = false;
                        }
                        if (fieldBoss.y < bossDirY)
                            fieldBoss.y = bossDirY;

						break;
				}
				// The boss updates every frame of its entrance. PLAY begins only when every step
				// above is done.
				fieldBoss.MoveAndUpdate ();
				if(check)
					NextType(TYPE.PLAY);
				break;
            case TYPE.PLAY:
                fieldBoss.MoveAndUpdate();
                // The once-per-second timer keeps running even when auto fire is off, and only the
                // shot depends on the flag.
                if (Time.time > nextShot)
                {                    
                    if (autoShot)
                        PlayerShot(fieldBoss, 0);
                    nextShot = Time.time + 1;
                }               
                
                // When the fight time runs out the boss fires its last bomb and leaves.
                if (hideTime > 0 && hideTime < Time.time)
                {                    
                    fieldBoss.LastBomb();
                    NextType(TYPE.HIDEBOSS);
                }
                break;
            case TYPE.HIDEBOSS:
				check = true;
				// A master boss moves itself out. Other bosses slide 15 per frame toward bossDirX
				// on the side given by dirNum, and are pinned there on arrival.
				if(fieldBoss.isMaster())
					fieldBoss.HideBoss(ref bossDirY,ref check);
				else if (fieldBoss.dirNum == -1)
				{
					if (fieldBoss.x > bossDirX)
					{
						fieldBoss.x -= 15;
						check = false;
					}
					if (fieldBoss.x < bossDirX)
						fieldBoss.x = bossDirX;
				}
				else
				{
					if (fieldBoss.x < bossDirX)
					{
						fieldBoss.x += 15;
						check = false;
					}
					if (fieldBoss.x > bossDirX)
						fieldBoss.x = bossDirX;

				}
				fieldBoss.MoveAndUpdate();

				if (check)
					NextType(TYPE.SHOWRIDE);
				break;
			case TYPE.SHOWRIDE:
				check = true;
				// Controls stay locked during the remount, except for the branches below that
				// unlock them.
				Main.GetInstance ().player.isControlLock.Set (true);
                if (c_dir == DIR.LEFT)
                {
                    MovePlayeRight(false);

                    // The shadow is hidden once the remount below has run. On the next frame this
                    // branch unlocks the player and goes to DOHIDE after MovePlayeRight reports
                    // the player back at the left targets.
                    if (shadowRide.gameObject.activeSelf==false)
                    {
                        Main.GetInstance().player.isControlLock.Set(false);
						if (check)
							type = TYPE.DOHIDE;
                        break;
                    }
                    check = true;
                    // The vehicle slides left 25 per frame toward the player and stops at the
                    // player's x, which sets check.
                    Main.GetInstance().player.vehicleObject.x -= 25;
                    Main.GetInstance().player.vehicleObject.y = Main.GetInstance().lands[2].y;
					shadowRide.x = Main.GetInstance().player.vehicleObject.x-20;
					shadowRide.y = Main.GetInstance().shadow.y;
                    Main.GetInstance().player.vehicleObject.RenderPosition();
					shadowRide.RenderPosition();

                    check = false;
                    if (Main.GetInstance().player.vehicleObject.x <= Main.GetInstance().player.x)
                    {
                        Main.GetInstance().player.vehicleObject.x = Main.GetInstance().player.x;
                        check = true;
                    }
                }
                else
                {
                    if (c_dir == DIR.CENTER)
                        MovePlayeRight(false,false,true);
                    // The vehicle slides right toward PLAYERX, 20 per frame, or a net 10 per frame
                    // for CENTER, and stops there.
                    if (Main.GetInstance().player.vehicleObject.x < PLAYERX)
                    {
						Main.GetInstance().player.vehicleObject.x +=20;

						if (c_dir == DIR.CENTER)
							Main.GetInstance ().player.vehicleObject.x -= 10;
						
                        Main.GetInstance().player.vehicleObject.y = Main.GetInstance().lands[2].y;
                        shadowRide.x = Main.GetInstance().player.vehicleObject.x - 20;
						shadowRide.y = Main.GetInstance().shadow.y;
                        Main.GetInstance().player.vehicleObject.RenderPosition();
						shadowRide.RenderPosition();

                        check = false;
                    }
                    if (Main.GetInstance().player.vehicleObject.x > PLAYERX)
                    {
                        Main.GetInstance().player.vehicleObject.x = PLAYERX;
                    }

                }
                // Remount only once the vehicle has arrived and the player is on the ground. This
                // restores the vehicle, the distance shield, the saved item number and the skill
                // buttons. A left boss reaches DOHIDE through the shadow branch above on the next
                // frame.
                if (check&&Main.GetInstance().player.isAir == false&&Main.GetInstance().player.isJump == false)
                {
                    if (c_dir != DIR.LEFT)
                        type = TYPE.DOHIDE;

                    Main.GetInstance().player.isControlLock.Set(false);
                    ReturnDragonVehicle();
                    if (backupVehicleDistanceShield.Get())
                    {                        
                        Main.GetInstance().player.CreateDistanceSheild();
                    }
                    UIManager.GetInstance().InitUsingSkills();
                    PlayerInfo.GetInstance().useItemInPlaying_ItemNum = backupItem;
                    UIManager.GetInstance().RefreshItem();						
					
                    shadowRide.gameObject.SetActive(false);
					Main.GetInstance().player.Land ();

                }
				// While the vehicle is close to the player on its side, the remount is not done,
				// and the player is grounded with no vehicle, Jump is called twice.
				if ((Main.GetInstance().player.vehicleObject.x > PLAYERX - BOSSBASEY &&c_dir == DIR.RIGHT) || (Main.GetInstance().player.vehicleObject.x < Main.GetInstance().player.x+100 &&c_dir == DIR.LEFT)
					||(Main.GetInstance().player.vehicleObject.x > Main.GetInstance().player.x- 50 &&c_dir == DIR.CENTER)
					)
				{

					if (Main.GetInstance().player.isAir == false&&Main.GetInstance().player.isJump == false&& Main.GetInstance().player.vehicle == ""&&!check)
					{
						Main.GetInstance ().player.Jump ();
						Main.GetInstance ().player.Jump ();
					}
				}
                break;
            case TYPE.DESTROYBOSS:

                // DestroyBossDropY can change the landing height, which defaults to 150. x moves
                // in proportion to the y step, so x reaches dropX as y reaches the landing height.
                // Example: y 500, landing 150, dropSpeed -3.9 and dropX 500 to the left gives -3.9
                // / -350 * -500 ≈ -5.6 per frame.
                check = true;
                checkValue = 150;
                fieldBoss.DestroyBossDropY(ref checkValue);
                introDegree = dropSpeed;
                fieldBoss.x = introDegree / (checkValue - fieldBoss.y) * (dropX - fieldBoss.x) + fieldBoss.x;
                // If y already equals the landing height, the division gives infinity or NaN. x is
                // then set to dropX.
                if (double.IsInfinity(fieldBoss.x) || double.IsNaN(fieldBoss.x))
                    fieldBoss.x = dropX;
                CheckMove(ref fieldBoss._y);

                // When the fall ends, a pop effect plays and the remount begins.
                if (check)
                {                   
                    Main.GetInstance().CreateFieldEffect("pop", fieldBoss.x + 80, fieldBoss.y+250, 1000);
                    NextType(TYPE.SHOWRIDE);
                }
                else
                {
                    // While falling, the boss sinks toward depth 910 and spins 0.2 per frame.
                    checkValue = 910;
                    introDegree = 100;
                    CheckMove(ref fieldBoss.z);
                    fieldBoss.RenderPosition();

                    fieldBoss.rotation += 0.2f;
                    fieldBoss.RenderRotation();
                    // Progress goes from 1 at the start x to 0 at dropX. Color and alpha go from 1
                    // to 0.1, and scale from 1 to 0.4. Example: halfway, 0.5, gives color 0.55 and
                    // scale 0.7.
                    checkValue = (fieldBoss.x - dropX) / (dropStartX - dropX);
                    fieldBoss.colorA = checkValue * 0.9f + 0.1f;
                    fieldBoss.colorR = checkValue * 0.9f + 0.1f;
                    fieldBoss.colorG = fieldBoss.colorB = fieldBoss.colorR;
                    fieldBoss.RenderColor();
                    fieldBoss.scaleX = checkValue * 0.6f + 0.4f;
                    fieldBoss.scaleY = fieldBoss.scaleX;
                    fieldBoss.RenderScale();
                }
                break;
        }

    }


    /// <summary>
    /// Lets other code set the shared completion flag before it calls MovePlayeRight.
    /// </summary>
    public void InitCheck()
    {
        check = true;
    }

	/// <summary>
	/// Moves the player, sky pet and land pet toward their right-side or left-side targets. Riding
	/// uses slower steps, and introValue overrides all three speeds. The right targets are 1050,
	/// 1250 and 1270 (the player gets 1200 for KRAKEN or LEVIATHAN clans), the center targets 600,
	/// 1000 and 1000, and the left targets 205, 500 and 700. It does not reset check first. check
	/// becomes true when the player reaches its target, and either pet's step can clear it again.
	/// </summary>
	public bool MovePlayeRight(bool isRight = true, bool isRide = true, bool isCenter = false, int introValue = 0)
    {
        
        introDegree = isRight ? 10 : -10;
        if (isRide) {
            introDegree = isRight ? 6 : -7;
        }
        if (introValue != 0) {
			introDegree = introValue;
        }
        checkValue = isRight ? 1050 : 205;
		if (Main.GetInstance ().m_runType == Main.RUNTYPE.CLANS) {
			if (ui.GetClanType () == UIBoss.CLANTYPE.KRAKEN || ui.GetClanType () == UIBoss.CLANTYPE.LEVIATHAN) {
				if (isRight) {
					checkValue = 1200;

				}
			}
		}

        if (isCenter && isRight)
            checkValue = 600;
        CheckMove(ref Main.GetInstance().player.x);
        Main.GetInstance().player.baseX = Main.GetInstance().player.x;
        if (Main.GetInstance().player.x == checkValue)
        {
            check = true;
        }

        introDegree = isRight ? 9 : -9;
        if (isRide) {
            introDegree = isRight ? 5 : -5;
        }
        if (introValue != 0) {
			introDegree = introValue;
        }
        checkValue = isRight ? 1250 : BOSSBASEY;
        if (isCenter && isRight)
            checkValue = 1000;
        CheckMove(ref Main.GetInstance().petSky.baseX);


        introDegree = isRight ? 7 : -7;
        if (isRide) {
            introDegree = isRight ? 4 : -4;
        }
        if (introValue != 0) {
			introDegree = introValue;
        }

        checkValue = isRight ? 1270 : 700;
        if (isCenter && isRight)
            checkValue = 1000;
        CheckMove(ref Main.GetInstance().petLand.baseX);

        return check;
    }
    /// <summary>
    /// Skips everything when the backup vehicle is already the one in play. Otherwise it runs the
    /// same remount steps as SHOWRIDE right away.
    /// </summary>
    public void RideTake()
    {        
        if (PlayerInfo.GetInstance().nowPlayingVehicle == backupVehicle)
            return;

        Main.GetInstance().player.isControlLock.Set(false);
        ReturnDragonVehicle();
        if (backupVehicleDistanceShield.Get())
        {            
            Main.GetInstance().player.CreateDistanceSheild();
        }
        UIManager.GetInstance().InitUsingSkills();
        PlayerInfo.GetInstance().useItemInPlaying_ItemNum = backupItem;
        UIManager.GetInstance().RefreshItem();
        shadowRide.gameObject.SetActive(false);
		Main.GetInstance().player.Land ();
    }
    /// <summary>
    /// Set to the dismount animation when HIDERIDE begins. RideEsc changes it to "run", and
    /// HIDERIDE uses that value to tell whether the escape has happened.
    /// </summary>
    string vehicleAni;
    /// <summary>
    /// Saves the item number and the shield state, takes the player off the vehicle and selects no
    /// vehicle. The vehicle object is then shown again so it can run away by itself, and the ride
    /// shadow copies the player's shadow.
    /// </summary>
    void RideEsc()
    {
        vehicleAni = "run";
        backupItem = (int)PlayerInfo.GetInstance().useItemInPlaying_ItemNum;
    
        Main.GetInstance().player.vehicleObject.ani.Play(vehicleAni);
        if(Main.GetInstance().player.vehicleObject.wing != null){
            Main.GetInstance().player.vehicleObject.wing.ani.Play(vehicleAni);
        }
        backupVehicleDistanceShield.Set(Main.GetInstance().player.isDistancePanelShield.Get());
        Main.GetInstance().player.GetdownVehicle();

        PlayerInfo.GetInstance().SelectVehicleNone();
        Main.GetInstance().player.SetVehicle(PlayerInfo.GetInstance());
        UIManager.GetInstance().InitUsingSkills();
        Main.GetInstance().player.vehicleObject.gameObject.SetActive(true);
        Main.GetInstance().player.Jump();
        Main.GetInstance().player.Jump();
        // For side and center bosses the player's resting x becomes PLAYERX. A left boss keeps the
        // x set by MovePlayeRight.
        if (c_dir != DIR.LEFT)
            Main.GetInstance().player.baseX = PLAYERX;
        Main.GetInstance().player.vehicleObject.y = Main.GetInstance().player.y;

		shadowRide.x = Main.GetInstance().shadow.x;
		shadowRide.y = Main.GetInstance().shadow.y;
		shadowRide.scaleX = Main.GetInstance().shadow.scaleX;
		shadowRide.scaleY = Main.GetInstance().shadow.scaleY;
		shadowRide.colorA = Main.GetInstance().shadow.colorA;

		shadowRide.RenderPosition();
		shadowRide.RenderScale();
		shadowRide.RenderColor();

		shadowRide.gameObject.SetActive(true);
        Main.GetInstance().player.isControlLock.Set(false);

    }
    float introDegree;

    /// <summary>
    /// Steps target toward checkValue by introDegree × smoothDeltaTime × 60 and clears check only
    /// when it takes a step. Overshoot is pinned to the target. Example: from 95 toward 100 at +10
    /// per frame, the step reaches 105 and is pinned to 100. An introDegree that points away from
    /// the target pins it at once without clearing check, and 0 does nothing.
    /// </summary>
    void CheckMove(ref float target)
    {
		if ((target > checkValue && introDegree < 0) || (target < checkValue && introDegree > 0))
        {
            target += introDegree * Time.smoothDeltaTime * NEXTTIME;
            check = false;
        }
		if ((target < checkValue && introDegree < 0) || (target > checkValue && introDegree > 0))
        {
            target = checkValue;
        }
    }

	/// <summary>
	/// Boss intro speed, started at -2000 on DOSHOW and changed each IntroShowBoss call.
	/// </summary>
	float bossIntroSpeed;
    /// <summary>
    /// Callback for the BGM load requested when HIDE begins: it sets the loaded object as the BGM
    /// and plays it.
    /// </summary>
    public void PlayBGM(GameObject obj)
    {
		Main.GetInstance().SetBGM (obj);
		SoundManager.GetInstance().bgm_play.PlayBGM();
    }
    /// <summary>
    /// The new type is set before the setup runs. SHOWRIDE can still replace it with DOHIDE
    /// directly, without a second call.
    /// </summary>
    public void NextType(TYPE nextType)
    {
        type = nextType;
        switch (type)
        {
            case TYPE.SETLAND:
                // The time scale matches the current speed level, the BGM stops, and
                // FinishEndIndex 0 makes MoveAndUpdate start inserting boss land.
                Time.timeScale = Main.GetInstance ().speedManager.GetSpeed ();
				SoundManager.GetInstance().bgm_play.Stop();
                showTime = -1;
                Main.GetInstance().landsLen = LANDLENGTH;
                FinishEndIndex = 0;
                nextTime = Time.time + 2;
                fieldBoss.gameObject.SetActive(true);
                SetBossType();




                break;

            case TYPE.DOSHOW:

				SoundManager.GetInstance().hyperJump.PlaySound ();
                UIManager.GetInstance().btnUseItemAbillity.isEnabled = false;
                // Kept one land above lands[10].
                bigStoneLand = Main.GetInstance().lands[10].y + 20;

                magnetGuide = MAGNETGUIDE;
                icevoltStartposition = ICEVOLTSTARTPOSITION;
                Main.GetInstance().itemStatusManager.StopAllItemEffects ();
				PlayerInfo.GetInstance().roarFinishTime = 0;
				UICharAbilityDisplayer.instance.hideAll ();
                InitBossObjectEffect();
                // The boss waits off screen on the far side while the intro plays: at 1600 for
                // LEFT and -500 otherwise. It is flipped, 70% size, dimmed to 0.9, at depth 910.
                switch (c_dir)
                {
                    case DIR.LEFT:
                        fieldBoss.x = 1600;
                        break;

                    case DIR.RIGHT:
                    case DIR.CENTER:
                        fieldBoss.x = -500;
                        break;
                }

                bossIntroSpeed = -2000;

                fieldBoss.ani.Play("dash_do");
                fieldBoss.scaleX = -0.7f;
                fieldBoss.scaleY = 0.7f;
                fieldBoss.y = 190;
                fieldBoss.z = 910;
                fieldBoss.colorB = fieldBoss.colorG = fieldBoss.colorR = 0.9f;
                fieldBoss.colorA = 0.9f;
                fieldBoss.rotation = 0;

                fieldBoss.RenderPosition();
                fieldBoss.RenderRotation();
                fieldBoss.RenderColor();
                fieldBoss.RenderScale();
                fieldBoss.SetIntroClans(ref bossIntroSpeed);

				ViewUI();
                break;
            case TYPE.HIDE:
                // Init resets the layout and the state. The next encounter is scheduled 60 seconds
                // ahead and the level count goes up.
                Init();

                showTime = Time.time + NEXTTIME;

                lv++;
				ResourceManager.GetInstance ().SetLoadBGM (PlayBGM, "bgm_championship");

                Main.GetInstance().speedManager.SetBossSpeed();
                Time.timeScale = Main.GetInstance().speedManager.GetSpeed();

                break;

            case TYPE.SHOWBOSS:
                SoundManager.GetInstance().boss_start.PlaySound();
                SoundManager.GetInstance().boss_wing.PlaySound(true, true);

                Main.GetInstance().player.isControlLock.Set(false);
                Main.GetInstance().player.vehicleObject.gameObject.SetActive(false);
                shadowRide.gameObject.SetActive(false);
                _effDust = null;

                // The boss starts 1000 beyond its base on its entry side, at height and depth 500
                // and 400.
                fieldBoss.x = c_dir == DIR.LEFT ? BOSSBASEX - 1000 : BOSSBASEX + 1000;
                bossDirY = fieldBoss.y = fieldBoss.basePosY = BOSSBASEY;
                fieldBoss.z = BOSSBASEZ;
                fieldBoss.rotation = 0;
                fieldBoss.scaleY = fieldBoss.scaleX = 1;

                fieldBoss.IntroAniPlay();
                // A non-clan center boss starts one BOSSBASEY above its target, which is 10 above
                // the base, so it descends in SHOWBOSS.
                if (c_dir == DIR.CENTER && Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
                {
                    fieldBoss.ani.Play("front_idle");
                    fieldBoss.x = BOSSBASEX;
                    fieldBoss.y = bossDirY + BOSSBASEY;
                    bossDirY += 10;
                }

                fieldBoss.colorA = fieldBoss.colorB = fieldBoss.colorG = fieldBoss.colorR = 1;

                fieldBoss.RenderPosition();
                fieldBoss.RenderRotation();
                fieldBoss.RenderColor();
                fieldBoss.RenderScale();

				fieldBoss.basePosX = BOSSBASEX;

                fieldBoss.hpSlider.gameObject.SetActive(true);
               
                bossDirX = BOSSBASEX;
                // 0 marks the first SHOWBOSS frame for side bosses. SetViewClans can then change
                // the entrance values for a clan boss.
                if (c_dir != DIR.CENTER)
                    introDegree = 0;
                fieldBoss.SetViewClans(ref bossDirX, ref bossDirY, ref introDegree);

                weaponIcon.gameObject.SetActive(autoShot);
               
                weaponIcon.x = GetPlayerWeaponIcon()[0];
                weaponIcon.y = GetPlayerWeaponIcon()[1];
                weaponIcon.RenderPosition();

                break;
            case TYPE.PLAY:
                SoundManager.GetInstance().boss_wing.Stop();
                UIManager.GetInstance().InitUsingSkills();
                fieldBoss.StartState();
                // Both branches give the fight VIEWTIME seconds.
                if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
                {
                    hideTime = Time.time + VIEWTIME; 
                }
                else
                {
                    hideTime = Time.time + VIEWTIME;
                }
                break;
            case TYPE.HIDEBOSS:
				// The exit target is 1000 units past the boss base, on the side given by dirNum. A
				// master boss also gets a target BOSSBASEY above its base height.
				bossDirX = fieldBoss.dirNum == -1 ? (int)fieldBoss.basePosX - 1000 : (int)fieldBoss.basePosX + 1000;
				if (fieldBoss.isMaster ()) {
					bossDirY = fieldBoss.basePosY + BOSSBASEY;
				}
					fieldBoss.Hide (ref bossDirY);
                ui.SetBossResult();
                break;
            case TYPE.SHOWRIDE:
                ui.ViewFinish();
                UIManager.GetInstance().InitUsingSkills();
                fieldBoss.gameObject.SetActive(false);
                // With no vehicle to give back, or if the player is last-boosting or dead, the
                // remount is skipped and the state goes straight to DOHIDE. Otherwise the vehicle
                // comes back with its shadow.
                if (backupVehicle == string.Empty || (bool)Main.GetInstance().player.isLastBoosting || (bool)Main.GetInstance().player.isDied  )
                {
                    type = TYPE.DOHIDE;
                }
                else
                    {

                    Main.GetInstance().player.vehicleObject.gameObject.SetActive(true);
                    Main.GetInstance().player.vehicleObject.Init(backupVehicle);
                    shadowRide.gameObject.SetActive(true);
                }
                break;
            case TYPE.HIDERIDE:
                // "descent" is used instead when the player can descend.
                vehicleAni = "jump_down";
                if (Main.GetInstance().player.isDescentable == true)
                    vehicleAni = "descent";

                break;
            case TYPE.DESTROYBOSS:
                // The fall ends BOSSBASEY to the left of where the boss is. The fall speed scales
                // with height: y 500 gives -3.9 per frame and y 250 gives -1.95.
                dropStartX = fieldBoss.x;
                dropX = fieldBoss.x - BOSSBASEY;
                dropSpeed = fieldBoss.y / BOSSBASEY * -3.9f;
                fieldBoss.DestroyBoss(ref dropSpeed);
                // The defeat of this boss type is recorded in GameData.
                GameData.number_boss_defeat[Main.GetInstance().bossManager.bossType] = 1;
                ui.SetBossResult();
                break;
			case TYPE.DELAY:
				Main.GetInstance().player.isControlLock.Set (false);
				break;
        }
    }
    /// <summary>
    /// Aims at the boss only in PLAY, without auto fire, and while the boss is inside x -500 to
    /// 1600 and y -450 to 900. Otherwise it fires at whatever GetTarget returns, using collision
    /// index 1.
    /// </summary>
    public void PlayerJumpShot()
    {
        if(type==TYPE.PLAY&&!autoShot&&fieldBoss.x>=-500&&fieldBoss.x<=1600&&fieldBoss.y<=900&&fieldBoss.y>=-450)

            PlayerShot(fieldBoss, 0);
        else
        {
            tmpObject = GetTarget();
            if(tmpObject!=null)
                PlayerShot(tmpObject, 1);
        }
    }
    /// <summary>
    /// Same choice as PlayerJumpShot, fired from the ancient gear. Returns whether a shot was
    /// fired.
    /// </summary>
    public bool PlayerAncientShot()
    {
        if (type == TYPE.PLAY && !autoShot && fieldBoss.x >= -500 && fieldBoss.x <= 1600 && fieldBoss.y <= 900 && fieldBoss.y >= -450)
        {
            PlayerShot(fieldBoss, 0, true);
            return true;
        }
            
        else
        {
            tmpObject = GetTarget();
            if (tmpObject != null)
            {
                PlayerShot(tmpObject, 1, true);
                return true;
            }
                
        }
        return false;
                
    }

    /// <summary>
    /// Has a target only in CLANS runs against KRAKEN while the boss is in ATK_LEGVOLT. It scans
    /// the weapons from last to first for an active broken-land one inside x -500 to 1600. In every
    /// other case it returns null.
    /// </summary>
    public FieldObject GetTarget()
    {
        if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
        {
            if (ui.GetClanType() == UIBoss.CLANTYPE.KRAKEN)
            {
                if (fieldBoss.GetState() == BossChamp.STATE.ATK_LEGVOLT)
                {
                    for (updatePlayer = weapons.Count - 1; updatePlayer >= 0; updatePlayer--)
                    {
						if (weapons [updatePlayer].isPlay && weapons [updatePlayer].gameObject.activeSelf && weapons [updatePlayer].isBrokenLand && weapons[updatePlayer].x>-500&&weapons[updatePlayer].x<1600)
						{
							return weapons[updatePlayer];                        
                    	}
					}
                }
            }
        }
        return null;

    }

    /// <summary>
    /// Claims a free pooled weapon. It fires from the icon when auto fire is on, from 50 below the
    /// ancient gear for ancient shots, and from the player otherwise. Ancient shots never show the
    /// particle. Normal shots show it only at performance level 3 outside the snow event.
    /// </summary>
    void PlayerShot(FieldObject targetObject, int valueColIdx = 0,bool isAncient=false)
    {
		SoundManager.GetInstance().playerweapon.PlaySound(true);        
        idxPlayer = GetPlayerWeapon();
        if (autoShot)
        {
            weapons[idxPlayer].x = weaponIcon.x;
            weapons[idxPlayer].y = weaponIcon.y;
        }
        else if (isAncient)
        {
			weapons[idxPlayer].x = Main.GetInstance().ancientGear.pos.x;
			weapons[idxPlayer].y = Main.GetInstance().ancientGear.pos.y-50;
        }
        else
        {            
            weapons[idxPlayer].x = Main.GetInstance().player.x;
            weapons[idxPlayer].y = Main.GetInstance().player.y;
        }
        weapons[idxPlayer].z = 410;
        if (isAncient)
        {
            weapons[idxPlayer].SetDirAncient(targetObject, valueColIdx);
            weapons[idxPlayer].particle.gameObject.SetActive(false);
            EffectManager.GetInstance().StopParticle(weapons[idxPlayer].particle);

        }
        else {
            weapons[idxPlayer].SetDir(targetObject, "icon_bomb", 1, valueColIdx);
			if (Options.staticPerformanceLevel == 3 && !PlayerInfo.GetInstance ().isEventSnow) {
				weapons [idxPlayer].particle.gameObject.SetActive (true);
				EffectManager.GetInstance ().StartParticle (weapons [idxPlayer].particle);
			} else {
				weapons [idxPlayer].particle.gameObject.SetActive (false);
				EffectManager.GetInstance ().StopParticle (weapons [idxPlayer].particle);
			}
        }
        weapons[idxPlayer].RenderPosition();
        weapons[idxPlayer].gameObject.SetActive(true);
    }


    Vector3 vec3 = Vector3.zero;
    /// <summary>
    /// Only clan PRAU runs get the freeze effect. Each call creates a new one on the player and
    /// leaves it stopped and hidden.
    /// </summary>
    void InitEffectFreeze()
    {
        if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS || ui.GetClanType() != UIBoss.CLANTYPE.PRAU)
            return;

        Main.GetInstance().player.eff_boss_freeze = ((GameObject)Instantiate(PrefabEffectFreeze)).GetComponent<FieldObject>();
        Main.GetInstance().player.eff_boss_freeze.transform.parent = Main.GetInstance().player.transform.parent;

        vec3.x = 2228;
        vec3.y = 1705;
        vec3.z = 494;
        Main.GetInstance().player.eff_boss_freeze.transform.localPosition = vec3;
        EffectManager.GetInstance().StopParticle(Main.GetInstance().player.eff_boss_freeze.particle);
        EffectManager.GetInstance().StopParticle(Main.GetInstance().player.eff_boss_freeze.particle2);

        Main.GetInstance().player.eff_boss_freeze.gameObject.SetActive(false);
    }
    /// <summary>
    /// Each call creates a new land effect under Main and leaves it hidden.
    /// </summary>
    void InitEffectLand()
    {
        eff_land = ((GameObject)Instantiate(PrefabEffectLand)).GetComponent<FieldObject>();
        eff_land.transform.parent = Main.GetInstance().transform;

        vec3.x = 0;
        vec3.y = 1550;
        vec3.z = 300;
        eff_land.transform.localPosition = vec3;
        eff_land.gameObject.SetActive(false);
    }
    /// <summary>
    /// Four weapons are created on first use, and the icon is created once. Every call hides all
    /// weapons and marks them free.
    /// </summary>
    void InitPlayerWeapon()
    {
        if (weapons == null)
        {
            weapons = new List<PlayerWeapon>();
            CreateWeapon();
            CreateWeapon();
            CreateWeapon();
            CreateWeapon();
        }
        if (weaponIcon == null)
        {
            weaponIcon = (PlayerWeapon)Instantiate(PrefabPlayerWeapon);
            weaponIcon.transform.parent = Main.GetInstance().labelFieldManager.targetLabel.transform.parent;
            weaponIcon.sp.spriteName = "bomb";
        }

        weaponIcon.gameObject.SetActive(false);

        for (cntPlayer = 0; cntPlayer < weapons.Count; cntPlayer++)
        {
            weapons[cntPlayer].isPlay = false;
            weapons[cntPlayer].Hide();
        }

    }
    /// <summary>
    /// A new weapon is parked at -2000, -2000 and hidden. The return value is its index in the
    /// pool.
    /// </summary>
    int CreateWeapon(bool isPlay = false)
    {
        weapons.Add((PlayerWeapon)Instantiate(PrefabPlayerWeapon));
        weapons[weapons.Count - 1].isPlay = isPlay;
        weapons[weapons.Count - 1].transform.parent = Main.GetInstance().labelFieldManager.targetLabel.transform.parent;
        weapons[weapons.Count - 1].x = -2000;
        weapons[weapons.Count - 1].y = -2000;
        weapons[weapons.Count - 1].RenderPosition();
        weapons[weapons.Count - 1].gameObject.SetActive(false);
        return weapons.Count - 1;
    }

    List<PlayerWeapon> weapons;
    public PlayerWeapon PrefabPlayerWeapon;
    int updatePlayer;
    int cntPlayer;
    /// <summary>
    /// Only weapons that are claimed and active are updated.
    /// </summary>
    private void MoveAndUpdatePlayerWeapon()
    {
        if (weapons == null)
            return;
        for (updatePlayer = 0; updatePlayer < weapons.Count; updatePlayer++)
        {
            if (weapons[updatePlayer].isPlay && weapons[updatePlayer].gameObject.activeSelf)
            {
                weapons[updatePlayer].MoveAndUpdate();
            }
        }
    }
    private void MoveAndUpdateMiniBoss()
    {
        if (miniBoss == null)
            return;
        for (updateMiniboss = 0; updateMiniboss < miniBoss.Count; updateMiniboss++)
        {
            if (miniBoss[updateMiniboss].isPlay && miniBoss[updateMiniboss].gameObject.activeSelf)
            {
                miniBoss[updateMiniboss].MoveAndUpdate();
            }
        }
    }
    /// <summary>
    /// Claims a free weapon for the boss to use, growing the pool if needed.
    /// </summary>
    public PlayerWeapon GetBossItem()
    {
        return weapons[GetPlayerWeapon()];
    }

    int idxPlayer;
    /// <summary>
    /// Returns the first free weapon after marking it claimed. If none is free, the pool grows by
    /// one that is already claimed, and it shrinks only in ResetWeapons.
    /// </summary>
    private int GetPlayerWeapon()
    {
        for (cntPlayer = 0; cntPlayer < weapons.Count; cntPlayer++)
        {
            if (!weapons[cntPlayer].isPlay)
            {
                weapons[cntPlayer].isPlay = true;
                return cntPlayer;
            }
        }
        return CreateWeapon(true);
    }
    List<MiniBoss> miniBoss;
    public MiniBoss PrefabMiniBoss;
    int updateMiniboss;
    int cntMiniboss;

    public MiniBoss GetMiniBoss()
    {
        return miniBoss[GetMiniboss()];
    }
    /// <summary>
    /// Returns a specific mini boss, active but marked not playing, so the update loop skips it and
    /// GetMiniboss can hand it out again.
    /// </summary>
    public MiniBoss GetMiniBoss(int value)
    {
        miniBoss[value].isPlay = false;
        miniBoss[value].gameObject.SetActive(true);

        return miniBoss[value];
    }
    /// <summary>
    /// Same claim-or-grow pooling as GetPlayerWeapon.
    /// </summary>
    private int GetMiniboss()
    {
        for (cntMiniboss = 0; cntMiniboss < miniBoss.Count; cntMiniboss++)
        {
            if (!miniBoss[cntMiniboss].isPlay)
            {
                miniBoss[cntMiniboss].isPlay = true;
                return cntMiniboss;
            }
        }
        return CreateMiniboss(true);
    }
    /// <summary>
    /// Four mini bosses are created on first use. Every call hides all of them.
    /// </summary>
    void InitMiniboss()
    {

        if (miniBoss == null)
        {
            miniBoss = new List<MiniBoss>();
            CreateMiniboss();
            CreateMiniboss();
            CreateMiniboss();
            CreateMiniboss();
        }
        for (cntMiniboss = 0; cntMiniboss < miniBoss.Count; cntMiniboss++)
        {
            miniBoss[cntMiniboss].Hide();
        }


    }
    int CreateMiniboss(bool isPlay = false)
    {
        miniBoss.Add((MiniBoss)Instantiate(PrefabMiniBoss));
        miniBoss[miniBoss.Count - 1].isPlay = isPlay;
        miniBoss[miniBoss.Count - 1].transform.parent = Main.GetInstance().labelFieldManager.targetLabel.transform.parent;
        miniBoss[miniBoss.Count - 1].gameObject.SetActive(false);
        return miniBoss.Count - 1;
    }


    [Header("PREFABS BOSS EFFECT")]
    public GameObject PrefabEffReady;
    public GameObject PrefabEffInkShot;
    public GameObject PrefabEffBlizzardStart;
    public GameObject PrefabEffBlizzardSnow;
    public GameObject PrefabEffIceReady;
    public GameObject PrefabEffSteelReady;
    public GameObject PrefabEffPoisonReady;
    public GameObject PrefabEffInkReady;

    [Header("PREFABS GROUND")]
    public GameObject PrefabEffectLand;
    public GameObject PrefabSeaWave;
    public GameObject PrefabWaterPong;
    public GameObject PrefabPoisonPong;
    public GameObject PrefabEffectFreeze;
    [HideInInspector]
    public FieldObject eff_land;
    [HideInInspector]
	public  FieldObject[] effWaterPong;	
	[HideInInspector]
	public  FieldObject[] effPoisonPong ;
    [HideInInspector]
    public ParticleSystem EffSeaWave;

    /// <summary>
    /// A clan boss's own intro runs first and can take over. A left boss accelerates leftward,
    /// since the speed falls by 10 per call, and stops once past -500. Other bosses mirror that to
    /// the right and stop past 1600. Example: the first call at a speed of -2010 and 60 fps moves
    /// the boss about 33.5 units.
    /// </summary>
    public void IntroShowBoss()
    {
        if (fieldBoss.DoIntroClans(ref bossIntroSpeed))
        {
            return;
        }
        switch (c_dir)
        {
            case DIR.LEFT:
                if (fieldBoss.x < -500)
                    return;
                bossIntroSpeed -= 10;
                fieldBoss.x += (bossIntroSpeed) * Time.smoothDeltaTime;
                break;
            case DIR.RIGHT:
            case DIR.CENTER:
                if (fieldBoss.x > 1600)
                    return;
                bossIntroSpeed -= 10;
                fieldBoss.x += -(bossIntroSpeed) * Time.smoothDeltaTime;
                break;
        }


        fieldBoss.RenderPosition();
    }
    FieldLabel tmpLbl;
	void ViewUI(){
        ui.ViewStart();
		ui.UpdateAndMove ();
	}
	void HideUI(){
        ui.gameObject.SetActive(false);

	}
    /// <summary>
    /// Gives back the vehicle from run start, selects it and saves it as the "vehicle" preference.
    /// </summary>
    public void ReturnVehicle()
    {
        PlayerInfo.GetInstance().SelectVehicle(mainBackupVehicle);
        PlayerInfo.GetInstance().nowPlayingVehicle = mainBackupVehicle;
        Main.GetInstance().player.SetVehicle(PlayerInfo.GetInstance());
        PlayerPrefs.SetString("vehicle", mainBackupVehicle);
    }
    /// <summary>
    /// Gives back the fight's backup vehicle the same way, also saving it to preferences.
    /// </summary>
    void ReturnDragonVehicle()
    {
        PlayerInfo.GetInstance().SelectVehicle(backupVehicle);
        PlayerInfo.GetInstance().nowPlayingVehicle = backupVehicle;
        Main.GetInstance().player.SetVehicle(PlayerInfo.GetInstance());
        PlayerPrefs.SetString("vehicle", backupVehicle);

    }

    /// <summary>
    /// Shows a damage number, with "*multi" appended when multi is not 1. Big hits are tinted red
    /// and use the larger scale. Every label uses the boss font.
    /// </summary>
    public void CreatLabel(float valueX,float valueY,int dmg,int multi=1,bool isBig=false)
    {
        tmpLbl = Main.GetInstance().CreateFieldLabel(dmg.ToString(), valueX, valueY, true, multi != 1 ? "*" + multi : string.Empty);
        if(isBig && tmpLbl != null && tmpLbl.label != null)
        {
            tmpLbl.label.text = "[ff0000]" + tmpLbl.label.text;
        }
		if (isBig)
		{
			if (tmpLbl != null && tmpLbl.label != null)
			{
				tmpLbl.label.transform.localScale = vec_size_big;
			}
		}
		else
		{
			if (tmpLbl != null && tmpLbl.label != null)
			{
				tmpLbl.label.transform.localScale = vec_size_normal;
			}
		}
		if (tmpLbl != null && tmpLbl.label != null)
		{
			tmpLbl.label.font = bossFont;
		}
    }

	/// <summary>
	/// Label scales for normal and big damage numbers.
	/// </summary>
	Vector3 vec_size_normal = new Vector3 (50.4f, 50.4f, 1f);
	Vector3 vec_size_big = new Vector3 (79.8f, 79.8f, 1f);

    /// <summary>
    /// Destroys every pooled weapon and sets the list to null, so InitPlayerWeapon builds a new
    /// pool.
    /// </summary>
    private void ResetWeapons()
    {
        if (weapons == null) { return; }
        for (num = 0; num < weapons.Count; num=num+1)
        {
            weapons[num].gameObject.SetActive(true);
            GameObject.Destroy(weapons[num].gameObject);
        }
        weapons.Clear();
        weapons = null;
    }
    private void ResetMiniboss()
    {
        if (miniBoss == null) { return; }
        for (num = 0; num < miniBoss.Count; num=num+1)
        {
            if (miniBoss[num] == null) { continue; }
            miniBoss[num].gameObject.SetActive(true);
            GameObject.Destroy(miniBoss[num].gameObject);
        }
        miniBoss.Clear();
        miniBoss = null;
    }
    private void ResetPlayerWeapon()
    {
        if (this.weaponIcon == null) { return; }
        this.weaponIcon.gameObject.SetActive(true);
        GameObject.Destroy(this.weaponIcon.gameObject);
        this.weaponIcon = null;
    }
    /// <summary>
    /// The sea wave's parent object is destroyed, matching how Init creates it.
    /// </summary>
    private void ResetSeaWave()
    {
        if (this.EffSeaWave == null) { return; }
        this.EffSeaWave.transform.parent.gameObject.SetActive(true);
        GameObject.Destroy(this.EffSeaWave.transform.parent.gameObject);
        this.EffSeaWave = null;
    }
    private void ResetWaterPong()
    {
        if (effWaterPong == null) { return; }
        for (num = 0; num < effWaterPong.Length; num=num+1)
        {
            if (effWaterPong[num] == null) { continue; }
            effWaterPong[num].gameObject.SetActive(true);
            GameObject.Destroy(effWaterPong[num].gameObject);
        }
        effWaterPong = null;
    }
    private void ResetPoisonPong()
    {
        if (this.effPoisonPong == null) { return; }
        for (num = 0; num < effPoisonPong.Length; num=num+1)
        {
            if (effPoisonPong[num] == null) { continue; }
            effPoisonPong[num].gameObject.SetActive(true);
            GameObject.Destroy(effPoisonPong[num].gameObject);
        }
        effPoisonPong = null;
    }
    private void ResetEffectLand()
    {
        if (eff_land == null) { return; }
        eff_land.gameObject.SetActive(true);
        GameObject.Destroy(eff_land.gameObject);
        eff_land = null;
    }
    private void ResetEffectFreeze()
    {
        if (Main.GetInstance().player.eff_boss_freeze == null) { return; }
        Main.GetInstance().player.eff_boss_freeze.gameObject.SetActive(true);
        GameObject.Destroy(Main.GetInstance().player.eff_boss_freeze.gameObject);
        Main.GetInstance().player.eff_boss_freeze = null;
    }
    /// <summary>
    /// Puts the empty animation on all boss animators, then destroys the weapon and mini boss
    /// pools, the icon and all per-fight effects. The boss effects and the effect boss manager are
    /// cleared as well.
    /// </summary>
    public void RemoveAllUsingObjectsFromMemory()
    {
        if (fieldBoss != null)
        {
            fieldBoss.ani.anim = animEmpty;
            fieldBoss.ani.Play("empty");
            fieldBoss.aniLeg2.anim = animEmpty;
            fieldBoss.aniLeg2.Play("empty");
            fieldBoss.aniLeg1.anim = animEmpty;
            fieldBoss.aniLeg1.Play("empty");
            fieldBoss.aniHead.anim = animEmpty;
            fieldBoss.aniHead.Play("empty");
        }
        ResetWeapons();
        ResetMiniboss();
        ResetPlayerWeapon();
        ResetSeaWave();
        ResetWaterPong();
        ResetPoisonPong();
        ResetEffectLand();
        ResetEffectFreeze();
        fieldBoss.ResetEffect();
        Main.GetInstance().effectBossManager.RemoveAllUsingObjectsFromMemory();
    }
}
