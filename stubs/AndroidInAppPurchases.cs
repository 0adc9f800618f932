// Stand-in for the billing service (PELDERIXAndroidInApp), which is not rebuilt: it answers unpaid.
// PurchaseItem never calls PurchaseSuccessful; only a test's own call may.
using System;

namespace PELDERIXAndroidInApp {

	public interface IinAppPurchaseEvents {
		void PurchaseSuccessful (string Id);
	}

	public static class AndroidInAppPurchases {
		public static void PurchaseItem (string id, IinAppPurchaseEvents listener) {
			Console.WriteLine("(billing) " + id + " was not bought: the purchase is unpaid");
		}
	}
}
