/// <summary>
/// Packet that names the character, ride, pets and relay slots as strings.
/// </summary>
public class ToC_EQUIPCHARACTER : ToC_PACKETBASE
{
	public string character;
	public string ride;
	public string pet;
	public string pet2;
	public string relay;
	public string relayRide;
	public string relayPetId1;
	public string relayPetId2;
}
