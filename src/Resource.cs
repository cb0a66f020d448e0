// Gold and cash amounts: the player's money, prices and rewards.
public struct Resource {
	public int gold;
	public int cash;

	public Resource(int gold, int cash) {
		this.gold = gold;
		this.cash = cash;
	}

	public static Resource operator +(Resource a, Resource b) {
		return new Resource(a.gold + b.gold, a.cash + b.cash);
	}

	public static Resource operator -(Resource a, Resource b) {
		return new Resource(a.gold - b.gold, a.cash - b.cash);
	}

	// Scales both amounts and drops the fraction, e.g. 100 * 1.5 = 150.
	public static Resource operator *(Resource r, double rate) {
		return new Resource((int)(r.gold * rate), (int)(r.cash * rate));
	}

	// Enough of both currencies.
	public static bool operator >=(Resource a, Resource b) {
		return a.gold >= b.gold && a.cash >= b.cash;
	}

	public static bool operator <=(Resource a, Resource b) {
		return a.gold <= b.gold && a.cash <= b.cash;
	}
}
