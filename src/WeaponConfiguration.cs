// The shop's goods and the paid offers, read from Resources/weapon by LitJson. Weapons are built
// in code from WeaponTableData.
public class WeaponConfiguration {
	public Payment[] payments;
	public Payment[] specialOffPayments;
	public FailRecommendItem[] failRecommendItems;
	public Glove[] gloves;
	public BulletProof[] bulletProofs;
	public GoldenClip goldenClip;
	public GoldenBullet goldenBullet;
	public NormalGrenade normalGrenade;
	public HighGrenade highGrenade;
	public BurnGrenade burnGrenade;
	public HealthRecover healthRecover;
	public TimeFreeze timeFreeze;
	public HeadLargen headLargen;
	public ZombieAttractTarget zombieAttractTarget;

	public class ShopItem {
		public string id;
		public string name;
		public string altasName;
		public string description;
		public int gold;
		public int cash;

		public Resource resource {
			get {
				return new Resource(gold, cash);
			}
		}
	}

	public class Glove : ShopItem {
	}

	public class BulletProof : ShopItem {
	}

	public class GoldenClip : ShopItem {
	}

	public class GoldenBullet : ShopItem {
	}

	public class NormalGrenade : ShopItem {
	}

	public class HighGrenade : ShopItem {
	}

	public class BurnGrenade : ShopItem {
	}

	public class HealthRecover : ShopItem {
	}

	public class TimeFreeze : ShopItem {
	}

	public class HeadLargen : ShopItem {
	}

	public class ZombieAttractTarget : ShopItem {
	}

	// A paid pack: dollar is the price in cents, resource what it grants.
	public class Payment {
		public string sku;
		public string name;
		public string altasName;
		public int dollar;
		public Resource resource;
		public double cutOffRate;
		public int buffUp;
		public bool isHot;
		public bool isAvailable;
	}

	// An offer after a failed mission; item is filled in by GameSetting.
	public class FailRecommendItem {
		public string name;
		public string description;
		public bool isItem;
		public ShopItem item;
	}

	public class Weapon {
		public string id;
		public string name;
		public string showName;
		public string description;
		public string feature;
		public int pricePerClip;
		public int buyClipCount;
		public WeaponProperty[] property;
	}

	// One level of a weapon. Prices buy or upgrade to this level; R* are the stats as 0..1 rates.
	public class WeaponProperty {
		public float damage;
		public float acc;
		public float fireRate;
		public float reloadRate;
		public int ammo;
		public int gold;
		public int cash;
		public int unlockGold;
		public int unlockCash;
		public int unlockLevel;
		public int oneKeyMaxGold;
		public float Rdamage;
		public float Racc;
		public float RfireRate;
		public float RreloadRate;
		public float Rammo;
	}
}
