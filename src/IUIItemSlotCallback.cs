// Receiver of the in-mission item slots.
public interface IUIItemSlotCallback {
	SFSM_Sniper_Zombie.StoryEnemyType enemyType { get; }
	void OnUserItem(WeaponConfiguration.ShopItem item);
	void OnItemLack(WeaponConfiguration.ShopItem item);
}
