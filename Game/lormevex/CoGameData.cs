/*
 * Holds one co-op game entry. The constructor takes the two IDs from a colon-joined game ID.
 * setData fills scores, status, goal, reward and two timers from a server string, and both getters
 * count those timers down from the moment setData ran.
 */
using System;
using System.Collections.Generic;

namespace lormevex
{
	public class CoGameData
	{
		public string gameID;

		public string reqId;

		public int reqScore;

		public string fr_ID;

		public int fr_Score;

		public int status;

		public int expTime;

		public DateTime expTimeDate;

		public int reqTime;

		public DateTime reqTimeDate;

		public int goalScore;

		public int rewardMoney;

		public CoGameData(string cogameID)
		{
			gameID = cogameID;
			// An ID without a colon throws on array[1], and parts after the second are ignored.
			string[] array = gameID.Split(':');
			reqId = array[0];
			fr_ID = array[1];
		}

		public void setData(string dataStr)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			string[] array = dataStr.Split(',');
			foreach (string text in array)
			{
				string[] array3 = text.Split(':');
				// A duplicate key throws here, and a missing key or a non-numeric value throws
				// below.
				dictionary.Add(array3[0], array3[1]);
			}
			reqScore = int.Parse(dictionary["SCORE1"]);
			fr_Score = int.Parse(dictionary["SCORE2"]);
			status = int.Parse(dictionary["STATUS"]);
			goalScore = int.Parse(dictionary["GOAL"]);
			rewardMoney = int.Parse(dictionary["REWARD"]);
			expTime = int.Parse(dictionary["EXPTIME"]);
			expTimeDate = DateTime.Now;
			reqTime = int.Parse(dictionary["REQTM"]);
			reqTimeDate = DateTime.Now;
		}

		public int getExpTime()
		{
			if (expTime <= 0)
			{
				return 0;
			}
			TimeSpan timeSpan = DateTime.Now - expTimeDate;
			// Example: expTime 60 read 25 seconds ago gives 35. The result is not clamped and can
			// go negative.
			return expTime - (int)timeSpan.TotalSeconds;
		}

		public int getReqTime()
		{
			if (reqTime < 0)
			{
				return 99999;
			}
			TimeSpan timeSpan = DateTime.Now - reqTimeDate;
			return reqTime - (int)timeSpan.TotalSeconds;
		}
	}
}
