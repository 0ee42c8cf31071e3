/*
 * Handles the server's reply to the initial login request by copying the ToC_INIT message into the
 * shared lormevex.GAME_DATA store, and defines request and reply pairs for ruby pricing,
 * accessories, rune stones, shop purchases, rides and pet slots. Each public send method fills a
 * ToS message with the stored userID and accesstoken and passes it to connecter.request with a
 * command string and its matching completion callback. Each completion callback casts the returned
 * object to its ToC type, writes its own fields, and then calls checkChangedData and
 * serverComplete. Much of the init reply arrives in the string-keyed initOptions dictionary, whose
 * values are parsed here from comma-, pipe- and colon-separated text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class LormevexOrgServer : MonoBehaviour {
	
	/// <summary>
	/// Completion callback for the init request. It fills GAME_DATA field by field from the reply,
	/// rebuilds several lists and tables, parses initOptions, and ends with checkChangedData and
	/// serverComplete("INIT"). data must be a ToC_INIT, or the cast throws. Any int.Parse or
	/// float.Parse failure, or an unguarded index below that throws, stops the method before
	/// serverComplete runs.
	/// </summary>
	private void sendInitComplete(string cmd, object data)
	{
		ToC_INIT m = (ToC_INIT)data;

		// Only a status of exactly 1 marks today's mission as available. Every other value,
		// including 0, clears the flag.
		if(m.todayMissionStatus == 1){
			lormevex.GAME_DATA.isAvailableTodayMission = true;
		}
		else{
			lormevex.GAME_DATA.isAvailableTodayMission = false;
		}

		lormevex.GAME_DATA.noticeMsg = m.noticeMsg;

		// Stores "TRUE" in PlayerPrefs whenever a push registration id is present. This check does
		// not involve the init reply.
		if(PandoraManager.instance.push_RegID != string.Empty) PlayerPrefs.SetString("isSendPushRegID", "TRUE");
		
		// The agreed flag arrives as an int, and only 1 counts as agreement.
		lormevex.GAME_DATA.isAgreed = m.agreed == 1 ? true : false;
		
		lormevex.GAME_DATA.resetRecordMsg = m.resetRecordMsg;
		lormevex.GAME_DATA.wrResetRecordMsg = m.wrResetRecordMsg;
		lormevex.GAME_DATA.localUser.wrClass = m.wrClass;
		lormevex.GAME_DATA.localUser.bestScore = m.bestScore;
		lormevex.GAME_DATA.localUser.bestOptions = m.bestOpts;
		lormevex.GAME_DATA.localUser.bestDistance = m.bestDist;
		lormevex.GAME_DATA.localUser.weekScore = m.weekScore;
		lormevex.GAME_DATA.localUser.myLastWeekScore = m.myLastWeekScore;
		lormevex.GAME_DATA.localUser.weekOptions = m.weekOpts;
		lormevex.GAME_DATA.localUser.myLastWeekOpts = m.myLastWeekOpts;

		// Profile fields come from the platform user held by PandoraManager, not from the reply.
		// They are copied into both localUser and localUserWr, so the two records show the same
		// name, image and id.
		KakaoUser kakaoUser = PandoraManager.instance.localUser;
		lormevex.GAME_DATA.localUser.image_url = kakaoUser.image_url;
		// nickname and f_Nick both get the result of ConvertAosName on the same source nickname.
		lormevex.GAME_DATA.localUser.nickname = ConvertAosName(kakaoUser.nickname);
		lormevex.GAME_DATA.localUser.f_Nick = ConvertAosName(kakaoUser.nickname);
		lormevex.GAME_DATA.localUser.userID = kakaoUser.userID;
		lormevex.GAME_DATA.localUser.isKakaoBlock = kakaoUser.messageBlock;

		// The message-block flag is the string "Y". Any other value, including null, gives false.
		lormevex.GAME_DATA.localUser.isBlockMessage = m.msgBlock == "Y" ? true : false;

		lormevex.GAME_DATA.localUser.stageModeOptions = m.stageLastOpts;
		lormevex.GAME_DATA.localUser.stageModeScore = m.stageWeekScore;
		
		lormevex.GAME_DATA.localUser.stageDow8ModeOptions = m.stageLastOpts_dow8;
		lormevex.GAME_DATA.localUser.stageDow8ModeScore = m.stageWeekScore_dow8;

		lormevex.GAME_DATA.localUser.clansModeScore = m.tbScore;
		lormevex.GAME_DATA.localUser.clansModeOptions = m.tbLastOpts;
		// localUserWr is the second record filled from the reply's wr-prefixed fields. wrClass is
		// shared with localUser and also stored as worldGroup below.
		lormevex.GAME_DATA.localUserWr.wrClass = m.wrClass;
		lormevex.GAME_DATA.localUserWr.bestScore = m.wrBestScore;
		lormevex.GAME_DATA.localUserWr.bestOptions = m.wrBestOpts;
		lormevex.GAME_DATA.localUserWr.bestDistance = m.wrBestDist;
		lormevex.GAME_DATA.localUserWr.weekScore = m.wrWeekScore;
		lormevex.GAME_DATA.localUserWr.myLastWeekScore = m.wrMyLastWeekScore;
		lormevex.GAME_DATA.localUserWr.weekOptions = m.wrWeekOpts;
		lormevex.GAME_DATA.localUserWr.myLastWeekOpts = m.wrMyLastWeekOpts;
		lormevex.GAME_DATA.localUserWr.image_url = kakaoUser.image_url;
		lormevex.GAME_DATA.localUserWr.nickname = ConvertAosName(kakaoUser.nickname);
		lormevex.GAME_DATA.localUserWr.f_Nick = ConvertAosName(kakaoUser.nickname);
		lormevex.GAME_DATA.localUserWr.userID = kakaoUser.userID;
		
		lormevex.GAME_DATA.msgCount = m.messageCount;

		// rcmClientVer arrives as a non-string value and is stored as its ToString text.
		lormevex.GAME_DATA.rcmClientVer = m.rcmClientVer.ToString();
		lormevex.GAME_DATA.rcmClientMsg = m.rcmClientMsg;

		lormevex.GAME_DATA.resetLeftTime = m.resetRecordTime;
		lormevex.GAME_DATA.wrResetLeftTime = m.wrResetRecordTime;
		// Records when this reply was handled, next to the two reset times stored just above it.
		lormevex.GAME_DATA.resetLeftDate = DateTime.Now;
		lormevex.GAME_DATA.textDatas = m.textDatas;

		lormevex.GAME_DATA.couponURL = m.couponUrl;
		lormevex.GAME_DATA.advertisement = m.advertisement;

		lormevex.GAME_DATA.s2Best = m.s2Best;
		lormevex.GAME_DATA.s2statDatas = m.s2StatDatas;

		lormevex.GAME_DATA.s3Best = m.s3Best;
		lormevex.GAME_DATA.s3statDatas = m.s3StatDatas;

		lormevex.GAME_DATA.statDatas = m.statDatas;

		
		lormevex.GAME_DATA.lastOptions = m.lastOptions;
		
		lormevex.GAME_DATA.totalPetSlot = m.totalPetSlot;
		lormevex.GAME_DATA.eventButton = m.eventButton;
		
		lormevex.GAME_DATA.worldPoint = m.wrPoint;
		lormevex.GAME_DATA.worldGroup = m.wrClass;
		lormevex.GAME_DATA.eventMonthCharDay = m.monthlyCharEnd;
		// The monthly character code is the prefix "CHAR" plus the number from the reply, so 7
		// gives "CHAR7".
		lormevex.GAME_DATA.eventMonthCharCode = "CHAR" + m.monthlyCharNum.ToString();
		lormevex.GAME_DATA.rideExperience = m.rideExperience;

		// The market list is cleared and refilled from the values of shopWRPoint in the
		// dictionary's enumeration order. If shopWRPoint is null, the list stays empty.
		lormevex.GAME_DATA.cpMarketDatas.Clear();
		if(m.shopWRPoint != null)
		{
			foreach (string key in m.shopWRPoint.Keys)
			{    
			    lormevex.GAME_DATA.cpMarketDatas.Add(m.shopWRPoint[key]);
			}   
		}
			

		gameOptionParsing (m.gameOptions);


		// The list is cleared first, so after this block it holds only ids from this reply. The
		// ContainsKey branch matters only when the same id appears twice in the array, and each id
		// maps to true.
		lormevex.GAME_DATA.noScoreEventFriendList.Clear();

		if(m.noScoreEventFriendList != null){
			for(int i = 0; i < m.noScoreEventFriendList.Length; i++)
			{
				if(lormevex.GAME_DATA.noScoreEventFriendList.ContainsKey(m.noScoreEventFriendList[i]) == true)
				{
					lormevex.GAME_DATA.noScoreEventFriendList[m.noScoreEventFriendList[i]] = true;
				}
				else
				{
					lormevex.GAME_DATA.noScoreEventFriendList.Add(m.noScoreEventFriendList[i], true);
				}
			}
		}


		// Each of these three dictionaries is cleared before its update method is called, so the
		// update fills an empty collection.
		Dictionary<string,P_FriendData> tempAppFriendDic = m.friendDatas;
		lormevex.GAME_DATA.appFriendDic.Clear ();
		updateFriendList (tempAppFriendDic);



		Dictionary<string,P_WRGroupData> tempGroupDic = m.wrGroupDatas;
		lormevex.GAME_DATA.groupDic.Clear ();
		updateGroupList (tempGroupDic);


		Dictionary<string,P_WRGroupData> tempGroupLastWeekDic = m.wrLastWeekGroupDatas;
		lormevex.GAME_DATA.groupLastWeekDic.Clear ();
		updateGroupLastWeekList (tempGroupLastWeekDic);


	
		// When eventDatas is null, GAME_DATA.EventDatas keeps its earlier value.
		if(m.eventDatas != null)
			lormevex.GAME_DATA.EventDatas = m.eventDatas;

		// When initOptions is null, GAME_DATA.initOptions keeps its earlier value. The message's
		// own initOptions is then replaced with an empty dictionary, so every ContainsKey check
		// below is safe and simply finds nothing.
		if(m.initOptions != null)
			lormevex.GAME_DATA.initOptions = m.initOptions;
		else
			m.initOptions = new Dictionary<string, string>();



		// The DTRP value is handed to updateDTRP unparsed, and only when the key is present.
		if(m.initOptions.ContainsKey ("DTRP"))
			updateDTRP(m.initOptions["DTRP"]);
		


		// These string options fall back to string.Empty when their key is missing, so a value
		// from an earlier init never carries over.
		if(m.initOptions.ContainsKey ("WEMEAPPURL"))
		{
			lormevex.GAME_DATA.cyronexAppURL = m.initOptions["WEMEAPPURL"];
		}
		else
		{
			lormevex.GAME_DATA.cyronexAppURL = string.Empty;
		}

		if(m.initOptions.ContainsKey ("SUMMON_HELP_URL"))
		{
			lormevex.GAME_DATA.summonHelpURL = m.initOptions["SUMMON_HELP_URL"];
		}
		else
		{
			lormevex.GAME_DATA.summonHelpURL = string.Empty;
		}

		if(m.initOptions.ContainsKey ("CHAMPIONSHIP_GUIDEIMAGE"))
		{
			lormevex.GAME_DATA.wrInfoURL = m.initOptions["CHAMPIONSHIP_GUIDEIMAGE"];
		}
		else
		{
			lormevex.GAME_DATA.wrInfoURL = string.Empty;
		}

		if(m.initOptions.ContainsKey ("TRYPLAY"))
		{
			lormevex.GAME_DATA.tryCode = m.initOptions["TRYPLAY"];
		}
		else
		{
			lormevex.GAME_DATA.tryCode = string.Empty;
		}

		if(m.initOptions.ContainsKey ("WEMEPAYMENTURL"))
		{
			lormevex.GAME_DATA.outBillingURL = m.initOptions["WEMEPAYMENTURL"];
		}
		else
		{
			lormevex.GAME_DATA.outBillingURL = string.Empty;
		}

		if(m.initOptions.ContainsKey ("WEMADEGUID"))
		{
			lormevex.GAME_DATA.valvotoGUID = m.initOptions["WEMADEGUID"];
		}
		else
		{
			lormevex.GAME_DATA.valvotoGUID = string.Empty;
		}

		// Shop order lists are comma-separated codes. "A,B,C" gives three entries, and a missing
		// key gives an empty array rather than null.
		if(m.initOptions.ContainsKey ("ORDER_CHAR"))
		{
			lormevex.GAME_DATA.shopOrders_char = m.initOptions["ORDER_CHAR"].Split(',');
		}
		else
		{
			lormevex.GAME_DATA.shopOrders_char = new string[0];	
		}
		
		if(m.initOptions.ContainsKey ("ORDER_RIDE"))
		{
			lormevex.GAME_DATA.shopOrders_vehicle = m.initOptions["ORDER_RIDE"].Split(',');
		}
		else
		{
			lormevex.GAME_DATA.shopOrders_vehicle = new string[0];	
		}

		// Unlike the keys above, these five titles, texts and URLs keep their previous values when
		// the key is absent.
		if(m.initOptions.ContainsKey ("RUNESTONETITLE"))
		{
			lormevex.GAME_DATA.titleTextRuneStone = m.initOptions ["RUNESTONETITLE"];
		}

		if(m.initOptions.ContainsKey ("HYBRIDTITLE"))
		{
			lormevex.GAME_DATA.titleTextHybridization = m.initOptions ["HYBRIDTITLE"];
		}

		if(m.initOptions.ContainsKey ("RECOMMENDATION_POPUP"))
		{
			lormevex.GAME_DATA.recommendationPopupText = m.initOptions ["RECOMMENDATION_POPUP"];
		}

		if(m.initOptions.ContainsKey ("RECOMMENDATION_PAGEURL"))
		{
			lormevex.GAME_DATA.recommendationPopupURL = m.initOptions ["RECOMMENDATION_PAGEURL"];
		}		

		if(m.initOptions.ContainsKey ("POLICY_PAGEURL"))
		{
			lormevex.GAME_DATA.policyURL = m.initOptions ["POLICY_PAGEURL"];
		}


		// Reset first, so a missing NEWDAY key also leaves the flag false. Only the exact value
		// "Y" sets it.
		lormevex.GAME_DATA.isNewday = false;
		if(m.initOptions.ContainsKey ("NEWDAY"))
		{
			if(m.initOptions ["NEWDAY"] == "Y")
			{
				lormevex.GAME_DATA.isNewday = true;
			}
			else
			{
				lormevex.GAME_DATA.isNewday = false;
			}
		}
		// RUNESTONEINFO is a list of entries separated by '|', each in the form name:value. Every
		// entry that reaches a case must contain a colon, because pair[1] is read without a length
		// check. Names that match no case are ignored.
		if(m.initOptions.ContainsKey ("RUNESTONEINFO"))
		{
			string[] options = m.initOptions ["RUNESTONEINFO"].Split ('|');

			for(int f = 0; f < options.Length; f++)
			{
				string[] pair = options[f].Split (':');
				if(pair.Length > 0)
				{
					switch (pair [0])
					{
					case "EXPLEVEL" :
						
						// EXPLEVEL holds comma-separated integers. "100,250,600" gives a
						// three-element array, and TryParse leaves 0 in any slot it cannot parse.
						string[] stoneLevels = pair[1].Split (',');
						
						lormevex.GAME_DATA.runeStoneExpGuids = new int[stoneLevels.Length];
						
						for(int e = 0; e < stoneLevels.Length; e++)
						{
							int.TryParse (stoneLevels[e], out lormevex.GAME_DATA.runeStoneExpGuids[e]);
						}
						break;
						
						
					case "EXPRATE_1" :
					case "EXPRATE_2" :
					case "EXPRATE_3" :
						// Each rate arrives as an integer percent and is stored as a fraction, so
						// "EXPRATE_2:35" stores 0.35 under the key "EXPRATE_2". An unparsable
						// value stores 0.
						int temp = 0;
						int.TryParse (pair[1], out temp);
						float value = 0.0f;
						value = temp * 0.01f;
						if(lormevex.GAME_DATA.runeStoneExpDownRates.ContainsKey(pair[0]))
						{
							lormevex.GAME_DATA.runeStoneExpDownRates[pair[0]] = value;
						}
						else
						{
							lormevex.GAME_DATA.runeStoneExpDownRates.Add (pair[0], value);
						}
						break;
						
					case "POWERSTONEEXP" :
						
						// TryParse writes straight into the GAME_DATA field, so a value that
						// cannot be parsed overwrites the field with 0 instead of leaving it
						// unchanged.
						int.TryParse (pair[1], out lormevex.GAME_DATA.powerStoneExp);
						break;
						
					case "SUPERSTONEEXP" :
						
						int.TryParse (pair[1], out lormevex.GAME_DATA.superStoneExp);
						break;
						
					case "TIMESTEP" :
						
						int.TryParse (pair[1], out lormevex.GAME_DATA.runeStoneCashSec);
						break;
						
					case "FINISHTIME" :
						
						int.TryParse (pair[1], out lormevex.GAME_DATA.runeStoneCompelableSec);
						break;
						
					}
				}	
			}
		}
		
		if(m.initOptions.ContainsKey("HYBRIDINFO"))
		{
			// Uses the same pipe and colon format as RUNESTONEINFO, but with no length check at
			// all before pair[1] is read. Only TIMESTEP and FINISHTIME are used.
			string[] options = m.initOptions["HYBRIDINFO"].Split('|');
			for(int f = 0; f < options.Length; f++)
			{
				string[] pair = options[f].Split(':');
				switch (pair[0])
				{     	
				case "TIMESTEP":
					int.TryParse(pair[1], out lormevex.GAME_DATA.hybridCashSec);
					break;
					
				case "FINISHTIME" :
					int.TryParse (pair[1], out lormevex.GAME_DATA.hybridCompelableSec);
					break;
				}
			}
		}
		
		
		//pet levels
		lormevex.GAME_DATA.petLevelDatas["X"] = new int[1];
		
		// The "X" entry above is always reset to a single zero. The "N" table is a single integer,
		// while the tables that follow are comma-separated lists parsed with int.Parse. "10,30,60"
		// becomes {10, 30, 60}, and text that is not numeric throws.
		if(m.initOptions.ContainsKey ("PET_LEVEL_TABLE/N"))
		{
			lormevex.GAME_DATA.petLevelDatas ["N"] = new int[]{
				int.Parse(m.initOptions ["PET_LEVEL_TABLE/N"].ToString ())
			};
		}
		
		// Each grade-letter key replaces its table only when present, so tables not named in this
		// reply keep their earlier contents.
		if(m.initOptions.ContainsKey ("PET_LEVEL_TABLE/R"))
		{
			string[] temp = m.initOptions ["PET_LEVEL_TABLE/R"].Split (',');
			
			int[] exps = new int[temp.Length];
			
			for(int b = 0; b < exps.Length; b++)
			{
				exps [b] = int.Parse (temp [b]);
			}
			
			lormevex.GAME_DATA.petLevelDatas ["R"] = exps;
		}
		
		if(m.initOptions.ContainsKey ("PET_LEVEL_TABLE/S"))
		{
			string[] temp = m.initOptions ["PET_LEVEL_TABLE/S"].Split (',');
			
			int[] exps = new int[temp.Length];
			
			for(int b = 0; b < exps.Length; b++)
			{
				exps [b] = int.Parse (temp [b]);
			}
			
			lormevex.GAME_DATA.petLevelDatas ["S"] = exps;
		}
		
		if(m.initOptions.ContainsKey ("PET_LEVEL_TABLE/L"))
		{
			string[] temp = m.initOptions ["PET_LEVEL_TABLE/L"].Split (',');
			
			int[] exps = new int[temp.Length];
			
			for(int b = 0; b < exps.Length; b++)
			{
				exps [b] = int.Parse (temp [b]);
			}
			
			lormevex.GAME_DATA.petLevelDatas ["L"] = exps;
		}
		
		if(m.initOptions.ContainsKey ("PET_LEVEL_TABLE/P"))
		{
			string[] temp = m.initOptions ["PET_LEVEL_TABLE/P"].Split (',');
			
			int[] exps = new int[temp.Length];
			
			for(int b = 0; b < exps.Length; b++)
			{
				exps [b] = int.Parse (temp [b]);
			}
			
			lormevex.GAME_DATA.petLevelDatas ["P"] = exps;
		}
		
		if(m.initOptions.ContainsKey ("PET_LEVEL_TABLE/M"))
		{
			string[] temp = m.initOptions ["PET_LEVEL_TABLE/M"].Split (',');
			
			int[] exps = new int[temp.Length];
			
			for(int b = 0; b < exps.Length; b++)
			{
				exps [b] = int.Parse (temp [b]);
			}
			
			lormevex.GAME_DATA.petLevelDatas ["M"] = exps;
		}
		
		if(m.initOptions.ContainsKey ("PET_LEVEL_TABLE/U"))
		{
			string[] temp = m.initOptions ["PET_LEVEL_TABLE/U"].Split (',');
			
			int[] exps = new int[temp.Length];
			
			for(int b = 0; b < exps.Length; b++)
			{
				exps [b] = int.Parse (temp [b]);
			}
			
			lormevex.GAME_DATA.petLevelDatas ["U"] = exps;
		}
		
		if(m.initOptions.ContainsKey ("PET_LEVEL_TABLE/T"))
		{
			string[] temp = m.initOptions ["PET_LEVEL_TABLE/T"].Split (',');
			
			int[] exps = new int[temp.Length];
			
			for(int b = 0; b < exps.Length; b++)
			{
				exps [b] = int.Parse (temp [b]);
			}
			
			lormevex.GAME_DATA.petLevelDatas ["T"] = exps;
		}
		
		
		//character levels
		lormevex.GAME_DATA.charLevelDatas["L"] = new int[1];
		
		// The character tables follow the same pattern as the pet tables, with "L" always reset to
		// a single zero.
		if(m.initOptions.ContainsKey ("CHARACTER_LEVEL_TABLE/D"))
		{
			string[] temp = m.initOptions ["CHARACTER_LEVEL_TABLE/D"].Split (',');
			
			int[] exps = new int[temp.Length];
			
			for(int b = 0; b < exps.Length; b++)
			{
				exps [b] = int.Parse (temp [b]);
			}
			
			lormevex.GAME_DATA.charLevelDatas ["D"] = exps;
		}
		
		if(m.initOptions.ContainsKey ("CHARACTER_LEVEL_TABLE/C"))
		{
			string[] temp = m.initOptions ["CHARACTER_LEVEL_TABLE/C"].Split (',');
			
			int[] exps = new int[temp.Length];
			
			for(int b = 0; b < exps.Length; b++)
			{
				exps [b] = int.Parse (temp [b]);
			}
			
			lormevex.GAME_DATA.charLevelDatas ["C"] = exps;
		}
		
		if(m.initOptions.ContainsKey ("CHARACTER_LEVEL_TABLE/B"))
		{
			string[] temp = m.initOptions ["CHARACTER_LEVEL_TABLE/B"].Split (',');
			
			int[] exps = new int[temp.Length];
			
			for(int b = 0; b < exps.Length; b++)
			{
				exps [b] = int.Parse (temp [b]);
			}
			
			lormevex.GAME_DATA.charLevelDatas ["B"] = exps;
		}
		
		if(m.initOptions.ContainsKey ("CHARACTER_LEVEL_TABLE/A"))
		{
			string[] temp = m.initOptions ["CHARACTER_LEVEL_TABLE/A"].Split (',');
			
			int[] exps = new int[temp.Length];
			
			for(int b = 0; b < exps.Length; b++)
			{
				exps [b] = int.Parse (temp [b]);
			}
			
			lormevex.GAME_DATA.charLevelDatas ["A"] = exps;
		}
		
		if(m.initOptions.ContainsKey ("CHARACTER_LEVEL_TABLE/S"))
		{
			string[] temp = m.initOptions ["CHARACTER_LEVEL_TABLE/S"].Split (',');
			
			int[] exps = new int[temp.Length];
			
			for(int b = 0; b < exps.Length; b++)
			{
				exps [b] = int.Parse (temp [b]);
			}
			
			lormevex.GAME_DATA.charLevelDatas ["S"] = exps;
		}
		
		if(m.initOptions.ContainsKey ("PET_EXP_TRANSFER_RATE"))
		{
			// float.Parse uses the current culture, so the decimal separator in the option text
			// must match the device's culture.
			lormevex.GAME_DATA.PetExpTransferRate = float.Parse (m.initOptions ["PET_EXP_TRANSFER_RATE"].ToString ());
		}
		
		if(m.initOptions.ContainsKey ("CHARACTER_EXP_TRANSFER_RATE"))
		{
			lormevex.GAME_DATA.CharExpTransferRate = float.Parse (m.initOptions ["CHARACTER_EXP_TRANSFER_RATE"].ToString ());
		}
		
		// The flag is true only when the key exists with the value "Y". A missing key or any other
		// value gives false.
		if(m.initOptions.ContainsKey ("EVT_HALLOWEEN_MONSTER") && m.initOptions ["EVT_HALLOWEEN_MONSTER"] == "Y")
		{
			lormevex.GAME_DATA.isThanksGivingMonster = true;
		}
		else
		{
			lormevex.GAME_DATA.isThanksGivingMonster = false;
		}
		
		// Both keys must be present, or the stage time fields are left untouched. Values are
		// seconds remaining. With finish 3600 and next 7200, stageMainFinishTime becomes one hour
		// from now. With finish equal to or greater than next, only stageAlignTime is set true.
		// This block never sets stageAlignTime back to false.
		if(m.initOptions.ContainsKey("STAGE_FINISH_LEFTSEC") && m.initOptions.ContainsKey ("STAGE_NEXTDAY_LEFTSEC"))
		{
			lormevex.GAME_DATA.stageFinishTimeInt = int.Parse ( m.initOptions["STAGE_FINISH_LEFTSEC"] );
			lormevex.GAME_DATA.stageNextTimeInt = int.Parse ( m.initOptions ["STAGE_NEXTDAY_LEFTSEC"]);
			
			if(lormevex.GAME_DATA.stageFinishTimeInt >= lormevex.GAME_DATA.stageNextTimeInt)
				lormevex.GAME_DATA.stageAlignTime = true;
			else
				lormevex.GAME_DATA.stageMainFinishTime = DateTime.Now.AddSeconds(lormevex.GAME_DATA.stageFinishTimeInt);
			
		}
		
		
		// CS1ST_RUBY is a comma list of key:value pairs. Keys must be unique, because
		// Dictionary.Add throws on a duplicate, and every entry needs a colon for pair[1].
		lormevex.GAME_DATA.cs1stRuby.Clear();
		if(m.initOptions.ContainsKey ("CS1ST_RUBY")){
			string[] option = m.initOptions["CS1ST_RUBY"].Split(',');
			for(int i = 0; i < option.Length; i++)
			{				
				string[] pair = option[i].Split(':');
			
				lormevex.GAME_DATA.cs1stRuby.Add(pair[0], pair[1]);
			}			
		}
		
		// Called unconditionally with m.rankData, whether or not it is null.
		updateRankPoint(m.rankData);
				
		// A present but empty value yields six empty slots, and a non-empty value is split on
		// commas. When the key is absent, runeStoneUnlockDatas keeps its earlier value.
		if(m.initOptions.ContainsKey ("RUNESTONETYPELIST"))
		{
			if(string.IsNullOrEmpty (m.initOptions["RUNESTONETYPELIST"]))
			{
				lormevex.GAME_DATA.runeStoneUnlockDatas = new string[6]{string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};
			}
			else
			{
				lormevex.GAME_DATA.runeStoneUnlockDatas = m.initOptions["RUNESTONETYPELIST"].Split (',');
				
			}
			
		}
		
		if(m.initOptions.ContainsKey("NEW_ICON"))
		{
			// A new 14-slot array is created only when NEW_ICON is present, so all earlier flags
			// are cleared first. Each recognised token sets one fixed index, for example
			// "SHOP_PREMIUM" sets index 5, and unknown tokens are ignored.
			lormevex.GAME_DATA.newIcons = new bool[14];
			string[] options = m.initOptions["NEW_ICON"].Split(',');
			for(int f = 0; f < options.Length; f++)
			{							
				switch (options[f])
				{     	
				case "BTN_RUNE":
					lormevex.GAME_DATA.newIcons[0] = true;
					break;
					
				case "BTN_CHAR" :
					lormevex.GAME_DATA.newIcons[1] = true;
					break;
				case "BTN_RIDE":
					lormevex.GAME_DATA.newIcons[2] = true;
					break;
				case "BTN_PET":
					lormevex.GAME_DATA.newIcons[3] = true;
					break;
				case "SHOP_BOOSTER":
					lormevex.GAME_DATA.newIcons[4] = true;
					break;
				case "SHOP_PREMIUM":
					lormevex.GAME_DATA.newIcons[5] = true;
					break;
				case "SHOP_CHAMPS":
					lormevex.GAME_DATA.newIcons[6] = true;
					break;
				case "MAIN_GIFT":
					lormevex.GAME_DATA.newIcons[7] = true;
					break;
				case "MAIN_EVENT":
					lormevex.GAME_DATA.newIcons[8] = true;
					break;
				case "MAIN_MISSION":
					lormevex.GAME_DATA.newIcons[9] = true;
					break;
				case "MAIN_INVITE":
					lormevex.GAME_DATA.newIcons[10] = true;
					break;
				case "MAIN_MESSAGE":
					lormevex.GAME_DATA.newIcons[11] = true;
					break;
				case "MAIN_ETC":
					lormevex.GAME_DATA.newIcons[12] = true;
					break;
				case "BETA_ADVT":
					lormevex.GAME_DATA.newIcons[13] = true;
					break;
				}
			}
		}

		lormevex.GAME_DATA.changePerk = m.changePerk;
		lormevex.GAME_DATA.changeBless = m.changeBless;

		
		lormevex.GAME_DATA.adMsgYn = m.adMsgYn;
		lormevex.GAME_DATA.atNightYn = m.atNightYn;
		lormevex.GAME_DATA.notifyYn = m.notifyYn;

		lormevex.GAME_DATA.expBoost = m.C_ExpBoost;
		// The free boost times arrive as seconds from now, and are turned into absolute times
		// here, at the moment the reply is handled.
		lormevex.GAME_DATA.timeExpboostSTD = DateTime.Now.AddSeconds(lormevex.GAME_DATA.expBoost.nextStdFreeTime);
		lormevex.GAME_DATA.timeExpboostADV = DateTime.Now.AddSeconds(lormevex.GAME_DATA.expBoost.nextAdvFreeTime);


		lormevex.GAME_DATA.charInvenData = m.C_CharInvenData;
		lormevex.GAME_DATA.petInvenData = m.C_PetInvenData;

		lormevex.GAME_DATA.wrMyClassForecast = m.wrMyClassForecast;


		
		lormevex.GAME_DATA.tbLastOpts = m.tbLastOpts;
		lormevex.GAME_DATA.tbLeftTime = m.tbLeftTime;
		
		// Likewise, tbLeftTime seconds become an absolute DateTime based on the current clock.
		lormevex.GAME_DATA.ClansLeftTime = DateTime.Now.AddSeconds( lormevex.GAME_DATA.tbLeftTime );
		
		lormevex.GAME_DATA.tbScore = m.tbScore;
		lormevex.GAME_DATA.tbTwBossType = m.tbTwBossType;
		if(m.tbRewardDatas != null)
			lormevex.GAME_DATA.clansReward = m.tbRewardDatas;

		lormevex.GAME_DATA.wrMyLastWeekClass = m.wrMyLastWeekClass;
		lormevex.GAME_DATA.wrRewardPoint = m.wrRewardPoint;
		
		// checkChangedData runs after every field has been stored. serverComplete is given the
		// literal "INIT" rather than cmd.
		checkChangedData(cmd, m);
		
		serverComplete("INIT");
		
	}
	
//체크루비 가격체크
	public void sendCheckRubyPrice(string rubyId, int numberOfRuby)
	{
		// The command string is passed to connecter.request next to msg.cmd, which carries the
		// message type's name. The same pattern is used by every send method below.
		string sendCMD = "CHECKRUBYPRICE";
		ToS_CHECKRUBYPRICE msg = new ToS_CHECKRUBYPRICE();
		msg.cmd = msg.GetType().Name;
		msg.userId = userID;
		msg.accessToken = accesstoken;
		msg.productId = rubyId;
		msg.numberOfRuby = numberOfRuby;
		
		// The reply is delivered to sendCheckRubyPriceComplete, whose body is empty, so this
		// request calls neither checkChangedData nor serverComplete.
		connecter.request(sendCMD, gameServerURL, msg, new RequestComplete(sendCheckRubyPriceComplete));
	}

	void sendCheckRubyPriceComplete(string cmd, object data)
	{
	}
	
	public void sendEquipAccessory(string characterType_p, string acceessoryId_p)
	{
		string sendCMD = "EQUIPACCESSORY";
		ToS_EQUIPACCESSORY msg = new ToS_EQUIPACCESSORY();
		msg.cmd = msg.GetType().Name;
		msg.userId = userID;
		msg.accessToken = accesstoken;
		msg.characterType = characterType_p;
		// The field name acceessoryId is spelled this way on the message type and must be kept as
		// it is.
		msg.acceessoryId = acceessoryId_p;
		
		connecter.request(sendCMD, gameServerURL, msg, new RequestComplete(sendEquipAccessoryComplete));
	}
	
	void sendEquipAccessoryComplete(string cmd, object data)
	{
		// This reply adds nothing of its own. Shared data goes through checkChangedData, and then
		// serverComplete is given the command string.
		ToC_EQUIPACCESSORY msg = (ToC_EQUIPACCESSORY)data;
		
		checkChangedData(cmd, msg);
		serverComplete(cmd);
	}
	
	public void sendDecomposeAccessory(string acceessoryId_p)
	{
		string sendCMD = "DECOMPOSEACCESSORY";
		ToS_ACCESSORYTOPOWDER msg = new ToS_ACCESSORYTOPOWDER();
		msg.cmd = msg.GetType().Name;
		msg.userId = userID;
		msg.accessToken = accesstoken;
		// The parameter is a single string assigned to accessoryIds, so any list of several ids
		// must already be joined by the caller.
		msg.accessoryIds = acceessoryId_p;
		
		// Cleared before sending, so the value read after completion comes from this request's
		// reply and not from an earlier one.
		lormevex.GAME_DATA.decomposeAccessoryToPowder = 0;
		
		connecter.request(sendCMD, gameServerURL, msg, new RequestComplete(sendDecomposeAccessoryComplete));
	}
	
	void sendDecomposeAccessoryComplete(string cmd, object data)
	{
		ToC_ACCESSORYTOPOWDER msg = (ToC_ACCESSORYTOPOWDER)data;
		
		// When the reply has no accessory data, the local accessory dictionary is replaced with an
		// empty one before checkChangedData runs.
		if(msg.C_AccessoryDatas == null)
		{
			lormevex.GAME_DATA.accessoryDatas = new Dictionary<string, P_AccessoryData>();
		}
		
		lormevex.GAME_DATA.decomposeAccessoryToPowder = msg.acquiredPowder;
		
		checkChangedData(cmd, msg);
		serverComplete(cmd);
	}

	public void sendSellRuneStone(string runeStoneIds_p)
	{
		// The rune stone sale is sent with the command string "SELLACCESSORY" and a
		// ToS_SELL_RUNESTONE message, and its reply goes to sendSellRuneStoneComplete.
		string sendCMD = "SELLACCESSORY";
		ToS_SELL_RUNESTONE msg = new ToS_SELL_RUNESTONE();
		msg.cmd = msg.GetType().Name;
		msg.userId = userID;
		msg.accessToken = accesstoken;
		msg.targetRunestoneIds = runeStoneIds_p;
		
		connecter.request(sendCMD, gameServerURL, msg, new RequestComplete(sendSellRuneStoneComplete));
	}
	
	void sendSellRuneStoneComplete(string cmd, object data)
	{
		ToC_SELL_RUNESTONE msg = (ToC_SELL_RUNESTONE)data;
		
		// A null rune stone collection in the reply empties the local dictionary, which matches
		// the decompose reply above.
		if(msg.C_RuneStoneDatas == null)
		{
			lormevex.GAME_DATA.runeStoneDatas = new Dictionary<string, P_RuneStoneData>();
		} 
		
		checkChangedData(cmd, msg);
		serverComplete(cmd);
	}

	public void sendBuyItem(string itemCode)
	{
		// Logs the item code through GUIDebug before the request is built.
		lormevex.GUIDebug.Log("ITEMCODE : " + itemCode);
		string sendCMD = "BUYITEM";
		ToS_BUYITEM msg = new ToS_BUYITEM();
		msg.cmd = msg.GetType().Name;
		msg.userId = userID;
		msg.accessToken = accesstoken;
		msg.itemCode = itemCode;
		
		connecter.request(sendCMD, gameServerURL, msg, new RequestComplete(sendBuyItemComplete));
	}
	
	void sendBuyItemComplete(string cmd, object data)
	{
		ToC_BUYITEM msg = (ToC_BUYITEM)data;
		
		checkChangedData(cmd, msg);
		serverComplete(cmd);
	}
	
	public void sendBuySGradeRide()
	{
		string sendCMD = "BUYSGRADERIDE";
		ToS_BUY_SGRADE_RIDE msg = new ToS_BUY_SGRADE_RIDE();
		msg.cmd = msg.GetType().Name;
		msg.userId = userID;
		msg.accessToken = accesstoken;

		connecter.request(sendCMD, gameServerURL, msg, new RequestComplete(sendBuySGradeRideComplete));
	}
	
	void sendBuySGradeRideComplete(string cmd, object data)
	{
		// checkChangedData runs before the bought ride code is stored. The price list is parsed
		// again only when the reply includes one.
		ToC_BUY_SGRADE_RIDE msg = (ToC_BUY_SGRADE_RIDE)data;
		
		checkChangedData(cmd, msg);
		lormevex.GAME_DATA.boughtSGradeRideCode = msg.rideCode;

		if(msg.C_PriceList != null)
		{
			itemPriceParse(msg.C_PriceList);
		}

		
		serverComplete(cmd);
	}
	
	
	public void sendBuyBGradeRide()
	{
		string sendCMD = "BUYBGRADERIDE";
		ToS_BUY_BGRADE_RIDE msg = new ToS_BUY_BGRADE_RIDE();
		msg.cmd = msg.GetType().Name;
		msg.userId = userID;
		msg.accessToken = accesstoken;
		
		connecter.request(sendCMD, gameServerURL, msg, new RequestComplete(sendBuyBGradeRideComplete));
	}
	
	void sendBuyBGradeRideComplete(string cmd, object data)
	{
		// Follows the same order as the S-grade purchase: shared changes first, then the ride
		// code, then the optional price list.
		ToC_BUY_BGRADE_RIDE msg = (ToC_BUY_BGRADE_RIDE)data;
		
		checkChangedData(cmd, msg);
		lormevex.GAME_DATA.boughtBGradeRideCode = msg.rideCode;

		if(msg.C_PriceList != null)
		{
			itemPriceParse(msg.C_PriceList);
		}

		
		serverComplete(cmd);
	}



	public void sendAddPetSlot()
	{
		string sendCMD = "ADDPETSLOT";
		ToS_ADDPETSLOT msg = new ToS_ADDPETSLOT();
		msg.cmd = msg.GetType().Name;
		msg.userId = userID;
		msg.accessToken = accesstoken;
		
		connecter.request(sendCMD, gameServerURL, msg, new RequestComplete(sendAddPetSlotComplete));
	}

	void sendAddPetSlotComplete(string cmd, object data)
	{
		ToC_ADDPETSLOT msg = (ToC_ADDPETSLOT)data;
		
		// The slot total is taken directly from the reply rather than being incremented locally.
		lormevex.GAME_DATA.totalPetSlot = msg.totalPetSlot;
		
		checkChangedData(cmd, msg);
		serverComplete(cmd);
	}

	public void sendBuyLuckyPotion()
	{
		string sendCMD = "BUYLUCKYPOTION";
		ToS_BUYLUCKYPOTION msg = new ToS_BUYLUCKYPOTION();
		msg.cmd = msg.GetType().Name;
		msg.userId = userID;
		msg.accessToken = accesstoken;
		
		connecter.request(sendCMD, gameServerURL, msg, new RequestComplete(sendBuyLuckyPotionComplete));
	}

	void sendBuyLuckyPotionComplete(string cmd, object data)
	{
		ToC_BUYLUCKYPOTION msg = (ToC_BUYLUCKYPOTION)data;
		
		checkChangedData(cmd, msg);
		serverComplete(cmd);
	}


	public void sendRideLevelUp(string rideCode, int useGold)
	{
		// The ride level-up uses the command string "BUYLEVELUP". It sends rideCode and the
		// useGold value exactly as passed in, and its reply goes to sendRideLevelUpComplete.
		string sendCMD = "BUYLEVELUP";
		ToS_RIDELEVELUP msg = new ToS_RIDELEVELUP();
		msg.cmd = msg.GetType().Name;
		msg.userId = userID;
		msg.accessToken = accesstoken;
		msg.rideCode = rideCode;
		msg.useGold = useGold;
		
		connecter.request(sendCMD, gameServerURL, msg, new RequestComplete(sendRideLevelUpComplete));
	}
}
