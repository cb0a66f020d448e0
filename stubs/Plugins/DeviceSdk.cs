// Stand-in for the device SDK bridge (ThirdPartUtil, PlatformUtil, FTPartyTransport): on a desktop host there is no store, dialog or analytics service; calls are recorded in ThirdPartUtil.calls.
using System;
using System.Collections.Generic;
using System.Globalization;

public static class ThirdPartUtil {
	// One line per call: the call's name and its arguments, separated by spaces.
	public static readonly List<string> calls = new List<string>();

	static void Record(string call, params object[] args) {
		string line = call;
		foreach (object a in args) line += " " + Convert.ToString(a, CultureInfo.InvariantCulture);
		calls.Add(line);
	}

	// Billing answers unpaid: nothing is granted and no pay callback ever comes.
	public static void PurchasePay(string sku) {
		Record("PurchasePay", sku);
	}

	public static void ShowGiftDialog() {
		Record("ShowGiftDialog");
	}

	public static void OnAbout() {
		Record("OnAbout");
	}

	public static void OnMore() {
		Record("OnMore");
	}

	public static void OnExit() {
		Record("OnExit");
	}

	public static void CountlyEvent(string key, params string[] segmentation) {
		Record("CountlyEvent " + key, segmentation);
	}

	public static void CountlyEvent(string key, double sum) {
		Record("CountlyEvent", key, sum);
	}

	public static void GoogleAnalyticsEvent(string category, string action, string label, long value) {
		Record("GoogleAnalyticsEvent", category, action, label, value);
	}

	public static void AdxEvent(string value) {
		Record("AdxEvent", value);
	}
}

public static class PlatformUtil {
	// A desktop host has no package name.
	public static string packageName {
		get { return string.Empty; }
	}
}

// The SDK's transport object; FirstLoadSceneCtr only declares a field of it.
public class FTPartyTransport {
}
