/*
 * Runs a step-by-step tutorial overlay on top of the game's real UI, plus one-off feature guides
 * keyed by the TYPE_ constants. InitStep maps the saved progress in
 * lormevex.Shop.gameGuideImgInfo["TUTORIALSTEP"] to an internal step, and SetStep or CheckStep
 * store step and delay and request the "tutorialguide" popup. Open resets the overlay and
 * schedules ViewPopup, which shows the step's text and clones the targeted control above a dimmed
 * lock plane. Tapping the clone reaches OnPress, which forwards the tap to the hidden original,
 * restores the originals and calls EndStep. EndStep either closes or schedules NextStep to
 * increment step and reopen. The fields step, delay, orgButton/copyButton and orgObj/copyObj carry
 * state between these calls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIPopupTutorialGuide : MonoBehaviour
{
	/// <summary>
	/// Guide types start at 101, above the numbered tutorial steps (1 to 38 in ViewPopup), so step
	/// alone tells the two kinds apart. PREFABKEY plus a type forms the key checked in notAnymore
	/// and sent through SendNotanymore.
	/// </summary>
	public const int TYPE_ADVENTURE = 101;
	public const int TYPE_ADVENTURE2 = 102;
	public const int TYPE_RETURN = 201;
	public const int TYPE_RETURN2 = 202;
	public const int TYPE_PET_MAGIC1 = 301;
	public const int TYPE_PET_MAGIC2 = 302;
	public const int TYPE_RELIC = 401;
	public const int TYPE_RELIC_ADVENTURE = 501;
	public const int TYPE_RETURN_CHARACTER = 601;
	public const int TYPE_RIDE_ITEM = 701;
	public const int TYPE_CLAN_REWARD1 = 803;
	public const int TYPE_CLAN_REWARD2 = 804;
	public const int TYPE_CLAN_REWARD3 = 805;
	public const string PREFABKEY = "TUTORIAL_GUIDE_TYPE_";

	public GameObject popupAni;
	public UIButton btnClose;
	public UIButton btnMsgPopupOK;
	public UISprite sprLockPlane;
	public UISprite sprHeart;
	public UILabel lblText;
	public UILabel lblmsgText;
	public Transform tranTouch;
	public Transform tranPopup;
	public Transform tranMsgPopup;

	/// <summary>
	/// Stays -1 until Awake captures the inspector alpha; Close restores the alpha only when it was
	/// captured.
	/// </summary>
	private float planeAlpha = -1;
	/// <summary>
	/// Scratch vector shared by SetButton, SetObj, TranMove, SetTourch and ViewPopup; each caller
	/// either sets every field it relies on or first copies a localPosition into it.
	/// </summary>
	private Vector3 vec3;
	private int num;
	/// <summary>
	/// -1 means no guide is active; otherwise it holds a tutorial step number or a TYPE_ constant.
	/// </summary>
	private int step = -1;
	/// <summary>
	/// When false, OnPress does not forward the tap to the original button; ViewPopup resets it to
	/// true on every step and clears it for steps 5, 22 and 33.
	/// </summary>
	private bool isPress = true;

	/// <summary>
	/// Only one highlighted button exists at a time. orgObj and copyObj are parallel lists, where
	/// index i of copyObj is the clone of orgObj[i].
	/// </summary>
	public GameObject copyButton;
	public GameObject orgButton;
	private List<GameObject> copyObj;
	public List<GameObject> orgObj;

	Action<GameObject> actPress;
	/// <summary>
	/// Seconds Open waits before ViewPopup; set by SetStep, CheckStep and EndStep.
	/// </summary>
	float delay;

	void Awake()
	{
		// Read before Open sets the alpha to 0, so Close can put back the designed value.
		planeAlpha = sprLockPlane.alpha;
	}

	// Use this for initialization
	void Start()
	{
		UIEventListener.Get( btnClose.gameObject ).onClick = OnPressClose;
		UIEventListener.Get( btnMsgPopupOK.gameObject ).onClick = OnPressMsgPopupOK;
	}

	public void InitStep( float valueDelay = 0f )
	{
		// A missing key or "-1" (written by OnPress at step 38) means there is no tutorial to
		// resume.
		if( !lormevex.Shop.gameGuideImgInfo.ContainsKey( "TUTORIALSTEP" ) || lormevex.Shop.gameGuideImgInfo[ "TUTORIALSTEP" ] == "-1" )
		{
			return;
		}
		// Each saved checkpoint resumes at the first internal step of its section, opening the
		// needed view first when the target buttons live there. For example, saved "3" opens
		// CHAREQUIP and starts at step 9. int.Parse throws on non-numeric text.
		switch( int.Parse( lormevex.Shop.gameGuideImgInfo[ "TUTORIALSTEP" ] ) )
		{
		case 0:
		case 1:
			step = 1;
			break;
		case 2:
			step = 3;
			break;
		case 3:
			step = 9;
			UIManager.GetInstance().ViewGOTO( "CHAREQUIP" );
			break;
		case 4:
			step = 14;
			UIManager.GetInstance().ViewGOTO( "CHAREQUIP" );
			break;
		case 5:
			step = 20;
			break;
		case 6:
			step = 25;
			UIManager.GetInstance().ViewGOTO( "PETEQUIP" );
			break;
		case 7:
			UIManager.GetInstance().ViewGOTO( "PETEQUIP" );
			// Calls the listener's onClick delegate directly, as a tap would, so step 29 (which
			// targets popupDetail controls) starts from the same state as after selecting the pet.
			UIEventListener.Get( UIManager.GetInstance().popupChangePet.petSky.btnSelectPet.gameObject ).onClick( UIManager.GetInstance().popupChangePet.petSky.btnSelectPet.gameObject );
			step = 29;
			break;
		case 8:
			UIManager.GetInstance().ViewGOTO( "PETEQUIP" );
			UIEventListener.Get( UIManager.GetInstance().popupChangePet.GetSkyPet( 0 ).btnSelectPet.gameObject ).onClick( UIManager.GetInstance().popupChangePet.GetSkyPet( 0 ).btnSelectPet.gameObject );
			step = 30;
			break;
		case 9:
			step = 32;
			break;
		case 10:
			UIManager.GetInstance().ViewGOTO( "RIDE" );
			step = 33;
			break;
		case 11:
			UIManager.GetInstance().ViewGOTO( "RIDE" );
			step = 35;
			break;
		// Unknown checkpoints restart the tutorial from step 1.
		default:
			step = 1;
			break;
		}
		SetStep( step, valueDelay );
	}

	public int GetStep()
	{
		return step;
	}

	public void SetStopStep( int value, float valueDelay = 0f )
	{
		// A guide that has already been shown and marked through SendNotanymore is never shown
		// again.
		if( lormevex.GAME_DATA.notAnymore.ContainsKey( PREFABKEY + value ) )
		{
			return;
		}
		// One-off guides are refused while the numbered tutorial is in progress (step from 0 up to
		// START_TUTORIAL_END - 2). They are allowed when step is -1 or at or past that bound.
		if( step > -1 && step < TextDatas.START_TUTORIAL_END - 1 )
		{
			return;
		}
		// The pet magic guide appears only if some pet of type "M" or "U" has an empty perk in a
		// slot its level unlocks. Level 0 unlocks 0 slots, 1–2 unlock 1, 3–4 unlock 2, 5–6 unlock
		// 3 and 7 or more unlock 4. A level 5 pet therefore checks perks[0] to perks[2].
		if( value == TYPE_PET_MAGIC1 )
		{
			bool isCheck = false;
			int resetNum = 0;
			if( lormevex.GAME_DATA.petDatas == null )
			{
				return;
			}
			foreach( string petType in lormevex.GAME_DATA.petDatas.Keys )
			{
				// Stops scanning pets at the first match.
				if( isCheck == true )
				{
					break;
				}
				PetData _petData = PlayerInfo.GetInstance().GetPetData( petType );
				if( _petData.type == "M" || _petData.type == "U" )
				{
					resetNum = 0;
					if( _petData.level > 0 )
					{
						resetNum = 1;
					}
					if( _petData.level > 2 )
					{
						resetNum = 2;
					}
					if( _petData.level > 4 )
					{
						resetNum = 3;
					}
					if( _petData.level > 6 )
					{
						resetNum = 4;
					}
					for( int i = 0; i < resetNum; i++ )
					{
						if( lormevex.GAME_DATA.petDatas[petType].perks[i] == string.Empty )
						{
							isCheck = true;
							break;
						}
					}
				}
			}
			if( isCheck == false )
			{
				return;
			}
		}
		// The ride item guide is offered only while one of the listed vehicles is equipped.
		if( value == TYPE_RIDE_ITEM && 
			PlayerInfo.GetInstance().vehicle != "RIDE25" &&
			PlayerInfo.GetInstance().vehicle != "RIDE24" &&
			PlayerInfo.GetInstance().vehicle != "RIDE29" &&
			PlayerInfo.GetInstance().vehicle != "RIDE31" &&
			PlayerInfo.GetInstance().vehicle != "RIDE28" &&
			PlayerInfo.GetInstance().vehicle != "RIDE30" )
		{
			return;
		}
		SetStep( value, valueDelay );
	}

	public void SetStep( int value, float valueDelay = 0f )
	{
		step = value;
		delay = valueDelay;
		UISystemPopup.OpenPopup( null, string.Empty, "tutorialguide" );
	}

	/// <summary>
	/// Advances only when value equals the current step, then reopens the guide on the next step.
	/// For example, at step 10 CheckStep(10) moves to 11 and returns true, while CheckStep(9)
	/// changes nothing and returns false.
	/// </summary>
	public bool CheckStep( int value, float valueDelay = 0f )
	{
		if( value == step )
		{
			step++;
			delay = valueDelay;
			UISystemPopup.OpenPopup( null, string.Empty, "tutorialguide" );
			return true;
		}
		return false;
	}

	/// <summary>
	/// Clones the real control under tranPopup's parent at the given local position with z -10,
	/// hides the original and routes taps on the clone to OnPress. A second call replaces
	/// copyButton and orgButton without restoring the earlier pair.
	/// </summary>
	void SetButton( GameObject obj, float x, float y, float touchAddX = 0, float touchAddY = 0 )
	{
		orgButton = obj;
		copyButton = (GameObject)GameObject.Instantiate( orgButton );
		copyButton.transform.parent = tranPopup.parent;
		vec3.x = x;
		vec3.y = y;
		vec3.z = -10;
		copyButton.transform.localPosition = vec3;
		UIEventListener.Get( copyButton ).onClick = OnPress;
		orgButton.gameObject.SetActive( false );
		// The touch indicator follows the clone's position, not the original's.
		SetTourch( copyButton.gameObject, touchAddX, touchAddY );
	}

	/// <summary>
	/// Adds a non-interactive highlighted copy. Each later clone sits 5 z-units lower: index 0 gets
	/// -11, 1 gets -16, 2 gets -21.
	/// </summary>
	void SetObj( GameObject obj, float x, float y )
	{
		if( orgObj == null )
		{
			orgObj = new List<GameObject>();
		}
		if( copyObj == null )
		{
			copyObj = new List<GameObject>();
		}
		orgObj.Add( obj );
		int cnt = copyObj.Count;
		// cnt is read before the Add, so index cnt addresses the pair just added; this relies on
		// both lists staying the same length.
		copyObj.Add( (GameObject)GameObject.Instantiate( orgObj[cnt] ) );
		copyObj[cnt].transform.parent = tranPopup.parent;
		vec3.x = x;
		vec3.y = y;
		vec3.z = -11 - ( cnt * 5 );
		copyObj[cnt].transform.localPosition = vec3;
		orgObj[cnt].gameObject.SetActive( false );
	}

	/// <summary>
	/// The default y is a sentinel: when y equals it, the current y is kept. For example,
	/// TranMove(go, 300f) changes only x.
	/// </summary>
	void TranMove( GameObject obj, float x, float y = -0.032158f )
	{
		vec3 = obj.transform.localPosition;
		vec3.x = x;
		if( y != -0.032158f )
		{
			vec3.y = y;
		}
		obj.transform.localPosition = vec3;
	}

	/// <summary>
	/// Hides every overlay part and clears the dim, then shows the step after delay seconds through
	/// a name-based Invoke.
	/// </summary>
	public void Open()
	{
		UISystemPopup.GetInstance().gameObject.SetActive( true );
		UISystemPopup.GetInstance().gameObject.camera.enabled = true;
		gameObject.SetActive( true );
		popupAni.gameObject.SetActive( false );
		btnClose.gameObject.SetActive( false );
		tranTouch.gameObject.SetActive( false );
		tranMsgPopup.gameObject.SetActive( false );
		sprLockPlane.alpha = 0f;
		Invoke( "ViewPopup", delay );
	}

	private void ViewPopup()
	{
		popupAni.gameObject.SetActive( true );
		sprLockPlane.alpha = 0.6f;
		// TUTORIAL_GUIDE is indexed by step, so it needs an entry for each tutorial step and each
		// TYPE_ value used.
		lblText.text = TextDatas.GetInstance().TUTORIAL_GUIDE[step];
		tranPopup.transform.localPosition = Vector3.zero;
		sprHeart.gameObject.SetActive( step == TYPE_RETURN2 || step == 38 );
		isPress = true;

		// Each case picks the real control to clone and may shift the text bubble with TranMove so
		// it does not cover the target. Cases that hide popupAni and zero the alpha show only the
		// clone and the touch indicator.
		switch( step )
		{
		case 1:
		case 37:
		case TYPE_RETURN:
			SetButton( UIManager.GetInstance().goChampionReady.gameObject, 453f, -245f, 81f, 0f );
			break;
		case 2:
		case 38:
		case TYPE_RETURN2:
			SetButton( UIManager.GetInstance().btnStartWrInShop.gameObject, 435f, -243f, 0f, 0f );
			break;
		case 3:
			TranMove( tranPopup.gameObject, -250f, -0.032158f );
			SetButton( UIManager.GetInstance().uiShopPanel.btnChangeCharacter.gameObject, 108f, -105f, 20f, 0f );
			break;
		case 4:
			SetButton( UIManager.GetInstance().popupChangeChar.btnBuyChar.gameObject, 187f, -243f, 20f, 0f );
			break;
		case 5:
		case 22:
			// The tap on the clone is not forwarded here; step 6 or 23 then reads the index of the
			// same orgButton to send the purchase.
			isPress = false;
			TranMove( tranPopup.gameObject, -130f, -0.032158f );
			SetButton( UISystemPopup.GetInstance().btns[3].gameObject, 287f, 31f, 120f, 0f );
			break;
		case 6:
			popupAni.gameObject.SetActive( false );
			tranMsgPopup.gameObject.SetActive( true );
			// orgButton still holds the button cloned in step 5, because resetButton clears only
			// copyButton.
			int btnIdx = UISystemPopup.GetInstance().GetBtnIdex( orgButton.gameObject );
			UISystemPopup.GetInstance().SetCardType( btnIdx );
			// The message text is whatever SendBuyCharCardTutorial returns; the purchase itself is
			// confirmed in OnPressMsgPopupOK.
			lblmsgText.text = NetworkManager.GetInstance().SendBuyCharCardTutorial( btnIdx );
			break;
		case 7:
			popupAni.gameObject.SetActive( false );
			sprLockPlane.alpha = 0f;
			SetButton( UISystemPopup.GetInstance().btnclosePopup.gameObject, 135f, -245f, 20f, 0f );
			break;
		case 8:
			TranMove( tranPopup.gameObject, -130f, -0.032158f );
			SetObj( UISystemPopup.GetInstance().btnLuckyInfo.transform.parent.gameObject, 144f, -205f );
			SetButton( UISystemPopup.GetInstance().btnShopOk.gameObject, -526f, 277f, 30f, 0f );
			break;
		case 9:
			UIManager.GetInstance().popupChangeChar.DrawTutorialLevelupCardList();
			TranMove( tranPopup.gameObject, 300f, -0.032158f );
			SetButton( UIManager.GetInstance().popupChangeChar.GetCharSlot( 0 ), -46f, 65f, 30f, 0f );
			break;
		case 11:
			TranMove( tranPopup.gameObject, 300f, -0.032158f );
			SetButton( UIManager.GetInstance().popupChangeChar.GetCharSlot( 0 ), -46f, 65f, 30f, 0f );
			break;
		case 10:
			TranMove( tranPopup.gameObject, -200f, -0.032158f );
			SetButton( UIManager.GetInstance().popupChangeChar.charInfo.btnCRTenchant.gameObject, 285f, 73f, 60f, 0f );
			break;
		case 12:
			TranMove( tranPopup.gameObject, 300f, -0.032158f );
			SetButton( UIManager.GetInstance().popupChangeChar.btnEnchant.gameObject, -20f, -237f, 100f, 0f );
			break;
		case 13:
			TranMove( tranPopup.gameObject, 300f, -0.032158f );
			SetButton( UIManager.GetInstance().popupChangeChar.charInfo.btnCloseInfo.gameObject, 266f, -193f, 30f, 0f );
			SetObj( UIManager.GetInstance().popupChangeChar.charInfo.charInfoSlot.transform.parent.gameObject, 23f, -96f );
			break;
		case 14:
			TranMove( tranPopup.gameObject, 300f, -0.032158f );
			SetButton( UIManager.GetInstance().popupChangeChar.btnCardListOpenCompose.gameObject, -283f, 48f, 30f, 0f );
			break;
		case 15:
			TranMove( tranPopup.gameObject, -290f, -0.032158f );
			SetButton( UIManager.GetInstance().popupChangeChar.GetCharSlot( 0 ), 107f, 45f, 30f, 0f );
			break;
		case 16:
			TranMove( tranPopup.gameObject, 250f, -0.032158f );
			SetButton( UIManager.GetInstance().popupChangeChar.btnOpenComposePopup.gameObject, -295f, -240f, 100f, 0f );
			SetObj( UIManager.GetInstance().popupChangeChar.composeTargetSlot.gameObject, -415f, -39f );
			SetObj( UIManager.GetInstance().popupChangeChar.composeUsingSlot.gameObject, -170f, -39f );
			SetObj( UIManager.GetInstance().popupChangeChar.lblComposeInfo2.gameObject, -489f, 158f );
			break;
		case 17:
			popupAni.gameObject.SetActive( false );
			sprLockPlane.alpha = 0f;
			SetButton( UIManager.GetInstance().popupChangeChar.btnCompose.gameObject, 258f, -228f, 30f, 0f );
			break;
		case 18:
			popupAni.gameObject.SetActive( false );
			sprLockPlane.alpha = 0f;
			SetButton( UIManager.GetInstance().popupChangeChar.charInfo.btnCloseInfo.gameObject, 266f, -193f, 30f, 0f );
			break;
		case 19:
			TranMove( tranPopup.gameObject, 0f, -50f );
			SetButton( UIManager.GetInstance().popupChangeChar.btnClose.gameObject, 501f, 259f, 30f, 0f );
			SetObj( UIManager.GetInstance().popupChangeChar.btnCardListOpenBook.gameObject, -48f, 197f );
			SetObj( UIManager.GetInstance().popupChangeChar.mainSlot.gameObject, -421f, 59f );
			break;
		case 20:
			TranMove( tranPopup.gameObject, -250f, -0.032158f );
			SetButton( UIManager.GetInstance().uiShopPanel.btnChangePet.gameObject, 299f, -105f, 20f, 0f );
			break;
		case 21:
			SetButton( UIManager.GetInstance().popupChangePet.btnPetShop.gameObject, -184f, -269f, 30f, 0f );
			break;
		case 23:
			popupAni.gameObject.SetActive( false );
			tranMsgPopup.gameObject.SetActive( true );
			int petIdx = UISystemPopup.GetInstance().GetBtnIdex( orgButton.gameObject );
			lblmsgText.text = NetworkManager.GetInstance().SendBuyPetTutorial( petIdx );
			break;
		case 24:
			popupAni.gameObject.SetActive( false );
			sprLockPlane.alpha = 0f;
			SetButton( UISystemPopup.GetInstance().petSummon.btnPopupGoPetAmount10.gameObject, 250f, -201f, 30f, 0f );
			break;
		case 25:
			TranMove( tranPopup.gameObject, 150f, -0.032158f );
			SetButton( UIManager.GetInstance().popupChangePet.petSky.btnSelectPet.gameObject, -360f, 143f, 50f, 0f );
			SetObj( UIManager.GetInstance().popupChangePet.petSky.gameObject, -370f, 168f );
			break;
		case 26:
			TranMove( tranPopup.gameObject, 150f, -0.032158f );
			SetButton( UIManager.GetInstance().popupChangePet.popupDetail.btnEnchant.gameObject, -243f, -72f, 50f, 0f );
			break;
		case 27:
			popupAni.gameObject.SetActive( false );
			sprLockPlane.alpha = 0f;
			bool isCheck = false;
			// Searches sky pets from index 1, then earth pets from index 0, stopping at the first
			// inactive slot and cloning the first pet of type "P". The clone's x is -68 + num*112,
			// so num 2 gives 156. If neither list has a match, no button is cloned.
			for( num = 1; num < UIManager.GetInstance().popupChangePet.GetSkyPetCnt(); num++ )
			{
				if( UIManager.GetInstance().popupChangePet.GetSkyPet( num ).gameObject.activeSelf == false )
				{
					break;
				}
				if( UIManager.GetInstance().popupChangePet.GetSkyPet( num )._nowPetData.type == "P" )
				{
					SetButton( UIManager.GetInstance().popupChangePet.GetSkyPet( num ).btnChkpetD.gameObject, -68f + ( num * 112f ), 183f, 30f, 0f );
					isCheck = true;
					break;
				}
			}
			if( isCheck == false )
			{
				for( num = 0; num < UIManager.GetInstance().popupChangePet.GetEarthPetCnt(); num++ )
				{
					if( UIManager.GetInstance().popupChangePet.GetEarthPet( num ).gameObject.activeSelf == false )
					{
						break;
					}
					if( UIManager.GetInstance().popupChangePet.GetEarthPet( num )._nowPetData.type == "P" )
					{
						SetButton( UIManager.GetInstance().popupChangePet.GetEarthPet( num ).btnChkpetD.gameObject, -68f + ( num * 112f ), -38f, 30f, 0f );
						break;
					}
				}
			}
			break;
		case 28:
			popupAni.gameObject.SetActive( false );
			sprLockPlane.alpha = 0f;
			SetButton( UIManager.GetInstance().popupChangePet.btnCombineSend.gameObject, -387f, -179f, 30f, 0f );
			break;
		case 29:
			TranMove( tranPopup.gameObject, 150f, -0.032158f );
			SetButton( UIManager.GetInstance().popupChangePet.popupDetail.btnEvol.gameObject, -243f, -72f, 50f, 0f );
			SetObj( UIManager.GetInstance().popupChangePet.popupDetail.nowPetSlot.gameObject, -242f, 128f );
			SetObj( UIManager.GetInstance().popupChangePet.popupDetail.sprClass.gameObject, -298f, 183f );
			break;
		case 30:
			popupAni.gameObject.SetActive( false );
			sprLockPlane.alpha = 0f;
			SetButton( UIManager.GetInstance().popupChangePet.popupDetail.btnPopupSelect.gameObject, 91f, -244f, 50f, 0f );
			break;
		case 31:
			UIManager.GetInstance().popupChangePet.popupDetail.OnBtnPopupClose( null );
			SetButton( UIManager.GetInstance().popupChangePet.btnCloseCancel.gameObject, 512f, 273f, 30f, 0f );
			SetObj( UIManager.GetInstance().popupChangePet.btnPetList.gameObject, -325f, -269f );
			break;
		case 32:
			TranMove( tranPopup.gameObject, -250f, -0.032158f );
			SetButton( UIManager.GetInstance().uiShopPanel.btnChangeVehicle.gameObject, 202f, -106f, 20f, 0f );
			if( UIManager.GetInstance().uiShopPanel.pnlNews[2].gameObject.activeSelf )
			{
				SetObj( UIManager.GetInstance().uiShopPanel.pnlNews[2].gameObject, 202f, -61f );
			}
			break;
		case 33:
			isPress = false;
			popupAni.gameObject.SetActive( false );
			SetVehicle();
			SetButton( UIManager.GetInstance().popupChangeVehicle.vehicleSlots[1].gameObject, 0, 0, 100, -180 );
			// Moves the clone's experience button to z -130 within the cloned slot.
			vec3 = copyButton.GetComponent<VehicleSlot>().btnRideExperience.transform.localPosition;
			vec3.z = -130f;
			copyButton.GetComponent<VehicleSlot>().btnRideExperience.transform.localPosition = vec3;
			break;
		case 34:
			popupAni.gameObject.SetActive( false );
			tranMsgPopup.gameObject.SetActive( true );
			// Names the vehicle of orgButton, the slot cloned in step 33.
			lblmsgText.text = String.Format( TextDatas.POPUP_BUY_VEHICLE_CONTENT, TextDatas.GetInstance().CHAR_NAMES[orgButton.GetComponent<VehicleSlot>().code] );
			break;
		case 35:
			popupAni.gameObject.SetActive( false );
			sprLockPlane.alpha = 0f;
			SetVehicle();
			SetButton( UIManager.GetInstance().popupChangeVehicle.vehicleSlots[1].gameObject, 0f, 0f, 0f, -180f );
			break;
		case 36:
			popupAni.gameObject.SetActive( false );
			sprLockPlane.alpha = 0f;
			SetButton( UIManager.GetInstance().popupChangeVehicle.btnCloseSubmit.gameObject, 440f, 261f, 30f, 0f );
			break;
		case TYPE_ADVENTURE:
			SetObj( UIManager.GetInstance().AdventureListPanel.BtnHelp.gameObject, -95f, -278f );
			break;
		case TYPE_ADVENTURE2:
			SetObj( UIManager.GetInstance().AdventureReadyPanel.BtnAdventureSetting.gameObject, 250f, -240f );
			break;
		case TYPE_RETURN_CHARACTER:
			SetObj( UIManager.GetInstance().btnGuideCHARACTER.gameObject, 414f, -243f );
			break;
		case TYPE_PET_MAGIC1:
			break;
		case TYPE_PET_MAGIC2:
			TranMove( tranPopup.gameObject, -100f, -0.032158f );
			// Only the first non-empty perk is highlighted; the break after the inner switch
			// leaves the loop.
			for( int i = 0; i < UIManager.GetInstance().popupChangePet.popupDetail._nowSelectPetData.perks.Length; i++ )
			{
				if( UIManager.GetInstance().popupChangePet.popupDetail._nowSelectPetData.perks[i] != string.Empty )
				{
					switch( i )
					{
					case 0:
						SetObj( UIManager.GetInstance().popupChangePet.popupDetail.btnMagic1.gameObject, 70, -62 );
						break;
					case 1:
						SetObj( UIManager.GetInstance().popupChangePet.popupDetail.btnMagic2.gameObject, 70, -102 );
						break;
					case 2:
						SetObj( UIManager.GetInstance().popupChangePet.popupDetail.btnMagic3.gameObject, 70, -142 );
						break;
					case 3:
						SetObj( UIManager.GetInstance().popupChangePet.popupDetail.btnMagic4.gameObject, 70, -182 );
						break;
					}
					break;
				}
			}
			// Sets the z of copyObj[0] to 10.
			if( copyObj != null )
			{
				vec3 = copyObj[0].transform.localPosition;
				vec3.z = 10;
				copyObj[0].transform.localPosition = vec3;
			}
			break;
		case TYPE_RELIC:
			SetObj( UIManager.GetInstance().btnGuideRELIC.gameObject, 453f, -252f );
			break;
		case TYPE_RELIC_ADVENTURE:
			TranMove( tranPopup.gameObject, 0f, -50f );
			SetObj( UIManager.GetInstance().btnGuideFIND.gameObject, -10f, 200f );
			break;
		case TYPE_RIDE_ITEM:
			// Stops the popup animation at full scale and pauses play; OnPressClose resumes it for
			// this type.
			popupAni.GetComponent<Animation>().enabled = false;
			popupAni.transform.localScale = Vector3.one;
			UIManager.GetInstance().Pause();
			UIManager.GetInstance().popupPaused.Close();
			// The highlight copy goes on the side of the screen where the panel currently is.
			if( UIManager.GetInstance().pnlUseItemAbillity.transform.localPosition.x > 0f )
			{
				SetObj( UIManager.GetInstance().pnlUseItemAbillity.gameObject, 481f, -233f );
			}
			else
			{
				SetObj( UIManager.GetInstance().pnlUseItemAbillity.gameObject, -480f, -233f );
			}
			break;
		case TYPE_CLAN_REWARD1:
			SetButton( UIManager.GetInstance().ClansReady.btnInfo.gameObject, -161f, -273f, 0f, 0f );
			break;
		case TYPE_CLAN_REWARD2:
			SetObj( UIManager.GetInstance().ClansReady.btnInfoReward.gameObject, -35f, -273f );
			break;
		case TYPE_CLAN_REWARD3:
			SetButton( UIManager.GetInstance().ClansReady.btnTabGrades.gameObject, -506f, -144f, 10f, -50f );
			break;
		}

		// Marks one-off guides as seen on the server. Most of them also get the close button,
		// since they end through OnPressClose; CLAN_REWARD1 and CLAN_REWARD3 end through their
		// cloned button instead.
		switch( step )
		{
		case TYPE_CLAN_REWARD1:
		case TYPE_CLAN_REWARD3:
			NetworkManager.GetInstance().SendNotanymore( PREFABKEY + step, 1 );
			break;
		case TYPE_CLAN_REWARD2:
		case TYPE_ADVENTURE:
		case TYPE_ADVENTURE2:
		case TYPE_PET_MAGIC1:
		case TYPE_PET_MAGIC2:
		case TYPE_RELIC:
		case TYPE_RELIC_ADVENTURE:
		case TYPE_RETURN_CHARACTER:
		case TYPE_RIDE_ITEM:
			btnClose.gameObject.SetActive( true );
			NetworkManager.GetInstance().SendNotanymore( PREFABKEY + step, 1 );
			break;
		}
	}

	/// <summary>
	/// Sets the vehicle list's start index three entries before "RIDE6" (index 7 gives 4), skips
	/// that when "RIDE6" is absent, then refreshes the slots that steps 33 and 35 clone.
	/// </summary>
	private void SetVehicle()
	{
		for( int i = 0; i < ShopDatas.GetInstance().vehicleList.Length; i++ )
		{
			if( ShopDatas.GetInstance().vehicleList[i] == "RIDE6" )
			{
				UIManager.GetInstance().popupChangeVehicle.SetStartIndex( i - 3 );
				break;
			}
		}
		UIManager.GetInstance().popupChangeVehicle.RefreshMyVehicle();
	}

	/// <summary>
	/// Steps in the first group end a section or a one-off guide and close. Others chain to the
	/// next step after 0.1 s, 0.4 s after the opening steps, 1 s after step 6 and 2 s after step
	/// 23, leaving time for the server responses.
	/// </summary>
	private void EndStep()
	{
		tranTouch.gameObject.SetActive( false );
		popupAni.gameObject.SetActive( false );
		tranMsgPopup.gameObject.SetActive( false );
		sprLockPlane.alpha = 0f;

		switch( step )
		{
		case 28:
		case 29:
		case 32:
		case 34:
		case TYPE_CLAN_REWARD1:
		case TYPE_CLAN_REWARD2:
		case TYPE_CLAN_REWARD3:
		case TYPE_ADVENTURE:
		case TYPE_ADVENTURE2:
		case TYPE_PET_MAGIC1:
		case TYPE_PET_MAGIC2:
		case 2:
		case 12:
		case 17:
		case 38:
		case TYPE_RETURN2:
		case TYPE_RELIC:
		case TYPE_RELIC_ADVENTURE:
		case TYPE_RETURN_CHARACTER:
			Close();
			return;
		default:
			delay = 0.1f;
			switch( step )
			{
			case 1:
			case 37:
			case TYPE_RETURN:
				delay = 0.4f;
				break;
			case 6:
				delay = 1f;
				break;
			case 23:
			case 29:
				delay = 2f;
				break;
			}
			Invoke( "NextStep", delay );
			// Invoke has already taken the delay, so clearing it makes NextStep's Open show
			// ViewPopup without a second wait.
			delay = 0f;
			break;
		}
	}

	/// <summary>
	/// Relies on the tutorial steps being consecutive numbers.
	/// </summary>
	private void NextStep()
	{
		step++;
		Open();
	}

	/// <summary>
	/// Places the touch indicator at the target's position plus addX, 25 units lower plus addY, at
	/// z -150. A clone at (453, -245) with addX 81 gives (534, -270).
	/// </summary>
	private void SetTourch( GameObject go, float addX = 0, float addY = 0 )
	{
		vec3 = go.transform.localPosition;
		vec3.x += addX;
		vec3.y -= 25;
		vec3.y += addY;
		vec3.z = -150;
		tranTouch.transform.localPosition = vec3;
		tranTouch.gameObject.SetActive( true );
	}

	/// <summary>
	/// The OK button commits the purchase prepared in steps 6, 23 and 34, then continues the
	/// sequence.
	/// </summary>
	public void OnPressMsgPopupOK( GameObject go )
	{
		switch( step )
		{
		case 6:
			NetworkManager.GetInstance().SendBuyCharCardNow();
			break;
		case 23:
			NetworkManager.GetInstance().SendBuyPetNow();
			break;
		case 34:
			orgButton.GetComponent<VehicleSlot>().OnBuyVehicle();
			break;
		}
		EndStep();
	}

	/// <summary>
	/// Restores the hidden originals before closing; the ride item guide also resumes play and
	/// re-enables the animation stopped in ViewPopup.
	/// </summary>
	public void OnPressClose( GameObject go = null )
	{
		resetObj();
		resetButton();

		if( step == TYPE_RIDE_ITEM )
		{
			UIManager.GetInstance().popupPaused.OnPlayResume();
			popupAni.GetComponent<Animation>().enabled = true;
		}
		Close();
	}

	/// <summary>
	/// After CLAN_REWARD2 it chains to CLAN_REWARD3, which SetStopStep still skips if that guide
	/// was already seen.
	/// </summary>
	public void Close()
	{
		gameObject.SetActive( false );
		UISystemPopup.GetInstance().Close();
		if( planeAlpha != -1f )
		{
			sprLockPlane.alpha = planeAlpha;
		}
		if( step == TYPE_CLAN_REWARD2 )
		{
			SetStopStep( TYPE_CLAN_REWARD3, 0.1f );
		}
	}

	/// <summary>
	/// Forwards the tap to the original's listener before resetButton reactivates it, applies
	/// step-specific side effects, then restores originals and continues with EndStep.
	/// </summary>
	public void OnPress( GameObject go )
	{
		if( isPress == true )
		{
			UIEventListener.Get( orgButton ).onClick( orgButton );
		}
		if( step == 19 )
		{
			UIManager.GetInstance().RefreshMyMoneyAndGold();
		}
		if( step == 24 )
		{
			UISystemPopup.GetInstance().CloseShop();
		}
		resetButton();
		if( step == 27 )
		{
			// resetButton has just re-enabled the original, so step 27 hides it again here.
			orgButton.SetActive( false );
		}
		if( step == 35 )
		{
			orgButton.GetComponent<VehicleSlot>().pnlSelect.gameObject.SetActive( false );
			orgButton.GetComponent<VehicleSlot>().pnlSelected.gameObject.SetActive( true );
		}
		if( step == TYPE_RETURN2 || step == 38 )
		{
			Main.GetInstance().player.bonusRebirth = 5;
		}
		if( step == 38 )
		{
			 // Marks the tutorial finished, so InitStep returns early from then on.
			 lormevex.Shop.gameGuideImgInfo[ "TUTORIALSTEP" ] = "-1";
		}
		resetObj();
		EndStep();
	}

	/// <summary>
	/// Does nothing unless copyObj exists. Otherwise it destroys every clone, reactivates every
	/// original and drops both lists, so the next SetObj starts at index 0.
	/// </summary>
	private void resetObj()
	{
		if( copyObj != null )
		{
			for( int i = 0; i < copyObj.Count; i++ )
			{
				Destroy( copyObj[i] );
			}
			copyObj = null;
			for( int i = 0; i < orgObj.Count; i++ )
			{
				orgObj[i].gameObject.SetActive( true );
			}
			orgObj = null;
		}
	}
	/// <summary>
	/// Destroys the single clone and shows the original again; orgButton keeps its reference for
	/// later steps.
	/// </summary>
	private void resetButton()
	{
		if( copyButton != null )
		{
			Destroy( copyButton );
			copyButton = null;
			orgButton.SetActive( true );
		}
	}
}
