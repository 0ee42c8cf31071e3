/*
 * Packet that extends ToC_PACKETBASE with charCodes mapped to integers.
 */
using System.Collections.Generic;

public class ToC_CHARCATALOGUE : ToC_PACKETBASE
{
	public Dictionary<string, int> charCodes;
}
