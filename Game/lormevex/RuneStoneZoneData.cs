/*
 * Plain field-only record for one rune stone zone: status, unlock rule, countdown and expiry tick,
 * reward amounts, rides and sale pricing.
 */
namespace lormevex
{
	public class RuneStoneZoneData
	{
		public string status;

		public string locktype;

		public int unlockvalue;

		public int unlockvalueOP;

		public string text;

		public int leftSec;

		public long expiredTick;

		public bool isComplete;

		public int gold;

		public int money;

		public int life;

		public int cp;

		public string rides;

		public int rare;

		public int addition;

		public int salerate;

		public int fin_gold;

		public bool isSale;
	}
}
