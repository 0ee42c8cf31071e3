/*
 * Message, popup, promotion and advertisement payloads carried inside packets. P_Message and
 * P_ActionPopup feed the ToC_PACKETBASE alert and notify fields, and P_PromotionPopup appears in
 * both the finish-game and special-product fields. P_PlayGameAdv makes up the play-game ad list,
 * and P_Advertisement holds two image URLs.
 */
using System.Collections.Generic;

public class P_Message
{
	public string type;
	public string text;
	public int delay;
}

public class P_Popup
{
	public string type;
	public string title;
	public string text;
	public string image;
	public int delay;
}

public class P_ActionPopup
{
	public string contents;
	public string button;
	public int delay;
	public string action;
	public string eventId;
	public int eventVal;
}

public class P_PromotionPopup
{
	public string icon;
	public string title;
	public string text;
	public Dictionary<string, string> options;
	public string productName;
	public string productType;
	public string productId;
	public string priceType;
	public string priceText;
}


public class P_PlayGameAdv
{
	public string type;
	public string text;
	public string imgUrl;
	public string size;
	public int dist;
}

public class P_Advertisement
{
	public string imgUrl_RunButton;
	public string imgUrl_RewardBox;
}
