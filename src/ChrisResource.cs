// The seasonal event's collectibles.
public class ChrisResource {
	public int gingerbread;
	public int snow;
	public int tree;
	public int hat;

	public ChrisResource() {
	}

	public ChrisResource(int gingerbread, int snow, int tree, int hat) {
		this.gingerbread = gingerbread;
		this.snow = snow;
		this.tree = tree;
		this.hat = hat;
	}

	/// <summary>
	/// Adds field by field into a new object and leaves both operands unchanged: (1,2,0,3) +
	/// (0,1,4,1) gives (1,3,4,4), in gingerbread, snow, tree, hat order.
	/// </summary>
	public static ChrisResource operator +(ChrisResource a, ChrisResource b) {
		return new ChrisResource(a.gingerbread + b.gingerbread, a.snow + b.snow, a.tree + b.tree, a.hat + b.hat);
	}
}
