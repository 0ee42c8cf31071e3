using UnityEngine;

/// <summary>
/// Shop button setup that holds a slot index, popup type and the NGUI widgets it drives.
/// </summary>
public class UISystemPopupShopBtn : MonoBehaviour 
{
	/// <summary>
	/// Slot position within the shop popup.
	/// </summary>
	public int index;
	public UISystemPopup.TYPE type;

	/// <summary>
	/// The button.
	/// </summary>
	public UIButton btn;
	/// <summary>
	/// The panel.
	/// </summary>
	public UISprite panel;
	/// <summary>
	/// The icon.
	/// </summary>
	public UISprite icon;
	/// <summary>
	/// The icon price.
	/// </summary>
	public UISprite iconPrice;
	/// <summary>
	/// The sp info back.
	/// </summary>
	public UISprite spInfoBack;
	/// <summary>
	/// The lbl text.
	/// </summary>
	public UILabel lblText;
	/// <summary>
	/// The lbl price.
	/// </summary>
	public UILabel lblPrice;
	/// <summary>
	/// The lbl info.
	/// </summary>
	public UILabel lblInfo;
	/// <summary>
	/// The lbl title.
	/// </summary>
	public UILabel lblTitle;
	/// <summary>
	/// The pnl text.
	/// </summary>
	public UIPanel pnlText;
	/// <summary>
	/// The pnl info.
	/// </summary>
	public UIPanel pnlInfo;
	
}
