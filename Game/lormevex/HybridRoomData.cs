/*
 * Plain field-only record for one hybrid room: status, unlock rule, price and costs, countdown and
 * expiry tick, and the character placed there.
 */
namespace lormevex
{
	public class HybridRoomData
	{
		public string hybridRoomCode;

		public string status;

		public string statusType;

		public string locktype;

		public int unlockvalue;

		public int unlockvalueOP;

		public string priectype;

		public int price;

		public int goldPerHybrid;

		public int moneyPerHybrid;

		public int op;

		public string text;

		public int leftSec;

		public long expiredTick;

		public string charCode;

		public bool isComplete;
	}
}
