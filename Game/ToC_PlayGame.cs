/// <summary>
/// Packet holding the chosen mode, items, character, ride, pets and relay slots, plus random, sKey,
/// play options, a notice and an ad list.
/// </summary>
public class ToC_PLAYGAME : ToC_PACKETBASE
{
	public string mode;
	public string playItems;
	public string characterCode;
	public string rideCode;
	public string petId;
	public string petId2;
	public string relayChar;
	public string relayRide;
	public string relayPetId;
	public string relayPetId2;
	public string random;
	public string sKey;
	public string[] playOptions;

	public string gameNotice;
	public P_PlayGameAdv[] advList;
}
