/// <summary>
/// A friend as a run shows them: their picture and the distance at which FriendPanel places it on
/// the track.
/// </summary>
public class SimpleFriendData
{
	public string userId;
	public string faceurl;
	public float distance;
}
