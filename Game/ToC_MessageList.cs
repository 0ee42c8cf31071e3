/*
 * Packet that extends ToC_PACKETBASE with P_Message entries keyed by string.
 */
using System.Collections.Generic;

public class ToC_MESSAGELIST : ToC_PACKETBASE
{
	public Dictionary<string, P_Message> messages;
}
