using UnityEngine;

/// <summary>
/// The online-reward countdown. Each step waits its time on the clock, then its reward can be
/// collected; DoStart begins the next step (the last step repeats). The countdown runs only from
/// unlockLevel on, and starts over with each new GameSetting (a new session or a reset player).
/// </summary>
public static class CountdownTimer {
	public static int unlockLevel = 3;

	// Seconds each step waits, and what each step gives (gold, cash).
	static readonly int[] stepSeconds = { 60, 300, 600, 1200, 1800 };
	static readonly int[] stepGold = { 0, 0, 2, 5, 10 };
	static readonly int[] stepCash = { 500, 1000, 1500, 3000, 5000 };

	static GameSetting session;
	static int step;
	static float startTime;

	static void check() {
		if (session != GameSetting.GetInstance()) {
			session = GameSetting.GetInstance();
			step = 0;
			startTime = Time.realtimeSinceStartup;
		}
	}

	static bool unlocked() {
		return GameSetting.GetInstance().playerConfiguration.GetLevel() >= unlockLevel;
	}

	// Begins the next step's wait.
	public static void DoStart() {
		check();
		if (step < stepSeconds.Length - 1) {
			step++;
		}
		startTime = Time.realtimeSinceStartup;
	}

	// Whole seconds left in the current step; 0 when it has ended.
	public static int GetTime() {
		check();
		float left = startTime + stepSeconds[step] - Time.realtimeSinceStartup;
		return left > 0 ? (int)System.Math.Ceiling(left) : 0;
	}

	public static bool IsEnd() {
		return unlocked() && GetTime() <= 0;
	}

	public static int StepNum() {
		check();
		return step;
	}

	public static Resource GetResource() {
		check();
		return new Resource(stepGold[step], stepCash[step]);
	}
}
