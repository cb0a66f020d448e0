/*
 * Each test starts from World.Reset, loads a scene or builds objects with Add from the statically
 * imported SceneParts, then advances the simulated clock with Host.Step, counted in 1/30 s frames,
 * or Host.Run, counted in seconds, and checks positions, scales, clip ranges and which objects are
 * shown. Host.SetScreen resizes the 800x480 screen between steps, so one test can check a layout
 * before and after the change.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static SceneParts;

// Layout adapters and animations on the objects of the scenes that hold them; the widgets and test
// tools no screen holds, built by hand.
[Collection("World")]
public class LayoutTests {
	public LayoutTests() { World.Reset(); }

	/// <summary>
	/// xUnit rounds both floats to two decimal places before comparing, so 853.33 matches 853.3333.
	/// </summary>
	static void Near(float want, float got) => Assert.Equal(want, got, 2);
	/// <summary>
	/// Checks x and y only; z is never compared.
	/// </summary>
	static void Near(float x, float y, Vector3 got) { Near(x, got.x); Near(y, got.y); }

	// The map of a player past the tutorials.
	static GameEntry Map() {
		GameSetting.GetInstance().playerConfiguration.tutorialsState = 49;
		Application.LoadLevel("GamePanel");
		Host.Step(2);
		return GameObject.Find("PanelLogic").GetComponent<GameEntry>();
	}

	/// <summary>
	/// One character per object in array order, 1 when active itself and 0 otherwise: the first two
	/// of seven active gives 1100000.
	/// </summary>
	static string Shown(GameObject[] gs) => string.Concat(gs.Select(g => g.activeSelf ? "1" : "0"));

	[Fact]
	public void Job1_MapPanelFitsTheScreenAndTheMissionButtonsFollowIt() {
		Map();
		UIPanel panel = GameObject.Find("MapPanel").GetComponent<UIPanel>();
		SprintDraggablePanel drag = panel.GetComponent<SprintDraggablePanel>();
		Near(800, panel.clipRange.z);
		Near(423, panel.clipRange.w); // 480 less the top bar
		Assert.Equal(new Vector2(464, 206), drag.boundsDistance); // the 1136x640 map
		Host.SetScreen(960, 640); // the 480-high layout is 720 wide
		// Moving the panel before the step checks that the map buttons take the panel's dragged
		// position, (-100, 20), and do not keep their own.
		panel.transform.localPosition = new Vector3(-100, 20, 0); // dragged
		Host.Step();
		Near(720, panel.clipRange.z);
		Assert.Equal(new Vector2(304, 206), drag.boundsDistance);
		Near(0.75f, GameObject.Find("Map").transform.localScale.y);
		Near(-100, 20, GameObject.Find("MapButtons").transform.localPosition);
	}

	[Fact]
	public void Job1_TextWidthAndMatrixFollowTheRoot() {
		UIRoot root = Add<UIRoot>("UI Root");
		root.manualHeight = 480;
		Transform r = root.transform;
		var label = Add<UILabel>("Text", r);
		// lineWidth is the root width plus delta: 800 - 20 = 780 on the default screen, 720 - 20 =
		// 700 after the resize.
		label.gameObject.AddComponent<FixTextWidth>().delta = -20;
		Transform bar = new GameObject("Bar").transform;
		// Bar lies outside the root, so its x of 10 is 20 in the root's half-scale space.
		bar.localPosition = new Vector3(10, 0, 0);
		bar.localScale = new Vector3(50, 100, 1);
		var both = Add<FixUIMatrix>("Both", r);
		both.type = FixUIMatrix.TYPE.Both;
		both.anchor = bar;
		// localScale.x is the root width times WWidthRate: 800 × 0.25 = 200, then 720 × 0.25 =
		// 180.
		both.WWidthRate = 0.25f;
		both.XAnchorWidthRate = 1;
		both.XAnchorPositionRate = 1;
		r.localScale = new Vector3(0.5f, 0.5f, 0.5f);

		Host.Step();
		Assert.Equal(780, label.lineWidth);
		Near(35, both.transform.position.x); // anchor width 50 + anchor x 20, at root scale 0.5
		Near(200, both.transform.localScale.x);

		// A wider anchor pushes the target right: (100 + 20) × 0.5 = 60 in world x.
		bar.localScale = new Vector3(100, 20, 1);
		Host.SetScreen(960, 640); // root width 720
		Host.Step();
		Assert.Equal(700, label.lineWidth);
		Near(60, both.transform.position.x);
		Near(180, both.transform.localScale.x);
	}

	[Fact]
	public void Job1_LoadingImageFitsTheScreenWithItsBottomPartBelowIt() {
		LevelController.GetInstance().loadLevelWithLoadingScen("street");
		Host.Step();
		Transform image = GameObject.Find("Image").transform, bottom = GameObject.Find("Bottom").transform;
		// 853.33 is 640 × 4/3, and the bottom part sits half the image height below the centre, at
		// -320.
		Near(853.33f, 640, image.localScale); // wider than its 4:3: fits the height
		Near(0, -320, bottom.localPosition);
		Host.SetScreen(480, 480); // narrower: fits the width
		Host.Step();
		// Now 640 wide: 640 × 3/4 = 480 high, so the bottom part sits at -240.
		Near(640, 480, image.localScale);
		Near(0, -240, bottom.localPosition);
	}

	[Fact]
	public void Job1_ShopAndEquipTablesFitTheScreenWidth() {
		Host.SetScreen(960, 640); // the 640-high layout is 960 wide
		LevelController.GetInstance().loadLevel("shop");
		Host.Step();
		UIPanel shop = GameObject.Find("ShopManagerLogic").GetComponent<ShopManagerLogic>().panel;
		Near(-580, shop.clipRange.x); // right of the 200 wide tabs
		Near(760, shop.clipRange.z);
		// 176 more pixels of width: the clip width grows by 176, 760 to 936, and its x moves left
		// by half of that, -580 to -668.
		Host.SetScreen(1136, 640);
		Host.Step();
		Near(-668, shop.clipRange.x);
		Near(936, shop.clipRange.z);
		LevelController.GetInstance().loadLevel("Equip");
		Host.Step();
		Near(574.72f, GameObject.Find("EquipManagerLogic").GetComponent<EquipManagerLogic>().grid.transform.parent.GetComponent<UIPanel>().clipRange.z);
	}

	[Fact]
	public void Job1_LevelupItemIconFitsItsBounds() {
		GameSetting g = GameSetting.GetInstance();
		g.playerConfiguration.experience = 290;
		LevelController.GetInstance().transmitObject = new MissionReward { mission = g.staticMissionContent.missions[13], isSuccess = true, rank = MissionReward.Rank.C };
		LevelController.GetInstance().loadLevel(Scenes.ScoreScene);
		Host.Run(4);
		LevelupItemController item = GameObject.Find("Levelup").GetComponentInChildren<LevelupItemController>();
		Near(60, 60, item.itemSprite.transform.localScale); // a square icon in 100x60
	}

	[Fact]
	public void Job2_RightButtonsStackWithoutGaps() {
		GameEntry map = Map();
		float Y(GameObject b) => b.transform.localPosition.y;
		// Before the offer, daily task and online reward take the top two slots, 140 and 70; the
		// offer then pushes each down one 70-unit slot.
		Assert.Equal(new[] { 140f, 70f }, new[] { Y(map.dailyTaskBtn), Y(map.onlineRewardBtn) });
		for (int i = 0; i < 10; i++) GameSetting.GetInstance().playerConfiguration.missionPrecess[i] = true;
		map.updateData(); // ten missions done: the special offer shows first
		Host.Step();
		Assert.Equal(new[] { 140f, 70f, 0f }, new[] { Y(map.specialOffBtn), Y(map.dailyTaskBtn), Y(map.onlineRewardBtn) });
	}

	[Fact]
	public void Job3_MapLoadingCoverFillsThenEmptiesAndTheGoldenBarTurns() {
		TopBarLogic top = Map().topBarLogic;
		top.showLoading();
		GameObject[] gs = top.loadingObject.GetComponent<GamePanelUILoading>().gs;
		Host.Step(8); // t = 0.23: step 2 of filling
		Assert.Equal("1100000", Shown(gs));
		Host.Step(18); // t = 0.83: emptying, step 1
		Assert.Equal("0111111", Shown(gs));
		// Map stepped 2 frames and this test 26 more: 28 frames of 1/30 s at 5 degrees a second is
		// 4.67 degrees.
		Near(28 * 5 / 30f, GameObject.Find("GoldenBar").transform.eulerAngles.z); // 5 degrees a second
	}

	[Fact]
	public void Job4_FirstLoadDotsStartHiddenAndShowOneByOne() {
		Application.LoadLevel("FirstLoad");
		GameObject[] dots = GameObject.Find("FirstLoad").GetComponent<FirstLoadPointAnimation>().loadingPoint.Select(d => d.gameObject).ToArray();
		Host.Step();
		Assert.Equal("000", Shown(dots));
		// Each further 0.35 s shows the next dot in array order.
		Host.Run(0.35f);
		Assert.Equal("100", Shown(dots));
		Host.Run(0.35f);
		Assert.Equal("110", Shown(dots));
	}

	[Fact]
	public void Job4_AnimationsMoveOverFrames() {
		var move = Add<Move>("Move");
		move.transform.position = new Vector3(1, 2, 0);
		var flare = Add<LensFlare>("Flare");
		var flares = flare.gameObject.AddComponent<TestFlares>();

		Host.Step(18); // 0.6 s
		// x moved 180 in 0.6 s, so Move advances at 300 units a second.
		Near(181, 2, move.transform.position);
		Assert.Equal(1, flares.currentSpeed);
		Near(0.6f, flare.brightness);
		move.reset = true;
		Host.Step();
		Near(1, 2, move.transform.position); // back at the start that frame
		Host.Step(17); // 1.2 s
		// Brightness climbed past the 0.8 maximum, so the speed flipped and it is now falling
		// between the limits.
		Assert.Equal(-1, flares.currentSpeed); // turned back past max 0.8
		Assert.InRange(flare.brightness, 0.3f, 0.8f);
		Host.Step(15);
		Assert.Equal(1, flares.currentSpeed); // and again below min 0.3
	}

	[Fact]
	public void Job4_NumSignsShowDigits() {
		NumSign Digit(string n) {
			var rend = Add<Renderer>(n);
			rend.sharedMaterial = new Material(Shader.Find("Custom/Num"));
			return rend.gameObject.AddComponent<NumSign>();
		}
		// Six digit objects, one for a one-digit number, two for two digits and three for three:
		// 345 shows three places, 42 two and 7 one.
		NumSign[] d = "11 21 22 31 32 33".Split(' ').Select(Digit).ToArray();
		var group = Add<NumGroupSign>("Num");
		(group.num11, group.num21, group.num22, group.num31, group.num32, group.num33) = (d[0], d[1], d[2], d[3], d[4], d[5]);
		string Shown() => string.Join(",", d.Where(s => s.gameObject.activeSelf).Select(s => s.material.GetFloat("_Num")));
		d[0].gameObject.SetActive(false); // hidden before its Start, set once shown again
		Host.Step();
		Assert.Equal("1,0,0", Shown());
		group.setNum(345);
		Assert.Equal("3,4,5", Shown());
		// A fourth digit has no place of its own, so the extra leading digits share the first of
		// the three places: 1234 shows 12, 3, 4.
		group.setNum(1234);
		Assert.Equal("12,3,4", Shown());
		group.debugNum = 42;
		group.ifa = true;
		Host.Step();
		Assert.Equal("4,2", Shown());
		group.setNum(7);
		Assert.Equal("7", Shown());
		Assert.Equal(0, d[0].renderer.sharedMaterial.GetFloat("_Num")); // each digit has its own material
	}

	[Fact]
	public void Job4_PanelOberverFollowsTheSpritesPanel() {
		UIPanel a = Add<UIPanel>("A"), b = Add<UIPanel>("B");
		var sprite = Add<UISprite>("S", a.transform);
		var watch = sprite.gameObject.AddComponent<PanelOberver>();
		Host.Step();
		Assert.Same(a, watch.panel);
		// Reparenting alone changes the sprite's panel; one frame later the observer must report
		// B.
		sprite.transform.parent = b.transform;
		Host.Step();
		Assert.Same(b, watch.panel);
	}

	[Fact]
	public void Job4_WeaponScreenMarksTheDamageBarAndLoadsEachModelOnce() {
		LevelController.GetInstance().loadLevel("weapon");
		Host.Step();
		WeaponManagerLogic screen = GameObject.Find("WeaponManagerLogic").GetComponent<WeaponManagerLogic>();
		Transform m24 = screen.models.Find("M24"), highlight = screen.damageProgress.transform.Find("Highlight");
		Material[] mats = m24.GetComponent<WeaponUIBlink>().mats;
		Assert.Equal("Custom/WeaponBlinkSurface", mats[0].shader.name);
		Assert.Same(mats[0], m24.GetChild(0).GetComponent<Renderer>().material);
		Near(44.8f, highlight.localPosition.x); // M24's damage bar is 40.8 long, the highlight 4 past it
		Host.Step(35); // 1.2 s
		Near(0.8f, screen.damageProgress.nextLevelBar.GetComponentInChildren<UILabel>().color.a); // folds back after 1 s
		screen.OnNext();
		Host.Step();
		Assert.False(m24.gameObject.activeSelf);
		Near(20.32f, highlight.localPosition.x); // the AK's shorter bar
		// Going back shows M24 with still one child and the same material array, so its model was
		// not loaded a second time.
		screen.OnPrevious();
		Assert.True(m24.gameObject.activeSelf);
		Assert.Equal(1, m24.childCount);
		Assert.Same(mats, m24.GetComponent<WeaponUIBlink>().mats);
	}

	[Fact]
	public void Job5_TestMissionSetsImsiAndParsesColourOnce() {
		var tool = Add<TestMission>("Test");
		tool.imsi = "46000";
		// Each part is divided by 256: 128 gives 0.5, 64 gives 0.25, 256 gives 1.
		tool.colorString = "128,64,0,256";
		tool.test = true;
		var idle = Add<TestMission>("Idle");
		idle.imsi = "";
		idle.colorString = "1,2";
		idle.test = true;
		Host.Step();
		Assert.Equal("46000", GameSetting.GetInstance().IMSI);
		Assert.Equal(new Color(0.5f, 0.25f, 0, 1), tool.color);
		Assert.False(tool.test);
		Assert.Equal(default(Color), idle.color); // not four parts: unchanged
		// test was cleared by the first parse, so this new string is ignored and the colour stays.
		tool.colorString = "0,0,0,0";
		Host.Step();
		Assert.Equal(new Color(0.5f, 0.25f, 0, 1), tool.color);
	}

	[Fact]
	public void Job5_TestColliderCopiesEveryHalfSecond() {
		var tool = Add<TestCollider>("Spawner");
		tool.transform.position = new Vector3(5, 0, 0);
		tool.g1 = new GameObject("Box");
		Host.Step();
		Assert.Equal(1, tool.count);
		Host.Run(1.2f); // copies at 0.03, 0.53 and 1.03 s
		Assert.Equal(3, tool.count);
		Assert.Equal(3, tool.transform.childCount);
		// Each copy is made a child of the spawner at the spawner's own position, (5, 0, 0).
		Assert.Equal(new Vector3(5, 0, 0), tool.transform.GetChild(2).position);
	}

	[Fact]
	public void Job5_ToolsRunAndTestSurvivesLoads() {
		var t = Add<test>("test");
		t.testT = true;
		t.rate = 0.5f;
		Add<TestPrefab>("Prefab").a5 = 5;
		new GameObject("Endless").AddComponent<TestEndless>();
		Host.Step();
		Near(45, t.transform.eulerAngles.z);
		// An empty scene: only objects kept across loads, here test, should still exist after it
		// loads.
		Host.RegisterScene("Other", () => { });
		Application.LoadLevel("Other");
		Host.Step();
		Assert.NotNull(GameObject.Find("test"));
		Assert.Null(GameObject.Find("Prefab"));
		// Nothing was logged through the steps and the load.
		Assert.Empty(Host.Log);
	}
}
