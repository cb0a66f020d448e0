using UnityEngine;

// The endless-sniper mode's player state (object named EndlessSniperController): what the shared
// HUD pieces and zombie heads read when there is no campaign player.
public class EndlessSniperController : MonoBehaviour, IPlayerState, IZombieEnvironment {
	public int hp = 100;
	public float largenRate = 1f;
	public bool showLuckAmmo;

	public int getHp() {
		return hp;
	}

	public float headLargenRate {
		get {
			return largenRate;
		}
	}
}
