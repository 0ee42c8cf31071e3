/*
 * Ground pet that stands at a fixed x and hops when the terrain height ahead changes.
 * MoveAndUpdate compares heights of tiles in main.lands to decide jumps. Land resets jump state
 * and sets the run animation speed from the player's speed. UpdateMotion clears isJump once the
 * pet starts falling.
 */
using UnityEngine;

public class PetLand : PetBase
{
	public bool isJump;
	
	public float lastCheckedLandY;
	
	protected override void FuncAwake()
	{
		// Marks the pet as land-based, so tail loads use the petland names.
		isSky = false;
		base.FuncAwake();
	}
	
	// Use this for initialization
	void Start ()
	{
		isJump = false;
		
		isAir.Set(true);
		
		baseX = 700.0f;
	}
	
	public void RemoveShield()
	{
		StopParticleTail(10);
	}
	
	public void Jump()
	{
		Jump(false);
	}
	
	public void Jump(bool isDrop)
	{
		isJump = true;
		
		isAir.Set(true);
		
		if ( isDrop == true ) {
			// A drop starts with no upward speed, while a jump starts with dy 7.
			ani.CurrentClip.fps = 60f;
			dy = 0.0f;
		} else {
			ani.CurrentClip.fps = 60f;
			dy = 7.0f;
		}
	}
	
	public void Land()
	{
		isJump = false;
		isAir.Set(false);
		
		dy = 0;
		
		// Integer division, then clamped to 17..32. Speed 600 gives 17; speed 900 gives 17 + 20 =
		// 37, clamped to 32.
		ani.CurrentClip.fps = 17 + (int)(main.player.speed - 600)/15; 
		
		if ( ani.CurrentClip.fps < 17 ) {
			ani.CurrentClip.fps = 17;
		} else if (ani.CurrentClip.fps > 32 ) {
			ani.CurrentClip.fps = 32 ;
		}
	}
	
	public void UpdateMotion()
	{
		if ( isJump == true ) {
			if ( dy < 0f ) {
				isJump = false;
			}
		}
	}
	
	public void MoveAndUpdate()
	{
		if ( isReady == false ) {
			x = -1000;
			y = -1000;
			return;
		} else if ( isAir == false ) {
			// On the ground, it jumps when tiles 11 and 13 differ in height. One pet code also
			// swaps randomly between two run clips.
			if ( GetLandLevel(11) != GetLandLevel(13) ) {
				Jump();
				if(nowPetData.code == "PET_L_005") {
					if(Random.Range(0,2)==0) {
						ani.Play("run");
					}
					else {
						ani.Play("run2");
					}
				}
			}
		} else {
			// While falling below y 100, it jumps again if tile 16 is higher than tile 11.
			if ( dy < 0 && y < 100f && GetLandLevel(11) < GetLandLevel(16)) {
				Jump();
			}
		}
		
		x = baseX ;
		
		if ( main.playStatus == Main.STATUS_INTRO ) {
			y = 230f;
		} else if ( y == 1200f && isAir == false ) {
			Jump(true);
		}
		
		UpdateMotion();
		
		// Caps the height at 500.
		if ( y > 500 ) {
			y = 500.0f;
		}
	}
	
	public float GetLandLevel(int landIndex_p)
	{
		return main.lands[landIndex_p].y;
	}
}
