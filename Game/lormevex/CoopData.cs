/*
 * Static store of co-op games keyed by game ID, with request counters and the last game used.
 * getCoopGameList returns a new list copied from the store.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace lormevex
{
	public class CoopData
	{
		public static int leftCount;

		public static int reqCount;

		public static List<string> reqIDs = new List<string>();

		public static Dictionary<string, CoGameData> coGameDataList = new Dictionary<string, CoGameData>();

		public static CoGameData lastCoGameData;

		public static List<CoGameData> getCoopGameList()
		{
			if (coGameDataList.Count <= 0)
			{
				return new List<CoGameData>();
			}
			List<CoGameData> ranking = coGameDataList.Values.ToList();
			ranking.Sort(delegate(CoGameData d0, CoGameData d1)
			{
				// Comparing d1 to d0 reverses the order, so status 2 sorts before status 1.
				return d1.status.CompareTo(d0.status);
			});
			return ranking;
		}
	}
}
