/// <summary>
/// One row of a ranking as the result and rank-up popups show it: RankingManager makes it from a
/// ranked lormevex.GameUser.
/// </summary>
public class RankerData
{
	public string userId;
	public string name;
	public string faceurl;
	public int rank;
	public long score;
	/// <summary>True when the user has blocked messages, so no shoes can be sent.</summary>
	public bool isBlock;

	public RankerData()
	{
		userId = string.Empty;
		name = string.Empty;
		faceurl = string.Empty;
	}

	public RankerData(lormevex.GameUser user, int rank_p, long score_p)
	{
		userId = user.userID ?? string.Empty;
		name = !string.IsNullOrEmpty(user.nickname) ? user.nickname : (user.f_Nick ?? string.Empty);
		faceurl = user.image_url ?? string.Empty;
		rank = rank_p;
		score = score_p;
		isBlock = user.isBlockMessage || user.isKakaoBlock;
	}
}
