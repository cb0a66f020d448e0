using UnityEngine;

// The score scene shown after a mission: ScoreController with its rows and reward slots, the
// level-up award panel and the extra mission reward panel. Blank art.
public static partial class Scenes {
	// No first-commit file names this scene; the mission's end loads it by this name with a
	// MissionReward in LevelController.transmitObject.
	public const string ScoreScene = "Score";

	static partial void RegisterScore() {
		Host.RegisterScene(ScoreScene, BuildScore);
	}

	static void BuildScore() {
		UIRoot root = new GameObject("UI Root").AddComponent<UIRoot>();
		ScoreController s = ScoreParts.Add<ScoreController>("Score", root.transform);
		GameObject go = s.gameObject;
		s.root = root;
		ScoreParts.Button("Background", go.transform, go, "OnClose");

		s.missionTimeGameObject = ScoreParts.Node("MissionTime", go.transform);
		s.missionTime = ScoreParts.Counter(s.missionTimeGameObject.transform);
		s.killsGameObject = ScoreParts.Node("Kills", go.transform);
		s.kills = ScoreParts.Counter(s.killsGameObject.transform);
		s.headshotsGameObject = ScoreParts.Node("Headshots", go.transform);
		s.headshots = ScoreParts.Counter(s.headshotsGameObject.transform);
		foreach (UILabel l in new[] { s.kills, s.headshots }) {
			l.gameObject.AddComponent<TweenAlpha>().enabled = false;
		}
		s.xpGameObject = ScoreParts.Node("Xp", go.transform);
		s.xpBar = ScoreParts.Add<UISlider>("XpBar", s.xpGameObject.transform);
		s.xpBar.gameObject.AddComponent<SlideBarValueAnimation>();
		s.levelSprite = ScoreParts.Add<UILabel>("Level", s.xpGameObject.transform);

		s.rankSprite = ScoreParts.Add<UISprite>("Rank", go.transform);
		s.rankSprite.gameObject.AddComponent<ScoreRank>();
		s.rankGameObject = s.rankSprite.gameObject;
		s.rankGameObject.SetActive(false);
		s.missionSuccessOrFailSprite = ScoreParts.Add<UISprite>("SuccessOrFail", go.transform);
		s.touchToContinueSprite = ScoreParts.Node("TouchToContinue", go.transform, false);
		s.dividerObject = ScoreParts.Node("Divider", go.transform, false);

		s.downObject = ScoreParts.Node("Down", go.transform);
		s.slotGrid = ScoreParts.Add<UIGrid>("Slots", s.downObject.transform);
		s.goldSlot = ScoreParts.Slot("Gold", s.slotGrid.transform, true);
		s.cashSlot = ScoreParts.Slot("Cash", s.slotGrid.transform, true);
		s.itemSlot = ScoreParts.Slot("Item", s.slotGrid.transform, false);
		s.chrisSlot = new ScoreSlotItem[4];
		for (int i = 0; i < 4; i++) {
			s.chrisSlot[i] = ScoreParts.Slot("Chris" + i, s.slotGrid.transform, false);
		}
		s.gloveSignObject = ScoreParts.Add<UISprite>("GloveSign", s.downObject.transform).gameObject;
		s.gloveSignObject.SetActive(false);

		// The level-up award panel; a row per award kind is copied from the LevelupItem prefab.
		LevelupController up = ScoreParts.Add<LevelupController>("Levelup", root.transform);
		up.itemParent = ScoreParts.Add<UIGrid>("Items", up.transform).transform;
		ScoreParts.Button("Close", up.transform, up.gameObject, "OnClose");
		LevelupItemController item = new GameObject("LevelupItem").AddComponent<LevelupItemController>();
		item.itemSprite = ScoreParts.Add<UISprite>("Icon", item.transform);
		item.itemSprite.gameObject.AddComponent<ScaleToFitBound>();
		item.numLabel = ScoreParts.Add<UILabel>("Num", item.transform);
		Host.RegisterPrefab("Score/LevelupItem", item.gameObject);
		up.originalItem = item.gameObject;
		up.gameObject.SetActive(false);
		s.levelUpNotificationObject = up.gameObject;

		// The extra mission reward panel: five face-down slots, the buy/get buttons and abandon.
		ExMissionRewardViewController ex = ScoreParts.Add<ExMissionRewardViewController>("ExMissionReward", root.transform);
		ex.slots = new ExRewardSlot[5];
		for (int i = 0; i < ex.slots.Length; i++) {
			ExRewardSlot slot = ScoreParts.Button("Slot" + i, ex.transform, null, "OnItemClick").AddComponent<ExRewardSlot>();
			slot.index = i;
			slot.exMissionRewardViewController = ex;
			slot.bg = slot.gameObject.AddComponent<UISprite>();
			slot.sprite = ScoreParts.Add<UISprite>("Icon", slot.transform);
			slot.label = ScoreParts.Add<UILabel>("Label", slot.transform);
			slot.c1 = ScoreParts.Node("Open", slot.transform, false);
			slot.c2 = ScoreParts.Node("Box", slot.transform);
			ex.slots[i] = slot;
		}
		ex.label = ScoreParts.Add<UILabel>("Label", ex.transform);
		ex.label.gameObject.AddComponent<ExRewardWord>();
		ex.label.gameObject.SetActive(false);
		ex.btn = ScoreParts.Button("Btn", ex.transform, ex.gameObject, "OnGetAll");
		ex.bigbtn = ScoreParts.Button("BigBtn", ex.transform, ex.gameObject, "OnGetAll");
		ex.btnLabel = ScoreParts.Add<UILabel>("BuyWord", ex.btn.transform);
		ExMissionRewardBtnWord word = ex.btnLabel.gameObject.AddComponent<ExMissionRewardBtnWord>();
		word.getword = "Get all";
		word.buyword = "Buy all";
		ex.btnLabel2 = ScoreParts.Add<UILabel>("GetWord", ex.btn.transform);
		ex.btnLabel3 = ScoreParts.Add<UILabel>("BigWord", ex.bigbtn.transform);
		ex.btn.SetActive(false);
		ex.bigbtn.SetActive(false);
		ex.timeLabel = ScoreParts.Add<UILabel>("Time", ex.transform);
		ex.abondObject = ScoreParts.Button("Abandon", ex.transform, ex.gameObject, "OnAbandon");
		ex.abondObject.SetActive(false);
		ex.gameObject.SetActive(false);
		s.exMissionRewardObject = ex.gameObject;
	}
}

// Blank-art parts for the score scene.
file static class ScoreParts {
	public static GameObject Node(string name, Transform parent, bool active = true) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(string name, Transform parent) where T : Component {
		return Node(name, parent).AddComponent<T>();
	}

	// A tap sends `function` to target (to the button itself when target is null).
	public static GameObject Button(string name, Transform parent, GameObject target, string function) {
		UIButtonMessage b = Add<UIButtonMessage>(name, parent);
		b.target = target;
		b.functionName = function;
		return b.gameObject;
	}

	// A number label that counts up.
	public static UILabel Counter(Transform parent) {
		UILabel l = Add<UILabel>("Value", parent);
		l.gameObject.AddComponent<WordCountAnimation>();
		return l;
	}

	public static ScoreSlotItem Slot(string name, Transform grid, bool counts) {
		ScoreSlotItem slot = Add<ScoreSlotItem>(name, grid);
		slot.sprite = Add<UISprite>("Icon", slot.transform);
		slot.label = counts ? Counter(slot.transform) : Add<UILabel>("Value", slot.transform);
		return slot;
	}
}
