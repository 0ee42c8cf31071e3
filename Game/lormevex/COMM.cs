/*
 * Holds string constants that name actions such as purchases, unlocks, rewards, stage play, boss
 * battles and multiplayer steps, plus one nested enum of bless kinds. Every key is a public const,
 * so its value is copied into each calling assembly at compile time, and a changed value takes
 * effect in a caller only after that caller is rebuilt. The class keeps no state and needs no
 * instance, setup or call order.
 */
namespace lormevex
{
public class COMM
{
    /// <summary>
    /// AUTH and INIT hold upper-case values equal to their field names, and most keys here follow
    /// that pattern, but matching always depends on the value rather than the identifier.
    /// </summary>
    public const string AUTH = "AUTH";
    public const string INIT = "INIT";
    public const string LIFETICK = "LIFETICK";
    public const string MULTIMSGLIST = "MULTIMSGLIST";
    public const string START = "START";
    public const string FINISH = "FINISH";
    public const string BUYCHARCARD    = "BUYCHARCARD";
    public const string BUYLIFE    = "BUYLIFE";
    public const string MULTIRANKING = "MULTIRANKING";
    public const string CHECKRUBYPRICE = "CHECKRUBYPRICE";
    public const string BUYCOIN = "BUYCOIN";
    public const string BUYITEM = "BUYITEM";
    public const string BUYSGRADERIDE = "BUYSGRADERIDE";
    public const string BUYBGRADERIDE = "BUYBGRADERIDE";
    public const string BUYLEVELUP = "BUYLEVELUP";
    public const string BUYEVOLUTION = "BUYEVOLUTION";
    public const string ADDPETSLOT = "ADDPETSLOT";

    /// <summary>
    /// If two constants held the same value, a string comparison could not tell them apart, so any
    /// new key needs a value that no other constant here already uses.
    /// </summary>
    public const string BUYLUCKYPOTION = "BUYLUCKYPOTION";

    public const string EQUAP_DATA = "EQUAP_DATA";
    public const string SELL_CHARACTER = "SELL_CHARACTER";
    public const string ENCHANT_CHARACTER = "ENCHANT_CHARACTER";
    public const string COMPOSE_CHARACTER = "COMPOSE_CHARACTER";
    public const string UNLOCK_CHARACTER = "UNLOCK_CHARACTER";
    public const string UNLOCK_RIDE = "UNLOCK_RIDE";
    public const string UNLOCK_PET = "UNLOCK_PET";

    public const string UNLOCK_PET_TICKET = "UNLOCK_PET_TICKET";

    public const string PET_EVOLVE = "PET_EVOLVE";
    public const string PETCATALOGUE = "PETCATALOGUE";

    public const string UNLOCK_CHAR_TICKET = "UNLOCK_CHAR_TICKET";
    public const string CHAR_BOOK = "CHAR_BOOK";

    public const string CPSHOP_BUY = "CPSHOP_BUY";

    public const string PUSH_SET = "PUSH_SET";

    public const string EXTRACT_SKILL_CARD = "EXTRACT_SKILL_CARD";
    public const string ASSIGN_CHAR_SKILL = "ASSIGN_CHAR_SKILL";
    public const string COMBINE_SKILL = "COMBINE_SKILL";

    // 탐험
    public const string RUNESTONE_EXPLORE = "RUNESTONE_EXPLORE";
    /// <summary>
    /// RUNESTONE_EXPLORE is a prefix of both the finish key and the instant-complete key, so a
    /// StartsWith test on it would match all three; only exact equality keeps them apart.
    /// </summary>
    public const string RUNESTONE_EXPLORE_FINISH = "RUNESTONE_EXPLORE_FINISH";
    public const string RUNESTONE_EXPLORE_INSTANTCOMPLETE = "RUNESTONE_EXPLORE_INSTANTCOMPLETE";

    public const string RUNESTONE_UNLOCK = "RUNESTONE_UNLOCK";
    public const string RUNESTONE_EQUIP = "RUNESTONE_EQUIP";
    public const string RUNESTONE_LEVEL = "RUNESTONE_LEVEL";
    public const string RUNESTONE_BUY = "RUNESTONE_BUY";

    public const string BUYACCESSORY = "BUYACCESSORY";
    public const string EQUIPACCESSORY = "EQUIPACCESSORY";
    public const string DECOMPOSEACCESSORY = "DECOMPOSEACCESSORY";
    public const string SELLACCESSORY = "SELLACCESSORY";

    public const string MESSAGE_BLOCK = "MESSAGE_BLOCK";
    public const string INVITEDLIST = "INVITEDLIST";
    public const string INVITEFRIEND = "INVITEFRIEND";

    public const string GETRECOMMENDREWARD = "GETRECOMMENDREWARD";

    public const string SENDLIFE = "SENDLIFE";
    public const string LIFEMSGLIST = "LIFEMSGLIST";
    public const string ACCEPTLIFE = "ACCEPTLIFE";
    /// <summary>
    /// SAVEOPTIONS here and SET_OPTION further down are different strings, so code that matches one
    /// of them does not also match the other.
    /// </summary>
    public const string SAVEOPTIONS = "SAVEOPTIONS";

    public const string GIFTGOLDTO = "GIFTGOLDTO";
    public const string ACCEPTGOLD = "ACCEPTGOLD";
    public const string SYSTEMGIFT = "SYSTEMGIFT";
    public const string SYSTEMALERT = "SYSTEMALERT";

    public const string OPENREWARDBOX = "OPENREWARDBOX";
    /// <summary>
    /// OPENREWARDBOX is a prefix of the mission, social and achievement box keys, so telling these
    /// four apart needs exact equality rather than a prefix test.
    /// </summary>
    public const string OPENREWARDBOX_MISSION = "OPENREWARDBOX_MISSION";

    public const string OPENREWARDBOX_SOCIAL = "OPENREWARDBOX_SOCIAL";

    public const string OPENMISSIONBOX = "OPENMISSIONBOX";

    public const string OPENREWARDBOX_ACHIEVEMENT = "OPENREWARDBOX_ACHIEVEMENT";

    public const string WRPOINTBOX_INFO = "WRPOINTBOX_INFO";
    public const string WRPOINTBOX_OPEN = "WRPOINTBOX_OPEN";

    public const string REMOVEDATA = "REMOVEDATA";

    public const string PAYMENT = "PAYMENT";

    public const string EVENT = "EVENT";

    public const string REFRESHGOLD = "REFRESHGOLD";

    public const string AGREE = "AGREE";

    public const string COACC = "COACC";

    // 반려동물
    public const string COLLECTPETPRODUCT = "COLLECTPETPRODUCT";
    public const string COMBINEPET = "COMBINEPET";
    public const string UNSEALPET = "UNSEALPET";
    public const string ADDPERK = "ADDPERK";
    public const string GETPETPERKCANDIDATE = "GETPETPERKCANDIDATE";
    public const string SELECTPETPERKCANDIDATE = "SELECTPETPERKCANDIDATE";

    public const string USERDETAILINFO = "USERDETAILINFO";

    /// <summary>
    /// The field name and its value differ here: BUY_SPECIAL_PRODUCT holds SPECIALPRODUCT, so a
    /// lookup that uses the name text will not find it.
    /// </summary>
    public const string BUY_SPECIAL_PRODUCT = "SPECIALPRODUCT";

    public const string CHECK_RIDE_EXPERIENCE = "CHECK_RIDE_EXPERIENCE";
    public const string START_RIDE_EXPERIENCE = "START_RIDE_EXPERIENCE";
    public const string FINISH_RIDE_EXPERIENCE = "FINISH_PIDE_EXPERIENCE";
    public const string BUY_RIDE_EXPERIENCE = "BUY_RIDE_EXPERIENCE";

    // 마력의 무기
    public enum BLESSTYPE
    {
        /// <summary>
        /// Nested in COMM, so other code refers to it as COMM.BLESSTYPE; members take default
        /// numbers in order: W is 0, A is 1, G is 2, MAGIC is 3, ANCIENT is 4 and ACC is 5.
        /// </summary>
        W, // 무기를 강화하는 축복
        A, // 공격력을 강화하는 축복
        G, // 골드 획득을 강화하는 축복
        MAGIC,
        ANCIENT,
        ACC,
        /// <summary>
        /// ACCESSORY is an alias with the same value 5 as ACC, so Enum.Parse of either name gives
        /// 5, a switch cannot hold separate cases for both, and ToString on 5 may return either
        /// name.
        /// </summary>
        ACCESSORY = ACC
    }

    public const string ADDBLESS = "ADDBLESS";
    public const string GETMAGICBLESSCANDIDATE = "GETMAGICBLESSCANDIDATE";
    public const string SELECTMAGICBLESSCANDIDATE = "SELECTMAGICBLESSCANDIDATE";
    public const string ENCHANTMAGICWEAPON = "ENCHANTMAGICWEAPON";
    public const string SELLMAGICWEAPON = "SELLMAGICWEAPON";
    public const string EQUIPMAGICWEAPON = "EQUIPMAGICWEAPON";

    public const string STAGEWEEKDATAS = "STAGEWEEKDATAS";
    public const string STAGEDAYDATAS = "STAGEDAYDATAS";

    public const string PLAYSTAGE = "PLAYSTAGE";
    public const string FINISHSTAGE = "FINISHSTAGE";
    public const string STAGEREWARD = "STAGEREWARD";

    public const string OPENSTAGEBOX = "OPENSTAGEBOX";
    public const string STAGESETTINGEQUIP = "STAGESETTINGEQUIP";
    public const string GETSTAGESETTINGALL = "GETSTAGESETTINGALL";

    // 보스 배틀 게임
    public const string COGAMELIST = "COGAMELIST";
    public const string COGAMECREATE = "COGAMECREATE";
    public const string COGAMERESPOND = "COGAMERESPOND";
    public const string COGAMESTART = "COGAMESTART";
    public const string COGAMEFINISH = "COGAMEFINISH";
    public const string COGAMERETRY = "COGAMERETRY";
    public const string COGAMEREQUEST = "COGAMEREQUEST";
    public const string COGAMERESULT = "COGAMERESULT";
    public const string COGAMEMSGREQ = "COGAMEMSGREQ";

    // 멀티
    public const string MULTI_INIT = "MULTI_INIT";
    public const string READY_MULTI = "READY_MULTI";
    public const string PLAY_MULTI = "PLAY_MULTI";
    public const string MULTI_FINISH = "MULTI_FINISH";
    public const string MULTI_RESULT = "MULTI_RESULT";

    // 카카오
    public const string KAKAO_LOGINCHECK = "kakao_loginCekck";
    /// <summary>
    /// Unlike most keys, the login, logout and server check values are lower-case, and ordinary
    /// string equality is case-sensitive, so comparing them against an upper-cased copy of the same
    /// text fails.
    /// </summary>
    public const string KAKAO_LOGIN = "kakao_login";
    public const string KAKAO_LOGOUT = "kakao_logout";

    public const string RESTART = "RESATART";

    public const string SERVER_CHECK = "server_check";

    public const string BUY_EXP_BOOST = "BUY_EXP_BOOST";

    public const string EXTEND_CHAR = "EXTEND_CHAR";
    public const string EXTEND_PET = "EXTEND_PET";

    public const string EQUIP_PET = "EQUIP_PET";

    public const string FINISH_PRODUCT = "FINISH_PRODUCT";

    /// <summary>
    /// FINISH_PRODUCT is a prefix of FINISH_PRODUCT_FAIL, so a StartsWith test on it would match
    /// both the success key and the failure key.
    /// </summary>
    public const string FINISH_PRODUCT_FAIL = "FINISH_PRODUCT_FAIL";

    public const string MULTI_WAKEUP = "MULTI_WAKEUP";

    public const string MULTI_INVITE = "MULTI_INVITE";

    public const string LOCK_CHARACTER = "LOCK_CHARACTER";

    public const string INIT_INVITEDLIST = "INIT_INVITEDLIST";

    public const string CHAMP_TOP100 = "CHAMP_TOP100";

    // 붉은 광야
    public const string CLANS_START = "CLANS_START";
    public const string CLANS_FINISH = "CLANS_FINISH";
    public const string CLANS_ENTER = "CLANS_ENTER";
    public const string CLANS_CHOOSE = "CLANS_CHOOSE";
    public const string CLANS_SETOPT = "CLANS_SETOPT";
    public const string CLANS_TOP10 = "CLANS_TOP10";

    // 스킨 장착
    public const string SET_SKIN = "SET_SKIN";

    // 뽑기권으로 획득한 캐릭터 리스트
    public const string LIST_TICKET_CHARACTER = "LIST_TICKET_CHARACTER";

    // 수호석 이속 스킬을 위한 움직임 추가
    public const string SEND_SHOES_MULTI = "SEND_SHOES_MULTI";

    // 이벤트 배너
    public const string NOT_ANYMORE = "NOT_ANYMORE";
    /// <summary>
    /// NOT_ANYMORE and NOT_TODAY are two distinct banner choices with their own values, so code
    /// must check each one explicitly to tell them apart.
    /// </summary>
    public const string NOT_TODAY = "NOT_TODAY";

    //옵션
    public const string SET_OPTION = "SET_OPTION";

    // 고대의 유물
    public const string EQUIP_ANCIENT = "EQUIP_ANCIENT";
    /// <summary>
    /// Equip, enchant and sell each get their own value for ancient items, following the same
    /// verb-first pattern as ENCHANT_CHARACTER and SELL_CHARACTER above.
    /// </summary>
    public const string ENCHANT_ANCIENT = "ENCHANT_ANCIENT";
    public const string SELL_ANCIENT = "SELL_ANCIENT";

    // 스카 쿠폰
    public const string SEND_COUPON = "SEND_COUPON";
}
}
