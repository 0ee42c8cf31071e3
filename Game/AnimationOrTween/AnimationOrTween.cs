using UnityEngine;
using AnimationOrTween;

/// <summary>
/// Animation direction.
/// </summary>

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Disable condition.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Values match Direction's signs: -1 pairs with Reverse, 1 with Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Enable condition.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
