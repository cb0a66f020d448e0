// The daily tasks. Each new day three tasks are drawn from playerConfiguration.dailyTasks, one of
// each kind, and the last entry of the pool is the bonus for finishing all three.
public class DailyTaskController {
	public enum Type {
		COMPLETEMISSION,
		GETS,
		COMPELETE_PROTECT_MISSION
	}

	// Called whenever a task of the day makes progress.
	public System.Action taskListener;

	GameSetting gameSetting;

	public DailyTaskController(GameSetting gameSetting) {
		this.gameSetting = gameSetting;
	}

	PlayerConfiguration.DailyTask[] tasks {
		get {
			return gameSetting.playerConfiguration.dailyTasks;
		}
	}

	// Renews the tasks when the stored check time is on an earlier day.
	public void checkTime() {
		PlayerConfiguration pc = gameSetting.playerConfiguration;
		long now = System.DateTime.Now.ToLocalTime().Ticks;
		if (now / System.TimeSpan.TicksPerDay <= long.Parse(pc.lastChekDailyTaskTime) / System.TimeSpan.TicksPerDay && pc.todayTasks != null) {
			return;
		}
		pc.lastChekDailyTaskTime = now.ToString();
		foreach (PlayerConfiguration.DailyTask task in tasks) {
			task.process = 0;
			task.isCollected = false;
		}
		int bonus = tasks.Length - 1;
		pc.todayTasks = new int[] { Draw(Type.COMPLETEMISSION), Draw(Type.GETS), Draw(Type.COMPELETE_PROTECT_MISSION), bonus };
	}

	int Draw(Type type) {
		System.Collections.Generic.List<int> candidates = new System.Collections.Generic.List<int>();
		for (int i = 0; i < tasks.Length - 1; i++) {
			if (tasks[i].type == type) {
				candidates.Add(i);
			}
		}
		return candidates[UnityEngine.Random.Range(0, candidates.Count)];
	}

	// The day's three tasks followed by the bonus task.
	public PlayerConfiguration.DailyTask[] todayTask() {
		if (gameSetting.playerConfiguration.todayTasks == null) {
			checkTime();
		}
		int[] today = gameSetting.playerConfiguration.todayTasks;
		PlayerConfiguration.DailyTask[] result = new PlayerConfiguration.DailyTask[today.Length];
		for (int i = 0; i < today.Length; i++) {
			result[i] = tasks[today[i]];
		}
		return result;
	}

	public void addTaskRecord(Type type) {
		PlayerConfiguration.DailyTask[] today = todayTask();
		bool changed = false;
		for (int i = 0; i < 3; i++) {
			if (today[i].type == type && today[i].process < today[i].goalProcess) {
				today[i].process++;
				changed = true;
			}
		}
		if (changed && taskListener != null) {
			taskListener();
		}
	}

	public bool isTaskCompleted(PlayerConfiguration.DailyTask task) {
		return task.process >= task.goalProcess;
	}

	// Pays a completed task's reward once.
	public void getReward(PlayerConfiguration.DailyTask task) {
		if (isTaskCompleted(task) && !task.isCollected) {
			task.isCollected = true;
			gameSetting.addResource(new Resource(task.goldReward, task.cashReward));
		}
	}

	public bool isAllCollect() {
		foreach (PlayerConfiguration.DailyTask task in todayTask()) {
			if (!task.isCollected) {
				return false;
			}
		}
		return true;
	}

	// A reward waits: a finished task, or all three finished and the bonus not yet taken.
	public bool hasCompletedMissionButNotGetReward() {
		PlayerConfiguration.DailyTask[] today = todayTask();
		int done = 0;
		for (int i = 0; i < 3; i++) {
			if (isTaskCompleted(today[i])) {
				done++;
				if (!today[i].isCollected) {
					return true;
				}
			}
		}
		return done == 3 && !today[3].isCollected;
	}
}
