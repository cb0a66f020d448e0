using UnityEngine;

// The player of a mission (the object named "!!!FPS Player Main"), as SnipUIManager drives it:
// the two equipped weapons with their clips, firing, reloading, switching; HP and a vest; the
// items (the HUD sends their messages here). There is no physics: a shot lands on aimTarget (a
// zombie's head or body, set by the host) as an "ApplyDamage" message; grenades hit the living
// zombies within their radius.
public class PlayerPropsManager : MonoBehaviour, IPlayerState, IZombieEnvironment {
	public SnipUIManager snipUIManager;
	public AudioSource headShootSource;
	public AudioSource musicSource;
	public GameObject aimTarget;
	public int maxHp = 100;
	public int maxProof = 100;
	public int healthRecoverHp = 50;
	public float headLargenScale = 2f;
	public float itemTime = 10f;
	public float grenadeRadius = 5f;
	public float grenadeDamage = 300f;
	public float highGrenadeRadius = 8f;
	public float highGrenadeDamage = 600f;
	public float burnDamage = 60f;
	public float attractDistance = 15f;

	public int hp;
	public int proof;
	public bool isAiming;
	public bool isFiring;
	public bool isReloading;
	public bool isPaused;
	public Vector3 attractPosition;

	UserWeapon[] weapons;
	int[] clips;
	int weaponIndex;
	float vestRate;
	float nextShotTime;
	float largenTime;
	float attractTime;

	void Awake() {
		hp = maxHp;
	}

	void Start() {
		GameSetting setting = GameSetting.GetInstance();
		weapons = System.Array.FindAll(new UserWeapon[] { setting.mainWeapon, setting.secondWeapon }, w => w != null);
		clips = new int[weapons.Length];
		for (int i = 0; i < weapons.Length; i++) {
			clips[i] = clipSize(weapons[i]);
		}
		// A vest takes 20%, 40%, 60% of each blow (by its place in the shop) while it lasts.
		WeaponConfiguration.BulletProof[] vests = setting.weaponConfiguration.bulletProofs;
		string vestId = setting.playerConfiguration.bulletProof.itemId;
		for (int i = 0; i < vests.Length; i++) {
			if (vests[i].id == vestId) {
				vestRate = 0.2f * (i + 1);
				proof = maxProof;
			}
		}
		updateHp();
		updateWeapon();
		updateMusicState();
	}

	UserWeapon weapon {
		get {
			return weapons[weaponIndex];
		}
	}

	static int clipSize(UserWeapon w) {
		return System.Math.Max(1, w.ammo);
	}

	bool hasGoldenClip {
		get {
			return equipped(GameSetting.GetInstance().playerConfiguration.goldenClip);
		}
	}

	static bool equipped(PlayerConfiguration.EquipSlot slot) {
		return slot.itemId != null && slot.itemId.Length > 0;
	}

	int spareClips {
		get {
			return GameSetting.GetInstance().getPackItemNum(weapon.id);
		}
	}

	public int getHp() {
		return hp;
	}

	public float headLargenRate {
		get {
			return largenTime > 0 ? headLargenScale : 1f;
		}
	}

	public bool isAttracting {
		get {
			return attractTime > 0;
		}
	}

	// Low on ammo: no spare clip left (the saw: under 10 oil); never with a golden clip.
	public bool showLuckAmmo {
		get {
			if (weapons == null || hasGoldenClip) {
				return false;
			}
			return weapon.isMelee ? GameSetting.GetInstance().playerConfiguration.oil < 10 : spareClips <= 0;
		}
	}

	// Rounds left for the current weapon, clip included.
	public int currentAmmo() {
		return weapon.isMelee ? GameSetting.GetInstance().playerConfiguration.oil : clips[weaponIndex] + spareClips * clipSize(weapon);
	}

	void Update() {
		float dt = Time.deltaTime;
		largenTime -= dt;
		attractTime -= dt;
		if (isReloading && Time.time >= nextShotTime) {
			isReloading = false;
			clips[weaponIndex] = clipSize(weapon);
			updateWeaponAmmo();
		}
		if (isFiring && !isReloading && !isPaused && Time.time >= nextShotTime) {
			fire();
		}
	}

	void fire() {
		PlayerConfiguration config = GameSetting.GetInstance().playerConfiguration;
		if (weapon.isMelee) {
			if (config.oil <= 0 && !hasGoldenClip) {
				snipUIManager.OnNoAmmo();
				return;
			}
			if (!hasGoldenClip) {
				config.oil--;
			}
		} else {
			if (clips[weaponIndex] <= 0) {
				if (spareClips > 0 || hasGoldenClip) {
					OnReload();
				} else {
					snipUIManager.OnNoAmmo();
				}
				return;
			}
			clips[weaponIndex]--;
		}
		nextShotTime = Time.time + 1f / Mathf.Max(0.1f, weapon.fireRate);
		updateWeaponAmmo();
		if (aimTarget) {
			// A golden bullet doubles each shot's damage.
			aimTarget.SendMessage("ApplyDamage", equipped(config.goldenBullet) ? weapon.damage * 2 : weapon.damage, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void OnStartFire() {
		isFiring = true;
	}

	public void OnStopFire() {
		isFiring = false;
	}

	// Loads a spare clip (a golden clip never runs out); takes 1 / reloadRate seconds.
	public void OnReload() {
		if (weapon.isMelee || isReloading || clips[weaponIndex] >= clipSize(weapon)) {
			return;
		}
		if (!hasGoldenClip) {
			UserPack.PackItem item = GameSetting.GetInstance().GetPackItem(weapon.id);
			if (item == null || item.num <= 0) {
				snipUIManager.OnNoAmmo();
				return;
			}
			item.num--;
		}
		isReloading = true;
		nextShotTime = Time.time + 1f / Mathf.Max(0.1f, weapon.reloadRate);
	}

	public void OnAim() {
		isAiming = !isAiming;
	}

	public void OnSwipWeapon() {
		if (weapons.Length < 2) {
			return;
		}
		// A reload cut short gives its clip back.
		if (isReloading && !hasGoldenClip) {
			GameSetting.GetInstance().GetPackItem(weapon.id).num++;
		}
		weaponIndex = 1 - weaponIndex;
		isReloading = false;
		nextShotTime = Time.time;
		updateWeapon();
	}

	void updateWeapon() {
		snipUIManager.OnChangeWeapon(weapon.name);
		snipUIManager.OnUpdateWeapon(weapon.showName);
		snipUIManager.OnChangeFireRate(weapon.fireRate);
		updateWeaponAmmo();
	}

	public void updateWeaponAmmo() {
		if (weapon.isMelee) {
			snipUIManager.OnUpdateOil(GameSetting.GetInstance().playerConfiguration.oil, hasGoldenClip);
		} else {
			snipUIManager.OnUpdateAmmo(clips[weaponIndex], spareClips * clipSize(weapon), false, hasGoldenClip);
		}
	}

	void updateHp() {
		snipUIManager.OnUpdateHp((float)hp / maxHp, vestRate > 0 ? (float)proof / maxProof : -1f);
	}

	// A zombie's blow: the vest takes its share while it lasts; dogs bite, clawers claw.
	public void OnZombieAttack(FSMZombieAI zombie) {
		if (hp <= 0) {
			return;
		}
		int damage = zombie.damage;
		if (proof > 0) {
			int taken = System.Math.Min(proof, (int)(damage * vestRate));
			proof -= taken;
			damage -= taken;
		}
		hp = System.Math.Max(0, hp - damage);
		updateHp();
		snipUIManager.OnHurt(hp);
		Vector3 to = zombie.transform.position - transform.position;
		snipUIManager.GotHurt((float)(System.Math.Atan2(to.x, to.z) * 180 / System.Math.PI));
		if (zombie.type == Const.ZombieType.Dog) {
			snipUIManager.ShowBit();
		}
		if (zombie.type == Const.ZombieType.Claw) {
			snipUIManager.ShowClaw(to.x < 0);
		}
	}

	public void OnPause() {
		isPaused = true;
		isFiring = false;
		Time.timeScale = 0f;
	}

	public void OnContinue() {
		isPaused = false;
		Time.timeScale = 1f;
	}

	public void OnGameExit() {
		isFiring = false;
		Time.timeScale = 1f;
		GameSetting.GetInstance().save();
	}

	public void updateMusicState() {
		if (musicSource != null) {
			musicSource.enabled = GameSetting.GetInstance().playerConfiguration.isMusicOn;
			if (musicSource.enabled) {
				musicSource.Play();
			}
		}
	}

	// Turning speed of the view: the host has no view to turn.
	public void OnUpdateSensitivity() {
	}

	// Takes one of the item from the pack; false when there is none.
	bool useItem(WeaponConfiguration.ShopItem item) {
		UserPack.PackItem p = GameSetting.GetInstance().GetPackItem(item.id);
		if (p == null || p.num <= 0) {
			return false;
		}
		p.num--;
		GameSetting.GetInstance().save();
		return true;
	}

	public void useHeadLargen() {
		if (useItem(GameSetting.GetInstance().weaponConfiguration.headLargen)) {
			largenTime = itemTime;
		}
	}

	public void healthRecover() {
		if (useItem(GameSetting.GetInstance().weaponConfiguration.healthRecover)) {
			hp = System.Math.Min(maxHp, hp + healthRecoverHp);
			updateHp();
		}
	}

	public void timeFreeze() {
		if (useItem(GameSetting.GetInstance().weaponConfiguration.timeFreeze)) {
			foreach (FSMZombieAI z in FSMZombieAI.liveZombies()) {
				z.Freeze(itemTime);
			}
		}
	}

	// The zombies go for the thrown target (at the aim, or ahead of the player) instead of the player.
	public void throwZombieAttracTarget() {
		if (useItem(GameSetting.GetInstance().weaponConfiguration.zombieAttractTarget)) {
			attractPosition = aimTarget ? aimTarget.transform.position : transform.position + new Vector3(0, 0, attractDistance);
			attractTime = itemTime;
		}
	}

	public void throwNormalGrenade() {
		if (useItem(GameSetting.GetInstance().weaponConfiguration.normalGrenade)) {
			explode(grenadeRadius, grenadeDamage, false);
		}
	}

	public void throwHighGrenade() {
		if (useItem(GameSetting.GetInstance().weaponConfiguration.highGrenade)) {
			explode(highGrenadeRadius, highGrenadeDamage, false);
		}
	}

	public void throwBurnGrenade() {
		if (useItem(GameSetting.GetInstance().weaponConfiguration.burnGrenade)) {
			explode(grenadeRadius, burnDamage, true);
		}
	}

	// The grenade lands at the aim, or on the nearest living zombie; it hits every living zombie
	// within radius (a burn grenade sets them burning for itemTime / 2 seconds).
	void explode(float radius, float damage, bool burn) {
		FSMZombieAI[] zombies = FSMZombieAI.liveZombies();
		Vector3 at;
		if (aimTarget) {
			at = aimTarget.transform.position;
		} else if (zombies.Length > 0) {
			FSMZombieAI nearest = zombies[0];
			foreach (FSMZombieAI z in zombies) {
				if (Vector3.Distance(z.transform.position, transform.position) < Vector3.Distance(nearest.transform.position, transform.position)) {
					nearest = z;
				}
			}
			at = nearest.transform.position;
		} else {
			return;
		}
		foreach (FSMZombieAI z in zombies) {
			if (Vector3.Distance(z.transform.position, at) <= radius) {
				if (burn) {
					z.Burn(damage, itemTime / 2);
				} else {
					z.OnBodyAttacked(damage);
				}
			}
		}
	}
}
