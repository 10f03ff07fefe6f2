// Stand-in for the billing asset's purchase records (SIS.DBManager): it only records ids marked as
// purchased, and nothing in it makes anything paid.
using System.Collections.Generic;

namespace SIS {
	public static class DBManager {
		public static List<string> purchased = new List<string>();

		public static void SetToPurchased(string id) {
			purchased.Add(id);
		}
	}
}
