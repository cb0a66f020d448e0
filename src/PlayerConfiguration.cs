// The player's saved state, read from and written to JSON by LitJson (public fields only).
// gold and cash hold the stored form (amount * 4 - 1); resource holds the amounts in play.
public class PlayerConfiguration {
	// Level L starts at 50 * L * (L - 1) experience: 0, 100, 300, 600, ... up to level MaxLevel.
	internal const int MaxLevel = 30;

	public int versionCode;
	public int tutorialsState;
	public int chrisTutorialsState;
	public int gold;
	public int cash;
	public Resource resource;
	public ChrisResource chrisResource;
	public int experience;
	public bool[] missionPrecess;
	public int additionCompleteMissionCount;
	public MissionInfo[] missionInfoList;
	public string[] newWeapons;

	public EquipSlot leftWeapon;
	public EquipSlot rightWeapon;
	public EquipSlot grenade;
	public EquipSlot[] itemSlots;
	public EquipSlot glove;
	public EquipSlot bulletProof;
	public EquipSlot goldenClip;
	public EquipSlot goldenBullet;

	// The pool of daily tasks; todayTasks holds the indices of the day's three tasks and the bonus.
	public DailyTask[] dailyTasks;
	public int[] todayTasks;

	// Times are DateTime ticks as strings.
	public string lastChekDailyTaskTime;
	public string lastUpdateSpinTime;
	public string specialOffStartTime;
	public string lastVungleTime;
	public string lastSpecialOffBuyTime;
	public string cnWeaponRecommendStartTime;

	public int specialOffDurationMin;
	public int specialOffIndex;
	public int freeShuffleCount;
	public int freeSpinCount;
	public SpinnerManager.SpinnerItem[] spinnerItemList;
	public int dailyYuan;
	public int dailyYuanState;
	public int vungleTimes;
	public int hasReceiveDailyRewardDays;
	public int hasPlayedInChris;
	public int timeOfExMissionReward;
	public int luckOfAmmoNotifyShowedTimes;
	public int rateShowIndex;
	public int oil;
	public int killZombieCount;
	public int deaths;
	public int shootHeadCount;

	public bool isRMBPlayer;
	public bool isMusicOn;
	public bool isSoundOn;
	public bool isLeftHandAim;
	// How fast the view turns while aiming, 0..1 (the pause panel's slider).
	public double sensitivity;
	public bool shouldShowSwitchBtnHelper;
	public bool hasBuyOneMaoPack;
	public bool hasBuyAk;
	public bool hasDoubleDailyReward;
	public bool hasGetMM201501Pack;
	public bool hasRated;
	public bool canRecieveV53Update;
	public bool canRecieveV90Update;
	public bool hasRecieveV90Update;

	// Missions finished at least once, the two tutorial missions included.
	public int completeMissionsCount {
		get {
			int count = 0;
			if (missionPrecess != null) {
				foreach (bool done in missionPrecess) {
					if (done) {
						count++;
					}
				}
			}
			return count;
		}
	}

	static int LevelExp(int level) {
		return 50 * level * (level - 1);
	}

	public int GetLevel() {
		int level = 1;
		while (level < MaxLevel && experience >= LevelExp(level + 1)) {
			level++;
		}
		return level;
	}

	// Progress from the current level to the next, 0 to 1; 1 at the top level.
	public float GetLevelRate() {
		int level = GetLevel();
		if (level >= MaxLevel) {
			return 1f;
		}
		return (float)(experience - LevelExp(level)) / (LevelExp(level + 1) - LevelExp(level));
	}

	public class EquipSlot {
		public string itemId;
		// 1 once the slot is open; a closed slot opens for resource.
		public int unlockState;
		public Resource resource;
	}

	public class DailyTask {
		public string name;
		public DailyTaskController.Type type;
		public int process;
		public int goalProcess;
		public int goldReward;
		public int cashReward;
		public bool isCollected;
	}

	// Where a mission's button sits on the map.
	public class MissionInfo {
		public int index;
		public double x;
		public double y;
	}
}
