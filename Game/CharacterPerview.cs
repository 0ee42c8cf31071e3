/*
 * Shows a preview of a character. Init stores the body type, grade, vehicle, up to two pets, and
 * optional rune, relic, magic-weapon and ancient-weapon codes, and RefreshDisplay turns that
 * stored state into sprites and animations, so Init must run first. RefreshDisplay picks the
 * runner body animation and shows either the equipped icon or an empty placeholder for each item
 * slot. It starts pets and the ancient weapon on "run" at 20 fps, then calls
 * SetDisplayCharacterMotion to show or hide the vehicle. Each frame, Update pushes the stored fps
 * back onto the player, vehicle and wing animators whenever a rate drifts.
 */
using UnityEngine;
using System.Collections;

public class CharacterPerview : MonoBehaviour {
	public Vehicle displayVehicle;
	public Player displayPlayer;
	public PetLand displayPetLand;
	public PetSky displayPetSky;
	//Weapons
	public AncientWeapon displayAncient;
	/// <summary>
	/// An empty value means the character is on foot. RefreshDisplay, SetDisplayCharacterMotion and
	/// Update all branch on it, and SetDisplayCharacterMotion may overwrite it with "RIDE1".
	/// </summary>
	string _vehicle = string.Empty;
	
	
	public UISprite pnlRuneStone;
	public UISprite pnlRuneStoneBack;
	
	public UISprite pnlAccessory;
	public UISprite pnlAccessoryBack;
	
	public UISprite pnlMagicweapon;
	public UISprite pnlMagicweaponBack;
	
	public UISprite pnlEmptyRuneStone;
	public UISprite pnlEmptyAccessory;
	public UISprite pnlEmptyMagicWeapon;
	
	string _charType;
	string _charGrade;
	string _runeStone;
	string _accessory;
	string _magic;
	string _ancient;
	
	PetData _petData;
	PetData _petData2;
	
	/// <summary>
	/// This is the frame rate last passed to SetDisplayCharacterMotion, and Update reapplies it
	/// every frame.
	/// </summary>
	int fps = 20;
	string motion = "run";
	
	public void Init(string charType_p, string charGrade_p, string vehicle_p, PetData petData_p, PetData petData2_p, string runeStone_p = null, string accessory_p = null, string magic_p = null, string ancient_p = null) {
		_charType = charType_p;
		_charGrade = charGrade_p;
		_vehicle = vehicle_p;
		_petData = petData_p;
		_petData2 = petData2_p;
		_runeStone = runeStone_p;
		_accessory = accessory_p;
		_magic = magic_p;
		_ancient = ancient_p;
		
		// A vehicle that the player info does not report as enabled is dropped, so the preview
		// shows the character on foot.
		if(!PlayerInfo.GetInstance().IsEnableVehicle(_vehicle)) {
			_vehicle = string.Empty;
		}
	}
	
	public void RefreshDisplay() {
		// For example, type "CHAR1" and grade "D" give "CHAR1_D", the same code used as the
		// fallback below.
		string bodyCode = _charType + "_" + _charGrade;
		
		if(_vehicle == string.Empty) {
			ResourceManager.GetInstance().GetRunnerSprite(bodyCode, displayPlayer.ani, "run", false);
		} else {
			ResourceManager.GetInstance().GetRunnerSprite(bodyCode, displayPlayer.ani, "boarding", false);
		}
		
		// If the lookup loaded no animation, the default "CHAR1_D" body is loaded through the
		// overload that takes no motion name.
		if(displayPlayer.ani.anim == null) {
			ResourceManager.GetInstance().GetRunnerSprite("CHAR1_D", displayPlayer.ani, false);
		}
		
		//rune
		if(string.IsNullOrEmpty(_runeStone)) {
			pnlRuneStone.gameObject.SetActive(false);
			pnlRuneStoneBack.gameObject.SetActive(false);
			if(pnlEmptyRuneStone != null) {
				pnlEmptyRuneStone.gameObject.SetActive(true);
			}
		} else {
			pnlRuneStone.gameObject.SetActive(true);
			pnlRuneStone.spriteName = _runeStone;
			pnlRuneStone.MakePixelPerfect();
			// Only z changes, so the layout position is kept. The rune sits at -0.1, the relic at
			// -0.11 and the magic weapon at -0.12, which fixes their depth order.
			pnlRuneStone.transform.localPosition = new Vector3(pnlRuneStone.transform.localPosition.x, pnlRuneStone.transform.localPosition.y, -0.1f);
			
			pnlRuneStoneBack.gameObject.SetActive(true);
			if(pnlEmptyRuneStone != null) {
				pnlEmptyRuneStone.gameObject.SetActive(false);
			}
		}
		
		//relic
		if(pnlAccessory != null) {
			if(string.IsNullOrEmpty(_accessory)) {
				pnlAccessory.gameObject.SetActive(false);
				pnlAccessoryBack.gameObject.SetActive(false);
				if(pnlEmptyAccessory != null) {
					pnlEmptyAccessory.gameObject.SetActive(true);
				}
			} else {
				pnlAccessory.gameObject.SetActive(true);
				
				// The relic code is parsed as an integer and padded to two digits, so "3" becomes
				// "relicItem03". A non-numeric code makes Convert.ToInt32 throw.
				pnlAccessory.spriteName = string.Format("relicItem{0:00}", System.Convert.ToInt32(_accessory));
				pnlAccessory.MakePixelPerfect();
				pnlAccessory.transform.localPosition = new Vector3(pnlAccessory.transform.localPosition.x, pnlAccessory.transform.localPosition.y, -0.110f);
				
				pnlAccessoryBack.gameObject.SetActive(true);
				if(pnlEmptyAccessory != null) {
					pnlEmptyAccessory.gameObject.SetActive(false);
				}
			}
		}
		
		if(pnlMagicweapon != null) {
			//MagicWeapon
			if(string.IsNullOrEmpty(_magic)) {
				pnlMagicweapon.gameObject.SetActive(false);
				pnlMagicweaponBack.gameObject.SetActive(false);
				
				if(pnlEmptyMagicWeapon != null) {
					pnlEmptyMagicWeapon.gameObject.SetActive(true);
				}
			} else {
				pnlMagicweapon.gameObject.SetActive(true);
				pnlMagicweapon.spriteName = string.Format("magicWeapon{0:00}", System.Convert.ToInt32(_magic));
				pnlMagicweapon.MakePixelPerfect();
				pnlMagicweapon.transform.localPosition = new Vector3(pnlMagicweapon.transform.localPosition.x, pnlMagicweapon.transform.localPosition.y, -0.120f);
				
				pnlMagicweaponBack.gameObject.SetActive(true);
				if(pnlEmptyMagicWeapon != null) {
					pnlEmptyMagicWeapon.gameObject.SetActive(false);
				}
			}
		}
		
		// This resets the body to "run" at 20 fps. The same call also shows or hides the vehicle.
		SetDisplayCharacterMotion("run", 20);
		delayCount = 0;

		// Both pet views are hidden first, so only the pets in the current data end up visible.
		displayPetLand.gameObject.SetActive(false);
		displayPetSky.gameObject.SetActive(false);
		
		if(_petData != null) {
			if(_petData.isSky) {
				displayPetSky.gameObject.SetActive(true);
				displayPetSky.ChangeAnimation(_petData.code);
				displayPetSky.ani.Play("run");
				if(displayPetSky.ani.CurrentClip != null) {
					displayPetSky.ani.CurrentClip.fps = 20f;
				}
				
				if(_petData.isMotionAni) {
					displayPetSky.animation.Play("pet_sky");
				} else {
					displayPetSky.animation.Play ("stop");
				}
				
			} else {
				displayPetLand.gameObject.SetActive(true);
				displayPetLand.ChangeAnimation(_petData.code);
				displayPetLand.ani.Play("run");
				if(displayPetLand.ani.CurrentClip != null) {
					displayPetLand.ani.CurrentClip.fps = 20f;
				}
			}
		}
		
		// The second pet goes through the same steps after the first. If both are sky pets or both
		// are land pets, they share one view and the second pet's code is the one shown.
		if(_petData2 != null) {
			if(_petData2.isSky) {
				displayPetSky.gameObject.SetActive(true);
				displayPetSky.ChangeAnimation(_petData2.code);
				displayPetSky.ani.Play("run");
				if(displayPetSky.ani.CurrentClip != null) {
					displayPetSky.ani.CurrentClip.fps = 20f;
				}
				
				if(_petData2.isMotionAni) {
					displayPetSky.animation.Play("pet_sky");
				} else {
					displayPetSky.animation.Play ("stop");
				}
				
			} else {
				displayPetLand.gameObject.SetActive(true);
				displayPetLand.ChangeAnimation(_petData2.code);
				displayPetLand.ani.Play("run");
				if(displayPetLand.ani.CurrentClip != null) {
					displayPetLand.ani.CurrentClip.fps = 20f;
				}
			}
		}
		
		// The ancient weapon is hidden and is shown again only when an ancient code was given to
		// Init.
		if(displayAncient != null) {
			displayAncient.gameObject.SetActive(false);
			if(!string.IsNullOrEmpty(_ancient)) {
				displayAncient.gameObject.SetActive(true);
				displayAncient.ChangeAnimation(_ancient);
				displayAncient.ani.Play("run");
				if(displayAncient.ani.CurrentClip != null) {
					displayAncient.ani.CurrentClip.fps = 20f;
				}
			}
		}
	}
	
	/// <summary>
	/// On foot, the body plays motion_p at fps_p and the vehicle is hidden. When mounted, the body
	/// always plays "boarding" and is positioned for the vehicle. The vehicle is then loaded, its
	/// wing is shown only if isWing, and the vehicle and wing play motion_p at fps_p.
	/// </summary>
	public void SetDisplayCharacterMotion(string motion_p, int fps_p) {
		fps = fps_p;
		motion = motion_p;
		
		PlayerInfo p = PlayerInfo.GetInstance();
		
		
		
		if(_vehicle == string.Empty) {
			displayPlayer.ani.Play(motion_p);
			displayPlayer.ani.SetFPS(fps);
			
			displayVehicle.gameObject.SetActive(false);
		} else {
			displayVehicle.gameObject.SetActive(true);
		
			displayPlayer.ani.Play("boarding");
			displayPlayer.SetVehiclePositions(_vehicle);
			
			displayVehicle.SetPreLoad();
			displayVehicle.Init(_vehicle);
			
			if(displayVehicle.ani.anim == null) {
				// If the vehicle loaded no animation, _vehicle is permanently replaced with
				// "RIDE1", so later refreshes and Update use that vehicle.
				_vehicle = "RIDE1";
				displayVehicle.Init(_vehicle);
			}
			
			if(displayVehicle.isWing) {
				displayVehicle.wing.gameObject.SetActive(true);
				displayVehicle.wing.ani.Play(motion_p);
				if(displayVehicle.wing.ani.CurrentClip != null) {
					displayVehicle.wing.ani.CurrentClip.fps = fps_p;
				}
			} else {
				displayVehicle.wing.gameObject.SetActive(false);
			}
			
			displayVehicle.ani.Play(motion_p);
			// A null CurrentClip throws here. The catch logs the error instead of letting it stop
			// the preview.
			try {
				displayVehicle.ani.CurrentClip.fps = fps_p;
			} catch {
				Debug.LogError("VEHICLE SPRITE NULL");
			}
		}
	}
	
	public int delayCount = 0;
	public bool isFpsSet = false;
	
	/// <summary>
	/// This waits in 0.1-second steps until isFpsSet is set to true from outside the coroutine.
	/// </summary>
	IEnumerator PlayForDelay() {
		isFpsSet = false;
		while(!isFpsSet) {
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	
	/// <summary>
	/// While mounted, the body's margin against the vehicle is updated every frame.
	/// </summary>
	void Update() {
		if(_vehicle != string.Empty) {
			displayPlayer.UpdateVehicleMarginPos();
		}
		
		// Only the player and vehicle rates are compared, but the wing is reset along with them.
		// This check runs even when the vehicle is hidden.
		if(displayPlayer.ani.GetFPS() != fps || displayVehicle.ani.GetFPS() != fps) {
			displayPlayer.ani.SetFPS(fps);
			displayVehicle.ani.SetFPS(fps);
			displayVehicle.wing.ani.SetFPS(fps);
		}
	}
}
