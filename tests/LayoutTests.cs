using System.Linq;
using UnityEngine;
using Xunit;
using static SceneParts;

// Layout adapters, decorative animations, small widgets and the test tools, built as a scene would.
[Collection("World")]
public class LayoutTests {
	public LayoutTests() { World.Reset(); }

	static void Near(float want, float got) => Assert.Equal(want, got, 2);
	static void Near(float x, float y, Vector3 got) { Near(x, got.x); Near(y, got.y); }

	[Fact]
	public void Job1_PanelsTextAndScaleFitTheRootAndFollowTheScreen() {
		UIRoot root = Add<UIRoot>("UI Root");
		root.manualHeight = 480;
		Transform r = root.transform;
		UIPanel shop = Add<UIPanel>("Shop", r), equip = Add<UIPanel>("Equip", r), map = Add<UIPanel>("Map", r);
		var shopFix = shop.gameObject.AddComponent<FixShopTablePanel>();
		shopFix.root = root;
		shopFix.fixedX = 100;
		equip.gameObject.AddComponent<FixEquipTablePanel>().fixedWidth = 16;
		var label = Add<UILabel>("Text", r);
		label.gameObject.AddComponent<FixTextWidth>().delta = -20;
		var scale = Add<FixMapScale>("Scale", r);
		scale.root = root;
		var drag = map.gameObject.AddComponent<SprintDraggablePanel>();
		var clip = map.gameObject.AddComponent<FixMapPanelClip>();
		clip.map = new GameObject("MapBg");
		clip.map.transform.localScale = new Vector3(1000, 600, 1);
		var image = Add<LoadingImageScaler>("Image", r);
		image.root = root;
		image.bounds = new Vector2(1200, 600);

		Host.Step();
		Near(-450, shop.clipRange.x);
		Near(700, shop.clipRange.z);
		Near(400, equip.clipRange.z);
		Assert.Equal(780, label.lineWidth);
		Near(1, scale.transform.localScale.x);
		Near(800, map.clipRange.z);
		Near(423, map.clipRange.w);
		Assert.Equal(new Vector2(600, 246), drag.boundsDistance);
		Near(800, 400, image.transform.localScale);

		Host.SetScreen(960, 640); // root width 720
		Host.Step();
		Near(-410, shop.clipRange.x);
		Near(620, shop.clipRange.z);
		Near(358.4f, equip.clipRange.z);
		Assert.Equal(700, label.lineWidth);
		Near(0.75f, scale.transform.localScale.y);
		Near(720, map.clipRange.z);
		Assert.Equal(new Vector2(440, 246), drag.boundsDistance);
		Near(720, 360, image.transform.localScale);

		Host.SetScreen(1600, 480); // wider than the bounds: fits the height
		Host.Step();
		Near(960, 480, image.transform.localScale);
	}

	[Fact]
	public void Job1_AnchoredAdaptersFollowTheirAnchor() {
		UIRoot root = Add<UIRoot>("UI Root");
		root.manualHeight = 480;
		Transform r = root.transform;
		Transform bar = new GameObject("Bar").transform;
		bar.localPosition = new Vector3(10, 0, 0);
		bar.localScale = new Vector3(50, 100, 1);
		var x = Add<FixUIMatrix>("X", r);
		x.XWidthRate = 0.5f;
		x.XDelta = -10;
		var both = Add<FixUIMatrix>("Both", r);
		both.type = FixUIMatrix.TYPE.Both;
		both.anchor = bar;
		both.WWidthRate = 0.25f;
		both.XAnchorWidthRate = 1;
		both.XAnchorPositionRate = 1;
		r.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Add<LoadingFixDownPosition>("Down").anchor = bar;
		var high = Add<FixProgressBarHighlight>("High");
		high.archor = bar;
		high.delta = 5;
		var fit = Add<UISprite>("Fit");
		fit.innerUV = new Rect(0, 0, 0.5f, 0.25f);
		fit.gameObject.AddComponent<ScaleToFitBound>().anchor = bar;
		var box = Add<UISprite>("Box");
		box.innerUV = fit.innerUV;
		box.gameObject.AddComponent<ScaleToFitBound>().bounds = new Vector2(300, 100);
		var follow = Add<MapButtonPanelPosition>("Buttons");
		follow.transform.localPosition = new Vector3(0, 0, 3);
		follow.followTarget = bar;

		Host.Step();
		Near(195, x.transform.position.x); // 390 root units at root scale 0.5
		Near(35, both.transform.position.x); // anchor width 50 + anchor x 20
		Near(200, both.transform.localScale.x);
		Near(0, -50, GameObject.Find("Down").transform.localPosition);
		Near(65, high.transform.localPosition.x);
		Near(50, 25, fit.transform.localScale);
		Near(200, 100, box.transform.localScale);
		Assert.Equal(new Vector3(10, 0, 3), follow.transform.localPosition);

		bar.localScale = new Vector3(100, 20, 1);
		bar.localPosition = new Vector3(10, 8, 0);
		Host.SetScreen(960, 640);
		Host.Step();
		Near(175, x.transform.position.x);
		Near(60, both.transform.position.x);
		Near(180, both.transform.localScale.x);
		Near(0, -10, GameObject.Find("Down").transform.localPosition);
		Near(115, high.transform.localPosition.x);
		Near(40, 20, fit.transform.localScale);
		Assert.Equal(new Vector3(10, 8, 3), follow.transform.localPosition);
	}

	[Fact]
	public void Job2_RightGridStacksActiveCellsByIndex() {
		var grid = Add<GamePanelRightGrid>("Right");
		grid.startY = 10;
		grid.height = 50;
		grid.cellList = new[] { 2, 0, 1 }.Select(i => {
			var c = Add<GamePanelRightGridCell>("Cell" + i, grid.transform);
			c.index = i;
			return c;
		}).ToArray();
		float Y(int i) => grid.cellList.First(c => c.index == i).transform.localPosition.y;
		grid.cellList[2].gameObject.SetActive(false); // index 1 hidden
		Host.Step();
		Near(-10, Y(0));
		Near(-60, Y(2));
		grid.cellList[2].gameObject.SetActive(true);
		Host.Step();
		Near(-60, Y(1));
		Near(-110, Y(2));
	}

	[Fact]
	public void Job3_LoadingBarFillsThenEmptiesOn14StepCycle() {
		var bar = Add<GamePanelUILoading>("Loading");
		bar.gs = Enumerable.Range(0, 7).Select(i => new GameObject("g" + i)).ToArray();
		string Shown() => string.Concat(bar.gs.Select(g => g.activeSelf ? "1" : "0"));
		Host.Step(); // Start: t = 0
		Assert.Equal("0000000", Shown());
		Host.Step(7); // t = 0.23: step 2 of filling
		Assert.Equal("1100000", Shown());
		Host.Step(13); // t = 0.67: step 6
		Assert.Equal("1111110", Shown());
		Host.Step(5); // t = 0.83: emptying, step 1
		Assert.Equal("0111111", Shown());
		Host.Step(18); // t = 1.43: a new cycle
		Assert.Equal("0000000", Shown());
	}

	[Fact]
	public void Job4_AnimationsMoveOverFrames() {
		var bar = Add<GoldenBarRotation>("Bar");
		bar.speed = 30;
		var bank = Add<MapBankRotation>("Bank");
		var move = Add<Move>("Move");
		move.transform.position = new Vector3(1, 2, 0);
		var label = Add<UILabel>("Damage");
		label.gameObject.AddComponent<NextLevelDamageShake>();
		var flare = Add<LensFlare>("Flare");
		var flares = flare.gameObject.AddComponent<TestFlares>();

		Host.Step(18); // 0.6 s
		Near(18, bar.transform.eulerAngles.z);
		Assert.Equal(Quaternion.identity, bank.transform.rotation);
		Near(181, 2, move.transform.position);
		Near(0.6f, label.color.a);
		Assert.Equal(1, flares.currentSpeed);
		Near(0.6f, flare.brightness);
		move.reset = true;
		Host.Step();
		Near(1, 2, move.transform.position); // back at the start that frame
		Host.Step(17); // 1.2 s
		Near(0.8f, label.color.a); // folds back after 1 s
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
		NumSign[] d = "11 21 22 31 32 33".Split(' ').Select(Digit).ToArray();
		var group = Add<NumGroupSign>("Num");
		(group.num11, group.num21, group.num22, group.num31, group.num32, group.num33) = (d[0], d[1], d[2], d[3], d[4], d[5]);
		string Shown() => string.Join(",", d.Where(s => s.gameObject.activeSelf).Select(s => s.material.GetFloat("_Num")));
		Host.Step();
		Assert.Equal("1,0,0", Shown());
		group.setNum(345);
		Assert.Equal("3,4,5", Shown());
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
		sprite.transform.parent = b.transform;
		Host.Step();
		Assert.Same(b, watch.panel);
	}

	[Fact]
	public void Job4_AsyncLoadWeaponLoadsTheModelOnce() {
		var model = new GameObject("AK");
		var tex = new Texture();
		Renderer Part(string n, string shader) {
			var rend = Add<Renderer>(n, model.transform);
			rend.sharedMaterial = new Material(Shader.Find(shader));
			rend.sharedMaterial.SetTexture("_MainTex", tex);
			return rend;
		}
		Part("Body", "Mobile/Diffuse");
		Part("Glass", "Transparent");
		Host.RegisterPrefab("weapon/AK", model);

		var slot = new GameObject("AK");
		var blink = slot.AddComponent<WeaponUIBlink>();
		slot.AddComponent<AsyncLoadWeapon>();
		Assert.Equal(1, slot.transform.childCount);
		Transform copy = slot.transform.GetChild(0);
		Assert.Single(blink.mats);
		Assert.Equal("Custom/WeaponBlinkSurface", blink.mats[0].shader.name);
		Assert.Same(tex, blink.mats[0].GetTexture("_MainTex"));
		Assert.Same(blink.mats[0], copy.Find("Body").GetComponent<Renderer>().material);
		Assert.Equal("Transparent", copy.Find("Glass").GetComponent<Renderer>().material.shader.name);
		Material[] first = blink.mats;
		slot.SetActive(false);
		slot.SetActive(true);
		Assert.Equal(1, slot.transform.childCount);
		Assert.Same(first, blink.mats);
	}

	[Fact]
	public void Job5_TestMissionSetsImsiAndParsesColourOnce() {
		var tool = Add<TestMission>("Test");
		tool.imsi = "46000";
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
		Host.RegisterScene("Other", () => { });
		Application.LoadLevel("Other");
		Host.Step();
		Assert.NotNull(GameObject.Find("test"));
		Assert.Null(GameObject.Find("Prefab"));
		Assert.Empty(Host.Log);
	}
}
