// The start and goal flags of an adventure run, standing at their distance on the field.
using UnityEngine;

/// <summary>
/// Init takes the flag's distance in the unit of the run's goal (the run's distance × 0.1), so the
/// goal flag passes the player when the goal is reached. The flag keeps the height it was placed at.
/// </summary>
public class FieldFlag : FieldObject
{
	private float _flagDistance;

	public void Init(int distance_p)
	{
		// × 10 in float: the flags parked out of reach use 999999999.
		_flagDistance = distance_p * 10f;
		UpdateMove();
	}

	/// <summary>
	/// Places the flag where the player will stand when the run reaches its distance. Before the
	/// first run's Init the run has no distance yet: it counts as 0.
	/// </summary>
	public void UpdateMove()
	{
		float runDistance = (object)main.distance == null ? 0f : (float)main.distance;
		x = main.player.baseX + (_flagDistance - runDistance);
		RenderPosition();
	}
}
