// Stand-in for the DataEye analytics kit (DCAccount, DCLevels, DCCoin, DCVirtualCurrency): each call is recorded in DCGame.DCRecord.calls; nothing is sent.
// The callers use these classes both with and without `using DCGame;`, so the classes are global
// and the namespace holds the record.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DCGame {
	public static class DCRecord {
		public static readonly List<string> calls = new List<string>();

		// One line per call: the call's name and its arguments, separated by spaces.
		public static void Add(string call, params object[] args) {
			string line = call;
			foreach (object a in args) line += " " + Convert.ToString(a, CultureInfo.InvariantCulture);
			calls.Add(line);
		}
	}
}

public static class DCAccount {
	public static void setLevel(int level) {
		DCGame.DCRecord.Add("DCAccount.setLevel", level);
	}
}

public static class DCLevels {
	public static void begin(int levelId, string levelName) {
		DCGame.DCRecord.Add("DCLevels.begin", levelId, levelName);
	}

	public static void complete(string levelName) {
		DCGame.DCRecord.Add("DCLevels.complete", levelName);
	}

	public static void fail(string levelName, string reason) {
		DCGame.DCRecord.Add("DCLevels.fail", levelName, reason);
	}
}

public static class DCCoin {
	public static void gain(string reason, string coinType, long amount, long total) {
		DCGame.DCRecord.Add("DCCoin.gain", reason, coinType, amount, total);
	}

	public static void lost(string reason, string coinType, long amount, long total) {
		DCGame.DCRecord.Add("DCCoin.lost", reason, coinType, amount, total);
	}
}

public static class DCVirtualCurrency {
	public static void paymentSuccess(string orderId, double amount, string currency, string payType) {
		DCGame.DCRecord.Add("DCVirtualCurrency.paymentSuccess", orderId, amount, currency, payType);
	}
}
