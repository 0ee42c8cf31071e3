/// <summary>
/// Accessory record with a blesses string array alongside its other fields.
/// </summary>
public class P_AccessoryData
{
	public int t;
	public string g;
	public string r;
	public int d;
	public string[] blesses;
}
