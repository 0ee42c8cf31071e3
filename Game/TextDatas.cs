/*
 * Holds the game's Korean display text in one Unity component and exposes most of it through
 * static members, so callers can read TextDatas.SOME_NAME without holding a reference. The text
 * comes in three kinds: const strings fixed at compile time, static strings with initializers that
 * are set when the type is first used, and static or instance fields that stay null until
 * SetLanguage fills them. Awake stores this component as the instance that GetInstance returns,
 * and Start then calls SetLanguage, so the dictionaries and most static texts exist only after
 * this object's Start has run. GetTextFromServer replaces named tokens in text taken from
 * textDataFromSever, and GetString turns short currency and item codes into display names. Most
 * values are composite-format patterns with {0}, {1} slots, and many carry bracketed hex colour
 * tags that are closed by [-].
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 이 파일은 모든 텍스트 데이터를 보유한 텍스트 리소스 파일 입니다.
public class TextDatas : MonoBehaviour {

	//		푸시 알림
	public const string PUSH_NOTI_TRUE 			= "[velrivio]{0} 광고성정보 수신동의가 처리 되었습니다.";
	/// <summary>
	/// Both push notices take one {0} argument, placed right after the bracketed prefix. The TRUE
	/// variant reports that consent was recorded and this one reports that it was withdrawn, so
	/// callers choose between them by the new state.
	/// </summary>
	public const string PUSH_NOTI_FALSE 		= "[velrivio]{0} 광고성정보 수신이 해제 되었습니다.";
	/// <summary>
	/// Has no format slots, so it can be shown as is; calling string.Format on it is not needed.
	/// </summary>
	public const string TEXT_COUPON_BASE       	= "쿠폰번호를입력해주세요";
	/// <summary>
	/// Takes two arguments: {0} is the ruby count and {1} the target level, each inside a white tag
	/// closed by [-]. For example, string.Format(TEXT_RIDE_LEVELUP_MONEY, 30, 26) puts 30 in the
	/// first line and level 26 in the second, split at the \n.
	/// </summary>
	public const string TEXT_RIDE_LEVELUP_MONEY = "[FFFFFF]루비 {0}개[-]를 사용해\n[FFFFFF]{1}레벨[-]로 레벨업 합니다.";

	//	산타신발
	public const string TEXT_CHRISTMAS_MESSAGE			= "'{from}'님께서,\n산타신발을 보냈습니다.";
	/// <summary>
	/// TEXT_CHRISTMAS_MESSAGE, just above, uses the named token {from} instead of a numbered slot,
	/// so string.Format throws FormatException on it; {from} is the same token that
	/// GetTextFromServer replaces with String.Replace. This string instead takes {0} as the daily
	/// sending cap and says the count resets at midnight.
	/// </summary>
	public const string TEXT_CHRISTMAS_SEND_LIMIT		= "산타신발은 하루에 최대 {0}개만\n보낼 수 있습니다.\n(매일 00시에 초기화 됩니다.)";
	/// <summary>
	/// {0} is the sender's name, shown inside quotes, and the prompt asks whether to send one Santa
	/// shoe back in return.
	/// </summary>
	public const string POPUP_MESSAGE_RECEIVE_SANTA		= "'{0}'님이 보내신 산타신발을 받고\n답례로 산타신발1개를 보내겠습니까?";
	/// <summary>
	/// Same layout and single {0} as POPUP_MESSAGE_RECEIVE_SANTA. Only the received item differs,
	/// and it is the plain shoe word here, while the shoe offered in return is still a Santa shoe.
	/// </summary>
	public const string POPUP_MESSAGE_RECEIVE_SANTA2	= "'{0}'님이 보내신 신발을 받고\n답례로 산타신발1개를 보내겠습니까?";
	/// <summary>
	/// Used when the daily Santa allowance is spent and only ordinary shoes went out. {0} repeats
	/// the same daily cap that TEXT_CHRISTMAS_SEND_LIMIT prints, so both read the same number if
	/// they are formatted from one value.
	/// </summary>
	public const string POPUP_MESSAGE_SANTA_SEND_FAIL	= "하루에 보낼 수 있는 산타신발을\n모두 보내셨기 때문에\n일반 신발만 보냈습니다.\n(하루 최대 {0}개까지 선물 가능)";

	/// <summary>
	/// Two button captions with no slots: game alerts and exploration alerts.
	/// </summary>
	public const string PUSH_BTN_TEXT1	= "게임알림";
	public const string PUSH_BTN_TEXT2	= "탐험알림";
	/// <summary>
	/// The red tag opened at the start is closed only after the trailing line break, so any text
	/// placed after this constant falls outside the red span.
	/// </summary>
	public const string PUSH_NOTI		= "[FF0000][광고성 정보 수신동의 포함]\n[-]";

	//	탐험 지역 설명
	public const string RUNESTONEZONE_INFO1	= "고요한 숲 : 모험가들이 넘어지면서 여러 아이템들을 흘렸다고 합니다.";
	/// <summary>
	/// The six zone blurbs are numbered 1 to 6, and each starts with the zone name followed by a
	/// colon. The bare zone names are kept separately in RUNESTONE_ZONE_NAMES under the keys RSZ01
	/// to RSZ06.
	/// </summary>
	public const string RUNESTONEZONE_INFO2	= "죽음의 사막 : 사경을 헤매던 모험가들이 귀한 아이템들을 잃어버렸다고 합니다.";
	public const string RUNESTONEZONE_INFO3	= "타오르는 대지 : 뜨거운 화산재 속에 버려진 아이템들이 묻혀 있다고 합니다.";
	public const string RUNESTONEZONE_INFO4	= "새하얀 얼음성 : 매서운 추위 때문에 미처 찾지 못한 귀한 아이템들이 있다고 합니다.";
	public const string RUNESTONEZONE_INFO5	= "비밀의 하늘성 : 하늘성을 발견하는 것 조차 쉽지 않다고 합니다.";
	public const string RUNESTONEZONE_INFO6	= "눈부신 해안가 : 파도에 밀려온 다양한 물품 중에 간혹 쓸만한 것들이 있다고 합니다.";
	/// <summary>
	/// {0} is the largest number of ride pets that can be out exploring at once.
	/// </summary>
	public const string RUNESTONE_RIDE_LIMIT	= "최대 {0}마리까지 탐험을 보낼 수 있습니다.";

	//	랭킹스킨
	public const string RANKING_SKIN			= "랭킹스킨";
	/// <summary>
	/// Both score labels end with a colon and no trailing space, so a caller that appends a number
	/// has to supply its own spacing.
	/// </summary>
	public const string STR_BEST_SOCRE			= "최고점수 :";
	public const string STR_CLANS_BEST_SOCRE	= "최고공헌도 :";
	/// <summary>
	/// The four SKIN_BOSS constants hold their own identifier text rather than display text, so
	/// they work as keys and not as captions.
	/// </summary>
	public const string SKIN_BOSS1	= "SKIN_BOSS1";
	public const string SKIN_BOSS2	= "SKIN_BOSS2";
	public const string SKIN_BOSS3	= "SKIN_BOSS3";
	public const string SKIN_BOSS4	= "SKIN_BOSS4";

	/// <summary>
	/// A one-word caption with no slots.
	/// </summary>
	public const string TEXT_EVT_BREAK					= "돌파";
	/// <summary>
	/// The total of eight missions is literal text, while {0} and {1} carry progress and total
	/// inside a colour tag. Changing the number of missions therefore means editing this string as
	/// well as the values passed in.
	/// </summary>
	public const string TEXT_EVT_CHAMP_MISSION_TOTAL	= "챔피언십 캐릭터 미션 8개 모두 완료 ([FFF3B1]{0}/{1}[-])";
	public const string TEXT_TICKET_SKILL_INFO1			= "캐릭터 카드를 탭하세요!";
	public const string TEXT_TICKET_SKILL_INFO2			= "스킬 카드를 탭하세요!";
	/// <summary>
	/// {0} is the most friends that shoes can be sent to in one action.
	/// </summary>
	public const string POPUP_MULTI_SHOES_SEND_MAX		= "한 번에 {0}명까지만 동시에 신발을 보낼 수 있습니다.";
	/// <summary>
	/// The outer square brackets are literal characters around a white-tagged {0}, so the chosen
	/// name appears in brackets, followed by a blank line and then the confirmation question.
	/// </summary>
	public const string POPUP_CHARACTER_TICKET_SELECT_OK	= "[[ffffff]{0}[-]]\n\n정말로 선택 하시겠습니까?";

	// 강화, 합성 화면 리스트의 선택 모드 버튼을 눌렀을때 나타나는 팝업
	// 대상 소환수의 강화가 최대치-여유가 없는 상태에서 누르면 나타남
	public const string POPUP_PET_ENCHANT_MAX			= "강화 최대치에 이미 충분한\n재료 소환수가 선택되었습니다.";

	// 강화 재료 자동 선택시 재료로 사용할 소환수가 없는 경우 나타나는 팝업 
	public const string POPUP_PET_AUTO_SELECT_NONE		= "재료로 자동 선택 가능한\nC~A등급 소환수가 없습니다.";
	
	//	강화 소재 선택 보조창 설명
	public const string POPUP_PET_AUTO_SELECT_HELP		= "[[FFFFFF]재료 자동 선택[-]]\n\nC~A등급 소환수가\n재료로 자동 선택 됩니다.\n(최대 100마리 선택)";
	
	//	정령 등급 재료 자동 설정 불가 안내창
	public const string POPUP_PET_AUTO_SELECT_NOT_U		= "[FFFFFF]정령 등급 소환수[-] 강화 에는\n재료 자동 선택 기능을\n사용 할 수 없습니다.";

	// 레벨업 재료 자동 선택시 재료로 사용할 캐릭터 카드가 없는 경우 나타나는 팝업 
	public const string POPUP_CHARACTER_AUTO_SELECT_NONE		= "재료로 자동 선택 가능한\nB~A등급 캐릭터 카드가 없습니다.";

	//	레벨업 소재 선택 보조창 설명
	public const string POPUP_CHARACTER_AUTO_SELECT_HELP		= "[[FFFFFF]재료 자동 선택[-]]\n\nB~A등급 캐릭터 카드가\n재료 카드로 자동 선택 됩니다.\n(최대 100개 선택)";
	
	//	SS급 재료 자동 설정 불가 안내창
	public const string POPUP_CHARACTER_AUTO_SELECT_NOT_S	= "[FFFFFF]SS등급 캐릭터 카드[-] 레벨업에는\n재료 자동 선택 기능을\n사용 할 수 없습니다.";
	
	// 이번 주 챔피언십 그룹 수치
	public const string POPUP_LASTLANKINGGROUP		= "이번 주 챔피언십 그룹은 [FDC31F][{0} 그룹][-] 입니다.";

	// 보유한 랭킹스킨이 0개 일때
	public const string POPUP_SKIN_NOT				= "교체 가능한 랭킹스킨이 없습니다.\n\n[00FFFF]랭킹스킨은 진영전 보상으로\n획득 할 수 있습니다.";

	// 랭킹스킨 획득
	public const string STR_GET								= "{0}를 획득 하였습니다.";

	// 진영전에 장착 중인 항목
	public const string POPUP_CALNS_ALERT_EQUIP				= "진영전에 장착 중인\n{0} 입니다.\n\n{1} 시 해당 진영전의\n세팅이 변경됩니다.";

	// 진영전 TOP10 미달
	public const string STR_CLAN_TOP10_NOT	                = "[TOP10]에 진입하면 특별 보상을 받을 수 있습니다.";

	/// <summary>
	/// Starts with \n and has no slots, so it is written to be appended to another message rather
	/// than shown alone.
	/// </summary>
	public const string STR_INFO_NOTICE						= "\n문의사항은 [문의하기]를 터치 해 주세요";

	/// <summary>
	/// Two short labels with no slots; STR_LIMIT reads as "remaining" and so follows a time or
	/// count value.
	/// </summary>
	public const string STR_DEFEAT							= "토벌전";
	public const string STR_LIMIT							= "남음";

	/// <summary>
	/// Settlement-in-progress label; ADVENTURE_ALIGN_TIME is the separate daily form.
	/// </summary>
	public const string ALIGN_TIME							= "정산중";
	
	/// <summary>
	/// {0} is a name shown in literal brackets, followed by a line break and a leading space before
	/// the completion text.
	/// </summary>
	public const string CLANS_COMPLETE						= "[{0}]\n 보스 토벌이 완료되었습니다.";
	public const string BOSS_INTRO_COMMENT					= "저 멀리 드래곤이 보입니다.";
	/// <summary>
	/// {0} takes a name, and the grammatical particle after it is fixed text.
	/// </summary>
	public const string CLANS_INTRO_COMMENT					= "{0}이 나타났습니다.";
	/// <summary>
	/// Renders a parenthesised used/total pair; string.Format(CLANS_TICKET_COUNT, 2, 5) gives
	/// (2/5회).
	/// </summary>
	public const string CLANS_TICKET_COUNT					= "({0}/{1}회)";

	// 구매 불가
	public const string POPUP_NOT_BUY						= "오늘은 더이상 구매할 수 없습니다.";

	// 진영전 참가 불가
	public const string POPUP_CLANS_NOT_CHAR					= "캐릭터가 장착되지 않았습니다.\n진영전에 참가할 캐릭터를 선택해 주세요.";

	// 진영전 진행중 보스를 토벌 후 결과창에 나오는 문구
	public const string FINISH_ATK_BONUS						= "(공격력 +{0}%)";

	// 진영전 가입 선택시 팝업 내용
	public const string POPUP_CLANS_SELECT					= "[{0}]\n\n정말로 가입 하시겠습니까?";
	/// <summary>
	/// POPUP_CLANS_ENTER and POPUP_CLANS_ENTER_AUTO hold identical text, so both join paths show
	/// the same message unless one of the strings is edited.
	/// </summary>
	public const string POPUP_CLANS_ENTER					= "[{0}]\n\n진영에 가입되었습니다.";
	/// <summary>
	/// {0} is the count of magic powder granted for random joining; CLANS_SELECT_COMMENT shows the
	/// same bonus through its own {0}.
	/// </summary>
	public const string POPUP_CLANS_ENTER_REWARD				= "랜덤가입 보상으로\n마법의 가루 {0}개가 지급되었습니다.";
	public const string POPUP_CLANS_ENTER_AUTO				= "[{0}]\n\n진영에 가입되었습니다.";

	// 진영전 UI 
	public const string CLANS_SELECT_COMMENT					= "[F5C26C][FFFFFF]진영선택[-]은 매 주 [FFFFFF]금요일[-]에만 가능합니다.([FFFFFF]토요일[-]~[FFFFFF]목요일[-]에는 [FFFFFF]자동배치[-])\n가입한 진영은 매 주 금요일~목요일 [FF9600](최대 7일)[-] 동안 유지 됩니다.\n[FFFFFF]랜덤가입[-]을 선택하면 [FFFFFF]추가보상[-]을 [FFFFFF]획득[-] 할 수 있습니다.[FF9600](마법의 가루 {0}개)[-][-]";

	// 토벌전 보스 처치
	public const string CLANS_BOSS_DEFEAT					= "토벌완료";

	// 진영전 종료
	public const string POPUP_CLANS_CLOSE					= "진영전이 종료되었습니다.";

	// 챔피언십 랭킹 집계 시간
	public const string POPUP_CHAMP_GROUP_SETTING				= "챔피언십 랭킹 산정 중 입니다.";
	/// <summary>
	/// A shorter form of POPUP_CHAMP_GROUP_SETTING; neither string takes arguments.
	/// </summary>
	public const string TEXT_CHAMP_GROUP_SETTING				= "랭킹 산정중 입니다.";

	// 부스터 구매 팝업
	public const string POPUP_BOOST_BUY1						= "[경험치 부스터 x5] 구입하시겠습니까?\n가격 : 골드 {0}개";
	/// <summary>
	/// Both booster prompts fix the pack size at x5 in the text. {0} is only the price, in gold for
	/// BUY1 and in rubies for BUY2.
	/// </summary>
	public const string POPUP_BOOST_BUY2						= "[고급 경험치 부스터 x5] 구입하시겠습니까?\n가격 : 루비 {0}개";

	// 시간 초과시 얼럿 팝업
	public const string POPUP_TIMEOUT_ALARM					= "달리기를 시작하고\n[ffffff]3시간 50분[-]이 지났습니다.\n\n[ffc82b]4시간이 넘으면 기록이 저장되지 않으니[-]\n서둘러 달리기를 끝내 주세요!!";

	// 메인 클래스 보너스 수치
	public const string MAIN_CLASS_BONUS						= "[FFFFFF]클래스 보너스 [FDC31F]+{0}%";

	/// <summary>
	/// {0} is the ruby amount the player forgoes by closing the popup now.
	/// </summary>
	public const string POPUP_MULTIINVIETE_CLOSE				= "지금 팝업창을 닫으면\n{0}루비를 받을 수 없습니다.\n\n정말 닫으시겠습니까?";

	/// <summary>
	/// Close confirmations with no slots; both warn that the offer cannot be bought again today.
	/// </summary>
	public const string POPUP_STARTERPACK_CLOSE				= "오늘은 더이상\n구매 할 수 없는 상품입니다.\n\n정말로 창을 닫으시겠습니까?";

	public const string POPUP_END_SHOPE_CLOSE				= "지금 창을 닫으면\n오늘은 더 이상 구매할 수 없습니다.\n\n정말로 창을 닫으시겠습니까?";

	// 캐릭터 슬롯 확장
	public const string POPUP_EXTEND_CHAR					= "[캐릭터 슬롯 {0}개]\n\n확장하시겠습니까?";
	// 소환수 슬롯 확장
	public const string POPUP_EXTEND_PET						= "[소환수 슬롯 {0}개]\n\n확장하시겠습니까?";
	/// <summary>
	/// Shown when a slot type is at its cap; unlike POPUP_EXTEND_CHAR and POPUP_EXTEND_PET it takes
	/// no count.
	/// </summary>
	public const string POPUP_EXTEND_MAX						= "슬롯이 최대 개수만큼 확장되었습니다.";

	// 판매, 분해 선택 최대치 팝업
	public const string POPUP_RUNE_SELL_SELECT_MAX			= "판매 룬스톤은 {0}개 까지만 선택이 가능합니다.";
	/// <summary>
	/// The four selection caps share one pattern with {0} as the limit. Accessories are dismantled
	/// rather than sold, so only the accessory text uses that verb.
	/// </summary>
	public const string POPUP_ACC_SELL_SELECT_MAX			= "분해 액세서리는 {0}개 까지만 선택이 가능합니다.";
	public const string POPUP_MAGIC_SELL_SELECT_MAX			= "판매 마법무기는 {0}개 까지만 선택이 가능합니다.";
	public const string POPUP_ANCIENT_SELL_SELECT_MAX			= "판매 고대병기는 {0}개 까지만 선택이 가능합니다.";

	/// <summary>
	/// The bulk-sale prompts put the total gold first as {0}. The accessory variant instead puts
	/// the powder yield at the end, because dismantling pays in magic powder rather than gold.
	/// </summary>
	public const string POPUP_SELL_ALL_RUNE					= "{0}골드에\n룬스톤을 판매하시겠습니까?";
	public const string POPUP_SELL_ALL_MAGIC					= "{0}골드에\n마법무기를 판매하시겠습니까?";
	public const string POPUP_SELL_ALL_ANCIENT				= "{0}골드에\n고대병기를 판매하시겠습니까?";
	public const string POPUP_SELL_ALL_ACC					= "액세서리를 분해하시겠습니까?\n\n획득 마법의 가루 : {0}개";

	/// <summary>
	/// {0} is the price and {1} the currency word, in that order, for example a number followed by
	/// a word from GetString.
	/// </summary>
	public const string POPUP_BUY_CHECK						= "상품을 구입하시겠습니까?\n\n가격 : {0} {1}";

	// 캐릭터 잠금
	public const string POPUP_LOCK_CHAR_ON					= "캐릭터를 잠금 설정 하시겠습니까?\n\n(추출,판매,합성,재료카드로 사용 불가)";
	/// <summary>
	/// The lock-on and lock-off texts differ only in the verb and in the final can/cannot. The
	/// parenthesised list of affected actions appears in both, so the two stay in step only by
	/// editing both.
	/// </summary>
	public const string POPUP_LOCK_CHAR_OFF					= "캐릭터를 잠금 해제 하시겠습니까?\n\n(추출,판매,합성,재료카드로 사용 가능)";

	// 판매, 분해 선택창
	public const string POPUP_SELL_RUNESTONE_TITLE			= "선택 룬스톤";
	/// <summary>
	/// The titles and hint lines of the four selection windows pair up by item type; the accessory
	/// texts say dismantle while the others say sell.
	/// </summary>
	public const string POPUP_SELL_MAGIC_TITLE				= "선택 마법무기";
	public const string POPUP_SELL_ACC_TITLE					= "선택 액세서리";
	public const string POPUP_SELL_ANCIENT_TITLE				= "선택 고대병기";
	public const string POPUP_SELL_RUNESTONE_INFO				= "판매할 [FFFFFF]룬스톤[-]을 선택해주세요.";
	public const string POPUP_SELL_MAGIC_INFO				= "판매할 [FFFFFF]마법무기[-]를 선택해주세요.";
	public const string POPUP_SELL_ACC_INFO					= "분해할 [FFFFFF]액세서리[-]를 선택해주세요.";
	public const string POPUP_SELL_ANCIENT_INFO				= "판매할 [FFFFFF]고대병기[-]를 선택해주세요.";

	/// <summary>
	/// Set in Awake to whichever TextDatas woke most recently, and null before any Awake has run,
	/// so GetInstance can return null.
	/// </summary>
	private static TextDatas _instance;

	/// <summary>
	/// Count of the first-run tutorial guide entries. SetLanguage computes it as the size of
	/// TUTORIAL_GUIDE after keys 1 to 38 and before the higher keys are added, and it stays 0 until
	/// SetLanguage runs.
	/// </summary>
	public static int START_TUTORIAL_END;

	/// <summary>
	/// HideInInspector keeps these public fields out of the Unity inspector. SetLanguage assigns
	/// all four at runtime, so any value saved with the scene is replaced once Start runs.
	/// </summary>
	[HideInInspector]
	public string[] CLANS_BOSS_NAMES;
	/// <summary>
	/// Five skin names at indexes 0 to 4, each beginning with its own colour tag and no closing
	/// [-].
	/// </summary>
	[HideInInspector]
	public string[] CLANS_SKIN_NAMES;
	/// <summary>
	/// Index 0 is empty, 1 to 3 are the three factions, and 4 is the random-join option.
	/// </summary>
	[HideInInspector]
	public string[] CLANS_NAMES;
	/// <summary>
	/// Keyed ANCIENT_01 to ANCIENT_08. Unity does not serialize Dictionary fields, so this field
	/// has content only after SetLanguage assigns it.
	/// </summary>
	[HideInInspector]
	public Dictionary<string, string> ANCIENT_NAMES;

	//	SetLanguage에서 설정되는 텍스트
	public static string START_GAME_LOAD;
	/// <summary>
	/// The statics in this block have no initializers and are filled by SetLanguage from Start.
	/// Code that reads them in its own Awake, or in a Start that happens to run earlier, gets null.
	/// </summary>
	public static string LOADING;
	public static string LOADING_RESOURCE;
	public static string CHECKVERSION_RESOURCE;
	public static string ERROR_RESOURCEDOWN_RESTART;
	public static string LEVEL;
	public static string SCORE;
	public static string NUM;
	public static string NUM_REWARD;
	public static string STAGE_NUM;
	public static string SHOES_MAX;
	public static string APPLICATION_CLOSE;
	public static string GOTITLE;
	public static string LOGOUT_COMPLETE;
	public static string DROPOUT_COMPLETE;
	public static string GIFT_SEND;
	/// <summary>
	/// The names are crossed against their content: SetLanguage gives GOLD the word for ruby and
	/// MONEY the word for gold. GetString maps the codes GOLD and MONEY the same way, and the
	/// _FORGOLD and _FORMONEY popups likewise price in rubies and gold respectively.
	/// </summary>
	public static string GOLD;
	public static string MONEY;
	public static string LIFE;
	public static string CP;
	public static string POWDER;
	public static string REST;
	/// <summary>
	/// The two countdown patterns put the remaining time in {0} after a line break; the COMPLETE_
	/// pair are the finished forms and take no slots.
	/// </summary>
	public static string TOCOMPLETE_RUNESTONE;
	public static string TOCOMPLETE_HYBRIDIZATION;
	public static string COMPLETE_EXPLORE;
	public static string COMPLETE_HYBRID;
	public static string DONT_EQUIP_POWERSTONE;
	public static string DONT_EQUIP_SUPERSTONE;
	public static string DONT_EQUIP_ALREADYEQUIPPED;
	/// <summary>
	/// Both take an item name in {0}. The evolution levels 26 and 50 in their text are literal, not
	/// arguments.
	/// </summary>
	public static string LEVELUP_MATERIAL;
	public static string LEVELUP_ENOUGH;
	public static string GET_THIS;
	public static string GET_MONEY;
	public static string LEVEL_INFO_INHYBRID_DETAILINFO_NORMAL;
	public static string LEVEL_INFO_INHYBRID_DETAILINFO_EVOLUTION;
	public static string RUNESTONE_NORMAL;
	public static string RUNESTONE_PREMIUM;
	public static string RUNESTONE_TOTALNUM;
	/// <summary>
	/// The held-count patterns for runestone, accessory, magic weapon and ancient weapon write the
	/// cap of 100 into the text and take only {0}. FOSSIL_TOTALNUM and all *_COLLECT* patterns take
	/// the cap as {1} instead.
	/// </summary>
	public static string ACCESSORY_TOTALNUM;
	public static string FOSSIL_TOTALNUM;
	public static string MAGIC_TOTALNUM;
	public static string ANCIENT_TOTALNUM;
	public static string RUNESTONE_COLLECTTOTALNUM;
	public static string ACCESSORY_COLLECTTOTALNUM;
	public static string FOSSIL_COLLECTOTALNUM;
	public static string MAGIC_COLLECTOTALNUM;
	public static string ANCIENT_COLLECTOTALNUM;
	/// <summary>
	/// Each HYBRID_CHAR_MATERIAL_ text names the pair of ride pets bred together, written as "A X
	/// B".
	/// </summary>
	public static string HYBRID_CHAR_MATERIAL_SKYLION;
	public static string HYBRID_CHAR_MATERIAL_AXEBEAK;
	public static string HYBRID_CHAR_MATERIAL_SMILODON;
	public static string HYBRID_CHAR_MATERIAL_ELK;
	public static string HYBRID_CHAR_MATERIAL_MANTICORE;
	public static string HYBRID_CHAR_MATERIAL_HIPPOGRIFF;
	public static string HYBRID_CHAR_MATERIAL_HELLDOG;
	public static string HYBRID_CHAR_MATERIAL_GOOMIHO;
	public static string HYBRID_CHAR_MATERIAL_BLACKDRAGON;
	public static string HYBRID_CHAR_MATERIAL_BLUEDRAGON;
	public static string HYBRID_CHAR_MATERIAL_BONEDRAGON;
	public static string HYBRID_CHAR_MATERIAL_GREENDRAGON;
	public static string HYBRID_CHAR_MATERIAL_GRIFFIN3;
	public static string HYBRID_CHAR_MATERIAL_GOOMIHO3;
	public static string HYBRID_NOT_ENOUGH_RIDE;
	public static string HYBRID_USE_RUBY_ONCE;
	public static string HYBRID_USE_GOLD_ONCE;
	/// <summary>
	/// PURCHASE_SUCCESS takes the ruby count in {0}, and PURCHASE_FAIL covers both a failed and a
	/// cancelled payment with one slot-free message.
	/// </summary>
	public static string PURCHASE_SUCCESS;
	public static string PURCHASE_FAIL;
	public static string PURCHASE_GIFT;
	public static string STARTPACK_A_NAME;
	public static string STARTPACK_B_NAME;
	public static string STARTPACK_PRICE;
	public static string STARTPACK_TIME_LABEL;
	/// <summary>
	/// These are bare unit words, kept apart from the TIME_ patterns, which already embed their
	/// units.
	/// </summary>
	public static string DAY_UNIT;
	public static string HOUR_UNIT;
	public static string MIN_UNIT;
	public static string NEST_NORMAL;
	public static string NEST_PRIMIUM;
	public static string TUTORIAL_WELCOME;
	public static string TUTORIAL_ISCANCEL;
	/// <summary>
	/// ITEM_NAME_n and ITEM_INFO_n pair by digit. GetString maps only the codes ITM1 to ITM4, onto
	/// ITEM_NAME_1 to ITEM_NAME_4.
	/// </summary>
	public static string ITEM_NAME_0;
	public static string ITEM_INFO_0;
	public static string ITEM_NAME_1;
	public static string ITEM_INFO_1;
	public static string ITEM_NAME_2;
	public static string ITEM_INFO_2;
	public static string ITEM_NAME_3;
	public static string ITEM_INFO_3;
	public static string ITEM_NAME_4;
	public static string ITEM_INFO_4;
	public static string ITEM_NAME_5;
	public static string ITEM_INFO_5;
	public static string ITEM_NAME_6;
	public static string ITEM_INFO_6;
	public static string ITEM_NAME_7;
	public static string ITEM_INFO_7;
	public static string ITEM_NAME_8;
	public static string ITEM_INFO_8;
	/// <summary>
	/// The ITEM_C_ pairs are the faction-war items. GetString maps ITM_C1 to ITM_C4, and pair 5 has
	/// no code there.
	/// </summary>
	public static string ITEM_C_NAME_1;
	public static string ITEM_C_INFO_1;
	public static string ITEM_C_NAME_2;
	public static string ITEM_C_INFO_2;
	public static string ITEM_C_NAME_3;
	public static string ITEM_C_INFO_3;
	public static string ITEM_C_NAME_4;
	public static string ITEM_C_INFO_4;
	public static string ITEM_C_NAME_5;
	public static string ITEM_C_INFO_5;
	/// <summary>
	/// The adventure item fields use indexes 0, 1 and 3; no index 2 is declared.
	/// </summary>
	public static string ITEM_ADVEN_INFO_0;
	public static string ITEM_ADVEN_NAME_0;
	public static string ITEM_ADVEN_INFO_1;
	public static string ITEM_ADVEN_NAME_1;
	public static string ITEM_ADVEN_INFO_3;
	public static string ITEM_ADVEN_NAME_3;
	/// <summary>
	/// ITEM_PREMIUM_ pairs run from 0 to 9. Pair 9 repeats the name of pair 2 but carries the same
	/// description as ITEM_INFO_8.
	/// </summary>
	public static string ITEM_PREMIUM_NAME_0;
	public static string ITEM_PREMIUM_INFO_0;
	public static string ITEM_PREMIUM_NAME_1;
	public static string ITEM_PREMIUM_INFO_1;
	public static string ITEM_PREMIUM_NAME_2;
	public static string ITEM_PREMIUM_INFO_2;
	public static string ITEM_PREMIUM_NAME_3;
	public static string ITEM_PREMIUM_INFO_3;
	public static string ITEM_PREMIUM_NAME_4;
	public static string ITEM_PREMIUM_INFO_4;
	public static string ITEM_PREMIUM_NAME_5;
	public static string ITEM_PREMIUM_INFO_5;
	public static string ITEM_PREMIUM_NAME_6;
	public static string ITEM_PREMIUM_INFO_6;
	public static string ITEM_PREMIUM_NAME_7;
	public static string ITEM_PREMIUM_INFO_7;
	public static string ITEM_PREMIUM_NAME_8;
	public static string ITEM_PREMIUM_INFO_8;
	public static string ITEM_PREMIUM_NAME_9;
	public static string ITEM_PREMIUM_INFO_9;
	public static string ITEM_ALL;
	/// <summary>
	/// The POPUP_ statics below are dialog bodies and titles. A _TITLE field is the heading and the
	/// matching _CONTENT or _CONFORM_CONTENT field is the body.
	/// </summary>
	public static string POPUP_WELCOME_TUTORIAL;
	public static string POPUP_BUY_CHARACTER_TITLE;
	public static string POPUP_BUY_CHARACTER_CONTENT;
	public static string POPUP_CANT_COMPOSE_CHARACTER_BY_LEVEL;
	public static string POPUP_HAVE_NOT_COMPOSE_MATERIAL_CHARACTER;
	public static string POPUP_HAVE_COMPOSE_MATERIAL_CHARACTER;
	public static string POPUP_LIMIT_HAVE_CHARACTER;
	public static string POPUP_LIMIT_ADVENTURE_CHARACTER;
	public static string POPUP_BUY_VEHICLE_TITLE;
	public static string POPUP_BUY_VEHICLE_CONTENT;
	public static string POPUP_RIDE_EXPERIENCE;
	public static string POPUP_RIDE_EXPERIENCE_BUY;
	public static string POPUP_BUY_GOLD_TITLE;
	public static string POPUP_BUY_GOLD_CONTENT;
	public static string POPUP_BUY_GOLD_CONFORM_CONTENT;
	public static string POPUP_PLAY_CHAMP;
	public static string POPUP_BUY_STARTPACK_CONFORM_CONTENT;
	public static string POPUP_BUY_MONEY_TITLE;
	public static string POPUP_BUY_MONEY_CONTENT;
	public static string POPUP_BUY_MONEY_CONFORM_CONTENT;
	public static string POPUP_BUY_SHOES_TITLE;
	public static string POPUP_BUY_SHOES_CONTENT;
	public static string POPUP_BUY_SHOES_CONFORM_CONTENT;
	public static string POPUP_RUNESTONE_SHOES_CONTENT;
	public static string POPUP_BUY_TICKET_TITLE;
	public static string POPUP_BUY_TICKET_CONTENT;
	public static string POPUP_BUY_TICKET_CONFORM_CONTENT;
	public static string POPUP_BUY_SPECIAL_TITLE;
	public static string POPUP_BUY_SPECIAL_TITLE_WON;
	public static string POPUP_BUY_SPECIAL_TITLE_DOLLAR;
	public static string POPUP_BUY_NOTENOUGH_CP_TITLE;
	public static string POPUP_BUY_NOTENOUGH_CP;
	public static string POPUP_CPSHOP_CP_CONTENT;
	public static string POPUP_RUNESTONE_CP_CONTENT;
	public static string POPUP_RUNESTONE_CP_CONTENT_UNLOCK;
	public static string POPUP_RUNESTONE_ENCHANT_MAX_NUM;
	public static string POPUP_RUNESTONE_ENCHANT_MAX_LEVEL;
	public static string POPUP_RUNESTONE_ACC_CONTENT;
	public static string POPUP_CONFIRM_DECOMPOSE_ACCESSORY;
	public static string POPUP_FINISH_DECOMPOSE_ACCESSORY;
	public static string POPUP_SELL_RUNE_STONE;
	public static string POPUP_BUY_PETSLOT;
	public static string POPUP_BUY_LUCKYPOTION_FIRST;
	public static string POPUP_BUY_LUCKYPOTION;
	public static string POPUP_BUY_EVENTGOODS;
	public static string POPUP_BUY_ITEM_FORMONEY;
	public static string POPUP_BUY_ITEM_FORGOLD;
	public static string POPUP_BUY_RUNESTONEZONE_COMPLETE;
	public static string POPUP_BUY_HYBRIDIZATION_COMPLETE;
	public static string POPUP_BUY_RUNESTONEZONE_UNLOCK;
	public static string POPUP_HYBRID_USE_PRIMIUM_GOLD;
	public static string POPUP_HYBRID_USE_PRIMIUM_MONEY;
	public static string POPUP_NOTSET_RELEAY;
	public static string POPUP_AWAKE;
	public static string POPUP_UNBLOCK_ALERT;
	public static string POPUP_GUEST_ALERT;
	public static string POPUP_REWARD_GETITEM;
	public static string POPUP_REWARD_GETMONEY;
	public static string POPUP_REWARD_GETGOLD;
	public static string POPUP_REWARD_GETLIFE;
	public static string POPUP_REWARD_GETPET;
	public static string POPUP_PET_COMPLETE;
	/// <summary>
	/// The shoe-receiving POPUP_MESSAGE_ set and the ticket-receiving POPUP_MULTI_MESSAGE_ set run
	/// in parallel with the same slot use: ALL takes nothing, and the others take the friend's name
	/// as {0}.
	/// </summary>
	public static string POPUP_MESSAGE_RECEIVE_ALL;
	public static string POPUP_MESSAGE_RECEIVE_ONE;
	public static string POPUP_MESSAGE_RECEIVE_SEND_SUCCESS;
	public static string POPUP_MESSAGE_RECEIVE_SEND_FAIL;
	public static string POPUP_MESSAGE_RECEIVE_SEND_CANT;
	public static string POPUP_MULTI_MESSAGE_RECEIVE_ALL;
	public static string POPUP_MULTI_MESSAGE_RECEIVE_ONE;
	public static string POPUP_MULTI_MESSAGE_RECEIVE_SEND_SUCCESS;
	public static string POPUP_MULTI_MESSAGE_RECEIVE_SEND_FAIL;
	public static string POPUP_MULTI_MESSAGE_RECEIVE_SEND_CANT;
	public static string POPUP_SYSTEMINFO;
	public static string POPUP_SYSTEMINFO2;
	public static string POPUP_SYSTEM_ROOTUSER;
	public static string POPUP_MAIL;
	public static string POPUP_MAIL_SUBJECT;
	public static string POPUP_MAIL_CONTENT;
	public static string POPUP_EVENT_BUTTON;
	public static string POPUP_EVENT_BUTTON_NONE;
	public static string POPUP_EVENT_DISTANCE_REWARD_STEP;
	public static string POPUP_EVENT_WINDBELL_COMM;
	public static string POPUP_EVENT_SONGPYEON_COMM;
	public static string POPUP_EVENT_WINDBELL_COMM1;
	public static string POPUP_EVENT_SONGPYEON_COMM1;
	public static string POPUP_EVOLUTION_INFO;
	public static string POPUP_EVOLUTION_CONFORM;
	public static string POPUP_EVOLUTION_INTRODUCE;
	public static string POPUP_INVITE;
	public static string POPUP_INVITE_PANEL;
	public static string POPUP_SEND_SHOES;
	public static string POPUP_LOGOUT;
	public static string POPUP_DROPOUT;
	public static string POPUP_RANKUP;
	public static string POPUP_SEND_WIN;
	public static string POPUP_BLOCK_SHOES;
	public static string POPUP_UNBLOCK_SHOES;
	public static string POPUP_BLOCK_TICKET;
	public static string POPUP_UNBLOCK_TICKET;
	public static string POPUP_GUEST_MAX;
	public static string POPUP_RESTART_APP;
	public static string POPUP_FORCEEND_APP;
	public static string POPUP_RESTART_APP_CHANGE_LANG;
	public static string POPUP_FINISH_SEND_ERROR_AND_RESEND;
	public static string POPUP_ADVENTURE_NOT_CHAR_SETTING;
	public static string POPUP_ADVENTURE_NOT_CHAR;
	public static string POPUP_ADVENTURE_ALERT_EQUIP;
	public static string POPUP_ADVENTURE_ALERT_EQUIP_CHAR;
	public static string POPUP_ADVENTURE_ALERT_EQUIP_PET;
	public static string POPUP_ADVENTURE_ALERT_EQUIP_RUNE;
	public static string POPUP_ADVENTURE_ALERT_EQUIP_ACC;
	public static string POPUP_ADVENTURE_ALERT_EQUIP_MAGIC;
	public static string POPUP_ADVENTURE_ALERT_EQUIP_ANCIENT;
	public static string POPUP_ADVENTURE_ALERT_EQUIP_SELL;
	public static string POPUP_ADVENTURE_ALERT_EQUIP_COMBINE;
	public static string POPUP_ADVENTURE_ALERT_EQUIP_EXTRACT;
	public static string POPUP_ADVENTURE_ALERT_EQUIP_REVOLUTION;
	public static string POPUP_ADVENTURE_ALERT_EQUIP_CRASH;
	public static string POPUP_ADVENTURE_ALERT_EQUIP_ETC;
	public static string POPUP_CLEAR_ADVENTURE_EASY;
	public static string POPUP_CLEAR_ADVENTURE_NORMAL;
	public static string POPUP_CLEAR_ADVENTURE_HARD;
	public static string POPUP_MISSION_TITLE;
	public static string POPUP_RUNESTONEZONE_COMPLETE;
	public static string DONT_REINFORCEMENT_FULLLEVEL;
	public static string POPUP_STARTPACK_DONT_BUY;
	public static string POPUP_LACK_MAGICPOWDER;
	public static string INFO_MAXLEVEL;
	public static string INFO_RANK;
	public static string INFO_WR_GROUPING;
	public static string RESULT_SCORE;
	public static string RESULT_DISTANCE;
	/// <summary>
	/// TIME_DIGITAL uses the D2 format, which applies only to integral types; passing a float or
	/// double throws FormatException.
	/// </summary>
	public static string TIME_DIGITAL;
	public static string TIME_DAY_HOUR_MIN;
	public static string TIME_HOUR_MIN_SEC;
	public static string TIME_HOUR_MIN;
	public static string TIME_MIN_SEC;
	public static string TIME_MIN;
	public static string TIME_SEC;
	public static string TIME_SHOTTEXT_DAY;
	public static string TIME_SHOTTEXT_HOUR;
	public static string TIME_SHOTTEXT_MIN;
	public static string TIME_SHOTTEXT_SEC;
	public static string SHOP_MYINFO_LEVEL;
	public static string SHOP_MYINFO_EXTRAPERCENT;
	public static string ALARM_RUNESTONE_TITLE;
	public static string ALARM_RUNESTONE_CONTENT;
	public static string ALARM_HYBRIDIZATION_TITLE;
	public static string ALARM_HYBRIDIZATION_CONTENT;
	public static string ALARM_ATTANTION_TITLE;
	public static string ALARM_NEWATTANTION_CONTENT;
	public static string ALARM_RETURNATTANTION_CONTENT;
	public static string NOTICE_RELAY_RULE;
	/// <summary>
	/// MISSION_TITLE_TYPEn and MISSION_CONTENT_TYPEn pair by digit 0 to 4, and each content pattern
	/// takes the target amount as {0}.
	/// </summary>
	public static string MISSION_TITLE_TYPE0;
	public static string MISSION_CONTENT_TYPE0;
	public static string MISSION_TITLE_TYPE1;
	public static string MISSION_CONTENT_TYPE1;
	public static string MISSION_TITLE_TYPE2;
	public static string MISSION_CONTENT_TYPE2;
	public static string MISSION_TITLE_TYPE3;
	public static string MISSION_CONTENT_TYPE3;
	public static string MISSION_TITLE_TYPE4;
	public static string MISSION_CONTENT_TYPE4;
	public static string ADVANCEDMISSION_COMPLETE_DAILY;
	public static string ADVANCEDMISSION_COMPLETE_WEEKLY;
	public static string ADVANCEDMISSION_COMPLETE_MONTHLY;
	public static string ADVANCEDMISSION_NEXT_DAY_MISSION;
	public static string ADVANCEDMISSION_NEXT_DAY_EVENT;
	public static string MISSION_PERCENTAGE;
	public static string INFO_PET_LAND;
	public static string INFO_PET_SKY;
	public static string INFO_FEVER_BONUS;
	public static string INFO_SKULL_BONUS;
	public static string INFO_CLASS_BONUS;
	public static string INFO_STAR_BONUS_MULTIPLE;
	public static string INFO_PET_WINGCOIN_PERCENT;
	public static string INFO_PET_WINGCOIN_MULTIPLE;
	public static string INFO_PET_WINGCOIN_MULTIPLE2;
	public static string INFO_PET_BOOSTER;
	public static string INFO_PET_BOMB;
	public static string INFO_PET_BRIDGE;
	public static string INFO_PET_MAGNET;
	public static string INFO_PET_MONEYBONUS;
	public static string INFO_PET_DISTANCEBONUS;
	public static string INFO_PET_MONEYBONUS2;
	public static string INFO_PET_DISTANCEBONUS2;
	public static string INFO_PET_FEVERMAGNET;
	public static string INFO_PET_REVIVE_LEFTFALL;
	public static string INFO_PET_REVIVE_DOWNFALL;
	public static string INFO_PET_STARTDASH;
	public static string INFO_PET_LASTSPURT;
	public static string INFO_PET_GOLDMONSTER_MULTIPLE;
	public static string INFO_PET_REVIVENUM;
	public static string INFO_PET_SUPERFEVERPERCENT_MULTIPLE;
	public static string INFO_PET_FEVERTIMEWINGCOINEFFECT_PERCENT;
	public static string INFO_PET_ADDSHIELDNUM;
	public static string INFO_PET_BOMBITEMPERCENT_MULTIPLE;
	public static string INFO_PET_BOOSTERITEMPERCENT_MULTIPLE;
	public static string INFO_PET_MAGICFEVER_PERCENT_SET;
	public static string INFO_PET_SPECIAL_NONE;
	public static string INFO_PET_SPECIAL_INFO;
	/// <summary>
	/// The _WHEN_RELAY descriptions each take one number in {0}, while INFO_PET_REVITEWHENRELAY
	/// fixes its count at one in the text.
	/// </summary>
	public static string INFO_PET_BOMBTIME_WHEN_RELAY;
	public static string INFO_PET_SHIELDNUM_WHEN_RELAY;
	public static string INFO_PET_DISTANCEBONUSPANEL;
	public static string INFO_PET_RANDOWSTARANDLEGENDSTARSCORE;
	public static string INFO_PET_ADVENTURE_MULTI;
	public static string INFO_PET_DEFANCE_FIREBALL_TORNADO_BIGSTONE;
	public static string INFO_PET_ITEMBIGCOINTIME;
	public static string INFO_PET_REVITEWHENRELAY;
	public static string INFO_PET_ITEMBIGTIME;
	public static string INFO_SEAL;
	public static string INFO_FRIENDPOINT;
	public static string INFO_WORLDPOINT;
	public static string INFO_TRY;
	public static string INFO_SCORE_CLASSIC;
	public static string INFO_SCORE_CHAMP;
	public static string INFO_RUNESTONE_LEVEL_UNLOCK;
	public static string INFO_RUNESTONE_LEVEL_NOTENOUGH;
	public static string INFO_RUNESTONE_BONUS_CHARACTER;
	public static string INFO_RUNESTONE_GRADE;
	public static string INFO_RUNESTONE_RESULT_RARE;
	public static string INFO_RUNESTONE_RESULT_ADD;
	public static string INFO_RUNESTONE_SMALL_RARE;
	public static string INFO_RUNESTONE_SMALL_ADD;
	public static string INFO_RUNESTONE_ENCHANT_MATERIAL_MAX;
	public static string INFO_RUNESTONE_ABILLITY_MONSTER_SMALL;
	public static string INFO_RUNESTONE_ABILLITY_MONSTER_ALL;
	public static string INFO_RUNESTONE_ABILLITY_HURDLE_ALL;
	public static string INFO_RUNESTONE_ABILLITY_SCORE_STAR_NORMAL;
	public static string INFO_RUNESTONE_ABILLITY_SCORE_STAR_WING;
	public static string INFO_RUNESTONE_ABILLITY_SCORE_STAR_ALL;
	public static string INFO_RUNESTONE_ABILLITY_SCORE_FEVER_NORMAL;
	public static string INFO_RUNESTONE_ABILLITY_SCORE_FEVER_SUPER;
	public static string INFO_RUNESTONE_ABILLITY_SCORE_FEVER_ALL;
	public static string INFO_RUNESTONE_ABILLITY_SCORE_DASH_LAST;
	public static string INFO_RUNESTONE_ABILLITY_SCORE_DASH_START;
	public static string INFO_RUNESTONE_ABILLITY_SCORE_DASH_ALL;
	public static string INFO_RUNESTONE_ABILLITY_SCORE_ITEM_MAGNET;
	public static string INFO_RUNESTONE_ABILLITY_SCORE_ITEM_BIG;
	public static string INFO_RUNESTONE_ABILLITY_SCORE_ITEM_ALL;
	public static string INFO_RUNESTONE_ABILLITY_SCORE_DISTANCE;
	public static string INFO_RUNESTONE_ABILLITY_SCORE_GETSCORE;
	public static string INFO_RUNESTONE_ABILLITY_SCORE_TOTAL;
	public static string INFO_POWERSTONE;
	public static string INFO_SUPERSTONE;
	public static string INFO_INVALID_TIME_STAGE;
	public static string INFO_NOT_YET_RANKING_CALC;
	/// <summary>
	/// The LEVELUP_NEXT_ and LEVELUP_DID_ patterns each take a single percentage or level name in
	/// {0}.
	/// </summary>
	public static string LEVELUP_NEXTLEVEL;
	public static string LEVELUP_NEXT_BONUS_POINT;
	public static string LEVELUP_NEXT_BONUS_MONEY;
	public static string CLASS_BONUS;
	public static string LEVELUP_DID_LEVELUP;
	public static string LEVELUP_DID_LEVELBONUS;
	public static string LEVELUP_DID_MONEYBONUS;
	/// <summary>
	/// The PET_TYPE_ words run from SUPERLEGEND down to NORMAL, with LIMITED as a separate last
	/// entry.
	/// </summary>
	public static string PET_TYPE_SUPERLEGEND;
	public static string PET_TYPE_LEGEND;
	public static string PET_TYPE_SUPERRARE;
	public static string PET_TYPE_RARE;
	public static string PET_TYPE_NORMAL;
	public static string PET_TYPE_LIMITED;
	public static string PET_COMBINE_FIRSTSELECT;
	public static string PET_COMBINE_PLEASESELECT_TARGET;
	public static string PET_COMBINE_PLEASESELECT_MATERIAL;
	public static string PET_COMBINE_SUCCESS;
	public static string PET_COMBINE_FAIL;
	public static string PET_COMBINE_SUCCESS_INFO;
	public static string RESULT_LASTSPURT;
	public static string RESULT_RANKPOINTBONUS;
	public static string EVOLUTION_ING;
	public static string EVOLUTION_COMPLETE;
	public static string NOTENOUGH_CP;
	public static string NOTENOUGH_HYBRIDITEM;
	public static string NOTENOUGH_HYBRIDITEM_GO;
	/// <summary>
	/// The numbering has gaps, since 21, 24 and 25 are not declared, so the fields cannot be
	/// treated as one contiguous run.
	/// </summary>
	public static string TUTORIAL_TALK_0;
	public static string TUTORIAL_TALK_1;
	public static string TUTORIAL_TALK_2;
	public static string TUTORIAL_TALK_3;
	public static string TUTORIAL_TALK_4;
	public static string TUTORIAL_TALK_5;
	public static string TUTORIAL_TALK_6;
	public static string TUTORIAL_TALK_7;
	public static string TUTORIAL_TALK_8;
	public static string TUTORIAL_TALK_9;
	public static string TUTORIAL_TALK_10;
	public static string TUTORIAL_TALK_11;
	public static string TUTORIAL_TALK_12;
	public static string TUTORIAL_TALK_13;
	public static string TUTORIAL_TALK_14;
	public static string TUTORIAL_TALK_15;
	public static string TUTORIAL_TALK_16;
	public static string TUTORIAL_TALK_17;
	public static string TUTORIAL_TALK_18;
	public static string TUTORIAL_TALK_19;
	public static string TUTORIAL_TALK_20;
	public static string TUTORIAL_TALK_22;
	public static string TUTORIAL_TALK_23;
	public static string TUTORIAL_TALK_26;
	public static string TUTORIAL_TALK_27;
	public static string TUTORIAL_TALK_28;
	public static string TUTORIAL_TALK_29;
	public static string TUTORIAL_TALK_30;
	public static string TUTORIAL_TALK_31;
	public static string TUTORIAL_TALK_32;
	public static string TUTORIAL_TALK_33;
	public static string TUTORIAL_TALK_34;
	public static string TUTORIAL_TALK_35;
	public static string TUTORIAL_TALK_36;
	public static string TUTORIAL_TALK_37;
	public static string TUTORIAL_TALK_38;
	public static string TUTORIAL_TALK_39;
	public static string TUTORIAL_TALK_40;
	public static string TUTORIAL_TALK_41;
	public static string TUTORIAL_TALK_42;
	public static string TUTORIAL_TALK_43;
	public static string TUTORIAL_TALK_44;
	public static string TUTORIAL_TALK_45;
	public static string TUTORIAL_TALK_46;
	public static string TUTORIAL_TALK_47;
	public static string TUTORIAL_TALK_48;
	public static string TUTORIAL_TALK_49;
	public static string TUTORIAL_TALK_50;
	public static string TUTORIAL_TALK_51;

	//	서버에서 받은 텍스트
	public Dictionary<string, string> textDataFromSever;

	/// <summary>
	/// Keyed by runestone family only (RSTA to RSTF), while RUNESTONE_NAMES adds a digit from 1 to
	/// 3. A full id such as RSTA2 finds nothing here; only the family key RSTA does.
	/// </summary>
	public Dictionary<string, string> INFO_RUNESTONE_CHARACTER;
	/// <summary>
	/// Built with a collection initializer, which calls Add for each pair, so a repeated key throws
	/// ArgumentException when SetLanguage runs. CHAR101 to CHAR103 map to empty strings, and CHAR91
	/// to CHAR93 share one name.
	/// </summary>
	public Dictionary<string, string> CHAR_NAMES;
	/// <summary>
	/// Covers only a subset of the ids in CHAR_NAMES, so the indexer throws KeyNotFoundException
	/// for an id without an entry, and TryGetValue is the lookup that tolerates a miss.
	/// </summary>
	public Dictionary<string, string> CHAR_INFOS;
	public Dictionary<string, string> CHAR_TEXTS;
	/// <summary>
	/// Has 26 entries: a five-effect cycle repeated five times with rising values, then a final
	/// empty string.
	/// </summary>
	public string[] LEVELUP_INFO;
	/// <summary>
	/// Filled through the indexer instead of Add, so assigning an existing key again overwrites the
	/// earlier value without an error.
	/// </summary>
	public Dictionary<string, string> PET_NAMES;
	public Dictionary<string, string> ACC_NAMES;
	public Dictionary<string, string> FOSSIL_NAMES;
	public Dictionary<string, string> MAGIC_NAMES;
	public Dictionary<string, string> FOSSIL_COMMENT;
	public Dictionary<string, string> LUCKYPOTION_INFO;
	public Dictionary<string, string> RUNESTONE_ZONE_NAMES;
	public Dictionary<string, string> RUNESTONE_NAMES;
	public Dictionary<string, string> GRADES;
	/// <summary>
	/// Sixteen class names ordered from lowest to highest; an index outside 0 to 15 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public string[] CLASS_NAME;
	public Dictionary<string, string> ITEM_NAMES;
	/// <summary>
	/// Seven day names starting with Monday. System.DayOfWeek numbers Sunday as 0, so
	/// (int)DayOfWeek does not index this array directly.
	/// </summary>
	public static string[] DAYS;
	/// <summary>
	/// Eight adventure place names; the ACHIEVEMENT_TITLE_RUNNING_07 to _13 and _25 titles repeat
	/// these place names inside their own text.
	/// </summary>
	public static string[] ADVENTURE_PLACE;
	public Dictionary<string, string> REWARD_ITEM_NAMES;
	/// <summary>
	/// Read by position, so the order of the eleven descriptions has to match whatever index the
	/// caller uses.
	/// </summary>
	public List<string> INGAME_OBJECT_INFO;
	public Dictionary<string, string> INGAME_ITEM_INFO;
	/// <summary>
	/// The field initializer creates a dictionary, but SetLanguage replaces it with a new one, so
	/// entries added before Start are lost.
	/// </summary>
	public Dictionary<int, string> TUTORIAL_GUIDE = new Dictionary<int, string>();

	/// <summary>
	/// The trailing space is part of the value, so it can be followed directly by more text.
	/// SetLanguage never assigns it.
	/// </summary>
	public string maxLvStr = "25레벨 ";

	/// <summary>
	/// Empty body, so every field keeps its declared initializer or its default until Awake and
	/// Start run.
	/// </summary>
	public TextDatas(){}

	//스페셜스텟
	public static string APBOX_RESULT_TITLE_TAB	="AP상자를 탭 하세요!";
	/// <summary>
	/// These statics have initializers and SetLanguage does not reassign them. {0} is a percentage
	/// in SALE and a multiplier in SPEVENT.
	/// </summary>
	public static	string	SALE				= "[fff73a]{0}%[-] [fcf3dd]할인[-]";
	public static	string	SPEVENT			= "AP [fff73a]{0}배[-]";
	
	//점수 단위
	public static string	SCORE1	= "억";
	/// <summary>
	/// The three score unit words, largest unit first, with no slots.
	/// </summary>
	public static string	SCORE2	= "만";
	public static string	SCORE3	= "점";
	//보스처치 (드래곤을 물리쳤습니다)
	public static	string	BOSS_FINISH			= "드래곤을 물리쳤습니다!";
	/// <summary>
	/// The three boss-outcome lines take no arguments: one boss defeated, all bosses defeated, and
	/// the boss escaped.
	/// </summary>
	public static	string	BOSS_FINISH_LAST	= "드래곤을 모두 물리쳤습니다!!!";
	public static	string	BOSS_FINISH_ESCAPE	= "드래곤이 도망쳤어요.";
	/// <summary>
	/// Opens a colour tag without closing it and ends in a plus sign, so the caller appends the
	/// number, and the tag colours that number.
	/// </summary>
	public static string GOLD_BONUS		= "골드[fff73a]+";

	//경험치 무료구매 (무료 구매 가능)
	public static	string	EXP_BOOST_FREE		= "무료 구매 가능";

	//경험치 부스터 구매불가
	public static	string	POPUP_BOOST_MAX		= "부스터 보유 한도가 초과되어\n더 이상 구매할 수 없습니다.";
	
	//데이터 로딩 중
	public static	string	START_DATA_LOAD		= "데이터를 불러오는 중...";

	/// <summary>
	/// The magic-weapon and ancient-weapon enchant texts share one layout and differ only in the
	/// item word. The _REALY variants ask for confirmation when the material is higher in level.
	/// </summary>
	public static	string	POPUP_MAGICWEAPON_ENCHANT		= "마법무기를 강화하기 위해서는\n [00FFFF]등급[-]이 동일한 [FFFFFF]마법무기[-] [00FFFF]1개[-]와\n 일정량의 [FFFFFF]골드[-]가 필요합니다.";
	public static	string	POPUP_MAGICWEAPON_ENCHANT_REALY 	= "재료로 사용되는  마법무기의\n레벨이 더 높습니다.\n정말로 강화하시겠습니까? ";

	public static	string	POPUP_ANCIENT_ENCHANT		= "고대병기를 강화하기 위해서는\n [00FFFF]등급[-]이 동일한 [FFFFFF]고대병기[-] [00FFFF]1개[-]와\n 일정량의 [FFFFFF]골드[-]가 필요합니다.";
	public static	string	POPUP_ANCIENT_ENCHANT_REALY 	= "재료로 사용되는  고대병기의\n레벨이 더 높습니다.\n정말로 강화하시겠습니까? ";

	//멀티플레이 끊김
	public static string POPUP_DISCONNET_MULTI_GAME	= "연결이 끊어졌습니다.\n\n게임 중에 다른 앱을 실행하거나\n게임화면이 사라지면\n연결이 끊어집니다.";
	/// <summary>
	/// The create-failure and join-failure texts are identical, so the player cannot tell the two
	/// cases apart from the message.
	/// </summary>
	public static string POPUP_ROOM_CREATE_FAIL		= "그룹구성에 실패하였습니다.\n다시 시도해 주세요.";
	public static string POPUP_ROOM_JOIN_FAIL		= "그룹구성에 실패하였습니다.\n다시 시도해 주세요.";
	/// <summary>
	/// The only English string in this block.
	/// </summary>
	public static string POPUP_SIGNIN_FAIL			= "sign in failed..";

	// 구글 서비스 미인식
	public static string POPUP_MISSING_SERVICE			= "구글 플레이 서비스가 설치 되지 않아서,\n 온라인 레이싱을 이용할 수 없습니다.\n구글 플레이 서비스 설치 페이지로 이동합니다.";
	/// <summary>
	/// Slot-free notice that a mission reward cannot be taken while holdings are over their limit.
	/// </summary>
	public static string MISSION_LIMIT_HAVE		= "보유 한도를 초과하여\n보상을 받을 수 없습니다.\n보유 수량을 줄여주세요.";

	/// <summary>
	/// Short labels with initial values; EXPBOOST_FREE begins with a postposition, so it reads
	/// correctly only when placed after a time value.
	/// </summary>
	public static string FREE_RUBY_SHOP				= "무료 루비 충전소";
	public static string LEAVE_TIME					= "남은시간";
	public static string EXPBOOST_FREE				= "후 무료구매";
	public static string BOSSBOX_RESULT_TITLE_TAB		= "보물상자를 탭 하세요!";
	public static string STAGEBOX_RESULT_TITLE_TAB		= "던전상자를 탭 하세요!";

	//	어드벤처
	public static string ADVENTURE_RESULT_TITLE_TAB	= "상자를 탭하여 아이템을 확인하세요!";
	/// <summary>
	/// ADVENTURE_LEFT_TIME and ADVENTURE_TODAY_LEFT_TIME both take a duration in {0} followed by
	/// the word for remaining. The 23:00 to 24:00 window in ADVENTURE_END_TIME is literal text.
	/// </summary>
	public static string ADVENTURE_RESULT_TITLE		= "아이템을 획득 하였습니다.";
	public static string ADVENTURE_LEFT_TIME			= "도전 가능 시간 : {0}남음";
	public static string ADVENTURE_TODAY_LEFT_TIME		= "도전 종료 시간 : {0}남음";
	public static string ADVENTURE_END_TIME			= "매일 23시00분 ~ 24시00분 까지는 정산시간입니다.";
	public static string ADVENTURE_ALIGN_TIME			= "일일 정산중";
	/// <summary>
	/// The possessive particle alone, used to join two words.
	/// </summary>
	public static string TEXT_OF						= "의";

	//	기록정보
	public static string REVIEW_INFO1	= "챔피언십\n기록정보";
	/// <summary>
	/// The three record-info captions contain their own line breaks and take no arguments.
	/// </summary>
	public static string REVIEW_INFO2	= "어드벤처\n기록정보";
	public static string REVIEW_INFO3	= "진영전\n정보";

	//	업적 - 달리기
	public static string ACHIEVEMENT_TITLE_RUNNING_01	= "{0}도전하는 챔피언 Lv.{1}";
	/// <summary>
	/// Each achievement title puts {0} before the name and the level in {1}. The string closes no
	/// tag itself, so any tag passed as {0} stays open for the rest of the title.
	/// </summary>
	public static string ACHIEVEMENT_TITLE_RUNNING_02	= "{0}어디까지 가봤니? Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_03	= "{0}달려라 챔피언 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_04	= "{0}도전하는 모험가 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_05	= "{0}달려라 어드벤처 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_06	= "{0}어드벤처 마스터 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_07	= "{0}클로이의 불길한 숲 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_08	= "{0}크리스의 마물의 소굴 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_09	= "{0}스텔라의 불타는 화산지역 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_10	= "{0}레오의 뾰족한 얼음동굴 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_11	= "{0}루크의 고요한 숲 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_12	= "{0}카일리의 별이 빛나는 숲 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_13	= "{0}릴리의 음산한 늪지대 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_14	= "{0}나이아스 학살자 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_15	= "{0}이프리트 학살자 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_16	= "{0}가루다 학살자 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_17	= "{0}타이탄 학살자 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_18	= "{0}티아마트 학살자 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_20	= "{0}크라켄 추적자 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_21	= "{0}프라우 추적자 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_22	= "{0}레비아탄 추적자 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_23	= "{0}바하무트 추적자 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_24	= "{0}승리의 영광을 위하여! Lv.{1}";
	public static string ACHIEVEMENT_TITLE_RUNNING_25	= "{0}스칼렛의 달착지근 과자 숲 Lv.{1}";
	/// <summary>
	/// In the subtitles a [-] follows the first phrase without an opening tag in the string, so it
	/// closes whatever tag the caller passes as {0}. The other slots are counts and colour tags,
	/// and their number differs from pattern to pattern.
	/// </summary>
	public static string ACHIEVEMENT_SUB_TITLE_RUNNING_01	= "{0}챔피언십에서 한번에[-] {1}{2} 이상 획득하기";
	public static string ACHIEVEMENT_SUB_TITLE_RUNNING_02	= "{0}챔피언십에서 한번에[-] {1}{2}[-]{3}m 이상 달리기";
	public static string ACHIEVEMENT_SUB_TITLE_RUNNING_03	= "{0}챔피언십에서[-] {1}{2}/{3}[-]{4}판 달리기";
	public static string ACHIEVEMENT_SUB_TITLE_RUNNING_04	= "{0}어드벤처 모드에서 한번에[-] {1}{2} 이상 획득하기";
	public static string ACHIEVEMENT_SUB_TITLE_RUNNING_05	= "{0}어드벤처 모드에서[-] {1}{2}/{3}[-]{4}판 달리기";
	public static string ACHIEVEMENT_SUB_TITLE_RUNNING_06	= "{0}어드벤처 모드에서 던전상자[-] {1}{2}/{3}[-]{4}번 획득 ";
	public static string ACHIEVEMENT_SUB_TITLE_RUNNING_07	= "{0}{1} 난이도[-] {2}{3}/{4}[-]{5}번 클리어";
	/// <summary>
	/// Subtitles 14 to 24 skip index {1} and use up to {5}, so string.Format needs at least six
	/// arguments or it throws FormatException; the argument at index 1 is ignored.
	/// </summary>
	public static string ACHIEVEMENT_SUB_TITLE_RUNNING_14	= "{0}나이아스[-] {2}{3}/{4}[-]{5}번 처치";
	public static string ACHIEVEMENT_SUB_TITLE_RUNNING_15	= "{0}이프리트[-] {2}{3}/{4}[-]{5}번 처치";
	public static string ACHIEVEMENT_SUB_TITLE_RUNNING_16	= "{0}가루다[-] {2}{3}/{4}[-]{5}번 처치";
	public static string ACHIEVEMENT_SUB_TITLE_RUNNING_17	= "{0}타이탄[-] {2}{3}/{4}[-]{5}번 처치";
	public static string ACHIEVEMENT_SUB_TITLE_RUNNING_18	= "{0}티아마트[-] {2}{3}/{4}[-]{5}번 처치";
	public static string ACHIEVEMENT_SUB_TITLE_RUNNING_20	= "{0}크라켄 토벌전[-] {2}{3}/{4}[-]{5}번 참가하기";
	public static string ACHIEVEMENT_SUB_TITLE_RUNNING_21	= "{0}프라우 토벌전[-] {2}{3}/{4}[-]{5}번 참가하기";
	public static string ACHIEVEMENT_SUB_TITLE_RUNNING_22	= "{0}레비아탄 토벌전[-] {2}{3}/{4}[-]{5}번 참가하기";
	public static string ACHIEVEMENT_SUB_TITLE_RUNNING_23	= "{0}바하무트 토벌전[-] {2}{3}/{4}[-]{5}번 참가하기";
	public static string ACHIEVEMENT_SUB_TITLE_RUNNING_24	= "{0}진영전 누적 공헌도[-] {2}{3}/{4}[-]{5}점 달성";

	//	업적 - 일반
	public static string ACHIEVEMENT_TITLE_NORMAL_01	= "{0}기부천사 Lv.{1}";
	/// <summary>
	/// The general achievement titles follow the same {0} prefix and Lv.{1} layout as the running
	/// titles above.
	/// </summary>
	public static string ACHIEVEMENT_TITLE_NORMAL_02	= "{0}캐릭터 레벨업 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_NORMAL_03	= "{0}캐릭터 합성 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_NORMAL_04	= "{0}소환수 강화 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_NORMAL_05	= "{0}소환수 진화 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_NORMAL_06	= "{0}소환수 마법 변경 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_NORMAL_07	= "{0}타는 펫 레벨업 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_NORMAL_08	= "{0}타는 펫 마스터 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_NORMAL_09	= "{0}룬스톤 마스터 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_NORMAL_10	= "{0}액세서리 파괴자 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_NORMAL_11	= "{0}위대한 탐험가 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_NORMAL_12	= "{0}정령왕 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_NORMAL_13	= "{0}화석 마스터 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_NORMAL_14	= "{0}웨폰 마스터 Lv.{1}";
	public static string ACHIEVEMENT_TITLE_NORMAL_15	= "{0}고대병기 마스터 Lv.{1}";
	public static string ACHIEVEMENT_SUB_TITLE_NORMAL_01	= "{0}친구에게 신발[-] {1}{2}/{3}[-]{4}번 보내기";
	public static string ACHIEVEMENT_SUB_TITLE_NORMAL_02	= "{0}캐릭터 레벨업[-] {1}{2}/{3}[-]{4}번 하기";
	public static string ACHIEVEMENT_SUB_TITLE_NORMAL_03	= "{0}캐릭터 합성[-] {1}{2}/{3}[-]{4}번 하기";
	public static string ACHIEVEMENT_SUB_TITLE_NORMAL_04	= "{0}소환수 강화[-] {1}{2}/{3}[-]{4}번 하기";
	public static string ACHIEVEMENT_SUB_TITLE_NORMAL_05	= "{0}소환수 진화[-] {1}{2}/{3}[-]{4}번 하기";
	public static string ACHIEVEMENT_SUB_TITLE_NORMAL_06	= "{0}소환수 마법 변경[-] {1}{2}/{3}[-]{4}번 하기";
	/// <summary>
	/// The level thresholds written in these subtitles (25, 50, 40, 7, 10, 5) are literal text and
	/// are not passed in.
	/// </summary>
	public static string ACHIEVEMENT_SUB_TITLE_NORMAL_07	= "{0}25레벨 타는 펫[-] {1}{2}/{3}[-]{4}마리 보유";
	public static string ACHIEVEMENT_SUB_TITLE_NORMAL_08	= "{0}50레벨 타는 펫[-] {1}{2}/{3}[-]{4}마리 보유";
	public static string ACHIEVEMENT_SUB_TITLE_NORMAL_09	= "{0}40레벨 룬스톤[-] {1}{2}/{3}[-]{4}개 보유";
	public static string ACHIEVEMENT_SUB_TITLE_NORMAL_10	= "{0}액세서리 분해[-] {1}{2}/{3}[-]{4}번 하기";
	public static string ACHIEVEMENT_SUB_TITLE_NORMAL_11	= "{0}탐험[-] {1}{2}/{3}[-]{4}번 하기";
	public static string ACHIEVEMENT_SUB_TITLE_NORMAL_12	= "{0}7레벨 정령[-] {1}{2}/{3}[-]{4}마리 보유";
	public static string ACHIEVEMENT_SUB_TITLE_NORMAL_13	= "{0}10레벨 화석[-] {1}{2}/{3}[-]{4}개 보유";
	public static string ACHIEVEMENT_SUB_TITLE_NORMAL_14	= "{0}5레벨 A급 마법무기[-] {1}{2}/{3}[-]{4}종류 보유";
	public static string ACHIEVEMENT_SUB_TITLE_NORMAL_15	= "{0}5레벨 A급 고대병기[-] {1}{2}/{3}[-]{4}종류 보유";
	/// <summary>
	/// The three difficulty words match the difficulty names in the POPUP_CLEAR_ADVENTURE_ texts.
	/// </summary>
	public static string ACHIEVEMENT_LEVEL_1	= "쉬움";
	public static string ACHIEVEMENT_LEVEL_2	= "보통";
	public static string ACHIEVEMENT_LEVEL_3	= "어려움";
	/// <summary>
	/// Both notes begin with the reference mark and take no arguments.
	/// </summary>
	public static string ACHIEVEMENT_COMMENT_1	= "※ 컬렉션을 완성하고 특별한 보상을 받으세요.";
	public static string ACHIEVEMENT_COMMENT_2	= "※ 업적을 완료하면 업적 레벨이 올라갑니다";

	//	등급
	public static string[] SHOES_GRADE = new string[] { "레전드", "플래티넘", "마스터", "골드", "실버", "브론즈" };

    // 던전상자
    public static	string CHEST_LEGENDARY = "레전드";
    /// <summary>
    /// The CHEST_ grade words repeat four of the SHOES_GRADE entries as separate copies, so
    /// changing one set does not change the other.
    /// </summary>
    public static	string CHEST_GOLD = "골드";
    public static	string CHEST_SILVER = "실버";
    public static	string CHEST_BRONZE = "브론즈";
    /// <summary>
    /// The generic name for a dungeon chest, without a grade.
    /// </summary>
    public static	string CHEST = "던전상자";

	/// <summary>
	/// Returns the instance recorded by Awake. Before any Awake it returns null, and with several
	/// TextDatas components the one that woke last wins.
	/// </summary>
	public static TextDatas GetInstance() {
		return _instance;
	}

	/// <summary>
	/// Runs before Start, so other scripts can reach the instance in their own Start even though
	/// its dictionaries may not be filled yet.
	/// </summary>
	void Awake() {
		_instance = this;
	}

	/// <summary>
	/// Passes string.Empty as the gift-ruby value, and the four-argument overload skips empty
	/// values, so any {giftruby} token stays in the text.
	/// </summary>
	public string GetTextFromServer(string type_p, string from_p, string to_p) {
		return GetTextFromServer(type_p, from_p, to_p, string.Empty);
	}

	//	서버 텍스트의 {from}, {to}, {giftruby}를 치환
	public string GetTextFromServer(string type_p, string from_p, string to_p, string giftruby_p) {
		// Looks the key up in textDataFromSever. This class only reads that dictionary and never
		// fills it, so it has to be assigned before the call or TryGetValue throws
		// NullReferenceException; a null type_p throws ArgumentNullException.
		string text = string.Empty;
		// On a miss, TryGetValue overwrites text with the default value, so an unknown key returns
		// null, not the empty string set just above.
		if (textDataFromSever.TryGetValue(type_p, out text)) {
			// A null or empty argument leaves its token in the text untouched instead of erasing
			// it.
			if (!string.IsNullOrEmpty(from_p)) {
				// The replacements run in order, so a from_p value that contains {to} is itself
				// replaced next. With from "{to}" and to "B", the text "{from}" ends up as "B".
				text = text.Replace("{from}", from_p);
			}
			if (!string.IsNullOrEmpty(to_p)) {
				text = text.Replace("{to}", to_p);
			}
			if (!string.IsNullOrEmpty(giftruby_p)) {
				text = text.Replace("{giftruby}", giftruby_p);
			}
		}
		// Returns the substituted server text, null for an unknown key, or the raw text when every
		// argument is empty.
		return text;
	}

	/// <summary>
	/// Calls SetLanguage, which fills the statics and dictionaries, at Start rather than Awake;
	/// readers must therefore run after this component's Start.
	/// </summary>
	void Start() {
		SetLanguage(Application.systemLanguage);
	}

	/// <summary>
	/// Overwrites the text fields with fresh values, and creates a new object for each dictionary
	/// and array it assigns. A second call replaces those objects, so references taken earlier keep
	/// the old contents.
	/// </summary>
	void SetLanguage(SystemLanguage lang) {
		//	로딩
		START_GAME_LOAD = "게임을 시작하는 중 ...";
		// Both resource-loading labels hold the same text.
		LOADING = "까악~ 로딩중이야~";
		LOADING_RESOURCE = "윈드러너들을 모으는 중";
		CHECKVERSION_RESOURCE = "윈드러너들을 모으는 중";
		// {0} is the error code, placed after a line break.
		ERROR_RESOURCEDOWN_RESTART = "리소스를 다운 받는 중 에러가 발생했습니다.\n에러코드 : {0}\n게임을 재시작 합니다.";

		// LEVEL, SCORE, NUM and STAGE_NUM wrap a single {0} in a unit word. NUM_REWARD puts {0} on
		// its own line above the completion word.
		LEVEL = "레벨 {0}!!";
		SCORE = "{0}점";
		NUM = "{0}개";
		NUM_REWARD = "{0}\n획득완료";
		STAGE_NUM = "{0}판";
		SHOES_MAX = "MAX";

		//	종료관련
		APPLICATION_CLOSE = "게임을 종료 하시겠습니까?";
		GOTITLE = "타이틀로 돌아갑니다.";
		LOGOUT_COMPLETE = "로그아웃 되었습니다.";
		DROPOUT_COMPLETE = "정상적으로 탈퇴처리 되었습니다.";

		// The escaped quotes surround {0}, so the recipient's name is shown in double quotes.
		GIFT_SEND = "\"{0}\"님께\n루비 선물하기";

		//	상점 및 아이템 텍스트용 단어
		GOLD = "루비";
		// MONEY gets the word for gold here, while GOLD on the line above gets the word for ruby.
		MONEY = "골드";
		LIFE = "신발";
		CP = "CP";
		POWDER = "마법의가루";
		REST = "잠시 휴식 중";

		TOCOMPLETE_RUNESTONE = "탐험완료까지\n{0}";
		TOCOMPLETE_HYBRIDIZATION = "부화까지\n{0}";
		COMPLETE_EXPLORE = "탐험완료";
		COMPLETE_HYBRID = "부화완료";

		DONT_EQUIP_POWERSTONE = "강화석은 장착할 수 없습니다.";
		DONT_EQUIP_SUPERSTONE = "고급강화석은 장착할 수 없습니다.";
		DONT_EQUIP_ALREADYEQUIPPED = "이미 장착되어 있는 룬스톤입니다.\n장착 해제를 먼저 해주세요.";
		DONT_REINFORCEMENT_FULLLEVEL = "더 이상 강화할 수 없습니다.";
		POPUP_LACK_MAGICPOWDER = "마법의 가루가 부족합니다.\n탐험에서 획득 할 수 있습니다.";
		// Takes the material name in {0}. The evolution level 26 in the text is literal.
		LEVELUP_MATERIAL = "[FFE648]{0} 레벨업 재료[-]\n진화 26레벨부터\n레벨업 시에 사용됩니다.";
		LEVELUP_ENOUGH = "[FFE648]{0}[-]\n이미 진화 50레벨이\n가능한 수만큼 획득하셨습니다.";
		GET_THIS = "{0} 획득!";
		GET_MONEY = "{0} 골드 획득!";
		LEVEL_INFO_INHYBRID_DETAILINFO_NORMAL = "일반 Lv.{0} 획득 점수/골드 {1}%";
		LEVEL_INFO_INHYBRID_DETAILINFO_EVOLUTION = "진화 Lv.{0} 획득 점수/골드 {1}%";
		RUNESTONE_NORMAL = "일반룬스톤";
		RUNESTONE_PREMIUM = "고급룬스톤";

		//	보유 개수
		RUNESTONE_TOTALNUM = "룬스톤 보유 개수 : [00ffc6]{0}/100개[-]";
		// Concatenation turns the int 100 into its text, so this yields "...{0}/100개[-]", the same
		// shape as the other held-count patterns, with {0} still the only slot.
		ACCESSORY_TOTALNUM = "액세서리 보유 개수 : [00ffc6]{0}/" + 100 + "개[-]";
		FOSSIL_TOTALNUM = "화석 보유 개수 : [00ffc6]{0}/{1}개[-]";
		MAGIC_TOTALNUM = "마법무기 보유 개수 : [00ffc6]{0}/100개[-]";
		ANCIENT_TOTALNUM = "고대병기 보유 개수 : [00ffc6]{0}/100개[-]";
		RUNESTONE_COLLECTTOTALNUM = "룬스톤 수집: [00ffc6]{0}/{1}개[-]";
		ACCESSORY_COLLECTTOTALNUM = "액세서리 수집: [00ffc6]{0}/{1}개[-]";
		FOSSIL_COLLECTOTALNUM = "화석 수집: [00ffc6]{0}/{1}개[-]";
		MAGIC_COLLECTOTALNUM = "마법무기 수집: [00ffc6]{0}/{1}개[-]";
		ANCIENT_COLLECTOTALNUM = "고대병기 수집: [00ffc6]{0}/{1}개[-]";

		//	교배 재료
		HYBRID_CHAR_MATERIAL_SKYLION = "그리핀 X 펜리르";
		// Each value names the two ride pets bred together, written as "A X B".
		HYBRID_CHAR_MATERIAL_AXEBEAK = "그리핀 X 파우니";
		HYBRID_CHAR_MATERIAL_SMILODON = "유니콘 X 펜리르";
		HYBRID_CHAR_MATERIAL_ELK = "유니콘 X 파우니";
		HYBRID_CHAR_MATERIAL_MANTICORE = "페가수스 X 하늘사자";
		HYBRID_CHAR_MATERIAL_HIPPOGRIFF = "페가수스 X 엑스비크";
		HYBRID_CHAR_MATERIAL_HELLDOG = "페가수스 X 스밀로돈";
		HYBRID_CHAR_MATERIAL_GOOMIHO = "페가수스 X 엘크 ";
		HYBRID_CHAR_MATERIAL_BLACKDRAGON = "드래곤 X 하늘사자";
		HYBRID_CHAR_MATERIAL_BLUEDRAGON = "드래곤 X 엑스비크";
		HYBRID_CHAR_MATERIAL_BONEDRAGON = "드래곤 X 스밀로돈";
		HYBRID_CHAR_MATERIAL_GREENDRAGON = "드래곤 X 엘크";
		// The GRIFFIN3 and GOOMIHO3 entries hold the same grade-only pair.
		HYBRID_CHAR_MATERIAL_GRIFFIN3 = "S등급 X S등급";
		HYBRID_CHAR_MATERIAL_GOOMIHO3 = "S등급 X S등급";
		HYBRID_NOT_ENOUGH_RIDE = "[{0}] 타는 펫을,\n\n보유하고 있어야 교배가 가능합니다.";
		HYBRID_USE_RUBY_ONCE = "교배하기\n1회 사용 {0}루비";
		HYBRID_USE_GOLD_ONCE = "교배하기\n1회 사용 {0}골드";

		//	결제
		PURCHASE_SUCCESS = "루비 {0}개가\n성공적으로 결제되었습니다.";
		PURCHASE_FAIL = "결제가 실패하였거나,\n취소되었습니다.";
		PURCHASE_GIFT = "‘{0}’님께 루비 N개를\n카카오톡 메시지와 함께 선물하셨습니다.";

		//	스타터팩
		STARTPACK_PRICE = "{0} 으로 구매하기";
		STARTPACK_A_NAME = "릴리 + 백호 세트";
		STARTPACK_B_NAME = "각성클로이 + 드래곤 세트";
		// {0} is a remaining-time string shown in an orange tag.
		STARTPACK_TIME_LABEL = "스타터팩은 [ff905f]{0}[-] 후에 판매 종료 됩니다.";
		DAY_UNIT = "일";
		HOUR_UNIT = "시간";
		MIN_UNIT = "분";
		NEST_NORMAL = "일반 부화실";
		NEST_PRIMIUM = "프리미엄 부화실";

		TUTORIAL_WELCOME = "어서와~ 윈드러너는 처음이지?\n먼저 연습부터 해볼까?";
		TUTORIAL_ISCANCEL = "튜토리얼을 종료하고\n메인화면으로 이동하겠습니까?";

		//	아이템
		ITEM_NAME_0 = "스타트 대시";
		// Distances and durations in these descriptions are literal text, so they do not follow
		// any gameplay value.
		ITEM_INFO_0 = "시작과 동시에400m 하늘 비행";
		ITEM_NAME_1 = "방어막";
		ITEM_INFO_1 = "각종 방해로부터 1번 방어";
		ITEM_NAME_2 = "라스트스퍼트";
		ITEM_INFO_2 = "최후의 순간에3초간 하늘비행";
		ITEM_NAME_3 = "릴레이";
		ITEM_INFO_3 = "다른 캐릭터로 이어달리기";
		ITEM_NAME_4 = "소환서";
		ITEM_INFO_4 = "날개별을 먹는\n소환수를 소환";
		ITEM_NAME_5 = "고급 소환서";
		ITEM_INFO_5 = "레어, 슈퍼레어, 레전드 중\n랜덤으로 소환";
		ITEM_NAME_6 = "행운의 물약";
		ITEM_INFO_6 = "다양한 효과 중에 1개가 적용";
		ITEM_NAME_7 = "루비구입";
		ITEM_INFO_7 = "루비구입";
		ITEM_NAME_8 = "최고급 소환서";
		ITEM_INFO_8 = "슈퍼레어, 레전드, 슈퍼레전드 중\n랜덤으로 소환";

		//	진영전 아이템
		ITEM_C_NAME_1 = "마법의 방어막";
		// The faction item descriptions state the boss damage of 500 as literal text.
		ITEM_C_INFO_1 = "방어막 1개 추가.\n모든 방어막이 깨질 때마다 폭탄효과가 발동하고\n보스에게 500의 패해를 준다.";
		ITEM_C_NAME_2 = "슈퍼 릴레이";
		ITEM_C_INFO_2 = "다른 캐릭터로 이어달리기.\n릴레이 캐릭터에 방어막 1개 추가.";
		ITEM_C_NAME_3 = "필사의 라스트스퍼트";
		ITEM_C_INFO_3 = "최후의 순간에 보스에게 500의 피해를 주며\n5초간 하늘비행.";
		ITEM_C_NAME_4 = "신비한 부활";
		ITEM_C_INFO_4 = "부활 1개추가.\n모든 부활 시 보스에게 500의 피해를 준다.";
		ITEM_C_NAME_5 = "진영전 티켓";
		ITEM_C_INFO_5 = "진영전에 참가하기 위해 필요한 티켓.\n토벌전을 1회 참가 할 때 마다 1장 씩 소모된다.";

		//	어드벤처 아이템
		ITEM_ADVEN_NAME_0 = "부활";
		ITEM_ADVEN_INFO_0 = "부활 1회 추가";
		ITEM_ADVEN_NAME_1 = "슈퍼릴레이";
		ITEM_ADVEN_INFO_1 = "릴레이와 릴레이시 부활 1회 추가";
		ITEM_ADVEN_NAME_3 = "점수 증가";
		ITEM_ADVEN_INFO_3 = "클래스 점수 10% 증가";

		//	프리미엄 아이템
		ITEM_PREMIUM_NAME_0 = "고급소환서";
		// Premium descriptions list the possible grades in the text itself, so a change to the
		// drop pool also needs the text edited.
		ITEM_PREMIUM_INFO_0 = "레어, 슈퍼레어, 레전드, 슈퍼레전드 중\n랜덤으로 소환";
		ITEM_PREMIUM_NAME_1 = "고급소환서 x10";
		ITEM_PREMIUM_INFO_1 = "레어, 슈퍼레어, 레전드, 슈퍼레전드 중\n랜덤으로 10마리 소환";
		ITEM_PREMIUM_NAME_2 = "최고급 소환서";
		ITEM_PREMIUM_INFO_2 = "슈퍼레전드, 매지컬 중 랜덤으로 소환";
		ITEM_PREMIUM_NAME_3 = "★스페셜 팩★";
		ITEM_PREMIUM_INFO_3 = "매지컬 1마리+슈퍼레전드 4마리 소환";
		ITEM_PREMIUM_NAME_4 = "룬스톤";
		ITEM_PREMIUM_INFO_4 = "C~B등급 룬스톤, 강화석 중\n랜덤으로 1개 획득";
		ITEM_PREMIUM_NAME_5 = "고급 룬스톤";
		ITEM_PREMIUM_INFO_5 = "A급 룬스톤, 고급강화석 중\n랜덤으로 1개 획득";
		ITEM_PREMIUM_NAME_6 = "레전드 성공률 2배";
		ITEM_PREMIUM_INFO_6 = "슈퍼레어 합성 시 성공 확률 2배 증가\n실패 시 레전드 포인트 2배 (1회 사용)";
		ITEM_PREMIUM_NAME_7 = "B급 타는 펫";
		ITEM_PREMIUM_INFO_7 = "보유하지 않은 B급 타는 펫 중\n랜덤으로 1마리 획득";
		ITEM_PREMIUM_NAME_8 = "S급 타는 펫";
		ITEM_PREMIUM_INFO_8 = "보유하지 않은 S급 타는 펫 중\n랜덤으로 1마리 획득";
		ITEM_PREMIUM_NAME_9 = "최고급 소환서";
		ITEM_PREMIUM_INFO_9 = "슈퍼레어, 레전드, 슈퍼레전드 중\n랜덤으로 소환";
		ITEM_ALL = "아이템 4종세트";

		//	룬스톤 조합 캐릭터
		INFO_RUNESTONE_CHARACTER = new Dictionary<string, string>();
		// RSTD and RSTE map to the same character pair, so two different families show the same
		// combo text.
		INFO_RUNESTONE_CHARACTER["RSTA"] = "스텔라, 크리스";
		INFO_RUNESTONE_CHARACTER["RSTB"] = "레오, 릴리, 데이지, 모니카";
		INFO_RUNESTONE_CHARACTER["RSTC"] = "카일리, 데이지";
		INFO_RUNESTONE_CHARACTER["RSTD"] = "루크, 스칼렛";
		INFO_RUNESTONE_CHARACTER["RSTE"] = "루크, 스칼렛";
		INFO_RUNESTONE_CHARACTER["RSTF"] = "클로이, 산타클로이";

		//	캐릭터, 스킬, 타는 펫 이름
		CHAR_NAMES = new Dictionary<string, string>() {
			{ "CHAR1", "클로이" },
			{ "CHAR2", "스텔라" },
			{ "CHAR3", "레오" },
			{ "CHAR4", "카일리" },
			{ "CHAR5", "루크" },
			{ "CHAR12", "싸이" },
			{ "CHAR13", "산다라" },
			{ "CHAR14", "GD" },
			{ "CHAR6", "스칼렛" },
			{ "CHAR7", "릴리" },
			{ "CHAR11", "데이지" },
			{ "CHAR8", "크리스" },
			{ "CHAR9", "산타클로이" },
			{ "CHAR21", "한복카일리" },
			{ "CHAR22", "화랑레오" },
			{ "CHAR23", "신사루크" },
			{ "CHAR24", "비키니스텔라" },
			{ "CHAR25", "뱀파이어릴리" },
			{ "CHAR26", "보안관크리스" },
			{ "CHAR27", "학생스칼렛" },
			{ "CHAR28", "기사클로이" },
			{ "CHAR30", "도적카일리" },
			{ "CHAR29", "전사레오" },
			{ "CHAR31", "마법사스텔라" },
			{ "CHAR32", "격투가루크" },
			{ "CHAR33", "정령사릴리" },
			{ "CHAR34", "사냥꾼크리스" },
			{ "CHAR35", "사제스칼렛" },
			{ "CHAR36", "여우클로이" },
			{ "CHAR37", "사자레오" },
			{ "CHAR38", "흑표범카일리" },
			{ "CHAR39", "너구리스텔라" },
			{ "CHAR40", "반달곰루크" },
			{ "CHAR41", "토끼릴리" },
			{ "CHAR42", "독수리크리스" },
			{ "CHAR43", "양스칼렛" },
			{ "CHAR44", "회사원클로이" },
			{ "CHAR45", "탐정레오" },
			{ "CHAR46", "형사카일리" },
			{ "CHAR47", "화가스텔라" },
			{ "CHAR48", "요리사루크" },
			{ "CHAR49", "메이드릴리" },
			{ "CHAR50", "파일럿크리스" },
			{ "CHAR51", "간호사스칼렛" },
			{ "CHAR52", "할로윈클로이" },
			{ "CHAR53", "산타레오" },
			{ "CHAR54", "설날카일리" },
			{ "CHAR55", "알프스스텔라" },
			{ "CHAR56", "킬트루크" },
			{ "CHAR57", "치파오릴리" },
			{ "CHAR58", "인디언크리스" },
			{ "CHAR59", "기모노스칼렛" },
			{ "CHAR93", "레벨업 카드" },
			{ "CHAR92", "레벨업 카드" },
			{ "CHAR91", "레벨업 카드" },
			{ "CHAR103", string.Empty },
			{ "CHAR102", string.Empty },
			{ "CHAR101", string.Empty },
			{ "SKILL1", "부활" },
			{ "SKILL2", "방어막" },
			{ "SKILL3", "날개 별풍선" },
			{ "SKILL4", "거대 전설의 별" },
			{ "SKILL5", "특수 간판" },
			{ "SKILL6", "전설 하늘비행" },
			{ "SKILL7", "스페셜 피버" },
			{ "SKILL8", "거대 자석" },
			{ "SKILL9", "드래곤 방어막" },
			{ "SKILL10", "캔디 스프링" },
			{ "SKILL11", "파이어별" },
			{ "CHAR15", "모니카" },
			{ "RIDE1", "펜리르" },
			{ "RIDE3", "그리핀" },
			{ "RIDE2", "유니콘" },
			{ "RIDE4", "백호" },
			{ "RIDE5", "파우니" },
			{ "RIDE6", "드래곤" },
			{ "RIDE7", "페가수스" },
			{ "RIDE8", "하늘사자" },
			{ "RIDE9", "엑스비크" },
			{ "RIDE10", "스밀로돈" },
			{ "RIDE11", "엘크" },
			{ "RIDE12", "맨티코어" },
			{ "RIDE13", "히포그리프" },
			{ "RIDE14", "지옥개" },
			{ "RIDE15", "구미호" },
			{ "RIDE16", "블랙드래곤" },
			{ "RIDE17", "블루드래곤" },
			{ "RIDE18", "본드래곤" },
			{ "RIDE19", "그린드래곤" },
			{ "RIDE20", "별빛루돌프" },
			{ "RIDE21", "달빛루돌프" },
			{ "RIDE24", "각성그리핀" },
			{ "RIDE25", "각성구미호" },
			{ "RIDE26", "산양" },
			{ "RIDE27", "구름양" },
			{ "RIDE29", "피닉스" },
			{ "RIDE28", "바스테트" },
			{ "RIDE30", "달빛부엉이" },
			{ "RIDE31", "그림자표범" },
			{ "RIDE32", "금빛군마" },
			{ "RIDE33", "황금비룡" },
			{ "RIDE34", "불꽃그리즐리" },
			{ "RIDE35", "화염사자" },
			{ "RIDE37", "구름거북이" },
			{ "RIDE36", "은하수너구리" }
		};

		//	캐릭터, 타는 펫 능력 설명
		CHAR_INFOS = new Dictionary<string, string>() {
			{ "CHAR1", "보물 수집가" },
			{ "CHAR2", "보물 추적자\n몬스터, 방해물 점수 2배" },
			{ "CHAR3", "미지의 탐험가\n별 보너스 점수 5배" },
			{ "CHAR4", "비밀의 보물 사냥꾼\n스타트 대시 300m\n피버타임 점수 3배" },
			{ "CHAR5", "보물 도굴꾼\n스타트 대시 300m\n하늘비행 시 획득점수 3배" },
			{ "CHAR12", "국제 가수\n스타트 대시 300m\n별 보너스 점수 7배" },
			{ "CHAR13", "2NE1\n스타트 대시 300m\n무적거인 시 획득점수 2배" },
			{ "CHAR14", "빅뱅\n스타트 대시 300m\n몬스터, 방해물 점수 5배" },
			{ "CHAR6", "스타트 대시 300m\n스타트 대시 시 점수 4배\n아이템 효과 동안 점수 2배" },
			{ "CHAR7", "스타트 대시 300m\n별 보너스 점수 10배\n아이템획득시 5초간 큰별" },
			{ "CHAR11", "스타트 대시 300m\n스타트 대시 점수 4배\n점프 시 날개호박 생성\n매직피버타임 발생(일정확률)" },
			{ "CHAR8", "스타트 대시 400m\n몬스터, 방해물 점수 16배\n 황금 몬스터 발생확률 증가 " },
			{ "CHAR15", "스타트대시 400m\n모든 날개별이 해골별로 변환\n날개별 점수 +100%\n추가 해골별 생성 15%" },
			{ "RIDE1", "1번 부활" },
			{ "RIDE3", "1초간 활강" },
			{ "RIDE2", "3단 점프" },
			{ "RIDE4", "획득 골드 2배" },
			{ "RIDE5", "기본 방어막 3개(메인장착)" },
			{ "RIDE6", "20초마다 무적 브레스 생성\n(방어막 보존)" },
			{ "RIDE7", "1초간 활강\n파이어볼 면역\n(파이어볼 파괴 시 날개별 생성)" },
			{ "RIDE8", "1초간 활강\n1번 부활(메인장착)" },
			{ "RIDE9", "1초간 활강\n기본 방어막 3개(메인장착)" },
			{ "RIDE10", "3단 점프\n1번 부활(메인장착)" },
			{ "RIDE11", "3단 점프\n기본 방어막 3개(메인장착)" },
			{ "RIDE12", "1초간 활강\n1번 부활(메인장착)\n파이어볼 면역\n(파이어볼 파괴 시 날개별 생성)" },
			{ "RIDE13", "1초간 활강\n기본 방어막 3개(메인장착)\n파이어볼 면역\n(파이어볼 파괴 시 날개별 생성)" },
			{ "RIDE14", "3단 점프\n1번 부활(메인장착)\n파이어볼 면역\n(파이어볼 파괴 시 날개별 생성)" },
			{ "RIDE15", "3단 점프\n기본 방어막 3개(메인장착)\n파이어볼 면역\n(파이어볼 파괴 시 날개별 생성)" },
			{ "RIDE16", "1초간 활강\n1번 부활(메인장착)\n20초마다 무적 브레스 생성" },
			{ "RIDE17", "1초간 활강\n기본 방어막 3개(메인장착)\n20초마다 무적 브레스 생성" },
			{ "RIDE18", "3단 점프\n1번 부활(메인장착)\n20초마다 무적 브레스 생성" },
			{ "RIDE19", "3단 점프\n기본 방어막 3개(메인장착)\n20초마다 무적 브레스 생성" },
			{ "RIDE20", "1초간 활강\n기본 방어막 3개(메인장착)\n30초마다 아이템(무작위) 사용" },
			{ "RIDE21", "3단 점프\n기본 방어막 3개(메인장착)\n30초마다 아이템(무작위) 사용" },
			{ "RIDE24", "1초간 활강\n4번 부활(메인장착)\n25초마다 아이템(무작위) 사용\n부활 시 3초간 하늘비행" },
			{ "RIDE25", "3단 점프\n4번 부활(메인장착)\n25초마다 아이템(무작위) 사용\n부활 시 3초간 하늘비행" },
			{ "RIDE26", "3단 점프\n4번 부활(메인장착)\n거리 간판 차면 하늘비행 2초,\n전용 방어막 1개 생성(중첩불가)" },
			{ "RIDE27", "1초간 활강\n4번 부활(메인장착)\n거리 간판 차면 하늘비행 2초,\n전용 방어막 1개 생성(중첩불가)" },
			{ "RIDE28", "3단 점프 / 4번 부활(메인장착)\n부활 시 5초간 하늘비행\n20초마다 포효 사용 가능\n및 15초간 획득 점수 +300%" },
			{ "RIDE29", "1초간 활강 / 4번 부활(메인장착)\n부활 시 5초간 하늘비행\n20초마다 포효 사용 가능\n및 15초간 획득 점수 +300%" },
			{ "RIDE30", "1초간 활강 / 4번 부활(메인장착)\n부활 시 5초간 하늘비행\n30초마다 10초간 그림자질주로\n장애물 통과,속도상승,점수 +4배" },
			{ "RIDE31", "3단 점프 / 4번 부활(메인장착)\n부활 시 5초간 하늘비행\n30초마다 10초간 그림자질주로\n장애물 통과,속도상승,점수 +4배" },
			{ "RIDE33", "1초간 활강 / 4번 부활(메인장착)\n20초마다 금빛 방어막 생성\n금빛 방어막 효과동안 점수 +2배\n금빛 방어막이 깨지면 폭탄효과" },
			{ "RIDE32", "3단 점프 / 4번 부활(메인장착)\n20초마다 금빛 방어막 생성\n금빛 방어막 효과동안 점수 +2배\n금빛 방어막이 깨지면 폭탄효과" },
			{ "RIDE34", "3단 점프 / 4번 부활(메인장착)\n파이어볼 면역\n(파이어볼 파괴 시 날개별 생성)\n파이어볼 점수 +50%" },
			{ "RIDE35", "1초간 활강 / 4번 부활(메인장착)\n파이어볼 면역\n(파이어볼 파괴 시 날개별 생성)\n파이어볼 점수 +50%" },
			{ "RIDE36", "3단 점프 / 4번 부활(메인장착)\n20초마다 별보호막 생성 및\n효과동안 날개별 점수 +90점\n아이템획득시 소환수거대화 20초" },
			{ "RIDE37", "1초간 활강 / 4번 부활(메인장착)\n20초마다 별보호막 생성 및\n효과동안 날개별 점수 +90점\n아이템획득시 소환수거대화 20초" }
		};

		//	타는 펫, 레벨업 카드 설명
		CHAR_TEXTS = new Dictionary<string, string>() {
			{ "RIDE1", "저승과 이어져 있다는 '망자의 길목'을 지키는 것으로 알려진 전설 속의 늑대. 펜리르는 신의 명령으로 저승으로 가야 하는 영혼이 이탈하는 것을 막거나 살아 있는 자들이 함부로 저승으로 들어갈 수 없도록 지키는 임무를 맡고 있다. 단순한 문지기라고 생각할 수도 있지만, 자신의 능력을 이용해 간혹 자신을 다루는 자가 위급한 상황에 빠지면 죽음을 향해 가던 영혼을 물고 와 되살려주기도 한다고. " },
			{ "RIDE3", "'고대인의 신전'에서 고대보물을 지키고 있던 전설의 동물. 사자와 독수리가 섞인 신비한 외형을 하고 있다. 모험 중이던 레오가 발견하고 사로잡아 왕국에 진상하였다. 처음 그리핀을 사로잡을 때에는 고생이 막심했다는데 막상 고대의 보물을 옮기기 시작하자 순순히 왕국의 보물창고까지 따라 왔다고 한다.\n독수리처럼 크고 넓은 날개를 가지고 있어 비행, 활강에 특화되어 있다." },
			{ "RIDE2", "이마에 거대한 원뿔이 달린 전설 속의 말. 원래는 무지개 숲 요정 여왕의 애마였다고 한다. 릴리가 무지개 숲의 보물을 찾기 위해 인간 세계로 나온 뒤 스칼렛 일행에게 도움을 받은 사실을 알게 된 요정 여왕이 감사의 표시로 왕국에 선물하였다. 바람을 타고 달릴 수 있어, 보통의 말보다 훨씬 빠르게 높이 멀리 달릴 수 있다고. 아름다운 외형에 반한 스칼렛이 특히 아끼는 펫이다." },
			{ "RIDE4", "진화하면 온 몸의 털이 금빛으로 변하는 호랑이. 소문에는 오백 년에 한 번 볼까 말까한 희귀한 호랑이라고 하지만, 그 정도까지는 아니다. 다만, 다른 호랑이에 비해 외모가 눈에 띄고, 용맹함이 남달라 사람들에게 귀한 대접을 받고 있다. 유독 튼튼하고 굵은 뼈대를 갖고 있어 달리는 속도 또한 발군이다. 여간해서는 마주치기 쉽지 않은 백호이기에  먼 옛날부터 행운의 상징으로 알려져 있다." },
			{ "RIDE5", "초원의 신이라 알려진 판(Pan)의 애완 동물이었다고 알려져 있다. 평소 수줍음이 많아 인간과의 교류를 잘 하지 않던 판의 애완 동물이어서 그런지 파우니 역시 낯은 가리지만 온순한 편이다. 낮은 언덕 산 중턱에서 여유로이 풀을 뜯고 있던 파우니를 여행가 크루아즈가 발견하여 사로잡았는데 워낙 온순한 성격 인지라 파우니를 잡을 때 필요했던 건 신선한 목초 더미 하나 뿐이었다고 한다." },
			{ "RIDE6", "'대지의 심장'이라는 보물을 가슴에 지닌 신비의 생물. 이것을 손에 넣기 위해 모험 중이던 크루저 조합장 베로스는 드래곤이 뿜어내는 파이어 브레스가 죽음과 부활 두 가지 모두를 가져다 줄 수 있다는 사실을 알게 된 후 사투 끝에 사로잡는데 성공했다고 한다.\n크루저 내에서 입지가 높은 이들에게 마치 성물처럼 내려오는 크루저의 또 다른  상징이다." },
			{ "RIDE7", "전설 속의 몬스터 메두사의 목에서 흘러나온 피에서 태어났다고 알려진 전설 속의 동물. 여러 영웅들의 무용담에서 심심치 않게 등장하는 페가수스는 신으로부터 그 공로를 인정 받아 밤 하늘을 수호하는 별이 될 수 있었다. 하지만 영웅들과의 모험을 사랑했던 페가수스는 하늘에서 지상을 내려다 보다가 함께 모험을 하고 싶은 영웅이 나타나면 다시금 지상으로 내려와 그와 함께 모험을 즐긴다고 한다." },
			{ "RIDE8", "산양의 뿔과 독수리의 날개를 가진 기이한 외형을 가진 사자. 흉포해 보이는 외모와 달리 활기차고 친근한 성격에 온순하기까지 하다. 하늘 사자는 거대한 날개를 사용해 창공을 거닐다가 '마음에 드는 무언가'를 발견하면 낚아채어 함께 비행을 즐기는 장난기까지 갖추고 있다.\n겁이 없고 비행을 즐기는 하늘 사자의 활강 실력을 한번 경험해 본 자들은 다른 펫은 찾지도 않는다고 한다." },
			{ "RIDE9", "윈드러너 세계에서는 흔히 찾아볼 수 있는 거대 새.\n온순하고 사람을 잘 따르기 때문에 보통은 운송 수단으로 많이 사용된다. 하지만, 일부 특별한 엑스 비크들은 운송 수단 이상의 능력을 발휘하여 영웅들의 탈 것으로도 애용된다. 길고 잘 빠진 다리로 재빨리 달리는 모습이 생각 외로 귀여운 데다 종종 보여주는 예상 외의 활강 실력은 위기 상황에서 큰 빛을 발하기도 한다." },
			{ "RIDE10", "거대한 엄니를 지닌 검치호. 먼 옛날 멸종된 것으로 알려졌었지만 어느 날 갑자기 북쪽 얼음 산에서 모습을 드러내었다. 점프 한 번에 집채 만한 바위도 뛰어넘는다는 소문이 과장이라는 주장이 무색하게 스밀로돈은 그 어떤 동물보다 멀리, 높이 점프할 수 있다. 다만 긴 시간 동안 북쪽 얼음 산에서 은둔한 채 살았었기에 영웅의 탈 것으로 함께 하기에는 약간의 노력이 필요하다." },
			{ "RIDE11", "숲 정령의 곁을 지키며 숲의 안전과 평화를 수호한다고 알려진 사슴. 대지와 숲의 기운을 이용해 자신을 보호하거나 위기로부터 벗어나는 능력이 뛰어나다. 숲 정령과 함께 자연을 수호하는 파수꾼이기에 보통은 마주치기 쉽지 않지만, 숲을 떠나 모험을 즐기는 요정들과 함께 종종 바깥 세상으로 나오기도 한다." },
			{ "RIDE12", "전갈 꼬리와 박쥐 날개를 가진 기괴한 외형의 사자. 그 어떤 몬스터보다 난폭하기 때문에 마주치는 것조차 꺼려지는 경우가 많았다.\n하지만 맨티코어의 뛰어난 능력을 알고 있던 크리스는 자신이 가진 맨티코어에 대한 모든 지식을 기록하여 왕국에 기증하였다.\n왕국은 그것을 바탕으로 맨티코어를 영웅들의 탈 것으로 훈련 시킬 수 있었다고." },
			{ "RIDE13", "말과 독수리의 외형이 섞인 신비의 동물. 대륙 중심부 깊은 동굴 속에서 잠자고 있던 것을 한 여행자가 발견하여 세상에 알려지게 되었다. 말과 그리핀 사이에서 태어난 것으로 알려진 이 신비한 동물은 스스로를 방어하는 막을 생성해 낼 수 있는 능력을 가지고 있어 위험한 여행을 하는 모험가들에게 훌륭한 동반자가 되어 준다." },
			{ "RIDE14", "펜리르와 함께 '망자의 길목'을 지키던 또 다른 파수꾼. 망자의 성향에 따라 갈라진 길목 중에서 지옥 앞을 지키고 있다. 죽음과 항상 가까이 있기에 급할 때는 죽음의 손길도 피할 수 있는 능력을 지니고 있다.\n이 난폭하고 매서운 지옥의 파수꾼을 자신의 펫으로 삼은 뒤 제대로 길들이지 못하면 언젠가 자신도 모르는 사이에 지옥문 앞에 다다라 있을 지 모를 일이다." },
			{ "RIDE15", "꼬리가 아홉 개 달린 희귀한 여우. 인간을 사랑하고 기회만 주어진다면 인간이 되고 싶어한다. 구미호들의 세계에서는 인간과 깊은 교감을 맺으면 언젠가 인간이 될 수 있다고 알려져 있기 때문에 인간들과 교류하는 것에 매우 적극적이다. \n날렵하고 재빠른 움직임으로 함께 하는 영웅들을 수 차례 위기에서 구해내기도 하며 그들은 오늘도 인간이 되기 위해 영웅들과 함께 모험을 즐기고 있다." },
			{ "RIDE16", "죽음의 신이 세상에 나타날 때 함께 한다고 알려진 전설적인 용. 온 몸을 뒤덮은 검은 비늘 뿐 아니라 숨을 내쉴 때마다 느껴지는 죽음의 향기는 어지간히 담이 큰 영웅들도 긴장하게 만든다. 죽음과 항상 맞닿아 있기에 보는 이들에게는 공포의 대상이지만, 블랙드래곤은 함께 하는 영웅과의 신뢰와 교감을 중시하기 때문에 그와 한 번 인연을 맺으면 가장 믿음직한 동료를 얻는 셈이 된다." },
			{ "RIDE17", "언젠가 선장 파블이 이끄는 어선 가루다가 동쪽 바다에서 조우하면서 세상에 모습을 드러낸 전설 속의 드래곤. 바다 신의 분신이라는 소문도 있고, 지상에서 살던 드래곤이 천적을 피해 바다로 도망쳤다는 소문도 있지만 진실은 알 수 없다. 다만 그들은 물의 힘을 다룰 줄 알고 그것을 이용해 자신을 보호할 수 있는 한편, 거대한 날개를 이용해 거침없이 창공을 누비며 활강을 하는 것도 가능하다." },
			{ "RIDE18", "거대한 지하의 용 무덤에서 살아돌아온 드래곤. 죽음을 맞이한 지 오래되었기 때문에 살점 없이 뼈만 남아 있다. 단단한 용 비늘도 두꺼운 용 가죽도 남아 있지 않지만 거대한 날개와 무쇠처럼 단단한 뼈는 그대로 남아 드래곤의 위용을 그대로 지키고 있다. \n단점이라면, 살점 없이 뼈만 남은 관계로 승차감이 다른 탈 것에 비해 현저히 떨어진다는 것 정도..?" },
			{ "RIDE19", "만병통치약의 재료로 알려진 그린 드래곤의 발톱을 훔치려던 루크가 우연찮게 사로잡게 된 드래곤. 처음에는 잠자던 그린드래곤의 발톱만 몰래 자르려 했지만 잠에서 깨어 끊임없이 파이어 브레스를 토해내는 통에 어쩔 수 없이 격전 끝에 사로잡게 되었다고. \n몸에 지니고 있는 대지의 힘을 이용해 자신은 물론, 탑승자까지도 안전하게 지켜내는 능력을 가지고 있다." },
			{ "RIDE20", "매해 크리스마스가 되면, 산타 할아버지의 썰매를 이끌고 전 세계를 누비는 순록. 어두운 밤 하늘을 밝히며 썰매를 끌어야 하기에 산타 할아버지는 이 순록의 뿔에 반짝이는 별들을 달아 주었다. \n원래는 코가 너무 밝아 놀림감이 되었던 루돌프였지만 산타 할아버지의 배려 깊은 선물로 모든 순록들에게 선망의 대상이 되었다고." },
			{ "RIDE21", "매해 크리스마스가 되면, 산타 할아버지의 썰매를 이끌고 전 세계를 누비는 순록. 어두운 밤 하늘을 밝히며 썰매를 끌어야 하기에 산타 할아버지는 이 순록의 뿔을 반짝이는 달처럼 바꾸어 주었다. \n붉게 빛나는 코 만큼이나 빛을 내는 달빛 루돌프의 뿔은 마치 별처럼 아름답게 반짝인다." },
			{ "RIDE24", "긴 시간 전문적인 펫 트레이닝을 통해 각성한 그리핀. 크고 강한 날개를 이용해 그 어떤 펫보다 빨리 비행 및 활강을 할 수 있으며, 고대인의 비술을 이용해 자신의 주인이 죽음에 이르는 것을 막아주기까지 한다.\n 무지막지한 위험에 노출되어 있는 모험가들에게 있어 각성 그리핀은 든든한 여행의 동지이자 생존을 위한 보험이기도 하다." },
			{ "RIDE25", "인간과의 교감을 통해 보다 강한 존재로 각성을 한 구미호는 조금만 더 노력을 하면 그토록 원하는 인간으로 다시 태어날 수 있다.\n하지만 교감 상대인 영웅이 목숨을 잃을 경우, 긴 시간의 노력이 물거품이 될 수도 있기에 위기 상황에서 어떤 펫보다 강한 위력을 발휘한다. 만약 모험을 준비 중이라면 가장 먼저 맞이해야 하는 동료는 각성 구미호라는 말이 괜히 있는 게 아니라고." },
			{ "RIDE26", "험준하고 높은 산악 지대에서 종종 출몰하는 동물.\u00A0수직에 가까운 산등성이를 마치 날듯이 뛰어다닐 만큼 힘이 넘친다.\n산에 살던 야생동물이기에 길들이기가 쉽지는 않다지만 포획과 길들이기가 끝나면 모험을 나가는데 있어 가장 좋은 친구가 되어준다고.\n다만 타고난 성질이 강하고 거칠기 때문에 포획하는 것부터가 힘든 쉬운 듯 쉽지 않은 대상이 바로 산양이다." },
			{ "RIDE27", "하늘의 솜털 구름을 직접 만질 수 있다면 이런 느낌일까?\n폭신폭신하고 부드러운 새하얀 털로 온 몸을 감싸고 있는 구름양은 모양새 만큼이나 온화하고 친근한 성격을 갖고 있다.\n귀여운 외모 덕에 인기가 많지만 무엇보다 마음을 나눈 대상을 위해서라면 무엇이든 희생하기 때문에 많은 모험가들이 여행의 동무로 구름양을 선택한다고 한다." },
			{ "RIDE28", "풍요와 다산의 상징이자 때로는 흉포한 성격을 가지고 있는 여신이지만, 보통은 그냥 고양이인 척한다.\n어느 날 고양이를 학대하는 인간을 두발 로 쫓아 응징하는 모습을 루크에게 들킨 후 정체를 비밀로 하는 대신 태우고 다닐 것을 계약했다.\n하지만 이미 모든 이들이 그녀의 정체를 알고 있었고 이 사실을 알게 된 그녀는 계약에 묶인 신세를 한탄하며 포효를 내 지를 때가 있다." },
			{ "RIDE29", "영혼불멸이자 매우 신성시되는 전설의 새. 오랜 세월을 살아온 탓에 모든 언어 를 이해한다.\n오래전 보물을 노리고 자신의 영역에 침입한 건방진 인간을 쫓던 중 여러 모 험가를 만나게 되면서 그들의 열정과 순수함에 매료되어 여행에 도움을 주기 시작하였다.\n가끔 오래전 건방진 인간이 내뱉은 말이 떠올라 감정이 폭발하여 포효를 내질러 주변을 깜짝 놀라게 한다." },
			{ "RIDE30", "원래는 왕실 비밀 지령을 전달하는 매우 특별한 전서구였다.\n\n아무도 모르게 어디든 잠입할 수 있으며 맛있는 것을 주는 스칼렛 앞에 너무 빈번 하게 나타나 먹이를 받아먹고 쑥쑥 크기 시작했다. \n\n덩치는 크지만 뛰는 속도가 나는 속도만 큼 빠르며 이제는 전서구 아닌 모험가들 을 태우며 다닌다." },
			{ "RIDE31", "왕실 고서에 따르면 그림자 표범은 소문 으로만 존재하며 본 사람은 없다고 기록 되어 있다. 어느 날, 스칼렛은 크리스에 게 표범에 관해 물어보았고 뜻밖에 대답 을 듣게 되었다.\n\n\"이 표범은 매우 빠르고 높게 점프하며 그림자에 몸을 감춰 잘 볼 수 없습니다.\"\n\n\"이 약을 눈에 바르면 지금 저의 옆에 있는 표범을 볼 수 있을 것입니다." },
			{ "RIDE32", "왕실 보물 중의 하나인 황금 마구를 장착하고 있는 군마. 그 어떤 말보다도 강인하며 용감하다. 과거 전쟁에서 큰 활약을 하고 왕국이 승리 한 후에는 왕실 앞뜰에서 평화로운 나날을 보내고 있었으나 드래곤과의 싸움이 시작되면서 다시 전투에 투입되었다. 황금 마구의 힘을 이용해 자신과 탑승자를 보호한다." },
			{ "RIDE33", "머나먼 동쪽 나라에서 사람들을 지켜주던 수호룡.인자하고 온화한 성격으로 사람들의 존경을 받고 있다. 서쪽 나라에 드래곤이라는 자신과 비슷한 종족이 있다는 것을 알게 된 후 그들을 만나러 왔다가 모험가들을 공격하는 난폭한 드래곤들을 보게되고, 모험가들을 난폭한 드래곤들에게서 지켜주기로 결심한다." },
			{ "RIDE34", "화염 사자와 함께 타오르는 대지를 지키고 있는 2마리의 영물 중 하나. 사나워 보이는 외모를 가지고 있지만 싸움을 싫어하고 평화를 사랑한다. 뜨거운 것을 좋아해서 취미가 타오르는 대지의 용암에서 목욕 하는 것이라고... 난폭한 드래곤들이 타오르는 대지를 침범하자 용사들을 도와 드래곤들과 싸우기로 결심한다." },
			{ "RIDE35", "불꽃 그리즐리와 함께 타오르는 대지를 지키고 있는 2마리의 영물 중 하나. 용맹하고 정의감이 강하다. 나서기를 싫어하는 불꽃 그리즐리 덕에 타오르는 대지에 사는 동물들의 실질적인 리더 역할을 하고 있다. 멋지게 뻗어있는 불꽃 모양의 갈기는 화염 사자의 트레이드 마크. 타오르는 대지의 동물들을 보호하기 위해 난폭한 드래곤들과의 싸움을 시작한다." },
			{ "RIDE37", "구름 속에서 유유자적 살아 온 천년 묵은 거북이. 세상에서 가장 빠른 거북이로 알려져 있지만 오랜 세월 구름 속에서 유유자적하게 살아온 탓인지 욕심이 없고 느긋함이 몸에 베어버렸다. 구름 속에서 세상을 관찰하는 것이 유일한 취미. 최근에는 다크 콜렉터를 쫓는 모험가들을 보는 재미로 살아가고 있던 중, 드래곤들의 공격에 곤경에 처한 모험가들을 보게 되고, 천년 만에 구름 밖으로 나가보기로 결심한다." },
			{ "RIDE36", "은하수에서 태어났다고 전해지는 신비한 너구리. 별빛의 기운을 이용해 자신을 보호한다. 평소에 별빛의 기운으로 자신을 감싸 다른 이들의 눈을 피하기 때문에 마주치기가 쉽지 않지만 별이 빛나는 숲을 탐험하던 카일리에 의해 우연히 발견되었다. 인간과의 교류가 많지 않던 탓에 낯을 많이 가리고 경계심이 많아 친해지기가 힘들지만, 일단 친해지고 나면 누구보다도 든든한 동료가 된다." },
			{ "CHAR91", "오? 오! 오오~ 오오오~\n이것은 캐릭터 레벨업 카드!!!\n\n※주의: S등급 캐릭터 카드에만 사용 가능합니다." },
			{ "CHAR92", "오? 오! 오오~ 오오오~\n이것은 캐릭터 레벨업 카드!!!\n\n※주의: S+등급 캐릭터 카드에만 사용 가능합니다." },
			{ "CHAR93", "오? 오! 오오~ 오오오~\n이것은 캐릭터 레벨업 카드!!!\n\n※주의: SS등급 캐릭터 카드에만 사용 가능합니다." }
		};

		//	팝업
		POPUP_WELCOME_TUTORIAL = "[FFC82B]윈드러너 세계에 오신 것을 환영합니다.\n달리는 방법에 대해서 알려드릴까요?\n\n[-][EFCD8D][더보기] 창의 [튜토리얼하기]를 통해\n언제든지 다시 확인할 수 있습니다.[-]";
		// POPUP_BUY_CHARACTER_CONTENT puts the character name in quotes as {0}.
		POPUP_BUY_CHARACTER_TITLE = "캐릭터 구매";
		POPUP_BUY_CHARACTER_CONTENT = "\"{0}\"를 구매 하시겠습니까?";
		POPUP_CANT_COMPOSE_CHARACTER_BY_LEVEL = "합성은 Lv.5일 때만 가능합니다.\n\n동일한 등급의 Lv.5 카드 2장으로\n상위 등급의 카드 1장을 얻을수 있습니다.";
		POPUP_HAVE_NOT_COMPOSE_MATERIAL_CHARACTER = "합성할 동일 등급의 Lv.5 카드가 없습니다.";
		POPUP_HAVE_COMPOSE_MATERIAL_CHARACTER = "합성할 Lv.5 재료카드 1장을 선택해주세요.";
		// Both limit messages take the card cap as {0}; everything else in them is fixed.
		POPUP_LIMIT_HAVE_CHARACTER = "캐릭터 카드 보유 한도 {0}장을\n초과하여 캐릭터 티켓을 사용할 수 없습니다.\n\n캐릭터 레벨업, 합성, 판매 기능을\n이용하여 보유 수량을 줄여주세요.";
		POPUP_LIMIT_ADVENTURE_CHARACTER = "캐릭터 카드 보유 한도 {0}장을\n초과하여 탐험을 진행할 수 없습니다.\n\n캐릭터 레벨업, 합성, 판매 기능을\n이용하여 보유 수량을 줄여주세요.";
		POPUP_BUY_VEHICLE_TITLE = "타는 펫 구매";
		POPUP_BUY_VEHICLE_CONTENT = "\"{0}\" 구매 하시겠습니까?";
		// Takes three values: {0} is the daily try limit and {1}/{2} are used and total tries. For
		// example, 3, 1, 3 prints the limit 3 and then (1/3).
		POPUP_RIDE_EXPERIENCE = "[체험하기]를 통해 기록한 점수는\n랭킹에 반영되지 않습니다.\n\n[체험하기]는 하루 {0}번까지 가능합니다.\n({1}/{2})";
		// {0} is the level, {1} the pet name and {2} the ruby price, in that order.
		POPUP_RIDE_EXPERIENCE_BUY = "[레벨 {0} {1}] 구입하시겠습니까?\n가격 : 루비 {2}개";
		POPUP_BUY_GOLD_TITLE = "루비가 부족해요";
		POPUP_BUY_GOLD_CONTENT = "루비 구입창으로 이동하시겠습니까?";
		POPUP_BUY_GOLD_CONFORM_CONTENT = "루비 {0}개를 구입하시겠습니까?\n결제창으로 이동합니다.";
		POPUP_PLAY_CHAMP = "푸짐한 신규유저 특별보상과 함께\n챔피언십으로 RUNRUN!!";
		POPUP_BUY_STARTPACK_CONFORM_CONTENT = "[baff0f]'{0}'[-]를 구입하시겠습니까?\n결제창으로 이동합니다.";
		POPUP_BUY_MONEY_TITLE = "골드가 부족해요";
		POPUP_BUY_MONEY_CONTENT = "골드 구매창으로 이동하시겠습니까?";
		POPUP_BUY_MONEY_CONFORM_CONTENT = "[{0}] 구입하시겠습니까?\n가격 : 루비 {1}개";
		POPUP_BUY_SHOES_TITLE = "신발이 부족해요";
		POPUP_BUY_SHOES_CONTENT = "신발 구매창으로 이동하시겠습니까?";
		POPUP_BUY_SHOES_CONFORM_CONTENT = "[신발 {0}개] 구입하시겠습니까?\n가격 : 루비 {1}개";
		POPUP_BUY_TICKET_TITLE = "티켓이 부족해요";
		POPUP_BUY_TICKET_CONTENT = "티켓 구매창으로 이동하시겠습니까?";
		POPUP_BUY_TICKET_CONFORM_CONTENT = "티켓 {0}개를 구입하시겠습니까?\n가격 : 루비 {1}개";
		// The three special-purchase titles differ only in the final unit word, which is count,
		// won or dollar. {1} and {2} are the currency name and the amount.
		POPUP_BUY_SPECIAL_TITLE = "{0}을 구입하시겠습니까?\n가격 : {1} {2}개";
		POPUP_BUY_SPECIAL_TITLE_WON = "{0}을 구입하시겠습니까?\n가격 : {1} {2}원";
		POPUP_BUY_SPECIAL_TITLE_DOLLAR = "{0}을 구입하시겠습니까?\n가격 : {1} {2}달러";
		POPUP_BUY_NOTENOUGH_CP_TITLE = "메시지";
		POPUP_BUY_NOTENOUGH_CP = "챔피언십 포인트(CP)가 부족합니다.";
		POPUP_BUY_PETSLOT = "\"소환수 슬롯\"을 구매하시겠습니까?\n가격 : {0}루비";
		// The first-purchase text writes the 50% discount as literal text, while
		// POPUP_BUY_LUCKYPOTION takes the discount as {0} and the gold price as {1}.
		POPUP_BUY_LUCKYPOTION_FIRST = "“행운의 물약”\n다양한 효과 중에 1개가 적용됩니다.\n\n행운의 물약 재구매시에는 가격이\n50%할인되고 이전에 물약 효과는\n사라집니다.\n\n가격: {0} 골드";
		POPUP_BUY_LUCKYPOTION = "행운의 물약 재구매시에는 가격이 {0}%할인되고 이전에 물약 효과는 사라집니다.\n\n{1}골드에 재구매 하시겠습니까?";
		POPUP_CPSHOP_CP_CONTENT = "CP가 부족하여\n구입 할 수 없습니다.";
		POPUP_RUNESTONE_CP_CONTENT = "CP가 부족하여 탐험을 진행할 수 없습니다.\n챔피언십에서 좋은 결과 있기를 바랍니다.";
		POPUP_RUNESTONE_CP_CONTENT_UNLOCK = "CP가 부족하여 탐험지역을 해제 할 수 없습니다.\n챔피언십에서 좋은 결과 있기를 바랍니다.";
		POPUP_RUNESTONE_ENCHANT_MAX_NUM = "재료 룬스톤은 {0}개 까지만 선택이 가능합니다.";
		POPUP_RUNESTONE_ENCHANT_MAX_LEVEL = "레벨업 최대치에 충분한 재료가 선택되었습니다.";
		POPUP_RUNESTONE_ACC_CONTENT = "액세서리 보유 한도가 초과되어\n탐험을 진행할 수 없습니다.\n\n액세서리 분해를 이용하여\n필요없는 액세서리를 분해해주세요.";
		// Confirm takes the item name and the powder yield; the finish text adds the new powder
		// total as {2}.
		POPUP_CONFIRM_DECOMPOSE_ACCESSORY = "[{0}]을 마법의 가루로 분해하시겠습니까?\n\n획득 마법의 가루 : {1}개";
		POPUP_FINISH_DECOMPOSE_ACCESSORY = "[{0}]을 분해하여 \n마법의 가루 {1}개를 획득하였습니다.\n\n 총 마법의 가루 보유 : {2}개";
		POPUP_SELL_RUNE_STONE = "{0}골드에 {1}을 판매하시겠습니까?";
		POPUP_BUY_EVENTGOODS = "{0}로 해당 상품을 구매하시겠습니까?";
		POPUP_BUY_ITEM_FORMONEY = "\"{0}\" 구매 하시겠습니까?\n가격 : {1}골드";
		POPUP_BUY_ITEM_FORGOLD = "\"{0}\" 구매 하시겠습니까?\n가격 : {1}루비";
		// {1} and {2} are printed with no space between them, so the caller's values must read
		// correctly side by side.
		POPUP_BUY_RUNESTONEZONE_UNLOCK = "[{0}]을 해제 하시겠습니까?\n가격 : {1}{2}";
		POPUP_BUY_RUNESTONEZONE_COMPLETE = "탐험을 즉시 완료하시겠습니까?\n가격 : {0}루비";
		POPUP_BUY_HYBRIDIZATION_COMPLETE = "부화를 즉시 완료하시겠습니까?\n가격 : {0}루비";
		POPUP_REWARD_GETITEM = "{0} 아이템을 획득했습니다.";
		POPUP_REWARD_GETMONEY = "골드를 획득했습니다.";
		POPUP_REWARD_GETGOLD = "루비를 획득했습니다.";
		POPUP_REWARD_GETLIFE = "신발을 획득했습니다.";
		POPUP_REWARD_GETPET = "소환수를 소환하였습니다.";
		POPUP_PET_COMPLETE = "{0}종 모두를 소환하였습니다.";
		POPUP_RUNESTONEZONE_COMPLETE = "\"{0}\"을 획득하였습니다.";

		//	시스템 정보, 문의
		POPUP_SYSTEMINFO = "카카오회원번호 : {0}\n현재버전 : {1}\n권장버전 : {2}";
		// Begins with \n so that it can be appended after POPUP_SYSTEMINFO.
		POPUP_SYSTEMINFO2 = "\n게임문의 : {0}";
		POPUP_SYSTEM_ROOTUSER = "루팅이 감지되었습니다.\n루팅 유저는 일부 게임옵션에\n제한이 걸릴 수 있습니다.";
		POPUP_MAIL = "support@game.example";
		// {0} appears inside the parentheses of the mail subject.
		POPUP_MAIL_SUBJECT = "게임문의( {0} )";
		POPUP_MAIL_CONTENT = "앱ID : {0}\n";

		//	진화
		POPUP_EVOLUTION_INFO = "[37DCE2]진화는 현재상태에서 추가 레벨업을 할 수 있습니다.\n[FFD632]레벨 업 시 기본보다 더 많은 골드가 필요하며,\n획득 점수/획득 골드가 2%씩, 총 75%까지 증가시킬 수 있습니다.[-]";
		// {0} is the ruby cost of evolving; POPUP_EVOLUTION_INTRODUCE writes its level 25 as
		// literal text.
		POPUP_EVOLUTION_CONFORM = "루비 {0}개를 소모하여\n진화하시겠습니까?";
		POPUP_EVOLUTION_INTRODUCE = "[FFECBB]25레벨[-]이 되면 [501A8D]진화[-]가능";

		//	친구
		POPUP_INVITE = "{0}님을 초대하시면\n신발 1개와 우정점수 5점이 증가합니다.\n초대 메시지를 보내시겠습니까?";
		// The friendship point amounts in these invite and gift texts are literal numbers.
		POPUP_INVITE_PANEL = "'{0}'님을\n게임에 초대합니다.";
		POPUP_SEND_SHOES = "{0}님에게 신발을 선물하면\n우정점수 3점이 증가합니다.\n메시지와 함께 신발을 보내시겠습니까?";
		POPUP_LOGOUT = "로그아웃 하시겠습니까?";
		POPUP_DROPOUT = "탈퇴하시면,\n신발, 골드, 루비, 계정정보가\n모두 삭제되며, 24시간 동안 재가입\n하실 수 없습니다.\n정말 삭제하시겠습니까?";
		POPUP_RANKUP = "순위가 {0}단계 상승하였습니다.";
		POPUP_SEND_WIN = "{0}님께 자랑하면\n우정점수 5점이 증가합니다.\n메시지를 보내시겠습니까?";
		POPUP_BLOCK_SHOES = "더 이상 신발을 받지\n않도록 설정하시겠습니까?";
		POPUP_UNBLOCK_SHOES = "앞으로 신발을 받을 수\n있도록 설정하시겠습니까?";
		POPUP_BLOCK_TICKET = "더 이상 티켓을 받지\n않도록 설정하시겠습니까?";
		POPUP_UNBLOCK_TICKET = "앞으로 티켓을 받을 수\n있도록 설정하시겠습니까?";
		// The guest limit of five plays a day is literal text.
		POPUP_GUEST_MAX = "게스트 플레이는 하루에\n5번만 할 수 있습니다.";
		POPUP_RESTART_APP = "너무 오래 켜놓아서 재시작합니다.";
		POPUP_FORCEEND_APP = "너무 오래 켜놓아서 종료합니다.";
		POPUP_RESTART_APP_CHANGE_LANG = "언어가 변경되어 다시 시작합니다.";
		POPUP_FINISH_SEND_ERROR_AND_RESEND = "전송에 실패했습니다.\n다시 전송을 시도합니다.\n너무 시간이 지체되면 데이터가 사라집니다.";

		//	어드벤처
		POPUP_ADVENTURE_NOT_CHAR_SETTING = "캐릭터가 장착되지 않았습니다.\n던전에 도전할 캐릭터를 선택해 주세요.";
		POPUP_ADVENTURE_NOT_CHAR = "캐릭터가 장착되지 않아\n달릴 수 없습니다.\n\n던전세팅에서\n캐릭터를 장착 해 주세요.";
		// {0} takes one of the item-type words below (_CHAR to _ANCIENT) and {1} one of the action
		// words (_SELL to _ETC). For example, passing POPUP_ADVENTURE_ALERT_EQUIP_PET and
		// POPUP_ADVENTURE_ALERT_EQUIP_SELL names the pet and the sale action.
		POPUP_ADVENTURE_ALERT_EQUIP = "어드벤처 던전에 장착 중인\n{0} 입니다.\n\n{1} 시 해당 어드벤처 던전의\n세팅이 변경됩니다.";
		POPUP_ADVENTURE_ALERT_EQUIP_CHAR = "캐릭터";
		POPUP_ADVENTURE_ALERT_EQUIP_PET = "소환수";
		POPUP_ADVENTURE_ALERT_EQUIP_RUNE = "룬스톤";
		POPUP_ADVENTURE_ALERT_EQUIP_ACC = "액세서리";
		POPUP_ADVENTURE_ALERT_EQUIP_MAGIC = "마법무기";
		POPUP_ADVENTURE_ALERT_EQUIP_ANCIENT = "고대병기";
		POPUP_ADVENTURE_ALERT_EQUIP_SELL = "판매";
		POPUP_ADVENTURE_ALERT_EQUIP_COMBINE = "합성";
		POPUP_ADVENTURE_ALERT_EQUIP_REVOLUTION = "진화";
		POPUP_ADVENTURE_ALERT_EQUIP_CRASH = "분해";
		POPUP_ADVENTURE_ALERT_EQUIP_EXTRACT = "추출";
		POPUP_ADVENTURE_ALERT_EQUIP_ETC = "재료로 사용";
		// The easy and normal clear texts point to the next difficulty; the hard one ends without
		// a pointer.
		POPUP_CLEAR_ADVENTURE_EASY = "쉬움 난이도를 클리어 하였습니다.\n 보통 난이도에서 더 높은 점수에 도전하세요.";
		POPUP_CLEAR_ADVENTURE_NORMAL = "보통 난이도를 클리어 하였습니다.\n 어려움 난이도에서 더 높은 점수에 도전하세요.";
		POPUP_CLEAR_ADVENTURE_HARD = "어려움 난이도를 클리어 하였습니다.";
		POPUP_MISSION_TITLE = "오늘의 미션";

		//	이벤트
		POPUP_EVENT_BUTTON = "이벤트 당첨 여부를\n확인하러 가시겠습니까?";
		// Event notices take no arguments; the windbell and songpyeon texts are parallel pairs.
		POPUP_EVENT_BUTTON_NONE = "진행중인 이벤트가 없습니다.";
		POPUP_EVENT_DISTANCE_REWARD_STEP = "앗, 앞에 선물을 받지 않으셨어요!\n\n선물은 순서대로 받아주세요!";
		POPUP_EVENT_WINDBELL_COMM = "※ 이벤트 기간이 종료되면 모아놓은\n윈드벨은 모두 사라집니다.";
		POPUP_EVENT_SONGPYEON_COMM = "※ 이벤트 기간이 종료되면 모아놓은\n송편은 모두 사라집니다.";
		POPUP_EVENT_WINDBELL_COMM1 = "지금까지 모은 윈드벨";
		POPUP_EVENT_SONGPYEON_COMM1 = "지금까지 모은 송편";

		//	신발 받기
		POPUP_MESSAGE_RECEIVE_ALL = "친구들이 보낸 신발을 개별로\n받으면 친구에게 자동으로 신발을\n보낼 수 있습니다.\n모두 받으시겠습니까?";
		// Each of these shoe-receipt texts takes the friend's name in quotes as {0}.
		POPUP_MESSAGE_RECEIVE_ONE = "'{0}'님이 보내신 신발을 받고\n답례로 신발1개를 보내겠습니까?";
		POPUP_MESSAGE_RECEIVE_SEND_SUCCESS = "'{0}'님에게도\n신발을 보냈습니다.";
		POPUP_MESSAGE_RECEIVE_SEND_FAIL = "'{0}'님에게는 이미 신발을 보내셨기\n때문에 신발만 받았습니다.";
		POPUP_MESSAGE_RECEIVE_SEND_CANT = "'{0}'님은 수신거부 상태입니다.";

		//	멀티플레이 티켓 받기
		POPUP_MULTI_MESSAGE_RECEIVE_ALL = "친구들이 보낸 티켓을 개별로\n받으면 친구에게 자동으로 티켓을\n보낼 수 있습니다.\n모두 받으시겠습니까?";
		POPUP_MULTI_MESSAGE_RECEIVE_ONE = "'{0}'님이 보내신 티켓을 받고\n답례로 티켓1개를 보내겠습니까?";
		POPUP_MULTI_MESSAGE_RECEIVE_SEND_SUCCESS = "'{0}'님에게도\n티켓을 보냈습니다.";
		POPUP_MULTI_MESSAGE_RECEIVE_SEND_FAIL = "'{0}'님에게는 이미 티켓을 보내셨기\n때문에 티켓만 받았습니다.";
		POPUP_MULTI_MESSAGE_RECEIVE_SEND_CANT = "'{0}'님은 수신거부 상태입니다.";

		// Both take the price in {0}; the GOLD-named field shows rubies and the MONEY-named field
		// shows gold.
		POPUP_HYBRID_USE_PRIMIUM_GOLD = "교배 후 고급 부화실을 사용하시겠습니까?\n\n가격 : {0}루비";
		POPUP_HYBRID_USE_PRIMIUM_MONEY = "교배 후 고급 부화실을 사용하시겠습니까?\n\n가격 : {0}골드";
		POPUP_NOTSET_RELEAY = "장착 중인 릴레이 캐릭터가 없어\n사용이 불가능합니다.\n\n릴레이 캐릭터를 장착하시겠습니까?";
		// {0} is the pack name in a tag and quotes; the text says it can be bought only once.
		POPUP_STARTPACK_DONT_BUY = "[baff0f]'{0}'[-]를 이미 구매하셨군요? \n 이 상품은 1회만 구매 가능합니다.";

		INFO_MAXLEVEL = "최상의 컨디션";
		INFO_RANK = "{0}위";
		INFO_WR_GROUPING = "그룹 생성 중";
		// RESULT_SCORE is a bare {0}, so formatting it only turns the argument into text.
		RESULT_SCORE = "{0}";
		RESULT_DISTANCE = "{0}m";

		//	시간
		TIME_DIGITAL = "{0:D2}:{1:D2}:{2:D2}";
		// Unlike TIME_DIGITAL, these patterns use plain slots, so any numeric type formats without
		// error.
		TIME_DAY_HOUR_MIN = "{0}일 {1}시간 {2}분";
		TIME_HOUR_MIN_SEC = "{0}시간 {1}분 {2}초";
		TIME_HOUR_MIN = "{0}시간 {1}분";
		TIME_MIN_SEC = "{0}분 {1}초";
		TIME_MIN = "{0}분";
		TIME_SEC = "{0}초";
		// One-character unit words for compact time displays, with no slots.
		TIME_SHOTTEXT_DAY = "일";
		TIME_SHOTTEXT_HOUR = "시";
		TIME_SHOTTEXT_MIN = "분";
		TIME_SHOTTEXT_SEC = "초";

		// The 10-person steps and the 40-person cap are literal text.
		POPUP_AWAKE = "휴식중인 \"{0}\"님에게\n함께 달리자는 메시지를\n카카오톡으로 보내시겠습니까?\n\n10명단위로 40명까지 추가 선물을\n 받을 수 있습니다.";
		POPUP_UNBLOCK_ALERT = "카카오톡 연결된 앱 관리에서 먼저 수신 허용을 해주세요.";
		POPUP_GUEST_ALERT = "Guest로그인을 하면 일부기능이 제한되며\n게임진행 내용이 저장되지 않습니다.";

		//	정보창
		SHOP_MYINFO_LEVEL = "Lv.{0}";
		// {0} is the bonus percentage, shown after an opened colour tag that is never closed.
		SHOP_MYINFO_EXTRAPERCENT = "획득 점수/골드 [FFC82B]+{0}%";

		//	릴레이 규칙
		NOTICE_RELAY_RULE = "릴레이는 캐릭터를 2명 이상\n보유하고 있어야 합니다.";

		//	미션리스트 
		MISSION_TITLE_TYPE0 = "점수 달성하기";
		// Each mission body takes the target amount as {0}.
		MISSION_CONTENT_TYPE0 = "{0}점을 달성하라";
		MISSION_TITLE_TYPE1 = "거리 달성하기";
		MISSION_CONTENT_TYPE1 = "{0}m를 달성하라";
		MISSION_TITLE_TYPE2 = "몬스터 밟기";
		MISSION_CONTENT_TYPE2 = "{0}마리 몬스터를 밟아라";
		MISSION_TITLE_TYPE3 = "보너스 점수 획득";
		MISSION_CONTENT_TYPE3 = "{0}번 별보너스를 획득하라";
		MISSION_TITLE_TYPE4 = "날개 별 먹기";
		MISSION_CONTENT_TYPE4 = "{0}개의 날개 별을 먹어라";

		//	완료 리스트 - 완료/갱신 안내
		ADVANCEDMISSION_COMPLETE_DAILY = "일일 미션은 매일 오전 12시에 갱신됩니다. 갱신 시 이전 미션 보상은 받을 수 없습니다.";
		// The reset times in these mission notices are literal text.
		ADVANCEDMISSION_COMPLETE_WEEKLY = "주간 미션은 매주 월요일 오전 12시에 갱신됩니다. 갱신 시 이전 미션 보상은 받을 수 없습니다.";
		ADVANCEDMISSION_COMPLETE_MONTHLY = "월간 미션은 매월 1일 오전 12시에 갱신됩니다. 갱신 시 이전 미션 보상은 받을 수 없습니다.";
		ADVANCEDMISSION_NEXT_DAY_MISSION = "미션 리스트가 갱신되었습니다.";
		ADVANCEDMISSION_NEXT_DAY_EVENT = "이벤트 미션 보상은 이벤트 기간 동안에만 받을 수 있습니다";

		//	미션카드 - 달성률
		MISSION_PERCENTAGE = "달성률 100%";

		//	소환수 스킬 설명
		INFO_PET_LAND = "*달리면서 ";
		// Both prefixes end with a space so that an effect text can follow them directly.
		INFO_PET_SKY = "*날면서 ";
		INFO_FEVER_BONUS = "*피버게이지 획득량 {0}% 증가";
		INFO_SKULL_BONUS = "*해골별 점수 {0}점 증가";
		INFO_CLASS_BONUS = "*보유효과:클래스점수 {0}%증가(동일소환수중복불가)";
		INFO_STAR_BONUS_MULTIPLE = "*별 보너스 {0}배";
		INFO_PET_WINGCOIN_PERCENT = "*날개별 발생확률 {0}% 증가";
		// Each numbered-2 variant differs from the base variant only in its colour tag.
		INFO_PET_WINGCOIN_MULTIPLE = "먹는 날개별 점수 [3E53BD]{0}배[-]";
		INFO_PET_WINGCOIN_MULTIPLE2 = "먹는 날개별 점수 [82df09]{0}배[-]";
		INFO_PET_BOOSTER = "*하늘비행 아이템 {0}초 증가";
		INFO_PET_BOMB = "*무적거인 아이템 {0}초 증가";
		INFO_PET_BRIDGE = "*구름다리 아이템 {0}초 증가";
		INFO_PET_MAGNET = "*별 자석 아이템 {0}초 증가";
		INFO_PET_MONEYBONUS = "*골드 보너스 [3E53BD]{0}%[-] 증가";
		INFO_PET_DISTANCEBONUS = "*거리점수 [3E53BD]{0}점[-] 증가";
		INFO_PET_MONEYBONUS2 = "*골드 보너스 [82df09]{0}%[-] 증가";
		INFO_PET_DISTANCEBONUS2 = "*거리점수 [82df09]{0}점[-] 증가";
		INFO_PET_FEVERMAGNET = "*피버 타임시 별자석 (일정확률)";
		INFO_PET_REVIVE_LEFTFALL = "*밀려서 죽었을 때 {0}번 부활";
		INFO_PET_REVIVE_DOWNFALL = "*떨어져 죽었을 때 {0}번 부활";
		INFO_PET_STARTDASH = "*스타트 대시 {0}초 추가";
		INFO_PET_LASTSPURT = "*라스트스퍼트 {0}초 추가";
		INFO_PET_GOLDMONSTER_MULTIPLE = "*황금몬스터 확률 {0}배";
		INFO_PET_REVIVENUM = "*무조건 죽었을 때 {0}번 부활";
		INFO_PET_SUPERFEVERPERCENT_MULTIPLE = "*슈퍼피버 확률 {0}배";
		INFO_PET_FEVERTIMEWINGCOINEFFECT_PERCENT = "*피버 타임시 별자석 (높은확률)";
		INFO_PET_ADDSHIELDNUM = "*추가 방어막 {0}개 생성";
		INFO_PET_BOMBITEMPERCENT_MULTIPLE = "*무적거인 아이템 생성확률 증가";
		INFO_PET_BOOSTERITEMPERCENT_MULTIPLE = "*하늘비행 아이템 생성 확률 증가";
		INFO_PET_MAGICFEVER_PERCENT_SET = "*세트효과 매직피버타임 {0}%";
		INFO_PET_BOMBTIME_WHEN_RELAY = "*릴레이 시 무적거인 {0}초";
		INFO_PET_SHIELDNUM_WHEN_RELAY = "*릴레이 시 방어막 {0}개 생성";
		INFO_PET_DISTANCEBONUSPANEL = "*거리 간판 점수 {0}점 증가";
		INFO_PET_RANDOWSTARANDLEGENDSTARSCORE = "*무지개별, 전설의별 점수 +{0}점 증가";
		// {0} is the dungeon name in a tag and {1} the bonus percentage.
		INFO_PET_ADVENTURE_MULTI = "*어드벤처 [ca0069]{0}[-] 던전 클래스 보너스 {1}%";
		INFO_PET_DEFANCE_FIREBALL_TORNADO_BIGSTONE = "*파이어볼, 회오리, 구르는돌 각 {0}회 방어";
		INFO_PET_REVITEWHENRELAY = "*릴레이 시 부활 1개 추가";
		INFO_PET_ITEMBIGCOINTIME = "*큰 별 변환 시간 {0}초 증가";
		INFO_PET_ITEMBIGTIME = "*아이템 획득 시 {0}초간 무적거인";
		INFO_PET_SPECIAL_NONE = "없음";
		// {0} is the generated object's name in quotes and {1} its count.
		INFO_PET_SPECIAL_INFO = "일정 시간마다\n\"{0}\"\n{1}개 생성";

		//	정령 상세내용
		INFO_SEAL = "봉인";

		// The daily cap of 100 is literal, {0} is the current value and {1} is today's remaining
		// points.
		INFO_FRIENDPOINT = "[FFFF00]{0}/100[-] (오늘 획득 가능 점수 {1}점)";
		INFO_WORLDPOINT = "[eec91f]{0}[-]점";
		INFO_TRY = "체험하기에서 획득한 점수는 랭킹에 반영되지 않습니다.";
		INFO_SCORE_CLASSIC = "친구랭킹 : [BE0D0B]{0}[-] 점";
		INFO_SCORE_CHAMP = "챔피언 : [0C6298]{0}[-] 점";

		//	룬스톤
		INFO_RUNESTONE_LEVEL_UNLOCK = "룬스톤 {0}레벨\n보유 시 해제";
		// {0} is the current top runestone level and {1} the level required.
		INFO_RUNESTONE_LEVEL_NOTENOUGH = "현재 룬스톤 최고레벨이 \"{0}\"입니다.\n\n{1}레벨이 되어야 합니다.";
		INFO_RUNESTONE_ABILLITY_MONSTER_SMALL = "소형 몬스터 점수\n{0}% 증가";
		INFO_RUNESTONE_ABILLITY_MONSTER_ALL = "모든 몬스터 점수\n{0}% 증가";
		INFO_RUNESTONE_ABILLITY_HURDLE_ALL = "모든 방해물 점수\n{0}% 증가";
		INFO_RUNESTONE_ABILLITY_SCORE_STAR_NORMAL = "별 점수\n{0}% 증가";
		INFO_RUNESTONE_ABILLITY_SCORE_STAR_WING = "날개별 점수\n{0}% 증가";
		INFO_RUNESTONE_ABILLITY_SCORE_STAR_ALL = "모든 별 점수\n{0}% 증가";
		INFO_RUNESTONE_ABILLITY_SCORE_FEVER_NORMAL = "일반 피버타임 점수\n{0}% 증가";
		INFO_RUNESTONE_ABILLITY_SCORE_FEVER_SUPER = "슈퍼 피버타임 점수\n{0}% 증가";
		INFO_RUNESTONE_ABILLITY_SCORE_FEVER_ALL = "모든 피버타임 점수\n{0}% 증가";
		INFO_RUNESTONE_ABILLITY_SCORE_DASH_LAST = "라스트 스퍼트 점수\n{0}% 증가";
		INFO_RUNESTONE_ABILLITY_SCORE_DASH_START = "스타트 대쉬 점수\n{0}% 증가";
		INFO_RUNESTONE_ABILLITY_SCORE_DASH_ALL = "모든 비행 점수\n{0}% 증가";
		INFO_RUNESTONE_ABILLITY_SCORE_ITEM_MAGNET = "별자석 시 점수\n{0}% 증가";
		INFO_RUNESTONE_ABILLITY_SCORE_ITEM_BIG = "무적거인 시 점수\n{0}% 증가";
		INFO_RUNESTONE_ABILLITY_SCORE_ITEM_ALL = "모든 아이템 시 점수\n{0}% 증가";
		INFO_RUNESTONE_ABILLITY_SCORE_DISTANCE = "거리 점수\n{0}% 증가";
		INFO_RUNESTONE_ABILLITY_SCORE_GETSCORE = "획득 점수\n{0}% 증가";
		INFO_RUNESTONE_ABILLITY_SCORE_TOTAL = "최종 점수\n{0}% 증가";

		// 강화석, 고급강화석 설명
		INFO_POWERSTONE = "강화재료로 사용할 수 있습니다.";
		INFO_SUPERSTONE = "강화재료로 사용할 수 있습니다.";
		INFO_INVALID_TIME_STAGE = "! 해당 기록은 23시가 넘었기 때문에 랭킹 산정에 반영되지 않습니다.";
		INFO_NOT_YET_RANKING_CALC = "! 아직 첫번째 점수 산정이 이루어 지지 않았습니다.";
		// {0} is the character list and {1} the score bonus percentage.
		INFO_RUNESTONE_BONUS_CHARACTER = "조합 : {0}\n룬스톤 점수 +{1}%";
		// {0} and {1} are the rare-item and extra-item chances, in that order.
		INFO_RUNESTONE_GRADE = "고급아이템확률 : {0}%\n추가아이템확률 : {1}%";
		INFO_RUNESTONE_RESULT_RARE = "최종 고급 아이템 확률 : {0}%";
		INFO_RUNESTONE_RESULT_ADD = "최종 추가 아이템 확률 : {0}%";
		INFO_RUNESTONE_SMALL_RARE = "고급:{0}%";
		INFO_RUNESTONE_SMALL_ADD = "추가:{0}%";
		INFO_RUNESTONE_ENCHANT_MATERIAL_MAX = "[71ff67]재료[-]로 사용할 룬스톤을 [71ff67]최대 {0}개[-]까지 선택할 수 있습니다.";

		//	알림
		ALARM_RUNESTONE_TITLE = "탐험완료";
		// {0} is the zone name the exploration returned from.
		ALARM_RUNESTONE_CONTENT = "{0}에서 탐험을 마치고 돌아왔어요.";
		ALARM_ATTANTION_TITLE = "윈드러너가 드리는 선물 ";
		ALARM_NEWATTANTION_CONTENT = "신규유저님은 지금 접속만 하셔도 100루비를 드려요~";
		ALARM_RETURNATTANTION_CONTENT = "복귀유저님은 지금 접속만 하셔도 100루비를 드려요~";
		ALARM_HYBRIDIZATION_TITLE = "부화완료";
		ALARM_HYBRIDIZATION_CONTENT = "교배한 알이 부화되었습니다. 지금 바로 확인하세요!";

		//	레벨업
		LEVELUP_NEXTLEVEL = "다음 레벨";
		// Both next-level lines take a percentage in {0}.
		LEVELUP_NEXT_BONUS_POINT = "획득 점수 +{0}%";
		LEVELUP_NEXT_BONUS_MONEY = "획득 골드 +{0}%";
		CLASS_BONUS = "[eec91f]클래스 보너스 +{0}%[-]";
		LEVELUP_DID_LEVELUP = "[{0}]로 상승하였습니다.";
		LEVELUP_DID_LEVELBONUS = "획득 점수 보너스가 {0}%로 증가하였습니다.";
		LEVELUP_DID_MONEYBONUS = "획득 골드 보너스가 {0}%로 증가하였습니다.";

		//	소환수 등급, 합성
		PET_TYPE_SUPERLEGEND = "슈퍼레전드";
		PET_TYPE_LEGEND = "레전드";
		PET_TYPE_SUPERRARE = "슈퍼레어";
		PET_TYPE_RARE = "레어";
		PET_TYPE_NORMAL = "노말";
		PET_TYPE_LIMITED = "리미티드";
		PET_COMBINE_FIRSTSELECT = "먼저 기준 소환수를\n선택해주세요.";
		PET_COMBINE_PLEASESELECT_TARGET = "기준 소환수를 선택해 주세요.";
		PET_COMBINE_PLEASESELECT_MATERIAL = "재료 소환수를 선택해 주세요.";
		PET_COMBINE_SUCCESS = "소환수 합성 성공!!";
		PET_COMBINE_FAIL = "안타깝지만,\n합성이 실패하였습니다.\n재료 소환수만 소모되었습니다.";
		// {0} is a grade and {1} a pet name.
		PET_COMBINE_SUCCESS_INFO = "합성 성공시 {0}등급 {1} 소환수 1마리만 획득";

		RESULT_LASTSPURT = "(라스트스퍼트 +{0}점)";
		RESULT_RANKPOINTBONUS = "(클래스 보너스 +{0}%)";
		EVOLUTION_ING = "진화중...";
		EVOLUTION_COMPLETE = "진화 완료!";
		NOTENOUGH_CP = "챔피언십 포인트가 부족합니다.\n\n이번 주 챔피언십에서 \n좋은 결과를 거두시길 바랍니다.";
		// {0} is the shortfall, {1} the material grade and {2} the ruby price per item.
		NOTENOUGH_HYBRIDITEM = "레벨업에 필요한 재료가 {0}개 부족합니다.\n교배를 통해 재료를 모아주세요.\n\n아래의 루비로도 레벨업이 가능합니다.\n[FF0000]({1}등급 재료 개당 {2}루비)";
		NOTENOUGH_HYBRIDITEM_GO = "{0}루비로 레벨업을 하시겠습니까?";

		//	튜토리얼 대사
		TUTORIAL_TALK_0 = "여기가 다크 콜렉터가 산다는\n무시무시 곳이군!! \n소문에는 위험한 마법 함정과\n보물들 투성이라던데..";
		// Dialogue lines are plain text with line breaks and no slots.
		TUTORIAL_TALK_1 = "화이팅하며 출발해 볼까. 아자아자!";
		TUTORIAL_TALK_2 = "앗! 앞에 보석이다! \n별보석은 한 번에 다 먹어야 돼!";
		TUTORIAL_TALK_3 = "한 번에 다 먹으면 보너스!";
		TUTORIAL_TALK_4 = "내 특기는 퐁퐁 뛰는 점프지!!\n화면을 터치해서 점프 할 수 있어.\n점프!!";
		TUTORIAL_TALK_5 = "야호!~ 성공!!\n공중에 있는 물건들도 뛰어오르면\n먹을 수 있군";
		TUTORIAL_TALK_6 = "이번에는 조금 더 높이, 멀리 점프해 볼까? \n다시 한 번 점프!!";
		TUTORIAL_TALK_7 = "잠깐! 여기서 끝이 아니야!\n공중에서 한 번 더 점프를 할 수 있다구.\n지금 한 번 더 화면을 터치해봐!!";
		TUTORIAL_TALK_8 = "이제 절벽은 점프로 가볍게 넘어가볼까?";
		TUTORIAL_TALK_9 = "점프도 타이밍이 있어.\n일단 한 번 점프를 해서\n앞쪽의 별보석을 모두 먹은 다음,";
		TUTORIAL_TALK_10 = "나의 감으론 지금쯤인데?\n다시 한 번 점프!!";
		TUTORIAL_TALK_11 = "내 앞 길을 가로막는 몬스터는\n부딪치지 않게 점프!";
		TUTORIAL_TALK_12 = "앗, 몬스터들이 단체로.. 당황하지마.\n몬스터는 밟아서 무찌르고\n점수를 얻을 수 있어!\n죽어라, 에잇!";
		TUTORIAL_TALK_13 = "작은 언덕도 폴짝 뛰어 올라버려!";
		TUTORIAL_TALK_14 = "얼음 가시다!!\n밟으면 발이 따끔하니까 점프해서 피하자.";
		TUTORIAL_TALK_15 = "위험한 독구름!!\n마찬가지 점프로 피해야 해.";
		TUTORIAL_TALK_16 = "빠르게 날아오는 불덩이는 특히 조심!!\n재빠른 점프로 넘기기.";
		TUTORIAL_TALK_17 = "하하! 역시 나의 천재적인 점프 실력.";
		TUTORIAL_TALK_18 = "앞으로 이렇게만 하면 문제 없겠어!!";
		TUTORIAL_TALK_19 = "앗! 저것은!!\n파워 오브 힘!?";
		TUTORIAL_TALK_20 = "마시면 절대무적이 된다는 전설의 물약!!\n물론.. 난 전설 따윈 믿지 않아.. \n그래도 먹어볼까!";
		TUTORIAL_TALK_22 = "이얍! 힘이 넘친다!!\n거침없이 달려!.";
		TUTORIAL_TALK_23 = "웁. 저건 뭐지?\n그래! 모를 땐 일단 먹고 보는거야.";
		TUTORIAL_TALK_26 = "저건 또 무슨 마법 물건일까?";
		TUTORIAL_TALK_27 = "오오오오!";
		TUTORIAL_TALK_28 = "오오오오오오오오오!!";
		TUTORIAL_TALK_29 = "이런거군!!!!";
		TUTORIAL_TALK_30 = "또!또! 마법 물건이다!\n마법 물건 좋아!.\n좋아도 너~무 좋아!";
		TUTORIAL_TALK_31 = "끠아아!! 난다! 하늘을 난다!";
		TUTORIAL_TALK_32 = "슈우우우우!";
		TUTORIAL_TALK_33 = "조...좋은 비행이었다..\n이런 효과의 마법 물건이었군!";
		TUTORIAL_TALK_34 = "어머! 저건 무지개빛깔의 별!\n어떤 신비한 효력이 있을까?";
		TUTORIAL_TALK_35 = "앗! 주변의 별들이 변했어?\n게다가 커지기 까지?";
		TUTORIAL_TALK_37 = "아싸 ! 가오....\n없어지기 전에 어서 수집하자!!";
		TUTORIAL_TALK_38 = "스프링이다!\n스프링을 밟으면.. 밟으면!!";
		TUTORIAL_TALK_39 = "으앗! 점프로 날아가버렷!!";
		TUTORIAL_TALK_40 = "휴우.. 10레벨은 감수한거 같네.";
		TUTORIAL_TALK_51 = "자! 이제 다른 애들이 오기전에\n다크 콜렉터의 보물들을 차지하러\n먼저 가볼까나~!";

		// Each group of five effects repeats the same order (magnet, bridge, wing-star chance,
		// giant, flight), and the last entry is empty.
		LEVELUP_INFO = new string[] { "별 자석 효과 6초", "구름다리 6초", "날개별 생성 65%", "무적거인 6초", "하늘비행 1.3초", "별자석효과 7초", "구름다리 7초", "날개별 생성 70%", "무적거인 7초", "하늘비행 1.6초", "별자석효과 8초", "구름다리 8초", "날개별 생성 75%", "무적거인 8초", "하늘비행 1.9초", "별자석효과 9초", "구름다리 9초", "날개별 생성 80%", "무적거인 9초", "하늘비행 2.2초", "별자석효과 10초", "구름다리 10초", "날개별 생성 90%", "무적거인 10초", "하늘비행 2.5초", string.Empty };

		//	소환수 이름
		PET_NAMES = new Dictionary<string, string>();
		// PET_NAMES was recreated on the line above. Keys follow PET_<grade letter>_<three-digit
		// number>, and the indexer overwrites a repeated key without an error.
		PET_NAMES["PET_N_001"] = "블루슬라임";
		PET_NAMES["PET_N_002"] = "그린슬라임";
		PET_NAMES["PET_N_003"] = "골드슬라임";
		PET_NAMES["PET_N_004"] = "레드와이번";
		PET_NAMES["PET_N_005"] = "그린와이번";
		PET_NAMES["PET_N_006"] = "블랙와이번";
		PET_NAMES["PET_N_007"] = "페어리펭귄";
		PET_NAMES["PET_N_008"] = "황제펭귄";
		PET_NAMES["PET_N_009"] = "독수리";
		PET_NAMES["PET_N_010"] = "캔디새";
		PET_NAMES["PET_N_011"] = "팔색조";
		PET_NAMES["PET_N_012"] = "수리부엉이";
		PET_NAMES["PET_N_013"] = "검은부엉이";
		PET_NAMES["PET_N_014"] = "화이트알파카";
		PET_NAMES["PET_N_015"] = "블랙알파카";
		PET_NAMES["PET_N_016"] = "반달가슴곰";
		PET_NAMES["PET_N_017"] = "골드엑스비크";
		PET_NAMES["PET_N_018"] = "블랙엑스비크";
		PET_NAMES["PET_N_019"] = "샴고양이";
		PET_NAMES["PET_N_020"] = "검은고양이";
		PET_NAMES["PET_N_021"] = "호랑이";
		PET_NAMES["PET_N_022"] = "진돗개";
		PET_NAMES["PET_N_023"] = "웰시코기";
		PET_NAMES["PET_N_024"] = "갈색말";
		PET_NAMES["PET_N_025"] = "검은말";
		PET_NAMES["PET_N_026"] = "설까치";
		PET_NAMES["PET_R_001"] = "블루와이번";
		PET_NAMES["PET_R_002"] = "슈가펭귄";
		PET_NAMES["PET_R_003"] = "썬더버드";
		PET_NAMES["PET_R_004"] = "흰올빼미";
		PET_NAMES["PET_R_005"] = "아기그리핀";
		PET_NAMES["PET_R_006"] = "팬더곰";
		PET_NAMES["PET_R_007"] = "캔디고양이";
		PET_NAMES["PET_R_008"] = "아기백호";
		PET_NAMES["PET_R_009"] = "붉은여우";
		PET_NAMES["PET_R_010"] = "아기유니콘";
		PET_NAMES["PET_R_011"] = "산호거북";
		PET_NAMES["PET_R_012"] = "아기펜리르";
		PET_NAMES["PET_R_013"] = "알록이앵무";
		PET_NAMES["PET_R_014"] = "흰사막여우";
		PET_NAMES["PET_R_015"] = "초원코끼리";
		PET_NAMES["PET_S_001"] = "레드슬라임";
		PET_NAMES["PET_S_002"] = "피닉스";
		PET_NAMES["PET_S_003"] = "브라운알파카";
		PET_NAMES["PET_S_004"] = "북극곰";
		PET_NAMES["PET_S_005"] = "컬러엑스비크";
		PET_NAMES["PET_S_006"] = "추장큰부리새";
		PET_NAMES["PET_S_007"] = "요리사다람쥐";
		PET_NAMES["PET_S_008"] = "민들레복어";
		PET_NAMES["PET_S_009"] = "아기파우니";
		PET_NAMES["PET_S_010"] = "날개흰동가리";
		PET_NAMES["PET_L_001"] = "골드펠리컨";
		PET_NAMES["PET_L_002"] = "방울해마";
		PET_NAMES["PET_L_003"] = "꿈꾸는코알라";
		PET_NAMES["PET_L_004"] = "딸기고슴도치";
		PET_NAMES["PET_L_005"] = "키키렛서팬더";
		PET_NAMES["PET_L_006"] = "정열멧돼지";
		PET_NAMES["PET_L_007"] = "스파르타상어";
		PET_NAMES["PET_L_008"] = "봄꽃토끼";
		PET_NAMES["PET_L_009"] = "해적선장고래";
		PET_NAMES["PET_L_010"] = "파인애플거북";
		PET_NAMES["PET_L_011"] = "무산쇠족제비";
		PET_NAMES["PET_L_012"] = "위몬";
		PET_NAMES["PET_L_013"] = "추석달토끼";
		PET_NAMES["PET_L_014"] = "아기루돌프";
		PET_NAMES["PET_P_001"] = "핑크돌고래";
		PET_NAMES["PET_P_002"] = "바나나늘보";
		PET_NAMES["PET_P_003"] = "나는무당벌레";
		PET_NAMES["PET_P_004"] = "애플피그";
		PET_NAMES["PET_P_005"] = "신부꽃사슴";
		// PET_P_006 and PET_L_008 share one display name, and so do PET_P_008 and PET_L_010, so
		// names alone do not tell them apart.
		PET_NAMES["PET_P_006"] = "봄꽃토끼";
		PET_NAMES["PET_P_007"] = "둘째그리핀";
		PET_NAMES["PET_P_008"] = "파인애플거북";
		PET_NAMES["PET_X_001"] = "싸이말";
		PET_NAMES["PET_X_002"] = "다둥이";
		PET_NAMES["PET_X_003"] = "가호";
		PET_NAMES["PET_X_004"] = "꼬마유령";
		PET_NAMES["PET_X_005"] = "불정령이그니";
		PET_NAMES["PET_X_006"] = "스켈레톤법사";
		PET_NAMES["PET_X_007"] = "2주년위몬";
		PET_NAMES["PET_X_008"] = "엘리스의토끼";
		PET_NAMES["PET_X_009"] = "미니엘리스";
		PET_NAMES["PET_X_010"] = "호박유령";
		PET_NAMES["PET_M_001"] = "플라워엘크";
		PET_NAMES["PET_M_002"] = "아이언펜리르";
		PET_NAMES["PET_M_003"] = "은하수유니콘";
		PET_NAMES["PET_M_004"] = "진홍뿔파우니";
		PET_NAMES["PET_M_005"] = "신나고";
		PET_NAMES["PET_M_006"] = "체리주빌레";
		PET_NAMES["PET_M_007"] = "삐뽀리";
		PET_NAMES["PET_M_008"] = "위치캣";
		PET_NAMES["PET_M_009"] = "로켓다람쥐";
		PET_NAMES["PET_M_010"] = "붕어공주";
		PET_NAMES["PET_M_011"] = "할로윈이냥";
		PET_NAMES["PET_M_012"] = "통통오리너굴";
		PET_NAMES["PET_M_013"] = "애완켈베로스";
		PET_NAMES["PET_M_014"] = "루돌프클로이";

		//	정령 (봉인 T / 해제 U 동일 이름)
		PET_NAMES["PET_T_001"] = PET_NAMES["PET_U_001"] = "윈디";
		// A chained assignment evaluates right to left and stores one string under both the T and
		// the U key of each pair.
		PET_NAMES["PET_T_002"] = PET_NAMES["PET_U_002"] = "아리";
		PET_NAMES["PET_T_003"] = PET_NAMES["PET_U_003"] = "하늬";
		PET_NAMES["PET_T_004"] = PET_NAMES["PET_U_004"] = "세라";
		PET_NAMES["PET_T_005"] = PET_NAMES["PET_U_005"] = "보라";
		PET_NAMES["PET_T_006"] = PET_NAMES["PET_U_006"] = "러블리";
		PET_NAMES["PET_T_007"] = PET_NAMES["PET_U_007"] = "메리";
		PET_NAMES["PET_T_008"] = PET_NAMES["PET_U_008"] = "리사";
		PET_NAMES["PET_T_009"] = PET_NAMES["PET_U_009"] = "단비";
		PET_NAMES["PET_T_010"] = PET_NAMES["PET_U_010"] = "화린";
		PET_NAMES["PET_T_011"] = PET_NAMES["PET_U_011"] = "로라";
		PET_NAMES["PET_T_012"] = PET_NAMES["PET_U_012"] = "호란";
		PET_NAMES["PET_T_013"] = PET_NAMES["PET_U_013"] = "스위티";
		PET_NAMES["PET_T_014"] = PET_NAMES["PET_U_014"] = "초롱";
		PET_NAMES["PET_T_015"] = PET_NAMES["PET_U_015"] = "롤리";
		PET_NAMES["PET_T_016"] = PET_NAMES["PET_U_016"] = "초코";

		//	클래스
		CLASS_NAME = new string[] { "스타터", "루키", "주니어", "시니어", "아마추어", "마이너", "세미프로", "프로A", "프로AA", "프로AAA", "메이저", "챔피언", "마스터", "퍼펙트", "히어로", "레전드" };

		//	행운의 물약
		LUCKYPOTION_INFO = new Dictionary<string, string>() {
			{ "LP001", "스타트 대쉬 600M" },
			{ "LP002", "스타트 대쉬 700M" },
			{ "LP003", "스타트 대쉬 800M" },
			{ "LP004", "스타트 대쉬 900M" },
			{ "LP005", "스타트 대쉬 1000M" },
			{ "LP011", "라스트스퍼트 5초" },
			{ "LP012", "라스트스퍼트 6초" },
			{ "LP013", "라스트스퍼트 7초" },
			{ "LP014", "라스트스퍼트 8초" },
			{ "LP015", "라스트스퍼트 9초" },
			{ "LP021", "릴레이시 방어막 생성" },
			{ "LP031", "릴레이시 하늘 비행 3초" },
			{ "LP032", "릴레이시 하늘 비행 4초" },
			{ "LP033", "릴레이시 하늘 비행 5초" },
			{ "LP034", "릴레이시 하늘 비행 6초" },
			{ "LP035", "릴레이시 하늘 비행 7초" },
			{ "LP041", "별보너스 1배 증가" },
			{ "LP042", "별보너스 2배 증가" },
			{ "LP043", "별보너스 3배 증가" },
			{ "LP044", "별보너스 4배 증가" },
			{ "LP045", "별보너스 5배 증가" }
		};

		//	탐험 지역
		RUNESTONE_ZONE_NAMES = new Dictionary<string, string>() {
			{ "RSZ01", "고요한 숲" },
			{ "RSZ02", "죽음의 사막" },
			{ "RSZ03", "타오르는 화산" },
			{ "RSZ04", "새하얀 얼음성" },
			{ "RSZ05", "비밀의 하늘성" },
			{ "RSZ06", "눈부신 해안가" }
		};

		//	룬스톤
		RUNESTONE_NAMES = new Dictionary<string, string>() {
			{ "RSTA1", "행운의 룬스톤" },
			{ "RSTA2", "행운의 룬스톤" },
			{ "RSTA3", "행운의 룬스톤" },
			{ "RSTB1", "운명의 룬스톤" },
			{ "RSTB2", "운명의 룬스톤" },
			{ "RSTB3", "운명의 룬스톤" },
			{ "RSTC1", "굴레의 룬스톤" },
			{ "RSTC2", "굴레의 룬스톤" },
			{ "RSTC3", "굴레의 룬스톤" },
			{ "RSTD1", "재앙의 룬스톤" },
			{ "RSTD2", "재앙의 룬스톤" },
			{ "RSTD3", "재앙의 룬스톤" },
			{ "RSTE1", "풍요의 룬스톤" },
			{ "RSTE2", "풍요의 룬스톤" },
			{ "RSTE3", "풍요의 룬스톤" },
			{ "RSTF1", "회복의 룬스톤" },
			{ "RSTF2", "회복의 룬스톤" },
			{ "RSTF3", "회복의 룬스톤" },
			{ "POWER", "강화석" },
			{ "SUPER", "고급강화석" }
		};

		//	액세서리
		ACC_NAMES = new Dictionary<string, string>();
		// Accessory keys run ACC_01 to ACC_16; any other key throws with the indexer.
		ACC_NAMES["ACC_01"] = "클로이의 고글";
		ACC_NAMES["ACC_02"] = "클로이의 목도리";
		ACC_NAMES["ACC_03"] = "스텔라의 별망토";
		ACC_NAMES["ACC_04"] = "스텔라의 머리핀";
		ACC_NAMES["ACC_05"] = "레오의 헤어밴드";
		ACC_NAMES["ACC_06"] = "레오의 장갑";
		ACC_NAMES["ACC_07"] = "카일리의 팔찌";
		ACC_NAMES["ACC_08"] = "카일리의 날개장식";
		ACC_NAMES["ACC_09"] = "루크의 두건";
		ACC_NAMES["ACC_10"] = "루크의 장갑";
		ACC_NAMES["ACC_11"] = "스칼렛의 마법봉";
		ACC_NAMES["ACC_12"] = "스칼렛의 티아라";
		ACC_NAMES["ACC_13"] = "릴리의 팔찌";
		ACC_NAMES["ACC_14"] = "릴리의 날개";
		ACC_NAMES["ACC_15"] = "크리스의 활";
		ACC_NAMES["ACC_16"] = "크리스의 금관";

		//	마법무기
		MAGIC_NAMES = new Dictionary<string, string>();
		MAGIC_NAMES["MAGIC_01"] = "클로이의 장창";
		MAGIC_NAMES["MAGIC_02"] = "카일리의 단검";
		MAGIC_NAMES["MAGIC_03"] = "레오의 대검";
		MAGIC_NAMES["MAGIC_04"] = "스텔라의 마법서";
		MAGIC_NAMES["MAGIC_05"] = "루크의 건틀릿";
		MAGIC_NAMES["MAGIC_06"] = "릴리의 지팡이";
		MAGIC_NAMES["MAGIC_07"] = "크리스의 장궁";
		MAGIC_NAMES["MAGIC_08"] = "스칼렛의 메이스";

		//	고대병기
		ANCIENT_NAMES = new Dictionary<string, string>();
		ANCIENT_NAMES["ANCIENT_01"] = "고대병기-여우";
		ANCIENT_NAMES["ANCIENT_02"] = "고대병기-흑표범";
		ANCIENT_NAMES["ANCIENT_03"] = "고대병기-사자";
		ANCIENT_NAMES["ANCIENT_04"] = "고대병기-너구리";
		ANCIENT_NAMES["ANCIENT_05"] = "고대병기-반달곰";
		ANCIENT_NAMES["ANCIENT_06"] = "고대병기-토끼";
		ANCIENT_NAMES["ANCIENT_07"] = "고대병기-독수리";
		ANCIENT_NAMES["ANCIENT_08"] = "고대병기-양";

		//	화석
		FOSSIL_NAMES = new Dictionary<string, string>();
		// Fossil keys run FOSSIL_001 to FOSSIL_011 and match the keys of FOSSIL_COMMENT.
		FOSSIL_NAMES["FOSSIL_001"] = "어둠 화석";
		FOSSIL_NAMES["FOSSIL_002"] = "무지개 화석";
		FOSSIL_NAMES["FOSSIL_003"] = "황금 화석";
		FOSSIL_NAMES["FOSSIL_004"] = "바람 화석";
		FOSSIL_NAMES["FOSSIL_005"] = "행운 화석";
		FOSSIL_NAMES["FOSSIL_006"] = "드래곤 화석";
		FOSSIL_NAMES["FOSSIL_007"] = "승리 화석";
		FOSSIL_NAMES["FOSSIL_008"] = "구름 화석";
		FOSSIL_NAMES["FOSSIL_009"] = "고대 화석";
		FOSSIL_NAMES["FOSSIL_010"] = "링 화석";
		FOSSIL_NAMES["FOSSIL_011"] = "4주년 화석";

		FOSSIL_COMMENT = new Dictionary<string, string>();
		// Each comment takes the bonus in {0} and a suffix in {1}, which is placed right after the
		// unit.
		FOSSIL_COMMENT["FOSSIL_001"] = "[82df09]보유효과[-]\n[ffc600]보유 중인 S+등급 이상 타는 펫 한 마리당\n[00FFFF]클래스 보너스 {0}%{1}[-] 증가";
		FOSSIL_COMMENT["FOSSIL_002"] = "[82df09]보유효과[-]\n[ffc600]보유 중인 정령 등급 소환수 한 종류당\n[00FFFF]클래스 보너스 {0}%{1}[-] 증가\n(동일 정령 중복 적용 불가)";
		FOSSIL_COMMENT["FOSSIL_003"] = "[82df09]보유효과[-]\n[ffc600]챔피언십, 진영전 [00FFFF]획득 골드 {0}%{1}[-] 증가";
		FOSSIL_COMMENT["FOSSIL_004"] = "[82df09]보유효과[-]\n[ffc600][00FFFF]클래스 보너스 {0}%{1}[-] 증가";
		FOSSIL_COMMENT["FOSSIL_005"] = "[82df09]보유효과[-]\n[ffc600]탐험 시 [00FFFF]고급 상자 발견 확률 {0}%{1}[-] 증가";
		FOSSIL_COMMENT["FOSSIL_006"] = "[82df09]보유효과[-]\n[ffc600]보유 중인 A등급 마법무기 한 종류당\n[00FFFF]보스점수 {0}%{1}[-] 증가\n(동일 마법무기 중복 적용 불가)";
		FOSSIL_COMMENT["FOSSIL_007"] = "[82df09]보유효과[-]\n[ffc600]보유 중인 A등급 마법무기 한 종류당\n[00FFFF]공격력 {0}%{1}[-] 증가\n(동일 마법무기 중복 적용 불가)";
		FOSSIL_COMMENT["FOSSIL_008"] = "[82df09]보유효과[-]\n[ffc600]보유 중인 A등급 고대병기 한 종류당\n[00FFFF]구름이 다가왔을 때 획득 점수 {0}%{1}[-] 증가\n(동일 고대병기 중복 적용 불가)";
		FOSSIL_COMMENT["FOSSIL_009"] = "[82df09]보유효과[-]\n[ffc600]보유 중인 A등급 고대병기 한 종류당\n[00FFFF]클래스 보너스 {0}%{1}[-] 증가\n(동일 고대병기 중복 적용 불가)";
		// FOSSIL_010 uses a multiplier unit instead of a percent, so its {0} is a factor rather
		// than a percentage.
		FOSSIL_COMMENT["FOSSIL_010"] = "[82df09]보유효과[-]\n[ffc600]보유 중인 A등급 고대병기 한 종류당\n[00FFFF]링 점수 {0}배{1}[-] 증가\n(동일 고대병기 중복 적용 불가)";
		FOSSIL_COMMENT["FOSSIL_011"] = "[82df09]보유효과[-]\n[ffc600][00FFFF]클래스 보너스 {0}%{1}[-] 증가";

		//	타는 펫 레벨업 재료
		ITEM_NAMES = new Dictionary<string, string>() {
			{ "RE00", string.Empty },
			{ "RE01", "펜리르의 이빨" },
			{ "RE02", "유니콘의 뿔" },
			{ "RE03", "그리핀의 깃털" },
			{ "RE05", "파우니의 털뭉치" },
			{ "RE06", "드래곤의 비늘" },
			{ "RE07", "페가수스의 발굽" },
			{ "RE08", "하늘사자의 발톱" },
			{ "RE09", "엑스비크의 깃털" },
			{ "RE10", "스밀로돈의 결정" },
			{ "RE11", "엘크의 나뭇잎" },
			{ "RE12", "맨티코어의 독침" },
			{ "RE13", "히포그리프의 갈기" },
			{ "RE14", "지옥개의 불꽃" },
			{ "RE15", "구미호의 꼬리털" },
			{ "RE16", "블랙드래곤의 비늘" },
			{ "RE17", "블루드래곤의 비늘" },
			{ "RE18", "본드래곤의 비늘" },
			{ "RE19", "그린드래곤의 비늘" },
			{ "RE24", "각성그리핀의 깃털" },
			{ "RE25", "각성구미호의 꼬리" }
		};

		//	등급
		GRADES = new Dictionary<string, string>() {
			{ "S", "S급" },
			{ "A", "A급" },
			{ "B", "B급" },
			{ "C", "C급" },
			{ "D", "D급" }
		};

		// Monday-first order, seven entries.
		DAYS = new string[] { "월", "화", "수", "목", "금", "토", "일" };
		// The order matches the place names inside the achievement titles.
		ADVENTURE_PLACE = new string[] { "불길한 숲", "마물의 소굴", "불타는 화산지역", "뾰족한 얼음동굴", "고요한 숲", "별이 빛나는 숲", "음산한 늪지대", "달착지근 과자 숲" };

		//	보상 티켓
		REWARD_ITEM_NAMES = new Dictionary<string, string>() {
			{ "CHARTICKET_SK_BEST", "S~SS등급\n스킬카드 티켓" },
			{ "CHARTICKET_SK_S", "SS등급\n스킬카드 티켓" },
			{ "CHARTICKET_BEST", "A~SS등급\n캐릭터카드 티켓" },
			{ "CHARTICKET_PRM", "B~S등급\n캐릭터카드 티켓" },
			{ "CHARTICKET_S", "SS등급\n캐릭터카드 티켓" },
			{ "CHARTICKET_A", "S+등급\n캐릭터카드 티켓" },
			{ "CHARTICKET_B", "S등급\n캐릭터카드 티켓" },
			{ "CHARTICKET_C", "A등급\n캐릭터카드 티켓" },
			{ "CHARTICKET_D", "B등급\n캐릭터카드 티켓" },
			{ "PETTICKET_BEST", "슈퍼레전드~매지컬\n소환수 티켓" },
			{ "PETTICKET_PRM", "레어~슈퍼레전드\n소환수 티켓" },
			{ "PETTICKET_M", "매지컬\n소환수 티켓" },
			{ "PETTICKET_P", "슈퍼레전드\n소환수 티켓" },
			{ "PETTICKET_L", "레전드\n소환수 티켓" },
			{ "PETTICKET_S", "슈퍼레어\n소환수 티켓" }
		};

		//	인게임 오브젝트 설명
		INGAME_OBJECT_INFO = new List<string>() {
			"[ffcc00]가속보드[-]. 탭을 누르고 있으면\n빠르게 날아갈 수 있다.",
			"번개, 아이템, 마법의 큰별을 발사하는 [ffcc00]번개구름[-].\n번개는 피해야 한다.",
			"파이어볼, 아이템, 마법의 큰별 중 2개를 발사하는\n[ffcc00]이상한 대포[-].",
			"정면으로 부딪히면 사망하는 [ffcc00]몬스터[-].\n밟기나 박치기로 처치할 수 있다.",
			"밟으면 높이 튀어오르는 [ffcc00]스프링[-].",
			"통과하거나 부술 수 없는 [ffcc00]네모난 돌[-].\n끼어죽지 않도록 조심하자.",
			"데굴데굴 굴러오는 [ffcc00]커다란 바위[-].\n이단 점프로 피하자.",
			"플레이어를 날려버리는 [ffcc00]회오리바람[-].\n휘말리지 않도록 조심하자.",
			"직선으로 날아오는 [ffcc00]파이어볼[-].\n파이어볼 경보를 잘 보고 피하자.",
			"땅에서 갑자기 튀어나오는 [ffcc00]송곳 돌[-].\n부딪히지 않도록 조심하자.",
			"부딪히면 사망하는 무시무시한 [ffcc00]독구름[-]."
		};

		//	인게임 아이템 설명
		INGAME_ITEM_INFO = new Dictionary<string, string>() {
			{ "icon_starball", "먹으면 보스를 향해 날아가서 [ffcc00]보스를 공격[-]한다." },
			{ "Coin_58", "10초간 캐릭터 [ffcc00]비행이 가능[-]. 2단 점프 후\n3번째 터치 유지 시 상승하며, 탭을 때면 하강한다." },
			{ "ring", "통과하면 [ffcc00]링 점수를 획득[-]할 수 있다." },
			{ "big", "일정 시간동안 [ffcc00]무적거인 상태[-]가 된다." },
			{ "booster", "일정 시간동안 [ffcc00]하늘비행 상태[-]가 된다." },
			{ "fever", "[ffcc00]피버 타임으로 직행[-]한다." },
			{ "magnet", "일정 시간동안 [ffcc00]별과 날개별을 흡수[-]들인다." },
			{ "bomb", "화면상의 [ffcc00]모든 장애물을 제거[-]한다." },
			{ "bigstar", "일정 시간동안 별들이 마법의 [ffcc00]큰별로 변환[-]된다." }
		};

		//	튜토리얼 가이드
		TUTORIAL_GUIDE = new Dictionary<int, string>();
		// Keys 1 to 38 form the first-run guide. The higher keys, grouped in hundreds, are
		// separate guides and are not counted in START_TUTORIAL_END.
		TUTORIAL_GUIDE[1] = "[FFC82B]달리는 솜씨가 예사롭지 않으신 것 같군요!\n이제 실제로 한 번 달려볼까요?\n\n[-][EFCD8D][챔피언십] 버튼을 눌러보세요.";
		TUTORIAL_GUIDE[2] = "[FFC82B]처음이니 가벼운 마음으로 달려 보세요!\n\n[-][EFCD8D][RUN!] 버튼을 누르세요.";
		TUTORIAL_GUIDE[3] = "[FFC82B]어딘가 조금 부족한 기분이 드네요.\n더 높은 기록을 위해 제가 도와 드릴께요!\n\n[-][EFCD8D][캐릭터] 버튼을 눌러보세요.";
		TUTORIAL_GUIDE[4] = "[FFC82B]우선 캐릭터 카드를 한 번 구매해 볼까요?[-]\n[00FFFF]캐릭터 튜토리얼을 완료하시면 [FFFFFF]50루비[-]를 드려요![-]\n\n[EFCD8D][캐릭터 카드 구매하기] 버튼을 누르세요.";
		TUTORIAL_GUIDE[5] = "[FFC82B]일반 캐릭터 카드를 1장 구매해 보도록 하죠.[-]\n\n[EFCD8D][일반카드 1장]을 구매해 보세요.";
		// Steps with no guide text still get an entry holding an empty string, which keeps keys 1
		// to 38 contiguous and the count at 38.
		TUTORIAL_GUIDE[6] = string.Empty;
		TUTORIAL_GUIDE[7] = string.Empty;
		TUTORIAL_GUIDE[8] = "[FFC82B]루비로 캐릭터를 구매해 행운의 기운을 가득 채우면\n최고급 캐릭터 카드를 얻을 수 있답니다![-]\n\n[EFCD8D][뒤로가기] 버튼을 누르세요.";
		TUTORIAL_GUIDE[9] = "[FFC82B]이제 캐릭터 강화에 대해 알려 드릴께요![-]\n\n[EFCD8D][4레벨 스텔라 카드]를 눌러보세요.";
		TUTORIAL_GUIDE[10] = "[FFC82B]스텔라를 5레벨로 만들어 볼거에요![-]\n\n[EFCD8D][레벨업] 버튼을 누르세요.";
		TUTORIAL_GUIDE[11] = "[FFC82B]조금 전에 구매한 카드가 보이네요.\n카드를 먹여서 캐릭터 레벨업을 할 수 있어요![-]\n\n[EFCD8D][재료카드]를 선택해 주세요.";
		TUTORIAL_GUIDE[12] = "[FFC82B]재료로 사용된 카드는 사라진답니다![-]\n\n[EFCD8D][레벨 업] 버튼을 누르세요.";
		TUTORIAL_GUIDE[13] = "[FFC82B]와우! 스텔라가 5레벨이 되었어요![-]\n\n[EFCD8D][닫기] 버튼을 누르세요.";
		TUTORIAL_GUIDE[14] = "[FFC82B]이번에는 캐릭터 합성에 대해 알려 드릴께요![-]\n\n[EFCD8D][합성] 버튼을 눌러보세요.";
		TUTORIAL_GUIDE[15] = "[FFC82B]같은 등급의 5레벨 캐릭터 카드\n2장은 서로 합성 할 수 있어요![-]\n\n[EFCD8D][5레벨 스텔라] 카드를 선택해 주세요.";
		TUTORIAL_GUIDE[16] = "[FFC82B]캐릭터 카드를 합성하면 더 높은 등급의\n캐릭터 카드 1장을 얻을 수 있어요![-]\n\n[EFCD8D][합성하기] 버튼을 누르세요.";
		TUTORIAL_GUIDE[17] = string.Empty;
		TUTORIAL_GUIDE[18] = string.Empty;
		TUTORIAL_GUIDE[19] = "[FFC82B]캐릭터 종류는 카드도감에서 확인 할 수 있어요.[-]\n[00FFFF]그럼 [FFFFFF]50루비[-]를 선물로 드릴께요![-]\n\n[EFCD8D][닫기] 버튼을 누르세요.";
		TUTORIAL_GUIDE[20] = "[FFC82B]흠... 아직도 어딘가 부족해 보이네요.\n소환수를 한 번 살펴봐야 겠어요![-]\n\n[EFCD8D][소환수] 버튼을 눌러보세요.";
		TUTORIAL_GUIDE[21] = "[FFC82B]소환수 강화와 진화에 대해 알려 드릴께요![-]\n[00FFFF]소환수 튜토리얼을 완료하시면 [FFFFFF]50루비[-]를 또 드려요![-]\n\n[EFCD8D][소환수 구매하기] 버튼을 누르세요.";
		TUTORIAL_GUIDE[22] = "[FFC82B]일반 소환서 1장을 구매해 볼까요?[-]\n\n[EFCD8D][일반 소환서 1장]을 구매해 보세요.";
		TUTORIAL_GUIDE[23] = string.Empty;
		TUTORIAL_GUIDE[24] = string.Empty;
		TUTORIAL_GUIDE[25] = "[FFC82B]이제 핑크돌고래를 강화해 볼거에요![-]\n\n[EFCD8D][4레벨 핑크돌고래]를 선택하세요.";
		TUTORIAL_GUIDE[26] = "[FFC82B]다른 소환수들을 먹여서\n소환수 레벨업을 할 수 있어요![-]\n\n[EFCD8D][소환수 강화] 버튼을 누르세요.";
		TUTORIAL_GUIDE[27] = string.Empty;
		TUTORIAL_GUIDE[28] = string.Empty;
		TUTORIAL_GUIDE[29] = "[FFC82B]소환수가 MAX 레벨이 되었어요!\n바로 진화를 시켜 볼까요?[-]\n\n[EFCD8D][소환수 진화] 버튼을 눌러보세요.";
		TUTORIAL_GUIDE[30] = string.Empty;
		TUTORIAL_GUIDE[31] = "[FFC82B]소환수 종류는 소환수도감에서 확인 할 수 있어요.[-]\n[00FFFF]여기 [FFFFFF]50루비[-] 추가로 받으세요![-]\n\n[EFCD8D][닫기] 버튼을 누르세요.";
		TUTORIAL_GUIDE[32] = "[FFC82B]마지막으로 타는 펫을 구매해 봐요.[-]\n[FFFFFF]100루비[-][00FFFF]를 선물로 드릴께요![-]\n\n[EFCD8D][타는 펫] 버튼을 눌러보세요.";
		TUTORIAL_GUIDE[33] = string.Empty;
		TUTORIAL_GUIDE[34] = string.Empty;
		TUTORIAL_GUIDE[35] = string.Empty;
		TUTORIAL_GUIDE[36] = string.Empty;
		TUTORIAL_GUIDE[37] = "[FFC82B]든든한 타는 펫까지 생겼으니\n다시 한 번 달려볼까요?[-]\n\n[EFCD8D][챔피언십] 버튼을 누르세요.";
		TUTORIAL_GUIDE[38] = "[FFC82B]응원의 의미로\n부활 5개를 추가 해드렸어요![-]\n\n[EFCD8D][RUN!] 버튼을 누르세요.";
		// Count is 38 at this point, because the dictionary was recreated and only keys 1 to 38
		// exist. Without the fresh dictionary, a second SetLanguage call would still hold the 13
		// higher keys and give 51.
		START_TUTORIAL_END = TUTORIAL_GUIDE.Count;
		// The entries from here on are added after the count, so START_TUTORIAL_END excludes them.
		TUTORIAL_GUIDE[201] = "[FFC82B]윈드러너 세계에 돌아 오신 것을 환영합니다!\n우선 몸을 한 번 풀어 볼까요?\n\n[-][EFCD8D][챔피언십] 버튼을 누르세요.";
		TUTORIAL_GUIDE[202] = "[FFC82B]복귀 후 첫 번째 달리기를 응원하는 의미로\n부활 5개를 추가 해드렸어요!\n\n[-][EFCD8D][RUN!] 버튼을 누르세요.";
		TUTORIAL_GUIDE[401] = "[FFC82B]유물을 장착하면 더 높은 점수를 얻을 수 있어요![-]\n\n[EFCD8D]자세한 내용은 각 탭의\n[가이드] 버튼을 눌러서 확인하세요.";
		TUTORIAL_GUIDE[501] = "[FFC82B]탐험을 하면 다양한 아이템을 획득 할 수 있어요![-]\n\n[EFCD8D]자세한 내용은\n[가이드] 버튼을 눌러서 확인하세요.";
		TUTORIAL_GUIDE[601] = "[FFC82B]캐릭터를 강화하고 합성하면\n더 높은 등급의 캐릭터를 얻을 수 있어요![-]\n\n[EFCD8D]자세한 내용은\n[가이드] 버튼을 눌러서 확인하세요.";
		TUTORIAL_GUIDE[101] = "[FFC82B]매일매일 새로운 맵을 경험할 수 있는\n어드벤처 던전이에요!\n\n[-][EFCD8D]자세한 내용은\n[어드벤쳐모드란?] 버튼을 눌러서 확인하세요.";
		TUTORIAL_GUIDE[102] = "[FFC82B]던전별로 캐릭터를 세팅할 수 있어요.[-]\n\n[EFCD8D]특별한 오브젝트를 보고 싶다면\n꼭 던전에 맞는 캐릭터를 사용해 주세요!";
		TUTORIAL_GUIDE[301] = "[FFC82B]마법부여가 가능한 소환수가 있어요![-]\n\n[EFCD8D]소환수를 선택해 마법을 부여해 보세요.";
		TUTORIAL_GUIDE[302] = "[FFC82B]부여한 마법은 변경이 가능해요![-]\n\n[EFCD8D]마법이 마음에 들지 않으면 변경해 보세요.";
		TUTORIAL_GUIDE[701] = "[FFC82B]버튼을 눌러 타는 펫 스킬을 사용 할 수  있어요.[-]\n\n[EFCD8D][더보기] 메뉴의 [아이템 버튼 설정]을 통해\n위치를 설정 할 수 있습니다.";
		TUTORIAL_GUIDE[803] = "[FFC82B]매 주 하나의 진영에 가입해\n다른 진영보다 빠르게 보스를 무찔러야 하는\n진영전이에요![-]\n\n[EFCD8D][진영전?] 버튼을 눌러보세요.";
		TUTORIAL_GUIDE[804] = "[FFC82B]진영전에 참가하면 다양한 보상을\n획득할 수 있어요![-]\n\n[EFCD8D]자세한 보상 내용은\n[진영전보상?] 버튼을 눌러서 확인하세요.";
		TUTORIAL_GUIDE[805] = "[FFC82B]등급 정보를 확인 해 보세요!\n등급이 높을수록 더 많은 보상을 획득 할 수 있어요.![-]\n\n[EFCD8D][등급정보] 버튼을 누르세요.";

		//	진영전
		CLANS_BOSS_NAMES = new string[] { string.Empty, "크라켄", "프라우", "레비아탄", "바하무트" };
		// Each skin name opens a colour tag first, and no entry closes it.
		CLANS_SKIN_NAMES = new string[] { "[6C3026]기본스킨", "[57007d]크라켄의 힘", "[2ea9f8]프라우의 숨결", "[21d347]레비아탄의 독니", "[fbd36b]바하무트의 뿔" };
		// Index 0 stays empty, so the named factions sit at indexes 1 to 4.
		CLANS_NAMES = new string[] { string.Empty, "왕궁수호단", "모험가연합", "크루저조합", "랜덤가입" };
	}

	//	재화, 아이템 코드를 표시 이름으로 변환
	public static string GetString(string _str) {
		// A null code matches no case and falls to default. GOLD through ITM_C4 return static
		// fields that are null before SetLanguage runs.
		switch (_str) {
		case "GOLD":
			return GOLD;
		case "MONEY":
			return MONEY;
		case "CP":
			return CP;
		case "LIFE":
			return LIFE;
		case "POWDER":
			return POWDER;
		case "SP":
			// This text and the card and ticket names below are literals, so they are available
			// even before SetLanguage runs.
			return "어드벤쳐 포인트";
		case "ITM1":
			return ITEM_NAME_1;
		case "ITM2":
			return ITEM_NAME_2;
		case "ITM3":
			return ITEM_NAME_3;
		case "ITM4":
			return ITEM_NAME_4;
		case "ITM_C1":
			return ITEM_C_NAME_1;
		case "ITM_C2":
			return ITEM_C_NAME_2;
		case "ITM_C3":
			return ITEM_C_NAME_3;
		case "ITM_C4":
			return ITEM_C_NAME_4;
		case "91_B_0":
			// The card codes join a number, a grade letter and a zero; only these three exact
			// strings match.
			return "S급 캐릭터 레벨업 카드";
		case "92_A_0":
			return "S+급 캐릭터 레벨업 카드";
		case "93_S_0":
			return "SS등급레벨업 카드";
		case "PETTICKETM":
			return "매지컬 티켓";
		case "PETTICKETP":
			return "슈퍼레전드 티켓";
		case "RST_M1":
			return "강화석";
		case "RST_M2":
			return "고급 강화석";
		default:
			// Unknown codes give string.Empty, unlike GetTextFromServer, which gives null for an
			// unknown key.
			return string.Empty;
		}
	}
}
