/*
 * Packet that extends ToC_PACKETBASE with a gameOptions string map.
 */
using System.Collections.Generic;

public class ToC_CHANGEOPTION : ToC_PACKETBASE
{
	public Dictionary<string, string> gameOptions;
}
