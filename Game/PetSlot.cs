/*
 * Drives one pet slot in the pet lists, showing a pet's stage frame, sprite, colored name, level
 * and experience bar, and handling its clicks. SetSlotData and SetEmpty fill the slot from a
 * PetData, store it in _nowPetData, then call RefrashExp and RefreshSelect, which both read that
 * stored pet. Much of the behavior depends on the shared popupChangePet state: its mode string,
 * its base slot petCombineBefore and its selectPet list of chosen material IDs. In combine mode
 * the check buttons toggle membership in selectPet, and SetExp previews level and bar for an
 * experience total on the combine base's level table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class PetSlot : MonoBehaviour
	{
		public UISprite pnlStage;
		public tk2dAnimatedSprite pnlBody;
		public UILabel lblName;
		public UIButton btnSelectPet;	
		public UISprite pnlSelect;
		public UISprite pnlIssue;
		public UIButton btnChkpetE;	
		public UIButton btnChkpetD;	
		public UISlider expBefore;
		public UISlider expAfter;
		public UILabel lblLevel;
		public UILabel lblLevelAfter;
		public UIPanel petSelect;
		public UISprite sprBasePet;
		
		public UISprite spAdventureSetting;
		public UISprite spAdventureEquip; 
		
		public UISprite spEquipMain;
		public UISprite spEquipRelay;
		
		/// <summary>
		/// When true, RefreshSelect hides the selection overlays whatever the popup mode.
		/// </summary>
		public bool isSelect = true;
		
		/// <summary>
		/// Gates the three click handlers; when false, clicks on this slot do nothing.
		/// </summary>
		public bool isClick = true;
		
		/// <summary>
		/// Picks which of the two experience sliders a filled slot shows outside pet-list and
		/// ticket modes.
		/// </summary>
		public bool isBefore = true;
		
		/// <summary>
		/// Positions for the issue marker and the stone sprite; the stone variants are used only
		/// for type "T" in SetSlotData.
		/// </summary>
		private Vector3 posissue = new Vector3(-55,-71,0);
		private Vector3 posissueStone = new Vector3(-55,-51,0);
		private Vector3 posStone1 = new Vector3(4,-26,-48);
		private Vector3 posStone2 = new Vector3(4,-15,-48);
		
		/// <summary>
		/// Label scales: index 0 for normal level text, 1 and 2 for the seal text on lblLevel and
		/// lblLevelAfter.
		/// </summary>
		public Vector3[] lblSizes = new Vector3[]{
			new Vector3(15,15,1),
			new Vector3(16,16,1),
			new Vector3(21,21,1)
		};
		
		public string buttonType;
		public const string BUTTON_TYPE_COMBINE_TARGET = "BUTTON_TYPE_COMBINE_TARGET";
		public const string BUTTON_TYPE_COMBINE_MATERIAL = "BUTTON_TYPE_COMBINE_MATERIAL";
		public UISprite spStone = null;
		public UISprite spClass = null;
		/// <summary>
		/// Pet currently shown; RefrashExp, RefreshSelect and the click handlers all read it, and
		/// other slots read the combine base's copy.
		/// </summary>
		public PetData _nowPetData = null;
		/// <summary>
		/// Set by SetExp when the previewed total reaches max; OnClickCheckSelectD reads it on the
		/// popup's after slot.
		/// </summary>
		public bool isMax = false;
		
		public void setLabelName(string name)
		{
			lblName.text = name;
		}
		
		public void EnableButton(bool isEnable_p)
		{
			if(btnSelectPet != null)btnSelectPet.gameObject.SetActive(isEnable_p);
		}
		
		/// <summary>
		/// Fills the slot in its "01" frame style; unlike SetSlotData the body is shown only when
		/// bShow is true, and type "T" loads no sprite.
		/// </summary>
		public void SetEmpty(PetData pet,bool bShow = false)
		{
			if(spStone!=null)spStone.gameObject.SetActive(false);
			
			// Pet-list and second ticket modes show no experience bar; other modes show one of the
			// two, chosen by isBefore.
			if(UIManager.GetInstance().popupChangePet.mode == "MODE_PETLIST" || UIManager.GetInstance().popupChangePet.mode == "MODE_TICKET2")
			{
				if(expBefore != null)expBefore.gameObject.SetActive(false);
				if(expAfter != null)expAfter.gameObject.SetActive(false);
			}
			else
			{
				if(isBefore)
				{
					if(expBefore != null)expBefore.gameObject.SetActive(true);
					if(expAfter != null)expAfter.gameObject.SetActive(false);
				}
				else
				{
					if(expBefore != null)expBefore.gameObject.SetActive(false);
					if(expAfter != null)expAfter.gameObject.SetActive(true);
				}
			}
			
			pnlBody.gameObject.SetActive(bShow);
			if(lblName != null)lblName.gameObject.SetActive(true);
			if(spAdventureSetting != null)spAdventureSetting.gameObject.SetActive(false);
			if(spAdventureEquip != null)spAdventureEquip.gameObject.SetActive(false);
			if(spEquipMain != null)spEquipMain.gameObject.SetActive(false);
			if(spEquipRelay != null)spEquipRelay.gameObject.SetActive(false);
			
			// Removing the handler before adding it keeps a single subscription when the slot is
			// filled again; removing a delegate that is absent does nothing.
			if(btnSelectPet != null)
			{
				UIEventListener.Get(btnSelectPet.gameObject).onClick -= OnClickSelect;
				UIEventListener.Get(btnSelectPet.gameObject).onClick += OnClickSelect;	
				btnSelectPet.isEnabled=true;
			}
						
			if(btnChkpetE != null)
			{
				UIEventListener.Get(btnChkpetE.gameObject).onClick -= OnClickCheckSelectE;
			}
			if(btnChkpetE != null)
			{
				UIEventListener.Get(btnChkpetE.gameObject).onClick += OnClickCheckSelectE;	
			}
			
			if(btnChkpetD != null)
			{
				UIEventListener.Get(btnChkpetD.gameObject).onClick -= OnClickCheckSelectD;
			}
			
			if(btnChkpetD != null)
			{
				UIEventListener.Get(btnChkpetD.gameObject).onClick += OnClickCheckSelectD;	
			}
			
			// Stored before RefrashExp and RefreshSelect run, since both read _nowPetData rather
			// than the argument.
			_nowPetData = pet;
			// Class badge by pet type; "U" and "T" share one badge and unknown types fall to the
			// default.
			if(spClass != null)
			{
				switch(pet.type)
				{
					case "U":
					case "T":
						spClass.spriteName = "bg_class_S";
						break;
					case "M":
						spClass.spriteName = "bg_class_A";
						break;
					case "P":
						spClass.spriteName = "bg_class_B";
						break;
					case "L":
						spClass.spriteName = "bg_class_C";
						break;
					case "S":
						spClass.spriteName = "bg_class_D";
						break;
					case "R":
						spClass.spriteName = "bg_class_E";
						break;
					case "X":
						spClass.spriteName = "bg_class_L";
						break;
					default:
						spClass.spriteName = "bg_class_F";
						break;
				}
			}
			// Each type gets its own stage frame and an NGUI color tag around the name; "[-]"
			// closes the color.
			switch(pet.type)
			{
				case "M":
					pnlStage.spriteName = "bg_babypet_mSlot01";
					ResourceManager.GetInstance().GetPetSprite(pet.code,pnlBody,"run");	
					if(lblName != null)
						lblName.text = "[701970]"+pet.name+"[-]";
					break;
				case "P":
					pnlStage.spriteName = "bg_babypet_slSlot01";
					ResourceManager.GetInstance().GetPetSprite(pet.code,pnlBody,"run");	
					if(lblName != null)
						lblName.text = "[BE0D0B]"+pet.name+"[-]";
					break;
				case "L":
					if(pnlStage != null)pnlStage.spriteName = "bg_babypet_lgSlot01";
					ResourceManager.GetInstance().GetPetSprite(pet.code,pnlBody,"run");	
					if(lblName != null)
						lblName.text = "[9A0101]"+pet.name+"[-]";
					break;
				case "S":
					if(pnlStage != null)pnlStage.spriteName = "bg_babypet_srSlot01";
					ResourceManager.GetInstance().GetPetSprite(pet.code,pnlBody,"run");	
					if(lblName != null)
						lblName.text = "[042D6D]"+pet.name+"[-]";
					break;
				case "R":
					if(pnlStage != null)pnlStage.spriteName = "bg_babypet_rSlot01";
					ResourceManager.GetInstance().GetPetSprite(pet.code,pnlBody,"run");	
					if(lblName != null)
						lblName.text = "[FE3A3B]"+pet.name+"[-]";
					break;
				case "X":
					if(pnlStage != null)pnlStage.spriteName = "bg_babypet_xSlot01";
					ResourceManager.GetInstance().GetPetSprite(pet.code,pnlBody,"run");	
					if(lblName != null)
						lblName.text = "[44EBFF]"+pet.name+"[-]";
					break;					
				case "U":
					if(pnlStage != null)pnlStage.spriteName = "bg_babypet_Slot_SS_off";
					ResourceManager.GetInstance().GetPetSprite(pet.code,pnlBody,"run");
					if(lblName != null)
						lblName.text = "[FFFC18]"+pet.name+"[-]";
					break;
					
				// Type "T" keeps the previous body sprite, since it loads none here.
				case "T":
					if(pnlStage != null)pnlStage.spriteName = "bg_babypet_Slot_SS_off";
					
					if(lblName != null)
						lblName.text = "[FFFC18]"+pet.name+"[-]";
					break;					
				default:
					if(pnlStage != null)pnlStage.spriteName = "bg_babypet_nSlot01";
					ResourceManager.GetInstance().GetPetSprite(pet.code,pnlBody,"run");	
					if(lblName != null)
						lblName.text = "[E0A571]"+pet.name+"[-]";
					break;
			}
			
			// Level text set here may be overwritten by RefrashExp with the seal text or "MAX".
			if(lblLevel!=null)
			{
				lblLevel.text = ("Lv."+_nowPetData.level);
			}
			if(lblLevelAfter!=null)
			{	
				lblLevelAfter.text = ("Lv."+_nowPetData.level);	
			}
			
			RefrashExp();
		
			if(pnlStage!= null)
			{
				pnlStage.MakePixelPerfect();
			}
		
			// Fps is forced to 15 after starting the clip; Update keeps reapplying it each frame.
			pnlBody.Play("run", 0f);
			pnlBody.CurrentClip.fps=15;
			
			if(pnlIssue != null) pnlIssue.gameObject.SetActive(false);
		
			// Pets flagged for motion play the "pet_sky" animation on the body; all others play
			// "stop".
			if(pet.isMotionAni)
				pnlBody.animation.Play("pet_sky");
			else
				pnlBody.animation.Play("stop");
			
			if(UIManager.GetInstance().popupChangePet.mode == "MODE_COMBINE_LIST2")
			{
				// In the material-picking mode the base pet itself and types "N" and "X" get no
				// check buttons; pets already in selectPet show the checked button (E), others the
				// unchecked one (D).
				if(UIManager.GetInstance().popupChangePet.petCombineBefore._nowPetData.petID == _nowPetData.petID
					|| _nowPetData.type == "N"
					|| _nowPetData.type == "X" )
				{
					btnChkpetD.gameObject.SetActive(false);
					btnChkpetE.gameObject.SetActive(false);
				}
				else if(UIManager.GetInstance().popupChangePet.selectPet.Contains(_nowPetData.petID))
				{
					btnChkpetE.gameObject.SetActive(true);
					btnChkpetD.gameObject.SetActive(false);
				}
				else
				{
					btnChkpetE.gameObject.SetActive(false);
					btnChkpetD.gameObject.SetActive(true);
				}
			}
			RefreshSelect();
		}
		
		/// <summary>
		/// Fills the slot in its "02" frame style with the body visible; type "T" shows a stone
		/// image instead of the animated body.
		/// </summary>
		public void SetSlotData(PetData pet)
		{	
			if(spStone!=null)spStone.gameObject.SetActive(false);
			
			if(UIManager.GetInstance().popupChangePet.mode == "MODE_PETLIST" || UIManager.GetInstance().popupChangePet.mode == "MODE_TICKET2")
			{
				if(expBefore != null)expBefore.gameObject.SetActive(false);
				if(expAfter != null)expAfter.gameObject.SetActive(false);
			}
			else
			{
				if(isBefore)
				{
					if(expBefore != null)expBefore.gameObject.SetActive(true);
					if(expAfter != null)expAfter.gameObject.SetActive(false);
				}
				else
				{
					if(expBefore != null)expBefore.gameObject.SetActive(false);
					if(expAfter != null)expAfter.gameObject.SetActive(true);
				}
			}
			
			pnlBody.gameObject.SetActive(true);
			if(lblName != null)
				lblName.gameObject.SetActive(true);
			if(btnSelectPet != null)
			{
				UIEventListener.Get(btnSelectPet.gameObject).onClick -= OnClickSelect;
				UIEventListener.Get(btnSelectPet.gameObject).onClick += OnClickSelect;	
				btnSelectPet.isEnabled=true;
			}
			
			if(btnChkpetE != null)
			{
				UIEventListener.Get(btnChkpetE.gameObject).onClick -= OnClickCheckSelectE;
			}
			if(btnChkpetE != null)
			{
				UIEventListener.Get(btnChkpetE.gameObject).onClick += OnClickCheckSelectE;	
			}
			
			if(btnChkpetD != null)
			{
				UIEventListener.Get(btnChkpetD.gameObject).onClick -= OnClickCheckSelectD;
			}
			
			if(btnChkpetD != null)
			{
				UIEventListener.Get(btnChkpetD.gameObject).onClick += OnClickCheckSelectD;	
			}
			
			
			
			_nowPetData = pet;
			// Reset to the default issue position first, so a slot reused after a "T" pet does not
			// keep the stone offset.
			pnlIssue.transform.localPosition = posissue;
	
		switch(pet.type)
		{
			case "U":
				if(pnlStage != null)pnlStage.spriteName = "bg_babypet_Slot_SS";
				ResourceManager.GetInstance().GetPetSprite(pet.code,pnlBody,"run");	
				if(lblName != null)
					lblName.text = "[FFFC18]"+pet.name+"[-]";
				break;
			// The stone's sprite name is the pet's code; sky pets use posStone1, others posStone2.
			case "T":
				pnlIssue.transform.localPosition = posissueStone;
				if(pnlStage != null)pnlStage.spriteName = "bg_babypet_Slot_SS";
				pnlBody.gameObject.SetActive(false);
				
				spStone.gameObject.SetActive(true);
				spStone.spriteName =pet.code;
				spStone.MakePixelPerfect();
				
				if(pet.isSky)
				{
					spStone.transform.localPosition = posStone1;
				}
				else
				{
					spStone.transform.localPosition = posStone2;
				}
				
				if(lblName != null)
					lblName.text = "[FFFC18]"+pet.name+"[-]";
				break;
			case "M":
				pnlStage.spriteName = "bg_babypet_mSlot02";
				ResourceManager.GetInstance().GetPetSprite(pet.code,pnlBody,"run");	
				if(lblName != null)
					lblName.text = "[701970]"+pet.name+"[-]";
				break;
			case "P":
				pnlStage.spriteName = "bg_babypet_slSlot02";
				ResourceManager.GetInstance().GetPetSprite(pet.code,pnlBody,"run");	
				if(lblName != null)
					lblName.text = "[BE0D0B]"+pet.name+"[-]";
				break;
			case "L":
				if(pnlStage != null)pnlStage.spriteName = "bg_babypet_lgSlot02";
				ResourceManager.GetInstance().GetPetSprite(pet.code,pnlBody,"run");	
				if(lblName != null)
					lblName.text = "[9A0101]"+pet.name+"[-]";
				break;
			case "S":
				if(pnlStage != null)pnlStage.spriteName = "bg_babypet_srSlot02";
				ResourceManager.GetInstance().GetPetSprite(pet.code,pnlBody,"run");	
				if(lblName != null)
					lblName.text = "[042D6D]"+pet.name+"[-]";
				break;
			case "R":
				if(pnlStage != null)pnlStage.spriteName = "bg_babypet_rSlot02";
				ResourceManager.GetInstance().GetPetSprite(pet.code,pnlBody,"run");	
				if(lblName != null)
					lblName.text = "[FE3A3B]"+pet.name+"[-]";
				break;
			case "X":
				if(pnlStage != null)pnlStage.spriteName = "bg_babypet_xSlot02";
				ResourceManager.GetInstance().GetPetSprite(pet.code,pnlBody,"run");	
				if(lblName != null)
					lblName.text = "[44EBFF]"+pet.name+"[-]";
				break;				
			default:
				if(pnlStage != null)pnlStage.spriteName = "bg_babypet_nSlot02";	
				ResourceManager.GetInstance().GetPetSprite(pet.code,pnlBody,"run");	
				if(lblName != null)
					lblName.text = "[E0A571]"+pet.name+"[-]";
				break;
		}
		
		
		if(lblLevel!=null)
		{
			lblLevel.text = ("Lv."+_nowPetData.level);
	
		}
		if(lblLevelAfter!=null)
		{
			lblLevelAfter.text = ("Lv."+_nowPetData.level);
	
		}
		
		
		RefrashExp();
		
		if(pnlStage!= null)
		{
			pnlStage.MakePixelPerfect();
		}
		
		pnlBody.Play("run", 0f);
		pnlBody.CurrentClip.fps=15;
		
		// The adventure marker shows when the pet occupies either the "P" or the "P2" adventure
		// setting slot.
		bool isAdvSettingSlotStat = UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("P",pet.petID,string.Empty) ;
		
		if(spAdventureSetting != null)
		{
			if(isAdvSettingSlotStat || UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("P2",pet.petID,string.Empty) ) 
			{
				spAdventureSetting.gameObject.SetActive(true);
			}
			else
			{
				spAdventureSetting.gameObject.SetActive(false);
			}
		}
		
		if(spAdventureEquip != null)
		{
				spAdventureEquip.gameObject.SetActive(false);
		}
		
		if(pnlIssue != null) pnlIssue.gameObject.SetActive(false);
		
		if(pet.isMotionAni)
			pnlBody.animation.Play("pet_sky");
		else
			pnlBody.animation.Play("stop");
		
		if(UIManager.GetInstance().popupChangePet.mode == "MODE_COMBINE_LIST2")
		{
			if(UIManager.GetInstance().popupChangePet.petCombineBefore._nowPetData.petID == _nowPetData.petID
				|| _nowPetData.type == "N"
				|| _nowPetData.type == "X" )
			{
				btnChkpetD.gameObject.SetActive(false);
				btnChkpetE.gameObject.SetActive(false);
			}
			else if(UIManager.GetInstance().popupChangePet.selectPet.Contains(_nowPetData.petID))
			{
				btnChkpetE.gameObject.SetActive(true);
				btnChkpetD.gameObject.SetActive(false);
			}
			else
			{
				btnChkpetE.gameObject.SetActive(false);
				btnChkpetD.gameObject.SetActive(true);
			}
		}
		
		RefreshSelect();
		
	}
	
	/// <summary>
	/// Previews level and bar for an experience total, using the level table of the combine base's
	/// type while checking this slot's own type for the max rules, and records isMax.
	/// </summary>
	public void SetExp(int iExp)
	{
		// A sealed base ("T") skips this; OnClickCheckSelectD drives its bar from the material
		// count.
		if(UIManager.GetInstance().popupChangePet.petCombineBefore._nowPetData.type == "T")
		{
			return;
		}
		
		PetLevelData data = PlayerInfo.GetInstance().petDatasDic.petLevelsDic[UIManager.GetInstance().popupChangePet.petCombineBefore._nowPetData.type];
		int exp = iExp;
	    int iLevel = -1;
		int[] dataArr = lormevex.GAME_DATA.petLevelDatas[UIManager.GetInstance().popupChangePet.petCombineBefore._nowPetData.type];
		// Walks the per-level table, subtracting each step while the remainder covers it and level
		// is below max. With a table of {0,10,20,30} and 25 exp: 25 becomes level 0, then 15 at
		// level 1, then stops because 15 < 20.
		for (int i = 0; i < dataArr.Length; i++)
		{
			if( exp < dataArr[i] )
				break;
			if( data.maxLevel <= iLevel )
				break;
			exp -= dataArr[i];
			iLevel++;
		}
		// Exp below the first table entry leaves level at -1, so it is clamped to level 0 with an
		// empty bar.
		if( iLevel < 0 )
		{
			iLevel = 0;
			exp = 0;
		}
				
		// Types "N" and "X" always count as max; "M" and "U" once level reaches maxLevel; others
		// only when level is at max and the remainder covers the last table entry.
		if( _nowPetData.type == "N"
			|| _nowPetData.type == "X"
			|| ((_nowPetData.type == "M" || _nowPetData.type == "U")
			    &&  iLevel >= data.maxLevel)
			|| (iLevel >= data.maxLevel && exp >= dataArr[dataArr.Length - 1] ) ) // max
		{
			if(expBefore != null)expBefore.sliderValue = 1f;
			if(expAfter != null)expAfter.sliderValue = 1f;
			lblLevel.text = "MAX";
			lblLevelAfter.text = "MAX";
			
			isMax = true;
		}
		else
		{
			// Bar fraction is remainder over the next level's requirement: in the example above 15
			// / 20 = 0.75.
			if(expBefore!=null)expBefore.sliderValue = (float)exp/(float)dataArr[iLevel + 1];
			if(expAfter!=null)expAfter.sliderValue = (float)exp/(float)dataArr[iLevel + 1];
			
			lblLevel.text = "Lv."+iLevel;
			lblLevelAfter.text = "Lv."+iLevel;
			isMax = false;
		}
		
	}
		
		/// <summary>
		/// Recomputes the bar from the stored pet's own exp using the same table walk as SetExp,
		/// but leaves the level text unless the pet is max or sealed.
		/// </summary>
		public void RefrashExp()
		{	
			// Both bars start full so that the max branch, which only sets expAfter, leaves
			// expBefore full as well.
			if(expBefore!=null)expBefore.sliderValue = 1f;
			if(expAfter!=null)expAfter.sliderValue = 1f;
			
			// Sealed pets ("T") show empty bars and the seal text in enlarged labels instead of a
			// level.
			if(_nowPetData.type=="T")
			{
				if(expBefore!=null)expBefore.sliderValue = 0f;
				if(expAfter!=null)expAfter.sliderValue = 0f;
				
				if(lblLevel != null)
				{
					lblLevel.text = TextDatas.INFO_SEAL;
					lblLevel.transform.localScale = lblSizes[1];
				}
				if(lblLevelAfter != null)
				{
					lblLevelAfter.text = TextDatas.INFO_SEAL;
					lblLevelAfter.transform.localScale = lblSizes[2];
				}
				
				return;
			}
			
			
			// Non-sealed pets reset the label scale, undoing the enlarged seal size on a reused
			// slot.
			if(lblLevel != null)
			{
				lblLevel.transform.localScale = lblSizes[0];
			}
			
			if(lblLevelAfter != null)
			{
				lblLevelAfter.transform.localScale = lblSizes[0];
			}
			
			PetLevelData data = PlayerInfo.GetInstance().petDatasDic.petLevelsDic[_nowPetData.type];
			
			int exp = (int)_nowPetData.exp;
			int iLevel = -1;
			int[] dataArr = lormevex.GAME_DATA.petLevelDatas[_nowPetData.type];
			for (int i = 0; i < dataArr.Length; i++)
			{
				if( exp < dataArr[i] )
					break;
				if( data.maxLevel <= iLevel )
					break;
				exp -= dataArr[i];
				iLevel++;
			}
			if( iLevel < 0 )
			{
				iLevel = 0;
				exp = 0;
			}
		
			// Same max rules as SetExp; at max both labels read "MAX".
			if( _nowPetData.type == "N"
				|| _nowPetData.type == "X"
				|| ((_nowPetData.type == "M" || _nowPetData.type == "U") &&  iLevel >= data.maxLevel)
				|| (iLevel >= data.maxLevel && exp >= dataArr[dataArr.Length - 1] ) ) // max
			{
				if(expAfter!=null)expAfter.sliderValue = 1f;
				if(lblLevel!=null)lblLevel.text = "MAX";
				if(lblLevelAfter!=null)lblLevelAfter.text = "MAX";
			}
			else
			{
				// Example: remainder 15 with next requirement 20 sets both bars to 0.75.
				if(expBefore!=null)expBefore.sliderValue = (float)exp/(float)dataArr[iLevel + 1];
				if(expAfter!=null)expAfter.sliderValue = (float)exp/(float)dataArr[iLevel + 1];
			}
		}
	
		void Update()
		{
			if(pnlBody != null)
			{
				pnlBody.SetFPS(15);
			}
		}
		
		/// <summary>
		/// Sets the selection overlay, base-pet marker and equip markers for the current mode and
		/// pet; both fill methods call it last.
		/// </summary>
		public void RefreshSelect()
		{
			if(spEquipMain != null)
				spEquipMain.gameObject.SetActive(false);
			if(spEquipRelay != null)
				spEquipRelay.gameObject.SetActive(false);
			
			if(sprBasePet!=null)sprBasePet.gameObject.SetActive(false);
			// Selection slots, pet-list and ticket modes, and the adventure pet list all suppress
			// the overlays.
			if (isSelect || 
				UIManager.GetInstance().popupChangePet.mode == "MODE_PETLIST" ||
				UIManager.GetInstance().popupChangePet.mode == "MODE_TICKET2" ||
				UIManager.GetInstance().popupAdventureSetting.petList.gameObject.activeInHierarchy)
			{
				if(petSelect != null)
					petSelect.gameObject.SetActive(false);
				if(sprBasePet!=null) sprBasePet.gameObject.SetActive(false);
				if(pnlSelect!=null) pnlSelect.gameObject.SetActive(false);
				
			}
			else
			{
				// The list and first ticket modes hide the selection panel; other modes show it.
				if(UIManager.GetInstance().popupChangePet.mode == "MODE_LIST"||
					UIManager.GetInstance().popupChangePet.mode == "MODE_TICKET")
				{
					petSelect.gameObject.SetActive(false);	
				}
				else
				{
					petSelect.gameObject.SetActive(true);
					
					if(_nowPetData == null || _nowPetData.petID == string.Empty)
					{
						petSelect.gameObject.SetActive(true);
					}
					else if(_nowPetData != null 				
							&& UIManager.GetInstance().popupChangePet.petCombineBefore != null
							&& UIManager.GetInstance().popupChangePet.petCombineBefore._nowPetData != null
							&& _nowPetData.petID == UIManager.GetInstance().popupChangePet.petCombineBefore._nowPetData.petID)
					{
						// The slot holding the combine base shows the base marker and no check
						// buttons.
						btnChkpetE.gameObject.SetActive(false);
						btnChkpetD.gameObject.SetActive(false);
						sprBasePet.gameObject.SetActive(true);
					}
					else
					{
						petSelect.gameObject.SetActive(true);
					}
				
				}
				
				
				
				if(_nowPetData == null || _nowPetData.petID == string.Empty)
				{
					if(pnlSelect!=null) pnlSelect.gameObject.SetActive(false);
				}
				else
				{
					if(pnlSelect!=null) pnlSelect.gameObject.SetActive(false);
				}
			}
			
			// Equip markers apply only while the change-pet popup is active.
			if(!UIManager.GetInstance().popupChangePet.gameObject.activeSelf)
				return;
			
			
			// Main pets (pet or pet2) get the main marker; this replaces the adventure marker and
			// select panel.
			if(_nowPetData.petID != string.Empty)
			{
				if(_nowPetData.petID == PlayerInfo.GetInstance().pet ||
					_nowPetData.petID == PlayerInfo.GetInstance().pet2)
				{	
					if(spEquipMain != null)
					{
						spEquipMain.gameObject.SetActive(true);
					}
					if(spAdventureSetting != null)spAdventureSetting.gameObject.SetActive(false);
					if(pnlSelect!=null) pnlSelect.gameObject.SetActive(false);
				}
			}
			
			
			// Relay pets (relayPet or relayPet2) get the relay marker the same way.
			if(_nowPetData.petID != string.Empty)
			{
				if(_nowPetData.petID == PlayerInfo.GetInstance().relayPet ||
					_nowPetData.petID == PlayerInfo.GetInstance().relayPet2)
				{
					if(spEquipRelay != null)
					{
						spEquipRelay.gameObject.SetActive(true);
					}
					if(spAdventureSetting != null)spAdventureSetting.gameObject.SetActive(false);
					if(pnlSelect!=null) pnlSelect.gameObject.SetActive(false);
				}
			}
		}
		
		/// <summary>
		/// Checked-button click: in material mode unchecks the pet and removes it from selectPet,
		/// then refreshes the popup's combine button and experience.
		/// </summary>
		public void OnClickCheckSelectE(GameObject go)
		{
			if(!isClick)
				return;
			
			if(_nowPetData !=null)
			{
				string mode = UIManager.GetInstance().popupChangePet.mode;
				switch(mode)
				{
					case "MODE_COMBINE_LIST2":
						btnChkpetE.gameObject.SetActive(false);
						btnChkpetD.gameObject.SetActive(true);
						UIManager.GetInstance().popupChangePet.selectPet.Remove(_nowPetData.petID);
						break;
				}
			}
			UIManager.GetInstance().popupChangePet.setCombineButton();
			UIManager.GetInstance().popupChangePet.RefrashExp();
		}
		
		
		/// <summary>
		/// Unchecked-button click: in material mode adds the pet as a material unless a limit is
		/// reached, in which case a popup explains the limit.
		/// </summary>
		public void OnClickCheckSelectD(GameObject go)
		{
			if(!isClick)
				return;
			
			if(_nowPetData !=null)
			{
				string mode = UIManager.GetInstance().popupChangePet.mode;
				switch(mode)
				{
					case "MODE_COMBINE_LIST2":
						// A sealed base accepts at most 3 materials.
						if(UIManager.GetInstance().popupChangePet.petCombineBefore._nowPetData.type == "T")
						{
							if(UIManager.GetInstance().popupChangePet.selectPet.Count >= 3)
							{
								UISystemPopup.OpenPopup(string.Empty,"봉인해제 최대치에 필요한 재료가 이미 선택되었습니다.","ok");
							}
							else
							{
								DoCombinePetMaterial();
							}
							
						}
						else if(UIManager.GetInstance().popupChangePet.petCombineAfter.isMax == true)
						{
							// No more materials once the after slot's preview reached max;
							// otherwise the cap is 100 materials.
							UISystemPopup.OpenPopup(string.Empty,"강화 최대치에 이미 충분한\n재료 소환수가 선택되었습니다.","ok");
						}
						else if(UIManager.GetInstance().popupChangePet.selectPet.Count >= 100)
						{
							UISystemPopup.OpenPopup(string.Empty,"재료 소환수는\n100마리 이상 선택이 불가능합니다.","ok");
						}
						else
						{
							DoCombinePetMaterial();
						}
						break;
				}
				UIManager.GetInstance().popupChangePet.setCombineButton();
				UIManager.GetInstance().popupChangePet.RefrashExp();
				
				// For a sealed base the bar shows selected count over 3, e.g. 2 materials give
				// about 0.67; written after the popup's refresh calls.
				if(mode == "MODE_COMBINE_LIST2" && UIManager.GetInstance().popupChangePet.petCombineBefore._nowPetData.type == "T")
				{
					UIManager.GetInstance().popupChangePet.petCombineBefore.expBefore.sliderValue = (UIManager.GetInstance().popupChangePet.selectPet.Count / 3f);
				}
			}
		}
		
		/// <summary>
		/// A pet in an adventure setting slot ("P" or "P2") goes through the adventure alert, which
		/// receives combinePetMaterial as its callback; others are added at once.
		/// </summary>
		public void DoCombinePetMaterial()
		{
			
			if(UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("P",_nowPetData.petID,string.Empty)
			   || UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("P2",_nowPetData.petID,string.Empty))
			{
				UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.PET,UIManager.ADV_TYPE2.ETC,combinePetMaterial,false);
			}
			else
			{
				combinePetMaterial();
			}
		}
		/// <summary>
		/// Marks the slot checked and adds its ID to selectPet; the E and D buttons stay in step
		/// with membership in that list.
		/// </summary>
		private void combinePetMaterial()
		{
			btnChkpetE.gameObject.SetActive(true);
			btnChkpetD.gameObject.SetActive(false);
			UIManager.GetInstance().popupChangePet.selectPet.Add(_nowPetData.petID);	
			UIManager.GetInstance().popupChangePet.setCombineButton();
			UIManager.GetInstance().popupChangePet.RefrashExp();
		}
		
		/// <summary>
		/// Main click, branching on the popup mode.
		/// </summary>
		private void OnClickSelect(GameObject go)
		{
			if(!isClick)
				return;
			
			if(_nowPetData !=null)
			{	
				string mode = UIManager.GetInstance().popupChangePet.mode;
				switch(mode)
				{
					// Choosing a base: fills the base slot, clears any old materials and moves to
					// material-picking mode.
					case "MODE_COMBINE_LIST1":
						UIManager.GetInstance().popupChangePet.petCombineBefore.gameObject.SetActive(true);
						UIManager.GetInstance().popupChangePet.petCombineBefore.SetSlotData(_nowPetData);
						UIManager.GetInstance().popupChangePet.RefrashExp();
						UIManager.GetInstance().popupChangePet.selectPet.Clear();
						UIManager.GetInstance().popupChangePet.ChangeMode("MODE_COMBINE_LIST2");
						break;
					// Pet-list mode opens the detail by pet code; the default branch uses the pet
					// ID.
					case "MODE_PETLIST":
						UIManager.GetInstance().popupChangePet.popupDetail.OpenDetail(new string[]{_nowPetData.code},false,false);
						UIManager.GetInstance().popupChangePet.popupDetail.RefreshExpList();	
						break;
					default : 
						if(UIManager.GetInstance().popupAdventureSetting.petList.gameObject.activeInHierarchy)
						{
							UIManager.GetInstance().popupAdventureSetting.petList.setPetDetailInfo(_nowPetData.petID);
						}
						else
						{
							// Viewing a pet removes its ID from the popup's newList before opening
							// its detail.
							UIManager.GetInstance().popupChangePet.newList.Remove(_nowPetData.petID);
							UIManager.GetInstance().popupChangePet.popupDetail.OpenDetail(new string[]{_nowPetData.petID},false,false);
							UIManager.GetInstance().popupChangePet.popupDetail.RefreshExpList();
						}
						break;
				}	
			}
		}
	}
