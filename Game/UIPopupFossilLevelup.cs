/*
 * Shows the level-up result for one or two fossils, taken from a comma-separated key. Open shows
 * the first fossil's icon in a slot that is created once. It places and plays an effect at the
 * marker for that fossil's level and sets the slider to a tenth of the level. Open and OnClickOk
 * share keys, keyID and viewSystemDetail: if a second key was given, OK reopens the popup for it.
 * Otherwise OK closes the popup and, if detail viewing was requested, opens the relic info popup
 * for the first key.
 */
using lormevex;
using System;
using UnityEngine;

/// <summary>
/// 성장석 정보 
/// </summary>
public class UIPopupFossilLevelup : MonoBehaviour
{
    private RuneStoneSlot runeSlot;
    public UISlider slider;
    public UILabel textTop;
    public UIButton btnOK;
  
    // 시스템 상세 팝업도 열려있는지 체크
    private bool viewSystemDetail = false;
    private string keyID;
    private string[] keys;
    public ParticleSystem effStartReimforcement; //. effect
    /// <summary>
    /// Holds one effect position per level from 1 to 10, indexed by level - 1. Level 3 uses index
    /// 2, (-28,-19,-50), so the level must lie in 1..10.
    /// </summary>
    Vector3[] effPos = new Vector3[10] {  new Vector3 ( -50,-19,-50),
                                          new Vector3 (-39,-19,-50),
                                          new Vector3 ( -28,-19,-50),
                                          new Vector3 (-17,-19,-50),
                                          new Vector3 ( -6,-19,-50),
                                          new Vector3 ( 5,-19,-50),
                                          new Vector3  ( 16,-19,-50),
                                          new Vector3  ( 27,-19,-50),
                                          new Vector3 ( 38,-19,-50),
                                          new Vector3 ( 50,-19,-50)}; 
    private void Awake()
    {
        UIEventListener.Get(btnOK.gameObject).onClick = OnClickOk;
    }
    public void Open(string key, bool isViewDetail = false)
    {
        if (runeSlot == null)
        {
            // Built once from the adventure settings rune list prefab, parented under this popup
            // and kept for every later Open.
            runeSlot = (RuneStoneSlot)Instantiate(UIManager.GetInstance().popupAdventureSetting.runeStoneList.slotPrefab);
            runeSlot.transform.parent = this.transform;
            runeSlot.transform.localScale = Vector3.one;
            runeSlot.transform.localPosition = new Vector3(-50, 112, 0);
        }

        this.gameObject.SetActive(true);

        SoundManager.GetInstance().card_levelup.PlaySound();

        keys = key.Split(',');
        keyID = keys[0];
        effStartReimforcement.gameObject.SetActive(true);
        // Reads the fossil entry directly, so keyID must already be in fossilDatas here.
        effStartReimforcement.transform.localPosition = effPos[GAME_DATA.fossilDatas[keyID].level - 1];

        effStartReimforcement.Play();

        runeSlot.SetDataOnlyIconByType(keyID, "TYPE_LIST_ALL_FOSSIL");

        if (GAME_DATA.fossilDatas.ContainsKey(keyID))
        {
            // Ten levels fill the slider, so level 7 gives 0.7.
            slider.sliderValue = GAME_DATA.fossilDatas[keyID].level*0.1f;
        }


        viewSystemDetail = isViewDetail;

     

        // keyID is reused from here on to hold the pending second key, and an empty string means
        // there is no follow-up.
        if (keys.Length > 1)
        {
            keyID = keys[1];
        }
        else
        {
            keyID = string.Empty;
        }

    }

    
    public void OnClickOk(GameObject go)
    {
        this.gameObject.SetActive(false);

        if (keyID != string.Empty)
        {
            // Open re-splits keys[1], so only that key remains in keys. isViewDetail falls back to
            // false, so the relic info popup is not opened after the chained popup closes.
            Open(keys[1]);

            return;
        }

        if (viewSystemDetail)
        {
            UISystemPopup.GetInstance().relicInfo.Open(keys[0], UIPopupRelicInfo.TYPE.fossil, true, true);
        }
    }
}
