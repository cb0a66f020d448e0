/*
 * Builds the FirstLoad, GamePanel, loading and profile scenes out of blank nodes, and registers
 * each through Scene so that it also gets its SomeCallBacks receiver. BuildGamePanel makes the map
 * with a GameEntry on PanelLogic and hands it every button, sign and popup it uses. Some popups
 * are prefabs registered as GamePanel/<name>, which GameEntry copies. Others are hidden dialogs
 * under Popups that are shown in place. MapParts supplies the repeated pieces: row buttons, prefab
 * registration, popups whose buttons are named after the functions they send, and the top bar.
 */
using UnityEngine;
using static SceneParts;

// The map's scenes: FirstLoad (the start), GamePanel (the mission map with its popups), the
// loading scene between scenes, and the profile screen. Blank art.
public static partial class Scenes {
	static partial void RegisterMap() {
		Scene("FirstLoad", BuildFirstLoad);
		Scene("GamePanel", BuildGamePanel);
		// The loading scene is registered under the name LevelController.LoadingScene holds, so
		// LevelController's loads reach it.
		Scene(LevelController.LoadingScene, BuildLoading);
		Scene("profile", BuildProfile);
	}

	static void BuildFirstLoad() {
		GameObject go = new GameObject("FirstLoad");
		go.AddComponent<FirstLoadSceneCtr>();
		// The dots start hidden; the animation shows them one by one within the second the scene is held.
		FirstLoadPointAnimation dots = Fill(go.AddComponent<FirstLoadPointAnimation>(), 3);
		dots.pointAnimationDuration = 1;
		foreach (UISprite dot in dots.loadingPoint) {
			dot.gameObject.SetActive(false);
		}
	}

	// The loading image fitted to the screen and the part at its bottom; it goes on to the scene
	// LevelController was asked for.
	static void BuildLoading() {
		UIRoot root = Add<UIRoot>("Loading");
		// The image is sized against a 1024 by 768 reference within the root, and Bottom is
		// anchored to the image.
		LoadingImageScaler image = Add<LoadingImageScaler>("Image", root.transform);
		image.root = root;
		image.bounds = new Vector2(1024, 768);
		Add<LoadingFixDownPosition>("Bottom", root.transform).anchor = image.transform;
		// Called last, once the image and bottom part exist.
		LevelController.GetInstance().continueAfterLoading();
	}

	static void BuildProfile() {
		Transform root = new GameObject("UI Root").AddComponent<UIRoot>().transform;
		TopBarLogic top = MapParts.TopBar(root);
		// The top bar's Back button sends OnBack to the top bar itself.
		top.backBtn = Button("Back", top.transform, top.gameObject, "OnBack");
		// Named "Profile" so that Program's Show finds it and prints it with Describe; Fill gives
		// its empty label and object fields blank children.
		Fill(Add<ProfileManager>("Profile", root));
	}

	static void BuildGamePanel() {
		Transform root = new GameObject("UI Root").transform;
		GameEntry e = Add<GameEntry>("PanelLogic", root);
		e.root = root.gameObject.AddComponent<UIRoot>();
		// The root has a manual height of 480; FixMapScale gets this root.
		e.root.manualHeight = 480;
		Transform map = Node("Map", root).transform;
		map.gameObject.AddComponent<FixMapScale>().root = e.root;
		// Program's Show lists the active children of Popups; GameEntry puts mission info and
		// special-offer popups here too.
		Transform popups = Node("Popups", root).transform;
		// The draggable map panel with the map image; the mission buttons follow it.
		UIPanel mapPanel = Add<UIPanel>("MapPanel", map);
		mapPanel.gameObject.AddComponent<SprintDraggablePanel>();
		FixMapPanelClip clip = mapPanel.gameObject.AddComponent<FixMapPanelClip>();
		clip.map = Node("MapImage", mapPanel.transform);
		// The map image carries the map's 1136 by 640 size in its scale.
		clip.map.transform.localScale = new Vector3(1136, 640, 1);
		e.mapButtonPanel = Node("MapButtons", map).transform;
		// MapButtons follows the draggable panel; Program's Show lists its children as map
		// buttons.
		e.mapButtonPanel.gameObject.AddComponent<MapButtonPanelPosition>().followTarget = mapPanel.transform;
		e.missionInfoParent = e.specialOffParent = popups;

		// The fixed map buttons sit in a row below the area where mission buttons are placed.
		e.spinnerBtn = MapParts.RowButton("Spinner", map, e.gameObject, "OnSpinner", -400);
		e.bankBtn = MapParts.RowButton("Bank", map, e.gameObject, "OnPushToBankMap", -240);
		e.tvBtn = MapParts.RowButton("TV", map, e.gameObject, "OnFreeGold", -80);
		e.goldenBarBtn = MapParts.RowButton("GoldenBar", map, e.gameObject, "OnPushToBank", 80);
		e.chrisObject = MapParts.RowButton("Chris", map, e.gameObject, "OnPushToChris", 240);
		// A one-element array holding the sign under the Chris button.
		e.chrisSigns = new[] { Node("ChrisSign", e.chrisObject.transform) };
		GameObject endless = MapParts.RowButton("Endless", map, e.gameObject, "OnEndlessSniper", 400);
		e.goldenBarBtn.AddComponent<GoldenBarRotation>();
		e.bankBtn.AddComponent<MapBankRotation>();
		e.specialOffBtn = Button("SpecialOff", map, e.gameObject, "OnSpecialOff");
		e.dailyTaskBtn = Button("DailyTasks", map, e.gameObject, "OnDailyTasks");
		// The tweens are present but disabled, so they do not run until the code enables them.
		MapParts.Off(e.dailyTaskBtn.AddComponent<TweenScale>());
		e.onlineRewardBtn = Button("OnlineRewards", map, e.gameObject, "OnOnlineRewards");
		MapParts.Off(e.onlineRewardBtn.AddComponent<TweenRotation>());
		e.newSprite = Add<UISprite>("NewWeaponSign", map);
		Fill(Add<CNWeaponRecommendBtn>("CNWeaponRecommendBtn", map)).gameEntry = e;
		GameObject[] right = {
			e.specialOffBtn, e.dailyTaskBtn, e.onlineRewardBtn,
			Add<BigPackBtnViewController>("BigPackBtn", map).gameObject, Add<CNOneMaoRecommendBtn>("OneMaoBtn", map).gameObject
		};
		// The right-side buttons stack below the top bar, the hidden ones leaving no gap.
		GamePanelRightGrid grid = Add<GamePanelRightGrid>("RightGrid", map);
		grid.startY = -140;
		grid.height = 70;
		// Each cell's index is its place in right: SpecialOff 0, DailyTasks 1, OnlineRewards 2,
		// BigPackBtn 3, OneMaoBtn 4.
		grid.cellList = new GamePanelRightGridCell[right.Length];
		for (int i = 0; i < right.Length; i++) {
			grid.cellList[i] = right[i].AddComponent<GamePanelRightGridCell>();
			grid.cellList[i].index = i;
		}
		// The sign is made before the Spinner is hidden, so it stays hidden with it.
		e.spinnerNewSignObject = Node("SpinnerNewSign", e.spinnerBtn.transform);
		e.spinnerBtn.SetActive(false);
		foreach (string name in new[] { "clickMask", "fromFirstLoadObject", "vungleButton", "vungleGold", "vungleGoldFlyObject", "vungleGoldWord" }) {
			// Set by reflection as hidden nodes under Map. Each name must be a public GameEntry
			// field that takes a GameObject; otherwise GetField or SetValue fails and the build
			// stops.
			typeof(GameEntry).GetField(name).SetValue(e, Node(name, map, false));
		}

		e.topBarLogic = MapParts.TopBar(root);
		// The top bar's popup parent is the same Popups node the dialogs below are placed under.
		e.topBarLogic.popupParents = new[] { popups };
		e.topBarGoldObject = e.topBarLogic.goldLabel.gameObject;
		e.topBarCashObject = e.topBarLogic.cashLabel.gameObject;
		// loadingObject was made by Fill inside TopBar and hidden there; it now also gets a filled
		// GamePanelUILoading.
		Fill(e.topBarLogic.loadingObject.AddComponent<GamePanelUILoading>());
		// Fill creates chrisHint, which starts hidden.
		Fill(Add<PlayerTutorialsController>("PlayerTutorials", root)).chrisHint.SetActive(false);

		// Mission buttons and the debug list.
		e.killAllMapButton = MapButton("killAll");
		e.protectMapButton = MapButton("protect");
		e.bossMapButton = MapButton("boss");
		e.timeLimitMapButton = MapButton("timeLimit");
		// No parent, so it stays out of the scene. A tap sends OnStartStory, and it becomes
		// GameEntry's mapButton prefab.
		DebugMapButton debug = Add<DebugMapButton>("DebugMapButton", null);
		debug.functionName = "OnStartStory";
		Add<UILabel>("Label", debug.transform);
		e.mapButton = MapParts.Prefab(debug.gameObject);
		// The debug list starts hidden, with a UIGrid as its button panel.
		e.debugMissionGameObject = Node("DebugMissions", root, false);
		e.debugMapButtonPanel = Add<UIGrid>("Grid", e.debugMissionGameObject.transform).transform;

		// The popups GameEntry copies (prefabs) ...
		GameObject luckOfMoney = MapParts.Popup<LuckOfMoneyController>("OnConfirm").gameObject;
		// The same LuckOfMoney prefab is handed to the double-daily-reward dialog below.
		e.luckOfMoneyGameObject = luckOfMoney;
		e.missionInfoObject = MapParts.Popup<MissionInfoController>("OnStart", "OnGotoRecomendWeapon").gameObject;
		e.specialOffObject = MapParts.Popup<SpecialOffPopupController>("OnBuy").gameObject;
		DailyTaskViewController tasks = MapParts.Popup<DailyTaskViewController>("OnReward");
		tasks.cellParent.gameObject.AddComponent<UIGrid>();
		DailyTaskCell cell = Add<DailyTaskCell>("DailyTaskCell", null);
		// Fill creates the cell's btn object; its button sends Collect to the cell itself.
		Fill(cell).btn.AddComponent<UIButtonMessage>().target = cell.gameObject;
		cell.btn.GetComponent<UIButtonMessage>().functionName = "Collect";
		// cell is among Fill's handed-over names, so Popup left it empty and it is set here.
		tasks.cell = MapParts.Prefab(cell.gameObject);
		e.dailyTaskObject = tasks.gameObject;
		e.onlineRewardObject = MapParts.Popup<OnlineRewardsViewController>("OnCollect").gameObject;
		e.failRecommendObject = MapParts.Popup<FailRecommendViewController>("OnConfirm").gameObject;
		e.endlessSniperMissionGameObject = MapParts.Popup<EndlessSniperMissionViewController>().gameObject;
		// GameEntry keeps mission buttons away from the endless popup's place: the Endless button's.
		e.endlessSniperMissionGameObject.transform.localPosition = endless.transform.localPosition;
		e.cnWeaponRecommendPopupGameObject = MapParts.Popup<CNWeaponRecommendViewController>("OnBuy").gameObject;
		BigPackViewController bigPack = MapParts.Popup<BigPackViewController>("OnBuy");
		// The price is given as the string "20".
		Add<BuyGetLongController>("BuyGetLong", bigPack.transform).money = "20";
		// Find gets the BuyGetLong child just added, which also needs a label.
		bigPack.transform.Find("BuyGetLong").gameObject.AddComponent<UILabel>();
		e.bigPackPopupGameObject = bigPack.gameObject;
		OneMaoPackViewController oneMao = MapParts.Popup<OneMaoPackViewController>("OnBuy");
		Add<UILabel>("BuyGetShort", oneMao.transform).gameObject.AddComponent<BuyGetShortController>();
		e.oneMaoPopupGameObject = oneMao.gameObject;

		// ... and those shown in place.
		e.newWeaponNotification = MapParts.Dialog<NewWeaponNotification>(popups, "OnBuy");
		e.ratePopupObject = MapParts.Dialog<RateController>(popups, "OnRate").gameObject;
		e.mm201501Pack = MapParts.Dialog<MM201501PackViewController>(popups, "OnBuy").gameObject;
		e.akFailRecommend = MapParts.Dialog<AkFailRecommendViewController>(popups, "OnBuy").gameObject;
		e.v53UpdateCompensatic = Node("V53UpdateCompensatic", popups, false);
		e.v90UpdateCompensatic = Node("V90UpdateCompensatic", popups, false);
		DailyRewardViewController daily = MapParts.Dialog<DailyRewardViewController>(popups, "OnGet", "OnDoubleGet");
		// A child of the daily reward dialog, so it can be on screen only while that dialog is
		// shown.
		BuyDoubleDailyRewardNotifyViewController buyDouble = MapParts.Dialog<BuyDoubleDailyRewardNotifyViewController>(daily.transform, "OnConfirm");
		// luckOfMoneyGameObject and buyDoubleDailyRewardObject are handed-over names that Fill
		// skips, so both are set by hand.
		buyDouble.luckOfMoneyGameObject = luckOfMoney;
		daily.buyDoubleDailyRewardObject = buyDouble.gameObject;
		e.dailyRewardObject = daily.gameObject;
		PanelSettingController setting = MapParts.Dialog<PanelSettingController>(popups, "OnMore", "OnAbout");
		// Fill made a blank moreGameBtn. It is destroyed at once and replaced by the OnMore button
		// from Dialog, so the field holds the button that sends OnMore.
		Object.DestroyImmediate(setting.moreGameBtn);
		setting.moreGameBtn = setting.transform.Find("OnMore").gameObject;
		// A tap on either switch sends its new state to the settings controller.
		setting.soundSwitch = Switch("Sound", setting, "OnUpdateSound");
		setting.musicSwitch = Switch("Music", setting, "OnUpdateMusic");
	}

	// A mission button prefab of one type; a tap shows the mission's info.
	static GameObject MapButton(string type) {
		// No parent: the prefab stays out of the scene tree.
		MapButton b = Add<MapButton>("MapButton_" + type, null);
		b.functionName = "OnShowMissionInfo";
		b.colorChangerSprie = Add<UISprite>("Color", b.transform);
		// Registered as GamePanel/MapButton_<type>.
		return MapParts.Prefab(b.gameObject);
	}
}

// Blank-art parts for the map's builders.
file static class MapParts {
	public static void Off(Behaviour b) {
		b.enabled = false;
	}

	// One of the fixed map buttons, at x in their row (GameEntry keeps mission buttons away from it).
	public static GameObject RowButton(string name, Transform map, GameObject target, string functionName, float x) {
		// Every row button shares y = -280.
		GameObject b = Button(name, map, target, functionName);
		b.transform.localPosition = new Vector3(x, -280, 0);
		return b;
	}

	public static GameObject Prefab(GameObject go) {
		// Prefabs are registered under "GamePanel/" plus the object's name.
		Host.RegisterPrefab("GamePanel/" + go.name, go);
		return go;
	}

	// A popup prefab with a close button and buttons for its other functions (named after them).
	public static T Popup<T>(params string[] functions) where T : MonoBehaviour {
		// Named after its type and left without a parent, so it exists only as a prefab.
		T c = Add<T>(typeof(T).Name, null);
		Buttons(c, functions);
		Prefab(c.gameObject);
		return c;
	}

	// A popup waiting hidden in the scene.
	public static T Dialog<T>(Transform parent, params string[] functions) where T : MonoBehaviour {
		// Created inactive, so the component's start waits until something shows the dialog, such
		// as the show command.
		GameObject go = Node(typeof(T).Name, parent, false);
		T c = go.AddComponent<T>();
		Buttons(c, functions);
		return c;
	}

	static void Buttons(MonoBehaviour c, string[] functions) {
		// Fill runs before the buttons are added, so it gives blanks only to the popup's own empty
		// fields. Each button is named after the function it sends, and Describe lists those
		// names.
		Fill(c);
		Button("OnClose", c.transform, c.gameObject, "OnClose");
		foreach (string f in functions) {
			Button(f, c.transform, c.gameObject, f);
		}
	}

	public static TopBarLogic TopBar(Transform root) {
		TopBarLogic top = Fill(Add<TopBarLogic>("Top", root));
		// The loading object starts hidden, and the gold and cash tweens start disabled.
		top.loadingObject.SetActive(false);
		Off(top.goldLabel.gameObject.AddComponent<TweenScale>());
		Off(top.cashLabel.gameObject.AddComponent<TweenScale>());
		return top;
	}
}
