/*
 * Friend record with two score, distance and opts triples, plus rank, skin and an open ext string
 * map.
 */
using System.Collections.Generic;

public class P_FriendData
{
	public long twscr;
	public int twdst;
	public string twopts;
	public long lwscr;
	public int lwdst;
	public string lwopts;
	public int nmls;
	public string msgblk;
	public string wrClass;
	public string rank;
	public Dictionary<string, string> ext;
	public string skin;
}
