// The layout of the run's screen: the parts kept at the left and right edges follow the aspect the
// run is shown in.
using UnityEngine;

/// <summary>
/// Scene singleton; GetInstance is null before Awake. The edge parts are placed for 16:9 in the
/// scene; when the options show the run in 4:3, SetPositionAuto moves them in by the width the
/// narrower screen loses on each side. spDifficult is the adventure difficulty badge.
/// </summary>
public class PlayUIPositionManager : MonoBehaviour
{
	/// <summary>
	/// The width each side loses from 16:9 to 4:3 on the 1280 × 720 layout: (1280 - 960) / 2.
	/// </summary>
	private const float SIDE_SHIFT_4x3 = 160f;

	private static PlayUIPositionManager instance;

	public UISprite spDifficult;
	public Transform[] leftSide;
	public Transform[] rightSide;

	private Vector3[] _leftPositions;
	private Vector3[] _rightPositions;

	public static PlayUIPositionManager GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
		_leftPositions = PlacedPositions(leftSide);
		_rightPositions = PlacedPositions(rightSide);
	}

	private static Vector3[] PlacedPositions(Transform[] parts_p)
	{
		Vector3[] positions = new Vector3[parts_p == null ? 0 : parts_p.Length];
		for (int i = 0; i < positions.Length; i++)
		{
			if (parts_p[i] != null)
			{
				positions[i] = parts_p[i].localPosition;
			}
		}
		return positions;
	}

	public void SetPositionAuto()
	{
		float shift = 0f;
		if (Options.GetInstance() != null && Options.GetInstance().GetResolutoin4x3())
		{
			shift = SIDE_SHIFT_4x3;
		}
		Place(leftSide, _leftPositions, shift);
		Place(rightSide, _rightPositions, -shift);
	}

	private static void Place(Transform[] parts_p, Vector3[] positions_p, float shift_p)
	{
		if (parts_p == null || positions_p == null)
		{
			return;
		}
		for (int i = 0; i < parts_p.Length && i < positions_p.Length; i++)
		{
			if (parts_p[i] != null)
			{
				parts_p[i].localPosition = positions_p[i] + new Vector3(shift_p, 0f, 0f);
			}
		}
	}
}
