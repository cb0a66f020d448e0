// Constants shared by the mission scripts.
public static class Const {
	// The zombie kinds; each one is the prefab "Zombies/<kind>" in Resources.
	public enum ZombieType {
		Walker,
		Runner,
		Fat,
		Dog,
		Claw,
		Boss
	}
}
