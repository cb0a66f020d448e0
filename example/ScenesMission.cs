/*
 * Builds every mission scene with one builder, registered under each distinct scen name of the
 * static mission list. The mission is LevelController.nextMission or, when that is null, the first
 * one. Its place in the list picks the zombie kinds, the tutorial waves and the aim helper.
 * BuildMission makes the player, the SnipUI HUD linked both ways with it, and the Story object.
 * BuildWaves then fills the story's events, kill goal and new-kind notices. Templates go through
 * Prefab, which makes each one once under a Resources path and loads it on later builds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static SceneParts;

// The mission scenes: one builder serves every mission scene name (`scen`). It builds the player,
// the HUD with its widgets, the story with the waves of LevelController.nextMission, and the
// zombie prefabs ("Zombies/<kind>"). Blank art.
public static partial class Scenes {
	static partial void RegisterMission() {
		HashSet<string> names = new HashSet<string>();
		// A fresh StaticMissionContent is made just to read the scene names. The set drops
		// repeats, so a scene shared by several missions is registered once.
		foreach (StaticMissionContent.Mission m in new StaticMissionContent(null).missions) {
			names.Add(m.scen);
		}
		foreach (string name in names) {
			Scene(name, BuildMission);
		}
	}

	// A template kept out of the scene (Resources path), made once and reused by later builds.
	static GameObject Prefab(string path, Func<GameObject> make) {
		// After the first build the template is found here and make is not called again, so
		// changes to a make function apply only on the first build.
		GameObject p = Resources.Load(path, typeof(GameObject)) as GameObject;
		if (p == null) {
			p = make();
			Host.RegisterPrefab(path, p);
		}
		return p;
	}

	// Zombie kinds: HP, speed (units/s), damage per blow.
	static readonly Dictionary<Const.ZombieType, float[]> zombieStats = new Dictionary<Const.ZombieType, float[]> {
		{ Const.ZombieType.Walker, new float[] { 150, 1.2f, 10 } },
		{ Const.ZombieType.Runner, new float[] { 120, 2.5f, 8 } },
		{ Const.ZombieType.Fat, new float[] { 400, 0.8f, 20 } },
		{ Const.ZombieType.Dog, new float[] { 80, 3.5f, 6 } },
		{ Const.ZombieType.Claw, new float[] { 200, 1.5f, 15 } },
		{ Const.ZombieType.Boss, new float[] { 1500, 0.8f, 30 } },
	};

	static void RegisterZombies() {
		foreach (KeyValuePair<Const.ZombieType, float[]> kind in zombieStats) {
			// Each pass captures its own kind, so each prefab gets its own type and stats, e.g.
			// Zombies/Fat with 400 HP.
			Prefab("Zombies/" + kind.Key, () => {
				GameObject z = new GameObject(kind.Key.ToString());
				z.tag = "ZombieEnemy";
				FSMZombieAI ai = z.AddComponent<FSMZombieAI>();
				ai.type = kind.Key;
				ai.hp = kind.Value[0];
				ai.speed = kind.Value[1];
				// Damage is stored as an int, and the cast drops any fraction.
				ai.damage = (int)kind.Value[2];
				// The head child points back to its zombie; Program's "head" command aims at this
				// child.
				Add<ZombieHead>("Head", z.transform).zombieAI = z;
				return z;
			});
		}
	}

	// The kinds a mission brings, by its place in the list: new kinds join every 4 missions.
	static List<Const.ZombieType> MissionKinds(int index) {
		List<Const.ZombieType> kinds = new List<Const.ZombieType> { Const.ZombieType.Walker };
		Const.ZombieType[] later = { Const.ZombieType.Runner, Const.ZombieType.Dog, Const.ZombieType.Fat, Const.ZombieType.Claw };
		// The loop stops at the first threshold not reached. Index 0–3 gives Walker; 4 adds
		// Runner, 8 adds Dog, 12 adds Fat, 16 and later add Claw.
		for (int i = 0; i < later.Length && index >= 4 * (i + 1); i++) {
			kinds.Add(later[i]);
		}
		return kinds;
	}

	static void BuildMission() {
		GameSetting setting = GameSetting.GetInstance();
		StaticMissionContent.Mission[] missions = setting.staticMissionContent.missions;
		StaticMissionContent.Mission mission = LevelController.nextMission ?? missions[0];
		// A mission not found in the list gives IndexOf -1, which Math.Max turns into 0, so it is
		// built like the first mission.
		int index = Math.Max(0, Array.IndexOf(missions, mission));
		// The zombie prefabs must exist before BuildWaves loads them from Resources.
		RegisterZombies();

		GameObject playerObject = Node("!!!FPS Player Main", null);
		playerObject.tag = "Player";
		PlayerPropsManager player = playerObject.AddComponent<PlayerPropsManager>();
		player.headShootSource = playerObject.AddComponent<AudioSource>();
		player.musicSource = Add<AudioSource>("Music", playerObject.transform);

		Transform root = Add<UIRoot>("UI Root", null).transform;
		Add<UICamera>("Camera", root);
		GameObject hud = Node("SnipUI", root);
		// The HUD and the player hold each other, and item messages go to the player object.
		SnipUIManager ui = hud.AddComponent<SnipUIManager>();
		player.snipUIManager = ui;
		ui.playerPropsManager = player;
		ui.itemMessageReciever = playerObject;
		HurtFadeController hurt = hud.AddComponent<HurtFadeController>();
		hurt.hurtFadeSprites = new UISprite[] { Add<UISprite>("HurtFade", hud.transform) };
		hurt.hurtFadeSprites[0].alpha = 0;
		ui.hurtFadeController = hurt;

		Transform controls = Node("Controls", hud.transform).transform;
		GameObject fire = Button("Fire", controls, hud, "OnStartFire");
		// Fire carries two button messages: pressing sends OnStartFire and releasing sends
		// OnStopFire, as Program's fire command does with one frame between.
		UIButtonMessage stop = fire.AddComponent<UIButtonMessage>();
		stop.target = hud;
		stop.functionName = "OnStopFire";
		stop.trigger = UIButtonMessage.Trigger.OnRelease;
		fire.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
		GameObject aim = Button("Aim", controls, hud, "OnAim");
		GameObject reload = Button("Reload", controls, hud, "OnReload");
		ui.switchBtn = Button("Switch", controls, hud, "OnSwipWeapon");
		ui.grenadeBtnObject = Button("Grenade", controls, hud, "throwNormalGrenade");
		ui.grenadeSprite = ui.grenadeBtnObject.AddComponent<UISprite>();
		ui.grenadeNumLabel = Add<UILabel>("GrenadeNum", controls);
		Button("Pause", controls, hud, "OnPause");
		Button("BuyAmmo", controls, hud, "OnBuyAmmo");
		LeftRightUIController sides = hud.AddComponent<LeftRightUIController>();
		sides.aimBtn = aim.AddComponent<UICalcExpression>();
		sides.fireBtn = fire.AddComponent<UICalcExpression>();
		sides.generadeBtn = ui.grenadeBtnObject.AddComponent<UICalcExpression>();
		sides.generadeLabel = ui.grenadeNumLabel.gameObject.AddComponent<UICalcExpression>();
		sides.reloadBtn = reload.AddComponent<UICalcExpression>();
		sides.switchBtn = ui.switchBtn.AddComponent<UICalcExpression>();
		Transform items = Node("Items", controls).transform;
		sides.itemAnchor = items.gameObject.AddComponent<UICalcExpression>();
		// One slot per configured item slot. Slot buttons have no target, so OnItemClick goes to
		// the slot's own object.
		ui.itemSlots = new SnipUIItemSlot[setting.playerConfiguration.itemSlots.Length];
		for (int i = 0; i < ui.itemSlots.Length; i++) {
			GameObject slot = Button("Slot" + i, items, null, "OnItemClick");
			ui.itemSlots[i] = slot.AddComponent<SnipUIItemSlot>();
			ui.itemSlots[i].sprite = slot.AddComponent<UISprite>();
			ui.itemSlots[i].label = Add<UILabel>("Num", slot.transform);
		}

		ui.healthGameObject = Node("Health", hud.transform);
		ui.healthSlider = ui.healthGameObject.AddComponent<UISlider>();
		ui.proofGameObject = Node("Proof", hud.transform);
		ui.proofSlider = ui.proofGameObject.AddComponent<UISlider>();
		ui.killAllOrProtectSprite = Add<UISprite>("KillAllOrProtect", hud.transform);
		ui.killNumObject = Node("KillNum", hud.transform);
		ui.killNumLabel = Add<UILabel>("Label", ui.killNumObject.transform);
		ui.missionTimeObject = Node("MissionTime", hud.transform);
		ui.missionTimeLabel = Add<UILabel>("Label", ui.missionTimeObject.transform);
		ui.redNumFont = Add<UIFont>("RedFont", hud.transform);
		ui.weapinSprite = Add<UISprite>("Weapon", hud.transform);
		ui.ammoObject = Node("Ammo", hud.transform);
		ui.ammoLabel = Add<UILabel>("AmmoLabel", ui.ammoObject.transform);
		ui.ammo2Label = Add<UILabel>("Ammo2Label", ui.ammoObject.transform);
		ui.ammoBg = Add<UISprite>("AmmoBg", ui.ammoObject.transform);
		ui.hasGoldenClipSign = Add<UILabel>("GoldenClip", ui.ammoObject.transform);
		SnipUIAmmoShake shake = ui.ammoBg.gameObject.AddComponent<SnipUIAmmoShake>();
		shake.widget = ui.ammoBg;
		shake.snipUIManager = ui;
		ui.luckOfAmmoNotify = Node("LuckOfAmmoNotify", hud.transform, false);
		ui.switchWeaponHelperLeft = Node("SwitchHelperLeft", hud.transform, false);
		ui.switchWeaponHelperRight = Node("SwitchHelperRight", hud.transform, false);
		ui.aimWeaponHelperLeft = Node("AimHelperLeft", hud.transform, false);
		ui.aimWeaponHelperRight = Node("AimHelperRight", hud.transform, false);
		ui.zombieAttractHelper = Node("ZombieAttractHelper", hud.transform, false);
		ui.successSignObject = Node("SuccessSign", hud.transform, false);
		ui.failedSignObject = Node("FailedSign", hud.transform, false);
		// The objects listed in hideUIs are the control row and the ammo display.
		ui.hideUIs = new GameObject[] { controls.gameObject, ui.ammoObject };
		ui.crossHairManager = Add<CrossHairManager>("CrossHair", hud.transform);
		// The aim helper is on only for the first mission in the list.
		ui.showAimHelper = index == 0;

		ui.warningObjectParent = Node("Warnings", hud.transform).transform;
		ui.warningObject = Prefab("Mission/Warning", () => {
			MissionWarningWord warning = Add<MissionWarningWord>("Warning", null);
			warning.label = Add<UILabel>("Label", warning.transform);
			warning.warningSprite = warning.gameObject.AddComponent<UISprite>();
			return warning.gameObject;
		});

		ui.hurtDirectorController = Add<HurtDirectorController>("HurtDirector", hud.transform);
		ui.hurtDirectorController.sprite = ui.hurtDirectorController.gameObject.AddComponent<UISprite>();
		ui.hurtDirectorController.sprite.alpha = 0;
		ui.hurtDirectorController.maxAlpha = 1;
		ui.hurtDirectorController.upAlphaSpeed = 4;
		ui.hurtDirectorController.downAlphaSpeed = -2;
		ui.hurtDirectorController.angelSpeed = 10;
		ui.dogBitController = Add<DogBitController>("DogBit", hud.transform);
		ui.dogBitController.sprite = Add<UISprite>("Bite", ui.dogBitController.transform);
		ui.dogBitController.sprite.alpha = 0;
		ui.dogBitController.speed = 1;
		ui.clawController = Add<ClawController>("Claw", hud.transform);
		ui.clawController.leftClaw = Add<UISprite>("Left", ui.clawController.transform);
		ui.clawController.rightClaw = Add<UISprite>("Right", ui.clawController.transform);
		ui.clawController.leftClaw.alpha = ui.clawController.rightClaw.alpha = 0;

		ui.headShotUIController = Add<HeadShotUIController>("HeadShot", hud.transform);
		ui.headShotUIController.headshot = Node("Sign", ui.headShotUIController.transform, false);
		ui.headShotUIController.word = Node("Word", ui.headShotUIController.transform, false);
		// The head-shot and kill-streak gold start hidden inside the HUD, while the FlyGold
		// template below is made active.
		ui.headShotUIController.gold = FlyingGold("Gold", ui.headShotUIController.transform, false);
		ui.killStreakUIController = Add<KillStreakUIController>("KillStreak", hud.transform);
		ui.killStreakUIController.num = Node("Num", ui.killStreakUIController.transform, false);
		Add<UILabel>("Label", ui.killStreakUIController.num.transform);
		ui.killStreakUIController.word = Node("Word", ui.killStreakUIController.transform, false);
		ui.killStreakUIController.gold = FlyingGold("Gold", ui.killStreakUIController.transform, false);
		ui.flyGoldOriginal = Prefab("Mission/FlyGold", () => FlyingGold("FlyGold", null, true));

		ui.missionNotificationController = Add<MissionNotificationController>("Notifications", hud.transform);
		GameObject line = Node("Line", ui.missionNotificationController.transform, false);
		line.AddComponent<UILabel>();
		line.AddComponent<TypewriterEffect>();
		line.AddComponent<LabelColorChanger>();
		line.AddComponent<MissionNotificationWord>();
		// The notification template line starts hidden.
		ui.missionNotificationController.originalObject = line;

		// Starts hidden; while it is shown, Program's "continue" clicks its Continue button, which
		// sends OnContinue to it.
		ui.newZombieTypeController = Add<NewZombieTypeController>("NewZombieType", hud.transform, false);
		ui.newZombieTypeController.grid = Add<UIGridMid>("Grid", ui.newZombieTypeController.transform);
		ui.newZombieTypeController.originalItem = Prefab("Mission/ZombieIcon", () => Add<UISprite>("Icon", null).gameObject);
		Button("Continue", ui.newZombieTypeController.transform, ui.newZombieTypeController.gameObject, "OnContinue");

		// Program searches the children of this Popups node for Confirm, Exit, Continue and Close
		// buttons.
		ui.pauseUIParent = Node("Popups", hud.transform).transform;
		// The pause menu's template transform; its Continue and Exit buttons and its switches all
		// target the menu itself.
		ui.pauseUI = Prefab("Mission/PauseUI", () => {
			GameObject pause = Add<SnipUIPauseManager>("PauseUI", null).gameObject;
			Button("Continue", pause.transform, pause, "OnContinue");
			Button("Exit", pause.transform, pause, "OnExit");
			SnipUIPauseManager manager = pause.GetComponent<SnipUIPauseManager>();
			manager.musicSwitch = Switch("Music", manager, "OnUpdateMusic");
			manager.soundSwitch = Switch("Sound", manager, "OnUpdateSound");
			manager.leftHandAimSwitch = Switch("LeftHandAim", manager, "OnUpdateLeftHandAim");
			manager.sensitivitySlider = Add<UISlider>("Sensitivity", pause.transform);
			return pause;
		}).transform;
		// ConfirmAndClose gives both templates Confirm and Close buttons, which Program's buy and
		// continue commands find.
		ui.originalItemBuyConfirm = Prefab("Mission/ItemBuyConfirm", ItemBuyConfirm);
		ui.luckOfMoneyObject = Prefab("Mission/LuckOfMoney", LuckOfMoney);

		// The story is kept outside the UI root; its object also carries the ZombieGroupAI.
		GameObject storyObject = Node("Story", null);
		storyObject.AddComponent<ZombieGroupAI>();
		StoryController story = storyObject.AddComponent<StoryController>();
		story.snipUIManager = ui;
		story.player = player;
		ui.storyController = story;
		BuildWaves(story, mission, index);
	}

	static GameObject FlyingGold(string name, Transform parent, bool active) {
		FlyingGoldController gold = Add<FlyingGoldController>(name, parent, active);
		gold.label = Add<UILabel>("Label", gold.transform);
		gold.sprite = Add<UISprite>("Sprite", gold.transform);
		return gold.gameObject;
	}

	static GameObject ItemBuyConfirm() {
		ShopItemBuyConfirm c = Add<ShopItemBuyConfirm>("ItemBuyConfirm", null);
		c.descriptionLabel = Add<UILabel>("Description", c.transform);
		c.priceSprite = Add<UISprite>("PriceSprite", c.transform);
		c.priceLabel = Add<UILabel>("Price", c.transform);
		c.nameLabel = Add<UILabel>("Name", c.transform);
		c.itemSprite = Add<UISprite>("Item", c.transform);
		ConfirmAndClose(c);
		return c.gameObject;
	}

	static GameObject LuckOfMoney() {
		LuckOfMoneyController c = Add<LuckOfMoneyController>("LuckOfMoney", null);
		c.sprite = Add<UISprite>("Sprite", c.transform);
		c.nameLabel = Add<UILabel>("Name", c.transform);
		c.word = Add<UILabel>("Word", c.transform);
		c.buyMoneyLabel = Add<UILabel>("BuyMoney", c.transform);
		c.bf = Add<UILabel>("Bf", c.transform);
		c.des2Label = Add<UILabel>("Des2", c.transform);
		ConfirmAndClose(c);
		return c.gameObject;
	}

	// The waves: tutorials one small wave; then a wave that comes in file (a curve in timed
	// missions), a herd grazing further off, and a boss at the end of boss missions.
	static void BuildWaves(StoryController story, StaticMissionContent.Mission mission, int index) {
		List<SZEvent> events = new List<SZEvent>();
		List<Const.ZombieType> kinds = MissionKinds(index);
		int d = mission.difficulty;
		// Index 0 gets 3 walkers and index 1 gets 5; neither gets a herd or a boss.
		if (index < 2) {
			events.Add(Wave(story, "Wave1", index == 0 ? 3 : 5, new Const.ZombieType[] { Const.ZombieType.Walker }));
		} else {
			if (mission.type == "timeLimit") {
				ZombieGeneratorCurve curve = Add<ZombieGeneratorCurve>("Wave1", story.transform);
				curve.transform.position = new Vector3(-5, 0, 20);
				curve.randomPositionRange = new Vector3(10, 0, 4);
				// A flat curve at 1 from 0 to 60, with endTime 2 + difficulty and a 90 time limit.
				curve.generateCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(60, 1));
				curve.endTime = 2 + d;
				// Loads the prefabs RegisterZombies made, one entry per kind of the mission.
				curve.zombieList = kinds.ConvertAll(k => new ZombieGeneratorCurve.Zombie { zombie = ((GameObject)Resources.Load("Zombies/" + k, typeof(GameObject))).transform }).ToArray();
				events.Add(curve);
				story.timeLimit = 90;
			} else {
				// For example, difficulty 2 gives 5 zombies of the mission's kinds.
				events.Add(Wave(story, "Wave1", 3 + d, kinds.ToArray()));
			}
			ZombieGroupGenerator herd = Add<ZombieGroupGenerator>("Herd", story.transform);
			herd.transform.position = new Vector3(0, 0, 35);
			herd.pastureRange = 4;
			herd.freeTime = 6;
			// The herd holds 2 + difficulty zombies of the newest kind. Index 9 has Walker, Runner
			// and Dog, so its herd is dogs.
			herd.zombieInfos = new ZombieGroupGenerator.ZombieInfo[] { new ZombieGroupGenerator.ZombieInfo { type = kinds[kinds.Count - 1], num = 2 + d } };
			events.Add(herd);
			if (mission.type == "boss") {
				events.Add(Wave(story, "Boss", 1, new Const.ZombieType[] { Const.ZombieType.Boss }));
			}
		}
		story.events = events.ToArray();
		foreach (SZEvent e in events) {
			ZombieGeneratorV2 wave = e as ZombieGeneratorV2;
			ZombieGroupGenerator herd = e as ZombieGroupGenerator;
			// Adds each wave's num and each herd's count; any other event adds 0. Example: a
			// killAll mission at index 5 with difficulty 1 adds 4 + 3 = 7.
			story.killGoal += wave != null ? wave.num : herd != null ? herd.zombieInfos[0].num : 0;
		}
		// Kinds first met in this mission get the new-kind notice.
		List<string> fresh = new List<string>();
		if (index >= 2) {
			foreach (Const.ZombieType k in kinds) {
				// Kinds missing at the previous index are new. Index 4 adds Runner; index 5 adds
				// none.
				if (!MissionKinds(index - 1).Contains(k)) {
					fresh.Add("zombie_" + k);
				}
			}
			// The boss notice comes only at the first boss mission in the list.
			if (mission.type == "boss" && index == Array.FindIndex(GameSetting.GetInstance().staticMissionContent.missions, m => m.type == "boss")) {
				fresh.Add("zombie_" + Const.ZombieType.Boss);
			}
		}
		story.newZombieTypes = fresh.ToArray();
	}

	static ZombieGeneratorV2 Wave(StoryController story, string name, int num, Const.ZombieType[] kinds) {
		ZombieGeneratorV2 wave = Add<ZombieGeneratorV2>(name, story.transform);
		// Every wave starts at the same place and spread, with deltaTime 2.
		wave.transform.position = new Vector3(-5, 0, 20);
		wave.randomPositionRange = new Vector3(10, 0, 4);
		wave.num = num;
		wave.deltaTime = 2;
		wave.zombieList = kinds;
		return wave;
	}
}
