/*
 * Holds two animated sprites set in the inspector, with no behavior of its own.
 */
using UnityEngine;

public class UIPetSet : MonoBehaviour
{
	public tk2dAnimatedSprite select0;
	public tk2dAnimatedSprite select1;
}
