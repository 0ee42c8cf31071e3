using UnityEngine;

/// <summary>
/// Scene-wide holder of every sound effect and music clip, assigned in the inspector; other code
/// reaches it through GetInstance rather than a reference of its own.
/// </summary>
public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake by whichever SoundManager wakes last, so only one should exist in a loaded
	/// scene; GetInstance returns null before that Awake has run.
	/// </summary>
	static SoundManager instance;

	public SoundObject alarm;
	public SoundObject press;
	public SoundObject pressFly;
	public SoundObject pressBig;

	public SoundObject coin1;
	public SoundObject coin2;
	public SoundObject coin3;
	public SoundObject coin4;
	public SoundObject coin5;
	public SoundObject coin_big_1;
	public SoundObject coin_fly;
	public SoundObject coin_item;
	public SoundObject jump;
	public SoundObject jump2;
	public SoundObject jump_big;
	public SoundObject jump2_big;

	public SoundObject jump_pet;
	public SoundObject jump2_pet;

	public SoundObject landing_big;
	public SoundObject landing_small;
	public SoundObject landing_pet;

	//ADD : 죽을때 여자 목소리
	public SoundObject[] chr_f_die;

	//ADD : 죽을때 남자 목소리
	public SoundObject[] chr_m_die;
	/// <summary>
	/// Any of these fields may be left unassigned in the inspector, and calling PlaySound on an
	/// empty one throws, so callers that cannot be sure a clip is set should check for null first.
	/// </summary>
	public SoundObject card_get;
	public SoundObject card_levelup;
	public SoundObject card_synthesis;
	public SoundObject gameover;
	public SoundObject explosion;
	public SoundObject shieldExplosion;

	public SoundObject fireball;
	public SoundObject booster;
	public SoundObject magnet;
	public SoundObject bomb;
	public SoundObject bridge;
	public SoundObject bigStar;
	public SoundObject feverStart;
	public SoundObject feverStart_psy;
	public SoundObject feverStart_super;
	public SoundObject coin_bonus;
	public SoundObject allkill;
	public SoundObject opening;
	public SoundObject missionSuccess;
	public SoundObject summon;//캐릭터 뽑기......순차
	public SoundObject summon2;//캐릭터 뽑기.....한꺼번에
	public SoundObject openBox;//아이템박스 오픈
	public SoundObject passingFriend;
	public SoundObject newRecord;
	public SoundObject spring;
	public SoundObject tornado;
	public SoundObject rudolphReady;
	public SoundObject hyperJump;
	public SoundObject speedDash;
	public SoundObject countDown;
	public SoundObject countDownEnd;
	public SoundObject stone;
	public SoundObject lucky;
	public SoundObject class_up;
	public SoundObject combine;
	public SoundObject combine_premium;

	//ADD : 조합 성공시 레전드 목소리
	public SoundObject combine_success_legend;

	//ADD : 조합 성공시 슈퍼 레어 목소리
	public SoundObject combine_success_superrare;

	//ADD : 조합 성공시 레어 목소리
	public SoundObject combine_success_rare;

	//ADD : 조합 실패시 목소리
	public SoundObject combine_fail;

	//ADD : 일반 버튼 누를 때 효과음
	public SoundObject ui_button_default;

	//ADD : 버튼 누를 때 효과음(기본 누르는거)
	public SoundObject ui_button_select;

	//ADD : 시작버튼(버튼누를 때 효과음)
	public SoundObject ui_button_start;

	//ADD : 가속을 할 때 시작하는 경쾌한 효과음.
	public SoundObject speedup;

	//ADD : 보스맨 총에 맞을 때 효과음..........1
	public SoundObject boss_hit;

	//ADD : 보스맨 발사할 때 효과음.............2
	public SoundObject boss_fire;

	//ADD : 보스맨 날개짓 효과음....................3
	public SoundObject boss_wing;

	//ADD : 보스맨 주근깨 날아갈 때 효과음.......4
	public SoundObject boss_skill;
	
	//ADD : 보스맨 착지하는 소리........................5
	public SoundObject boss_land;
	
	//ADD : 위험할 때 경고음
	public SoundObject boss_alert;
	
	//ADD : 보스맨 나타날 때 효과음
	public SoundObject boss_start;
	
	//ADD : 보스전 클리어 사운드
	public SoundObject boss_clear;
	
	//ADD : 보스전 실패 소리
	public SoundObject boss_fail;

	public SoundObject cannon;

	public SoundObject accel_up;


    public SoundObject oddcloud;
    public SoundObject playerweapon;
    public SoundObject rocket;
    public SoundObject starball;

	//ADD : coin
	public SoundObject clans_1_coin;
	
	//ADD : attackup
	public SoundObject clans_2_atkup;
	
	//ADD : seagul_up
	public SoundObject clans_3_seagulup;
	
	//ADD : seagul
	public SoundObject clans_4_seagul;
	
	//ADD : seagul_down
	public SoundObject clans_5_seaguldown;
	
	//ADD : kraken_ink
	public SoundObject clans_6_kraken_ink;
	
	//ADD : kraken_dash
	public SoundObject clans_7_kraken_dash;
	
	//ADD : kraken_pong_down
	public SoundObject clans_8_kraken_pongdown;
	
	//ADD : kraken_legvolt
	public SoundObject clans_9_kraken_legvolt;
	
	//ADD : kraken_pong_up
	public SoundObject clans_10_kraken_pongup;
	
	//ADD : prau_breath
	public SoundObject clans_11_prau_breath;
	
	//ADD : prau_touch_fire
	public SoundObject clans_12_prau_touch;
	
	//ADD : prau_freezebroken
	public SoundObject clans_13_prau_freezebroken;
	
	//ADD : levi_fire
	public SoundObject clans_14_levi_fire;

	//ADD : levi_redfrog
	public SoundObject clans_15_levi_redfrog;
	
	//ADD : levi_bluefrog
	public SoundObject clans_16_levi_bluefrog;
	
	//ADD : levi_fire poison land
	public SoundObject clans_17_levi_land_poisonup;
	
	//ADD : levi legvolt
	public SoundObject clans_18_levi_legvolt;
	
	//ADD : levi_pongdown
	public SoundObject clans_19_levi_pongdown;
	
	//ADD : baha_macedown
	public SoundObject clans_20_baha_macedown;
	
	//ADD : baha_maceland
	public SoundObject clans_21_baha_maceland;
	
	//ADD : baha_macespin
	public SoundObject clans_22_baga_macespin;
	
	public SoundObject bgm_play;
	public SoundObject bgm_lobby;

	/// <summary>
	/// Returns null until some SoundManager has run Awake, so callers during early startup must not
	/// assume a value.
	/// </summary>
	public static SoundManager GetInstance()
	{
		return instance;
	}
	/// <summary>
	/// Static so it can be called with no SoundManager present; it stops whatever track SoundObject
	/// last started as BGM, and does nothing if none has played yet.
	/// </summary>
	public static void StopBGM()
	{
		if(SoundObject.lastBGM != null)
		{
			SoundObject.lastBGM.Stop();
		}
	}

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Throws if ui_button_default was not assigned in the inspector.
	/// </summary>
	public void PlayButtonSound()
	{
		ui_button_default.PlaySound();
	}
}
