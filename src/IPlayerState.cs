// What the HUD reads of the player (campaign player or endless controller).
public interface IPlayerState {
	int getHp();
}
