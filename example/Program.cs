using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The start: plays the host's part. It loads FirstLoad, steps frames on the simulated clock and
// prints what the screen shows; typed commands stand in for taps and keys.
public static class Program {
	const string Help = "commands: <Function> [number] (a button's function, e.g. OnShop, OnShowMissionInfo 3, OnClose),"
		+ " show <object> (opens a hidden panel, e.g. PanelSettingController), back (Escape key), step N, quit;"
		+ " in a mission: fire, head N, body N, zombies, reload, aim, switch, grenade, item N, pause, continue, exit, buy";

	public static void Main() {
		Scenes.RegisterAll();
		Host.SavePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".map-example-prefs.json");
		Host.LoadPrefs();
		Application.LoadLevel("FirstLoad");
		Host.Run(2);
		Show();
		Console.WriteLine(Help);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			if (Scenes.MissionCommand(line)) continue;
			int number = 0;
			bool hasNumber = words.Length > 1 && int.TryParse(words[1], out number);
			if (words[0] == "back") {
				Host.PressKey(KeyCode.Escape);
			} else if (words[0] == "show" && words.Length > 1) {
				GameObject hidden = Host.Objects.FirstOrDefault(g => g.name == words[1]);
				if (hidden == null) Console.WriteLine("no object " + words[1]);
				else hidden.SetActive(true);
			} else if (words[0] != "step") {
				GameObject target = Receiver(words[0]);
				if (target == null) Console.WriteLine("nothing on screen answers " + words[0]);
				else if (hasNumber) target.SendMessage(words[0], number);
				else target.SendMessage(words[0]);
			}
			// Each command lets 1.5 simulated seconds pass; "step N" N frames.
			if (words[0] == "step") Host.Step(Math.Max(number, 1));
			else Host.Run(1.5f);
			Show();
			if (Host.QuitRequested || ThirdPartUtil.calls.Contains("OnExit")) break;
		}
	}

	// The newest active object with a script that has the function.
	static GameObject Receiver(string function) {
		foreach (GameObject go in Host.Objects.Reverse()) {
			if (!go.activeInHierarchy) continue;
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) {
				if (mb.GetType().GetMethod(function, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null
					&& !(mb is UIButtonMessage)) {
					return go;
				}
			}
		}
		return null;
	}

	static int logShown;

	static void Show() {
		foreach (string log in Host.Log.Skip(logShown).Where(l => l.Contains("Exception") || l.StartsWith("Level"))) {
			Console.WriteLine("! " + log.Split('\n')[0]);
		}
		logShown = Host.Log.Count;
		Console.WriteLine("== " + Application.loadedLevelName + " ==");
		GameObject top = GameObject.Find("Top");
		if (top != null) {
			TopBarLogic bar = top.GetComponent<TopBarLogic>();
			Console.WriteLine("gold " + bar.goldLabel.text + "  cash " + bar.cashLabel.text);
		}
		GameObject buttons = GameObject.Find("MapButtons");
		if (buttons != null) {
			foreach (Transform t in buttons.transform) {
				int i = t.GetComponent<MapButton>().missionIndex;
				Console.WriteLine("  map button " + i + ": " + GameSetting.GetInstance().staticMissionContent.missions[i].missionName);
			}
		}
		GameObject map = GameObject.Find("Map");
		if (map != null) {
			List<string> on = new List<string>();
			foreach (Transform t in map.transform) {
				if (t.gameObject.activeSelf && t.GetComponent<UIButtonMessage>() != null) on.Add(t.name);
			}
			Console.WriteLine("  buttons: " + string.Join(", ", on));
		}
		GameObject profile = GameObject.Find("Profile");
		if (profile != null) Console.WriteLine("  " + Describe(profile.transform));
		GameObject popups = GameObject.Find("Popups");
		if (popups != null) {
			foreach (Transform t in popups.transform) {
				if (t.gameObject.activeSelf) Console.WriteLine("  popup " + Describe(t));
			}
		}
	}

	// An object's name, its labels' texts and its switches' states.
	static string Describe(Transform t) {
		IEnumerable<string> shown = t.GetComponentsInChildren<UILabel>().Where(l => !string.IsNullOrEmpty(l.text))
			.Select(l => l.name + "=" + l.text.Replace("\n", " "))
			.Concat(t.GetComponentsInChildren<SnipUISwitcher>().Select(w => w.name + "=" + w.mode));
		return t.name + ": " + string.Join(" | ", shown);
	}
}
