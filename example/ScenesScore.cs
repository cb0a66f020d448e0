/*
 * Builds the object tree of the scene named "Score". RegisterScore ties that name to BuildScore,
 * which makes a UI root, puts a ScoreController under it and fills the controller's fields with
 * new children: the time, kills and headshots counters, the XP bar, the rank and result sprites,
 * and a grid of reward slots made by ScoreParts. It then builds the level-up panel and the extra
 * mission reward panel as siblings of the controller under the same root, leaves both inactive and
 * stores both on the controller.
 */
using UnityEngine;
using static SceneParts;

// The score scene shown after a mission: ScoreController with its rows and reward slots, the
// level-up award panel and the extra mission reward panel. Blank art.
public static partial class Scenes {
	// No first-commit file names this scene; the mission's end loads it by this name with a
	// MissionReward in LevelController.transmitObject.
	public const string ScoreScene = "Score";

	static partial void RegisterScore() {
		Scene(ScoreScene, BuildScore);
	}

	static void BuildScore() {
		UIRoot root = new GameObject("UI Root").AddComponent<UIRoot>();
		ScoreController s = Add<ScoreController>("Score", root.transform);
		GameObject go = s.gameObject;
		s.root = root;
		Button("Background", go.transform, go, "OnClose");

		s.missionTimeGameObject = Node("MissionTime", go.transform);
		s.missionTime = ScoreParts.Counter(s.missionTimeGameObject.transform);
		s.killsGameObject = Node("Kills", go.transform);
		s.kills = ScoreParts.Counter(s.killsGameObject.transform);
		s.headshotsGameObject = Node("Headshots", go.transform);
		s.headshots = ScoreParts.Counter(s.headshotsGameObject.transform);
		// Only the kills and headshots labels get a fade tween, added disabled; the mission time
		// counter gets none.
		foreach (UILabel l in new[] { s.kills, s.headshots }) {
			l.gameObject.AddComponent<TweenAlpha>().enabled = false;
		}
		s.xpGameObject = Node("Xp", go.transform);
		s.xpBar = Add<UISlider>("XpBar", s.xpGameObject.transform);
		s.xpBar.gameObject.AddComponent<SlideBarValueAnimation>();
		s.levelSprite = Add<UILabel>("Level", s.xpGameObject.transform);

		// The rank keeps its ScoreRank component, is stored twice (as the sprite and as its
		// GameObject) and starts inactive.
		s.rankSprite = Add<UISprite>("Rank", go.transform);
		s.rankSprite.gameObject.AddComponent<ScoreRank>();
		s.rankGameObject = s.rankSprite.gameObject;
		s.rankGameObject.SetActive(false);
		s.missionSuccessOrFailSprite = Add<UISprite>("SuccessOrFail", go.transform);
		s.touchToContinueSprite = Node("TouchToContinue", go.transform, false);
		s.dividerObject = Node("Divider", go.transform, false);

		s.downObject = Node("Down", go.transform);
		s.slotGrid = Add<UIGrid>("Slots", s.downObject.transform);
		// Gold and cash pass true, so they get a counting label; the item and Chris slots pass
		// false and get a plain one.
		s.goldSlot = ScoreParts.Slot("Gold", s.slotGrid.transform, true);
		s.cashSlot = ScoreParts.Slot("Cash", s.slotGrid.transform, true);
		s.itemSlot = ScoreParts.Slot("Item", s.slotGrid.transform, false);
		s.chrisSlot = new ScoreSlotItem[4];
		// Four Chris slots, named Chris0 to Chris3, follow the others in the same grid, so the
		// grid holds seven slots.
		for (int i = 0; i < 4; i++) {
			s.chrisSlot[i] = ScoreParts.Slot("Chris" + i, s.slotGrid.transform, false);
		}
		s.gloveSignObject = Add<UISprite>("GloveSign", s.downObject.transform).gameObject;
		s.gloveSignObject.SetActive(false);

		// The level-up award panel; a row per award kind is copied from the LevelupItem prefab.
		LevelupController up = Add<LevelupController>("Levelup", root.transform);
		up.itemParent = Add<UIGrid>("Items", up.transform).transform;
		Button("Close", up.transform, up.gameObject, "OnClose");
		LevelupItemController item = new GameObject("LevelupItem").AddComponent<LevelupItemController>();
		item.itemSprite = Add<UISprite>("Icon", item.transform);
		item.itemSprite.gameObject.AddComponent<ScaleToFitBound>().bounds = new Vector2(100, 60);
		item.numLabel = Add<UILabel>("Num", item.transform);
		// The row is registered as a prefab under "Score/LevelupItem" and is also kept on the
		// panel as originalItem.
		Host.RegisterPrefab("Score/LevelupItem", item.gameObject);
		up.originalItem = item.gameObject;
		// The panel starts inactive and is handed to the score controller as
		// levelUpNotificationObject.
		up.gameObject.SetActive(false);
		s.levelUpNotificationObject = up.gameObject;

		// The extra mission reward panel: five face-down slots, the buy/get buttons and abandon.
		ExMissionRewardViewController ex = Add<ExMissionRewardViewController>("ExMissionReward", root.transform);
		ex.slots = new ExRewardSlot[5];
		for (int i = 0; i < ex.slots.Length; i++) {
			// Each slot keeps its index, 0 to 4, and a link back to the panel, with c1 set to its
			// "Open" child and c2 to its "Box" child.
			ExRewardSlot slot = Button("Slot" + i, ex.transform, null, "OnItemClick").AddComponent<ExRewardSlot>();
			slot.index = i;
			slot.exMissionRewardViewController = ex;
			slot.bg = slot.gameObject.AddComponent<UISprite>();
			slot.sprite = Add<UISprite>("Icon", slot.transform);
			slot.label = Add<UILabel>("Label", slot.transform);
			slot.c1 = Node("Open", slot.transform, false);
			slot.c2 = Node("Box", slot.transform);
			ex.slots[i] = slot;
		}
		ex.label = Add<UILabel>("Label", ex.transform);
		ex.label.gameObject.AddComponent<ExRewardWord>();
		ex.label.gameObject.SetActive(false);
		// The small and the big button both send OnGetAll to the panel, and both start inactive.
		ex.btn = Button("Btn", ex.transform, ex.gameObject, "OnGetAll");
		ex.bigbtn = Button("BigBtn", ex.transform, ex.gameObject, "OnGetAll");
		ex.btnLabel = Add<UILabel>("BuyWord", ex.btn.transform);
		// The BuyWord label's word component carries both captions, "Get all" and "Buy all".
		ExMissionRewardBtnWord word = ex.btnLabel.gameObject.AddComponent<ExMissionRewardBtnWord>();
		word.getword = "Get all";
		word.buyword = "Buy all";
		ex.btnLabel2 = Add<UILabel>("GetWord", ex.btn.transform);
		ex.btnLabel3 = Add<UILabel>("BigWord", ex.bigbtn.transform);
		ex.btn.SetActive(false);
		ex.bigbtn.SetActive(false);
		ex.timeLabel = Add<UILabel>("Time", ex.transform);
		// The abandon button is stored as abondObject and starts inactive, as does the whole
		// panel.
		ex.abondObject = Button("Abandon", ex.transform, ex.gameObject, "OnAbandon");
		ex.abondObject.SetActive(false);
		ex.gameObject.SetActive(false);
		s.exMissionRewardObject = ex.gameObject;
	}
}

// Blank-art parts for the score scene.
file static class ScoreParts {
	// A number label that counts up.
	public static UILabel Counter(Transform parent) {
		UILabel l = Add<UILabel>("Value", parent);
		l.gameObject.AddComponent<WordCountAnimation>();
		return l;
	}

	public static ScoreSlotItem Slot(string name, Transform grid, bool counts) {
		ScoreSlotItem slot = Add<ScoreSlotItem>(name, grid);
		slot.sprite = Add<UISprite>("Icon", slot.transform);
		// Both kinds of label are named "Value", so a slot's label child has the same name whether
		// it counts or not.
		slot.label = counts ? Counter(slot.transform) : Add<UILabel>("Value", slot.transform);
		return slot;
	}
}
