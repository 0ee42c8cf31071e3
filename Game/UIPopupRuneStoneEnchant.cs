using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPopupRuneStoneEnchant : MonoBehaviour
{
	/// <summary>
	/// Result of IsCanAddEnchantMaterial: SUCCESS means another material may be added, and the
	/// other two values give the reason it may not.
	/// </summary>
	public enum eResultCheckEnchant
	{
		SUCCESS = 0,
		EXCEED_MAX_COUNT,
		EXCEED_MAX_LEVEL
	}

	/// <summary>
	/// Cap on selected materials. IsCanAddEnchantMaterial returns EXCEED_MAX_COUNT once
	/// runeStoneMaterials.Count reaches it, and Open shows the cap in lblEnchantInfo.
	/// </summary>
	public const int MAX_NUM_MATERIAL = 10;
	public const string TYPE_LIST_ENCHANT = "TYPE_LIST_ENCHANT";
	
	/// <summary>
	/// Ids of the chosen material runestones. AddEnchantMaterial does not reject repeats, and empty
	/// entries are skipped both when summing exp and when building the request.
	/// </summary>
	public List<string> runeStoneMaterials = new List<string>();
	public string runeStoneTarget;
	
	public UILabel lblEnchantInfo;
	public UIButton btnStartEnchant;
	
	public UILabel lblTargetRuneStoneExp;
	public UISlider barTargetRuneStoneExp;
	
	public ParticleSystem effStartReimforcement;
	
	public RuneStoneSlot previewSlot;
	public UISlider barPreview_before;
	public UISlider barPreview_after;
	public UILabel lblPreviewInfoBefore;
	public UILabel lblPreviewInfoAfter;
	public UILabel lblPreviewExp;
	public UILabel lblPreviewName;
	
	/// <summary>
	/// Target's base exp plus the summed material exp, rebuilt by each Refresh.
	/// IsCanAddEnchantMaterial reads it, so it reflects the state as of the last Refresh.
	/// </summary>
	private int previewExp;

	void Start()
	{
		// Removing before adding keeps exactly one OnStartEnchant handler on the button.
		UIEventListener.Get(btnStartEnchant.gameObject).onClick -= OnStartEnchant;
		UIEventListener.Get(btnStartEnchant.gameObject).onClick += OnStartEnchant;
	}

	/// <summary>
	/// Clears materials and preview exp for the new target, then Refresh redraws everything from
	/// that state.
	/// </summary>
	public void Open(string targetRunestone_p)
	{
		gameObject.SetActive(true);
		
		runeStoneTarget = targetRunestone_p;
		runeStoneMaterials.Clear();
		
		lblEnchantInfo.text = string.Format(TextDatas.INFO_RUNESTONE_ENCHANT_MATERIAL_MAX,MAX_NUM_MATERIAL);
		previewExp = 0;
		
		Refresh();
	}

	public void Refresh()
	{
		if (!string.IsNullOrEmpty(runeStoneTarget))
		{
			int testCurLevel = PlayerInfo.GetInstance().GetRuneStoneLevel(runeStoneTarget);
			if (testCurLevel > PlayerInfo.GetInstance().GetRuneStoneMaxLv())
			{
				testCurLevel = PlayerInfo.GetInstance().GetRuneStoneMaxLv();
				btnStartEnchant.isEnabled = false;
			}
		}
		
		// preview
		if (string.IsNullOrEmpty(runeStoneTarget))
		{
			lblPreviewInfoBefore.text = string.Empty;
			lblPreviewInfoAfter.text = string.Empty;
			lblPreviewName.text = string.Empty;
			lblPreviewExp.text = string.Empty;
			barPreview_after.sliderValue = 0.0f;
			barPreview_before.sliderValue = 0.0f;
			
			previewSlot.pnlRuneStone.gameObject.SetActive(false);
			previewSlot.pnlGrade.gameObject.SetActive(false);
			previewSlot.lblLevel.text = string.Empty;
		}
		else
		{
			// main rune
			var curExp = PlayerInfo.GetInstance().GetRuneStoneExpPercent(runeStoneTarget);
			// The exp percent runs from 0 to 100 and the slider from 0 to 1, so 45 becomes 0.45.
			barTargetRuneStoneExp.sliderValue = curExp * 0.01f;
			lblTargetRuneStoneExp.text = curExp+"%";
			previewSlot.SetData(runeStoneTarget, "TYPE_LIST_ALL_RUNESTONE");
			previewSlot.isClickLock = true;
			previewSlot.pnlRuneStone.gameObject.SetActive(true);
			var targetData = lormevex.GAME_DATA.runeStoneDatas[runeStoneTarget];
			var runeType = targetData.type;
			
			// 初期exp
			previewExp = targetData.exp;
			
			lblPreviewName.text = TextDatas.GetInstance().RUNESTONE_NAMES[runeType];
			
			// 加算exp
			int addExp = 0;
			// POWER and SUPER materials add their full exp. Other types are scaled by the rate
			// stored under "EXPRATE_" plus their type name minus its first four characters. For
			// example, exp 100 at rate 0.55 adds 55, and the int cast drops any fraction.
			for(int i=0; i<runeStoneMaterials.Count; i++)
			{
				if(!string.IsNullOrEmpty(runeStoneMaterials[i]))
				{
					if(lormevex.GAME_DATA.runeStoneDatas[runeStoneMaterials[i]].type == "POWER")
						addExp += lormevex.GAME_DATA.runeStoneDatas[runeStoneMaterials[i]].exp;
					else if(lormevex.GAME_DATA.runeStoneDatas[runeStoneMaterials[i]].type == "SUPER")
						addExp += lormevex.GAME_DATA.runeStoneDatas[runeStoneMaterials[i]].exp;
					else
					{
						var exp = lormevex.GAME_DATA.runeStoneDatas[runeStoneMaterials[i]].exp;
						var expType = lormevex.GAME_DATA.runeStoneDatas[runeStoneMaterials[i]].type.Substring(4);
						var expRate = lormevex.GAME_DATA.runeStoneExpDownRates["EXPRATE_"+expType];
						var expResult = (int)(exp * expRate);
						addExp += expResult;
					}
				}
			}
			
			// curLevel comes from the target's base exp only, and levelResult from that exp plus
			// the materials.
			var curLevel = PlayerInfo.GetInstance().GetRuneStoneLevelFromExp(previewExp);
			previewExp = previewExp + addExp;
			var levelResult = PlayerInfo.GetInstance().GetRuneStoneLevelFromExp(previewExp);
			
			previewSlot.lblLevel.text = string.Empty;
			
			var nextExpPercent = 0;
			// At max level the after-bar shows full, not progress toward a next level.
			if(PlayerInfo.GetInstance().GetRuneStoneMaxLv() == PlayerInfo.GetInstance().GetRuneStoneLevelFromExp(previewExp))
			{
				nextExpPercent = 100;
			}
			else
			{
				nextExpPercent = PlayerInfo.GetInstance().GetRuneStoneExpPercent(previewExp);
			}
			barPreview_after.sliderValue = nextExpPercent * 0.01f;
			var curExpPercent = PlayerInfo.GetInstance().GetRuneStoneExpPercent(runeStoneTarget);
			// An after-percent below the current one means the bar wrapped into a higher level.
			// The before-value drops to 0, and the level label gets an NGUI red colour tag.
			if(curExpPercent > nextExpPercent)
			{
				curExpPercent = 0;
				previewSlot.lblLevel.text = previewSlot.lblLevel.text + "[FF0000]";
			}
			// After a level gain the before-bar is emptied, since the current percent belongs to
			// the lower level.
			if(levelResult > curLevel)
			{
				barPreview_before.sliderValue = 0;
			}
			else
			{
				barPreview_before.sliderValue = curExpPercent * 0.01f;
			}
			
			lblPreviewExp.text = nextExpPercent+"%";
			previewSlot.lblLevel.text = previewSlot.lblLevel.text + "Lv." + levelResult;
			
			lblPreviewInfoBefore.text = PlayerInfo.GetInstance().GetRuneStoneAbillityText(runeStoneTarget, curLevel-1);
			lblPreviewInfoAfter.text = PlayerInfo.GetInstance().GetRuneStoneAbillityText(runeStoneTarget, levelResult-1);
		}
		
		// The start button is enabled only when there is a target and at least one material.
		if(0 < runeStoneMaterials.Count && !string.IsNullOrEmpty(runeStoneTarget))
			btnStartEnchant.isEnabled = true;
		else
			btnStartEnchant.isEnabled = false;
	}
	
	/// <summary>
	/// Joins the non-empty material ids with commas and sends them with the target id. For example,
	/// "a", "", "b" is sent as "a,b".
	/// </summary>
	void OnStartEnchant(GameObject go)
	{
		var materials = string.Empty;
		for(int i=0; i<runeStoneMaterials.Count; i++)
		{
			if(!string.IsNullOrEmpty(runeStoneMaterials[i]))
			{
				if (materials.Length > 0)
					materials = materials + ",";
				materials = materials +  runeStoneMaterials[i];
			}
		}
		NetworkManager.GetInstance().SendRuneStoneLevelUp(runeStoneTarget, materials);
	}
	
	public eResultCheckEnchant IsCanAddEnchantMaterial()
	{
		// The count limit is checked first. The level check uses previewExp from the last Refresh,
		// so it sees the materials already added.
		if (UIPopupRuneStoneEnchant.MAX_NUM_MATERIAL <= runeStoneMaterials.Count)
		{
			return eResultCheckEnchant.EXCEED_MAX_COUNT;
		}
		
		if(PlayerInfo.GetInstance().GetRuneStoneMaxLv() == PlayerInfo.GetInstance().GetRuneStoneLevelFromExp(previewExp))
		{
			return eResultCheckEnchant.EXCEED_MAX_LEVEL;
		}
		
		return eResultCheckEnchant.SUCCESS;
	}
	
	public void AddEnchantMaterial(string runeStoneId_p)
	{
		runeStoneMaterials.Add(runeStoneId_p);
		
		Refresh();
	}
	
	public void RemoveEnchantMaterial(string runeStoneId_p)
	{
		// List.Remove drops only the first matching entry if an id was added twice.
		runeStoneMaterials.Remove(runeStoneId_p);
		
		Refresh();
	}
	
	public bool IsCheckEnchantMaterial(string runeStoneId_p)
	{
		for (int i = 0; i < runeStoneMaterials.Count; i++) {
			if(runeStoneMaterials[i] == runeStoneId_p)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Plays the effect and sound, then clears the materials and redraws at once. Only the bag list
	/// refresh waits, inside the coroutine.
	/// </summary>
	public void RefreshAfterEnchant()
	{
		effStartReimforcement.Play();
		StartCoroutine(Co_StartRefreshFromReinforcement());
		SoundManager.GetInstance().card_levelup.PlaySound();
		
		runeStoneMaterials.Clear();
		Refresh();
	}
	
	IEnumerator Co_StartRefreshFromReinforcement()
	{
		// Close deactivates the GameObject, and Unity then stops this coroutine, so the bag
		// refresh is skipped if the popup closes within 1.5 seconds.
		yield return new WaitForSeconds(1.5f);					
		UIManager.GetInstance().popupRelicBag.Refresh(TYPE_LIST_ENCHANT);
	}
		
	public void Close()
	{
		gameObject.SetActive(false);
	}
}
