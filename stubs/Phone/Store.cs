// Stand-in for the store and billing plug-ins inside the phone's activity (Google Play in-app
// billing, T store, Samsung Apps): every purchase is asked for and recorded, and the store answers
// it unpaid (itemPurchase_Error). Only a test's own call to PayNext makes a purchase paid, and then
// the answer carries exactly the receipt and signature the test gave; this stand-in makes none.
using System.Collections.Generic;

public static partial class Phone
{
	public static class Store
	{
		public class Purchase
		{
			/// <summary>"g" (Google Play), "t" (T store) or "s" (Samsung).</summary>
			public string store;
			public string itemId;
			/// <summary>googlePurchaseItem's developer payload (e.g. "USERID:..."); "" for purchaseItem.</summary>
			public string payload;
			public bool paid;
		}

		/// <summary>The error an unpaid purchase answers with.</summary>
		public static string unpaidError;

		/// <summary>The stores initialised, as "kind:appId" (kind google, tstore or samsung).</summary>
		public static List<string> initialized = new List<string>();
		/// <summary>Every purchase asked for, in order.</summary>
		public static List<Purchase> purchases = new List<Purchase>();
		/// <summary>The order ids given to consume, one entry each.</summary>
		public static List<string> consumed = new List<string>();
		/// <summary>The order ids given to confirmOrderID, one entry each.</summary>
		public static List<string> confirmedOrderIds = new List<string>();
		public static int confirmForceCount { get; private set; }
		public static int restoreCount { get; private set; }

		static Queue<KeyValuePair<string, string>> receipts = new Queue<KeyValuePair<string, string>>();

		/// <summary>Makes the next purchase paid: it answers _SecBillingSignedData with signedData
		/// and _SecBillingSignature with signature. Each call pays one purchase.</summary>
		public static void PayNext(string signedData, string signature)
		{
			receipts.Enqueue(new KeyValuePair<string, string>(signedData, signature));
		}

		internal static void reset()
		{
			unpaidError = "canceled";
			initialized.Clear();
			purchases.Clear();
			consumed.Clear();
			confirmedOrderIds.Clear();
			confirmForceCount = 0;
			restoreCount = 0;
			receipts.Clear();
		}

		static Store()
		{
			reset();
		}

		internal static void register()
		{
			calls["initGoogleIAP"] = a => initialized.Add("google:" + str(a, 0));
			calls["initTstoreIAP"] = a => initialized.Add("tstore:" + str(a, 0));
			calls["initSamsungIAP"] = a => initialized.Add("samsung:" + str(a, 0));
			calls["googlePurchaseItem"] = a => purchase("g", str(a, 0), str(a, 1));
			calls["purchaseItem"] = a => purchase(str(a, 0), str(a, 1), string.Empty);
			calls["restoreIAP"] = a => restoreCount++;
			calls["consume"] = a => addIds(consumed, str(a, 0));
			calls["confirmOrderID"] = a => addIds(confirmedOrderIds, str(a, 0));
			calls["confirmForce"] = a => confirmForceCount++;
		}

		static void purchase(string store, string itemId, string payload)
		{
			Purchase p = new Purchase { store = store, itemId = itemId, payload = payload, paid = receipts.Count > 0 };
			purchases.Add(p);
			if (!p.paid)
			{
				answer("itemPurchase_Error", unpaidError);
				return;
			}
			KeyValuePair<string, string> receipt = receipts.Dequeue();
			answer("_SecBillingSignedData", receipt.Key);
			answer("_SecBillingSignature", receipt.Value);
		}

		static void addIds(List<string> list, string ids)
		{
			foreach (string id in ids.Split(','))
				if (id != string.Empty)
					list.Add(id);
		}
	}
}
