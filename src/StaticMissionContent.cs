// The missions on the map, generated from a small rule table. Missions 0 and 1 are the tutorial.
public class StaticMissionContent {
	const int Count = 150;
	// Mission 2 + n takes its type from types[n % 5], its scene from scens[(n / 10) % 4], and an
	// item reward on every third mission; difficulty rises by one every 30 missions (bosses +1).
	static readonly string[] types = { "killAll", "protect", "killAll", "timeLimit", "boss" };
	static readonly string[] descriptions = {
		"Kill every zombie in the area.", "Keep the survivors alive until help arrives.",
		"Clear the streets of zombies.", "Kill the zombies before time runs out.", "A giant zombie leads the horde. Take it down."
	};
	static readonly string[] scens = { "street", "harbor", "factory", "forest" };
	// normal grenade, health recover, high grenade, time freeze, burn grenade, head largen, zombie attract
	static readonly string[] items = { "300001", "300004", "300002", "300005", "300003", "300006", "300007" };
	static readonly string[] recommends = { "20002", "20003", "20005", "20006" };

	public Mission[] missions;

	public StaticMissionContent(GameSetting gameSetting) {
		missions = new Mission[Count];
		missions[0] = Tutorial("Tutorial 1", "Aim at a zombie and shoot it.", 300, 60, "300001", 5);
		missions[1] = Tutorial("Tutorial 2", "Use your items to survive the wave.", 500, 80, "300004", 2);
		for (int i = 2; i < Count; i++) {
			int n = i - 2;
			Mission m = new Mission();
			m.type = types[n % types.Length];
			m.difficulty = System.Math.Min(5, 1 + n / 30 + (m.type == "boss" ? 1 : 0));
			m.missionName = "Mission " + (i - 1);
			m.scen = scens[n / 10 % scens.Length];
			m.scenShortcut = "shortcut_" + m.scen;
			m.missionDescription = descriptions[n % types.Length] + "\\nArea: " + m.scen;
			m.cash = 200 + 20 * n;
			m.gold = m.type == "boss" ? 1 + m.difficulty : 0;
			m.exp = 20 + 4 * n;
			m.reward_item_id = n % 3 == 2 ? items[n / 3 % items.Length] : "";
			m.reward_item_num = n % 3 == 2 ? 1 + m.difficulty / 2 : 0;
			m.recommendWeapon = m.difficulty >= 2 ? recommends[System.Math.Min(m.difficulty - 2, recommends.Length - 1)] : "";
			missions[i] = m;
		}
	}

	static Mission Tutorial(string name, string description, int cash, int exp, string item, int num) {
		Mission m = new Mission();
		m.missionName = name;
		m.missionDescription = description;
		m.type = "killAll";
		m.difficulty = 1;
		m.scen = "street";
		m.scenShortcut = "shortcut_street";
		m.cash = cash;
		m.exp = exp;
		m.reward_item_id = item;
		m.reward_item_num = num;
		m.recommendWeapon = "";
		return m;
	}

	public class Mission {
		public string missionName;
		// May hold "\n" escapes; shown through WordManager.Trim.
		public string missionDescription;
		// "killAll", "protect", "timeLimit" or "boss".
		public string type;
		// 1 to 5.
		public int difficulty;
		public string scen;
		public string scenShortcut;
		public string recommendWeapon;
		public string reward_item_id;
		public int reward_item_num;
		public int gold;
		public int cash;
		public int exp;
	}
}
