/*
 * Holds sorting comparers for CharacterData and a popup that pages through the shop's characters
 * three at a time. The comparers order by the numeric value of type, by grade rank from S (1) to L
 * (6), by the first digit of skill_Type, and by level. Open builds the list of codes to show from
 * ShopDatas and the player's unlocked characters, then jumps to the page holding the player's
 * current character. It fills characterCodes for that page and hands each code to a CharacterSlot.
 * Buying a character records unlockingCode, which the next parameterless RefreshMyCharacters
 * passes on once for an unlock animation and then clears.
 */
using UnityEngine;
using System.Collections.Generic;

// data reverse class
class myCharTypeClass : IComparer<CharacterData>
{
    /// <summary>
    /// Orders by type parsed as an integer, ascending, so "12" comes before "101"; int.Parse throws
    /// if either type is not numeric.
    /// </summary>
    public int Compare(CharacterData a, CharacterData b)
    {
        return (int.Parse(a.type).CompareTo(int.Parse(b.type)));
    }
}

class myReverserGradeClass : IComparer<CharacterData>
{
    static Dictionary<string, int> grade = new Dictionary<string, int>() { { "S", 1 }, { "A", 2 }, { "B", 3 }, { "C", 4 }, { "D", 5 }, { "L", 6 } };
    /// <summary>
    /// Types over 100 that share a grade are ordered by the first digit of skill_Type. A type over
    /// 100 goes before a type from 91 to 99, and the reverse. Two types over 90 are ordered by
    /// grade rank, S first. Any type over 90 goes after a type of 90 or below. Ordinary types are
    /// ordered by grade, then by higher level. A type of exactly 100 fails both the over-100 and
    /// under-100 tests, so it falls through to the over-90 checks.
    /// </summary>
    public int Compare(CharacterData a, CharacterData b)
    {
        if (int.Parse(a.type) > 100 && int.Parse(b.type) > 100 && a.grade == b.grade)
        {
            return (int.Parse(a.skill_Type[0].ToString()).CompareTo(int.Parse(b.skill_Type[0].ToString())));
        }
        else
        if (int.Parse(a.type) > 100 && int.Parse(b.type) < 100 && int.Parse(b.type) > 90)
        {
            return -1;
        }
        else
        if (int.Parse(a.type) < 100 && int.Parse(b.type) > 100 && int.Parse(a.type) > 90)
        {
            return 1;
        }
        else
        if (int.Parse(a.type) > 90 && int.Parse(b.type) > 90)
        {
            // A grade letter outside the switch maps to 0, so it sorts before S.
            return getGrade(a.grade).CompareTo(getGrade(b.grade));
        }
        else
        if (int.Parse(a.type) > 90)
        {
            // Example: a.type "105" and b.type "12" fail the earlier tests, so the return is 1 and
            // a goes after b.
            return 1;
        }
        else
        if (int.Parse(b.type) > 90)
        {
            return -1;
        }
        else if (a.grade != b.grade)
        {
            return getGrade(a.grade).CompareTo(getGrade(b.grade));
        }
        else
        {
            // The operands are swapped so that the higher level comes first.
            return b.level.CompareTo(a.level);
        }
    }

    /// <summary>
    /// Maps S, A, B, C, D and L to 1 through 6; any other value, null included, gives 0.
    /// </summary>
    private int getGrade(string type)
    {
        switch (type)
        {
            case "S": return 1;
            case "A": return 2;
            case "B": return 3;
            case "C": return 4;
            case "D": return 5;
            case "L": return 6;
            default: return 0;
        }
    }
}

class myReverserLevelClass : IComparer<CharacterData>
{
    static Dictionary<string, int> grade = new Dictionary<string, int>() { { "S", 1 }, { "A", 2 }, { "B", 3 }, { "C", 4 }, { "D", 5 }, { "L", 6 } };
    /// <summary>
    /// Ignores type and puts the higher level first; ties are broken by grade rank, S first.
    /// </summary>
    public int Compare(CharacterData a, CharacterData b)
    {
        if (a.level != b.level)
        {
            return (b.level.CompareTo(a.level));
        }
        return getGrade(a.grade).CompareTo(getGrade(b.grade));
    }
    private int getGrade(string type)
    {
        switch (type)
        {
            case "S": return 1;
            case "A": return 2;
            case "B": return 3;
            case "C": return 4;
            case "D": return 5;
            case "L": return 6;
            default: return 0;
        }
    }
}

class myLevelClass : IComparer<CharacterData>
{
    static Dictionary<string, int> grade = new Dictionary<string, int>() { { "S", 1 }, { "A", 2 }, { "B", 3 }, { "C", 4 }, { "D", 5 }, { "L", 6 } };
    /// <summary>
    /// Uses the same rules as myReverserGradeClass for types over 90. Ordinary types are ordered by
    /// higher level first, then by grade.
    /// </summary>
    public int Compare(CharacterData a, CharacterData b)
    {
        if (int.Parse(a.type) > 100 && int.Parse(b.type) > 100 && a.grade == b.grade)
        {
            return (int.Parse(a.skill_Type[0].ToString()).CompareTo(int.Parse(b.skill_Type[0].ToString())));
        }
        else
        if (int.Parse(a.type) > 100 && int.Parse(b.type) < 100 && int.Parse(b.type) > 90)
        {
            return -1;
        }
        else
        if (int.Parse(a.type) < 100 && int.Parse(b.type) > 100 && int.Parse(a.type) > 90)
        {
            return 1;
        }
        else
        if (int.Parse(a.type) > 90 && int.Parse(b.type) > 90)
        {
            return getGrade(a.grade).CompareTo(getGrade(b.grade));
        }
        else
        if (int.Parse(a.type) > 90)
        {
            return 1;
        }
        else
        if (int.Parse(b.type) > 90)
        {
            return -1;
        }
        else if (a.level != b.level)
        {
            return (b.level.CompareTo(a.level));
        }
        return getGrade(a.grade).CompareTo(getGrade(b.grade));
    }
    private int getGrade(string type)
    {
        switch (type)
        {
            case "S": return 1;
            case "A": return 2;
            case "B": return 3;
            case "C": return 4;
            case "D": return 5;
            case "L": return 6;
            default: return 0;
        }
    }
}

class myLevelReverceClass : IComparer<CharacterData>
{
    static Dictionary<string, int> grade = new Dictionary<string, int>() { { "S", 1 }, { "A", 2 }, { "B", 3 }, { "C", 4 }, { "D", 5 }, { "L", 6 } };

    /// <summary>
    /// Same as myLevelClass for types over 90. Ordinary types are ordered by lower level first, and
    /// ties by reversed grade rank, so L comes before S and unknown grades come last.
    /// </summary>
    public int Compare(CharacterData a, CharacterData b)
    {
        if (int.Parse(a.type) > 100 && int.Parse(b.type) > 100 && a.grade == b.grade)
        {
            return (int.Parse(a.skill_Type[0].ToString()).CompareTo(int.Parse(b.skill_Type[0].ToString())));
        }
        else
        if (int.Parse(a.type) > 100 && int.Parse(b.type) < 100 && int.Parse(b.type) > 90)
        {
            return -1;
        }
        else
        if (int.Parse(a.type) < 100 && int.Parse(b.type) > 100 && int.Parse(a.type) > 90)
        {
            return 1;
        }
        else
        if (int.Parse(a.type) > 90 && int.Parse(b.type) > 90)
        {
            return getGrade(a.grade).CompareTo(getGrade(b.grade));
        }
        else
        if (int.Parse(a.type) > 90)
        {
            return 1;
        }
        else
        if (int.Parse(b.type) > 90)
        {
            return -1;
        }
        else if (a.level != b.level)
        {
            return a.level.CompareTo(b.level);
        }
        return getGrade(b.grade).CompareTo(getGrade(a.grade));
    }
    private int getGrade(string type)
    {
        switch (type)
        {
            case "S": return 1;
            case "A": return 2;
            case "B": return 3;
            case "C": return 4;
            case "D": return 5;
            case "L": return 6;
            default: return 0;
        }
    }
}

class myReverserSkillClass : IComparer<CharacterData>
{
    static Dictionary<string, int> grade = new Dictionary<string, int>() { { "S", 1 }, { "A", 2 }, { "B", 3 }, { "C", 4 }, { "D", 5 }, { "L", 6 } };
    /// <summary>
    /// Here a type over 100 goes before any type under 100, not only one from 91 to 99. So "105"
    /// against "12" returns -1 at the next test, where myReverserGradeClass returns 1.
    /// </summary>
    public int Compare(CharacterData a, CharacterData b)
    {
        if (int.Parse(a.type) > 100 && int.Parse(b.type) > 100 && a.grade == b.grade)
        {
            return (int.Parse(a.skill_Type[0].ToString()).CompareTo(int.Parse(b.skill_Type[0].ToString())));
        }
        else
        if (int.Parse(a.type) > 100 && int.Parse(b.type) < 100)
        {
            return -1;
        }
        else
        if (int.Parse(a.type) < 100 && int.Parse(b.type) > 100)
        {
            return 1;
        }
        else
        if (int.Parse(a.type) > 90 && int.Parse(b.type) > 90)
        {
            return getGrade(a.grade).CompareTo(getGrade(b.grade));
        }
        else
        if (int.Parse(a.type) > 90)
        {
            return 1;
        }
        else
        if (int.Parse(b.type) > 90)
        {
            return -1;
        }
        else if (a.grade != b.grade)
        {
            return getGrade(a.grade).CompareTo(getGrade(b.grade));
        }
        else
        {
            return b.level.CompareTo(a.level);
        }
    }

    private int getGrade(string type)
    {
        switch (type)
        {
            case "S": return 1;
            case "A": return 2;
            case "B": return 3;
            case "C": return 4;
            case "D": return 5;
            case "L": return 6;
            default: return 0;
        }
    }
}



/// <summary>
/// Popup that shows a page of character slots, with paging buttons, money and gold viewers, and a
/// mode for choosing the relay character.
/// </summary>
public class UIPopupChangeCharcater : UIPopupBase
{
    public UIMoneyViewer viewerMoney;
    public UIMoneyViewer viewerGold;
    public UISprite pnlSelect;
    public UIButton btnSetRelay;
    public UISprite pnlRelayPointer;
    public GameObject[] pnlPrices;
    private string _selectCharType = "";
    /// <summary>
    /// Becomes true when the relay button is clicked and false again in EndSetRelay.
    /// </summary>
    public bool isRelaySetMode = false;
    public CharacterSlot[] characterSlots;
    public UIButton btnPrev, btnNext;

    private string _selectCharacterType;
    /// <summary>
    /// One entry per displayed slot; a slot past the end of _list gets string.Empty. Its length
    /// must be at least _slotNum and at least characterSlots.Length, or the fill loops overrun it.
    /// </summary>
    private string[] characterCodes = { string.Empty, string.Empty, string.Empty };
    private List<string> _list;
    private int _startIndex = 0;  // the display start with this index
    private int _slotNum = 3; // number of slot displayed

    /// <summary>
    /// Set by OnBuyCharacter and used once by RefreshMyCharacters(), which clears it afterwards.
    /// </summary>
    public string unlockingCode;

    void Start()
    {
        // Removing each handler before adding it leaves exactly one subscription of that handler
        // on each button.
        UIEventListener.Get(btnSetRelay.gameObject).onClick -= OnStartRelay;
        UIEventListener.Get(btnSetRelay.gameObject).onClick += OnStartRelay;
        UIEventListener.Get(btnPrev.gameObject).onClick -= OnBtnPrevPage;
        UIEventListener.Get(btnPrev.gameObject).onClick += OnBtnPrevPage;
        UIEventListener.Get(btnNext.gameObject).onClick -= OnBtnNextPage;
        UIEventListener.Get(btnNext.gameObject).onClick += OnBtnNextPage;
    }

    public void Open()
    {
        UIManager.GetInstance().CloseAllPopups();
        // _list must be rebuilt before the loop below searches it for the current character.
        refreshCharList();

        base.Open();
        gameObject.SetActive(true);
        unlockingCode = null;
        for ( int i = 0; i < _list.Count ; i++)
        {
            if (PlayerInfo.GetInstance().type == _list[i])
            {
                // Rounds the index down to a page start. For example, with index 4 and _slotNum 3,
                // 4/3 is 1 in integer division, so _startIndex is 3. If the type is not in _list,
                // _startIndex keeps its previous value.
                _startIndex = ((int)Mathf.Floor(i / _slotNum))*_slotNum;
            }
        }
            // unlockingCode was just set to null, so no slot plays the unlock animation here.
            RefreshMyCharacters();
        RefreshMyMoneyAndGold();

        PlayerInfo clone = PlayerInfo.GetInstance();
        // With null, the saved relay choice is left alone, but relay mode ends and the relay
        // button is enabled again.
        EndSetRelay(null);

        _selectCharType = clone.type;
        RefreshSelectChar();
    }

    public override void CloseEvent()
    {
        ResourceManager.RemoveUnusedResouces();
    }

    public void RefreshMyCharacters()
    {
        // The pending code is passed on and then cleared, so the unlock animation plays only on
        // the first refresh after a purchase.
        RefreshMyCharacters(unlockingCode);
        unlockingCode = null;
    }
    /// <summary>
    /// Keeps the order of shopClone.charList. A code is included if it has a price entry or is
    /// unlocked.
    /// </summary>
    void refreshCharList()
    {
        ShopDatas shopClone = ShopDatas.GetInstance();
        // _list of character to display on the board
        _list = new List<string>();
        for(int i =0; i < shopClone.charList.Length;i++)
        {
            string tempcharcode = shopClone.charList[i];
            bool containsNormalCharacterPrice = shopClone.characterPrices.ContainsKey(tempcharcode) ;
            bool containsCharacterInOwnedList = PlayerInfo.GetInstance().unlockCharsDic.ContainsKey(tempcharcode);
            bool tempIsSwiftCharater = false;
            if (containsNormalCharacterPrice)
            {
                if (shopClone.characterPrices[tempcharcode].realcode != tempcharcode)
                {
                    // A price entry whose realcode differs from its key marks a variant. Ownership
                    // is then checked against realcode, not against the listed code.
                    tempIsSwiftCharater = true;
                    containsCharacterInOwnedList = PlayerInfo.GetInstance().unlockCharsDic.ContainsKey(shopClone.characterPrices[tempcharcode].realcode);
                }
            }
            if (containsNormalCharacterPrice || containsCharacterInOwnedList)
            {
                // Example: code X with realcode Y is shown while Y is locked and dropped once Y is
                // unlocked.
                if (tempIsSwiftCharater && containsCharacterInOwnedList)
                {//swift character is displayed only if we don't own the normal one
                    continue;
                }
                _list.Add(tempcharcode);
            }

        }
    }
    /// <param name="unlockAnimationCode_p"> "code:time"</param>
    public void RefreshMyCharacters(string unlockAnimationCode_p)
    {
        // The list is rebuilt on every refresh, so a new unlock can add or remove entries before
        // the page is filled.
        refreshCharList();
        if (_startIndex == 0)
        {
            btnPrev.isEnabled = false;
            btnPrev.gameObject.SetActive(false);
        }
        else
        {
            btnPrev.isEnabled = true;
            btnPrev.gameObject.SetActive(true);
        }
        // Next is hidden once this page reaches the end of the list. For example, with 7 entries
        // and _startIndex 6, 6+3 >= 7.
        if ((_startIndex + _slotNum) >= _list.Count)
        {
            btnNext.isEnabled = false;
            btnNext.gameObject.SetActive(false);
        }
        else
        {
            btnNext.isEnabled = true;
            btnNext.gameObject.SetActive(true);
        }
        int characterIndex = _startIndex;
        // Runs _slotNum times while i walks characterCodes. Indexes past the end of _list give
        // empty codes.
        for(int i = 0; characterIndex < (_startIndex + _slotNum) ;i ++)
        {
            if (characterIndex >= _list.Count)
            {
                characterCodes[i] = string.Empty;
            }
            else
            {
                characterCodes[i] = _list[characterIndex];
            }
            characterIndex++;
        }

        
        for (int i = 0; i < characterSlots.Length; i++)
        {
                if (!string.IsNullOrEmpty(unlockAnimationCode_p))
                {
                    // Only the part before ':' is compared with the slot code; the part after it
                    // is not used here.
                    string[] strs = unlockAnimationCode_p.Split(':');
                    if (strs[0] == characterCodes[i])
                    {
                        characterSlots[i].SetData(characterCodes[i], true);
                    }
                    else
                    {
                        characterSlots[i].SetData(characterCodes[i]);
                    }
                }
                else
                {
                    characterSlots[i].SetData(characterCodes[i]);
                }
        }
    }

    void RefreshSelectChar()
    {
        for (int i = 0; i < characterSlots.Length; i++)
        {
            characterSlots[i].RefreshSelect();
        }
    }

    public void RefreshRelayChar()
    {
        for (int i = 0; i < characterSlots.Length; i++)
        {
            characterSlots[i].RefreshRelay();
        }
    }

    public void RefreshMyMoneyAndGold()
    {
        viewerMoney.RefreshValues();
        viewerGold.RefreshValues();
    }

    void StartSetRelay()
    {
        isRelaySetMode = true;
        btnSetRelay.isEnabled = false;
    }

    /// <summary>
    /// A non-empty code becomes the relay character and is saved locally. In every case relay mode
    /// ends and the relay markers are refreshed.
    /// </summary>
    public void EndSetRelay(string targetCode_p)
    {
        if (!string.IsNullOrEmpty(targetCode_p))
        {
            PlayerInfo.GetInstance().SelectRelayChar(targetCode_p);
            PlayerInfo.GetInstance().SaveLocalDatas();
        }
        isRelaySetMode = false;
        btnSetRelay.isEnabled = true;
        RefreshRelayChar();
    }

    public void AutoSelectRelay()
    {
        // Scans from the last slot backward. It picks the first active slot that is unlocked and
        // is not the current character, and sets it as the relay character without saving. If no
        // slot qualifies, nothing changes.
        for (int i = characterSlots.Length - 1; i >= 0; i--)
        {
            if (characterSlots[i].gameObject.activeSelf
                &&  PlayerInfo.GetInstance().type != characterSlots[i].code // current character cannot assist one another
                && PlayerInfo.GetInstance().IsUnlockedCharacter(characterSlots[i].code))
            {
                PlayerInfo.GetInstance().relayReadyCharacter = characterSlots[i].code;
                RefreshRelayChar();
                break;
            }
        }
    }

    void OnBtnBuyMoney(GameObject go)
    {
        UISystemPopup.OpenPopupShopMoney();
    }

    void OnBtnBuyGold(GameObject go)
    {
        UISystemPopup.OpenPopupShopGold();
    }

    void OnStartRelay(GameObject go)
    {
        StartSetRelay();
    }

    /// <summary>
    /// Same work as RefreshSelectChar, but callable from outside the popup.
    /// </summary>
    public void RefreshSelect()
    {
        for (int i = 0; i < characterSlots.Length; i++)
        {
            characterSlots[i].RefreshSelect();
        }
    }
    public void OnBuyCharacter(string code_p)
    {
        // Only records the code; the slot shows it on the next RefreshMyCharacters() call.
        unlockingCode = code_p;
    }

    private void OnBtnPrevPage(GameObject go)
    {
        // Keeps _startIndex from going negative; on the first page the click does nothing.
        if ((_startIndex - _slotNum) >=0)
        {
            _startIndex = _startIndex -_slotNum;
            RefreshMyCharacters();
        }
       
    }

    private void OnBtnNextPage(GameObject go)
    {
        // There is no bound check here. RefreshMyCharacters hides Next when the current page
        // already reaches the end of _list.
        _startIndex = _startIndex + _slotNum;
        RefreshMyCharacters();
    }
}
