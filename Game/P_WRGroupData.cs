/*
 * Group entry with nickname and picture, plus tw and lw class, score, distance and opts sets and
 * an ext map.
 */
using System.Collections.Generic;

public class P_WRGroupData
{
	public string nickname;
	public string picture;
	public string twcls;
	public long twscr;
	public int twdst;
	public string twopts;
	public string lwcls;
	public long lwscr;
	public int lwdst;
	public string lwopts;
	public int lwrank;
	public string rank;
	public Dictionary<string, string> ext;
	public string skin;
}
