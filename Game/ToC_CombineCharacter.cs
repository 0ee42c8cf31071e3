/*
 * Packet that extends ToC_PACKETBASE with two character indexes, a characters array and a
 * lastOptions map.
 */
using System.Collections.Generic;

public class ToC_COMBINECHARACTER : ToC_PACKETBASE
{
	public string characterIdx1;
	public string characterIdx2;
	public string[] characters;

	public Dictionary<string, string> lastOptions;
}
