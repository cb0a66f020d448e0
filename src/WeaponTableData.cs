/*
 * Expands each packed weapon line into one row per level, from 0 up to the line's last field,
 * deriving prices and stats from the line's base values. Prices scale with level + 1, stats grow
 * by fixed steps per level, and each R* rate is a stat over a fixed ceiling, capped at 1. rows
 * keeps the table's order, each weapon's levels consecutive.
 */
using System.Collections.Generic;
using System.Globalization;

// The weapon table, one row per weapon level, generated from one line per weapon.
public class WeaponTableData {
	// id|name|showName|feature|unlockLevel|cash|gold|unlockGold|damage|acc|fireRate|reloadRate|ammo|pricePerClip|buyClipCount|levels
	static readonly string[] weapons = {
		"20001|M24|M24|Bolt-action sniper rifle|1|1000|0|0|100|80|1|0.5|5|50|5|5",
		"20002|AK47_2|AK-47|Assault rifle, fast fire|3|8000|0|30|40|50|8|0.8|30|80|3|5",
		"20003|P90|P90|Submachine gun, huge clip|5|15000|0|50|30|45|11|0.9|50|100|3|5",
		"20004|electricSaw|Electric Saw|Melee, runs on oil|8|0|60|80|150|100|4|1|100|100|2|4",
		"20005|Barrett|Barrett M82|Heavy sniper rifle|12|40000|0|120|300|95|1.2|0.4|8|150|3|6",
		"20006|SVD|SVD|Semi-automatic sniper rifle|16|60000|0|150|220|90|2|0.6|10|120|3|5"
	};

	public WeaponTableDataRow[] rows;

	public WeaponTableData() {
		List<WeaponTableDataRow> list = new List<WeaponTableDataRow>();
		foreach (string line in weapons) {
			string[] f = line.Split('|');
			// The last field is the level count; a count of 0 would add no rows for that weapon.
			int levels = int.Parse(f[15]);
			for (int level = 0; level < levels; level++) {
				// Each level costs the base price times (level + 1) and raises the stats.
				WeaponTableDataRow row = new WeaponTableDataRow();
				row.id = f[0];
				row.name = f[1];
				row.showName = f[2];
				row.feature = f[3];
				row.description = f[2] + ": " + f[3];
				row.level = level;
				row.unlockLevel = int.Parse(f[4]);
				// For M24 at level 2: 1000 * 3 = 3000 cash.
				row.cash = int.Parse(f[5]) * (level + 1);
				row.gold = int.Parse(f[6]) * (level + 1);
				row.unlockGold = int.Parse(f[7]);
				row.damage = Num(f[8]) * (1 + 0.2f * level);
				// Capped at 100, so Racc stays within 0..1; electricSaw starts at 100 and never
				// grows.
				row.acc = System.Math.Min(100f, Num(f[9]) + 3 * level);
				row.fireRate = Num(f[10]) * (1 + 0.05f * level);
				row.reloadRate = Num(f[11]) * (1 + 0.05f * level);
				// Integer division truncates: M24's clip of 5 stays 5 at level 1 (55 / 10) and
				// reaches 6 at level 2.
				row.ammo = int.Parse(f[12]) * (10 + level) / 10;
				row.pricePerClip = int.Parse(f[13]);
				row.buyClipCount = int.Parse(f[14]);
				// Shrinks to 0 at the top level: with 5 levels, 40 at level 0.
				row.oneKeyMaxGold = 10 * (levels - 1 - level);
				// M24 at level 2: 100 * 1.4 = 140 damage, 140 / 500 = 0.28.
				row.Rdamage = System.Math.Min(1f, row.damage / 500f);
				row.Racc = row.acc / 100f;
				row.RfireRate = System.Math.Min(1f, row.fireRate / 12f);
				row.RreloadRate = System.Math.Min(1f, row.reloadRate / 1.5f);
				row.Rammo = System.Math.Min(1f, row.ammo / 100f);
				list.Add(row);
			}
		}
		rows = list.ToArray();
	}

	static float Num(string s) {
		// Invariant culture so "0.5" parses the same under any locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	public class WeaponTableDataRow {
		public string id;
		public string name;
		public string showName;
		public string description;
		public string feature;
		public int level;
		public int unlockLevel;
		public int gold;
		public int cash;
		public int unlockGold;
		public int unlockCash;
		public float damage;
		public float acc;
		public float fireRate;
		public float reloadRate;
		public int ammo;
		public int pricePerClip;
		public int buyClipCount;
		public int oneKeyMaxGold;
		public float Rdamage;
		public float Racc;
		public float RfireRate;
		public float RreloadRate;
		public float Rammo;
	}
}
