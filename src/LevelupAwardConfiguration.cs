// What each level-up grants: levelupAwards[L - 1] on leaving level L.
public class LevelupAwardConfiguration {
	public LevelupAward[] levelupAwards;

	public LevelupAwardConfiguration() {
		WeaponConfiguration c = GameSetting.GetInstance().weaponConfiguration;
		WeaponConfiguration.ShopItem[] items = { c.normalGrenade, c.healthRecover, c.highGrenade, c.timeFreeze, c.burnGrenade, c.headLargen, c.zombieAttractTarget };
		// One award for each level that can be left, levels 1 to MaxLevel - 1, so 29 entries.
		levelupAwards = new LevelupAward[PlayerConfiguration.MaxLevel - 1];
		for (int i = 0; i < levelupAwards.Length; i++) {
			LevelupAward award = new LevelupAward();
			// Items cycle through the seven, and each full cycle adds one to itemNum. Gold rises
			// by one every three levels. For example, i = 8 gives healthRecover, itemNum 3, gold 4
			// and cash 9000.
			award.item = items[i % items.Length];
			award.itemNum = 2 + i / items.Length;
			award.gold = 2 + i / 3;
			award.cash = 1000 * (i + 1);
			levelupAwards[i] = award;
		}
	}

	public class LevelupAward {
		public WeaponConfiguration.ShopItem item;
		public int itemNum;
		public int gold;
		public int cash;
	}
}
