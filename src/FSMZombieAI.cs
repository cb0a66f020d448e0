using UnityEngine;

// A zombie (on each "Zombies/<kind>" prefab). It walks to the player (or to a thrown attract
// target), strikes when close, and dies at 0 HP, telling its story the kill and whether it was a
// head shot. Hits come as messages: OnHeadAttacked (from its ZombieHead), OnBodyAttacked, ApplyDamage.
// A zombie of a herd (ZombieGroupGenerator) wanders free for freeRate seconds first.
public class FSMZombieAI : MonoBehaviour {
	public delegate Vector3 FreeWalkPositionDelegate();
	public delegate void NotFreeStateDelegate(FSMZombieAI zombie);

	public StoryController mission;
	public Const.ZombieType type;
	public float hp = 100f;
	public float headDamageRate = 4f;
	public float speed = 1.5f;
	public float attackRange = 1.5f;
	public int damage = 10;
	public float attackInterval = 1.5f;
	public float corpseTime = 2f;

	public bool isLive = true;
	public bool isFree;
	public float freeRate;
	public FreeWalkPositionDelegate GetNextFreeWalkPositionDelegate;
	public NotFreeStateDelegate OnGetIntoNotFreeStateDelegate;

	PlayerPropsManager player;
	Vector3 freeWalkTarget;
	float nextAttackTime;
	float frozenTime;
	float burnTime;
	float burnDamage;

	void Start() {
		if (mission != null) {
			player = mission.player;
		}
		if (player == null) {
			GameObject o = GameObject.Find("!!!FPS Player Main");
			if (o != null) {
				player = o.GetComponent<PlayerPropsManager>();
			}
		}
		isFree = GetNextFreeWalkPositionDelegate != null && freeRate > 0;
		if (isFree) {
			freeWalkTarget = GetNextFreeWalkPositionDelegate();
		}
	}

	void Update() {
		if (!isLive) {
			return;
		}
		float dt = Time.deltaTime;
		if (burnTime > 0) {
			burnTime -= dt;
			hit(burnDamage * dt, false);
			if (!isLive) {
				return;
			}
		}
		if (frozenTime > 0) {
			frozenTime -= dt;
			return;
		}
		if (isFree) {
			freeRate -= dt;
			if (freeRate > 0) {
				if (walkTo(freeWalkTarget, speed * 0.5f, 0.2f)) {
					freeWalkTarget = GetNextFreeWalkPositionDelegate();
				}
				return;
			}
			leaveFreeState();
		}
		if (player == null) {
			return;
		}
		if (player.isAttracting) {
			walkTo(player.attractPosition, speed, attackRange);
			return;
		}
		if (walkTo(player.transform.position, speed, attackRange) && Time.time >= nextAttackTime) {
			nextAttackTime = Time.time + attackInterval;
			if (mission != null && mission.enemyType == SFSM_Sniper_Zombie.StoryEnemyType.Protect) {
				mission.OnProtectTargetHurt(damage);
			} else {
				player.OnZombieAttack(this);
			}
		}
	}

	// Moves on the ground toward target; true once within range of it.
	bool walkTo(Vector3 target, float walkSpeed, float range) {
		Vector3 to = target - transform.position;
		to.y = 0;
		float distance = to.magnitude;
		if (distance <= range) {
			return true;
		}
		float step = Mathf.Min(walkSpeed * Time.deltaTime, distance - range);
		transform.position = transform.position + to * (step / distance);
		return false;
	}

	void leaveFreeState() {
		if (!isFree) {
			return;
		}
		isFree = false;
		freeRate = 0;
		if (OnGetIntoNotFreeStateDelegate != null) {
			OnGetIntoNotFreeStateDelegate(this);
		}
	}

	public void OnHeadAttacked(float damage) {
		hit(damage * headDamageRate, true);
	}

	public void OnBodyAttacked(float damage) {
		hit(damage, false);
	}

	// The zombies of the scene (tagged "ZombieEnemy") that are still alive.
	public static FSMZombieAI[] liveZombies() {
		System.Collections.Generic.List<FSMZombieAI> list = new System.Collections.Generic.List<FSMZombieAI>();
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("ZombieEnemy")) {
			FSMZombieAI z = go.GetComponent<FSMZombieAI>();
			if (z != null && z.isLive) {
				list.Add(z);
			}
		}
		return list.ToArray();
	}

	// A shot that lands on the body itself.
	public void ApplyDamage(float damage) {
		hit(damage, false);
	}

	public void Freeze(float seconds) {
		frozenTime = seconds;
	}

	public void Burn(float damagePerSecond, float seconds) {
		burnDamage = damagePerSecond;
		burnTime = seconds;
	}

	void hit(float damage, bool isHead) {
		if (!isLive) {
			return;
		}
		hp -= damage;
		leaveFreeState();
		if (mission != null) {
			mission.SendMessage("OnZombieGotHit", SendMessageOptions.DontRequireReceiver);
		}
		if (hp <= 0) {
			isLive = false;
			if (mission != null) {
				mission.OnZombieKilled(this, isHead);
			}
			Destroy(gameObject, corpseTime);
		}
	}
}
