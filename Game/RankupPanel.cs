/*
 * Fills one ranker's row with the photo loaded from the face URL, the name, the rank number and
 * the formatted score.
 */
using UnityEngine;

public class RankupPanel : MonoBehaviour
{

	public PhotoDownLoader face;
	public UILabel lblRank;
	public UILabel lblScore;
	public UILabel lblName;

	public RankerData rankerData;

	public void SetRankerData (RankerData ranker_p)
	{
		face.init (ranker_p.faceurl, false);
		string name = ranker_p.name;
		// A name longer than seven characters is cut to seven plus "...", so "Alexandria" is shown
		// as "Alexand...".
		if (name.Length > 7) {
			name = name.Substring (0, 7) + "...";
		}
		lblName.text = name;
		lblRank.text = ranker_p.rank.ToString ();
		lblScore.text = UIManager.GetStrScore (ranker_p.score, true, true);
	}
}
