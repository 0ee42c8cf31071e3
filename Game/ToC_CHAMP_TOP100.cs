/*
 * Carries champTop100Datas, a map from string keys to P_WRGroupData entries.
 */
using System.Collections.Generic;

public class ToC_CHAMP_TOP100 : ToC_PACKETBASE
{
	public Dictionary<string, P_WRGroupData>		champTop100Datas;
}
