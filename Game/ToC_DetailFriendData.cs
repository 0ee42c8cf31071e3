/// <summary>
/// Packet that extends ToC_PACKETBASE with one friend's type and id, best and wr scores, medal
/// data, boss count and stage fields.
/// </summary>
public class ToC_DETAILFRIENDDATA : ToC_PACKETBASE
{
	public string friendType;
	public string friendId;
	public long bestScore;
	public long wrBestScore;
	public long wrBestDist;
	public string wrMedalData;
	public int bossDefeat;
	public string stageDOW;
	public string stageBestScore;
	public string stageBestOpts;
}
