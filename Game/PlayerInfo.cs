/*
 * Holds the player's profile and per-run state in one MonoBehaviour, whose Awake stores it in a
 * static instance that GetInstance returns. Init fills fixed tables for rune stone effects, lucky
 * potions, vehicle grades and item arrays. LoadLocalDatas then reads PlayerPrefs and calls
 * RefreshFromServerDatas to take currency, unlocks, levels and bought items from
 * lormevex.GAME_DATA, and finally reselects the relay character, main character, vehicle and pets.
 * Each vehicle Select method resets every perk through InitVehicleAbillity and then writes its own
 * perk fields; ResetGameStartingStatus copies the selection into the nowPlaying fields, which the
 * bonus getters combine with character data, accessories, weapons, pets and vehicle level info.
 * Update watches the life timer and rune stone exploration once server data has arrived, and
 * OnApplicationPause books or cancels a local notification.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;
using System.Linq;
using System.Diagnostics;
using System.Xml.Schema;

public class PlayerInfo : MonoBehaviour
{
	public const int NUM_TOTAL_CHARS = 13;
	/// <summary>
	/// Sizes unlockVehicles and vehicleLevels. A ride code "RIDEn" is stored at index n - 1, so
	/// RIDE37 uses index 36 and a code above 37 has no slot in either array.
	/// </summary>
	public const int NUM_TOTAL_RIDES = 37;
	/// <summary>
	/// Points per pet level step in the adventure day-pet bonus, applied as (level + 1) times this
	/// value, so even a level 0 pet that matches the day adds 2.
	/// </summary>
	public const int ADVENTURE_CLASS_BONUS_PET_BY_LEVEL = 2;
	public const int FIRESTAR_TIME = 2;

	// 캐릭터 종류
	public const string TYPE_CHLOE            			= "CHAR1"; // - G
	/// <summary>
	/// Character codes are keys into CharacterAbillityDatasDic.Instance.list, which
	/// GetCharacterData reads. SelectCharacter falls back to TYPE_CHLOE when a code has no entry
	/// there, and Init's TYPE_DAY_CHAR table lists eight of these codes for the adventure day
	/// bonus.
	/// </summary>
	public const string TYPE_STELLA           			= "CHAR2"; // - F
	public const string TYPE_LEO              			= "CHAR3"; // - D
	public const string TYPE_KYLIE            			= "CHAR4"; // - F
	public const string TYPE_LUKE             			= "CHAR5"; // - D
	public const string TYPE_SCARLETT         			= "CHAR6"; // - F
	public const string TYPE_LILY             			= "CHAR7"; // - D
	public const string TYPE_CHRIS            			= "CHAR8"; // - E
	public const string TYPE_SANTACHLOE       			= "CHAR9"; // - G 산타 클로이
    public const string TYPE_HANKYLIE                   = "CHAR21"; // - F
    public const string TYPE_HWARANGLEO                 = "CHAR22"; // - D
    public const string TYPE_GENTLEMAN_LUKE             = "CHAR23"; // - D
    public const string TYPE_BIKINI_STELLA              = "CHAR24"; // - F
    public const string TYPE_BAT_LILY                   = "CHAR25"; // - D
    public const string TYPE_SHERIFF_CHRIS              = "CHAR26"; // - E
    public const string TYPE_SCHOOL_UNIFORM_CHLOE       = "CHAR27"; // - G 학생 클로이
    public const string TYPE_KNIGHT_CHLOE               = "CHAR28"; // - G 기사 클로이
    public const string TYPE_WORRIOR_LEO                = "CHAR29"; // - D 전사 레오
    public const string TYPE_THEAF_KYLIE                = "CHAR30"; // - F 도둑 카일리
    public const string TYPE_SORCERESS_STELLA           = "CHAR31"; // - F 소서리스 스텔라
    public const string TYPE_FIGHT_LUKE                 = "CHAR32"; // - D 루크 파이트
    public const string TYPE_SUMMONER_LILY              = "CHAR33"; // - D 대흔 릴리
    public const string TYPE_HUNTER_CHRIS               = "CHAR34"; // - E 크리스 헌터
    public const string TYPE_PRIEST_SCARLETT            = "CHAR35"; // - F 스칼렛 프리스트
    public const string TYPE_FOX_CHLOE                  = "CHAR36"; // - G
    public const string TYPE_LION_LEO                   = "CHAR37"; // - D
    public const string TYPE_LEOPARD_KYLIE              = "CHAR38"; // - F
    public const string TYPE_RACCOON_STELLA             = "CHAR39"; // - F
    public const string TYPE_BEAR_LUKE                  = "CHAR40"; // - D
    public const string TYPE_RABBIT_LILY                = "CHAR41"; // - D
    public const string TYPE_EAGLE_CHRIS                = "CHAR42"; // - E
    public const string TYPE_SHEEP_SCARLETT             = "CHAR43"; // - F
    public const string TYPE_OFFICE_CHLOE               = "CHAR44"; // - G
    public const string TYPE_DETECTIVE_LEO              = "CHAR45"; // - D
    public const string TYPE_COP_KYLIE                  = "CHAR46"; // - F
    public const string TYPE_PAINTER_STELLA             = "CHAR47"; // - F
    public const string TYPE_CHEF_LUKE                  = "CHAR48"; // - D
    public const string TYPE_MAID_LILY                  = "CHAR49"; // - D
    public const string TYPE_AIR_CHRIS                  = "CHAR50"; // - E
    public const string TYPE_NURSE_SCARLETT             = "CHAR51"; // - F
    public const string TYPE_HALLOWEEN_CHLOE            = "CHAR52"; // - G
    public const string TYPE_SANTA_LEO                  = "CHAR53"; // - D
    public const string TYPE_NEWYEAR_KYLIE              = "CHAR54"; // - F
    public const string TYPE_ALPES_STELLA               = "CHAR55"; // - F
    public const string TYPE_KILT_LUKE                  = "CHAR56"; // - D
    public const string TYPE_CIPAO_LILY                 = "CHAR57"; // - D
    public const string TYPE_INDIAN_CHRIS               = "CHAR58"; // - E
    public const string TYPE_KIMONO_SCARLETT            = "CHAR59"; // - F

    
    public const string TYPE_DAISY            			= "CHAR11"; // - G 다이지
	public const string TYPE_PSY              			= "CHAR12"; // - G 싸이
	public const string TYPE_SANDARA          			= "CHAR13"; // - G 산다라
	public const string TYPE_GD               			= "CHAR14"; // - G 지드래곤
	public const string TYPE_MONICA           			= "CHAR15"; // - D 모니카 벨루치
	
	public const string TYPE_LEVELUP_B        			= "CHAR91";
	public const string TYPE_LEVELUP_A        			= "CHAR92";
	public const string TYPE_LEVELUP_S        			= "CHAR93";
	
	public const string TYPE_SKILL_B          			= "CHAR101";
	public const string TYPE_SKILL_A          			= "CHAR102";
	public const string TYPE_SKILL_S          			= "CHAR103";
	
	// 탈것 종류
	public const string TYPE_VEHICLE_NONE        		= "";            // 30레벨 이상 사용 가능
	/// <summary>
	/// Vehicle codes are "RIDE" plus a number. GetRideNum strips the prefix, and that number minus
	/// 1 indexes unlockVehicles and vehicleLevels; GetRideNumDoubleDigitString pads the same number
	/// for hybrid item codes. TYPE_VEHICLE_NONE is the empty string, which SelectVehicle treats as
	/// no vehicle at all.
	/// </summary>
	public const string TYPE_VEHICLE_FENRIR      		= "RIDE1";  	 // 최초 지급       - 펜릴 (메인 탈것)
	public const string TYPE_VEHICLE_UNICON      		= "RIDE2";       // 1레벨 때 지급   - 유니콘 (탈것 2단)
	public const string TYPE_VEHICLE_GRIFFIN      		= "RIDE3";       // 1레벨 때 지급   - 그리폰 (비행 가능, 벌레 같은거 먹지 않은 이상 낙하 없음)
	public const string TYPE_VEHICLE_WHITETIGER         = "RIDE4";       // 25레벨 때 지급  - 백호
	public const string TYPE_VEHICLE_FAUN         		= "RIDE5";       // 25레벨 때 지급  - 사티로스 (비즈락 보호)
	public const string TYPE_VEHICLE_DRAGON             = "RIDE6";       // 50레벨 보상     - 드래곤 (브레스)
	public const string TYPE_VEHICLE_PEGASUS         	= "RIDE7";       // 50레벨 보상     - 페가수스 (브레스 무력화)
	public const string TYPE_VEHICLE_SKYLION         	= "RIDE8";       // 50레벨 보상     - 스카이 라이온 (부활 횟수)
	public const string TYPE_VEHICLE_AXEBEAK         	= "RIDE9";       // 50레벨 보상     - 액스빌 (비행 가능, 쉴드 3개)
    public const string TYPE_VEHICLE_SMILODON         	= "RIDE10";       // 100레벨 보상   - 스밀로돈 
    public const string TYPE_VEHICLE_ELK         		= "RIDE11";       // 100레벨 보상   - 엘크
    public const string TYPE_VEHICLE_MANTICORE         	= "RIDE12";       // 100레벨 보상   - 맨티코어
    public const string TYPE_VEHICLE_HIPPOGRIFF         = "RIDE13";       // 100레벨 보상   - 히포그라프
    public const string TYPE_VEHICLE_HELLDOG         	= "RIDE14";       // 150레벨 보상   - 헬독
    public const string TYPE_VEHICLE_GOOMIHO         	= "RIDE15";       // 150레벨 보상   - 구미호
    public const string TYPE_VEHICLE_BLACKDRAGON        = "RIDE16";       // 250레벨 보상   - 흑룡
    public const string TYPE_VEHICLE_BLUEDRAGON       	= "RIDE17";       // 250레벨 보상   - 창룡
    public const string TYPE_VEHICLE_BONEDRAGON       	= "RIDE18";       // 250레벨 보상   - 해골용
    public const string TYPE_VEHICLE_GREENDRAGON       	= "RIDE19";       // 250레벨 보상   - 청룡

    public const string TYPE_VEHICLE_STARRUDOLPH      	= "RIDE20";       // 250레벨 보상   - 스타 루돌프

    public const string TYPE_VEHICLE_MOONRUDOLPH      	= "RIDE21";       // 250레벨 보상   - 문 루돌프

    /// <summary>
    /// RIDE24 and RIDE25 are codes separate from RIDE3 and RIDE15, with their own "L" grade in
    /// gradeDic, their own Select methods, their own level slots at indexes 23 and 24 and their own
    /// sprites.
    /// </summary>
    public const string TYPE_VEHICLE_GRIFFIN3           = "RIDE24";       // 70레벨 상점   - 그리폰

    public const string TYPE_VEHICLE_GOOMIHO3           = "RIDE25";       // 120레벨 상점  - 구미호

    public const string TYPE_VEHICLE_LANDLAMB           = "RIDE26";       // 70레벨 상점   - 랜드램.
    public const string TYPE_VEHICLE_SKYLAMB            = "RIDE27";       // 70레벨 상점   - 스카이램.
    public const string TYPE_VEHICLE_CAT                = "RIDE28";       // 90레벨 상점   - 드림킹덤 고양이
    public const string TYPE_VEHICLE_PHOENIX            = "RIDE29";       // 90레벨 상점   - 피닉스
    public const string TYPE_VEHICLE_MOONLIGHT_OWL      = "RIDE30";       // 110레벨 상점   - 달빛부엉이
    public const string TYPE_VEHICLE_SHADOW_LEOPARD     = "RIDE31";       // 110레벨 상점   - 그림자 호랑이
    public const string TYPE_VEHICLE_ARMYHORSE          = "RIDE32";       // 140레벨 상점   - 강철말
    public const string TYPE_VEHICLE_GOLDDRAGON         = "RIDE33";       // 140레벨 상점   - 황금
    public const string TYPE_VEHICLE_GRIZZLY            = "RIDE34";       // 160레벨 상점   - 그리즐리
    public const string TYPE_VEHICLE_FIRELION           = "RIDE35";       // 160레벨 상점   - 화염사자
    public const string TYPE_VEHICLE_RACCOON            = "RIDE36";       // 200레벨 상점   - 너구리
    public const string TYPE_VEHICLE_TURTLE             = "RIDE37";       // 200레벨 상점   - 거북이

    // 패트 종류 
    public const string TYPE_PET_NONE         		= "";            // 기본 패트 없음

    // 게임 플레이 로그 문자열
    public const string LOG_DIE_FALL          = "DIE_FALL";
	/// <summary>
	/// These strings are passed as the type argument of WriteLog and WriteLogFront, so an event
	/// lands in the play log as its string, a colon, the number passed with it and a trailing
	/// comma, for example "DIE_BUMP:1234,".
	/// </summary>
	public const string LOG_DIE_BUMP          = "DIE_BUMP";
	public const string LOG_DIE_MONSTER          = "DIE_MONSTER";
	public const string LOG_DIE_FIREBALL      = "DIE_FIREBALL";
	public const string LOG_DIE_CLOUD         = "DIE_CLOUD";
	public const string LOG_DIE_ICEVOLT       = "DIE_ICEVOLT";
	public const string LOG_DIE_BIGSTONE      = "LOG_DIE_BIGSTONE";
	public const string LOG_REVIVE_RIDE       = "REVIVE_RIDE";
	public const string LOG_REVIVE_RELAY      = "REVIVE_RELAY";
	public const string LOG_REVIVE_PET_LEFT   = "REVIVE_PET_LEFT";
	public const string LOG_REVIVE_PET_DOWN   = "REVIVE_PET_DOWN";
	public const string LOG_REVIVE_PET        = "REVIVE_PET";
	public const string LOG_ITEM_STARTDASH    = "ITEM_STARTDASH";
	public const string LOG_ITEM_SHIELD       = "ITEM_SHIELD";
	public const string LOG_ITEM_RELAY        = "ITEM_RELAY";
	public const string LOG_ITEM_LASTSPURT    = "ITEM_LASTSPURT";
	public const string LOG_RESULT_WING_STAR_NUM = "WING_NUM";
	public const string LOG_RESULT_MONSTER_KILL_NUM = "MONSTER_NUM";
	public const string LOG_RESULT_STARBONUS_NUM    = "STARBONUS_NUM";
	public const string LOG_RESULT_PAUSE_NUM     = "PAUSE_NUM";
	public const string LOG_FEVER_NUM  = "FEVER_NUM";
	public const string LOG_FEVER      = "FEVER";
	public const string LOG_END         = "END";
	public const string LOG_PAUSE       = "PAUSE";
	// 스킬에 대한 사용횟수
	public const string LOG_BIGSTAR_TIME          = "BIGSTAR_TIME";
	public const string LOG_MAGNET_TIME           = "MAGNET_TIME";
	public const string LOG_BOMB_TIME             = "BOMB_TIME";
	public const string LOG_BOOSTER_TIME          = "BOOSTER_TIME";
	public const string LOG_BIGPET_TIME    = "LOG_BIGPET_TIME";
	
	// 게임 플레이 로그 문자열 - 방어되는 수
	public const string LOG_BOMB_NUM        = "BOMB_NUM";
	public const string LOG_SHIELD_NUM      = "SHIELD_NUM";
	public const string LOG_REVIVE_NUM      = "REVIVE_NUM";
	public const string LOG_FIREBALL_NUM    = "FIREBALL_NUM";
	public const string LOG_TORNADO_NUM     = "TORNADO_NUM";
	public const string LOG_ICEVOLT_NUM     = "ICEVOLT_NUM";
	public const string LOG_CLOUD_NUM       = "CLOUD_NUM";
	public const string LOG_MONSTER_NUM     = "DMONSTER_NUM";
	public const string LOG_HURDLE_NUM      = "HURDLE_NUM";
	public const string LOG_BIGSTONE_NUM    = "BIGSTONE_NUM";
	
	public const string LOG_LEGEND_COIN_TIME    = "LEGEND_COIN_TIME";
	public const string LOG_RING_NUM    = "RING_NUM";

    public const string LOG_BOSS_BOX = "BOSS_BOX";
    public const string LOG_BOSS_DEFEAT = "BOSS_DEFEAT";
    public const string LOG_BOSS_SCORE = "BOSS_SCORE";
    public const string LOG_BOSS_DAMAGE = "BOSS_DAMAGE";
    public const string LOG_BOSS_HIT = "BOSS_HIT";
    public const string LOG_BOSS_TOTAL_SCORE = "BOSS_TOTAL_SCORE";
    public const string LOG_GOLDDRAGON_DEFEAT = "GOLDDRAGON_DEFEAT";

    /// <summary>
    /// Set in Init to eight codes each. nowPlayingRankPointBonusPercent picks one entry from all
    /// three tables with the same day index, comparing TYPE_DAY_CHAR with the main character's
    /// bloodType, TYPE_DAY_PET with the slot 1 pet and TYPE_DAY_PET2 with the slot 2 pet.
    /// HideInInspector keeps these public arrays out of the Unity inspector.
    /// </summary>
    [HideInInspector]
    public string[] TYPE_DAY_CHAR;
	[HideInInspector]
	public string[] TYPE_DAY_PET;
	[HideInInspector]
	public string[] TYPE_DAY_PET2;

    public static bool isLoadedGame = false;

    /// <summary>
    /// For non-guests RefreshFromServerDatas overwrites money and gold with the server values;
    /// AddMoney, RemoveMoney, AddGold and RemoveGold change them and save straight away through
    /// SaveLocalDatas.
    /// </summary>
    public Xint money;                            // 재화 - 돈 (유저 ID에 종속한다고 생각하기)
	public Xint gold;                             // 재화 - 골드
	public Xint magicPowder;                 	 // 재화 - 룬가드 IAP
	public int rank = 0;                               // 랭킹
	public LevelInfo levelInfo = null;                 // 레벨 정보
	
	/// <summary>
	/// RemoveTryMode reselects savedType and savedVehicle and then empties them; while a field is
	/// empty it restores nothing for that part of the selection.
	/// </summary>
	public string savedType;                      // 상점에서 선택했던 캐릭터
	/// <summary>
	/// The main character code. Methods that look up equipment, rune stones or bonuses compare
	/// nowPlayingChar with type and with relayReadyCharacter to decide whether the main or the
	/// relay loadout applies.
	/// </summary>
	public string type;                          // 캐릭터 선택
	public string savedVehicle;                   // 상점에서 선택했던 탈것
	public string vehicle;                       // 탈것 선택
    public string relayVehicle;                   // 승계 탈것 선택
    /// <summary>
    /// With two pet slots, LoadLocalDatas keeps only a ground pet in pet and only a sky pet in
    /// pet2; with one slot, SelectPet puts any pet in pet. Bonus methods count a slot only when the
    /// code is non-empty and its PetData is non-null, so both must be kept in step.
    /// </summary>
    public string pet;                           // 선택한 동물 소환수
	public string pet2;                           // 선택한 하늘 소환수
	public PetData petData = null;
	public PetData petData2 = null;
	/// <summary>
	/// SetRelayPet and SetRelayPet2 keep the relay code and data together: an empty code clears the
	/// data, and a code without a matching PetData is itself reset to empty.
	/// </summary>
	public string relayPet;                          // 승계 선택한 동물 소환수
	public string relayPet2;                          // 승계 선택한 하늘 소환수
	public PetData relayPetData = null;                   // 승계 선택한 동물 소환수
	public PetData relayPetData2 = null;                   // 승계 선택한 하늘 소환수
	/// <summary>
	/// Both start at 100 in Init and InitVehicleAbillity; none of the Select methods here changes
	/// them, so every vehicle chosen through this class leaves them at 100.
	/// </summary>
	public Xfloat magnetPercent;                 // 비즈락 자석 범위 비율
	public Xfloat boosterMagnetPercent;         // 부스터 상태에서 비즈락 자석 범위 비율
	/// <summary>
	/// Set to 3 by several vehicle Select methods and reset to 0 by InitVehicleAbillity;
	/// GetStartShieldNum adds it to the run's starting shields only when it is positive.
	/// </summary>
	public Xint startShieldNum;                  // 시작할 때 지급되는 방어막 개수
	public string mapType;                      // 맵 타 입
	/// <summary>
	/// Seconds between in-play item uses for vehicles with that perk, 30, 25 or 20 depending on the
	/// vehicle. SelectNextUseItemInPlaying adds it to Time.time to set useItemInPlaying_nextTime.
	/// </summary>
	public float useItemInPlayingCoolTime = 0;        // 게임 하는 중 아이템을 쓰는 쿨 타임 초(탈것의 특성)
	public float                useItemInPlaying_nextTime = 0;    // 다음에 사용 가능한 시간
	/// <summary>
	/// Init sets -1 and CompleteTutorial sets 1. RefreshFromServerDatas replaces it with a server
	/// value only while it is 0 or below, so it leaves the value alone once it is positive.
	/// </summary>
	public int tutorialStep;                        // 튜토리얼 단계, 0이면 튜토리얼 중, 그 이상이면 카페에서 튜토리얼 받기 클리어
	/// <summary>
	/// Long values are saved to PlayerPrefs as strings with ToString and read back with
	/// Convert.ToInt64, because PlayerPrefs only stores int, float and string.
	/// </summary>
	public long bestScore = 0;                            // 최고 점수
	public long weekScore = 0;                            // 주간 최고 점수
    public bool isAvailableTodayMission = false;
    public int friendPoint = 0;                          // 친구 포인트
    public int friendLeftTodayPoint = 0;
	
	// 게임 플레이 데이터 - 현재 선택 플레이 중인 값들만 가지면 됨, 게임 시작 전에 정리해주고 시작함
	public string nowPlayingChar;                    // 캐릭터
	public string nowPlayingVehicle;                 // 탈것
	public int nowPlayingMaxMoney;
	/// <summary>
	/// Init sets 1 and RefreshFromServerDatas takes the server count. SelectPet sends every pet to
	/// slot 1 while it is 1, and LoadLocalDatas reselects the slot 2 pet only when it is above 1.
	/// </summary>
	public Xint totalPetSlot;           // 펫 슬롯 수
    // 룬스톤 보너스 고정값 백업용 (변동되면 안돼서..)
    public Xfloat nowPlayingRuneStoneBonus0;
    public Xfloat nowPlayingRuneStoneBonus1;
    public string nowPlayingRuneStoneType0;
    public string nowPlayingRuneStoneType1;

    // 은 고니 여부
    public bool isBigStarEvent = false;

    public bool isEventWindBell = false;
    public bool isEventSongpyeon = false;
    public bool isEventIceflakes = false;
    public bool isEventAge = false;
    public bool isEventNewyear = false;
    public bool isEventTree = false;
    public bool isEventLeaf = false;
    public bool isEventSnow = false;
    public bool isHalloween = false;
    public bool isSantaShoes = false;
    public bool isTaegukgi = false;
    public bool isEventSummer = false;

    public string[] numEventNewYear;
    public int[] numTaegukgi;
    public int[] numTaegukgicoll;
    public Dictionary<string, int> numSummer;
    public Dictionary<string, int> numSummercoll;

    // 서버에서 받은 데이터 도착 확인용
    public bool isServerDataReceived = false;

    /// <summary>
    /// LoadLocalDatas takes it from the server's last options under "RELAY", then SelectRelayChar
    /// keeps it only if it is unlocked and differs from type; otherwise it ends up empty.
    /// </summary>
    public string relayReadyCharacter;        // 승계 캐릭터 선택값

    // 수명, 신발 종류
    public int totalShoes = 0;                   // 총 수명 개수
    /// <summary>
    /// Copied from the server only when lifeTimeRefreshDate changes, which RefreshFromServerDatas
    /// tracks in shoesLastTime; a refresh carrying the same date leaves both untouched.
    /// </summary>
    public int shoesLeftTime;                    // 다음 수명 업데이트까지 남은 시간 초
    public DateTime shoesLastTime;               // 마지막으로 서버와 수명 체크한 시간
    public DateTime shoesRefreshTime;            // 수명 갱신되는 시간.
    /// <summary>
    /// Init sizes the item arrays at 8, 5, 4, 4 and 8 entries in field order.
    /// RefreshFromServerDatas fills boughtItems from "ITM_Cn", boughtSItems from "ITM_Sn" and
    /// boughtPremiumItems from "ICPn", each at index n - 1, so n must stay within the array's
    /// length.
    /// </summary>
    public Xint[] boughtItems = null;                // 구매된 아이템 여부
    /// <summary>
    /// readyItems[0] above 0 adds one starting shield in GetStartShieldNum, and readyStageItems[3]
    /// above 0 adds 10 to the adventure class bonus. LoadLocalDatas zeroes indexes 0 to 3 of both.
    /// </summary>
    public Xint[] readyItems = null;                 // 아이템 준비 상태
    public Xint[] readyStageItems = null;                 // 모험 아이템 준비 상태
    public Xint[] boughtSItems = null;               // 구매된 경마장 아이템 여부
    public string luckyPotion;                 // 구매된 프리미엄 아이템 
    public Xint[] boughtPremiumItems = null;         // 구매된 경마장 아이템 여부
    /// <summary>
    /// Holds 1 for an owned ride and 0 otherwise, at index n - 1 for "RIDEn". IsUnlockedVehicle
    /// does not read it; it reads unlockVehicleDic, which RefreshFromServerDatas fills from the
    /// same ride data.
    /// </summary>
    public Xint[] unlockVehicles = null;             // 카페에서 탈것을 잠금해제했는지 확인용
    public Xint[] vehicleLevels = null;              // 카페에서 탈것별 레벨
	public int last_level = 0;
	public long last_bestscore = 0;
	public int last_rank = 0;                          
	/// <summary>
	/// Maps each vehicle code to its grade letter and is rebuilt by Init. GetCharGrade indexes it
	/// directly, so any code missing here, a character code included, throws KeyNotFoundException.
	/// </summary>
	public Dictionary<string, string> gradeDic = null;

    // '내정보' 화면에 표시될 거리, 점수 등 기록
    public int levelCharacter = 0;
	public int levelVehicle = 0;
	/// <summary>
	/// AddHistoryData raises recordScore, recordScoreSub and recordDistance only when a run beats
	/// them and adds to recordPlayCount and recordGetMoney every time. For non-guests
	/// RefreshFromServerDatas sets score, distance, sub-score and play count from the server.
	/// </summary>
	public long recordScore = 0;
	public long recordScoreSub = 0;
	public long recordDistance = 0;
	public int recordPlayCount = 0;
	public long recordGetMoney = 0;
	
	// 메일 카운트 데이터
	public int messageCount = 0;

	/// <summary>
	/// Recreated empty by Init. LoadLocalDatas fills the pet, accessory, magic and ancient
	/// collections with setData and RefreshFromServerDatas refreshes them; fossilDataDic is only
	/// created here and read for its class bonus.
	/// </summary>
	public PetDatasDic petDatasDic = null;
	public AccessoryDataDic accessoryDataDic = null;
	public FossilDataDic fossilDataDic = null;
	public MagicDataDic magicDataDic = null;
	public AncientWeaponDataDic ancientDataDic = null;

	/// <summary>
	/// Replaced only when the server list is non-null and non-empty, so an empty server list keeps
	/// the previous values. The assignment shares the server's List objects rather than copying
	/// them.
	/// </summary>
	public List<string> rewardedItems = null;          // 받은 아이템을 확인물품 목록에서 확인한 경우
	public List<int> rewardedItemCounts = null;          // 받은 아이템을 확인물품 목록에서 확인한 경우

    /// <summary>
    /// Awake and Init set it true, and Update sends the life check only while it is false.
    /// </summary>
    public bool isShoesCheckLock;               // 체크할 때, 마지막 체크에서 기다리는 걸 기다릴 플래그..
    
    /// <summary>
    /// ResetGameStartingStatus clears both and adds the starting bonus first, so after a reset
    /// entry 0 holds the bonus the run began with and later entries follow in order.
    /// </summary>
    public List<string> levelBonusScoreStack = null;      // 노는 중 레벨 업 한 놈의 보너스 % 수치들 순서대로 보유
    public List<string> levelBonusMoneyStack = null;      // 노는 중 레벨 업 한 놈의 보너스 % 수치들 순서대로 보유
    /// <summary>
    /// Created once in Awake and emptied at each run start. WriteLog appends entries and
    /// WriteLogFront inserts one at the front.
    /// </summary>
    public StringBuilder log = null;                      // 그동안 플레이 중에 일어난 일들 로그..
    /// <summary>
    /// While isTry is true and the matching code is set, GetCharacterLevel and GetVehicleLevel
    /// report level 25; RemoveTryMode clears both codes along with isTry.
    /// </summary>
    public string tryCharCode;                       // 시승체험으로 플레이 중인 캐릭터 코드
    public string tryVehicleCode;                    // 시승체험으로 플레이 중인 탈것 코드
    public Xbool isTry = false;
    private Xbool[] _isTrys = null;

	/// <summary>
	/// Emptied by Init and again at each run start by ResetGameStartingStatus.
	/// </summary>
	public string usedRelayChar;                  // 승계를 했다면 승계한 캐릭터가 뭐인지 체크해주기

    // 서버에 저장해야 할 데이터들
    public Dictionary<string, LuckyPotionData> luckyPotionDatas;  //   행운의 물약 정보
    /// <summary>
    /// Keyed by rune stone type such as "RSTB1". Init gives each entry exactly one non-null table,
    /// so GetRuneStoneAbillityTextByRuneStoneCode produces one effect line per type.
    /// </summary>
    public Dictionary<string, RuneStoneAbillity> runeStoneAbillities;  // 룬 스톤 효과..
    
    public int multiPlayerDecolevel;  // 보스맵에서 사용하는 레벨..
    /// <summary>
    /// Scratch copy of the vehicle for nowPlayingRankPointBonusPercent, which may swap in the boss
    /// manager's backup vehicle without touching vehicle itself.
    /// </summary>
    private string tmpVehicle;

    /// <summary>
    /// Init and InitVehicleAbillity set 2. Each vehicle that raises it to 3 here leaves isDescents
    /// false, and the jump class bonus applies only when this value, or backjumpCountMax, is
    /// exactly 3.
    /// </summary>
    public Xint jumpCountMax = 2;               // 최대 점프 횟수 

    public int backjumpCountMax = 0;            // 그렘린, 햇빛고양이 스킬로 인한 추가 횟수
    public bool backisDescents = false;         // 그렘린, 햇빛고양이 스킬로 인한 추가 횟수에 대한 비행 여부

    /// <summary>
    /// Per-frame scratch for Update's life timer check.
    /// </summary>
    private int leftLifeTime;
    public bool isRuneStoneProductIssue;
    /// <summary>
    /// These four are scratch fields shared by several getters. Each getter writes them before
    /// reading, so their content between calls means nothing and must not be relied on by other
    /// code.
    /// </summary>
    private LevelInfo _tmpLevelInfoVehile;
    private float playinfoFloat;
    private CharacterData _tmpCharAbillity;
    private float _tmpFloat;
    /// <summary>
    /// Reusable builder for WriteLogFront; it is cleared before each use, so it only ever holds the
    /// latest front entry.
    /// </summary>
    private StringBuilder logFront;

    /// <summary>
    /// Set true by each flying vehicle's Select method and false by InitVehicleAbillity; the class
    /// bonus reads it with a (bool) cast from Xbool.
    /// </summary>
    public Xbool isDescents = false;            // 유저가 특정 탈것을 선택해서 비행
    /// <summary>
    /// Every Select method here that sets isDescents also sets this to 1; InitVehicleAbillity puts
    /// it back to 0.
    /// </summary>
    public Xfloat descentTimeMax = 0;                // 선택된 탈것이 비행 가능하면, 최대 비행 시간(초)
    /// <summary>
    /// Older vehicles that revive set 1 and every store vehicle from RIDE24 on sets 4; all others
    /// keep the reset value 0. reviveFlyTime is set beside it, at 2.5 or 5, for some of the
    /// 4-revive vehicles.
    /// </summary>
    public Xint revivableCount = 0;          		// 선택된 탈것이 부활 가능하면, 부활 횟수
    public Xfloat reviveFlyTime = 0;            // 선택된 탈것이 부활 가능하면, 부활하기까지 비행 시간
    public Xint defanceFireBall = 0;                // 화염 방지 횟수
    
    public Xbool isRollingAttack = false;                  // 몬스터 공격 가능?
    /// <summary>
    /// Xbool2 fields are changed with Set rather than assignment. Pegasus, Manticore, Hippogriff,
    /// Helldog, Goomiho, Grizzly and Firelion set this one true.
    /// </summary>
    public Xbool2 isDestroyFireball = new Xbool2(false);                // 화염구 방어 하기?

    /// <summary>
    /// Of the five breath vehicles, only SelectDragon sets this true; the black, blue, bone and
    /// green dragons get the same 30 and 20 second limits with it false.
    /// </summary>
    public Xbool2 isSaveShieldInBreath = new Xbool2(false);         // 브레스에서 쉴드 보호
    private Xfloat _breathLimitSec0 = 0;            // 브레스 지속 시간
    private Xfloat _breathLimitSec1 = 0;            // 브레스 회피 가능 시간
    /// <summary>
    /// The float properties rely on Xfloat converting implicitly to and from float. Every breath
    /// vehicle sets these two to 30 and 20 together.
    /// </summary>
    public float breathLimitSec0 { get { return _breathLimitSec0; } set { _breathLimitSec0 = value; } }
    public float breathLimitSec1 { get { return _breathLimitSec1; } set { _breathLimitSec1 = value; } }

    /// <summary>
    /// Set true, together with distancePanelFlyTime of 2 seconds, only by the land and sky lamb
    /// vehicles.
    /// </summary>
    public Xbool2 isSaveShieldInDistancePanel = new Xbool2(false);   // 거리표지판 + 쉴드 보호
    public Xfloat distancePanelFlyTime = 0;            // 거리표지판 무적 시간
    
    /// <summary>
    /// Cat and Phoenix set roarTime 15 with roarScoreMulti 3; the owl and leopard set roarTime 10
    /// but leave roarScoreMulti at 0 and use shadowDashScoreMulti 4 instead. Each of them resets
    /// roarFinishTime to 0.
    /// </summary>
    public Xfloat roarScoreMulti = 0;               // 포효시 증가하는 점수 배수
    public Xfloat roarTime = 0;                     // 포효하는 시간
    public Xfloat roarFinishTime = 0;               // 포효 종료 시간

    /// <summary>
    /// Set true only by the owl and the leopard, together with shadowDashScoreMulti 4.
    /// </summary>
    public Xbool2 isShadowDash = new Xbool2(false);           // 개발자 그림자 대쉬
    public Xfloat shadowDashScoreMulti = 0;         // 개발자 그림자 대쉬 배수

    private Xfloat _goldshieldLimitSec = 0f;          // 개발자 골디 쉴드 시간
    /// <summary>
    /// Armyhorse and Golddragon set a 20 second limit with multiplier 2; InitVehicleAbillity zeroes
    /// both for every other choice.
    /// </summary>
    public float goldshieldLimitSec { get { return _goldshieldLimitSec; } set { _goldshieldLimitSec = value; } }
    public Xfloat goldsheldMulti = 0;               // 개발자 골디 쉴드 배수

    /// <summary>
    /// 1.5 for Grizzly and Firelion, which also turn on isDestroyFireball; 0 for every other
    /// vehicle.
    /// </summary>
    public Xfloat fireballScroeMulti = 0;           // 개발자 화염구 베리어시 점수 배수

    private Xfloat _flyshieldLimitSec = 0;            // 개발자 터틀 쉴드 시간 (자동으로 방어하는 쉴드 완벽정복 패로 뺌)
    /// <summary>
    /// Turtle and Raccoon set 20 seconds here and flyshieldAddScore 90, along with isItemGetPetBig.
    /// </summary>
    public float flyshieldLimitSec { get { return _flyshieldLimitSec; } set { _flyshieldLimitSec = value; } }
    public Xfloat flyshieldAddScore = 0;            // 개발자 터틀 쉴드 시간 발동 시 추가되는 점수

    public Xbool2 isItemGetPetBig = new Xbool2(false);          //  라쿤, 터틀 - 아이템 먹을 때, 펫 사이즈가 커짐
    private Xfloat _nowPlayingRankPointBonusPercent = 0f;    // 결과창-랭크포인트에 대한 보너스..
    /// <summary>
    /// A non-empty code marks a vehicle experience: the Select methods then skip their unlock check
    /// and GetVehicleLevel reports 30. Init clears it.
    /// </summary>
    public string playVehicleExperienceCode = string.Empty;   //시승 체험을 위한 선택 탈것

    public Xbool isDashAttack = false;            // - 드림킹덤 고양이(몬스터 박멸)
    public Xfloat superFeverPercent = 0;            // - 슈퍼 피버로 더 점수를 받는 기체...

    /// <summary>
    /// Turned on by both Rudolphs, Griffin3, Goomiho3, Cat, Phoenix, the owl and the leopard.
    /// InitVehicleAbillity turns it off but leaves the cooldown, item number and next-use time as
    /// they were.
    /// </summary>
    public Xbool2 isUseItemInPlaying = new Xbool2(false);       //게임 하는 중 아이템을 쓰는 여부(탈것의 특성)
    public Xint useItemInPlaying_ItemNum = 0;                   //플레이 중 사용할 아이템의 번호(탈것의 특성)

    public Xint numTotalBigStarEvent = 0;                           // 총 은고니가 나오는 갯수
    /// <summary>
    /// ResetGameStartingStatus sets both numTotalBigStarEventTemp and numGotBigStarEvent to 0 at
    /// run start; Init resets only the temp count.
    /// </summary>
    public Xint numTotalBigStarEventTemp = 0;                          // 게임 중에 은 고니가 나오는 갯수. 이것을 베이스로 was, is, bis에 처리
    public Xint numGotBigStarEvent = 0;                                // 지금까지 먹은 은 고니 갯수

    /// <summary>
    /// Values are "Y" for unlocked codes. IsUnlockedCharacter treats any non-empty value as
    /// unlocked, while SelectRelayChar only checks that the key exists.
    /// </summary>
    public Dictionary<string, string> unlockCharsDic = new Dictionary<string, string>(); // 카페에서 잠금해제한 캐릭터 코드 담기
    /// <summary>
    /// Cleared by Init and rebuilt by RefreshFromServerDatas from the server levels; SetLevel adds
    /// the main character when missing. GetCharacterLevel returns 0 for codes not present.
    /// </summary>
    public Dictionary<string, Xint> characterLevels = new Dictionary<string, Xint>(); // 캐릭터별 레벨 담기

    /// <summary>
    /// Filled like unlockCharsDic from the server's ride data; IsUnlockedVehicle, which every
    /// vehicle Select method checks, reads only this dictionary.
    /// </summary>
    public Dictionary<string, string> unlockVehicleDic = new Dictionary<string, string>();   // 카페에서 잠금해제한 탈것 코드 담기

    /// <summary>
    /// Read from the server's rankPointDatas under "RANK", "EXP", "MINEXP" and "MAXEXP" through
    /// MathDatas.GetIntFromDic.
    /// </summary>
    public Xint rankPointLevel = 0;             // 랭크 포인트 레벨
    public Xint rankPointExp = 0;               // 랭크 포인트 경험치
    public Xint rankPointExpMin = 0;            // 랭크 포인트 경험치 최소
    public Xint rankPointExpMax = 0;            // 랭크 포인트 경험치 최대

    /// <summary>
    /// Starting term of nowPlayingRankPointBonusPercent, to which every other class bonus is added.
    /// </summary>
    public Xfloat allClassBonus = 0f;                    // 계급별 점수 보너스

    /// <summary>
    /// Scratch result of GetGoldenMonsterPercentMultipleFromPet, reset to 1 at the start of each
    /// call.
    /// </summary>
    private Xfloat GetGoldenMonsterPercentFromPet_return = 0f;

    public PlayerInfo() { }
    /// <summary>
    /// Assigned only in Awake, so GetInstance returns null until this component has awoken, and a
    /// second PlayerInfo awaking later would replace it.
    /// </summary>
    private static PlayerInfo instance = null;

    public static PlayerInfo GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Builds the objects Init never recreates: the two bonus stacks and the two log builders.
    /// Because Init leaves them alone, Init can run again without losing them.
    /// </summary>
    void Awake()
    {
        instance = this;
        // The array length varies per run between 50 and 79, since the integer Range excludes 80.
        _isTrys = new Xbool[UnityEngine.Random.Range(50, 80)];
        for (int i = 0; i < _isTrys.Length; i++)
            _isTrys[i] = false;
        isShoesCheckLock = true;
        levelBonusScoreStack = new List<string>();
        levelBonusMoneyStack = new List<string>();
        log = new StringBuilder();
        logFront = new StringBuilder();
        Init();
    }
    
    /// <summary>
    /// Unity calls this with true when the app goes to the background and false when it returns.
    /// Going out with push enabled, it books one notification for the exploring rune stone zone
    /// that finishes first; coming back, it cancels pending notifications.
    /// </summary>
    void OnApplicationPause(bool flag)
    {
        // While these attendance counters are active, this returns before both the scheduling and
        // the cancel branch. A notification booked elsewhere for those events is therefore neither
        // replaced nor cancelled here.
        if (lormevex.GAME_DATA.eventDatas != null && lormevex.GAME_DATA.eventDatas.ContainsKey("EVT_NEWBATTENDANCE")
            && lormevex.GAME_DATA.eventDatas["EVT_NEWBATTENDANCE"].ContainsKey("ATTCNT")
            && (lormevex.GAME_DATA.eventDatas["EVT_NEWBATTENDANCE"]["ATTCNT"] == "1" || lormevex.GAME_DATA.eventDatas["EVT_NEWBATTENDANCE"]["ATTCNT"] == "4"))
        {
            // 초보자 개근 이벤트 미리 예약 하는 경우가 있어서 리턴....
            return;
        }

        // The returning-user event blocks only on attendance count "2", while the beginner event
        // above blocks on "1" and "4".
        if (lormevex.GAME_DATA.eventDatas != null && lormevex.GAME_DATA.eventDatas.ContainsKey("EVT_RETURNATTENDANCE")
            && lormevex.GAME_DATA.eventDatas["EVT_RETURNATTENDANCE"].ContainsKey("ATTCNT") && lormevex.GAME_DATA.eventDatas["EVT_RETURNATTENDANCE"]["ATTCNT"] == "2")
        {
            // 복귀 유저 이벤트 미리 예약 하는 경우가 있어서 리턴....
            return;
        }

        if (flag) // go to pause
        {
            // Nothing is booked when push notifications are turned off in Options.
            if(Options.GetInstance().GetPushEnable())
            {
                // exsit marks that a candidate zone was found, type picks the notification kind
                // and value carries the zone name into the message text.
                bool exsit = false;
                string type = string.Empty;
                string value = string.Empty;
                int _time = 0;
                // runeStoneZones is enumerated directly, so it must be non-null whenever the app
                // is paused.
                foreach(string key in lormevex.GAME_DATA.runeStoneZones.Keys)
                {
                    // Only zones still in "EXPLORE" are candidates; every other status is ignored.
                    if (lormevex.GAME_DATA.runeStoneZones[key].status == "EXPLORE")
                    {
                        // Ticks are 100 ns units, so dividing by TimeSpan.TicksPerSecond
                        // (10,000,000) gives whole seconds left until the zone's exploration
                        // expires. A negative result means it has already expired.
                        int tempSec = (int)((lormevex.GAME_DATA.runeStoneZones[key].expiredTick - System.DateTime.Now.Ticks) / TimeSpan.TicksPerSecond);
                        // Zones whose time has already run out are skipped, so only a future
                        // expiry can be booked.
                        if (tempSec > 0)
                        {
                            // Keeps the soonest-expiring zone. The exsit flag lets the first match
                            // win even though _time starts at 0.
                            if (_time > tempSec || exsit == false)
                            {
                                _time = tempSec;
                                exsit = true;
                                type = "RUNESTONE";
                                // RUNESTONE_ZONE_NAMES must contain every zone key, or the indexer
                                // throws KeyNotFoundException.
                                value = TextDatas.GetInstance().RUNESTONE_ZONE_NAMES[key];
                            }
                        }
                    }
                }
                
                // With no exploring zone left in the future, nothing is booked.
                if (exsit)
                {
                    if (type == "RUNESTONE")
                    {
                        //값을 등록한 시간이 13시 이후라면 다음날 08시 10분까지의 시간으로 noti을 설정한다.
                        if (System.DateTime.Now.Hour > 13)
                        {
                            if (System.DateTime.Now.Hour < 24)
                            {
                                // Past 13:00 the delay is replaced by the time until 08:10 the
                                // next morning: minutes left in the day plus 490 (8 h 10 min),
                                // times 60. At 15:30 that is (1440 - 930 + 490) * 60 = 60000 s.
                                // The hour is never 24, so the inner check always passes.
                                _time = (((1440 - (System.DateTime.Now.Hour * 60 + System.DateTime.Now.Minute)) + 490) * 60);
                            }
                        }
                        // setLocalNotification takes milliseconds, hence the * 1000.
                        PandoraManager.instance.setLocalNotification(TextDatas.ALARM_RUNESTONE_TITLE, string.Format(TextDatas.ALARM_RUNESTONE_CONTENT, value), _time * 1000);
                    }
                    else if (type == "HYBRID")
                    {
                        PandoraManager.instance.setLocalNotification(TextDatas.ALARM_HYBRIDIZATION_TITLE, TextDatas.ALARM_HYBRIDIZATION_CONTENT, _time * 1000);
                    }
                }
            }
        }
        else
        {
            // Resuming clears every pending local notification, not only the exploration one.
            PandoraManager.instance.cancelLocalNotification();
        }
    }

    /// <summary>
    /// Runs each frame, but only outside active play, when Main exists, and after
    /// RefreshFromServerDatas has set isServerDataReceived.
    /// </summary>
    void Update()
    {
        if (Main.GetInstance() != null && Main.GetInstance().playStatus != Main.STATUS_PLAY && isServerDataReceived)
        {
            leftLifeTime = lormevex.GAME_DATA.getLifeTick();
            // Of the three conditions, only the expired timer and the unlocked check matter;
            // leftLifeTime <= 0 already implies < 2000.
            if (leftLifeTime < 2000 && !isShoesCheckLock && leftLifeTime <= 0)
                NetworkManager.GetInstance().SendCheckShoes();

            // 탐사가 끝난 룬스톤 지역 체크
            isRuneStoneProductIssue = false;
            // Marking a zone complete does not change its status, so a finished zone still in
            // "EXPLORE" is found again on the next frame and keeps the flag true until something
            // else changes its status.
            foreach (string key in lormevex.GAME_DATA.runeStoneZones.Keys)
            {
                if (lormevex.GAME_DATA.runeStoneZones[key].status == "EXPLORE")
                {
                    // Same seconds-left arithmetic as in OnApplicationPause.
                    int tempSec = (int)((lormevex.GAME_DATA.runeStoneZones[key].expiredTick - System.DateTime.Now.Ticks) / TimeSpan.TicksPerSecond);
                    // An expired zone is flagged complete, and isRuneStoneProductIssue is true for
                    // the frame in which any zone is found finished.
                    if (tempSec <= 0)
                    {
                        lormevex.GAME_DATA.runeStoneZones[key].isComplete = true;
                        isRuneStoneProductIssue = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A vehicle experience is active whenever playVehicleExperienceCode is non-empty.
    /// </summary>
    public bool IsPlayVehicleExperience()
    {
        return !string.IsNullOrEmpty(playVehicleExperienceCode);
    }

    #region 
    /// <summary>
    /// Sums the class bonus percent for the current run: allClassBonus, jump and fly perks, the
    /// revive and shield vehicle lists, character grade, adventure stage and day bonuses, the event
    /// month character and fossils. Each perk source is the playing character's accessory plus the
    /// selected pets. For example, allClassBonus 5, a grade "S" character whose accessory gives
    /// perk_bonusClassS 3, no pets, White Tiger, a normal run, no event match and fossil bonus 2
    /// give 10, plus any value stored through the setter.
    /// </summary>
    public float nowPlayingRankPointBonusPercent
    {
        get
        {
            _tmpFloat = 0;
            _tmpFloat = allClassBonus;

            // With no vehicle selected, the boss manager's backed-up vehicle is used for the
            // revive and shield class bonuses.
            tmpVehicle = vehicle;
            // Only an empty vehicle triggers the backup lookup; a null vehicle stays null in
            // tmpVehicle and matches no case in the switches below.
            if (vehicle == string.Empty)
            {
                if (Main.GetInstance().bossManager.GetbackupVehicle() != string.Empty && Main.GetInstance().bossManager.GetbackupVehicle() != string.Empty)
                    tmpVehicle = Main.GetInstance().bossManager.GetbackupVehicle();
            }

            // 점프 횟수에 따른 악세사리 펫 보너스
            if (jumpCountMax == 3 || backjumpCountMax == 3)
            {
                // GetSettingAccessoryNowChar returns the main or relay accessory depending on who
                // is playing, so the relay character's accessory counts after a relay.
                _tmpFloat += GetSettingAccessoryNowChar().perk_ClassJumpBonus;
                // Each pet slot counts only when its code is set and its data was found.
                if (pet != string.Empty && petData != null)
                    _tmpFloat += petData.perk_ClassJumpBonus;
                if (pet2 != string.Empty && petData2 != null)
                    _tmpFloat += petData2.perk_ClassJumpBonus;
            }
            
            // 비행에 따른 보너스
            if ((bool)isDescents || backisDescents) 
            {
                // backisDescents counts as flying too, so a flight granted through it earns the
                // fly bonus without a flying vehicle.
                _tmpFloat += GetSettingAccessoryNowChar().perk_ClassFlyBonus;
                if (pet != string.Empty && petData != null)
                    _tmpFloat += petData.perk_ClassFlyBonus;
                if (pet2 != string.Empty && petData2 != null)
                    _tmpFloat += petData2.perk_ClassFlyBonus;
            }
            
            // 부활에 따른 보너스
            switch(tmpVehicle)
            {
                // These lists go by vehicle code, not by revivableCount. Eleven codes appear in
                // both lists (Dragon, Black, Blue, Bone and Green Dragon, both lambs, Armyhorse,
                // Golddragon, Turtle and Raccoon) and earn both bonuses; Unicon, Griffin, White
                // Tiger and Pegasus are in neither.
                case PlayerInfo.TYPE_VEHICLE_FENRIR:
                case PlayerInfo.TYPE_VEHICLE_SKYLION:
                case PlayerInfo.TYPE_VEHICLE_SMILODON:
                case PlayerInfo.TYPE_VEHICLE_MANTICORE:
                case PlayerInfo.TYPE_VEHICLE_HELLDOG:
                case PlayerInfo.TYPE_VEHICLE_BLACKDRAGON:
                case PlayerInfo.TYPE_VEHICLE_BONEDRAGON:
                case PlayerInfo.TYPE_VEHICLE_GRIFFIN3:
                case PlayerInfo.TYPE_VEHICLE_GOOMIHO3:
                case PlayerInfo.TYPE_VEHICLE_DRAGON:
                case PlayerInfo.TYPE_VEHICLE_BLUEDRAGON:
                case PlayerInfo.TYPE_VEHICLE_GREENDRAGON:
                case PlayerInfo.TYPE_VEHICLE_SKYLAMB:
                case PlayerInfo.TYPE_VEHICLE_LANDLAMB:
                case PlayerInfo.TYPE_VEHICLE_CAT:
                case PlayerInfo.TYPE_VEHICLE_PHOENIX:
                case PlayerInfo.TYPE_VEHICLE_MOONLIGHT_OWL:
                case PlayerInfo.TYPE_VEHICLE_SHADOW_LEOPARD:
                case PlayerInfo.TYPE_VEHICLE_ARMYHORSE:
                case PlayerInfo.TYPE_VEHICLE_GOLDDRAGON:
                case PlayerInfo.TYPE_VEHICLE_GRIZZLY:
                case PlayerInfo.TYPE_VEHICLE_FIRELION:
                case PlayerInfo.TYPE_VEHICLE_TURTLE:
                case PlayerInfo.TYPE_VEHICLE_RACCOON:
                    _tmpFloat += GetSettingAccessoryNowChar().perk_ClassReviveBonus;
                    if (pet != string.Empty && petData != null)
                        _tmpFloat += petData.perk_ClassReviveBonus;
                    if (pet2 != string.Empty && petData2 != null)
                        _tmpFloat += petData2.perk_ClassReviveBonus;
                    break;
            }
            
            // 쉴드에 따른 보너스
            switch(tmpVehicle)
            {
                // Membership here is independent of startShieldNum: Dragon is listed although
                // SelectDragon sets no starting shields.
                case PlayerInfo.TYPE_VEHICLE_FAUN:
                case PlayerInfo.TYPE_VEHICLE_AXEBEAK:
                case PlayerInfo.TYPE_VEHICLE_ELK:
                case PlayerInfo.TYPE_VEHICLE_HIPPOGRIFF:
                case PlayerInfo.TYPE_VEHICLE_GOOMIHO:
                case PlayerInfo.TYPE_VEHICLE_DRAGON:
                case PlayerInfo.TYPE_VEHICLE_BLACKDRAGON:
                case PlayerInfo.TYPE_VEHICLE_BONEDRAGON:
                case PlayerInfo.TYPE_VEHICLE_BLUEDRAGON:
                case PlayerInfo.TYPE_VEHICLE_GREENDRAGON:
                case PlayerInfo.TYPE_VEHICLE_STARRUDOLPH:
                case PlayerInfo.TYPE_VEHICLE_MOONRUDOLPH:
                case PlayerInfo.TYPE_VEHICLE_SKYLAMB:
                case PlayerInfo.TYPE_VEHICLE_LANDLAMB:
                case PlayerInfo.TYPE_VEHICLE_ARMYHORSE:
                case PlayerInfo.TYPE_VEHICLE_GOLDDRAGON:
                case PlayerInfo.TYPE_VEHICLE_TURTLE:
                case PlayerInfo.TYPE_VEHICLE_RACCOON:
                    _tmpFloat += GetSettingAccessoryNowChar().perk_ClassShiledBonus;
                    if (pet != string.Empty && petData != null)
                        _tmpFloat += petData.perk_ClassShiledBonus;
                    if (petData2 != null)
                        _tmpFloat += petData2.perk_ClassShiledBonus;
                    break;
            }
            
            // 캐릭터 등급에 따른 보너스
            if (GetCharacterData(nowPlayingChar) != null)
            {
                // Grades "L", "S", "A" and "B" all receive the same perk_bonusClassS value; any
                // other grade string adds nothing.
                if (GetCharacterData(nowPlayingChar).grade == "L"
                    || GetCharacterData(nowPlayingChar).grade == "S"
                    || GetCharacterData(nowPlayingChar).grade == "A"
                    || GetCharacterData(nowPlayingChar).grade == "B"
                    )
                {
                    _tmpFloat += GetSettingAccessoryNowChar().perk_bonusClassS;
                    if (pet != string.Empty && petData != null)
                        _tmpFloat += petData.perk_bonusClassS;
                    if (pet2 != string.Empty && petData2 != null)
                        _tmpFloat += petData2.perk_bonusClassS;
                }
            }

            // Adventure runs add the stage score bonus and the day bonuses; other run types skip
            // this block entirely.
            if (Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE)
            {
                // stageLevelInfo is indexed by the current stageLevel, which must be a valid index
                // into it.
                _tmpFloat += lormevex.GAME_DATA.stageLevelInfo[lormevex.GAME_DATA.stageLevel].scoreBonus;

                // The number after the first three characters of stageDowKey is a 1-based index
                // into the 8-entry day tables. Substring(4) strips "CHAR", so "CHAR5" yields "5",
                // which is compared with the playing character's bloodType.
                if (!string.IsNullOrEmpty(this.type))
                    if (this.TYPE_DAY_CHAR[int.Parse(lormevex.GAME_DATA.stageDowKey.Substring(3)) - 1].Substring(4) == GetCharacterData(this.type).bloodType)
                        _tmpFloat += lormevex.GAME_DATA.stagePlayCharBonus;

                // Example: a slot 1 pet at level 4 that matches the day's entry adds (4 + 1) * 2 =
                // 10; the slot 2 check below works the same with TYPE_DAY_PET2.
                if (pet != string.Empty && petData != null)
                    if (TYPE_DAY_PET[int.Parse(lormevex.GAME_DATA.stageDowKey.Substring(3)) - 1] == petData.code)
                        _tmpFloat += (petData.level + 1) * ADVENTURE_CLASS_BONUS_PET_BY_LEVEL;

                if (pet2 != string.Empty && petData2 != null)
                    if (TYPE_DAY_PET2[int.Parse(lormevex.GAME_DATA.stageDowKey.Substring(3)) - 1] == petData2.code)
                        _tmpFloat += (petData2.level + 1) * ADVENTURE_CLASS_BONUS_PET_BY_LEVEL;

                // A ready fourth stage item (index 3) adds a flat 10.
                if (readyStageItems[3] > 0)
                {
                    _tmpFloat += 10f;
                }
            }

            // IsFindCharacterCode checks whether the event code exists among all character data,
            // not whether it is the playing character, so the 10 is added whenever the code names
            // a known character.
            if (GetInstance().IsFindCharacterCode(lormevex.GAME_DATA.eventMonthCharCode))
            {
                _tmpFloat += 10f;
            }
            // fossilDataDic is created in Init, so this getter needs Init to have run.
            _tmpFloat += GetInstance().fossilDataDic.GetClassBonus();

            // The getter adds the value stored through the setter to everything computed here. The
            // computed part is not cached and is rebuilt on every read.
            return _nowPlayingRankPointBonusPercent + _tmpFloat;
        }
        // The setter stores a base that the getter adds on top of the computed sum; it does not
        // replace that sum.
        set { this._nowPlayingRankPointBonusPercent = value; }
    }
    #endregion

    /// <summary>
    /// Reads the ID from lormevex.GAME_DATA.localUser, which must be non-null.
    /// </summary>
    public string GetUserID()
    {
        return lormevex.GAME_DATA.localUser.userID;
    }

    /// <summary>
    /// Resets the profile to a fresh state and rebuilds every fixed table. Awake calls it; calling
    /// it again replaces the tables and data collections and clears characterLevels, but keeps the
    /// bonus stacks, logs and unlock dictionaries. Every Dictionary.Add below runs on a dictionary
    /// created just before it, which is why repeated calls do not throw on duplicate keys.
    /// </summary>
    public void Init()
    {
        rank = 0;
        money = 0;
        gold = 0;
        magicPowder = 0;
        jumpCountMax = 2;
        magnetPercent = 100;
        boosterMagnetPercent = 100;
        vehicle = string.Empty;
        isDescents = false;
        isUseItemInPlaying.Set(false);
        descentTimeMax = 0;
        revivableCount = 0;
        reviveFlyTime = 0;
        distancePanelFlyTime = 0;
        roarScoreMulti = 0;
        roarFinishTime = 0;
        roarTime = 0;
        isRollingAttack = false;
        isAvailableTodayMission = false;
        recordScore = 0;
        recordDistance = 0;
        recordScoreSub = 0;
        recordPlayCount = 0;
        recordGetMoney = 0;
        // Starting below 1 lets RefreshFromServerDatas take the server's tutorial step.
        tutorialStep = -1;
        // With one slot set here, SelectPet below clears slot 1.
        totalPetSlot = 1;
        breathLimitSec0 = 0f;
        breathLimitSec1 = 0f;
        // Holds back Update's life and rune stone checks until RefreshFromServerDatas runs again.
        isServerDataReceived = false;
        superFeverPercent = 0f;
        mapType = string.Empty;
        numTotalBigStarEventTemp = 0;
        playVehicleExperienceCode = string.Empty;
        isShadowDash.Set(false);
        shadowDashScoreMulti = 0f;
        goldsheldMulti = 0f;
        goldshieldLimitSec = 0f;
        fireballScroeMulti = 0f;
        flyshieldAddScore = 0f;
        flyshieldLimitSec = 0f;
        isItemGetPetBig.Set(false);
        usedRelayChar = string.Empty;

        // 룬 스톤 효과 (레벨별 수치)
        runeStoneAbillities = new Dictionary<string, RuneStoneAbillity>();
        // Each effect table has 40 floats, and GetRuneStoneAbillityTextByRuneStoneCode reads index
        // levelIndex_p from it, so that index must stay within 0 to 39.
        runeStoneAbillities.Add("RSTB1", new RuneStoneAbillity());
        // Each table has 40 entries indexed by rune stone level index. The text methods show them
        // multiplied by 100, so 0.16 appears as 16.
        runeStoneAbillities["RSTB1"].score_star_normal = new float[] { 0.16f, 0.22f, 0.29f, 0.35f, 0.42f, 0.52f, 0.62f, 0.71f, 0.81f, 0.91f, 1.04f, 1.17f, 1.3f, 1.43f, 1.56f, 1.73f, 1.89f, 2.05f, 2.21f, 2.38f, 2.57f, 2.77f, 2.97f, 3.16f, 3.36f, 3.55f, 3.75f, 3.94f, 4.14f, 4.34f, 4.53f, 4.73f, 4.92f, 5.12f, 5.32f, 5.51f, 5.71f, 5.9f, 6.1f, 6.3f };
        runeStoneAbillities.Add("RSTB2", new RuneStoneAbillity());
        runeStoneAbillities["RSTB2"].score_star_wing = new float[] { 0.16f, 0.22f, 0.29f, 0.35f, 0.42f, 0.52f, 0.62f, 0.71f, 0.81f, 0.91f, 1.04f, 1.17f, 1.3f, 1.43f, 1.56f, 1.73f, 1.89f, 2.05f, 2.21f, 2.38f, 2.57f, 2.77f, 2.97f, 3.16f, 3.36f, 3.55f, 3.75f, 3.94f, 4.14f, 4.34f, 4.53f, 4.73f, 4.92f, 5.12f, 5.32f, 5.51f, 5.71f, 5.9f, 6.1f, 6.3f };
        runeStoneAbillities.Add("RSTB3", new RuneStoneAbillity());
        runeStoneAbillities["RSTB3"].score_star_all = new float[] { 0.16f, 0.22f, 0.29f, 0.35f, 0.42f, 0.52f, 0.62f, 0.71f, 0.81f, 0.91f, 1.04f, 1.17f, 1.3f, 1.43f, 1.56f, 1.73f, 1.89f, 2.05f, 2.21f, 2.38f, 2.57f, 2.77f, 2.97f, 3.16f, 3.36f, 3.55f, 3.75f, 3.94f, 4.14f, 4.34f, 4.53f, 4.73f, 4.92f, 5.12f, 5.32f, 5.51f, 5.71f, 5.9f, 6.1f, 6.3f };
        runeStoneAbillities.Add("RSTC1", new RuneStoneAbillity());
        // RSTC1 and RSTC2 share values but use separate arrays; RSTC3 has its own larger series.
        runeStoneAbillities["RSTC1"].score_fever_normal = new float[] { 0.23f, 0.33f, 0.42f, 0.52f, 0.61f, 0.76f, 0.9f, 1.04f, 1.19f, 1.33f, 1.52f, 1.71f, 1.9f, 2.09f, 2.28f, 2.52f, 2.76f, 3f, 3.24f, 3.47f, 3.76f, 4.05f, 4.33f, 4.62f, 4.9f, 5.19f, 5.48f, 5.76f, 6.05f, 6.33f, 6.62f, 6.91f, 7.19f, 7.48f, 7.76f, 8.05f, 8.34f, 8.62f, 8.91f, 9.2f };
        runeStoneAbillities.Add("RSTC2", new RuneStoneAbillity());
        runeStoneAbillities["RSTC2"].score_fever_super = new float[] { 0.23f, 0.33f, 0.42f, 0.52f, 0.61f, 0.76f, 0.9f, 1.04f, 1.19f, 1.33f, 1.52f, 1.71f, 1.9f, 2.09f, 2.28f, 2.52f, 2.76f, 3f, 3.24f, 3.47f, 3.76f, 4.05f, 4.33f, 4.62f, 4.9f, 5.19f, 5.48f, 5.76f, 6.05f, 6.33f, 6.62f, 6.91f, 7.19f, 7.48f, 7.76f, 8.05f, 8.34f, 8.62f, 8.91f, 9.2f };
        runeStoneAbillities.Add("RSTC3", new RuneStoneAbillity());
        runeStoneAbillities["RSTC3"].score_fever_all = new float[] { 0.35f, 0.5f, 0.64f, 0.78f, 0.92f, 1.14f, 1.35f, 1.57f, 1.78f, 2f, 2.28f, 2.57f, 2.86f, 3.14f, 3.43f, 3.78f, 4.14f, 4.5f, 4.86f, 5.21f, 5.64f, 6.07f, 6.5f, 6.93f, 7.36f, 7.79f, 8.22f, 8.65f, 9.08f, 9.5f, 9.93f, 10.36f, 10.79f, 11.22f, 11.65f, 12.08f, 12.51f, 12.94f, 13.37f, 13.8f };

        // 대쉬 룬스톤과 몬스터/장애물 룬스톤은 같은 수치를 공유
        runeStoneAbillities.Add("RSTD1", new RuneStoneAbillity());
        runeStoneAbillities.Add("RSTA1", new RuneStoneAbillity());
        // The chained assignment stores one array instance in both entries. Editing a value
        // through either RSTA1 or RSTD1 changes both.
        runeStoneAbillities["RSTA1"].score_monster_small = runeStoneAbillities["RSTD1"].score_dash_last = new float[] { 0.15f, 0.21f, 0.27f, 0.34f, 0.4f, 0.49f, 0.59f, 0.68f, 0.77f, 0.87f, 0.99f, 1.11f, 1.24f, 1.36f, 1.49f, 1.64f, 1.8f, 1.95f, 2.11f, 2.26f, 2.45f, 2.64f, 2.82f, 3.01f, 3.2f, 3.38f, 3.57f, 3.76f, 3.94f, 4.13f, 4.32f, 4.5f, 4.69f, 4.88f, 5.06f, 5.25f, 5.44f, 5.62f, 5.81f, 6f };
        runeStoneAbillities.Add("RSTD2", new RuneStoneAbillity());
        runeStoneAbillities.Add("RSTA2", new RuneStoneAbillity());
        runeStoneAbillities["RSTA2"].score_monster_all = runeStoneAbillities["RSTD2"].score_dash_start = new float[] { 0.15f, 0.21f, 0.27f, 0.34f, 0.4f, 0.49f, 0.59f, 0.68f, 0.77f, 0.87f, 0.99f, 1.11f, 1.24f, 1.36f, 1.49f, 1.64f, 1.8f, 1.95f, 2.11f, 2.26f, 2.45f, 2.64f, 2.82f, 3.01f, 3.2f, 3.38f, 3.57f, 3.76f, 3.94f, 4.13f, 4.32f, 4.5f, 4.69f, 4.88f, 5.06f, 5.25f, 5.44f, 5.62f, 5.81f, 6f };
        runeStoneAbillities.Add("RSTD3", new RuneStoneAbillity());
        runeStoneAbillities.Add("RSTA3", new RuneStoneAbillity());
        runeStoneAbillities["RSTA3"].score_hurdle_all = runeStoneAbillities["RSTD3"].score_dash_all = new float[] { 0.15f, 0.21f, 0.27f, 0.34f, 0.4f, 0.49f, 0.59f, 0.68f, 0.77f, 0.87f, 0.99f, 1.11f, 1.24f, 1.36f, 1.49f, 1.64f, 1.8f, 1.95f, 2.11f, 2.26f, 2.45f, 2.64f, 2.82f, 3.01f, 3.2f, 3.38f, 3.57f, 3.76f, 3.94f, 4.13f, 4.32f, 4.5f, 4.69f, 4.88f, 5.06f, 5.25f, 5.44f, 5.62f, 5.81f, 6f };

        // The three E tables hold identical values in separate arrays, as do the three F tables
        // below, so editing one leaves the others unchanged.
        runeStoneAbillities.Add("RSTE1", new RuneStoneAbillity());
        runeStoneAbillities["RSTE1"].score_item_magnet = new float[] { 0.1f, 0.15f, 0.19f, 0.23f, 0.28f, 0.34f, 0.41f, 0.47f, 0.54f, 0.6f, 0.69f, 0.78f, 0.87f, 0.95f, 1.04f, 1.15f, 1.26f, 1.37f, 1.47f, 1.58f, 1.71f, 1.84f, 1.98f, 2.11f, 2.24f, 2.37f, 2.5f, 2.63f, 2.76f, 2.89f, 3.02f, 3.15f, 3.28f, 3.41f, 3.54f, 3.67f, 3.8f, 3.93f, 4.06f, 4.2f };
        runeStoneAbillities.Add("RSTE2", new RuneStoneAbillity());
        runeStoneAbillities["RSTE2"].score_item_big = new float[] { 0.1f, 0.15f, 0.19f, 0.23f, 0.28f, 0.34f, 0.41f, 0.47f, 0.54f, 0.6f, 0.69f, 0.78f, 0.87f, 0.95f, 1.04f, 1.15f, 1.26f, 1.37f, 1.47f, 1.58f, 1.71f, 1.84f, 1.98f, 2.11f, 2.24f, 2.37f, 2.5f, 2.63f, 2.76f, 2.89f, 3.02f, 3.15f, 3.28f, 3.41f, 3.54f, 3.67f, 3.8f, 3.93f, 4.06f, 4.2f };
        runeStoneAbillities.Add("RSTE3", new RuneStoneAbillity());
        runeStoneAbillities["RSTE3"].score_item_all = new float[] { 0.1f, 0.15f, 0.19f, 0.23f, 0.28f, 0.34f, 0.41f, 0.47f, 0.54f, 0.6f, 0.69f, 0.78f, 0.87f, 0.95f, 1.04f, 1.15f, 1.26f, 1.37f, 1.47f, 1.58f, 1.71f, 1.84f, 1.98f, 2.11f, 2.24f, 2.37f, 2.5f, 2.63f, 2.76f, 2.89f, 3.02f, 3.15f, 3.28f, 3.41f, 3.54f, 3.67f, 3.8f, 3.93f, 4.06f, 4.2f };
        runeStoneAbillities.Add("RSTF1", new RuneStoneAbillity());
        runeStoneAbillities["RSTF1"].score_distance = new float[] { 0.05f, 0.07f, 0.09f, 0.11f, 0.13f, 0.16f, 0.19f, 0.22f, 0.25f, 0.29f, 0.33f, 0.37f, 0.41f, 0.45f, 0.49f, 0.54f, 0.6f, 0.65f, 0.7f, 0.75f, 0.81f, 0.88f, 0.94f, 1f, 1.06f, 1.12f, 1.19f, 1.25f, 1.31f, 1.37f, 1.44f, 1.5f, 1.56f, 1.62f, 1.68f, 1.75f, 1.81f, 1.87f, 1.93f, 2f };
        runeStoneAbillities.Add("RSTF2", new RuneStoneAbillity());
        runeStoneAbillities["RSTF2"].score_getscore = new float[] { 0.05f, 0.07f, 0.09f, 0.11f, 0.13f, 0.16f, 0.19f, 0.22f, 0.25f, 0.29f, 0.33f, 0.37f, 0.41f, 0.45f, 0.49f, 0.54f, 0.6f, 0.65f, 0.7f, 0.75f, 0.81f, 0.88f, 0.94f, 1f, 1.06f, 1.12f, 1.19f, 1.25f, 1.31f, 1.37f, 1.44f, 1.5f, 1.56f, 1.62f, 1.68f, 1.75f, 1.81f, 1.87f, 1.93f, 2f };
        runeStoneAbillities.Add("RSTF3", new RuneStoneAbillity());
        runeStoneAbillities["RSTF3"].score_totalscore = new float[] { 0.05f, 0.07f, 0.09f, 0.11f, 0.13f, 0.16f, 0.19f, 0.22f, 0.25f, 0.29f, 0.33f, 0.37f, 0.41f, 0.45f, 0.49f, 0.54f, 0.6f, 0.65f, 0.7f, 0.75f, 0.81f, 0.88f, 0.94f, 1f, 1.06f, 1.12f, 1.19f, 1.25f, 1.31f, 1.37f, 1.44f, 1.5f, 1.56f, 1.62f, 1.68f, 1.75f, 1.81f, 1.87f, 1.93f, 2f };

        // 행운의 물약
        luckyPotionDatas = new Dictionary<string, LuckyPotionData>();
        // Each potion code sets a single field. The IsLuckyPotion methods identify a potion's kind
        // by testing that field, so for LP013 IsLuckyPotion_LastSpurt sees lastSpurtTime 7 and
        // returns true.
        luckyPotionDatas.Add("LP001", new LuckyPotionData { startDashDistance = 6000f });
        luckyPotionDatas.Add("LP002", new LuckyPotionData { startDashDistance = 7000f });
        luckyPotionDatas.Add("LP003", new LuckyPotionData { startDashDistance = 8000f });
        luckyPotionDatas.Add("LP004", new LuckyPotionData { startDashDistance = 9000f });
        luckyPotionDatas.Add("LP005", new LuckyPotionData { startDashDistance = 10000f });
        luckyPotionDatas.Add("LP011", new LuckyPotionData { lastSpurtTime = 5f });
        luckyPotionDatas.Add("LP012", new LuckyPotionData { lastSpurtTime = 6f });
        luckyPotionDatas.Add("LP013", new LuckyPotionData { lastSpurtTime = 7f });
        luckyPotionDatas.Add("LP014", new LuckyPotionData { lastSpurtTime = 8f });
        luckyPotionDatas.Add("LP015", new LuckyPotionData { lastSpurtTime = 9f });
        luckyPotionDatas.Add("LP021", new LuckyPotionData { isRelayShield = true });
        luckyPotionDatas.Add("LP031", new LuckyPotionData { relayDashTime = 3f });
        luckyPotionDatas.Add("LP032", new LuckyPotionData { relayDashTime = 4f });
        luckyPotionDatas.Add("LP033", new LuckyPotionData { relayDashTime = 5f });
        luckyPotionDatas.Add("LP034", new LuckyPotionData { relayDashTime = 6f });
        luckyPotionDatas.Add("LP035", new LuckyPotionData { relayDashTime = 7f });
        luckyPotionDatas.Add("LP041", new LuckyPotionData { starBonusPlus = 1f });
        luckyPotionDatas.Add("LP042", new LuckyPotionData { starBonusPlus = 2f });
        luckyPotionDatas.Add("LP043", new LuckyPotionData { starBonusPlus = 3f });
        luckyPotionDatas.Add("LP044", new LuckyPotionData { starBonusPlus = 4f });
        luckyPotionDatas.Add("LP045", new LuckyPotionData { starBonusPlus = 5f });

        // 탈것 등급
        gradeDic = new Dictionary<string, string>();
        // Each code is added once, because Dictionary.Add throws on a repeated key. Grades run D,
        // C, B, A, S and L, and only vehicle codes are listed.
        gradeDic.Add(TYPE_VEHICLE_GRIFFIN, "D");
        gradeDic.Add(TYPE_VEHICLE_UNICON, "D");
        gradeDic.Add(TYPE_VEHICLE_WHITETIGER, "C");
        gradeDic.Add(TYPE_VEHICLE_FENRIR, "C");
        gradeDic.Add(TYPE_VEHICLE_FAUN, "C");
        gradeDic.Add(TYPE_VEHICLE_SKYLION, "B");
        gradeDic.Add(TYPE_VEHICLE_AXEBEAK, "B");
        gradeDic.Add(TYPE_VEHICLE_SMILODON, "B");
        gradeDic.Add(TYPE_VEHICLE_ELK, "B");
        gradeDic.Add(TYPE_VEHICLE_DRAGON, "A");
        gradeDic.Add(TYPE_VEHICLE_PEGASUS, "A");
        gradeDic.Add(TYPE_VEHICLE_MANTICORE, "S");
        gradeDic.Add(TYPE_VEHICLE_HIPPOGRIFF, "S");
        gradeDic.Add(TYPE_VEHICLE_HELLDOG, "S");
        gradeDic.Add(TYPE_VEHICLE_GOOMIHO, "S");
        gradeDic.Add(TYPE_VEHICLE_BLACKDRAGON, "S");
        gradeDic.Add(TYPE_VEHICLE_BLUEDRAGON, "S");
        gradeDic.Add(TYPE_VEHICLE_BONEDRAGON, "S");
        gradeDic.Add(TYPE_VEHICLE_GREENDRAGON, "S");
        gradeDic.Add(TYPE_VEHICLE_STARRUDOLPH, "S");
        gradeDic.Add(TYPE_VEHICLE_MOONRUDOLPH, "S");
        gradeDic.Add(TYPE_VEHICLE_GOOMIHO3, "L");
        gradeDic.Add(TYPE_VEHICLE_GRIFFIN3, "L");
        gradeDic.Add(TYPE_VEHICLE_LANDLAMB, "L");
        gradeDic.Add(TYPE_VEHICLE_SKYLAMB, "L");
        gradeDic.Add(TYPE_VEHICLE_PHOENIX, "L");
        gradeDic.Add(TYPE_VEHICLE_CAT, "L");
        gradeDic.Add(TYPE_VEHICLE_MOONLIGHT_OWL, "L");
        gradeDic.Add(TYPE_VEHICLE_SHADOW_LEOPARD, "L");
        gradeDic.Add(TYPE_VEHICLE_ARMYHORSE, "L");
        gradeDic.Add(TYPE_VEHICLE_GOLDDRAGON, "L");
        gradeDic.Add(TYPE_VEHICLE_GRIZZLY, "L");
        gradeDic.Add(TYPE_VEHICLE_FIRELION, "L");
        gradeDic.Add(TYPE_VEHICLE_TURTLE, "L");
        gradeDic.Add(TYPE_VEHICLE_RACCOON, "L");

        isShoesCheckLock = true;

        // 아이템 상태 초기화
        readyItems = new Xint[5];
        // Five entries; GetStartShieldNum reads index 0 for the shield item.
        for (int i = 0; i < readyItems.Length; i++) readyItems[i] = 0;
        readyStageItems = new Xint[4];
        for (int i = 0; i < readyStageItems.Length; i++) readyStageItems[i] = 0;
        // Eight entries hold counts for "ITM_C1" to "ITM_C8" from the server; a larger suffix
        // would fall outside the array.
        boughtItems = new Xint[8];
        for (int i = 0; i < boughtItems.Length; i++) boughtItems[i] = 0;
        // Four entries, for "ITM_S1" to "ITM_S4".
        boughtSItems = new Xint[4];
        for (int i = 0; i < boughtSItems.Length; i++) boughtSItems[i] = 0;
        // Eight entries, for "ICP1" to "ICP8".
        boughtPremiumItems = new Xint[8];
        for (int i = 0; i < boughtPremiumItems.Length; i++) boughtPremiumItems[i] = 0;
        // Both ride arrays are sized by NUM_TOTAL_RIDES, matching the RIDE1 to RIDE37 codes.
        unlockVehicles = new Xint[NUM_TOTAL_RIDES];
        for (int i = 0; i < unlockVehicles.Length; i++) unlockVehicles[i] = 0;

        // New, empty collections replace any previous ones, so data loaded before this Init call
        // is gone until setData or refresh fills them again.
        petDatasDic = new PetDatasDic();
        accessoryDataDic = new AccessoryDataDic();
        fossilDataDic = new FossilDataDic();
        magicDataDic = new MagicDataDic();
        ancientDataDic = new AncientWeaponDataDic();

        characterLevels.Clear();
        vehicleLevels = new Xint[NUM_TOTAL_RIDES];
        for (int i = 0; i < vehicleLevels.Length; i++) vehicleLevels[i] = 0;

        // If TYPE_CHLOE has no character data yet, SelectCharacter still sets it as the fallback,
        // but GetCharacterData then reads Main.GetInstance().playStatus, so Main must exist when
        // Init runs. relayReadyCharacter is still null here, which the empty check in
        // SelectCharacter handles.
        SelectCharacter(TYPE_CHLOE);
        // totalPetSlot was set to 1 above, so this empties slot 1.
        SelectPet(string.Empty);
        SelectVehicleNone();

        // Replaces the character just selected with the code returned by makeGuest.
        type = CharacterAbillityDatasDic.Instance.makeGuest();

        // 요일별 보너스 캐릭터 / 펫
        TYPE_DAY_CHAR = new string[] { TYPE_CHLOE, TYPE_CHRIS, TYPE_STELLA, TYPE_LEO, TYPE_LUKE, TYPE_KYLIE, TYPE_LILY, TYPE_SCARLETT };
        // TYPE_DAY_PET2 is compared with the slot 2 pet and TYPE_DAY_PET with the slot 1 pet, at
        // the same day index as TYPE_DAY_CHAR.
        TYPE_DAY_PET2 = new string[] { "PET_U_001", "PET_U_002", "PET_U_003", "PET_U_004", "PET_U_005", "PET_U_006", "PET_U_007", "PET_U_016" };
        TYPE_DAY_PET = new string[] { "PET_U_008", "PET_U_009", "PET_U_010", "PET_U_011", "PET_U_012", "PET_U_013", "PET_U_014", "PET_U_015" };
    }
	
	/// <summary>
	/// Counts hurdles the pets can block; unlike the other defence counts it adds no accessory
	/// perk. The flags let a caller leave out either pet. Each perk is cast to int before adding,
	/// so two pets with 1.7 give 1 + 1 = 2, not 3.
	/// </summary>
	public int getDefanceHurdleCount(bool isPet = true, bool isPet2 = true)
	{
		int _result = 0;
		if (pet != string.Empty && petData != null && isPet == true)
			_result += (int)petData.perk_hurdle;
		
		if (pet2 != string.Empty && petData2 != null && isPet2 == true)
			_result += (int)petData2.perk_hurdle;
		
		return _result;
	}
	
    /// <summary>
    /// Sum of the playing character's accessory perk and the pets' perks, each truncated to int
    /// before adding. The accessory always counts, and isPet and isPet2 only exclude pets. With
    /// accessory 1, pet 2 and no second pet the result is 3.
    /// </summary>
    public int getDefanceFireBallCount(bool isPet = true, bool isPet2 = true)
	{
		int _result = 0;		
		_result += (int)GetSettingAccessoryNowChar().perk_defanceFireBall;
	 
		if (pet != string.Empty && petData != null && isPet == true)
			_result += (int)petData.perk_defanceFireBall;
		
		if (pet2 != string.Empty && petData2 != null && isPet2 == true)
			_result += (int)petData2.perk_defanceFireBall;
		
        return _result;
	}
	
	/// <summary>
	/// Same pattern as the fire ball count, using the cloud perks.
	/// </summary>
	public int getDefanceCloudCount(bool isPet = true, bool isPet2 = true)
	{
		int _result = 0;
		_result += (int)GetSettingAccessoryNowChar().perk_defanceCloud;
		
		if (pet != string.Empty && petData != null && isPet == true)
			_result += (int)petData.perk_defanceCloud;
		
		if (pet2 != string.Empty && petData2 != null && isPet2 == true)
			_result += (int)petData2.perk_defanceCloud;
		
		return _result;
	}
	
	/// <summary>
	/// Same pattern, using the ice volt perks.
	/// </summary>
	public int getDefanceIceVoltCount(bool isPet = true, bool isPet2 = true)
	{
		int _result = 0;
		_result += (int)GetSettingAccessoryNowChar().perk_defanceIceVolt;
		
		if (pet != string.Empty && petData != null && isPet == true)
			_result += (int)petData.perk_defanceIceVolt;
		
		if (pet2 != string.Empty && petData2 != null && isPet2 == true)
			_result += (int)petData2.perk_defanceIceVolt;
		
		return _result;
	}
	
	/// <summary>
	/// Same pattern, using the tornado perks.
	/// </summary>
	public int getDefanceTornadoCount(bool isPet = true, bool isPet2 = true)
	{
		int _result = 0;
		_result += (int)GetSettingAccessoryNowChar().perk_defanceTornadoCount;
		
		if (pet != string.Empty && petData != null && isPet == true)
			_result += (int)petData.perk_defanceTornadoCount;
		
		if (pet2 != string.Empty && petData2 != null && isPet2 == true)
			_result += (int)petData2.perk_defanceTornadoCount;
		
		return _result;
	}
	
	/// <summary>
	/// Same pattern, using the monster perks.
	/// </summary>
	public int getDefanceMonsterCount(bool isPet = true, bool isPet2 = true)
	{
		int _result = 0;
		_result += (int)GetSettingAccessoryNowChar().perk_defanceMonsterCount;
		
		if (pet != string.Empty && petData != null && isPet == true)
			_result += (int)petData.perk_defanceMonsterCount;
		
		if (pet2 != string.Empty && petData2 != null && isPet2 == true)
			_result += (int)petData2.perk_defanceMonsterCount;
		
		return _result;
	}
	
	/// <summary>
	/// Same pattern, using the big stone perks.
	/// </summary>
	public int getDefanceBigStoneCount(bool isPet = true, bool isPet2 = true)
	{
		int _result = 0;
		_result += (int)GetSettingAccessoryNowChar().perk_defanceBigstoneCount;
		
		if (pet != string.Empty && petData != null && isPet == true)
			_result += (int)petData.perk_defanceBigstoneCount;
		
		if (pet2 != string.Empty && petData2 != null && isPet2 == true)
			_result += (int)petData2.perk_defanceBigstoneCount;
		
		return _result;
	}

	/// <summary>
	/// Returns 1 when no selected pet has a multiplier, and also keeps the result in
	/// GetGoldenMonsterPercentFromPet_return.
	/// </summary>
	public float GetGoldenMonsterPercentMultipleFromPet()
	{
		GetGoldenMonsterPercentFromPet_return = 1.0f;
		// Multipliers stack by product, and only values above 1 count. With 1.5 and 2 the result
		// is 3.
		if (pet != string.Empty && petData != null && petData.goldMonsterPercentMultiple > 1)
			GetGoldenMonsterPercentFromPet_return = (float)GetGoldenMonsterPercentFromPet_return * (float)petData.goldMonsterPercentMultiple;
		if (pet2 != string.Empty && petData2 != null && petData2.goldMonsterPercentMultiple > 1)
			GetGoldenMonsterPercentFromPet_return = (float)GetGoldenMonsterPercentFromPet_return * (float)petData2.goldMonsterPercentMultiple;
		return (float)GetGoldenMonsterPercentFromPet_return;
	}
	
	/* 룬스톤 */
	// 현재 장착중인 룬스톤을 알려준다. 공식 한번 만들어 놓으면 다른 곳에서 장착한 구슬을 찾을 일이 줄어듬..
	// 값을 알 수 없으면 string.Empty
	public string GetSettingRuneStoneTypeNowPlayingChar()
	{
		// "M" holds the main character's equipped rune, "R" the relay character's. Any other
		// playing character gets none.
		if (nowPlayingChar == this.type)
		{
			// The "M" and "R" entries must hold codes present in runeStoneDatas, because
			// ResetGameStartingStatus indexes runeStoneDatas with the returned code.
			if (lormevex.GAME_DATA.equippedRunes.ContainsKey("M"))
				return lormevex.GAME_DATA.equippedRunes["M"];
			else
				return string.Empty;
		}
		else if (nowPlayingChar == this.relayReadyCharacter)
		{
			if (lormevex.GAME_DATA.equippedRunes.ContainsKey("R"))
				return lormevex.GAME_DATA.equippedRunes["R"];
			else
				return string.Empty;
		}
		
		return string.Empty;
    }
    
    /// <summary>
    /// nowPlayingChar is tested first, so isRelay cannot override a match with the main character;
    /// it only forces the relay accessory when the playing character is neither. A character
    /// matching neither, with isRelay false, gets the parameterless GetData() result.
    /// </summary>
    public AccessoryData GetSettingAccessoryNowChar(bool isRelay = false)
    {
        if (nowPlayingChar == this.type)
            return accessoryDataDic.GetData(false);
        else if (nowPlayingChar == this.relayReadyCharacter || isRelay == true)
            return accessoryDataDic.GetData(true);
        else
            return accessoryDataDic.GetData();
    }
    
    /// <summary>
    /// Same selection as GetSettingAccessoryNowChar with the grade A lookups; its last branch calls
    /// the same parameterless GetData().
    /// </summary>
    public AccessoryData GetSettingAccessoryNowCharGradeA(bool isRelay = false)
    {
        if (nowPlayingChar == this.type)
            return accessoryDataDic.GetDataGradeA(false);
        else if (nowPlayingChar == this.relayReadyCharacter || isRelay == true)
            return accessoryDataDic.GetDataGradeA(true);
        else
            return accessoryDataDic.GetData();
    }

	/// <summary>
	/// isFirst uses the main character's blood type and main accessory regardless of who is
	/// playing. Otherwise the main or relay accessory bonus is returned for the matching character
	/// and 0 for any other. GetCharacterData must find the code, or the bloodType read fails.
	/// </summary>
	public float GetAccessoryBonus(bool isFirst = false)
	{
		if (isFirst == true)
			return accessoryDataDic.GetDataBonus(false, GetCharacterData(this.type).bloodType);
		else if (nowPlayingChar == this.type)
			return accessoryDataDic.GetDataBonus(false, GetCharacterData(nowPlayingChar).bloodType);
		else if (nowPlayingChar == this.relayReadyCharacter)
			return accessoryDataDic.GetDataBonus(true, GetCharacterData(nowPlayingChar).bloodType);
		else
			return 0;
	}

	/// <summary>
	/// Passes true only when the relay character is playing, so any other character, including one
	/// that is neither main nor relay, gets the main accessory's attack.
	/// </summary>
	public float GetAddAccAtk()
	{
		return accessoryDataDic.GetDataAtk((nowPlayingChar == this.relayReadyCharacter), GetCharacterData(nowPlayingChar).bloodType);
	}
	
	/// <summary>
	/// Same main, relay or default selection as the accessory getter, for magic weapons.
	/// </summary>
	public MagicData GetSettingMagicweaponNowChar(bool isRelay = false)
	{
		if (nowPlayingChar == this.type)
			return magicDataDic.GetData(false);
		else if (nowPlayingChar == this.relayReadyCharacter || isRelay == true)
			return magicDataDic.GetData(true);
		else
			return magicDataDic.GetData();
	}
	
	/// <summary>
	/// Attack is magic weapon attack plus the character's base attack plus accessory attack; with
	/// 40, 100 and 15 the result is 155. A character that is neither main nor relay gets 0.
	/// </summary>
	public float GetSettingMagicAtk()
	{
		if (nowPlayingChar == this.type)
            return magicDataDic.GetDataAtk(false, GetCharacterData(nowPlayingChar).bloodType) + (float)GetCharacterData(nowPlayingChar).attack + GetAddAccAtk();
		else if (nowPlayingChar == this.relayReadyCharacter)
            return magicDataDic.GetDataAtk(true, GetCharacterData(nowPlayingChar).bloodType) + (float)GetCharacterData(nowPlayingChar).attack + GetAddAccAtk();
		else
			return 0;
	}
	
	/// <summary>
	/// Same branch order as GetAccessoryBonus, returning the magic weapon's bonus multiplier.
	/// </summary>
	public float GetMagicBonus(bool isFirst = false)
	{
		if (isFirst == true)
			return magicDataDic.GetDataBonusMulti(false, GetCharacterData(type).bloodType);
		else if (nowPlayingChar == this.type)
			return magicDataDic.GetDataBonusMulti(false, GetCharacterData(nowPlayingChar).bloodType);
		else if (nowPlayingChar == this.relayReadyCharacter)
            return magicDataDic.GetDataBonusMulti(true, GetCharacterData(nowPlayingChar).bloodType);
        else
			return 0;
	}

	/// <summary>
	/// The choice depends only on nowPlayingChar matching relayReadyCharacter: relay data then,
	/// main data otherwise.
	/// </summary>
	public MagicData GetSettingAncientNowChar(bool isRelay = false)
	{
		return ancientDataDic.GetData(nowPlayingChar == this.relayReadyCharacter);
	}
	
	/// <summary>
	/// Same relay test as GetSettingAncientNowChar, using the playing character's blood type.
	/// </summary>
	public float GetSettingAncientAtk()
	{
        return ancientDataDic.GetDataAtk(nowPlayingChar == this.relayReadyCharacter, GetCharacterData(nowPlayingChar).bloodType);
	}
	
	/// <summary>
	/// Same branch order as GetAccessoryBonus, for the ancient weapon bonus.
	/// </summary>
	public float GetAncientWeaponBonus(bool isFirst = false)
	{
		if (isFirst == true)
			return ancientDataDic.GetDataBonusMulti(false, GetCharacterData(type).bloodType);
		else if (nowPlayingChar == this.type)
            return ancientDataDic.GetDataBonusMulti(false, GetCharacterData(nowPlayingChar).bloodType);
		else if (nowPlayingChar == this.relayReadyCharacter)
            return ancientDataDic.GetDataBonusMulti(true, GetCharacterData(nowPlayingChar).bloodType);
        else
            return 0;
	}

	/// <summary>
	/// Prepares per-run state from the current selection. The order matters: level info follows the
	/// selected vehicle, the rune stone lookup needs nowPlayingChar, and the level bonus stacks
	/// read nowPlayingChar and nowPlayingVehicle, so the copies must come before them.
	/// </summary>
	public void ResetGameStartingStatus()
	{
		// Reads vehicle, the selection, because nowPlayingVehicle is only assigned below.
		UpdateLevelInfo();
		
		nowPlayingChar = this.type;
		nowPlayingVehicle = this.vehicle;
		nowPlayingRuneStoneType0 = string.Empty;
		nowPlayingRuneStoneType1 = string.Empty;

        nowPlayingRuneStoneBonus0 = 0f;
        nowPlayingRuneStoneBonus1 = 0f;

		// The rune stone code found must exist in runeStoneDatas, or the indexer throws.
		if (this.GetSettingRuneStoneTypeNowPlayingChar() != string.Empty)
		{
    		nowPlayingRuneStoneType0 = lormevex.GAME_DATA.runeStoneDatas[this.GetSettingRuneStoneTypeNowPlayingChar()].type;
    		// The rune stone bonus is captured once at game start so it stays fixed during the
    		// run.
    		nowPlayingRuneStoneBonus0 = GetCharaterAbillityRunestoneBonus(nowPlayingChar, nowPlayingRuneStoneType0);
		}
		
		// 릴레이 처리
		usedRelayChar = string.Empty;
		levelBonusScoreStack.Clear();
		// The first entry of each stack is the starting bonus, formatted like "+12.5%". Later
		// level-ups during play add entries after it.
		levelBonusScoreStack.Add("+" + GetPlayingLevelBonusScorePercent() + "%");
		levelBonusMoneyStack.Clear();
		// The money stack starts the same way, with the rounded money bonus such as "+16%".
		levelBonusMoneyStack.Add("+" + GetPlayingLevelBonusMoneyPercent() + "%");

		// Big star counters start from 0 for each run.
		numGotBigStarEvent = 0;
		numTotalBigStarEventTemp = 0;
		
		UIManager.GetInstance().ViewNowEquitRuneStoneAccessory();
		
		// The play log starts empty for each run.
		log.Remove(0, log.Length);
	}
	
	/// <summary>
	/// Loads the profile in a fixed order: PlayerPrefs values, the relay choice, checkbox states,
	/// server data, then the selections, which need the unlock tables RefreshFromServerDatas fills.
	/// For non-guests, money, gold, records and levels read from PlayerPrefs here are overwritten
	/// by the server values.
	/// </summary>
	public void LoadLocalDatas()
	{
		// SetLevel writes to the character or the vehicle depending on the vehicle selected at
		// this moment, which is before the saved vehicle is loaded below.
		SetLevel(PlayerPrefs.GetInt("level"));
		// The Xint fields accept the int from PlayerPrefs through implicit conversion.
		money = PlayerPrefs.GetInt("money");
		gold = PlayerPrefs.GetInt("gold");

        bestScore = 0;
		try
		{
			// A missing or non-numeric saved value leaves the default 0 instead of throwing.
			bestScore = Convert.ToInt64(PlayerPrefs.GetString("bestScore"));
		}
		catch(Exception) {}

		recordScore = 0;
        try
        {
            recordScore = Convert.ToInt64(PlayerPrefs.GetString("recordScore"));
        }
        catch (Exception) { }
        
		// Distance is kept with SetFloat and GetFloat, and the cast drops any fraction.
		recordDistance = (long)PlayerPrefs.GetFloat("recordDistance");

        recordScoreSub = 0;
        try
        {
            recordScoreSub = Convert.ToInt64(PlayerPrefs.GetString("recordScoreSub"));
        }
        catch (Exception) { }

		recordPlayCount = PlayerPrefs.GetInt("recordPlayCount");
        recordGetMoney = 0;
        try
        {
            recordGetMoney = Convert.ToInt64(PlayerPrefs.GetString("recordGetMoney"));
        }
        catch (Exception) { }
    
		// Reset first so a missing "RELAY" option leaves no character from a previous load.
		relayReadyCharacter = string.Empty;
		if (lormevex.GAME_DATA.lastOptions.ContainsKey("RELAY"))
        {
			relayReadyCharacter = lormevex.GAME_DATA.lastOptions["RELAY"];
        }

		// Clears only the first four entries; readyItems has five.
		for(int i = 0; i < 4; i++)
		{
            readyItems[i] = 0;
			readyStageItems[i] = 0;
		}
		
		// Key names run from "unlockVehicles0" to "unlockVehicles36", the same names
		// SaveLocalDatas writes.
		for(int i = 0; i < unlockVehicles.Length; i++)
			unlockVehicles[i] = PlayerPrefs.GetInt("unlockVehicles" + i);
		
        // setData loads each collection; the fossil collection is not loaded here.
        petDatasDic.setData();
		accessoryDataDic.setData();
		magicDataDic.setData();
		ancientDataDic.setData();
		
		// Level keys run from "vehicleLevels0" to "vehicleLevels36", matching SaveLocalDatas.
		for(int i = 0; i < vehicleLevels.Length; i++)
			vehicleLevels[i] = PlayerPrefs.GetInt("vehicleLevels" + i);
		
		// A phone without a saved choice starts from the main character the server keeps, as the relay above.
		type = PlayerPrefs.GetString("type", lormevex.GAME_DATA.lastOptions.ContainsKey("CHARACTER") ? lormevex.GAME_DATA.lastOptions["CHARACTER"] : string.Empty);
		// No default is given, so a missing key yields the empty string and SelectVehicle below
		// selects no vehicle.
		vehicle = PlayerPrefs.GetString("vehicle");

		// Shop slots 0 to 3 map to the keys "item1" to "item4".
		for(int i = 0; i < 4; i++)
		  UIManager.GetInstance().uiShopPanel.itemSlots[i].isChecked = (PlayerPrefs.GetInt("item" + (i + 1)) == 1);

		// Adventure slots map to "ITM_S1" to "ITM_S4"; a null slot is skipped instead of failing.
		for(int i = 0; i < 4; i++)
		{
            if (UIManager.GetInstance().AdventureReadyPanel.rightItemPanel.checkItems[i] == null)
                continue;
            UIManager.GetInstance().AdventureReadyPanel.rightItemPanel.checkItems[i].isChecked = (PlayerPrefs.GetInt("ITM_S" + (i + 1)) == 1);
		}

		LoadLocalDatasClans();

        // Runs before the selections below so that, for non-guests, the unlock dictionaries
        // reflect the server.
        RefreshFromServerDatas();

		// The relay character is restored before SelectCharacter, so SelectCharacter can re-pick
		// it if it collides with the main character.
		SelectRelayChar(relayReadyCharacter);

		// If type has no character data, SelectCharacter falls back to TYPE_CHLOE.
		SelectCharacter(type);
		// A locked code falls back to no vehicle inside its Select method, and a code matching no
		// case leaves the current vehicle in place.
		SelectVehicle(vehicle);
		
		// The first slot only keeps a known ground pet. Sky pets, unknown IDs and null are
		// cleared.
		if (pet == null || pet == string.Empty || pet == string.Empty || GetPetData(pet) == null || GetPetData(pet).isSky == true)
			pet = string.Empty;
		// pet is not read from PlayerPrefs here; the check above works on whatever the field
		// already holds.
		SelectPet(pet);
		
		// The second slot only keeps a known sky pet, and it is selected only when more than one
		// pet slot is open.
		if (pet2 == null || pet2 == string.Empty || pet2 == string.Empty || GetPetData(pet2) == null || GetPetData(pet2).isSky != true)
			pet2 = string.Empty;
		// With one slot, pet2 keeps the value checked above but is not selected, so petData2 is
		// not refreshed.
		if (totalPetSlot > 1)
			SelectPet(pet2);
	}
	
	/// <summary>
	/// Restores the clan ready checkboxes: keys clan_item1, clan_item3 and clan_item4 map to slots
	/// 0, 3 and 4, so checkItems needs at least five entries. SaveLocalDatas writes the same
	/// mapping.
	/// </summary>
	public void LoadLocalDatasClans()
	{
		UIManager.GetInstance().ClansReady.readyItem.checkItems[0].isChecked = (PlayerPrefs.GetInt("clan_item1") == 1);
		UIManager.GetInstance().ClansReady.readyItem.checkItems[3].isChecked = (PlayerPrefs.GetInt("clan_item3") == 1);
		UIManager.GetInstance().ClansReady.readyItem.checkItems[4].isChecked = (PlayerPrefs.GetInt("clan_item4") == 1);
		// RefreshTicket(false) runs only after the checkboxes are set.
		UIManager.GetInstance().ClansReady.readyItem.RefreshTicket(false);
	}

	/// <summary>
	/// Copies server state into the profile for non-guests: currency, friend points, rewards,
	/// leaderboard records, rank points, pet slots, unlocks and levels, bought item counts, life
	/// timer, achievements and mail count. It ends by setting isServerDataReceived, which lets
	/// Update run its checks.
	/// </summary>
	public void RefreshFromServerDatas()
	{
		// Guests keep their local values; nothing from the server overrides them.
		if (NetworkManager.isGuest == true)
			return;

        // 화폐
        this.money     = lormevex.GAME_DATA.money;
        this.gold      = lormevex.GAME_DATA.gold;

        // Friend points and magic powder come only from the server; LoadLocalDatas reads neither
        // from PlayerPrefs.
        this.friendPoint = lormevex.GAME_DATA.friendPoint;
        this.friendLeftTodayPoint = lormevex.GAME_DATA.friendLeftTodayPoint;
        
        this.magicPowder = lormevex.GAME_DATA.magicPowder;
        
        if (lormevex.GAME_DATA.rewardedItems != null)
        {
            if (lormevex.GAME_DATA.rewardedItems.Count != 0)
            {
                this.rewardedItems = lormevex.GAME_DATA.rewardedItems;
                this.rewardedItemCounts = lormevex.GAME_DATA.rewardedCounts;
            }
        }
        
        #region 리더보드 관련
        
        // 자기가 기록한 최고 점수
        this.bestScore = lormevex.GAME_DATA.localUser.bestScore;
        
    	// 주간 최고 점수
        this.weekScore = lormevex.GAME_DATA.localUser.weekScore;
        
        // 그동안 얼마나 플레이 했는지 기록
        this.recordScore = this.bestScore;
        this.recordDistance = lormevex.GAME_DATA.localUser.bestDistance;
        // The sub-score is derived as best score minus best distance. For example, 12000 - 3000
        // gives 9000.
        this.recordScoreSub = this.recordScore - this.recordDistance;
		// The play count comes from NetworkManager rather than from GAME_DATA.
		this.recordPlayCount = NetworkManager.GetInstance().GetPlayNum();
        
        // 랭크 포인트(명예 등급) 기록
        this.rankPointLevel = MathDatas.GetIntFromDic(lormevex.GAME_DATA.rankPointDatas, "RANK");
        this.rankPointExp = MathDatas.GetIntFromDic(lormevex.GAME_DATA.rankPointDatas, "EXP");
        this.rankPointExpMin = MathDatas.GetIntFromDic(lormevex.GAME_DATA.rankPointDatas, "MINEXP");
        this.rankPointExpMax = MathDatas.GetIntFromDic(lormevex.GAME_DATA.rankPointDatas, "MAXEXP");
        
        #endregion

        // 펫 슬롯
        this.totalPetSlot = (int)lormevex.GAME_DATA.totalPetSlot;

		// The server value is used only while the tutorial is not yet marked done locally.
		if (tutorialStep <= 0)
			tutorialStep = NetworkManager.GetInstance().GetPLAYRECENTNum();
		
		// 캐릭터 해금 등..
		Dictionary<string, P_Character> characterDatas = lormevex.GAME_DATA.localUser.characterData;
        {
            // Character ability data is refreshed before the levels are rebuilt below.
            CharacterAbillityDatasDic.Instance.refresh();

    		// Clearing first is what lets Add below succeed for every key on repeated refreshes.
    		characterLevels.Clear();
    		// characterDatas is enumerated directly, so localUser.characterData must be non-null.
    		foreach(string key in characterDatas.Keys)
    		{
    			if (!this.unlockCharsDic.ContainsKey(key))     unlockCharsDic.Add(key, "Y");
                else                                           unlockCharsDic[key] = "Y"; 
				
    			// characterLevels is rebuilt from the server, but unlockCharsDic only gains
    			// entries and is never cleared here.
    			characterLevels.Add(key, int.Parse(characterDatas[key].level));
            }
        }
        
		// 탈것 해금 등..
		for(int i = 0; i < this.unlockVehicles.Length; i++) this.unlockVehicles[i] = 0;
		// Both ride arrays are zeroed first, so rides missing from the server data end up locked
		// at level 0.
		for(int i = 0; i < this.vehicleLevels.Length; i++)  this.vehicleLevels[i] = 0;
		
		// A null ride dictionary leaves every ride locked at level 0.
		Dictionary<string, P_Ride> rideDatas = lormevex.GAME_DATA.localUser.rideData;
		if (rideDatas != null)
		{
			foreach(string key in rideDatas.Keys)
			{
    			if (!this.unlockVehicleDic.ContainsKey(key))   unlockVehicleDic.Add(key, "Y");
                else                                           unlockVehicleDic[key] = "Y";

				// Ride codes "RIDEn" map to array slot n - 1. RIDE37 maps to index 36, the last
				// slot of NUM_TOTAL_RIDES. Every key in rideData must parse to 1..37.
				int _num = GetRideNum(key) - 1;
				// The level arrives as a string, and int.Parse throws FormatException if it is not
				// a number.
				this.vehicleLevels[_num] = int.Parse(rideDatas[key].level);
				
				this.unlockVehicles[_num] = 1;
			}
		}

        // The four data collections are refreshed after unlocks and levels are in place.
        petDatasDic.refresh();
        accessoryDataDic.refresh();
        magicDataDic.refresh();
        ancientDataDic.refresh();
        
        // 구매한 아이템 보유량
        foreach(string key in lormevex.GAME_DATA.localUser.items.Keys)
        {
            // The -1 is overwritten by TryParse before it is read. Every item key must be at least
            // three characters long, because Substring(0, 3) throws on shorter keys.
            int _tmpInt = -1;

            // Only keys longer than 5 characters carry a numeric suffix. "ITM_C3" stores into
            // boughtItems[2] and "ITM_S2" into boughtSItems[1]. A suffix that does not parse
            // leaves _tmpInt at 0, and the > 0 guard skips it.
            if (key.Substring(0, 3) == "ITM" && key.Length > 5)
            {
                // The length check above guarantees that Substring(0, 5) and Substring(5) are
                // valid here.
                if (key.Substring(0, 5) == "ITM_C")
                {
                    int.TryParse(key.Substring(5), out _tmpInt);
                    if (_tmpInt > 0) this.boughtItems[_tmpInt - 1] = lormevex.GAME_DATA.localUser.items[key];
                }
                else if (key.Substring(0, 5) == "ITM_S")
                {
                    int.TryParse(key.Substring(5), out _tmpInt);
                    if (_tmpInt > 0) this.boughtSItems[_tmpInt - 1] = lormevex.GAME_DATA.localUser.items[key];
                }
            }

            // "ICP4" stores into boughtPremiumItems[3]. The suffix must stay within 1..8 to fit
            // the array.
            if (key.Substring(0, 3) == "ICP")
            {
                // A bare "ICP" leaves an empty suffix, TryParse gives 0 and the key is skipped.
                int.TryParse(key.Substring(3), out _tmpInt);
                if (_tmpInt > 0) this.boughtPremiumItems[_tmpInt - 1] = lormevex.GAME_DATA.localUser.items[key];
            }
        }

    	//// 플레이어 연동 데이터 - 서버에서 확인해서 검색해온 값 전부 업데이트
        // 수명 조정
        totalShoes = lormevex.GAME_DATA.life;
        // The life timer is reset only when the server's refresh date changes. Repeated refreshes
        // with the same date keep the locally ticking countdown.
        if (shoesLastTime.Equals(lormevex.GAME_DATA.lifeTimeRefreshDate) == false)
        {
            shoesLastTime = lormevex.GAME_DATA.lifeTimeRefreshDate;
            shoesLeftTime = lormevex.GAME_DATA.lifeTime;
            lormevex.GAME_DATA.getLifeTick();
        }
        
        // 각종 데이터 업데이트
        if (lormevex.GAME_DATA.achievementDatas != null)
        {
            // Achievements are replaced only when the server sent them, and the UI list is rebuilt
            // right after.
            AchievementData.GetInstance().SetAllAchievementData(lormevex.GAME_DATA.achievementDatas);
            UIManager.GetInstance().refreshAchievementMake();
        }
        
        isAvailableTodayMission = lormevex.GAME_DATA.isAvailableTodayMission;

        // 우편 메세지 카운트
        this.messageCount = lormevex.GAME_DATA.msgCount;

        // Update's life and rune stone checks wait for this flag.
        isServerDataReceived = true;
    }
    
    /// <summary>
    /// Writes the profile to PlayerPrefs. Guests are skipped entirely, so their changes are not
    /// saved here. Values that LoadLocalDatas reads back use the same key names.
    /// </summary>
    public void SaveLocalDatas()
    {
		if (NetworkManager.isGuest == true)
			return;

        // The Xint values are written through implicit conversion to int.
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("gold", gold);
        PlayerPrefs.SetString("bestScore", bestScore.ToString()); 

        PlayerPrefs.SetString("type", type);
		PlayerPrefs.SetString("vehicle", vehicle);

        PlayerPrefs.SetString("recordScore", recordScore.ToString());
        // Saved as float to match the GetFloat read in LoadLocalDatas.
        PlayerPrefs.SetFloat("recordDistance", recordDistance);
        PlayerPrefs.SetString("recordScoreSub", recordScoreSub.ToString());
        PlayerPrefs.SetInt("recordPlayCount", recordPlayCount);
        PlayerPrefs.SetString("recordGetMoney", recordGetMoney.ToString());

        PlayerPrefs.SetString("relayReadyCharacter", relayReadyCharacter);

		// 구매아이템 선택 상태 저장
		PlayerPrefs.SetInt("item1", (UIManager.GetInstance().uiShopPanel.itemSlots[0].isChecked == true) ? 1 : 0);
		// 1 for a checked box and 0 otherwise; LoadLocalDatas compares with 1.
		PlayerPrefs.SetInt("item2", (UIManager.GetInstance().uiShopPanel.itemSlots[1].isChecked == true) ? 1 : 0);
		PlayerPrefs.SetInt("item3", (UIManager.GetInstance().uiShopPanel.itemSlots[2].isChecked == true) ? 1 : 0);
		PlayerPrefs.SetInt("item4", (UIManager.GetInstance().uiShopPanel.itemSlots[3].isChecked == true) ? 1 : 0);
		
		// Adventure checkbox states are saved under "ITM_S" keys by slot number plus one.
		PlayerPrefs.SetInt("ITM_S1", (UIManager.GetInstance().AdventureReadyPanel.rightItemPanel.checkItems[0].isChecked == true) ? 1 : 0);
        PlayerPrefs.SetInt("ITM_S2", (UIManager.GetInstance().AdventureReadyPanel.rightItemPanel.checkItems[1].isChecked == true) ? 1 : 0);
        PlayerPrefs.SetInt("ITM_S4", (UIManager.GetInstance().AdventureReadyPanel.rightItemPanel.checkItems[3].isChecked == true) ? 1 : 0);

		PlayerPrefs.SetInt("clan_item1", (UIManager.GetInstance().ClansReady.readyItem.checkItems[0].isChecked == true) ? 1 : 0);
		PlayerPrefs.SetInt("clan_item3", (UIManager.GetInstance().ClansReady.readyItem.checkItems[3].isChecked == true) ? 1 : 0);
		PlayerPrefs.SetInt("clan_item4", (UIManager.GetInstance().ClansReady.readyItem.checkItems[4].isChecked == true) ? 1 : 0);

        // 구매한 탈것
        for(int i = 0; i < NUM_TOTAL_RIDES; i++) PlayerPrefs.SetInt("unlockVehicles" + i, unlockVehicles[i]);

        // 펫
		   petDatasDic.saveLocalDatas();

		// 탈것 (?) 레벨..
        for(int i = 0; i < vehicleLevels.Length; i++) PlayerPrefs.SetInt("vehicleLevels" + i, vehicleLevels[i]);
    }

	/// <summary>
	/// Saves only the character and vehicle selection and, unlike SaveLocalDatas, does so for
	/// guests as well.
	/// </summary>
	public void SaveOptions()
	{
		PlayerPrefs.SetString("type", type);
		PlayerPrefs.SetString("vehicle", vehicle);
	}
	
	/// <summary>
	/// A code counts as unlocked when unlockCharsDic holds a non-empty value for it; TryGetValue
	/// leaves _tmpString null for missing codes.
	/// </summary>
	public bool IsUnlockedCharacter(string code_p)
	{
	    string _tmpString;
        this.unlockCharsDic.TryGetValue(code_p, out _tmpString);
        // Any non-empty stored value counts as unlocked; the server refresh stores "Y".
        if (string.IsNullOrEmpty(_tmpString)) return false;
	    return true;
	}
	
	// 특정 룬스톤의 effect 텍스트 가져온다. levelIndex는 레벨 인덱스
	public string GetRuneStoneAbillityText(string runeStoneId_p, int levelIndex_p)
	{
		// POWER and SUPER types return fixed text and never reach runeStoneAbillities, so they
		// need no entry there. runeStoneDatas must contain the ID, or the indexer throws.
		string _result = string.Empty;
		P_RuneStoneData _runeStoneData = lormevex.GAME_DATA.runeStoneDatas[runeStoneId_p];
		
		if (_runeStoneData.type == "POWER")
            return TextDatas.INFO_POWERSTONE;
		else if (_runeStoneData.type == "SUPER")
            return TextDatas.INFO_SUPERSTONE;

		_result = this.GetRuneStoneAbillityTextByRuneStoneCode(_runeStoneData.type, levelIndex_p);
		return _result;
	}
	
	// 구슬 코드로 찾기가 필요하면...
	public string GetRuneStoneAbillityTextByRuneStoneCode(string type_p, int levelIndex_p)
	{
		// runeStoneAbillities must have an entry for type_p, and levelIndex_p must lie within 0 to
		// 39 for the 40-entry tables.
		string _result = string.Empty;
		RuneStoneAbillity _runeStoneDatas = runeStoneAbillities[type_p];
				
		// Each non-null table appends one formatted line, in the fixed order monster, star, fever,
		// dash, item, then distance and score.
		if (_runeStoneDatas.score_monster_small != null)
            _result += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_MONSTER_SMALL, _runeStoneDatas.score_monster_small[levelIndex_p] * 100);
        if (_runeStoneDatas.score_monster_all != null)
            _result += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_MONSTER_ALL, _runeStoneDatas.score_monster_all[levelIndex_p] * 100);
        if (_runeStoneDatas.score_hurdle_all != null)
            _result += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_HURDLE_ALL, _runeStoneDatas.score_hurdle_all[levelIndex_p] * 100);

        if (_runeStoneDatas.score_star_normal != null)
            _result += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_STAR_NORMAL, _runeStoneDatas.score_star_normal[levelIndex_p] * 100);
        if (_runeStoneDatas.score_star_wing != null)
            _result += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_STAR_WING, _runeStoneDatas.score_star_wing[levelIndex_p] * 100);
        if (_runeStoneDatas.score_star_all != null)
            _result += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_STAR_ALL, _runeStoneDatas.score_star_all[levelIndex_p] * 100);

        if (_runeStoneDatas.score_fever_normal != null)
            _result += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_FEVER_NORMAL, _runeStoneDatas.score_fever_normal[levelIndex_p] * 100);
        if (_runeStoneDatas.score_fever_super != null)
            _result += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_FEVER_SUPER, _runeStoneDatas.score_fever_super[levelIndex_p] * 100);
        // Only the fever-all value is rounded to a whole number before formatting; 0.35 becomes
        // 35.
        if (_runeStoneDatas.score_fever_all != null)
            _result += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_FEVER_ALL, Mathf.RoundToInt(_runeStoneDatas.score_fever_all[levelIndex_p] * 100));

        if (_runeStoneDatas.score_dash_last != null)
            _result += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_DASH_LAST, _runeStoneDatas.score_dash_last[levelIndex_p] * 100);
        if (_runeStoneDatas.score_dash_start != null)
            _result += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_DASH_START, _runeStoneDatas.score_dash_start[levelIndex_p] * 100);
        if (_runeStoneDatas.score_dash_all != null)
            _result += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_DASH_ALL, _runeStoneDatas.score_dash_all[levelIndex_p] * 100);

        if (_runeStoneDatas.score_item_magnet != null)
            _result += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_ITEM_MAGNET, _runeStoneDatas.score_item_magnet[levelIndex_p] * 100);
        if (_runeStoneDatas.score_item_big != null)
            _result += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_ITEM_BIG, _runeStoneDatas.score_item_big[levelIndex_p] * 100);
        if (_runeStoneDatas.score_item_all != null)
            _result += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_ITEM_ALL, _runeStoneDatas.score_item_all[levelIndex_p] * 100);

        if (_runeStoneDatas.score_distance != null)
            _result += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_DISTANCE, _runeStoneDatas.score_distance[levelIndex_p] * 100);
        if (_runeStoneDatas.score_getscore != null)
            _result += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_GETSCORE, _runeStoneDatas.score_getscore[levelIndex_p] * 100);
        if (_runeStoneDatas.score_totalscore != null)
           _result += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_TOTAL, _runeStoneDatas.score_totalscore[levelIndex_p] * 100);

        return _result;
	}
	
	// 룬스톤 최대 레벨 체크용
	public int GetRuneStoneMaxLv()
	{
		// Equals the highest level GetRuneStoneLevelFromExp can return, since exp at or beyond the
		// last threshold yields the table length.
		return lormevex.GAME_DATA.runeStoneExpGuids.Length;
	}
	
	// 룬스톤 정령의 힘 최대값
	public int GetRuneStoneMaxExp()
	{
        // The last threshold is the exp needed for the top level; an empty table throws
        // IndexOutOfRangeException.
        return lormevex.GAME_DATA.runeStoneExpGuids[lormevex.GAME_DATA.runeStoneExpGuids.Length - 1];
	}
	
	public int GetRuneStoneHaveMaxLevel()
	{
		// Highest level among all owned rune stones; 0 when there are none or runeStoneDatas is
		// null.
		int level = 0;
        if (lormevex.GAME_DATA.runeStoneDatas != null)
        {
            foreach (string key in lormevex.GAME_DATA.runeStoneDatas.Keys)
            {
                // Each key is looked up twice; both calls give the same level.
                if (level < GetRuneStoneLevel(key))
                    level = GetRuneStoneLevel(key);
            }
        }
        
        return level;
	}
	
	// 해당 룬스톤의 레벨을 체크한다
	public int GetRuneStoneLevel(string runeCode_p)
	{
		// Unknown codes give level 0 instead of throwing.
		if (lormevex.GAME_DATA.runeStoneDatas.ContainsKey(runeCode_p))
            return GetRuneStoneLevelFromExp(lormevex.GAME_DATA.runeStoneDatas[runeCode_p].exp);
        else    
		    return 0;
	}
	
	public int GetRuneStoneLevelFromExp(int exp_p)
	{
		// The level is the number of thresholds in runeStoneExpGuids that exp has reached. With
		// thresholds [100, 300, 600]: exp 50 gives 0, exp 150 gives 1, exp 700 gives 3. An empty
		// table returns 1.
		int result = 1;
		// Exp equal to a threshold counts as reached: with [100, 300, 600] and exp 300, index 1
		// does not break and index 2 does, giving 2.
		for (int i = 0; i < lormevex.GAME_DATA.runeStoneExpGuids.Length; ++i)
		{
		    result = i;
			if (exp_p < lormevex.GAME_DATA.runeStoneExpGuids[i])
				break;
			else if(i+1 >= lormevex.GAME_DATA.runeStoneExpGuids.Length)
                result = i + 1;
        }
        return result;
	}
	
	// 해당 룬스톤 경험치가 해당 레벨 안에서 몇 %인지 뽑아주는 함수
	public int GetRuneStoneExpPercent(string runeStoneCode_p)
	{
		// The code must exist in runeStoneDatas, or the indexer throws.
		return GetRuneStoneExpPercent(lormevex.GAME_DATA.runeStoneDatas[runeStoneCode_p].exp);
	}
	
	// 해당 경험치값이 해당 레벨 안에서 몇 %인지 뽑아주는 함수
	public int GetRuneStoneExpPercent(int exp_p)
	{
		// Percent progress between the surrounding thresholds. With [100, 300], exp 150 gives (150
		// - 100) / (300 - 100) = 25. Exp at or beyond the last threshold never breaks the loop, so
		// min == max and the result is 0.
		int _tmpExp = exp_p;
		int _minExp = _tmpExp, _maxExp = _tmpExp;

		for (int i = 0; i < lormevex.GAME_DATA.runeStoneExpGuids.Length; ++i)
		{
			if (_tmpExp < lormevex.GAME_DATA.runeStoneExpGuids[i])
			{
				// Below the first threshold the range starts at 0: with [100, 300], exp 50 gives
				// 50 / 100 = 50 percent.
				_minExp = (i > 0) ? lormevex.GAME_DATA.runeStoneExpGuids[i - 1] : 0;
				if ((i + 1) <= lormevex.GAME_DATA.runeStoneExpGuids.Length)
                    _maxExp = lormevex.GAME_DATA.runeStoneExpGuids[i];
                else
                    _maxExp = _minExp;
                
                break;
			}
		}

		if (_minExp == _maxExp)   return 0;
		// Integer cast truncates: 24.9 becomes 24.
		return (int)(((float)(_tmpExp - _minExp) / (float)(_maxExp - _minExp)) * 100.0f);
	}

	/// <summary>
	/// Sets type to charCode_p when it has character data, else to TYPE_CHLOE. If the new main
	/// character equals the relay character, the relay is re-picked through AutoSelectRelayChar,
	/// which empties it.
	/// </summary>
	public void SelectCharacter(string charCode_p)
	{
		CharacterData _charData = GetCharacterData(charCode_p);
		
		if (_charData != null)
			this.type = charCode_p;
		else
            this.type = TYPE_CHLOE;
		
		// 릴레이를 승계해주는 캐릭터가 자신의 메인 캐릭터 안으로 치고 들어왔으니, 릴레이 권을 다시 검색해줘야 함
		if (!string.IsNullOrEmpty(relayReadyCharacter) && type == relayReadyCharacter)
			AutoSelectRelayChar();
	}
	
	/// <summary>
	/// Character data for nowPlayingChar; callers below dereference it directly, so the playing
	/// code must be known.
	/// </summary>
	public CharacterData GetCharacterAbillity_playing()
	{
		return GetCharacterData(this.nowPlayingChar);
    }
    
    /// <summary>
    /// Returns 0 when the character is unknown or has no bonus for that rune stone type.
    /// </summary>
    public float GetCharaterAbillityRunestoneBonus(string charID, string runestoneCode_p)
    {
        if (GetCharacterData(charID) != null && GetCharacterData(charID).runeStoneBonus.ContainsKey(runestoneCode_p))
        {
            return GetCharacterData(charID).runeStoneBonus[runestoneCode_p];
        }
        
        return 0f;
    }

    public CharacterData GetCharacterData(string charID)
    {
        // Unknown codes resolve to the guest character only in STATUS_TUTORIAL; otherwise the
        // result is null, and callers that dereference it directly need a known code.
        if (CharacterAbillityDatasDic.Instance.list.ContainsKey(charID))
            return CharacterAbillityDatasDic.Instance.list[charID];
        else if (Main.GetInstance().playStatus == Main.STATUS_TUTORIAL)
            return CharacterAbillityDatasDic.Instance.GetGuest();
        return null;
    }
    /// <summary>
    /// Matches on each entry's code field rather than the dictionary key, scanning the whole list
    /// until a match.
    /// </summary>
    public bool IsFindCharacterCode(string _Code)
    {
        bool _isReturn = false;
        foreach(var o in CharacterAbillityDatasDic.Instance.list)
        {
            if (o.Value.code == _Code)
            {
                _isReturn = true;
                break;
            }
        }
        return _isReturn;
    }

    /* 탈것 선택 */
	public void SelectFenrir()
	{
        // A vehicle that is not unlocked falls back to no vehicle, except during a vehicle
        // experience run, which may use any vehicle.
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_FENRIR) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }
        
        vehicle = PlayerInfo.TYPE_VEHICLE_FENRIR;
		InitVehicleAbillity();
        // Fenrir's only perk here is one revive; GetMoneyScale also doubles money while Fenrir is
        // the playing vehicle.
        revivableCount = 1;

    }

    public void SelectUnicon()
    {
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_UNICON) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }
        
        vehicle = PlayerInfo.TYPE_VEHICLE_UNICON;
		InitVehicleAbillity();
        // Unicon's only perk is a third jump, which also qualifies for the jump class bonus.
        jumpCountMax = 3;
    }

    public void SelectGriffin()
    {
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_GRIFFIN) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }
        
        vehicle = PlayerInfo.TYPE_VEHICLE_GRIFFIN;
		InitVehicleAbillity();
        // Griffin flies, with no other perk.
        isDescents = true;
        descentTimeMax = 1;
    }

    public void SelectWhiteTiger()
    {
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_WHITETIGER) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }
        
        vehicle = PlayerInfo.TYPE_VEHICLE_WHITETIGER;
		// White Tiger sets nothing beyond the reset, so its perks equal having no vehicle; only
		// its code and level differ.
		InitVehicleAbillity();
    }

    public void SelectFaun()
    {
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_FAUN) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }
        
        vehicle = PlayerInfo.TYPE_VEHICLE_FAUN;
		InitVehicleAbillity();
        // Faun starts each run with three shields.
        startShieldNum = 3;
    }

	public void SelectDragon()
	{
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_DRAGON) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }
        
        vehicle = PlayerInfo.TYPE_VEHICLE_DRAGON;
		InitVehicleAbillity();
        // Dragon is the only breath vehicle that keeps isSaveShieldInBreath true.
        breathLimitSec0 = 30f;
        breathLimitSec1 = 20f;
        isSaveShieldInBreath.Set(true);
	}

	public void SelectPegasus()
	{
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_PEGASUS) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_PEGASUS;
		InitVehicleAbillity();
        isDescents = true;
        descentTimeMax = 1;
        // Pegasus flies and destroys fire balls.
        isDestroyFireball.Set(true);
	}

	public void SelectSkyLion()
	{
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_SKYLION) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_SKYLION;
		InitVehicleAbillity();
        isDescents = true;
        descentTimeMax = 1;
        // Sky Lion flies and has one revive.
        revivableCount = 1;
	}

	public void SelectAxeBeak()
	{
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_AXEBEAK) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_AXEBEAK;
		InitVehicleAbillity();
        isDescents = true;
        descentTimeMax = 1;
        // Axe Beak flies and starts with three shields.
        startShieldNum = 3;
	}

	public void SelectSmilodon()
	{
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_SMILODON) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_SMILODON;
		InitVehicleAbillity();
        // Smilodon has three jumps and one revive.
        jumpCountMax = 3;
        revivableCount = 1;
	}

	public void SelectElk()
	{
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_ELK) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_ELK;
		InitVehicleAbillity();
        jumpCountMax = 3;
        // Elk has three jumps and three starting shields.
        startShieldNum = 3;
	}

	public void SelectManticore()
	{
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_MANTICORE) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_MANTICORE;
		InitVehicleAbillity();
        isDescents = true;
        descentTimeMax = 1;
        revivableCount = 1;
        // Manticore flies, has one revive and destroys fire balls.
        isDestroyFireball.Set(true);
	}

	public void SelectHippogriff()
	{
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_HIPPOGRIFF) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_HIPPOGRIFF;
		InitVehicleAbillity();
        isDescents = true;
        descentTimeMax = 1;
        isDestroyFireball.Set(true);
        // Hippogriff flies, destroys fire balls and starts with three shields.
        startShieldNum = 3;
	}

	public void SelectHelldog()
	{
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_HELLDOG) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_HELLDOG;
		InitVehicleAbillity();
        jumpCountMax = 3;
        revivableCount = 1;
        // Helldog has three jumps, one revive and fire ball destruction.
        isDestroyFireball.Set(true);
	}

	public void SelectGoomiho()
	{
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_GOOMIHO) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_GOOMIHO;
		InitVehicleAbillity();
        jumpCountMax = 3;
        startShieldNum = 3;
        // Goomiho has three jumps, three shields and fire ball destruction.
        isDestroyFireball.Set(true);
	}

	public void SelectBlackDragon()
	{
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_BLACKDRAGON) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_BLACKDRAGON;
		InitVehicleAbillity();
        isDescents = true;
        descentTimeMax = 1;
        revivableCount = 1;
        breathLimitSec0 = 30f;
        breathLimitSec1 = 20f;
        // Black Dragon flies, has one revive and the breath limits, with breath shield protection
        // off.
        isSaveShieldInBreath.Set(false);
	}

	public void SelectBlueDragon()
	{
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_BLUEDRAGON) && !GetInstance().IsPlayVehicleExperience())
        {
			SelectVehicleNone();
            return;
        }

        // The order differs from the other methods but the result is the same, because
        // InitVehicleAbillity does not touch the vehicle field.
        InitVehicleAbillity();
        // Blue Dragon flies, starts with three shields and has the breath limits.
        vehicle = PlayerInfo.TYPE_VEHICLE_BLUEDRAGON;
        isDescents = true;
        descentTimeMax = 1;
        startShieldNum = 3;
        breathLimitSec0 = 30f;
        breathLimitSec1 = 20f;
        isSaveShieldInBreath.Set(false);
	}

	public void SelectBoneDragon()
	{
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_BONEDRAGON) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_BONEDRAGON;
		InitVehicleAbillity();
        jumpCountMax = 3;
        revivableCount = 1;
        breathLimitSec0 = 30f;
        breathLimitSec1 = 20f;
        // Bone Dragon has three jumps, one revive and the breath limits.
        isSaveShieldInBreath.Set(false);
	}

	public void SelectGreenDragon()
	{
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_GREENDRAGON) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_GREENDRAGON;
		InitVehicleAbillity();
        jumpCountMax = 3;
        startShieldNum = 3;
        breathLimitSec0 = 30f;
        breathLimitSec1 = 20f;
        // Green Dragon has three jumps, three shields and the breath limits.
        isSaveShieldInBreath.Set(false);
	}

	public void SelectStarRudolph()
	{
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_STARRUDOLPH) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_STARRUDOLPH;
		InitVehicleAbillity();
        isDescents = true;
        descentTimeMax = 1;
        // Star Rudolph flies, starts with three shields and uses an in-play item every 30 seconds.
        isUseItemInPlaying.Set(true);
        useItemInPlayingCoolTime = 30f;    //사용 쿨타임(초. 반복)
        // The integer Random.Range excludes its upper bound, so the item number is 0 to 4.
        useItemInPlaying_ItemNum = UnityEngine.Random.Range(0, 5);
        // The next-use time starts at 0; SelectNextUseItemInPlaying later moves it to one cooldown
        // after the current time.
        useItemInPlaying_nextTime = 0f;
        startShieldNum = 3;

	}		

	public void SelectMoonRudolph()
	{
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_MOONRUDOLPH) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_MOONRUDOLPH;
		InitVehicleAbillity();
        jumpCountMax = 3;
        isUseItemInPlaying.Set(true);
        useItemInPlayingCoolTime = 30f;    //사용 쿨타임(초. 반복)
        // Moon Rudolph has Star Rudolph's item perk and shields, with three jumps instead of
        // flight.
        useItemInPlaying_ItemNum = UnityEngine.Random.Range(0, 5);
        useItemInPlaying_nextTime = 0f;
        startShieldNum = 3;
	}
	public void SelectGriffin3()
	{
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_GRIFFIN3) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_GRIFFIN3;
        InitVehicleAbillity();
        isUseItemInPlaying.Set(true);
        // Griffin3 has a 25 second item cooldown, four revives with 2.5 seconds of flight each,
        // and flight.
        useItemInPlayingCoolTime = 25f;    //사용 쿨타임(초. 반복)
        useItemInPlaying_ItemNum = UnityEngine.Random.Range(0, 5);
        useItemInPlaying_nextTime = 0f;
        revivableCount = 4;
        reviveFlyTime = 2.5f;
        isDescents = true;
        descentTimeMax = 1;
    }

	public void SelectGoomiho3()
	{
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_GOOMIHO3) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_GOOMIHO3;
		InitVehicleAbillity();
        jumpCountMax = 3;
        isUseItemInPlaying.Set(true);
        useItemInPlayingCoolTime = 25f;    //사용 쿨타임(초. 반복)
        useItemInPlaying_ItemNum = UnityEngine.Random.Range(0, 5);
        useItemInPlaying_nextTime = 0f;
        // Goomiho3 matches Griffin3's item and revive values, with three jumps in place of flight.
        revivableCount = 4;
        reviveFlyTime = 2.5f;
    }
    #region 03.15일 추가된 탈것
    public void SelectLandLamb()
    {
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_LANDLAMB) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_LANDLAMB;
        InitVehicleAbillity();
        jumpCountMax = 3;
        revivableCount = 4;
        // Land Lamb has three jumps, four revives and 2 seconds of distance panel protection; its
        // revive fly time stays at the reset value 0.
        distancePanelFlyTime = 2f;
        isSaveShieldInDistancePanel.Set(true);
    }

    public void SelectSkyLamb()
    {
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_SKYLAMB) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_SKYLAMB;
        InitVehicleAbillity();
        isDescents = true;
        descentTimeMax = 1;
        revivableCount = 4;
        distancePanelFlyTime = 2f;
        // Sky Lamb is Land Lamb with flight in place of the third jump.
        isSaveShieldInDistancePanel.Set(true);
    }

    public void SelectCat()
    {
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_CAT) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_CAT;
        InitVehicleAbillity();
        jumpCountMax = 3;
        revivableCount = 4;
        reviveFlyTime = 5f;
        isUseItemInPlaying.Set(true);
        useItemInPlayingCoolTime = 20;    //사용 쿨타임(초. 반복)
        // Fixed item numbers (6 here, 7 for the owl and leopard) stay outside the random 0 to 4
        // range. SelectNextUseItemInPlaying, however, always re-rolls within 0 to 4.
        useItemInPlaying_ItemNum = 6;
        useItemInPlaying_nextTime = 0f;
        roarTime = 15f;
        // Cat's roar lasts 15 seconds and triples the score.
        roarScoreMulti = 3f;
        roarFinishTime = 0f;
    }
    public void SelectPhoenix()
    {
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_PHOENIX) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_PHOENIX;
        InitVehicleAbillity();
        isDescents = true;
        descentTimeMax = 1;
        revivableCount = 4;
        reviveFlyTime = 5f;
        isUseItemInPlaying.Set(true);
        useItemInPlayingCoolTime = 20;    //사용 쿨타임(초. 반복)
        useItemInPlaying_ItemNum = 6;
        useItemInPlaying_nextTime = 0f;
        // Phoenix shares Cat's item, roar and revive values and flies instead of jumping three
        // times.
        roarTime = 15f;
        roarScoreMulti = 3f;
        roarFinishTime = 0f;
    }
    public void SelectMoonLightOwl()
    {
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_MOONLIGHT_OWL) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_MOONLIGHT_OWL;
        InitVehicleAbillity();
        isDescents = true;
        descentTimeMax = 1;
        revivableCount = 4;
        reviveFlyTime = 5f;
        isUseItemInPlaying.Set(true);
        useItemInPlayingCoolTime = 30;    //사용 쿨타임(초. 반복)
        useItemInPlaying_ItemNum = 7;
        useItemInPlaying_nextTime = 0f;
        roarTime = 10f;
        shadowDashScoreMulti = 4f;
        roarFinishTime = 0f;
        // The owl's shadow dash uses shadowDashScoreMulti 4, while roarScoreMulti stays 0 from the
        // reset.
        isShadowDash.Set(true);
        
    }
    public void SelectShadowLeopard()
    {
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_SHADOW_LEOPARD) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_SHADOW_LEOPARD;
        InitVehicleAbillity();
        jumpCountMax = 3;
        revivableCount = 4;
        reviveFlyTime = 5f;
        isUseItemInPlaying.Set(true);
        useItemInPlayingCoolTime = 30;    //사용 쿨타임(초. 반복)
        useItemInPlaying_ItemNum = 7;
        useItemInPlaying_nextTime = 0f;
        roarTime = 10f;
        shadowDashScoreMulti = 4f;
        roarFinishTime = 0f;
        // Shadow Leopard matches the owl with three jumps instead of flight.
        isShadowDash.Set(true);
    }
    public void SelectArmyhorse()
    {
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_ARMYHORSE) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_ARMYHORSE;
        InitVehicleAbillity();
        jumpCountMax = 3;
        revivableCount = 4;
        goldshieldLimitSec = 20f;
        // Armyhorse has three jumps, four revives and a 20 second gold shield with multiplier 2.
        goldsheldMulti = 2f;
    }
    public void SelectGolddragon()
    {
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_GOLDDRAGON) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_GOLDDRAGON;
        InitVehicleAbillity();
        isDescents = true;
        descentTimeMax = 1;
        revivableCount = 4;
        goldshieldLimitSec = 20f;
        // Golddragon matches Armyhorse with flight instead of the third jump.
        goldsheldMulti = 2f;
    }
    public void SelectGrizzly()
    {
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_GRIZZLY) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_GRIZZLY;
        InitVehicleAbillity();
        jumpCountMax = 3;
        revivableCount = 4;
        isDestroyFireball.Set(true);
        // Grizzly has three jumps, four revives and fire ball destruction with a 1.5 score
        // multiplier.
        fireballScroeMulti = 1.5f;
    }
    public void SelectFirelion()
    {
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_FIRELION) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_FIRELION;
        InitVehicleAbillity();
        isDescents = true;
        descentTimeMax = 1;
        revivableCount = 4;
        isDestroyFireball.Set(true);
        // Firelion matches Grizzly with flight instead of the third jump.
        fireballScroeMulti = 1.5f;
    }
    public void SelectTurtle()
    {
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_TURTLE) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_TURTLE;
        InitVehicleAbillity();
        isDescents = true;
        descentTimeMax = 1;
        revivableCount = 4;
        // Writing the backing field has the same effect as the flyshieldLimitSec property.
        _flyshieldLimitSec = 20f;
        flyshieldAddScore = 90f;
        // Turtle flies, has four revives, 20 seconds of fly shield with flyshieldAddScore 90, and
        // pets that grow on item pickup.
        isItemGetPetBig.Set(true);
        
    }
    public void SelectRaccon()
    {
        if (!IsUnlockedVehicle(PlayerInfo.TYPE_VEHICLE_RACCOON) && !GetInstance().IsPlayVehicleExperience())
        {
            SelectVehicleNone();
            return;
        }

        vehicle = PlayerInfo.TYPE_VEHICLE_RACCOON;
        InitVehicleAbillity();
        jumpCountMax = 3;
        revivableCount = 4;
        _flyshieldLimitSec = 20f;
        flyshieldAddScore = 90f;
        // Raccoon matches Turtle with three jumps instead of flight.
        isItemGetPetBig.Set(true);
    }
    #endregion
    /// <summary>
    /// A code matching no case, null included, changes nothing: the previous vehicle and its perks
    /// stay. Locked codes are handled inside each Select method.
    /// </summary>
    public void SelectVehicle(string vehicleCode_p)
	{
        switch(vehicleCode_p)
        {
            // TYPE_VEHICLE_NONE is "", so the empty string lands here.
            case TYPE_VEHICLE_NONE:
                vehicle = string.Empty;
                InitVehicleAbillity();
                break;
            case TYPE_VEHICLE_FENRIR: SelectFenrir(); break;
            case TYPE_VEHICLE_GRIFFIN: SelectGriffin(); break;
            case TYPE_VEHICLE_UNICON: SelectUnicon(); break;
            case TYPE_VEHICLE_WHITETIGER: SelectWhiteTiger(); break;
            case TYPE_VEHICLE_FAUN: SelectFaun(); break;
            case TYPE_VEHICLE_DRAGON: SelectDragon(); break;
            case TYPE_VEHICLE_PEGASUS: SelectPegasus(); break;
            case TYPE_VEHICLE_SKYLION: SelectSkyLion(); break;
            case TYPE_VEHICLE_AXEBEAK: SelectAxeBeak(); break;
            case TYPE_VEHICLE_SMILODON: SelectSmilodon(); break;
            case TYPE_VEHICLE_ELK: SelectElk(); break;
            case TYPE_VEHICLE_MANTICORE: SelectManticore(); break;
            case TYPE_VEHICLE_HIPPOGRIFF: SelectHippogriff(); break;
            case TYPE_VEHICLE_HELLDOG: SelectHelldog(); break;
            case TYPE_VEHICLE_GOOMIHO: SelectGoomiho(); break;
            case TYPE_VEHICLE_BLACKDRAGON: SelectBlackDragon(); break;
            case TYPE_VEHICLE_BLUEDRAGON: SelectBlueDragon(); break;
            case TYPE_VEHICLE_BONEDRAGON: SelectBoneDragon(); break;
            case TYPE_VEHICLE_GREENDRAGON: SelectGreenDragon(); break;
            case TYPE_VEHICLE_STARRUDOLPH: SelectStarRudolph(); break;
            case TYPE_VEHICLE_MOONRUDOLPH: SelectMoonRudolph(); break;
            case TYPE_VEHICLE_GRIFFIN3: SelectGriffin3(); break;
            case TYPE_VEHICLE_GOOMIHO3: SelectGoomiho3(); break;
            case TYPE_VEHICLE_LANDLAMB: SelectLandLamb(); break;
            case TYPE_VEHICLE_SKYLAMB: SelectSkyLamb(); break;
            case TYPE_VEHICLE_PHOENIX: SelectPhoenix(); break;
            case TYPE_VEHICLE_CAT: SelectCat(); break;
            case TYPE_VEHICLE_MOONLIGHT_OWL: SelectMoonLightOwl(); break;
            case TYPE_VEHICLE_SHADOW_LEOPARD: SelectShadowLeopard(); break;
            case TYPE_VEHICLE_ARMYHORSE: SelectArmyhorse(); break;
            case TYPE_VEHICLE_GOLDDRAGON: SelectGolddragon(); break;
            case TYPE_VEHICLE_GRIZZLY: SelectGrizzly(); break;
            case TYPE_VEHICLE_FIRELION: SelectFirelion(); break;
            case TYPE_VEHICLE_RACCOON: SelectRaccon(); break;
            case TYPE_VEHICLE_TURTLE: SelectTurtle(); break;
        }
	}

    /// <summary>
    /// Every Select method falls back to this when its vehicle is locked.
    /// </summary>
    public void SelectVehicleNone()
    {
        vehicle = string.Empty;
		InitVehicleAbillity();
    }
    
	/// <summary>
	/// Every vehicle perk is reset to the no-vehicle defaults here. Each Select method must call
	/// this before applying its own perks, or the previous vehicle's perks would carry over.
	/// </summary>
	private void InitVehicleAbillity()
	{
		jumpCountMax = 2;
		magnetPercent = 100;
		boosterMagnetPercent = 100;
		isDescents = false;
        // Only the on/off flag is reset; useItemInPlayingCoolTime, the item number and the
        // next-use time keep their last values.
        isUseItemInPlaying.Set(false);
		descentTimeMax = 0;
		revivableCount = 0;
		reviveFlyTime = 0;
		distancePanelFlyTime = 0;
        roarTime = 0;
		roarScoreMulti = 0;
        roarFinishTime = 0;
        isDashAttack = false;
		isRollingAttack = false;
		startShieldNum = 0;
		breathLimitSec0 = 0;
		breathLimitSec1 = 0;
        isSaveShieldInBreath.Set(false);
        isSaveShieldInDistancePanel.Set(false);
        isDestroyFireball.Set(false);
        
        isShadowDash.Set(false);
        shadowDashScoreMulti = 0f;
        
        goldshieldLimitSec = 0f;
        goldsheldMulti = 0f;
        
        fireballScroeMulti = 0f;
        
        flyshieldAddScore = 0f;
        flyshieldLimitSec = 0f;
        isItemGetPetBig.Set(false);
	}

	/// <summary>
	/// Does nothing unless the selected vehicle turned isUseItemInPlaying on.
	/// </summary>
	public void SelectNextUseItemInPlaying()
	{
        if ((bool)isUseItemInPlaying)
        {
            useItemInPlaying_ItemNum = UnityEngine.Random.Range(0, 5);
            // Schedules the next in-play use one cooldown after now. With a 30 s cooldown at
            // Time.time 100, the next use is at 130.
            useItemInPlaying_nextTime = Time.time + useItemInPlayingCoolTime;
        }
	}
	
	/// <summary>
	/// Same rule as IsUnlockedCharacter, applied to unlockVehicleDic.
	/// </summary>
	public bool IsUnlockedVehicle(string code_p)
	{
		string _tmpString;
        this.unlockVehicleDic.TryGetValue(code_p, out _tmpString);
        if (string.IsNullOrEmpty(_tmpString)) return false;
		
        return true;
	}

    public void UpdateInfoFromServerData()
    {
    }
    
    /// <summary>
    /// Without a vehicle levelInfo becomes null, so readers of levelInfo must handle null.
    /// </summary>
    public void UpdateLevelInfo()
    {
		// 탈것을 선택했다면...
		if (vehicle == string.Empty)
			levelInfo = null;
		else
            levelInfo = LevelDatas.GetInstance().GetLevelInfoNowVehicle();
        }
        
    /// <summary>
    /// last_level is always reset to 0; non-guests take the server best score and their normal
    /// ranking, while guests get 0 for both.
    /// </summary>
    public void SetLastInfo()
    {
        last_level = 0;
        if (!NetworkManager.isGuest)
        {
            last_bestscore = lormevex.GAME_DATA.localUser.bestScore;
            last_rank = RankingManager.GetInstance().GetMyRankingNormal();
		}
		else
		{
			last_bestscore = 0;
			last_rank = 0;
        }
    }

    // GetLuckyPotionData
    public LuckyPotionData GetLuckyPotionData()
    {
        // luckyPotion must be a key in luckyPotionDatas, or the indexer throws; an empty or null
        // code returns null. The IsLuckyPotion methods below check ContainsKey first and so return
        // false for unknown codes.
        if (!string.IsNullOrEmpty(luckyPotion))
            return luckyPotionDatas[luckyPotion];
        return null;
    }

    // 이것이 지금 러키 포션 중 하나인가?
    public bool IsLuckyPotion_StartDash()
    {
        if (luckyPotion != null && luckyPotionDatas.ContainsKey(luckyPotion))
            if (luckyPotionDatas[luckyPotion].startDashDistance > 0f)
                return true;
        return false;
    }

    public bool IsLuckyPotion_LastSpurt()
    {
        if (luckyPotion != null && luckyPotionDatas.ContainsKey(luckyPotion))
            if (luckyPotionDatas[luckyPotion].lastSpurtTime > 0f)
                return true;
        return false;
    }
    public bool IsLuckyPotion_RelayShield()
    {
        if (luckyPotion != null && luckyPotionDatas.ContainsKey(luckyPotion))
            if (luckyPotionDatas[luckyPotion].isRelayShield)
                return true;
        return false;

    }

    public bool IsLuckyPotion_RelayDash()
    {
        if (luckyPotion != null && luckyPotionDatas.ContainsKey(luckyPotion))
            if (luckyPotionDatas[luckyPotion].relayDashTime > 0f)
                return true;
        return false;
    }

    public bool IsLuckyPotion_StarBonus()
    {
        if (luckyPotion != null && luckyPotionDatas.ContainsKey(luckyPotion))
            if (luckyPotionDatas[luckyPotion].starBonusPlus > 0f)
                return true;
        return false;
    }

	/// <summary>
	/// Sum of the pets' skull bonus; a slot counts only when its code and data are both set.
	/// </summary>
	public int GetSkullBonus()
	{
		int _result = 0;
		if (pet != string.Empty && petData != null)
			_result += petData.skullBonus;
		
		if (pet2 != string.Empty && petData2 != null)
            _result += petData2.skullBonus;
		
		return _result;
	}
	
	/// <summary>
	/// Same slot rule, for the fever bonus.
	/// </summary>
	public float GetFeverBonus()
	{
		float _result = 0f;
		if (pet != string.Empty && petData != null)
			_result += petData.feverBonus;
		
		if (pet2 != string.Empty && petData2 != null)
            _result += petData2.feverBonus;
		
		return _result;
	}		
	
	public int GetStartShieldNum()
	{
		// The starting shield count is the sum of the character, its skill, the shield item, ready
		// pets and the vehicle. For example, 1 + 0 + 1 + 1 + 0 + 3 gives 6.
		int _result = GetCharacterData(nowPlayingChar).charAbillity_addShieldNum;

        // The skill shield value is truncated to int before adding.
        _result += (int)GetCharacterData(nowPlayingChar).skillAbillity_shield;
		
        if (readyItems[0] > 0)                                  _result += 1;
        // Main's petLand and petSky must exist, since their isReady flags are read directly.
        PetBase _petLand = Main.GetInstance().petLand;
        if (_petLand.isReady && _petLand.addShieldNum > 0)      _result += _petLand.addShieldNum;
        PetBase _petSky = Main.GetInstance().petSky;
        if (_petSky.isReady && _petSky.addShieldNum > 0)        _result += _petSky.addShieldNum;
        
        // Vehicle shields are included only when positive; InitVehicleAbillity leaves 0 for
        // vehicles without them.
        if (startShieldNum > 0)  _result += startShieldNum;
		
		return _result;
	}
	
	/// <summary>
	/// Reads the shields still ready in the item status manager rather than computing them here.
	/// </summary>
	public int GetLeftShieldNum()
	{
	    return (int)Main.GetInstance().itemStatusManager.readyShieldNum;
	}

	/// <summary>
	/// The step is set to 1 before the scene reset and save run, so later server refreshes keep it.
	/// </summary>
	public void CompleteTutorial()
	{
		tutorialStep = 1;
		SceneManager.GetInstance().ResetAfterTutorial();
        SaveLocalDatas();
        UIManager.GetInstance().CehckPlayPopup(2f);
	}
	
	/// <summary>
	/// Each change is saved at once; for guests SaveLocalDatas returns early, so their changes stay
	/// in memory only.
	/// </summary>
	public void AddMoney(int m_p)
	{
        money += m_p;
        SaveLocalDatas();
	}
	/// <summary>
	/// No lower limit is applied, so callers must check the balance before removing.
	/// </summary>
	public void RemoveMoney(int m_p)
	{
        money -= m_p;
        SaveLocalDatas();
	}
    public void AddGold(int m_p)
	{
        gold += m_p;
        SaveLocalDatas();
	}
	/// <summary>
	/// Same rule as RemoveMoney.
	/// </summary>
	public void RemoveGold(int m_p)
	{
        gold -= m_p;
        SaveLocalDatas();
	}
	
	/// <summary>
	/// Slot 1 clears the first pet; any other number clears the second.
	/// </summary>
	public void SelectPetAllNone(int slot)
	{
		if (slot == 1)
		{
			pet = string.Empty;
            petData = null;
		}
		else
		{
			pet2 = string.Empty;
            petData2 = null;
		}
	}
	
	/// <summary>
	/// Clears every slot holding petID, so a pet in both slots is removed from both, and an empty
	/// petID matches only slots that are already empty.
	/// </summary>
	public void SelectPetAllNone(string petID)
	{
		if (petID == pet)
		{
            pet = string.Empty;
            petData = null;
		}
		
		if (petID == pet2)
		{
            pet2 = string.Empty;
            petData2 = null;
		}
    }

    /// <summary>
    /// Ends trial mode and restores the saved selections. SelectVehicle still checks unlocks, so a
    /// saved vehicle that is locked becomes no vehicle.
    /// </summary>
    public void RemoveTryMode()
    {
        isTry = false;
        tryCharCode = string.Empty;
        tryVehicleCode = string.Empty;
        if (!string.IsNullOrEmpty(savedType))
        {
            SelectCharacter(savedType);
            savedType = string.Empty;
        }
        if (!string.IsNullOrEmpty(savedVehicle))
        {
            SelectVehicle(savedVehicle);
            savedVehicle = string.Empty;
        }
    }
	
	/// <summary>
	/// Reselects each pet so petData and petData2 point at current entries after the pet list
	/// changed; a pet no longer found is cleared.
	/// </summary>
	public void RefreshPet()
	{
		if (GetPetData(pet) == null)
			SelectPetAllNone(1);
		else
			SelectPet(pet);
		
		if (GetPetData(pet2) == null)
			SelectPetAllNone(2);
		else
			SelectPet(pet2);
	}
    
	/// <summary>
	/// With two slots, an unknown non-empty ID empties pet in the lookup branch and, because
	/// _choiceSlotNum stays 0, also empties pet2 in the second slot branch, while petData is left
	/// as it was.
	/// </summary>
	public void SelectPet(string petID)
	{
		int _choiceSlotNum = 0;
		// With one slot everything goes to slot 1, sky or not. Releasing with an empty ID picks
		// the first empty slot, and falls back to slot 2 when both are filled.
		if (totalPetSlot == 1)
			_choiceSlotNum = 1;
		else if (petID == string.Empty) // 해제 로직...
		{
			if (pet == string.Empty)
                _choiceSlotNum = 1;
			else if (pet2 == string.Empty)
                _choiceSlotNum = 2;
		}
		else
		{
    		PetData _petData = GetPetData(petID);
    		if (_petData == null)
                pet = string.Empty;
    		else if (_petData.isSky == true)
                _choiceSlotNum = 2;
    		else
                _choiceSlotNum = 1;
		}
		
		if (_choiceSlotNum == 1)
		{
    		pet = petID;
    		
    		if (pet == string.Empty || pet == string.Empty)    
			{
    		    pet = string.Empty;
                petData = null;
			}
    		else
                petData = GetPetData(petID);
                
    		// An ID not found in petDatasDic ends up as an empty selection rather than a dangling
    		// code.
    		if (petData == null)
                pet = string.Empty;
		}
		else
		{
    		pet2 = petID;
    		
    		if (pet2 == string.Empty || pet2 == string.Empty)    
			{
    		    pet2 = string.Empty;
                petData2 = null;
			}
    		else
    		  petData2 = GetPetData(petID);
    		  
    		if (petData2 == null)
                pet2 = string.Empty;
		}
    }

	/// <summary>
	/// Assigns the relay pet and its data together; a code without data is reset to empty.
	/// </summary>
	public void SetRelayPet(string value)
	{
		relayPet = value;

		if (relayPet == string.Empty || relayPet == string.Empty)    
		{
			relayPet = string.Empty;
			relayPetData = null;
		}
		else
            relayPetData = GetPetData(relayPet);

		if (relayPetData == null)
            relayPet = string.Empty;
	}
	/// <summary>
	/// Same as SetRelayPet, for the second relay slot.
	/// </summary>
	public void SetRelayPet2(string value)
	{
		relayPet2 = value;

		if (relayPet2 == string.Empty || relayPet2 == string.Empty)    
		{
			relayPet2 = string.Empty;
			relayPetData2 = null;
		}
		else
            relayPetData2 = GetPetData(relayPet2);

		if (relayPetData2 == null)
            relayPet2 = string.Empty;
	}

	public int GetPlayingLevel()
	{
		// Level follows the vehicle when one is playing, otherwise the character.
		if (nowPlayingVehicle == string.Empty)        return GetCharacterLevel(nowPlayingChar);
		else                                          return GetVehicleLevel(nowPlayingVehicle);
	}

	/// <summary>
	/// Without a playing vehicle the character level info is used; otherwise the info for the
	/// playing vehicle's level.
	/// </summary>
	public LevelInfo GetPlayingLevelInfo()
	{
		if (nowPlayingVehicle == string.Empty)  return LevelDatas.GetInstance().GetLevelInfoChar();
		return LevelDatas.GetInstance().GetLevelInfoVehicle_NotClone(GetVehicleLevel(nowPlayingVehicle));
	}		

	/// <summary>
	/// Sum in percent of the character's bonusScorePercent times 100, the vehicle's level bonus,
	/// and the accessory, magic weapon and ancient weapon bonuses. For example 0.1 * 100 + 5 + 2 +
	/// 1 + 0 = 18.
	/// </summary>
	public float GetPlayingLevelBonusScorePercent()
	{
		playinfoFloat = (float)GetCharacterData(nowPlayingChar).bonusScorePercent * 100;
		// With no vehicle GetVehicleLevel returns 0, so the level 0 info is fetched here and then
		// left unused.
		_tmpLevelInfoVehile = LevelDatas.GetInstance().GetLevelInfoVehicle_NotClone(GetVehicleLevel(nowPlayingVehicle));
		// The vehicle level info is fetched even without a vehicle, but it is only added when one
		// is selected.
		if (!string.IsNullOrEmpty(nowPlayingVehicle))
			playinfoFloat += _tmpLevelInfoVehile.bonusScorePercent;

		playinfoFloat += GetAccessoryBonus();
		playinfoFloat += GetMagicBonus();
		playinfoFloat += GetAncientWeaponBonus();
		
		return playinfoFloat;
	}

	/// <summary>
	/// Writes the playing vehicle code and its level score bonus to the Unity console and returns
	/// nothing.
	/// </summary>
	public void GetVehicleLevelScore()
	{
		UnityEngine.Debug.Log("nowPlayingVehicle::" + nowPlayingVehicle);
		UnityEngine.Debug.Log(LevelDatas.GetInstance().GetLevelInfoVehicle_NotClone(GetVehicleLevel(nowPlayingVehicle)).bonusScorePercent);
	}
	
	public float GetPlayingLevelBonusScorePercentUseRound()
	{
		// The value is rounded to the nearest whole percent; Mathf.Round sends .5 to the even
		// neighbour, so 12.5 gives 12.
		return System.Convert.ToInt32(Mathf.Round(GetPlayingLevelBonusScorePercent()));
	}
	
	public float GetPlayingLevelBonusMoneyPercent()
	{
        // Example: a character bonus of 10.4 and a vehicle bonus of 5.3 give Round(15.7) = 16.
        _tmpLevelInfoVehile = LevelDatas.GetInstance().GetLevelInfoVehicle_NotClone(GetVehicleLevel(nowPlayingVehicle));
		// Character and vehicle money bonuses are summed and then rounded. Accessories and weapons
		// add nothing here, unlike the score bonus.
		return Mathf.Round(GetCharacterData(nowPlayingChar).bonusMoneyPercent + _tmpLevelInfoVehile.bonusMoneyPercent);

	}

	/// <summary>
	/// Rounding an already rounded value changes nothing.
	/// </summary>
	public float GetPlayingLevelBonusMoneyPercentUseRound()
	{
		return Mathf.Round(GetPlayingLevelBonusMoneyPercent());
	}	

	/// <summary>
	/// Uses the selection, type and vehicle, instead of the playing fields, and does not round.
	/// </summary>
	public float GetSelectLevelBonusMoneyPercent()
	{
		_tmpLevelInfoVehile = LevelDatas.GetInstance().GetLevelInfoVehicle_NotClone(GetVehicleLevel(vehicle));
        return GetCharacterData(type).bonusMoneyPercent + (float)_tmpLevelInfoVehile.bonusMoneyPercent;
    }
    
	public float GetSelectLevelBonusMoneyPercentUseRound()
	{
		return Mathf.Round(GetSelectLevelBonusMoneyPercent());
    }
    
	/// <summary>
	/// Level of the selected vehicle when one is chosen, else of the main character.
	/// </summary>
	public int GetLevel()
	{
		 if (vehicle == string.Empty) return GetCharacterLevel();
		 else                         return GetVehicleLevel();
	}

	public int GetCharacterLevel()
	{
		return GetCharacterLevel(type);
	}
	
	/// <summary>
	/// Guests get 0 before the trial rule is checked.
	/// </summary>
	public int GetCharacterLevel(string type_p)
	{
		if (NetworkManager.isGuest == true)
			return 0;
		// Trial play reports level 25 for any character while tryCharCode is set.
		if (this.isTry == true && !string.IsNullOrEmpty(this.tryCharCode))
			return 25;
		if (!characterLevels.ContainsKey(type_p))
			return 0;
		return characterLevels[type_p];
	}

	public int GetVehicleLevel()
	{
		return GetVehicleLevel(vehicle);
	}

	/// <summary>
	/// Checks run in order: empty code gives 0, guest 0, vehicle experience 30, trial 25, and only
	/// then the stored level.
	/// </summary>
	public int GetVehicleLevel(string type_p)
	{
		if (string.IsNullOrEmpty(type_p))
			return 0;
		if (NetworkManager.isGuest == true)
			return 0;
        // A vehicle experience reports level 30 and takes precedence over the trial level 25
        // below.
        if (GetInstance().IsPlayVehicleExperience())
        {
            //시승땐 30레벨
            return 30;
        }
        if (isTry == true && !string.IsNullOrEmpty(tryVehicleCode))
			return 25;

		// Returns the stored level for the ride's slot; the code must map to 1..37 like elsewhere.
		return this.vehicleLevels[GetRideNum(type_p) - 1];
	}

	/// <summary>
	/// Writes the main character's level when no vehicle is selected, otherwise the selected
	/// vehicle's slot; the vehicle code must map to 1..37.
	/// </summary>
	public void SetLevel(int value)
	{
		if (vehicle == string.Empty)
        {
			if (!characterLevels.ContainsKey(type))
				characterLevels.Add(type, 0);
			characterLevels[type] = value;
        }
		else
        { 
            this.vehicleLevels[GetRideNum(vehicle) - 1] =  value;
        }
	}

	/// <summary>
	/// The main character's own code is rejected through AutoSelectRelayChar, which leaves the
	/// relay empty. Another code is accepted only when unlockCharsDic has it; anything else, empty
	/// included, clears the relay.
	/// </summary>
	public void SelectRelayChar(string charCode_p)
	{
		// 지금 선택하려는 캐릭터와 같다면 다시 선택
		if (this.type == charCode_p)
            AutoSelectRelayChar();
		else if (!string.IsNullOrEmpty(charCode_p) && this.unlockCharsDic.ContainsKey(charCode_p))
            this.relayReadyCharacter = charCode_p;
		else 
            this.relayReadyCharacter = string.Empty;
	}
	
	public void AutoSelectRelayChar()
	{
		this.relayReadyCharacter = GetAutoSelectRelayChar();
	}

	public string GetAutoSelectRelayChar()
	{
		// Always empty, so an automatic relay pick always clears the relay character.
		return string.Empty;
	}
	
	// 만렙 캐릭을 확인해준다. 카페 '내 캐릭터 정보' 표시용
	public int GetAllCharactersAndVehiclesMaxLevel()
	{
		// Highest level across characterLevels and vehicleLevels; 0 when both are empty or all
		// zero.
		int level = 0;
		
		foreach (string key in characterLevels.Keys)
		{
			if (characterLevels[key] > level)
				level = characterLevels[key];
		}
		
		for (int i = 0; i < vehicleLevels.Length; i++)
		{
			if (vehicleLevels[i] >  level)
                level = vehicleLevels[i];
		}
		
		return level;
    }
	
	/// <summary>
	/// Linear search of petDatasDic.list by petID; null when nothing matches.
	/// </summary>
	public PetData GetPetData(string checkPetID)
	{
        foreach(PetData _pet in petDatasDic.list)
        {
            if (checkPetID == _pet.petID) return _pet;
        }
        return null;
	}

	// 펫 코드 으로 펫 데이터 만들어주기
	public PetData GetPetDataforType(string petCode)
	{
		// Builds a new PetData from a code alone, without adding it to petDatasDic.list.
		PetData _tmpPetData = new PetData();

		_tmpPetData.code = petCode;

		// The pet type is read from the "_X_" marker in the code. Codes with none of the listed
		// markers return null.
		if (_tmpPetData.code.IndexOf("_U_") != -1) _tmpPetData.type = "U";
		else if (_tmpPetData.code.IndexOf("_M_") != -1) _tmpPetData.type = "M";
		else if (_tmpPetData.code.IndexOf("_P_") != -1) _tmpPetData.type = "P";
		else if (_tmpPetData.code.IndexOf("_L_") != -1) _tmpPetData.type = "L";
		else if (_tmpPetData.code.IndexOf("_S_") != -1) _tmpPetData.type = "S";
		else if (_tmpPetData.code.IndexOf("_R_") != -1) _tmpPetData.type = "R";
		else if (_tmpPetData.code.IndexOf("_N_") != -1) _tmpPetData.type = "N";
		else if (_tmpPetData.code.IndexOf("_X_") != -1) _tmpPetData.type = "X";
		else if (_tmpPetData.code.IndexOf("_T_") != -1) _tmpPetData.type = "T";
		else return null;

		// petLevelDatas must contain the type letter, or the indexer throws.
		int[] lvs = lormevex.GAME_DATA.petLevelDatas[_tmpPetData.type];

		foreach (int lv in lvs)
		{
			// The built pet's exp is the sum of every level step in its type's table.
			_tmpPetData.exp += lv;
		}

		if (TextDatas.GetInstance().PET_NAMES.ContainsKey(_tmpPetData.code))
			_tmpPetData.name = TextDatas.GetInstance().PET_NAMES[_tmpPetData.code];
		petDatasDic.setPetAbillity(_tmpPetData);

		// petLevelsDic must contain the type letter too. Example: a per-level moneyBonusPercent of
		// 0.5 at level 4 adds 2.
		PetLevelData pld = petDatasDic.petLevelsDic[_tmpPetData.type];

		// Per-level growth is added on top of the base abilities set just above.
		_tmpPetData.wingCoinMultiple += pld.wingCoinMultiple * _tmpPetData.level;
		_tmpPetData.moneyBonusPercent += pld.moneyBonusPercent * _tmpPetData.level;
		_tmpPetData.distanceScoreMultiple += pld.distanceScoreMultiple * _tmpPetData.level;
		_tmpPetData.adventureScoreMutil += pld.adventureScoreMuntiple * _tmpPetData.level;


		return _tmpPetData;
	}


    // 몬스터 파괴 점수 가산률
	public float GetBonusMonsterScoreScale()
	{
		// The accessory and pet perks collected here are added to whichever base is chosen below.
		_tmpFloat = 0;
		_tmpFloat += (float)GetSettingAccessoryNowChar().perk_monsterkillDoubleBonus;
		if (pet != string.Empty && petData != null)
			_tmpFloat += petData.perk_monsterkillDoubleBonus;
		if (pet2 != string.Empty && petData2 != null)
			_tmpFloat += petData2.perk_monsterkillDoubleBonus;
		
		_tmpCharAbillity = GetCharacterAbillity_playing(); 
		if (_tmpCharAbillity.charAbillity_monsterkillDoubleBonus > 0)
            return _tmpCharAbillity.charAbillity_monsterkillDoubleBonus + _tmpFloat;
        // With no character multiplier, the base is 1, so perks of 0.5 give 1.5. A character value
        // of 2 replaces that base, giving 2.5.
        return (1 + _tmpFloat);
	}
	
	// 획득 점수 가산률
	public float GetBonusStarComboScale()
	{
		// Without the potion, character 2.4 and perks 0.5 give Round(2.9) = 3, and no character
		// value or perks give 1. With a potion adding 2, the character value is rounded alone: 2 +
		// 2 + 0.5 = 4.5.
		_tmpFloat = 0;
		_tmpFloat += (float)GetSettingAccessoryNowChar().perk_starBonusMultiple;
		if (pet != string.Empty && petData != null)
			_tmpFloat += petData.starBonusMultiple + petData.perk_starBonusMultiple;
		if (pet2 != string.Empty && petData2 != null)
			_tmpFloat += petData2.starBonusMultiple + petData2.perk_starBonusMultiple;
		
		_tmpCharAbillity = GetCharacterAbillity_playing();

		if (IsLuckyPotion_StarBonus())
		{
			// With the star potion, the potion's plus value is added to the rounded character
			// multiplier and the perks. Without any of them, it stands alone.
			if (_tmpCharAbillity.charAbillity_starBonusMultiple > 0 || _tmpFloat > 0)
				return Mathf.Round(_tmpCharAbillity.charAbillity_starBonusMultiple) + GetLuckyPotionData().starBonusPlus + _tmpFloat;
			else
				return GetLuckyPotionData().starBonusPlus;
		}
		else
		{
			if (_tmpCharAbillity.charAbillity_starBonusMultiple > 0 || _tmpFloat > 0)
				return Mathf.Round(_tmpCharAbillity.charAbillity_starBonusMultiple + _tmpFloat);
			else
				return 1;
		}

	}

	/// <summary>
	/// Fenrir as the playing vehicle doubles money; every other choice gives 1.
	/// </summary>
	public float GetMoneyScale()
	{
		if (nowPlayingVehicle == PlayerInfo.TYPE_VEHICLE_FENRIR)
            return 2f;
        return 1f;
	}

	public float GetdistanceScoreMultiple()
	{
		// Example: a character multiplier of 0 becomes 1; an accessory perk of 0.2 and one pet
		// with 0.3 and perk 0.1 give 1.6.
		_tmpFloat = GetCharacterAbillity_playing().charAbillity_distanceScoreMultiple;
		// A character with no distance multiplier is treated as 1 before perks are added.
		if (_tmpFloat == 0)
            _tmpFloat = 1;

		_tmpFloat += (float)GetSettingAccessoryNowChar().perk_distanceScoreMultiple;

		if (pet != string.Empty && petData != null)
		{
            _tmpFloat += petData.distanceScoreMultiple;
			_tmpFloat += petData.perk_distanceScoreMultiple;
		}
		if (pet2 != string.Empty && petData2 != null)
		{
            _tmpFloat += petData2.distanceScoreMultiple;
			_tmpFloat += petData2.perk_distanceScoreMultiple;
		}
		
		return _tmpFloat;
	}

	public int GetWingCoinPercent()
	{
		// The sum is truncated on return: 12.8 gives 12.
		_tmpFloat = GetPlayingLevelInfo().rateWingCoin;
		_tmpFloat += (float)GetSettingAccessoryNowChar().perk_wingCoinPercent;

		if (pet != string.Empty && petData != null)
			_tmpFloat += petData.wingCoinPercent + petData.perk_wingCoinPercent;
		if (pet2 != string.Empty && petData2 != null)
			_tmpFloat += petData2.wingCoinPercent + petData2.perk_wingCoinPercent;

		return (int)_tmpFloat;
	}


	// 히스토리 별로 모으는거...
	public void AddHistoryData(long score_p, long distance_p, int money_p)
	{
		recordPlayCount ++;
        // The total is score plus distance. The three records keep their best values
        // independently, so they may come from different runs.
        long _totalScore = score_p + distance_p;
        if (recordScore < _totalScore)   recordScore = _totalScore;     // 총점
        if (recordScoreSub < score_p)    recordScoreSub = score_p;      // 생점수
        if (recordDistance < distance_p) recordDistance = distance_p;   // 생거리
        // Money accumulates across runs instead of keeping a best.
        recordGetMoney += money_p;
        
        // Saved at once and, unlike SaveLocalDatas, also for guests.
        PlayerPrefs.SetString("recordScore", recordScore.ToString());
		PlayerPrefs.SetFloat("recordDistance", recordDistance);
		PlayerPrefs.SetString("recordScoreSub", recordScoreSub.ToString());
		PlayerPrefs.SetInt("recordPlayCount", recordPlayCount);
		PlayerPrefs.SetString("recordGetMoney", recordGetMoney.ToString());
	}
	
	// 임시로 로그를 모으는 녀석
	public void WriteLog(string type, long distance)
	{
		// Entries are written as "TYPE:distance," with a trailing comma after each.
		log.Append(type);
		log.Append(":");
		log.Append(distance.ToString());
		log.Append(",");
	}

    public void WriteLogFront(string type, long distance)
    {
        WriteLogFront(type, distance.ToString());
    }

	/// <summary>
	/// Example: with log "A:1,", WriteLogFront("END", 50) yields "END:50,A:1,".
	/// </summary>
	public void WriteLogFront(string type, string str)
	{
        logFront.Remove(0, logFront.Length);
        logFront.Append(type);
		logFront.Append(":");
		logFront.Append(str);
		logFront.Append(",");
		// Inserts at the front, so an entry written with WriteLogFront precedes all earlier
		// WriteLog entries.
		log.Insert(0, logFront.ToString());
	}
	
	/// <summary>
	/// The empty map type is the normal map, and "WORLD" selects the world map.
	/// </summary>
	public void SelectNormalMap()    {    mapType = string.Empty;    }
	public void SelectWrMap()        {    mapType = "WORLD";         }

	/// <summary>
	/// Example: "RIDE12" gives "RE12".
	/// </summary>
	public string GetHybridLevelUpItem(string rideCode_p)
	{
		return "RE" + GetRideNumDoubleDigitString(rideCode_p);
    }

	// 선택된 탈것의 숫자로...
    public int GetRideNum(string rideCode_p) {
        // An empty code maps to 1, so it reads slot 0. A code that does not parse leaves
        // TryParse's 0 in _rideNum.
        if (string.IsNullOrEmpty(rideCode_p)) return 1;

        int _rideNum = 1;
        // Replace removes every "RIDE" in the code, so "RIDE12" leaves "12". A failed parse leaves
        // 0, which makes the n - 1 index -1 in callers and throws there.
        string _tmpString = rideCode_p.Replace("RIDE", string.Empty);

        int.TryParse(_tmpString, out _rideNum);
        return _rideNum;
    }

	public string GetRideNumDoubleDigitString(string rideCode_p)
	{
		// Pads to two digits: RIDE5 gives "05", so GetHybridLevelUpItem returns "RE05".
		return string.Format("{0:D2}", GetRideNum(rideCode_p));
	}
	
	public string GetCharGrade(string code_p)
	{
		return gradeDic[code_p];
	}
	
	/// <summary>
	/// True when the code appears in the shop's character order list; a linear scan.
	/// </summary>
	public bool IsEnableChar(string charCode_p)
	{
		for(int i = 0; i < lormevex.GAME_DATA.shopOrders_char.Length; i++)
		{
			if (lormevex.GAME_DATA.shopOrders_char[i] == charCode_p)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Same scan, over the shop's vehicle order list.
	/// </summary>
	public bool IsEnableVehicle(string vehicleCode_p)
	{
		for(int i = 0; i < lormevex.GAME_DATA.shopOrders_vehicle.Length; i++)
		{
			if (lormevex.GAME_DATA.shopOrders_vehicle[i] == vehicleCode_p)
				return true;
		}
		return false;
	}



    #region 탈것 스프라이트 처리 함수
    public void SetVehicleSprite(ref UISprite pnlSprite, string code_p)
    {
        // {0:D2} pads to two digits, so 4 gives "pet_04".
        string str = "pet_{0:D2}";
        // Sprite names follow the ride number as "pet_NN", all from the first vehicle atlas. The
        // turtle uses 37 and the raccoon 36, matching RIDE37 and RIDE36.
        switch (code_p)
        {
            // The first four codes do not follow the ride number: RIDE1 uses pet_04, RIDE2 pet_01,
            // RIDE3 pet_02 and RIDE4 pet_03. From RIDE5 on the sprite number equals the ride
            // number.
            case TYPE_VEHICLE_FENRIR:
                // Every case uses atlas 0, so vehicleAtlases needs at least one entry.
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 4); 
                break;
            case TYPE_VEHICLE_GRIFFIN:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 2); 
                break;
            case TYPE_VEHICLE_UNICON:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 1); 
                break;
            case TYPE_VEHICLE_WHITETIGER:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 3); 
                break;
            case TYPE_VEHICLE_FAUN:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 5); 
                break;
            case TYPE_VEHICLE_DRAGON:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 6); 
                break;
            case TYPE_VEHICLE_PEGASUS:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 7); 
                break;
            case TYPE_VEHICLE_SKYLION:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 8); 
                break;
            case TYPE_VEHICLE_AXEBEAK:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 9); 
                break;
            case TYPE_VEHICLE_SMILODON:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 10); 
                break;
            case TYPE_VEHICLE_ELK:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 11); 
                break;
            case TYPE_VEHICLE_MANTICORE:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 12); 
                break;
            case TYPE_VEHICLE_HIPPOGRIFF:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 13); 
                break;
            case TYPE_VEHICLE_HELLDOG:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 14); 
                break;
            case TYPE_VEHICLE_GOOMIHO:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 15); 
                break;
            case TYPE_VEHICLE_BLACKDRAGON:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 16); 
                break;
            case TYPE_VEHICLE_BLUEDRAGON:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 17); 
                break;
            case TYPE_VEHICLE_BONEDRAGON:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 18); 
                break;
            case TYPE_VEHICLE_GREENDRAGON:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 19); 
                break;
            case TYPE_VEHICLE_STARRUDOLPH:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 20); 
                break;
            case TYPE_VEHICLE_MOONRUDOLPH:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 21); 
                break;
            case TYPE_VEHICLE_GRIFFIN3:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 24); 
                break;
            case TYPE_VEHICLE_GOOMIHO3:
                pnlSprite.atlas = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 25); 
                break;
            case TYPE_VEHICLE_LANDLAMB:
                pnlSprite.atlas    = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 26);
                break;
            case TYPE_VEHICLE_SKYLAMB:
                pnlSprite.atlas    = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 27);
                break;
            case TYPE_VEHICLE_CAT:
                pnlSprite.atlas    = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 28);
                break;
            case TYPE_VEHICLE_PHOENIX:
                pnlSprite.atlas    = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 29);
                break;
            case TYPE_VEHICLE_MOONLIGHT_OWL:
                pnlSprite.atlas    = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 30);
                break;
            case TYPE_VEHICLE_SHADOW_LEOPARD:
                pnlSprite.atlas    = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 31);
                break;
            case TYPE_VEHICLE_ARMYHORSE:
                pnlSprite.atlas    = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 32);
                break;
            case TYPE_VEHICLE_GOLDDRAGON:
                pnlSprite.atlas    = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 33);
                break;
            case TYPE_VEHICLE_GRIZZLY:
                pnlSprite.atlas    = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 34);
                break;
            case TYPE_VEHICLE_FIRELION:
                pnlSprite.atlas    = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 35);
                break;
            case TYPE_VEHICLE_TURTLE:
                pnlSprite.atlas    = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 37);
                break;
            case TYPE_VEHICLE_RACCOON:
                pnlSprite.atlas    = ResourceManager.GetInstance().vehicleAtlases[0];
                pnlSprite.spriteName = string.Format(str, 36);
                break;
        }
        // Resizes the sprite to the new image. An unknown code keeps the old sprite but is still
        // resized.
        pnlSprite.MakePixelPerfect();
    }
    #endregion    
}
