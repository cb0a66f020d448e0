using UnityEngine;
using System.Collections;

// Runs a mission (LevelController.nextMission): tells the HUD the story type, starts the story's
// events (waves) one after another, counts kills, head shots and time, and ends the mission:
// success when every event is done or the kill goal is reached, failure when the player's HP
// (or, in a protect story, the protected one's) reaches 0 or a timed story runs out of time.
// Then it hands a MissionReward to the score scene.
public class StoryController : MonoBehaviour {
	public const int KILL_GOLD = 5;
	public const int HEADSHOT_CASH = 1;

	public SnipUIManager snipUIManager;
	public PlayerPropsManager player;
	public SZEvent[] events;
	public int killGoal;
	public float timeLimit = 120f;
	public float parTime = 90f;
	public int protectHp = 100;
	public string[] newZombieTypes;
	public float killStreakTime = 3f;
	public float endDelay = 3f;
	public string scoreScene = "Score";

	public StaticMissionContent.Mission mission;
	public SFSM_Sniper_Zombie.StoryType storyType;
	public SFSM_Sniper_Zombie.StoryEnemyType enemyType;
	public bool isOver;
	public bool isSuccess;
	public int kills;
	public int headshots;
	public int killStreak;
	public float missionTime;
	public MissionReward reward;

	bool isStarted;
	bool isRunning;
	int eventIndex;
	float lastKillTime = -100f;
	int shownSecond = -1;

	void Awake() {
		mission = LevelController.nextMission;
		if (mission == null) {
			mission = GameSetting.GetInstance().staticMissionContent.missions[0];
		}
		storyType = mission.type == "timeLimit" ? SFSM_Sniper_Zombie.StoryType.TIME : SFSM_Sniper_Zombie.StoryType.KILL;
		enemyType = mission.type == "protect" ? SFSM_Sniper_Zombie.StoryEnemyType.Protect : SFSM_Sniper_Zombie.StoryEnemyType.HEAD;
	}

	// The first frame, after every HUD script has started, sets the HUD up and starts the story.
	void begin() {
		isStarted = true;
		snipUIManager.setStoryType(storyType, enemyType);
		// The item slots again, now that they know the enemy type (no health packs in protect stories).
		snipUIManager.updateData();
		if (storyType == SFSM_Sniper_Zombie.StoryType.KILL) {
			snipUIManager.OnUpdateKillNum(0, killGoal);
		}
		string words = WordManager.Trim(mission.missionDescription);
		if (!string.IsNullOrEmpty(words)) {
			snipUIManager.showMissionWords(new string[] { words });
		}
		if (newZombieTypes != null && newZombieTypes.Length > 0) {
			// The story waits until the notice is closed (continueMission).
			snipUIManager.ShowNewZombieTypeController(newZombieTypes);
		} else {
			continueMission();
		}
	}

	public void continueMission() {
		if (isRunning || isOver) {
			return;
		}
		isRunning = true;
		startEvent(0);
	}

	void startEvent(int index) {
		eventIndex = index;
		if (index >= events.Length) {
			finish(true);
			return;
		}
		SZEvent e = events[index];
		e.mission = this;
		e.OnEventDone = OnEventDone;
		if (index > 0) {
			snipUIManager.showWarningWord(null);
		}
		e.activeSZEvent();
	}

	void OnEventDone(SZEvent e) {
		if (!isOver && e == events[eventIndex]) {
			startEvent(eventIndex + 1);
		}
	}

	void Update() {
		if (!isStarted) {
			begin();
			return;
		}
		if (!isRunning || isOver) {
			return;
		}
		missionTime += Time.deltaTime;
		if (storyType == SFSM_Sniper_Zombie.StoryType.TIME) {
			float left = timeLimit - missionTime;
			if ((int)left != shownSecond) {
				shownSecond = (int)left;
				snipUIManager.OnUpdateTime(left);
			}
			if (left <= 0) {
				finish(false);
				return;
			}
		}
		if (player.getHp() <= 0) {
			finish(false);
		}
	}

	public void OnZombieKilled(FSMZombieAI zombie, bool isHeadshot) {
		if (isOver) {
			return;
		}
		kills++;
		if (isHeadshot) {
			headshots++;
			snipUIManager.ShowHeadShot(HEADSHOT_CASH);
		}
		// Kills less than killStreakTime apart make a streak.
		killStreak = Time.time - lastKillTime <= killStreakTime ? killStreak + 1 : 1;
		lastKillTime = Time.time;
		if (killStreak >= 2) {
			snipUIManager.OnUpdateKillStreak(killStreak);
		}
		if (storyType == SFSM_Sniper_Zombie.StoryType.KILL) {
			snipUIManager.OnUpdateKillNum(kills, killGoal);
			if (killGoal > 0 && kills >= killGoal) {
				finish(true);
			}
		}
	}

	public void OnProtectTargetHurt(int damage) {
		if (isOver) {
			return;
		}
		protectHp -= damage;
		snipUIManager.showWarningWord(null);
		if (protectHp <= 0) {
			finish(false);
		}
	}

	void finish(bool success) {
		if (isOver) {
			return;
		}
		isOver = true;
		isRunning = false;
		isSuccess = success;
		Time.timeScale = 1f;
		foreach (SZEvent e in events) {
			e.stopSZEvent();
		}
		player.OnStopFire();
		if (success) {
			snipUIManager.ShowSuccessSignObject();
		} else {
			snipUIManager.ShowFailedSignObject();
		}
		reward = buildReward(success);
		record(reward);
		StartCoroutine(toScore());
	}

	MissionReward buildReward(bool success) {
		MissionReward m = new MissionReward();
		m.mission = mission;
		m.isSuccess = success;
		m.time = (int)missionTime;
		m.kills = kills;
		m.headshots = headshots;
		m.lostHP = System.Math.Max(0, player.maxHp - player.getHp());
		m.rank = rankOf(success, missionTime, m.lostHP, kills, headshots, parTime);
		m.resource = new Resource(kills * KILL_GOLD * (100 + gloveRate) / 100, 0);
		m.headshotCash = headshots * HEADSHOT_CASH;
		return m;
	}

	// The glove's bonus on the kills' money in percent, as the score screen signs it.
	static int gloveRate {
		get {
			switch (GameSetting.GetInstance().playerConfiguration.glove.itemId) {
			case "400001": return 30;
			case "400002": return 50;
			case "400003": return 100;
			}
			return 0;
		}
	}

	// Points: 100, less half the HP lost, plus up to 30 for the share of head shots, less one per
	// 3 s over parTime. S from 110, A from 90, B from 70, else C; a failed mission is D.
	public static MissionReward.Rank rankOf(bool success, float time, int lostHP, int kills, int headshots, float parTime) {
		if (!success) {
			return MissionReward.Rank.D;
		}
		int points = 100 - lostHP / 2;
		if (kills > 0) {
			points += 30 * headshots / kills;
		}
		if (time > parTime) {
			points -= (int)((time - parTime) / 3);
		}
		if (points >= 110) {
			return MissionReward.Rank.S;
		}
		if (points >= 90) {
			return MissionReward.Rank.A;
		}
		return points >= 70 ? MissionReward.Rank.B : MissionReward.Rank.C;
	}

	// The mission's kill money and the player's counts; finishing a tutorial mission moves the
	// tutorials on (mission 0 to state 28, mission 1 to 49: the full map).
	void record(MissionReward m) {
		GameSetting setting = GameSetting.GetInstance();
		PlayerConfiguration config = setting.playerConfiguration;
		config.killZombieCount += m.kills;
		config.shootHeadCount += m.headshots;
		if (!m.isSuccess) {
			config.deaths++;
		}
		if (m.isSuccess && mission == setting.staticMissionContent.missions[0] && config.tutorialsState < 28) {
			config.tutorialsState = 28;
		}
		if (m.isSuccess && mission == setting.staticMissionContent.missions[1] && config.tutorialsState < 49) {
			config.tutorialsState = 49;
		}
		setting.addResource(m.resource + new Resource(0, m.headshotCash));
	}

	IEnumerator toScore() {
		yield return new WaitForSeconds(endDelay);
		LevelController.GetInstance().transmitObject = reward;
		LevelController.GetInstance().loadLevelWithLoadingScen(scoreScene);
	}
}
