// A weapon as the player sees it. Ownership lives in the pack: an owned weapon is a PackItem with
// the weapon's id, its level (0 to maxLevel) and num = the spare clips it carries.
public class UserWeapon {
	public string id;
	public string name;
	public string showName;
	public int unlockLevel;

	WeaponConfiguration.Weapon weapon;
	GameSetting gameSetting;

	public UserWeapon(WeaponConfiguration.Weapon weapon, GameSetting gameSetting) {
		this.weapon = weapon;
		this.gameSetting = gameSetting;
		id = weapon.id;
		name = weapon.name;
		showName = weapon.showName;
		unlockLevel = weapon.property[0].unlockLevel;
	}

	public bool hasWeapon() {
		return gameSetting.GetPackItem(id) != null;
	}

	// Not owned and above the player's level: it can only be bought for the unlock price.
	public bool isLocked {
		get {
			return !hasWeapon() && gameSetting.playerConfiguration.GetLevel() < unlockLevel;
		}
	}

	public bool isMelee {
		get {
			return name == "electricSaw";
		}
	}

	public int level {
		get {
			UserPack.PackItem item = gameSetting.GetPackItem(id);
			return item == null ? 0 : item.level;
		}
	}

	public int maxLevel {
		get {
			return weapon.property.Length - 1;
		}
	}

	WeaponConfiguration.WeaponProperty current {
		get {
			return weapon.property[level];
		}
	}

	WeaponConfiguration.WeaponProperty top {
		get {
			return weapon.property[maxLevel];
		}
	}

	// The current level's figures: damage per shot, shots a second, reloads a second, clip size.
	public float damage { get { return current.damage; } }
	public float fireRate { get { return current.fireRate; } }
	public float reloadRate { get { return current.reloadRate; } }
	public int ammo { get { return current.ammo; } }
	public float Rdamage { get { return current.Rdamage; } }
	public float Racc { get { return current.Racc; } }
	public float RfireRate { get { return current.RfireRate; } }
	public float RreloadRate { get { return current.RreloadRate; } }
	public float Rammo { get { return current.Rammo; } }
	public float maxRdamage { get { return top.Rdamage; } }
	public float maxRacc { get { return top.Racc; } }
	public float maxRfireRate { get { return top.RfireRate; } }
	public float maxRreloadRate { get { return top.RreloadRate; } }
	public float maxRammo { get { return top.Rammo; } }

	public float NextLevelRdamage {
		get {
			return weapon.property[System.Math.Min(level + 1, maxLevel)].Rdamage;
		}
	}

	// What buy() costs: the unlock price while locked, the level 0 price to buy it, then the next
	// level's price; nothing at the top level.
	public Resource nextLevelResource {
		get {
			WeaponConfiguration.WeaponProperty p = weapon.property[0];
			if (!hasWeapon()) {
				return isLocked ? new Resource(p.unlockGold, p.unlockCash) : new Resource(p.gold, p.cash);
			}
			if (level >= maxLevel) {
				return new Resource(0, 0);
			}
			p = weapon.property[level + 1];
			return new Resource(p.gold, p.cash);
		}
	}

	// Buys the weapon, or its next level when owned. False at the top level or when short of money.
	public bool buy() {
		if (hasWeapon() && level >= maxLevel) {
			return false;
		}
		Resource price = nextLevelResource;
		if (!(gameSetting.playerConfiguration.resource >= price)) {
			return false;
		}
		gameSetting.playerConfiguration.resource -= price;
		if (hasWeapon()) {
			gameSetting.GetPackItem(id).level++;
			gameSetting.save();
		} else {
			// addPackItem saves.
			gameSetting.addPackItem(new UserPack.PackItem(id, weapon.buyClipCount, 0));
		}
		return true;
	}

	// A gift: the weapon when not owned yet, otherwise a purchase's worth of clips.
	public void reward() {
		if (hasWeapon()) {
			addAmmo();
			gameSetting.save();
		} else {
			gameSetting.addPackItem(new UserPack.PackItem(id, weapon.buyClipCount, 0));
		}
	}

	// Clips (oil for the saw) that one ammo purchase gives.
	public int buyAmmoCount {
		get {
			return weapon.buyClipCount;
		}
	}

	public Resource buyAmmoResource() {
		return new Resource(0, weapon.pricePerClip * weapon.buyClipCount);
	}

	public void addAmmo() {
		UserPack.PackItem item = gameSetting.GetPackItem(id);
		if (item != null) {
			item.num += buyAmmoCount;
		}
	}
}
