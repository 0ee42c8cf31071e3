/*
 * Holds the comment label, icon and ring sprite references of one run-info slot.
 */
using UnityEngine;

public class UIRunInfoSlot : MonoBehaviour {
	public UILabel lblComment;
	public UISprite spIcon;
	public UISprite spRing;
}
