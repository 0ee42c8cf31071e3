// The ride under the runner (and the ride shown in the menus' previews): a field object whose
// sprite sheet is the ride's, with a second sprite for the wing of the rides that have one.
using UnityEngine;

/// <summary>
/// Init loads the ride's sprites by its code; which rides draw a wing is set in the scene
/// (wingCodes), since the code does not say.
/// </summary>
public class Vehicle : FieldObject
{
	public FieldObject wing;
	public string[] wingCodes;

	public bool isWing { get; private set; }

	public void Init(PlayerInfo pi)
	{
		Init(pi.vehicle);
	}

	public void Init(string code_p)
	{
		isWing = wingCodes != null && System.Array.IndexOf(wingCodes, code_p) >= 0;

		ResourceManager.GetInstance().GetRunnerSprite(code_p, ani, true);
		if (isWing && wing != null)
		{
			ResourceManager.GetInstance().GetRunnerWingSprite(code_p, wing.ani);
		}
	}

	/// <summary>
	/// Shows the stand-in ride that plays while a ride's own sprites are loading.
	/// </summary>
	public void SetPreLoad()
	{
		tk2dSpriteAnimation preload = ResourceManager.GetInstance().temporarySpriteAnimatioForBeforeLoad_ride;
		ani.anim = preload;
		ani.Play("run");
		if (wing != null && wing.ani != null)
		{
			wing.ani.anim = preload;
			wing.ani.Play("run");
		}
	}

	/// <summary>
	/// The frame the ride's clip shows, which sets the rider's offset on it.
	/// </summary>
	public int GetFrame()
	{
		return ani.GetCurrentFrame();
	}
}
