/*
 * Runs the game as a console loop that stands in for the host's screen and input. Main registers
 * every scene builder, reads the saved prefs, loads FirstLoad and lets two simulated seconds pass.
 * It then reads one command per line. MissionCommand gets each line first but acts only while the
 * SnipUI HUD exists. Otherwise Main sends the line to the Escape key, the SomeCallBacks receiver,
 * a hidden object, or the newest active script that has the named function. After each command,
 * time advances and Show prints the screen; it and DeviceCalls keep counters so only new log lines
 * and device calls appear.
 */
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
		+ " show <object> (opens a hidden panel, e.g. PanelSettingController), device <message> <value> (an update* message of the device SDK,"
		+ " e.g. device updateIMSI MM), back (Escape key), step N, quit;"
		+ " in a mission: fire, head N, body N, zombies, reload, aim, switch, grenade, item N, pause, continue, exit, buy";

	public static void Main() {
		Scenes.RegisterAll();
		// SavePath has to be set before LoadPrefs, which reads from it.
		Host.SavePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".map-example-prefs.json");
		Host.LoadPrefs();
		Application.LoadLevel("FirstLoad");
		Host.Run(2);
		Show();
		Console.WriteLine(Help);
		string line;
		// ReadLine gives null at the end of input, which ends the loop just like quit.
		while ((line = Console.ReadLine()) != null) {
			// RemoveEmptyEntries lets repeated spaces pass, so "OnShowMissionInfo   3" still
			// splits into two words.
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			// Mission lines skip the 1.5-second run and Show below: MissionCommand steps its own
			// frames and prints the HUD, so only the device calls are printed here.
			if (MissionCommand(line)) {
				DeviceCalls();
				continue;
			}
			int number = 0;
			// A second word that is not an integer leaves number at 0 and hasNumber false, so the
			// function is sent with no argument; "step" with no number steps Math.Max(0, 1) = 1
			// frame.
			bool hasNumber = words.Length > 1 && int.TryParse(words[1], out number);
			if (words[0] == "back") {
				Host.PressKey(KeyCode.Escape);
			} else if (words[0] == "device") {
				// Only the device's settings: pay results and gift currency come from billing, which answers unpaid.
				if (words.Length < 3 || !words[1].StartsWith("update")) Console.WriteLine("device sends an update* message with its value, e.g. device updateIMSI MM");
				else GameObject.Find("SomeCallBacks").SendMessage(words[1], words[2]);
			} else if (words[0] == "show" && words.Length > 1) {
				// Searched in Host.Objects rather than with GameObject.Find, so an object made
				// with SetActive(false) is still found; the first object with the name wins.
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
			// Contains scans the whole call list, so an OnExit call recorded at any time ends the
			// loop on this pass.
			if (Host.QuitRequested || ThirdPartUtil.calls.Contains("OnExit")) break;
		}
	}

	// The newest active object with a script that has the function.
	static GameObject Receiver(string function) {
		// Inactive objects are skipped. UIButtonMessage and SomeCallBacks scripts never count,
		// even when they have the method, so a button does not answer its own function name.
		// Public and non-public instance methods both match.
		foreach (GameObject go in Host.Objects.Reverse()) {
			if (!go.activeInHierarchy) continue;
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) {
				if (mb.GetType().GetMethod(function, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null
					&& !(mb is UIButtonMessage) && !(mb is SomeCallBacks)) {
					return go;
				}
			}
		}
		// Main reports "nothing on screen answers" for this.
		return null;
	}

	// Typed commands while a mission runs (Main hands a line here first): fire, reload,
	// aim, switch, grenade, item <slot>, pause, continue, exit, buy, zombies, head <n>, body <n>
	// (one shot at zombie n's head or body). Prints the HUD after it; false when not a mission command.
	static bool MissionCommand(string line) {
		// Only mission scenes build SnipUI, so in every other scene this returns false and Main
		// handles the line.
		GameObject hud = GameObject.Find("SnipUI");
		if (hud == null) {
			return false;
		}
		SnipUIManager ui = hud.GetComponent<SnipUIManager>();
		PlayerPropsManager player = ui.playerPropsManager;
		string[] w = line.Trim().Split(' ');
		// With no number, n is 0, so "head" alone aims at zombie 0.
		int n = w.Length > 1 && int.TryParse(w[1], out int v) ? v : 0;
		// A snapshot taken before the command; its indices match an earlier "zombies" listing only
		// if no zombie died or spawned in between.
		FSMZombieAI[] zombies = FSMZombieAI.liveZombies();
		switch (w[0]) {
		case "fire":
		case "head":
		case "body":
			if (w[0] != "fire") {
				// When no zombie is alive, every index fails this check.
				if (n < 0 || n >= zombies.Length) {
					Console.WriteLine("no zombie " + n);
					return true;
				}
				// "head" aims at the zombie's ZombieHead child, "body" at the zombie object
				// itself.
				player.aimTarget = w[0] == "head" ? zombies[n].GetComponentInChildren<ZombieHead>().gameObject : zombies[n].gameObject;
			}
			// Press, one frame, release: fire is held for exactly one frame, giving a single shot.
			ui.OnStartFire();
			Host.Step(1);
			ui.OnStopFire();
			// Cleared so that later shots, including the plain "fire" command, are not aimed at
			// this zombie.
			player.aimTarget = null;
			break;
		case "reload": ui.OnReload(); break;
		case "aim": ui.OnAim(); break;
		case "switch": ui.OnSwipWeapon(); break;
		// A click goes through the button's UIButtonMessage, which sends throwNormalGrenade to the
		// HUD.
		case "grenade": Host.Click(ui.grenadeBtnObject); break;
		case "item":
			if (n < 0 || n >= ui.itemSlots.Length) {
				Console.WriteLine("no item slot " + n);
				return true;
			}
			// Slot buttons have no target, so OnItemClick reaches the slot's own SnipUIItemSlot.
			Host.Click(ui.itemSlots[n].gameObject);
			break;
		case "pause": ui.OnPause(); break;
		case "continue":
		case "exit":
		case "buy":
			Transform b = null;
			// "continue" first tries the new-kind notice's Continue button while that notice is
			// shown.
			if (w[0] == "continue" && ui.newZombieTypeController && ui.newZombieTypeController.gameObject.activeSelf) {
				b = ui.newZombieTypeController.transform.Find("Continue");
			}
			foreach (Transform popup in ui.pauseUIParent) {
				if (b == null) {
					// The first popup that has the named child wins; Find gives null when a popup
					// lacks it, so the search moves to the next popup. "continue" picks Continue
					// on a pause menu and Close on any other popup, e.g. an open ItemBuyConfirm.
					b = popup.Find(w[0] == "buy" ? "Confirm" : w[0] == "exit" ? "Exit" : popup.GetComponent<SnipUIPauseManager>() ? "Continue" : "Close");
				}
			}
			// With no matching popup nothing is clicked, but a frame still passes and the HUD is
			// printed.
			if (b != null) {
				Host.Click(b.gameObject);
			}
			break;
		case "zombies":
			for (int i = 0; i < zombies.Length; i++) {
				Console.WriteLine(i + ": " + zombies[i].type + " hp " + zombies[i].hp + " at " + Vector3.Distance(zombies[i].transform.position, player.transform.position).ToString("F1"));
			}
			// Only lists the zombies: no frame passes and no HUD is printed.
			return true;
		default:
			return false;
		}
		// One more frame, so the labels reflect the command before they are read.
		Host.Step(1);
		// Shows kills left while KillNum is shown, else the mission time; SUCCESS and FAILED
		// appear while their signs are active.
		Console.WriteLine("HP " + player.getHp() + "  ammo " + ui.ammoLabel.text + ui.ammo2Label.text
			+ (ui.killNumObject.activeSelf ? "  left " + ui.killNumLabel.text : "  time " + ui.missionTimeLabel.text)
			+ "  zombies " + FSMZombieAI.liveZombies().Length + (ui.successSignObject.activeSelf ? "  SUCCESS" : "") + (ui.failedSignObject.activeSelf ? "  FAILED" : ""));
		return true;
	}

	/// <summary>
	/// How many log lines and device calls have already been printed; Skip starts after them.
	/// </summary>
	static int logShown, callsShown;

	// The device SDK calls made since the last look (billing asked, nothing granted).
	static void DeviceCalls() {
		foreach (string call in ThirdPartUtil.calls.Skip(callsShown)) {
			Console.WriteLine("device: " + call);
		}
		callsShown = ThirdPartUtil.calls.Count;
	}

	static void Show() {
		DeviceCalls();
		// Only exception lines and lines starting with "Level" print, and only their first line,
		// so stack traces are dropped; the rest still count as shown.
		foreach (string log in Host.Log.Skip(logShown).Where(l => l.Contains("Exception") || l.StartsWith("Level"))) {
			Console.WriteLine("! " + log.Split('\n')[0]);
		}
		logShown = Host.Log.Count;
		Console.WriteLine("== " + Application.loadedLevelName + " ==");
		// Each section prints only when its object is found in the current scene.
		GameObject top = GameObject.Find("Top");
		if (top != null) {
			TopBarLogic bar = top.GetComponent<TopBarLogic>();
			Console.WriteLine("gold " + bar.goldLabel.text + "  cash " + bar.cashLabel.text);
		}
		GameObject buttons = GameObject.Find("MapButtons");
		if (buttons != null) {
			foreach (Transform t in buttons.transform) {
				// missionIndex picks the mission from the static mission list to print its name.
				int i = t.GetComponent<MapButton>().missionIndex;
				Console.WriteLine("  map button " + i + ": " + GameSetting.GetInstance().staticMissionContent.missions[i].missionName);
			}
		}
		GameObject map = GameObject.Find("Map");
		if (map != null) {
			List<string> on = new List<string>();
			foreach (Transform t in map.transform) {
				// Only active children carrying a UIButtonMessage are listed, so hidden row
				// buttons such as Spinner are left out.
				if (t.gameObject.activeSelf && t.GetComponent<UIButtonMessage>() != null) on.Add(t.name);
			}
			Console.WriteLine("  buttons: " + string.Join(", ", on));
		}
		ScoreController score = GameObject.Find("Score")?.GetComponent<ScoreController>();
		if (score != null) {
			// Any sprite other than score_mission_success prints "failed"; the rank is its sprite
			// name minus "score_", or "-" while the rank object is hidden.
			Console.WriteLine("  mission " + (score.missionSuccessOrFailSprite.spriteName == "score_mission_success" ? "success" : "failed")
				+ "  rank " + (score.rankGameObject.activeSelf ? score.rankSprite.spriteName.Replace("score_", "") : "-")
				+ "  kills " + Shown(score.kills) + "  head shots " + Shown(score.headshots) + "  time " + Shown(score.missionTime)
				+ "  gold " + Shown(score.goldSlot.label) + "  cash " + Shown(score.cashSlot.label) + "  level " + Shown(score.levelSprite));
			foreach (GameObject panel in new[] { score.levelUpNotificationObject, score.exMissionRewardObject }) {
				if (panel.activeSelf) Console.WriteLine("  panel " + Describe(panel.transform));
			}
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

	// A label's text while it is on screen, else "-".
	static string Shown(UILabel l) {
		// activeInHierarchy also treats a label as off when any parent is hidden.
		return l.gameObject.activeInHierarchy && !string.IsNullOrEmpty(l.text) ? l.text : "-";
	}

	// An object's name, its labels' texts, its switches' states and the buttons on screen.
	static string Describe(Transform t) {
		// Empty labels are skipped and newlines become spaces, so each description stays on one
		// line.
		IEnumerable<string> shown = t.GetComponentsInChildren<UILabel>().Where(l => !string.IsNullOrEmpty(l.text))
			.Select(l => l.name + "=" + l.text.Replace("\n", " "))
			.Concat(t.GetComponentsInChildren<SnipUISwitcher>().Select(w => w.name + "=" + w.mode));
		// Distinct drops repeated button names; with no buttons, the "buttons:" part is left off.
		string buttons = string.Join(", ", t.GetComponentsInChildren<UIButtonMessage>().Select(b => b.name).Distinct());
		return t.name + ": " + string.Join(" | ", shown) + (buttons.Length > 0 ? "  buttons: " + buttons : "");
	}
}
