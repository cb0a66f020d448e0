// What a zombie reads of the world it walks in: how large the heads are drawn (head-largen item).
public interface IZombieEnvironment {
	float headLargenRate { get; }
}
