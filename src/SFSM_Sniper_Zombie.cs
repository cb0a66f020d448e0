// The kinds of mission story: what the HUD counts and what the player fights for.
public static class SFSM_Sniper_Zombie {
	// KILL: kill the waves (the HUD counts kills); TIME: kill them before the time runs out (the HUD counts down).
	public enum StoryType {
		KILL,
		TIME
	}

	// HEAD: plain zombies; Protect: the zombies go for someone the player protects (no health packs).
	public enum StoryEnemyType {
		HEAD,
		Protect
	}
}
