using System.Collections.Generic;
using lormevex;
using UnityEngine;

/// <summary>
/// The menu's ranking lists. SetRankType picks which ranking the ranking page shows and
/// SetDrawRanking ranks the users of lormevex.GAME_DATA for it and fills the page's listGrid with
/// RankingPanel rows. It also answers where the local player stands: the rank-up after a run (the
/// rank kept in PlayerInfo.last_rank at the start against the rank now) and the rivals next to the
/// player in the world group.
/// </summary>
public class RankingManager : MonoBehaviour
{
	public enum TYPE
	{
		/// <summary>The world (championship group) ranking: GAME_DATA.groupDic and localUserWr.</summary>
		WORLDRANKING,
		/// <summary>The friends' weekly ranking by weekScore.</summary>
		NORMAL,
		/// <summary>The friends' adventure ranking by stage score (day tab or DOW8 tab).</summary>
		ADVENTURE,
		/// <summary>The friends' clan battle ranking by damage.</summary>
		CLANS
	}

	/// <summary>Length of a user's option list (GameUser.weekOptionsList and the like).</summary>
	public const int OPTION_COUNT = 30;

	/// <summary>
	/// Where each code of an options string ("C:12,R:3,CT:2,CG:S") goes in the option list that
	/// RankingPanel and UIPreviewPanel read.
	/// </summary>
	private static readonly Dictionary<string, int> OPTION_INDEX = new Dictionary<string, int>()
	{
		{ "C", 0 },		// character id
		{ "R", 1 },		// ride
		{ "P", 2 },		// pet
		{ "P2", 6 },	// second pet
		{ "RS", 7 },	// rune stone
		{ "CT", 8 },	// character type
		{ "CG", 9 },	// character grade
		{ "AC", 10 },	// accessory
		{ "WP", 12 },	// magic weapon
		{ "AG", 26 },	// ancient gear
	};

	private static RankingManager instance;

	/// <summary>The rows of the weekly ranking page (friends, adventure, clans).</summary>
	public listGrid listGrid;

	/// <summary>The rows of the world ranking page.</summary>
	public listGrid listGridWr;

	private TYPE _rankType = TYPE.NORMAL;

	private List<GameUser> _rankers = new List<GameUser>();

	/// <summary>
	/// The users of the ranking drawn last, best first.
	/// </summary>
	public List<GameUser> rankers
	{
		get { return _rankers; }
	}

	public static RankingManager GetInstance()
	{
		if (instance == null)
		{
			instance = (RankingManager)FindObjectOfType(typeof(RankingManager));
			if (instance == null)
			{
				instance = new GameObject("RankingManager").AddComponent<RankingManager>();
			}
		}
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	public void SetRankType(TYPE type_p)
	{
		_rankType = type_p;
	}

	/// <summary>
	/// Ranks the users for the current type and shows them; isResetPos_p scrolls the list back to
	/// the top.
	/// </summary>
	public void SetDrawRanking(bool isResetPos_p)
	{
		_rankers = MakeRanking(_rankType);

		listGrid grid = listGrid;
		if (_rankType == TYPE.WORLDRANKING && listGridWr != null)
		{
			grid = listGridWr;
		}
		if (grid == null)
		{
			return;
		}

		// Every row of a page shows the same kind of ranking, so the row settings go on before the
		// data (RankingPanel.setData reads them).
		string rowType = _rankType == TYPE.WORLDRANKING ? "RANKINGWR" : "RANKING";
		List<GameObject> rows = grid.panels;
		for (int i = 0; i < rows.Count; i++)
		{
			RankingPanel row = rows[i].GetComponent<RankingPanel>();
			if (row == null)
			{
				continue;
			}
			row.type = rowType;
			row.isAdventure = _rankType == TYPE.ADVENTURE;
			row.isClans = _rankType == TYPE.CLANS;
		}

		List<object> list = new List<object>();
		for (int i = 0; i < _rankers.Count; i++)
		{
			list.Add(_rankers[i]);
		}
		grid.setData(list, isResetPos_p);
	}

	/// <summary>
	/// The users of a ranking, best first, each with rank set (1 for the best) and its option lists
	/// filled from its option strings.
	/// </summary>
	private List<GameUser> MakeRanking(TYPE type_p)
	{
		List<GameUser> list;
		switch (type_p)
		{
		case TYPE.WORLDRANKING:
			list = GAME_DATA.getGroupRanking();
			break;
		case TYPE.ADVENTURE:
		case TYPE.CLANS:
			list = new List<GameUser>(GAME_DATA.appFriendDic.Values);
			list.Add(GAME_DATA.localUser);
			TYPE sortType = type_p;
			bool isDow8 = IsDow8Tab();
			list.Sort(delegate(GameUser g0, GameUser g1)
			{
				return GetScore(g1, sortType, isDow8).CompareTo(GetScore(g0, sortType, isDow8));
			});
			break;
		case TYPE.NORMAL:
		default:
			list = GAME_DATA.getFriendRanking();
			break;
		}

		for (int i = 0; i < list.Count; i++)
		{
			GameUser user = list[i];
			user.rank = i + 1;
			InitDataList(ref user.weekOptionsList);
			SetDataList(ref user.weekOptionsList, user.weekOptions);
			InitDataList(ref user.stageOptionsList);
			SetDataList(ref user.stageOptionsList, user.stageModeOptions);
			InitDataList(ref user.stageDow8OptionsList);
			SetDataList(ref user.stageDow8OptionsList, user.stageDow8ModeOptions);
			InitDataList(ref user.clansOptionsList);
			SetDataList(ref user.clansOptionsList, user.clansModeOptions);
		}
		return list;
	}

	/// <summary>
	/// True when the adventure page shows its second (DOW8) tab.
	/// </summary>
	private bool IsDow8Tab()
	{
		UIManager uiManager = UIManager.GetInstance();
		return uiManager != null && uiManager.rankingTitle != null && !uiManager.rankingTitle.isAdvTab1;
	}

	/// <summary>
	/// The score a ranking orders by. Friends' adventure and clan scores arrive in their extData
	/// (STGSCR, STGSCR_DOW8, TMBDMG), the player's own in the GameUser fields.
	/// </summary>
	private static long GetScore(GameUser user, TYPE type_p, bool isDow8)
	{
		switch (type_p)
		{
		case TYPE.ADVENTURE:
			if (isDow8)
			{
				return GetExtScore(user, "STGSCR_DOW8", user.stageDow8ModeScore);
			}
			return GetExtScore(user, "STGSCR", user.stageModeScore);
		case TYPE.CLANS:
			return GetExtScore(user, "TMBDMG", user.clansModeScore);
		default:
			return user.weekScore;
		}
	}

	private static long GetExtScore(GameUser user, string key, long score)
	{
		long value;
		if (user.extData != null && user.extData.ContainsKey(key) && long.TryParse(user.extData[key], out value) && value > 0)
		{
			return value;
		}
		return score;
	}

	/// <summary>
	/// Makes list an option list of OPTION_COUNT empty entries.
	/// </summary>
	public void InitDataList(ref List<string> list)
	{
		list = new List<string>();
		for (int i = 0; i < OPTION_COUNT; i++)
		{
			list.Add(string.Empty);
		}
	}

	/// <summary>
	/// Writes the codes of an options string into list at their places, e.g. "C:3,CT:7" puts "3"
	/// at 0 and "7" at 8. Unknown codes are skipped; a missing or short list is made first.
	/// </summary>
	public void SetDataList(ref List<string> list, string options)
	{
		if (list == null || list.Count < OPTION_COUNT)
		{
			InitDataList(ref list);
		}
		if (string.IsNullOrEmpty(options))
		{
			return;
		}
		string[] pairs = options.Split(',');
		for (int i = 0; i < pairs.Length; i++)
		{
			string[] pair = pairs[i].Split(':');
			int index;
			if (pair.Length < 2 || !OPTION_INDEX.TryGetValue(pair[0], out index))
			{
				continue;
			}
			list[index] = pair[1];
		}
	}

	/// <summary>
	/// The friends' weekly ranking, best first.
	/// </summary>
	private List<GameUser> GetNormalRanking()
	{
		List<GameUser> list = GAME_DATA.getFriendRanking();
		for (int i = 0; i < list.Count; i++)
		{
			list[i].rank = i + 1;
		}
		return list;
	}

	private static int IndexOfUser(List<GameUser> list, GameUser me)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] == me || (me.userID != null && list[i].userID == me.userID))
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// The player's place in the friends' weekly ranking (1 for the top), or 0 when not in it.
	/// </summary>
	public int GetMyRankingNormal()
	{
		return IndexOfUser(GetNormalRanking(), GAME_DATA.localUser) + 1;
	}

	/// <summary>
	/// How many places the player went up in the weekly ranking since the run started
	/// (PlayerInfo.last_rank); 0 when not up.
	/// </summary>
	public int GetRankUpStep()
	{
		int lastRank = PlayerInfo.GetInstance().last_rank;
		int nowRank = GetMyRankingNormal();
		if (lastRank <= 0 || nowRank <= 0 || nowRank >= lastRank)
		{
			return 0;
		}
		return lastRank - nowRank;
	}

	/// <summary>
	/// The player in the weekly ranking: name, picture, place and week score.
	/// </summary>
	public RankerData GetMyRankerData()
	{
		List<GameUser> list = GetNormalRanking();
		int index = IndexOfUser(list, GAME_DATA.localUser);
		GameUser me = GAME_DATA.localUser;
		return new RankerData(me, index + 1, me.weekScore);
	}

	/// <summary>
	/// The friend the player passed, who now stands right below the player in the weekly ranking,
	/// or null when the player did not go up (step_p 0) or nobody is below.
	/// </summary>
	public RankerData GetMyLoserRankerData(int step_p)
	{
		if (step_p <= 0)
		{
			return null;
		}
		List<GameUser> list = GetNormalRanking();
		int index = IndexOfUser(list, GAME_DATA.localUser);
		if (index < 0 || index + 1 >= list.Count)
		{
			return null;
		}
		GameUser loser = list[index + 1];
		return new RankerData(loser, index + 2, loser.weekScore);
	}

	/// <summary>
	/// The rival right above the player in the world group, or null when the player leads it.
	/// </summary>
	public RankerData GetMyWorldUp()
	{
		return GetMyWorldNeighbour(-1);
	}

	/// <summary>
	/// The rival right below the player in the world group, or null when the player is last.
	/// </summary>
	public RankerData GetMyWorldDown()
	{
		return GetMyWorldNeighbour(1);
	}

	private RankerData GetMyWorldNeighbour(int offset)
	{
		List<GameUser> list = GAME_DATA.getGroupRanking();
		int index = IndexOfUser(list, GAME_DATA.localUserWr);
		if (index < 0)
		{
			return null;
		}
		int other = index + offset;
		if (other < 0 || other >= list.Count)
		{
			return null;
		}
		return new RankerData(list[other], other + 1, list[other].weekScore);
	}
}
