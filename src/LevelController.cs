using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Switches scenes for every screen and hands one object on to the next scene. It remembers the
/// scenes it left so that backLastLevel returns to the one before.
/// </summary>
public class LevelController {
	public const string LoadingScene = "Loading";

	static LevelController instance;

	// The mission being started; the mission scene reads it.
	public static StaticMissionContent.Mission nextMission;

	// Handed from one scene to the next (a weapon, "bank", a mission's result); the receiver clears it.
	public object transmitObject;

	// The scene the loading scene goes on to.
	string levelAfterLoading;

	// Scenes left by forward loads, the latest last.
	readonly List<string> history = new List<string>();

	public static LevelController GetInstance() {
		if (instance == null) {
			instance = new LevelController();
		}
		return instance;
	}

	public void loadLevel(string name) {
		remember(name);
		Application.LoadLevel(name);
	}

	public AsyncOperation loadLevelAsync(string name) {
		remember(name);
		return Application.LoadLevelAsync(name);
	}

	// Shows the loading scene first; from there the named scene loads in the background.
	public void loadLevelWithLoadingScen(string name) {
		remember(name);
		levelAfterLoading = name;
		Application.LoadLevel(LoadingScene);
	}

	// As loadLevelWithLoadingScen, leaving nothing of the mission behind: every object goes,
	// also those kept across loads (DontDestroyOnLoad), and the way back is forgotten.
	public void loadLevelWithClearAndLoadingScen(string name) {
		foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject))) {
			if (go.transform.parent == null) {
				Object.Destroy(go);
			}
		}
		history.Clear();
		levelAfterLoading = name;
		Application.LoadLevel(LoadingScene);
	}

	// Called by the loading scene: goes on to the scene asked for, if any.
	public AsyncOperation continueAfterLoading() {
		string name = levelAfterLoading;
		levelAfterLoading = null;
		return name == null ? null : Application.LoadLevelAsync(name);
	}

	// Back to the scene left last; with none left, the current scene is loaded afresh.
	public void backLastLevel() {
		string name = Application.loadedLevelName;
		if (history.Count > 0) {
			name = history[history.Count - 1];
			history.RemoveAt(history.Count - 1);
		}
		Application.LoadLevel(name);
	}

	// Notes the scene being left, unless it is the loading scene or the one loaded again.
	void remember(string next) {
		string current = Application.loadedLevelName;
		if (!string.IsNullOrEmpty(current) && current != LoadingScene && current != next) {
			history.Add(current);
		}
	}
}
