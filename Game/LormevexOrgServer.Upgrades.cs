/*
 * Sends one game-server request per player action (ride, runestone, perk, pet, character, reward
 * box, play session) and applies each reply to local state. Each public method builds a request
 * object whose cmd field is its own type name, adds userId and accessToken, and passes it to
 * connecter.request with a separate command label and a private completion callback. The callback
 * casts the untyped reply to the matching response type and copies chosen fields into
 * lormevex.GAME_DATA or this class's fields. It then passes the reply to checkChangedData and ends
 * with serverComplete(cmd) under the same label. sendStart must finish before sendFinish, because
 * its reply sets playedGameMode and game_skey, which sendFinish reads to tag and sign the result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public partial class LormevexOrgServer : MonoBehaviour
{
    #region RIDE
    /// <summary>
    /// Runs when the ride level-up reply arrives and records its rideCode as lastLevelUpCode before
    /// completion is signalled, so code that reacts to completion can read which ride changed.
    /// </summary>
    private void sendRideLevelUpComplete(string cmd, object data)
    {
        // A direct cast, so a payload of any other type throws InvalidCastException here and no
        // state is touched.
        ToC_RIDELEVELUP json_data = (ToC_RIDELEVELUP)data;
        lormevex.GAME_DATA.lastLevelUpCode = json_data.rideCode;

        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }

    /// <summary>
    /// Sends rideCode under the label "BUYEVOLUTION", and the reply is handled by
    /// sendRideEvolutionComplete.
    /// </summary>
    public void sendRideEvolution(string rideCode)
    {
        string cmd = "BUYEVOLUTION";

        ToS_RIDEEVOLUTION sender = new ToS_RIDEEVOLUTION();
        // The cmd field carries the request type's name ("ToS_RIDEEVOLUTION"), while the local cmd
        // string is only the label passed to the connecter and echoed back to the callback.
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.rideCode = rideCode;

        connecter.request(cmd, gameServerURL, sender, sendRideEvolutionComplete);
    }

    /// <summary>
    /// Stores the evolved ride's code in lastEvolCode, the evolution counterpart of
    /// lastLevelUpCode, before completion is reported.
    /// </summary>
    private void sendRideEvolutionComplete(String cmd, object data)
    {
        ToC_RIDEEVOLUTION json_data = (ToC_RIDEEVOLUTION)data;
        lormevex.GAME_DATA.lastEvolCode = json_data.rideCode;

        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }
    #endregion
    #region SYSTEM_ALERT
    /// <summary>
    /// Sends the alert code under "SYSTEMALERT". The reply decides whether a link message is also
    /// sent.
    /// </summary>
    public void SendSystemAlert(string id)
    {
        String cmd = "SYSTEMALERT";
        ToS_SYSTEMALERT sender = new ToS_SYSTEMALERT();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.systemAlertCode = id;

        connecter.request(cmd, gameServerURL, sender, SendSystemAlertComplete);
    }

    /// <summary>
    /// Runs the extra link-message step only when the reply carries message text. Otherwise it just
    /// applies changed data and completes.
    /// </summary>
    private void SendSystemAlertComplete(string cmd, object data)
    {
        ToC_SYSTEMALERT json_data = (ToC_SYSTEMALERT)data;
        if (!string.IsNullOrEmpty(json_data.msgText))
        {
            // Only the part of systemAlertCode before the first ':' is used. For "abc:def" the
            // first argument is "abc", and a code with no ':' is passed whole.
            String[] arr = json_data.systemAlertCode.Split(':');
            PandoraManager.instance.kakaoSendLinkMessage(arr[0], string.Empty, json_data.msgTemplateId.ToString(), GetSenderName(), "giftthanks");
        }
        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }
    #endregion
    #region EXPLORE
    /// <summary>
    /// Starts exploring a zone with the given ride codes, which are sent as an array.
    /// </summary>
    public void SendStartExplore(string zoneCode_p,string[] rides)
    {
        string cmd = "RUNESTONE_EXPLORE";

        ToS_STARTEXPLOREZONE sender = new ToS_STARTEXPLOREZONE();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.zoneCode = zoneCode_p;
        sender.rides = rides;

        connecter.request(cmd, gameServerURL, sender, SendStartExploreComplete);
    }

    /// <summary>
    /// The start reply carries nothing stored here. It only goes through checkChangedData before
    /// completion.
    /// </summary>
    private void SendStartExploreComplete(string cmd, object data)
    {
        ToC_STARTEXPLOREZONE json_data = (ToC_STARTEXPLOREZONE)data;

        checkChangedData(cmd, json_data);

        serverComplete(cmd);
    }

    /// <summary>
    /// Finishes exploring the zone. The rewards in the reply replace the shared adventureResult
    /// list.
    /// </summary>
    public void SendFinishExplore(string zoneCode_p)
    {
        string cmd = "RUNESTONE_EXPLORE_FINISH";

        ToS_FINISHEXPLOREZONE sender = new ToS_FINISHEXPLOREZONE();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.zoneCode = zoneCode_p;

        connecter.request(cmd, gameServerURL, sender, SendFinishExploreComplete);
    }

    /// <summary>
    /// Empties adventureResult first, so rewards from an earlier exploration or boss run never
    /// linger. A reply with no rewards leaves the list empty.
    /// </summary>
    private void SendFinishExploreComplete(string cmd, object data)
    {
        ToC_FINISHEXPLOREZONE json_data = (ToC_FINISHEXPLOREZONE)data;
        lormevex.GAME_DATA.adventureResult.Clear();
        // Guards against both a null reply and a null rewards array. checkChangedData below still
        // receives json_data as it is.
        if (json_data != null && json_data.rewards != null)
        {
            for (int i = 0; i < json_data.rewards.Length; i++)
            {
                lormevex.GAME_DATA.adventureResult.Add(json_data.rewards[i]);
            }
        }

        checkChangedData(cmd, json_data);

        serverComplete(cmd);        
    }

    /// <summary>
    /// Asks the server to complete the zone at once, sending price_p as useGold.
    /// </summary>
    public void SendInstantCompleteExplore(string zoneCode_p, int price_p)
    {
        string cmd = "RUNESTONE_EXPLORE_INSTANTCOMPLETE";

        ToS_INSTANTCOMPLETEZONE sender = new ToS_INSTANTCOMPLETEZONE();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.zoneCode = zoneCode_p;
        sender.useGold = price_p;

        connecter.request(cmd, gameServerURL, sender, SendInstantCompleteExploreComplete);
    }

    private void SendInstantCompleteExploreComplete(string cmd, object data)
    {
        ToC_INSTANTCOMPLETEZONE json_data = (ToC_INSTANTCOMPLETEZONE)data;

        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }
    #endregion
    #region RUNESTONE
    /// <summary>
    /// Unlocks a runestone zone by code under "RUNESTONE_UNLOCK". The reply only feeds
    /// checkChangedData.
    /// </summary>
    public void SendBuyRuneStoneZone(string zoneCode_p)
    {
        string cmd = "RUNESTONE_UNLOCK";
        ToS_UNLOCKSTONEZONE sender = new ToS_UNLOCKSTONEZONE();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.zoneCode = zoneCode_p;

        connecter.request(cmd, gameServerURL, sender, SendBuyRuneStoneZoneComplete);
    }

    private void SendBuyRuneStoneZoneComplete(string cmd, object data)
    {
        ToC_UNLOCKSTONEZONE json_data = (ToC_UNLOCKSTONEZONE)data;

        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }

    /// <summary>
    /// Buys a runestone of type_p. gold_p takes priority: gold_p=0 and ruby_p=30 sends price 30,
    /// while gold_p=50 and ruby_p=30 sends 50.
    /// </summary>
    public void SendBuyRuneStone(string type_p,int gold_p=0,int ruby_p=0)
    {
        string cmd = "RUNESTONE_BUY";

        ToS_BUYRELIC sender = new ToS_BUYRELIC();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.type = type_p;

        // When both amounts are 0, price is left at the request object's default value.
        if (gold_p != 0)
        {
            sender.price = gold_p;
        }
        else if (ruby_p != 0)
        {
            sender.price = ruby_p;
        }

        connecter.request(cmd, gameServerURL, sender, SendBuyRuneStoneComplete);
    }

    /// <summary>
    /// Unlike most handlers, this one copies fields after checkChangedData. All three relic fields
    /// are still set before serverComplete.
    /// </summary>
    private void SendBuyRuneStoneComplete(string cmd, object data)
    {
        ToC_BUYRELIC json_data = (ToC_BUYRELIC)data;

        checkChangedData(cmd, json_data);
        // relicBuyType takes the reply's relicType and relicGetType takes its type, so the two
        // names are crossed relative to the reply's field names.
        lormevex.GAME_DATA.relicBuyType = json_data.relicType;
        lormevex.GAME_DATA.relicGetType = json_data.type;
        lormevex.GAME_DATA.relicGetId = json_data.relicId;
        serverComplete(cmd);
    }

    /// <summary>
    /// Equips a runestone on a character. The runestone code is sent in the runeStoneId field.
    /// </summary>
    public void SendEquipRuneStone(string charType,string runeStoneCode_p)
    {
        string cmd = "RUNESTONE_EQUIP";

        ToS_EQUIPRUNESTONE sender = new ToS_EQUIPRUNESTONE();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.characterType = charType;
        sender.runeStoneId = runeStoneCode_p;

        connecter.request(cmd, gameServerURL, sender, SendEquipRuneStoneComplete);
    }

    private void SendEquipRuneStoneComplete(string cmd, object data)
    {
        ToC_EQUIPRUNESTONE json_data = (ToC_EQUIPRUNESTONE)data;

        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }

    /// <summary>
    /// Levels up targetId_p using materialIds_p, which is sent as one string rather than an array.
    /// </summary>
    public void SendRuneStoneLevelUp(string targetId_p, string materialIds_p)
    {
        string cmd = "RUNESTONE_LEVEL";

        ToS_RUNESTONELEVELUP sender = new ToS_RUNESTONELEVELUP();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.targetRunestoneId = targetId_p;
        sender.materialRunestoneIds = materialIds_p;

        connecter.request(cmd, gameServerURL, sender, SendRuneStoneLevelUpComplete);
    }

    private void SendRuneStoneLevelUpComplete(string cmd, object data)
    {
        ToC_RUNESTONELEVELUP json_data = (ToC_RUNESTONELEVELUP)data;
        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }
    #endregion
    #region PERK
    /// <summary>
    /// Adds a perk to a pet at the given ordinal slot.
    /// </summary>
    public void sendAddPerk(string petID, int ordinal)
    {
        string cmd = "ADDPERK";

        ToS_ADDPETPERK sender = new ToS_ADDPETPERK();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.petId = petID;
        sender.ordinal = ordinal;

        connecter.request(cmd, gameServerURL, sender, sendAddPerkComplete);
    }

    private void sendAddPerkComplete(string cmd, object data)
    {
        ToC_ADDPETPERK json_data = (ToC_ADDPETPERK)data;
        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }

    /// <summary>
    /// Requests perk candidates for a pet slot. redo and price are sent as given, and the payment
    /// type comes from isChangeByRuby.
    /// </summary>
    public void sendGetPerkCandidate(string petID, int ordinal, int redo, int price, bool isChangeByRuby)
    {
        string cmd = "GETPETPERKCANDIDATE";

        ToS_GETPETPERKCANDIDATE sender = new ToS_GETPETPERKCANDIDATE();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.petId = petID;
        sender.ordinal = ordinal;
        sender.redo = redo;
        sender.price = price;
        // true sends "G", false sends "P".
        sender.type = isChangeByRuby ? "G":"P";

        connecter.request(cmd, gameServerURL, sender, sendGetPerkCandidateComplete);
    }

    /// <summary>
    /// Stores the candidate list so that a later sendSelectedPerkCandidate can refer to an entry by
    /// index.
    /// </summary>
    private void sendGetPerkCandidateComplete(string cmd, object data)
    {
        ToC_GETPETPERKCANDIDATE json_data = (ToC_GETPETPERKCANDIDATE)data;
        checkChangedData(cmd, json_data);
        // Replaces the whole candidatePerkCodeList with the reply's list, including a null one.
        candidatePerkCodeList = json_data.candidatePerkCodeList;
        serverComplete(cmd);
    }

    /// <summary>
    /// Selects one of the candidates from sendGetPerkCandidate by selectedIndex for the same pet
    /// and ordinal.
    /// </summary>
    public void sendSelectedPerkCandidate(string petID, int ordinal, int selectedIndex)
    {
        string cmd = "SELECTPETPERKCANDIDATE";

        ToS_SELECTPETPERKCANDIDATE sender = new ToS_SELECTPETPERKCANDIDATE();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.petId = petID;
        sender.ordinal = ordinal;
        sender.selectedIndex = selectedIndex;

        connecter.request(cmd, gameServerURL, sender, sendSelectedPerkCandidateComplete);
    }

    private void sendSelectedPerkCandidateComplete(string cmd, object data)
    {
        ToC_SELECTPETPERKCANDIDATE json_data = (ToC_SELECTPETPERKCANDIDATE)data;
        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }
    #endregion

    /// <summary>
    /// Combines two characters by their ids under "COMPOSE_CHARACTER".
    /// </summary>
    public void sendComposeCharacter(string charID, string charID2)
    {
        string cmd = "COMPOSE_CHARACTER";

        ToS_COMBINECHARACTER sender = new ToS_COMBINECHARACTER();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.characterIdx1 = charID;
        sender.characterIdx2 = charID2;

        connecter.request(cmd, gameServerURL, sender, sendComposeCharacterComplete);
    }

    /// <summary>
    /// Stores the resulting characters in getCharacters and the reply's lastOptions in this class's
    /// lastOptions field, then applies changed data.
    /// </summary>
    private void sendComposeCharacterComplete(string cmd, object data)
    {
        ToC_COMBINECHARACTER json_data = (ToC_COMBINECHARACTER)data;
        getCharacters = json_data.characters;

        lastOptions = json_data.lastOptions;

        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }

    /// <summary>
    /// Enchants charID using the material ids in list. A null list throws at ToArray before
    /// anything is sent.
    /// </summary>
    public void sendEnchantCharacter(string charID, List<string>  list)
    {
        string cmd = "ENCHANT_CHARACTER";

        ToS_ENCHANTCHARACTER sender = new ToS_ENCHANTCHARACTER();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;

        sender.mainCharacterIdx = charID;
        // ToArray takes a snapshot, so changes to list after this call do not alter the request.
        sender.materialCharacterIdx = list.ToArray();


        connecter.request(cmd, gameServerURL, sender, sendEnchantCharacterComplete);
    }

    private void sendEnchantCharacterComplete(string cmd, object data)
    {
        ToC_ENCHANTCHARACTER json_data = (ToC_ENCHANTCHARACTER)data;

        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }

    /// <summary>
    /// Enhances a pet with material pets under the label "COMBINEPET". The ids are copied into an
    /// array.
    /// </summary>
    public void sendPetCombine(string petID, List<string> list)
    {
        string cmd = "COMBINEPET";

        ToS_ENHANCEPET sender = new ToS_ENHANCEPET();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.targetPetId = petID;
        sender.materialPetIds = list.ToArray();

        connecter.request(cmd, gameServerURL, sender, sendPetCombineComplete);
    }

    private void sendPetCombineComplete(string cmd, object data)
    {
        ToC_ENHANCEPET json_data = (ToC_ENHANCEPET)data;

        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }

    /// <summary>
    /// Unseals a pet using material pets under "UNSEALPET". The request type's name differs from
    /// the label.
    /// </summary>
    public void sendPetUnseal(string petID, List<string> list)
    {
        string cmd = "UNSEALPET";

        ToS_UNLOCK_FAIRY_STONE sender = new ToS_UNLOCK_FAIRY_STONE();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.targetPetId = petID;
        sender.materialPetIds = list.ToArray();

        connecter.request(cmd, gameServerURL, sender, sendPetUnsealComplete);
    }

    /// <summary>
    /// Records the unsealed pet's id in unsealPetId before completion is signalled.
    /// </summary>
    private void sendPetUnsealComplete(string cmd, object data)
    {
        ToC_UNLOCK_FAIRY_STONE json_data = (ToC_UNLOCK_FAIRY_STONE)data;

        lormevex.GAME_DATA.unsealPetId = json_data.petId;

        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }

    /// <summary>
    /// Unlocks a ride. A nonzero gold wins: gold=100 and ruby=5 send type "M" with price 100.
    /// gold=0 and ruby=5 send "G" with price 5.
    /// </summary>
    public void sendRideUnlock(string rideCode, int gold = 0, int ruby = 0)
    {
        string cmd = "UNLOCK_RIDE";

        ToS_RIDEUNLOCK sender = new ToS_RIDEUNLOCK();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.rideCode = rideCode;

        // When gold and ruby are both 0, neither type nor price is set.
        if (gold != 0)
        {
            sender.type = "M";
            sender.price = gold;
        }
        else if (ruby != 0)
        {
            sender.type = "G";
            sender.price = ruby;
        }

        connecter.request(cmd, gameServerURL, sender, sendRideUnlockComplete);
    }

    private void sendRideUnlockComplete(string cmd, object data)
    {
        ToC_RIDEUNLOCK json_data = (ToC_RIDEUNLOCK)data;

        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }

    /// <summary>
    /// Evolves one pet by id.
    /// </summary>
    public void sendEvolve(string petID)
    {
        string cmd = "PET_EVOLVE";

        ToS_EVOLVEPET sender = new ToS_EVOLVEPET();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.petId = petID;

        connecter.request(cmd, gameServerURL, sender, sendEvolveComplete);
    }

    /// <summary>
    /// Stores the evolved pet's new id as the last unlocked pet codes.
    /// </summary>
    private void sendEvolveComplete(string cmd, object data)
    {
        ToC_EVOLVEPET json_data = (ToC_EVOLVEPET)data;
        // Wraps the single id in a one-element array, so lastUnlockedPetCodes has the same array
        // shape that the summon handlers store.
        lastUnlockedPetCodes = new string[] { json_data.newPetId };

        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }

    /// <summary>
    /// Fetches the pet catalogue. The request carries only the identity fields.
    /// </summary>
    public void sendPetList()
    {
        string cmd = "PETCATALOGUE";

        ToS_PETCATALOGUE sender = new ToS_PETCATALOGUE();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;

        connecter.request(cmd, gameServerURL, sender, sendPetListComplete);
    }

    /// <summary>
    /// Replaces petCatalogue with the reply's petCodes before completion.
    /// </summary>
    private void sendPetListComplete(string cmd, object data)
    {
        ToC_PETCATALOGUE json_data = (ToC_PETCATALOGUE)data;
        petCatalogue = json_data.petCodes;

        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }

    /// <summary>
    /// Picks a character with a ticket. characterCode defaults to an empty string when no specific
    /// character is chosen.
    /// </summary>
    public void sendCharUnlockTicket(string type, string characterCode = "")
    {
        string cmd = "UNLOCK_CHAR_TICKET";

        ToS_PICKCHARWITHTICKET sender = new ToS_PICKCHARWITHTICKET();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.ticketCode = type;
        sender.characterCode = characterCode;

        connecter.request(cmd, gameServerURL, sender, sendCharUnlockTicketComplete);
    }

    /// <summary>
    /// The new character ids overwrite getCharacters, the same field the compose handler fills.
    /// </summary>
    private void sendCharUnlockTicketComplete(string cmd, object data)
    {
        ToC_PICKCHARWITHTICKET json_data = (ToC_PICKCHARWITHTICKET)data;

        getCharacters = json_data.newCharIds;

        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }

    /// <summary>
    /// Summons pets with a ticket. The new pet ids land in lastUnlockedPetCodes.
    /// </summary>
    public void sendPetUnlockTicket(string type)
    {
        string cmd = "UNLOCK_PET_TICKET";

        ToS_SUMMONPETWITHTICKET sender = new ToS_SUMMONPETWITHTICKET();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.ticketCode = type;

        connecter.request(cmd, gameServerURL, sender, sendPetUnlockTicketComplete);
    }

    private void sendPetUnlockTicketComplete(string cmd, object data)
    {
        ToC_SUMMONPETWITHTICKET json_data = (ToC_SUMMONPETWITHTICKET)data;

        lastUnlockedPetCodes = json_data.newPetIds;

        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }

    /// <summary>
    /// Sells a character by its index id. The reply only feeds checkChangedData.
    /// </summary>
    public void sendSellCharacter(string id)
    {
        string cmd = "SELL_CHARACTER";

        ToS_SELL_CHARACTER sender = new ToS_SELL_CHARACTER();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.characterIdx = id;

        connecter.request(cmd, gameServerURL, sender, sendSellCharacterComplete);
    }

    private void sendSellCharacterComplete(string cmd, object data)
    {
        ToC_SELL_CHARACTER json_data = (ToC_SELL_CHARACTER)data;

        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }

    /// <summary>
    /// Sends the chosen character, relay character, ride and two pets. The relay choice is also
    /// written into GAME_DATA.lastOptions before the request leaves.
    /// </summary>
    public void sendEquapData(string type, string relay, string ride, string pet1, string pet2)
    {
        string cmd = "EQUAP_DATA";

        ToS_EQUIPCHARACTER sender = new ToS_EQUIPCHARACTER();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.character = type;
        sender.relay = relay;
        sender.ride = ride;
        sender.pet = pet1;
        sender.pet2 = pet2;

        // This local write does not wait for the reply, so lastOptions holds the new relay even if
        // the request fails. The ContainsKey check avoids the ArgumentException that Add throws on
        // an existing key.
        if (lormevex.GAME_DATA.lastOptions.ContainsKey("RELAY"))
            lormevex.GAME_DATA.lastOptions["RELAY"] = relay;
        else
            lormevex.GAME_DATA.lastOptions.Add("RELAY", relay);

        connecter.request(cmd, gameServerURL, sender, sendEquapDataComplete);
    }

    private void sendEquapDataComplete(string cmd, object data)
    {
        ToC_EQUIPCHARACTER json_data = (ToC_EQUIPCHARACTER)data;

        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }

    /// <summary>
    /// Summons pets with scrollCode type. As in sendRideUnlock, a nonzero gold sends "M" and
    /// otherwise a nonzero ruby sends "G". Both at 0 leaves type and price unset.
    /// </summary>
    public void sendPetUnlock(string type, int gold = 0, int ruby = 0)
    {
        string cmd = "UNLOCK_PET";

        ToS_SUMMONPET sender = new ToS_SUMMONPET();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.scrollCode = type;

        if (gold != 0)
        {
            sender.type = "M";
            sender.price = gold;
        }
        else if (ruby != 0)
        {
            sender.type = "G";
            sender.price = ruby;
        }

        connecter.request(cmd, gameServerURL, sender, sendPetUnlockComplete);
    }

    /// <summary>
    /// Stores the summoned pet ids in lastUnlockedPetCodes.
    /// </summary>
    private void sendPetUnlockComplete(string cmd, object data)
    {
        ToC_SUMMONPET json_data = (ToC_SUMMONPET)data;
        lastUnlockedPetCodes = json_data.newPetIds;

        checkChangedData(cmd, json_data);
        serverComplete(cmd);
    }

    /// <summary>
    /// Sends the agreement request. isAgreed is set only when the reply arrives.
    /// </summary>
    public void sendAgree()
    {
        string cmd = "AGREE";

        ToS_AGREE sender = new ToS_AGREE();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;

        connecter.request(cmd, gameServerURL, sender, sendAgreeComplete);
    }

    /// <summary>
    /// isAgreed becomes true after checkChangedData and before completion, so completion listeners
    /// see it set.
    /// </summary>
    private void sendAgreeComplete(string cmd, object data)
    {
        ToC_AGREE json_data = (ToC_AGREE)data;

        checkChangedData(cmd, json_data);

        lormevex.GAME_DATA.isAgreed = true;

        serverComplete(cmd);
    }

    /// <summary>
    /// Handles a ToC_COACC reply the same way as the agree reply and also sets isAgreed to true.
    /// </summary>
    private void sendAcountComplete(string cmd, object data)
    {
        
        ToC_COACC json_data = (ToC_COACC)data;

        checkChangedData(cmd, json_data);

        lormevex.GAME_DATA.isAgreed = true;

        serverComplete(cmd);
    }
    /// <summary>
    /// Requests the point-box info used by the cpMarket fields.
    /// </summary>
    public void sendWrPointBoxInfo()
    {
        string cmd = "WRPOINTBOX_INFO";
        ToS_WRPOINTBOXINFO sender = new ToS_WRPOINTBOXINFO();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;

        connecter.request(cmd, gameServerURL, sender, sendWrPointBoxInfoComplete);
    }

    /// <summary>
    /// Copies the banner image, title, text, current points and required points into the cpMarket_
    /// fields after checkChangedData.
    /// </summary>
    private void sendWrPointBoxInfoComplete(string cmd, object data)
    {
        ToC_WRPOINTBOXINFO json_data = (ToC_WRPOINTBOXINFO)data;
        checkChangedData(cmd, json_data);
        lormevex.GAME_DATA.cpMarket_imgURL = json_data.bannerImage;
        lormevex.GAME_DATA.cpMarket_title = json_data.boxTitle;
        lormevex.GAME_DATA.cpMarket_info = json_data.bannerText;
        lormevex.GAME_DATA.cpMarket_myCP = json_data.wrPoint;
        lormevex.GAME_DATA.cpMarket_needCP = json_data.priceWRPoint;
        serverComplete(cmd);
    }
    /// <summary>
    /// Opens the point box at openIndex.
    /// </summary>
    public void sendWrPointBoxOpen(int openIndex)
    {
        string cmd = "WRPOINTBOX_OPEN";
        ToS_OPENWRPOINTBOX sender = new ToS_OPENWRPOINTBOX();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.openBox = openIndex;

        connecter.request(cmd, gameServerURL, sender, sendWrPointBoxOpenComplete);
    }
    /// <summary>
    /// Stores the opened index, product list and reward popups, and refreshes the point balance.
    /// </summary>
    private void sendWrPointBoxOpenComplete(string cmd, object data)
    {
        ToC_OPENWRPOINTBOX json_data = (ToC_OPENWRPOINTBOX)data;
        checkChangedData(cmd, json_data);
        // wrPoint is written to both worldPoint and cpMarket_myCP, keeping the two balances equal
        // after an open.
        lormevex.GAME_DATA.worldPoint = json_data.wrPoint;
        lormevex.GAME_DATA.cpMarket_openedIndex = json_data.openBox;
        lormevex.GAME_DATA.cpMarket_openedProductList = json_data.productList;
        lormevex.GAME_DATA.cpMarket_myCP = json_data.wrPoint;
        lormevex.GAME_DATA.cpMarket_popups = json_data.rewardPopups;
        serverComplete(cmd);
    }



    /// <summary>
    /// Requests the list of invited friends and the texts used by the invite screens.
    /// </summary>
    public void getInvitedList()
    {
        string cmd = "INVITEDLIST";

        ToS_INVITEDLIST sender = new ToS_INVITEDLIST();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;

        connecter.request(cmd, gameServerURL, sender, getInvitedListComplete);
    }

    /// <summary>
    /// Passes the invited list to updateInvitedFriendList, then stores the count, popup text,
    /// friend text, reward type and recommendation data.
    /// </summary>
    private void getInvitedListComplete(string cmd, object data)
    {
        ToC_INVITEDLIST json_data = (ToC_INVITEDLIST)data;

        checkChangedData(cmd, json_data);

        updateInvitedFriendList(json_data.invitedList);

        lormevex.GAME_DATA.invitedCount = json_data.invitedCount;

        lormevex.GAME_DATA.invitePopupText = json_data.invitePopupText;
        lormevex.GAME_DATA.inviteFriendText = json_data.inviteFriendText;
        lormevex.GAME_DATA.inviteRewardType = json_data.inviteRewardType;
        lormevex.GAME_DATA.inviteRecommandDatas = json_data.recommendationDatas;

        serverComplete(cmd);
    }

    //
    public void sendStart(string charCode_p, string rideCode_p, string petCode_p, string petCode2_p, string mode_p, string relayChar_p, string useItems, string relayRide, string relayPet, string relayPet2)
    {
        // Clears the previous play result before the request is sent, so the old result is gone
        // even if the start fails.
        lormevex.PlayResult.clearData();

        string cmd = "START";

        ToS_PLAYGAME sender = new ToS_PLAYGAME();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.characterCode = charCode_p;
        sender.rideCode = rideCode_p;
        sender.petId = petCode_p;
        sender.petId2 = petCode2_p;
        sender.mode = mode_p;
        sender.relayChar = relayChar_p;
        sender.useItems = useItems;
        sender.relayRide = relayRide;
        sender.relayPetId = relayPet;
        sender.relayPetId2 = relayPet2;

        connecter.request(cmd, gameServerURL, sender, sendStartComplete);
    }

    /// <summary>
    /// Stores the mode, play options and session key. It accepts the rest of the reply only if the
    /// recomputed hash matches sKey.
    /// </summary>
    private void sendStartComplete(string cmd, object data)
    {
        ToC_PLAYGAME json_data = (ToC_PLAYGAME)data;

        checkChangedData(cmd, json_data);

        // playedGameMode and game_skey are kept on this class for sendFinish, which labels and
        // signs the result with them.
        playedGameMode = json_data.mode;

        lormevex.GAME_DATA.playOptions = json_data.playOptions;
        game_skey = json_data.sKey;

        // The two pet ids are joined with no separator. For "p1" and "p2" the hashed part is
        // "p1p2".
        string texts = json_data.petId + json_data.petId2;

        // The hash input is built from the reply's mode joined to userID, the local access token,
        // and the reply's items, character, ride, pets and random value. Any mismatch in these
        // values makes the hash differ from sKey.
        if (getShaStr(new string[] {json_data.mode + userID, accesstoken, json_data.playItems, json_data.characterCode, json_data.rideCode, texts, json_data.random}) == game_skey)
        {
            lormevex.GAME_DATA.GAME_NOTICE = json_data.gameNotice;
            lormevex.GAME_DATA.usingItems = json_data.playItems;
            lormevex.GAME_DATA.gameNotice = json_data.gameNotice;
            lormevex.GAME_DATA.advList = json_data.advList;
            
            serverComplete(cmd);
        }
        else
        {
            // On a mismatch, notice, items and ad list are not applied, and completion is reported
            // as error 10002. playOptions and game_skey from above are already overwritten.
            ServerError(cmd, 10002);
        }
    }

    //
    public void sendFinish(long score, int distance, int getMoney, long optionScore, string missionProgress, int beatCount, string relayChar, Dictionary<string, string> ext,string playData)
    {
        // Submits the result of the session started by sendStart. It relies on playedGameMode and
        // game_skey from sendStartComplete.
        string cmd = "FINISH";

        ToS_FINISHGAME sender = new ToS_FINISHGAME();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.playScore = score;
        sender.playDistance = distance;
        sender.playMoney = getMoney;
        sender.beatCount = beatCount;
        sender.playData = playData;

        // Uses the mode from the start reply, not a value passed in, so the finish is tagged with
        // the mode the server confirmed.
        sender.mode = playedGameMode;
        sender.relayChar = relayChar;
        // The sign covers mode joined to userID, score, distance, money, beatCount and a hash of
        // game_skey. playData, relayChar, optionScore and ext are sent but are not part of it.
        sender.sCode = getShaStr(new string[] {playedGameMode + userID, score.ToString(), distance.ToString(), getMoney.ToString(), beatCount.ToString(), SecurityData.SHAstring(game_skey)});
        sender.optScore = optionScore;

        // A null ext leaves sender.ext unset. Otherwise each entry is copied into a new
        // dictionary, so later changes to the caller's dictionary do not affect the request.
        if (ext != null)
        {
            sender.ext = new Dictionary<string, string>();
            
            foreach (string key in ext.Keys)
            {
                sender.ext.Add(key, ext[key]);
            }
        }

        connecter.request(cmd, gameServerURL, sender, sendFinishComplete);
    }

    /// <summary>
    /// Applies the finish reply: mission flag, records, ranks, friend and group lists, play result,
    /// best-score flag, boss rewards and shop product.
    /// </summary>
    private void sendFinishComplete(string cmd, object data)
    {
        ToC_FINISHGAME json_data = (ToC_FINISHGAME)data;

        checkChangedData(cmd, json_data);
        // Only a status of exactly 1 marks today's mission as available. Any other value clears
        // it.
        if (json_data.todayMissionStatus == 1)
            lormevex.GAME_DATA.isAvailableTodayMission = true;
        else
            lormevex.GAME_DATA.isAvailableTodayMission = false;
        // World records in localUserWr are updated only for mode "WORLD". The general records
        // below are updated for every mode.
        if (json_data.mode == "WORLD")
        {
            lormevex.GAME_DATA.localUserWr.bestScore = json_data.wrBestScore;
            lormevex.GAME_DATA.localUserWr.bestOptions = json_data.wrBestOpts;
            lormevex.GAME_DATA.localUserWr.bestDistance = json_data.wrBestDist;
            lormevex.GAME_DATA.localUserWr.weekScore = json_data.wrWeekScore;
            lormevex.GAME_DATA.localUserWr.weekDistance = json_data.wrWeekDist;
            lormevex.GAME_DATA.localUserWr.weekOptions = json_data.wrWeekOpts;
            lormevex.GAME_DATA.localUserWr.bestOptions = json_data.wrBestOpts;
            lormevex.GAME_DATA.localUserWr.wrClass = json_data.wrClass;
        }

        // localUser's best and week records are overwritten from the reply every time, whether or
        // not they improved.
        lormevex.GAME_DATA.localUser.bestScore = json_data.bestScore;
        lormevex.GAME_DATA.localUser.bestOptions = json_data.bestOpts;
        lormevex.GAME_DATA.localUser.bestDistance = json_data.bestDist;
        lormevex.GAME_DATA.localUser.weekScore = json_data.weekScore;
        lormevex.GAME_DATA.localUser.weekDistance = json_data.weekDist;
        lormevex.GAME_DATA.localUser.weekOptions = json_data.weekOpts;
        lormevex.GAME_DATA.localUser.bestOptions = json_data.bestOpts;
        lormevex.GAME_DATA.localUser.wrClass = json_data.wrClass;

        // worldGroup mirrors wrClass so the same value is kept in both places.
        lormevex.GAME_DATA.worldGroup = json_data.wrClass;

        lormevex.GAME_DATA.statDatas = json_data.statDatas;
        lormevex.GAME_DATA.msgCount = json_data.messageCount;

        // Runs before setPlayerResult and the isBest scan, and after all the plain field copies
        // above.
        updateRankPoint(json_data.rankData);
        updateRankUp(json_data.rankBonus, json_data.rankUpMoney, json_data.rankUpLife, json_data.rankUpGold);
        updateFriendList(json_data.updatedFriendDatas);
        updateGroupList(json_data.updatedWRGroupDatas);

        setPlayerResult(json_data.playResult);

        lormevex.GAME_DATA.promotionPopup = json_data.promotion;

        // Reset first, so isBest is true only if this reply reports a new best or week score.
        lormevex.GAME_DATA.isBest = false;
        if (json_data.playResult != null)
        {
            for (int i = 0; i < json_data.playResult.Length; i++)
            {
                // Entries are "KEY:VALUE" strings. "NEWWEEKSCORE:Y" sets isBest, while
                // "NEWBESTSCORE:N" and keys not listed leave it unchanged.
                String[] rs = json_data.playResult[i].Split(':');
                switch (rs[0])
                {
                    case "NEWBESTSCORE":
                    case "NEWWEEKSCORE":
                        if (rs[1] == "Y")
                            lormevex.GAME_DATA.isBest = true;
                        break;
                }
            }
        }

        // Empties the shared adventureResult, the list the exploration finish also fills, before
        // adding boss rewards. With no dragonRewards the list stays empty.
        lormevex.GAME_DATA.adventureResult.Clear();
        if (json_data.dragonRewards != null)
        {
            parseReward("BOSS", json_data.dragonRewards, ',');
        }

        lormevex.GAME_DATA.useExpBoost = json_data.useExpBoost;
        // finishProduct is cleared and then set to the reply's product, which may be null.
        lormevex.Shop.finishProduct = null;
        lormevex.Shop.finishProduct = json_data.finishProduct;
        lormevex.GAME_DATA.wrMyClassForecast = json_data.wrMyClassForecast;
        
        serverComplete(cmd);
    }

    //
    public void sendOpenRewardBox(string type)
    {
        // The "SOCIAL" type only changes the label to "OPENREWARDBOX_SOCIAL". Any other type uses
        // "OPENREWARDBOX", and the request body is the same either way.
        string cmd = "OPENREWARDBOX";

        if (type == "SOCIAL")
        {
            cmd = "OPENREWARDBOX_SOCIAL";
        }

        ToS_OPENREWARDBOX sender = new ToS_OPENREWARDBOX();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;

        connecter.request(cmd, gameServerURL, sender, sendOpenRewardBoxComplete);
    }

    /// <summary>
    /// Clears both reward lists, then fills them from the reply's reward string only when it is
    /// non-empty. An empty reward leaves both lists empty.
    /// </summary>
    public void sendOpenRewardBoxComplete(string cmd, object data)
    {
        ToC_OPENREWARDBOX json_data = (ToC_OPENREWARDBOX)data;

        checkChangedData(cmd, json_data);

        // Both lists are cleared together so SetBoxRewards starts from empty lists and their
        // entries can stay aligned.
        lormevex.GAME_DATA.rewardedItems.Clear();
        lormevex.GAME_DATA.rewardedCounts.Clear();

        if ( !string.IsNullOrEmpty(json_data.reward) )
            SetBoxRewards(json_data.reward);

        serverComplete(cmd);
    }

    /// <summary>
    /// Claims a mission's reward box. The mission's reward is remembered in strMissionReward before
    /// the request is sent.
    /// </summary>
    public void sendOpenRewardBox_Mission(string missionID)
    {
        string cmd = "OPENREWARDBOX_MISSION";

        ToS_MISSION_REWARD sender = new ToS_MISSION_REWARD();
        sender.cmd = sender.GetType().Name;
        sender.userId = userID;
        sender.accessToken = accesstoken;
        sender.missionId = missionID;

        // If missionDatas_ has no entry for missionID, strMissionReward keeps whatever value it
        // already held, and the request is still sent.
        P_Mission mission;
        if (lormevex.GAME_DATA.missionDatas_.TryGetValue(missionID, out mission) == true)
        {
            strMissionReward = mission.reward;
        }

        connecter.request(cmd, gameServerURL, sender, sendOpenRewardBoxComplete_Mission);
    }
}
