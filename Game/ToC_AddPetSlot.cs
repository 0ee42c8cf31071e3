/// <summary>
/// Packet that extends ToC_PACKETBASE with the integer totalPetSlot.
/// </summary>
public class ToC_ADDPETSLOT : ToC_PACKETBASE
{
	public int totalPetSlot;
}
