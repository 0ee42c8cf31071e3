/*
 * Packet listing invited entries with their count, popup, friend and notice texts, reward type and
 * a recommendation map.
 */
using System.Collections.Generic;

public class ToC_INVITEDLIST : ToC_PACKETBASE
{
	public string[] invitedList;
	public int invitedCount;
	public string invitePopupText;
	public string inviteFriendText;
	public string inviteNoticeText;
	public int inviteRewardType;
	public Dictionary<string, string> recommendationDatas;
}
