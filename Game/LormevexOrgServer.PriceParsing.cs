/*
 * Sends two game requests, a friend-detail lookup and a message-block toggle, whose completion
 * callbacks write the reply into lormevex.GAME_DATA before calling serverComplete. The rest turns
 * server tables into client state: itemPriceParse takes the whole price list and hands each table
 * to its own parser, which mostly clears its target collection in lormevex.Shop and rebuilds it.
 * Values arrive as strings split on ',', ';' or '|' into entries, each entry split on ':' into a
 * code and its value. Parsers that return on null before clearing keep the previous data, while
 * specialPriceParsing and saleInfoParsing reset their fields first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// LORMEVEX 조직형서버 서버 패킷 처리
/// Organization server packet processing
/// </summary>

public partial class LormevexOrgServer : MonoBehaviour
{
    #region Game

    /// <summary>
    /// Asks the game server for one friend's details; type is sent as friendType, and
    /// sendDetailUserInfoComplete picks the cache from the friendType found in the reply.
    /// </summary>
    public void sendDetailUserInfo(string friendId, string type)
    {
        string cmd = "USERDETAILINFO";

        //GAME_DATA에 같은 타입 이름으로 저장하기 위해
        if ( type == "CLANS" )
            type = "TEAMBATTLE";

        // Only CLANS is renamed because the completion switch has a TEAMBATTLE case that fills
        // clansFriendDatas and no CLANS case, so a CLANS friendType coming back would fall through
        // to champFriendDatas.
        ToS_DETAILFRIENDDATA data = new ToS_DETAILFRIENDDATA();
        // The packet's own cmd field carries the class name ToS_DETAILFRIENDDATA, while the
        // separate cmd string USERDETAILINFO goes to request and is handed back to the callback.
        data.cmd = data.GetType().Name;
        data.userId = userID;
        data.accessToken = accesstoken;
        data.friendId = friendId;
        data.friendType = type;

        // The reply is routed to sendDetailUserInfoComplete together with this same cmd string.
        this.connecter.request(cmd, gameServerURL, data, sendDetailUserInfoComplete);
    }

    /// <summary>
    /// Casts the reply, runs checkChangedData on it, stores it in one friend cache keyed by
    /// friendId, and only then signals completion, so the cache is already updated when
    /// serverComplete runs.
    /// </summary>
    void sendDetailUserInfoComplete(string cmd, object data)
    {
        // The cast throws InvalidCastException if any other type is handed back, and it does so
        // before any cache is touched.
        ToC_DETAILFRIENDDATA info = (ToC_DETAILFRIENDDATA)data;
        checkChangedData(cmd, info);

        // 정보 갱신
        switch ( info.friendType )
        {
            // A friend already cached is replaced by the response, otherwise the response is
            // added.
            case "FRIEND":
                lormevex.GAME_DATA.classicFriendDatas[info.friendId] = info;
                break;

            case "STAGE":
                lormevex.GAME_DATA.stageFriendDatas[info.friendId] = info;
                break;

            case "STAGE_DOW8":
                lormevex.GAME_DATA.stageDow8FriendDatas[info.friendId] = info;
                break;

            case "TEAMBATTLE":
                lormevex.GAME_DATA.clansFriendDatas[info.friendId] = info;
                break;

            // Any friendType not matched above, null included, lands in champFriendDatas.
            default:
                lormevex.GAME_DATA.champFriendDatas[info.friendId] = info;
                break;
        }

        // 다 받으면
        serverComplete(cmd);
    }

    /// <summary>
    /// Sends the wanted block setting as the string Y or N; the local flag is not changed here but
    /// later, from the reply, in sendMessageBlockComplete.
    /// </summary>
    public void sendMessageBlock(bool isBlock)
    {
        string cmd = "MESSAGE_BLOCK";

        ToS_MSGBLOCKTOGGLE data = new ToS_MSGBLOCKTOGGLE();
        data.cmd = data.GetType().Name;
        data.userId = userID;
        data.accessToken = accesstoken;
        if ( isBlock )
            data.msgBlock = "Y";
        else
            data.msgBlock = "N";

        this.connecter.request(cmd, gameServerURL, data, sendMessageBlockComplete);
    }

    void sendMessageBlockComplete(string cmd, object data)
    {
        ToC_MSGBLOCKTOGGLE info = (ToC_MSGBLOCKTOGGLE)data;
        checkChangedData(cmd, info);

        // The flag follows the server's answer rather than the requested value: only an exact Y
        // turns blocking on, and N, null or anything else turns it off.
        lormevex.GAME_DATA.localUser.isBlockMessage = (info.msgBlock == "Y");

        serverComplete(cmd);
    }
    #endregion Game

    // Appsflyer 용 데이타 Get함수
    protected Dictionary<string, string> GetSenderName()
    {
        // A new dictionary is built on every call, so a caller can add entries to it without
        // affecting later calls; its single entry holds the local user's nickname under
        // sender_name.
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("sender_name", lormevex.GAME_DATA.localUser.nickname);

        return eventValue;
    }

    #region Data Parsing

    #region 초기설정 데이터 파싱

    /// <summary>
    /// Rebuilds stageSettingDatas as one string map per stage index, holding the stage's NEED value
    /// plus each OPTS code that CheckSetCode accepts.
    /// </summary>
    void parseStageSettingAll(Dictionary<string, P_StageOpts> data)
    {
        // Null input returns before Clear, so the settings loaded earlier stay in place.
        if ( data == null )
            return;

        lormevex.GAME_DATA.stageSettingDatas.Clear();

        foreach ( string _stageIndex in data.Keys )
        {
            Dictionary<string, string> pair = new Dictionary<string, string>();
            pair.Clear();

            pair["NEED"] = data[_stageIndex].NEED;

            // OPTS is a comma-separated list of code:value entries; for example A:3,B:5 adds A=3
            // and B=5 when CheckSetCode accepts both codes.
            string[] datas = data[_stageIndex].OPTS.Split(new char[] { ',' });
            foreach ( string data2 in datas )
            {
                // Each accepted entry needs a ':' because data3[1] is read once the code passes
                // CheckSetCode; any text after a second ':' is dropped.
                string[] data3 = data2.Split(new char[] { ':' });
                if ( !CheckSetCode(data3[0]) )
                    continue;

                // Indexer assignment means a repeated code keeps its last value, and a code named
                // NEED would overwrite the NEED value set above.
                pair[data3[0]] = data3[1];
            }


            lormevex.GAME_DATA.stageSettingDatas[_stageIndex] = pair;
        }
    }
    #endregion 초기설정 데이터 파싱


    #region 상점 데이터 파싱
    /// <summary>
    ///  Item Price 1:helm;M:3300;ICON:height_up_S; DC: Y;OP:1;  2:weapon;M:1800;ICON:attack_up_S; DC: Y;OP:1;  3:armor;M:2400;ICON:defense_up_S; DC:Y; OP:1;  5:hp_up_M;M:22;ICON:hp_up_M;  7:attack_up_recover;M:36;ICON:attack_up_recover;  8:toll_range_up_S;M:240;ICON:toll_range_up_S;  10:speed_up_recover;M:110;ICON:speed_up_recover;;ITM_S1:helm;M:0;G:800;ICON:height_up_S;;ITM_S2:weapon;M:0;G:1200;ICON:attack_up_S;;ITM_S3:armor;M:0;G:1800;ICON:defense_up_S;;ITM_S4:random;M:0G:2000;ICON:random_S;
    /// </summary>

    // Item Price
    void itemPriceParse(P_PriceList data)
    {
        // Each table goes to its own parser in this order; a parser that throws, for example
        // int.Parse on a non-numeric price, stops the rest, so the later tables keep whatever they
        // held before.
        itemParsing(data.itemPrice, data.luckyPotionPrice);
        lifeParsing(data.lifePrice);
        coinParsing(data.moneyPrice);
        goldParsing(data.goldPrice);
        rideParsing(data.ridePrice);
        rideEv1Parsing(data.rideEvPrice);
        petParsing(data.petPrice);
        levelupParsing(data.levelUpPrice);
        exlevelupParsing(data.exLevelUpPrice);
        exgoldlevelupParsing(data.exGoldLevelUpPrice);
        levelUpItemPriceParsing(data.lvUpItemPrice);
        runestonePriceParsing(data.runeStonePrice);
        runestoneRideGrade(data.exploreRideRates);
        // The raw runestone dictionary is kept alongside the NORMAL and PREMIUM prices that
        // runestonePriceParsing pulled from it.
        lormevex.Shop.runeStonePriceList = data.runeStonePrice;

        lormevex.Shop.runestoneSellPrice = data.runestoneSellPrice;
        lormevex.Shop.cpshopPriceList = data.cpShopPrice;
        lormevex.Shop.boostPriceList = data.expBoostPrice;

        lormevex.Shop.magicweaponSellPrice = data.sellWeaponPrice;
        lormevex.Shop.magicweaponEnchantPrice = data.enchantWeaponPrice;

        // blessChangePrice is read by position, not by code: the first four comma entries set ruby
        // 1, ruby 2, magic powder 1 and magic powder 2 from the text after ':', and later entries
        // are ignored. For example a:10,b:20,c:5,d:8 gives 10, 20, 5 and 8.
        string[] datas = data.blessChangePrice.Split(new char[] { ',' });
        for ( int i = 0; i < datas.Length; i++ )
        {
            string[] data3 = datas[i].Split(new char[] { ':' });
            switch ( i )
            {
                case 0: lormevex.Shop.changeBlessPriceRuby1 = int.Parse(data3[1]); break;
                case 1: lormevex.Shop.changeBlessPriceRuby2 = int.Parse(data3[1]); break;
                case 2: lormevex.Shop.changeBlessPriceMagicPowder1 = int.Parse(data3[1]); break;
                case 3: lormevex.Shop.changeBlessPriceMagicPowder2 = int.Parse(data3[1]); break;
            }
        }

        // specialPriceParsing resets the ride grade prices and cashSpecialProduct before it reads,
        // so it also copes with a null table.
        specialPriceParsing(data.specialPrice);
        lormevex.Shop.petPriceList = data.summonPetPrice;
        // The summon pack dictionary is stored whole and also mined for the four pack prices.
        petPriceParsing(data.summonPetPrice);


        // 캐릭터 소환 가격
        lormevex.Shop.characterPackPrice = data.characterPackPrice;
        lormevex.Shop.characterSellPrice = data.characterSellPrice;
        lormevex.Shop.characterEnchantPrice = data.characterEnchantPrice;

        lormevex.Shop.accessoryToPowderList = data.accessoryToPowder;
        // saleInfoParsing turns off every sale flag before it applies this table.
        saleInfoParsing(data.saleInfo);
        eventInfoParsing(data.eventInfo);

        lormevex.Shop.shopBannerURL = data.shopBanner;
        lormevex.Shop.petBannerURL = data.petBanner;

        lormevex.Shop.AdventureLoadingInfoURL = data.dungeonInfo;
        lormevex.Shop.RuneStoneFineRewardInfoUrl = data.exploreRewardInfo;

        lormevex.Shop.gameGuideImgInfo = data.gameGuideImgInfo;
    }

    /// <summary>
    /// Only PRM, PRM10, BEST and SPECIAL are read and other pack keys are ignored; nothing is
    /// reset, so a pack missing from the table leaves its price at the previous value.
    /// </summary>
    void petPriceParsing(Dictionary<string, P_SummonPack> summonPetPrice)
    {
        foreach ( string packKey in summonPetPrice.Keys )
        {
            switch ( packKey )
            {
                case "PRM": lormevex.Shop.petPrmPrice = summonPetPrice[packKey].price; break;
                case "PRM10": lormevex.Shop.petPrm10Price = summonPetPrice[packKey].price; break;
                case "BEST": lormevex.Shop.petBestPrice = summonPetPrice[packKey].price; break;
                case "SPECIAL": lormevex.Shop.petSpecialPrice = summonPetPrice[packKey].price; break;
            }
        }
    }

    // 아이템보유현황 데이터
    void itemDataParse(Dictionary<string, int> data)
    {
        // The incoming dictionary replaces the held-items map as a whole; the character, ride and
        // pet methods below do the same for their own maps.
        lormevex.GAME_DATA.localUser.items = data;
    }

    // 캐릭터보유현황 데이터
    void characterDataParse(Dictionary<string, P_Character> data)
    {
        lormevex.GAME_DATA.localUser.characterData = data;
    }

    // 탈것보유현황 데이터
    void rideDataParse(Dictionary<string, P_Ride> data)
    {
        lormevex.GAME_DATA.localUser.rideData = data;
    }

    // 펫보유현황 데이터
    void petDataParse(Dictionary<string, P_PetEx> data)
    {
        lormevex.GAME_DATA.localUser.petData = data;
    }

    // Item 관련 가격표 파싱
    void itemParsing(Dictionary<string, string> datas, Dictionary<string, string> luckydatas)
    {
        // All three item lists are cleared so that a reload never mixes in items from the previous
        // price list.
        lormevex.Shop.itemPriceList.Clear();
        lormevex.Shop.itemPremiumPriceList.Clear();
        lormevex.Shop.itemStagePriceList.Clear();

        // 스테이지 상점은 무조건 네개
        lormevex.Shop.itemStagePriceList.Add(new lormevex.ItemPrice());
        // Pre-filling four empty slots lets ITM_S1 to ITM_S4 be written by index in any order; a
        // stage slot missing from the table stays an empty ItemPrice.
        lormevex.Shop.itemStagePriceList.Add(new lormevex.ItemPrice());
        lormevex.Shop.itemStagePriceList.Add(new lormevex.ItemPrice());
        lormevex.Shop.itemStagePriceList.Add(new lormevex.ItemPrice());

        // Each value is a ';' list of code:value pairs; for example M:0;G:800;ICON:height_up_S
        // gives money 0, gold 800 and that icon, and codes other than M, G, ICON, DC and OP are
        // skipped.
        foreach ( string _itemIndex in datas.Keys )
        {
            string[] data = datas[_itemIndex].Split(new char[] { ';' });
            lormevex.ItemPrice itemData = new lormevex.ItemPrice();
            itemData.name = _itemIndex;
            itemData.amount = 1;
            foreach ( string data2 in data )
            {
                // A pair without ':' fails only if its code matches a case, since data3[1] is read
                // only there; an empty pair left by a trailing ';' matches nothing and is skipped.
                string[] data3 = data2.Split(new char[] { ':' } );
                switch ( data3[0] )
                {
                    case "M": itemData.money = int.Parse(data3[1]); break;
                    case "G": itemData.gold = int.Parse(data3[1]); break;
                    case "ICON": itemData.icon = data3[1]; break;
                    case "DC": itemData.dc = data3[1]; break;
                    case "OP": itemData.op = int.Parse(data3[1]); break;
                }
            }
            // The first three characters choose the list, so every key must be at least three
            // characters long or Substring throws.
            if ( _itemIndex.Substring(0, 3) == "ITM" )
            {
                if ( _itemIndex.Contains("ITM_S") )
                {
                    // The digits after ITM_S are a 1-based slot: ITM_S2 gives int.Parse("2") - 1 =
                    // slot 1. Only 1 to 4 fit the four pre-filled slots; any other number throws
                    // ArgumentOutOfRangeException.
                    lormevex.Shop.itemStagePriceList[int.Parse(_itemIndex.Substring(5)) - 1] = itemData;
                }
                else if ( _itemIndex.Contains("ITM_C") )
                {
                    // ITM_C keys and the single key ITM_T3 go into the regular list in dictionary
                    // order; any other ITM key is not stored.
                    lormevex.Shop.itemPriceList.Add(itemData);
                }
                else if ( _itemIndex == "ITM_T3" )
                {
                    lormevex.Shop.itemPriceList.Add(itemData);
                }
            }
            else if ( _itemIndex.Substring(0, 3) == "ICP" )
            {
                // ICP keys fill the premium list; keys with any other prefix are not stored at
                // all.
                lormevex.Shop.itemPremiumPriceList.Add(itemData);
            }
        }

        // 운수부적 코드 파싱
        lormevex.Shop.luckyPriceList.Clear();
        // Lucky items use the same pair format without OP; the list is cleared first and the
        // source keys are unique, so Add never meets a repeated key.
        foreach ( string _luckyIndex in luckydatas.Keys )
        {
            string[] datas2 = luckydatas[_luckyIndex].Split(new char[] { ';' });
            lormevex.ItemPrice luckyitemData = new lormevex.ItemPrice();
            luckyitemData.name = _luckyIndex;
            luckyitemData.amount = 1;

            foreach ( string data3 in datas2 )
            {
                string[] data4 = data3.Split(new char[] { ':' });
                switch ( data4[0] )
                {
                    case "M": luckyitemData.money = int.Parse(data4[1]); break;
                    case "G": luckyitemData.gold = int.Parse(data4[1]); break;
                    case "ICON": luckyitemData.icon = data4[1]; break;
                    case "DC": luckyitemData.dc = data4[1]; break;
                }
            }
            lormevex.Shop.luckyPriceList.Add(_luckyIndex, luckyitemData);
        }
    }

    // 라이드 가격표 파싱
    void rideParsing(Dictionary<string, string> datas)
    {
        // Each ride is keyed by its index unless its entry carries an EV code.
        lormevex.Shop.ridePriceList.Clear();
        foreach ( string _rideIndex in datas.Keys )
        {
            string _fristRideIndex = string.Empty; // 라이드 인덱스

            string[] data = datas[_rideIndex].Split(new char[] { ';' });
            lormevex.ItemPrice ridedata = new lormevex.ItemPrice();
            ridedata.amount = 1;
            ridedata.name = _rideIndex;
            _fristRideIndex = _rideIndex;
            foreach ( string data2 in data )
            {
                string[] data3 = data2.Split(new char[] { ':' });
                switch ( data3[0] )
                {
                    case "M": ridedata.money = int.Parse(data3[1]); break;
                        // 골드
                    case "G": ridedata.gold = int.Parse(data3[1]); break;
                    // EV renames and re-keys the entry: key R7 with EV:dragon;M:500 is stored
                    // under dragon_1 with the name dragon. EV values must differ from each other
                    // and, with _1 appended, from the plain keys, because Add throws
                    // ArgumentException on a repeated key.
                    case "EV": 
                        ridedata.name = data3[1];
                        _fristRideIndex = ridedata.name + "_1";
                        break;
                    case "OP": ridedata.op = int.Parse(data3[1]); break;
                    case "DC": ridedata.dc = data3[1];
                        break;
                }
            }
            lormevex.Shop.ridePriceList.Add(_fristRideIndex, ridedata);
        }
    }

    //이벤트 1 번 라이드 가격표 파싱
    void rideEv1Parsing(Dictionary<string, string> evDatas)
    {
        // Same format as rideParsing, but an EV code is ignored, so each entry keeps its own key
        // and name and the keys cannot collide.
        lormevex.Shop.rideEvPriceList1.Clear();
        foreach ( string _evIndex in evDatas.Keys )
        {
            string _fristRideIndex = string.Empty; // 라이드 인덱스

            string[] data = evDatas[_evIndex].Split(new char[] { ';' });
            lormevex.ItemPrice ridedata = new lormevex.ItemPrice();
            ridedata.amount = 1;
            ridedata.name = _evIndex;
            _fristRideIndex = _evIndex;
            foreach ( string data2 in data )
            {
                string[] data3 = data2.Split(new char[] { ':' });
                switch ( data3[0] )
                {
                    case "M": ridedata.money = int.Parse(data3[1]); break;
                    case "G": ridedata.gold = int.Parse(data3[1]); break;
                    case "EV": break;
                    case "OP": ridedata.op = int.Parse(data3[1]); break;
                    case "DC": ridedata.dc = data3[1];break;
                }
            }
            lormevex.Shop.rideEvPriceList1.Add(_fristRideIndex, ridedata);
        }
    }


    // 펫 가격 파싱
    void petParsing(Dictionary<string, string> datas)
    {
        // Only petAbillities is cleared; the single pet prices set below change only when their
        // key is present.
        lormevex.Shop.petAbillities.Clear();

        foreach ( string key in datas.Keys )
        {
            // Keys that begin with SPECIAL and are longer than seven characters are pet abilities;
            // Substring(8) skips the separator at index 7, so SPECIAL_A1 gives code A1, and two
            // keys that differ only in that separator would collide in Add.
            if ( key.Length > 7 && key.Substring(0, 7) == "SPECIAL" )
            {
                lormevex.PetAbillity petability = new lormevex.PetAbillity();
                petability.code = key.Substring(8);

                string[] data = datas[key].Split(new char[] { ';' });
                for ( int i = 0; i < data.Length; i++ )
                {
                    string[] data2 = data[i].Split(new char[] { ':' });
                    switch ( data2[0] )
                    {
                        case "SEC":
                            petability.totalSec = int.Parse(data2[1]);
                            break;
                        // PRD takes an optional third part: PRD:gold:50 sets product gold with
                        // value 50, and PRD:gold alone defaults the value to 1.
                        case "PRD":
                            petability.product = data2[1];
                            if ( data2.Length > 2 )
                                petability.productValue = data2[2];
                            else
                                petability.productValue = "1";
                            break;
                    }
                }

                lormevex.Shop.petAbillities.Add(petability.code, petability);
            }
            else
            {
                lormevex.ItemPrice petdata = new lormevex.ItemPrice();
                petdata.amount = 1;
                // This ':' split of the whole value serves the single-number keys below, which
                // take the number from data[1]; for example X:300 gives 300.
                string[] data = datas[key].Split(new char[] { ':' });

                switch ( key )
                {
                    case "CANDIDATE_PERK_PRICE":
                        // Read by position like blessChangePrice: the first four comma entries set
                        // ruby 1, ruby 2, magic powder 1 and magic powder 2.
                        string[] datas2 = datas[key].Split(new char[] { ',' });
                        for ( int i = 0; i < datas2.Length; i++ )
                        {
                            string[] _datas = datas2[i].Split(new char[] { ':' });
                            if ( i == 0 )
                                lormevex.Shop.changePerkPriceRuby1 = int.Parse(_datas[1]);
                            else if ( i == 1 )
                                lormevex.Shop.changePerkPriceRuby2 = int.Parse(_datas[1]);
                            else if ( i == 2 )
                                lormevex.Shop.changePerkPriceMagicPowder1 = int.Parse(_datas[1]);
                            else if ( i == 3 )
                                lormevex.Shop.changePerkPriceMagicPowder2 = int.Parse(_datas[1]);
                        }

                        break;

                    // These price keys are recognized but store nothing.
                    case "PETPRICE":
                        break;

                    case "SET10PRICE":
                        break;

                    case "PRMPETPRICE":
                        break;

                    case "PRMPETSET10PRICE":
                        break;

                    case "BSTPETPRICE":
                        lormevex.Shop.petPriceBest = int.Parse(data[1]);
                        break;

                    case "LIST":
                        // LIST uses data[0], the text before any ':', split on commas; for example
                        // p1,p2,p3 gives three pet codes.
                        lormevex.Shop.petList = data[0].Split(new char[] { ',' });
                        break;

                    case "CMB_A_PRICE":
                        lormevex.Shop.combinePriceA = int.Parse(data[1]);
                        break;

                    case "CMB_B_PRICE":
                        lormevex.Shop.combinePriceB = int.Parse(data[1]);
                        break;

                    case "CMB_C_PRICE":
                        lormevex.Shop.combinePriceC = int.Parse(data[1]);
                        break;

                    case "CMB_D_PRICE":
                        lormevex.Shop.combinePriceD = int.Parse(data[1]);
                        break;
                    case "SLOTPRICE":
                        // petSlotParsing writes this same field, so whichever of the two runs
                        // later sets the slot price.
                        lormevex.Shop.petSlotPrice = int.Parse(data[1]);
                        break;
                }
            }
        }
    }
    #endregion 상점 데이터 파싱

    #region 룬스톤 구역 파싱
    // 룬스톤 구역
    void parseRuneStoneZone(Dictionary<string, P_RuneStoneZone> runeStoneZoneDatas)
    {
        // Rebuilds runeStoneZones from scratch; zone IDs come from dictionary keys, so Add after
        // Clear cannot meet a repeat.
        lormevex.GAME_DATA.runeStoneZones.Clear();

        foreach ( string zoneID in runeStoneZoneDatas.Keys )
        {
            lormevex.RuneStoneZoneData newRuneStoneZone = new lormevex.RuneStoneZoneData();
            newRuneStoneZone.leftSec = runeStoneZoneDatas[zoneID].leftTimeSec;
            // DateTime ticks are 100 ns, so one second is 10,000,000 ticks; leftSec 90 puts the
            // expiry 900,000,000 ticks after the current local time.
            newRuneStoneZone.expiredTick = System.DateTime.Now.Ticks + newRuneStoneZone.leftSec * 10000000L;

            newRuneStoneZone.text = runeStoneZoneDatas[zoneID].text;

            // status is a ';' list of code:value pairs; numeric codes use int.TryParse, so a
            // non-numeric value leaves 0 instead of throwing, and codes that are absent keep the
            // new object's defaults.
            string[] statusDats = runeStoneZoneDatas[zoneID].status.Split(new char[] { ';' });
            for ( int i = 0; i < statusDats.Length; i++ )
            {
                string[] data = statusDats[i].Split(new char[] { ':' });
                switch ( data[0] )
                {
                    case "STATUS":
                        newRuneStoneZone.status = data[1];
                        break;

                    case "LOCKTYPE":
                        newRuneStoneZone.locktype = data[1];
                        break;

                    case "UNLOCKVALUE":
                        newRuneStoneZone.unlockvalue = 0;
                        int.TryParse(data[1], out newRuneStoneZone.unlockvalue);
                        break;

                    case "UNLOCKOPVAL":
                        newRuneStoneZone.unlockvalueOP = 0;
                        int.TryParse(data[1], out newRuneStoneZone.unlockvalueOP);
                        break;

                    case "MONEY":
                        int.TryParse(data[1], out newRuneStoneZone.money);
                        break;

                    case "GOLD":
                        int.TryParse(data[1], out newRuneStoneZone.gold);
                        break;

                    case "LIFE":
                        int.TryParse(data[1], out newRuneStoneZone.life);
                        break;

                    case "CP":
                        int.TryParse(data[1], out newRuneStoneZone.cp);
                        break;

                    // CHARACTER is recognized but not stored anywhere.
                    case "CHARACTER":
                        break;

                    case "RIDES":
                        newRuneStoneZone.rides = data[1];
                        break;

                    case "RARE":
                        int.TryParse(data[1], out newRuneStoneZone.rare);
                        break;

                    case "ADDITION":
                        int.TryParse(data[1], out newRuneStoneZone.addition);
                        break;

                    case "SALERATE":
                        int.TryParse(data[1], out newRuneStoneZone.salerate);
                        break;

                    case "FIN_GOLD":
                        int.TryParse(data[1], out newRuneStoneZone.fin_gold);
                        break;

                    case "SALE":
                        // Only an exact Y marks the zone as on sale.
                        newRuneStoneZone.isSale = data[1] == "Y" ? true : false;
                        break;
                }
            }
            lormevex.GAME_DATA.runeStoneZones.Add(zoneID, newRuneStoneZone);
        }
    }
   
    /// <summary>
    /// Scans every entry for a G code and writes it to petSlotPrice, so with several entries the
    /// last G read wins.
    /// </summary>
    void petSlotParsing(string[] datas)
    {
        foreach ( string key in datas )
        {
            string[] keys = key.Split(new char[] { ';' });
            lormevex.ItemPrice petData = new lormevex.ItemPrice();
            petData.amount = 1;
            foreach ( string value in keys )
            {
                string[] _value = value.Split(new char[] { ':' });

                switch ( _value[0] )
                {
                    case "G":
                        lormevex.Shop.petSlotPrice = int.Parse(_value[1]);
                        break;
                }
            }
        }
    }
    #endregion 룬스톤 구역 파싱

    /// <summary>
    /// levelup Item Price 
    /// 1 : M:1200|4000|9500|18200|31500|50000|74800|107000|150000|210000|463000|1340000|4420000|13600000|30800000
    /// </summary>
    void levelupParsing(Dictionary<string, string> datas)
    {
        // Null returns before Clear, which keeps the previous table.
        if ( datas == null )
            return;
        lormevex.Shop.levelupPriceList.Clear();

        foreach ( string _key in datas.Keys )
        {
            // Each value is a '|' list of money amounts, one per step: 1200|4000|9500 becomes
            // three entries with money 1200, 4000 and 9500 at positions 0, 1 and 2. An empty
            // segment, such as one from a trailing '|', makes int.Parse throw.
            string[] keys = datas[_key].Split(new char[] { '|' });

            List<lormevex.ItemPrice> itemPrice;
            // After Clear, and with keys unique in the source dictionary, this lookup always
            // misses, so each key gets a new list.
            if ( lormevex.Shop.levelupPriceList.TryGetValue(_key, out itemPrice) == false )
            {
                itemPrice = new List<lormevex.ItemPrice>();
                lormevex.Shop.levelupPriceList.Add(_key, itemPrice);
            }

            for ( int i = 0; i < keys.Length; i++ )
            {
                lormevex.ItemPrice itemData = new lormevex.ItemPrice();
                itemData.amount = 1;
                itemData.money = int.Parse(keys[i]);
                itemPrice.Add(itemData);
            }
        }
    }

    /// <summary>
    /// Same '|' money format and null handling as levelupParsing, filling exLevelUpPriceList.
    /// </summary>
    void exlevelupParsing(Dictionary<string, string> datas)
    {
        if ( datas == null )
            return;
        lormevex.Shop.exLevelUpPriceList.Clear();

        foreach ( string _key in datas.Keys )
        {
            string[] keys = datas[_key].Split(new char[] { '|' });

            List<lormevex.ItemPrice> itemPrice;
            if ( lormevex.Shop.exLevelUpPriceList.TryGetValue(_key, out itemPrice) == false )
            {
                itemPrice = new List<lormevex.ItemPrice>();
                lormevex.Shop.exLevelUpPriceList.Add(_key, itemPrice);
            }

            for ( int i = 0; i < keys.Length; i++ )
            {
                lormevex.ItemPrice itemData = new lormevex.ItemPrice();
                itemData.amount = 1;
                itemData.money = int.Parse(keys[i]);
                itemPrice.Add(itemData);
            }
        }
    }

    /// <summary>
    /// Same '|' money format and null handling again, filling exGoldLevelUpPriceList.
    /// </summary>
    void exgoldlevelupParsing(Dictionary<string, string> datas)
    {
        if ( datas == null )
            return;
        lormevex.Shop.exGoldLevelUpPriceList.Clear();

        foreach ( string _key in datas.Keys )
        {
            string[] keys = datas[_key].Split(new char[] { '|' });

            List<lormevex.ItemPrice> itemPrice;
            if ( lormevex.Shop.exGoldLevelUpPriceList.TryGetValue(_key, out itemPrice) == false )
            {
                itemPrice = new List<lormevex.ItemPrice>();
                lormevex.Shop.exGoldLevelUpPriceList.Add(_key, itemPrice);
            }

            for ( int i = 0; i < keys.Length; i++ )
            {
                lormevex.ItemPrice itemData = new lormevex.ItemPrice();
                itemData.amount = 1;
                itemData.money = int.Parse(keys[i]);
                itemPrice.Add(itemData);
            }
        }
    }

    // 레벨업 아이템 파싱
    void levelUpItemPriceParsing(Dictionary<string, string> datas)
    {
        // Entries are copied into the existing levelUpItemPrice dictionary instead of replacing
        // it, so code already holding that dictionary sees the new values.
        lormevex.Shop.levelUpItemPrice.Clear();
        foreach ( string key in datas.Keys )
        {
            lormevex.Shop.levelUpItemPrice.Add(key, datas[key]);
        }
    }

    #region 구매 가격표 파싱

    /// <summary>
    /// Only NORMAL and PREMIUM are read; nothing is reset, so a missing pack keeps its previous
    /// price.
    /// </summary>
    void runestonePriceParsing(Dictionary<string, P_RuneStonePack> datas)
    {
        foreach ( string key in datas.Keys )
        {
            switch ( key )
            {
                case "NORMAL":
                    lormevex.Shop.runestonePriceNormal = datas[key].price;
                    break;
                case "PREMIUM":
                    lormevex.Shop.runestonePricePremium = datas[key].price;
                    break;
            }
        }
    }

    void runestoneRideGrade(string datas)
    {
        // Null returns before Clear, which keeps the previous grade rates.
        if ( datas == null ) return;
        string[] type = datas.Split(new char[] { ',' });

        lormevex.Shop.runeStoneRideGrade.Clear();

        for ( int i = 0; i < type.Length; i++ )
        {
            // Entries are grade:rate; for example A:10,B:20 gives A to 10 and B to 20, kept as
            // strings. Entries without ':' are skipped, and a repeated grade makes Add throw.
            string[] rate = type[i].Split(new char[]{':'});
            if ( rate.Length > 1 )
                lormevex.Shop.runeStoneRideGrade.Add(rate[0], rate[1]);
        }
    }

    // S급 라이드 가격
    void specialPriceParsing(Dictionary<string, string> datas)
    {
        // These prices and the special product list are reset before the null check, so a null or
        // partial table zeroes them; the description strings and cash products are not reset here.
        lormevex.Shop.sGradeRidePrice_money = 0;
        lormevex.Shop.sGradeRidePrice_gold = 0;
        lormevex.Shop.bGradeRidePrice_money = 0;
        lormevex.Shop.bGradeRidePrice_gold = 0;
        lormevex.Shop.cashSpecialProduct.Clear();

        if ( datas != null )
        {
            foreach ( string priceKey in datas.Keys )
            {
                switch ( priceKey )
                {
                    case "RIDE_SGRADE":
                        {
                            // M and G go through int.TryParse straight into the shop fields, so a
                            // non-numeric value writes 0; TXT keeps the text up to any second ':'.
                            string[] sGradeRidePrice = datas[priceKey].Split(new char[] { ';' });

                            for ( int i = 0; i < sGradeRidePrice.Length; i++ )
                            {
                                string[] itemData = sGradeRidePrice[i].Split(new char[] { ':' });
                                if ( itemData[0] == "M" )
                                    int.TryParse(itemData[1], out lormevex.Shop.sGradeRidePrice_money);
                                else if ( itemData[0] == "G" )
                                    int.TryParse(itemData[1], out lormevex.Shop.sGradeRidePrice_gold);
                                else if ( itemData[0] == "TXT" )
                                    lormevex.Shop.sGradeRidePrice_description = itemData[1];
                            }
                        }
                        break;

                    case "RIDE_BGRADE":
                        {
                            // Same M, G and TXT format, for the B-grade ride.
                            string[] bGradeRidePrice = datas[priceKey].Split(new char[] { ';' });

                            for ( int i = 0; i < bGradeRidePrice.Length; i++ )
                            {
                                string[] itemData = bGradeRidePrice[i].Split(new char[] { ':' });
                                if ( itemData[0] == "M" )
                                    int.TryParse(itemData[1], out lormevex.Shop.bGradeRidePrice_money);
                                else if ( itemData[0] == "G" )
                                    int.TryParse(itemData[1], out lormevex.Shop.bGradeRidePrice_gold);
                                else if ( itemData[0] == "TXT" )
                                    lormevex.Shop.bGradeRidePrice_description = itemData[1];
                            }
                        }
                        break;
                    case "EVT_CASH_PRODUCT_1":
                        // An empty value clears only the code. Otherwise the product is parsed
                        // from this key and its two image URLs are read from the sibling keys
                        // ending in _SLOTIMG and _POPUPIMG, which must then be present or the
                        // indexer throws KeyNotFoundException.
                        if ( string.IsNullOrEmpty(datas[priceKey]) )
                        {
                            lormevex.Shop.cashProduct1.code = string.Empty;
                        }
                        else
                        {
                            lormevex.Shop.cashProduct1 = parseCashProduct(datas, priceKey);
                            lormevex.Shop.cashProduct1.slotImgURL = datas["EVT_CASH_PRODUCT_1_SLOTIMG"];
                            lormevex.Shop.cashProduct1.popupImgURL = datas["EVT_CASH_PRODUCT_1_POPUPIMG"];
                        }
                        break;
                    case "EVT_CASH_PRODUCT_2":
                        if ( string.IsNullOrEmpty(datas[priceKey]) )
                        {
                            lormevex.Shop.cashProduct2.code = string.Empty;
                        }
                        else
                        {
                            lormevex.Shop.cashProduct2 = parseCashProduct(datas, priceKey);
                            lormevex.Shop.cashProduct2.slotImgURL = datas["EVT_CASH_PRODUCT_2_SLOTIMG"];
                            lormevex.Shop.cashProduct2.popupImgURL = datas["EVT_CASH_PRODUCT_2_POPUPIMG"];
                        }
                        break;
                    case "EVT_CASH_PRODUCT_3":
                        if ( string.IsNullOrEmpty(datas[priceKey]) )
                        {
                            lormevex.Shop.cashProduct3.code = string.Empty;
                        }
                        else
                        {
                            lormevex.Shop.cashProduct3 = parseCashProduct(datas, priceKey);
                            lormevex.Shop.cashProduct3.slotImgURL = datas["EVT_CASH_PRODUCT_3_SLOTIMG"];
                            lormevex.Shop.cashProduct3.popupImgURL = datas["EVT_CASH_PRODUCT_3_POPUPIMG"];
                        }
                        break;
                    case "EVT_CASH_PRODUCT_4":
                        if ( string.IsNullOrEmpty(datas[priceKey]) )
                        {
                            lormevex.Shop.cashProduct4.code = string.Empty;
                        }
                        else
                        {
                            lormevex.Shop.cashProduct4 = parseCashProduct(datas, priceKey);
                            lormevex.Shop.cashProduct4.slotImgURL = datas["EVT_CASH_PRODUCT_4_SLOTIMG"];
                            lormevex.Shop.cashProduct4.popupImgURL = datas["EVT_CASH_PRODUCT_4_POPUPIMG"];
                        }
                        break;
                    // First-purchase products take the same form but have no image keys; their
                    // shared image URL comes from EVT_1ST_PURCHASE_IMAGEURL.
                    case "EVT_1ST_PURCHASE_PRODUCT_1":
                        if ( string.IsNullOrEmpty(datas[priceKey]) )
                        {
                            lormevex.Shop.startProduct1.code = string.Empty;
                        }
                        else
                        {
                            lormevex.Shop.startProduct1 = parseCashProduct(datas, priceKey);
                        }
                        break;
                    case "EVT_1ST_PURCHASE_PRODUCT_2":
                        if ( string.IsNullOrEmpty(datas[priceKey]) )
                        {
                            lormevex.Shop.startProduct2.code = string.Empty;
                        }
                        else
                        {
                            lormevex.Shop.startProduct2 = parseCashProduct(datas, priceKey);
                        }
                        break;
                    case "EVT_1ST_PURCHASE_PRODUCT_3":
                        if ( string.IsNullOrEmpty(datas[priceKey]) )
                        {
                            lormevex.Shop.startProduct3.code = string.Empty;
                        }
                        else
                        {
                            lormevex.Shop.startProduct3 = parseCashProduct(datas, priceKey);
                        }
                        break;
                    case "EVT_1ST_PURCHASE_IMAGEURL":
                        if ( string.IsNullOrEmpty(datas[priceKey]) )
                        {
                            // The IsNullOrEmpty branch turns a null value into string.Empty, so
                            // this key never leaves the field null.
                            lormevex.Shop.startProductURL = string.Empty;
                        }
                        else
                        {
                            lormevex.Shop.startProductURL = datas[priceKey];
                        }
                        break;

                    case "EVT_CASH_PRODUCT2":
                        {
                            // The three new-style cash products are cleared first. The value is a
                            // '|' list, empty segments are skipped, and the counter advances only
                            // on filled segments, so |a||b puts a in slot 1 and b in slot 2 and
                            // leaves slot 3 cleared; a fourth filled segment is ignored.
                            lormevex.Shop.cashProductNew_1.code = string.Empty;
                            lormevex.Shop.cashProductNew_2.code = string.Empty;
                            lormevex.Shop.cashProductNew_3.code = string.Empty;

                            if ( string.IsNullOrEmpty(datas[priceKey]) == false )
                            {
                                string[] datas2 = datas[priceKey].Split(new char[] { '|' });
                                int _index1 = 0;
                                for ( int i = 0; i < datas2.Length; i++ )
                                {
                                    if ( datas2[i] == string.Empty )
                                        continue;

                                    switch ( _index1 )
                                    {
                                        case 0:
                                            lormevex.Shop.cashProductNew_1 = parseCashProduct(datas2[i]);
                                            break;
                                        case 1:
                                            lormevex.Shop.cashProductNew_2 = parseCashProduct(datas2[i]);
                                            break;
                                        case 2:
                                            lormevex.Shop.cashProductNew_3 = parseCashProduct(datas2[i]);
                                            break;
                                    }
                                    _index1++;
                                }
                            }
                        }
                        break;

                    case "EVT_CASH_PRODUCT2_SLOTIMG":
                        if ( string.IsNullOrEmpty(datas[priceKey]) )
                        {
                            lormevex.Shop.cashProduct2SlotURL = string.Empty;
                        }
                        else
                        {
                            lormevex.Shop.cashProduct2SlotURL = datas[priceKey];
                        }
                        break;

                    case "EVT_CASH_PRODUCT2_POPUPIMG":
                        if ( string.IsNullOrEmpty(datas[priceKey]) )
                        {
                            lormevex.Shop.cashProduct2URL = string.Empty;
                        }
                        else
                        {
                            lormevex.Shop.cashProduct2URL = datas[priceKey];
                        }
                        break;
                    case "STARTERPACK_A":
                        // Starter packs are cleared whatever their value; nothing is parsed from
                        // them.
                        lormevex.Shop.startPackA.code = string.Empty;
                        break;
                    case "STARTERPACK_B":
                        lormevex.Shop.startPackB.code = string.Empty;
                        break;

                    //상시할인 패키지 처리
                    case "SPECIALTAB_PRODUCT1":
                    case "SPECIALTAB_PRODUCT2":
                    case "SPECIALTAB_PRODUCT3":
                    case "SPECIALTAB_PRODUCT4":
                    case "SPECIALTAB_PRODUCT5":
                    case "SPECIALTAB_PRODUCT6":
                    case "SPECIALTAB_PRODUCT7":

                        // SPECIALTAB_PRODUCT1 to 7 each get a fresh SpecialProductInfo, which is
                        // added to cashSpecialProduct in dictionary order and only when the value
                        // is non-empty.
                        lormevex.SpecialProductInfo tempSpecialProduct = new lormevex.SpecialProductInfo();

                        if ( string.IsNullOrEmpty(datas[priceKey]) == false )
                        {
                            // Pairs are code:value separated by ';'. PRICE uses float.TryParse,
                            // which follows the current culture's number format, and the count
                            // fields use int.TryParse, leaving 0 on bad input.
                            string[] specialProductData = datas[priceKey].Split(new char[] { ';' });

                            for ( int i = 0; i < specialProductData.Length; i++ )
                            {
                                // IMAGE values must hold a ':' of their own, since parts 1 and 2
                                // are joined back together; text after any further ':' is lost.
                                string[] itemData = specialProductData[i].Split(new char[] { ':' });

                                if ( itemData[0] == "CODE" )
                                    tempSpecialProduct.productId = itemData[1];
                                else if ( itemData[0] == "LEFTSEC" )
                                {
                                    uint itemCount;
                                    uint.TryParse(itemData[1], out itemCount);
                                    // LEFTSEC is a number of seconds turned into an absolute local
                                    // time: 3600 gives one hour from now, and an unparsable value
                                    // gives 0, which means now.
                                    tempSpecialProduct.dueDate = System.DateTime.Now.AddSeconds(itemCount);
                                }
                                else if ( itemData[0] == "PRICETYPE" )
                                    tempSpecialProduct.priceType = itemData[1];
                                else if ( itemData[0] == "PRICE" )
                                    float.TryParse(itemData[1], out tempSpecialProduct.priceCount);
                                else if ( itemData[0] == "NAME" )
                                    tempSpecialProduct.title = itemData[1];
                                else if ( itemData[0] == "IMAGE" )
                                    tempSpecialProduct.url = itemData[1] + ":" + itemData[2];
                                else if ( itemData[0] == "LEFTCNT" )
                                { int.TryParse(itemData[1], out tempSpecialProduct.leftCount); }
                                else if ( itemData[0] == "MAXCNT" )
                                { int.TryParse(itemData[1], out tempSpecialProduct.maxCount); }
                            }

                            lormevex.Shop.cashSpecialProduct.Add(tempSpecialProduct);
                        }
                        break;
                }
            }
        }
    }

    // 할인 이미지 표시 여부 파싱
    void saleInfoParsing(Dictionary<string, bool> datas)
    {
        // All twelve flags are turned off before the null check, so a null table means no sale is
        // shown.
        lormevex.Shop.saleAll = false;
        lormevex.Shop.saleGold = false;
        lormevex.Shop.saleChar = false;
        lormevex.Shop.salePet = false;
        lormevex.Shop.saleRune = false;
        lormevex.Shop.saleRide = false;
        lormevex.Shop.salePetMagicChange = false;
        lormevex.Shop.saleShoes = false;
        lormevex.Shop.saleMoney = false;

        lormevex.Shop.saleBlessChagne = false;
        lormevex.Shop.saleCharInven = false;
        lormevex.Shop.salePetInven = false;

        if ( datas == null )
            return;

        // A key mapped to false leaves its sale off.
        foreach ( string key in datas.Keys )
        {
            if ( !datas[key] )
                continue;
            // saleAll is raised only by the character card, pet, runestone, gold, money and life
            // sales; ride, perk, bless and the two inventory-extension sales set just their own
            // flag.
            switch ( key )
            {
                case "CHARCARD_DC":
                    lormevex.Shop.saleChar = true;
                    lormevex.Shop.saleAll = true;
                    break;

                case "PET_DC":
                    lormevex.Shop.salePet = true;
                    lormevex.Shop.saleAll = true;
                    break;
                case "RUNESTONE_DC":
                    lormevex.Shop.saleRune = true;
                    lormevex.Shop.saleAll = true;
                    break;
                case "GOLD_DC":
                    lormevex.Shop.saleGold = true;
                    lormevex.Shop.saleAll = true;
                    break;

                case "RIDE_DC":
                    lormevex.Shop.saleRide = true;
                    break;
                case "MONEY_DC":
                    lormevex.Shop.saleMoney = true;
                    lormevex.Shop.saleAll = true;
                    break;
                case "LIFE_DC":
                    lormevex.Shop.saleShoes = true;
                    lormevex.Shop.saleAll = true;
                    break;
                case "PERK_DC":
                    lormevex.Shop.salePetMagicChange = true;
                    break;
                case "BLESS_DC":
                    lormevex.Shop.saleBlessChagne = true;
                    break;
                case "EXT_CHAR_INVEN_DC":
                    lormevex.Shop.saleCharInven = true;
                    break;
                case "EXT_PET_INVEN_DC":
                    lormevex.Shop.salePetInven= true;
                    break;
            }
        }
    }
    #endregion 구매 가격표 파싱

    #endregion Data Parsing

}
