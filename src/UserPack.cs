// What the player owns: items with their count, weapons with their level and clips.
public class UserPack {
	public PackItem[] pack;

	public class PackItem {
		public string id;
		public int num;
		public int level;

		public PackItem() {
		}

		public PackItem(string id, int num, int level) {
			this.id = id;
			this.num = num;
			this.level = level;
		}
	}
}
