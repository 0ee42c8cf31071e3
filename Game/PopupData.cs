/// <summary>
/// One queued system popup: UISystemPopup.OpenPopup fills it and UISystemPopup shows the entries
/// of its queue one after another.
/// </summary>
public class PopupData
{
	public string title;
	public string content;
	/// <summary>Button layout and kind, e.g. "ok", "ok_cancel", "receive_andsend".</summary>
	public string type;
	public string titleType;
	/// <summary>Link taken from a "text|link" content, opened by the popup's link button.</summary>
	public string link;
	/// <summary>Coupon page shown by the input-code button; empty for none.</summary>
	public string inputCodeURL;
	/// <summary>Ruby price of the level-up button; 0 hides it.</summary>
	public int levelUpUseGold;

	/// <summary>Title icon: 1 shoes, 2 gold coin, 3 ruby, 4 ticket, 5 champion, other none.</summary>
	public int iconType;
	public int sizeType;
	public float delayTime;
	public bool isClosed;

	public UISystemPopup.ExcuteAfterClose OnClosePopup;
	public UISystemPopup.ExcuteAfterClose OnCloseCancel;
}
