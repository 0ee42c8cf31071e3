/*
 * Holds UI references and selection state for a character-picking popup; it declares no methods,
 * so it does nothing itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPopupFindRuneStone_SelectChar : MonoBehaviour
{
	public UIButton btnClose;
	public UIButton btnAccept;
	public UISprite pnlSelect;
	private string selectCharCode;
	public List<CharacterSlot> charSlots = new List<CharacterSlot>();
	public List<UIButton> charSlotBtns = new List<UIButton>();
	private List<string> list = new List<string>();
}
