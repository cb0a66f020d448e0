/*
 * Plays missions through their real scenes. Start prepares the tutorial state, opens the map,
 * starts a mission with GameEntry.OnStartStory and waits until the "Story" object exists. KillAll
 * head-shoots the living zombies until the story ends. The tests then read the story's outcome and
 * reward, the HUD under SnipUI, the player's props and the pack counts kept in GameSetting. Start,
 * KillAll and Ui are internal so that other tests can reuse them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("World")]
public class MissionTests {
	/// <summary>
	/// World.Reset runs before every test, because xUnit builds a new instance for each one.
	/// </summary>
	public MissionTests() {
		World.Reset();
	}

	static GameSetting Gs => GameSetting.GetInstance();
	static StoryController Story => GameObject.Find("Story").GetComponent<StoryController>();
	internal static SnipUIManager Ui => GameObject.Find("SnipUI").GetComponent<SnipUIManager>();
	static PlayerPropsManager Player => Ui.playerPropsManager;

	/// <summary>
	/// Returns the names of the active map buttons after two frames, and tests compare these to see
	/// which missions the map offers.
	/// </summary>
	static string[] Map() {
		Application.LoadLevel("GamePanel");
		Host.Step(2);
		return GameObject.Find("MapButtons").GetComponentsInChildren<MapButton>().Select(b => b.name).ToArray();
	}

	// Starts mission i from the map (GameEntry.OnStartStory: the loading scene, then its scene).
	internal static StoryController Start(int i, int tutorialsState = 49) {
		// A negative state keeps the current one, so Start(1, -1) continues from the state that
		// the previous tutorial mission left.
		if (tutorialsState >= 0) {
			Gs.playerConfiguration.tutorialsState = tutorialsState;
		}
		Map();
		GameObject.Find("PanelLogic").GetComponent<GameEntry>().OnStartStory(i);
		// The loading scene may take many frames, so up to 300 frames are run until "Story"
		// appears. If it never does, reading Story throws.
		for (int f = 0; f < 300 && GameObject.Find("Story") == null; f++) {
			Host.Step();
		}
		// Two more frames run before the controller is returned.
		Host.Step(2);
		return Story;
	}

	/// <summary>
	/// ToList takes a snapshot, so KillAll iterates over a fixed list while the heads take damage.
	/// </summary>
	static List<FSMZombieAI> Live() => FSMZombieAI.liveZombies().ToList();

	// Shoots every living zombie in the head each simulated second until the story ends.
	internal static void KillAll(StoryController story) {
		// Each round gives every living head 1000 damage and then runs one simulated second. The
		// loop is capped at 200 rounds and stops as soon as the story is over.
		for (int s = 0; s < 200 && !story.isOver; s++) {
			foreach (FSMZombieAI z in Live()) {
				z.GetComponentInChildren<ZombieHead>().ApplyDamage(1000);
			}
			Host.Run(1);
		}
	}

	[Fact]
	public void WonMissionGoesToScoreWithReward() {
		StoryController story = Start(2);
		Host.Run(3);
		Assert.NotEmpty(Live());
		KillAll(story);
		Assert.True(story.isSuccess);
		Assert.True(Ui.successSignObject.activeSelf);
		MissionReward m = story.reward;
		Assert.Equal(story.killGoal, m.kills);
		Assert.Equal(m.kills, m.headshots);
		Assert.True(m.time > 5);
		Assert.Equal(MissionReward.Rank.S, m.rank);
		Assert.Equal(m.kills * StoryController.KILL_GOLD, m.resource.gold);
		Host.Run(story.endDelay + 5);
		Assert.Equal("Score", Application.loadedLevelName);
		Assert.True(Gs.playerConfiguration.missionPrecess[2]);
	}

	[Fact]
	public void LostMissionWhenZombiesEatThePlayer() {
		StoryController story = Start(2);
		SnipUIManager ui = Ui;
		int fails = Gs.failTimes;
		for (int s = 0; s < 60 && !story.isOver; s++) {
			Host.Run(1);
		}
		Assert.False(story.isSuccess);
		Assert.Equal(0, ui.playerPropsManager.getHp());
		Assert.True(ui.failedSignObject.activeSelf);
		Assert.Equal(MissionReward.Rank.D, story.reward.rank);
		Host.Run(story.endDelay + 2);
		Assert.Equal("Score", Application.loadedLevelName);
		Assert.Equal(fails + 1, Gs.failTimes);
		Assert.False(Gs.playerConfiguration.missionPrecess[2]);
	}

	[Fact]
	public void TutorialsLeadToTheFullMap() {
		KillAll(Start(0, 1));
		Assert.Equal(28, Gs.playerConfiguration.tutorialsState);
		Host.Run(10);
		Assert.Equal(new[] { "Tutorials_Story_1" }, Map());
		KillAll(Start(1, -1));
		Assert.Equal(49, Gs.playerConfiguration.tutorialsState);
		Host.Run(10);
		Assert.DoesNotContain(Map(), b => b.StartsWith("Tutorials"));
		Assert.NotEmpty(Map());
	}

	[Fact]
	public void HudFollowsWeaponHpKillsAndPause() {
		// One 20002 is added to the pack and made the second weapon, so the switch button has
		// something to change to.
		Gs.addPackItem(new UserPack.PackItem("20002", 1, 0));
		Gs.secondWeapon = Gs.weaponWithId("20002");
		StoryController story = Start(2);
		SnipUIManager ui = Ui;
		Assert.Equal("M24", ui.weapinSprite.spriteName);
		Assert.Equal("5/", ui.ammoLabel.text);
		Assert.Equal("25", ui.ammo2Label.text);
		// Pressing fire for two frames uses one round ("5/" to "4/"). The reload three seconds
		// later refills the magazine and shows reserve 20.
		Host.Press(GameObject.Find("Fire"), true);
		Host.Step(2);
		Host.Press(GameObject.Find("Fire"), false);
		Assert.Equal("4/", ui.ammoLabel.text);
		Host.Click(GameObject.Find("Reload"));
		Host.Run(3);
		Assert.Equal("5/", ui.ammoLabel.text);
		Assert.Equal("20", ui.ammo2Label.text);
		// With the 20001 pack item set to 0, firing for 8 seconds empties the magazine. The ammo
		// display then gets a TweenAlphaGroup and the out-of-ammo notice shows. Switching changes
		// to AK47_2 with 30 rounds.
		Gs.GetPackItem("20001").num = 0;
		Player.OnStartFire();
		Host.Run(8);
		Player.OnStopFire();
		Assert.Equal("0/", ui.ammoLabel.text);
		Assert.NotNull(ui.ammoObject.GetComponent<TweenAlphaGroup>());
		Assert.True(ui.luckOfAmmoNotify.activeSelf);
		Host.Click(ui.switchBtn);
		Assert.Equal("AK47_2", ui.weapinSprite.spriteName);
		Assert.Equal("30/", ui.ammoLabel.text);

		Live()[0].GetComponentInChildren<ZombieHead>().ApplyDamage(1000);
		Host.Step();
		Assert.Equal("6/7", ui.killNumLabel.text);
		// Waits at most 40 seconds for the first hit. The health slider equals hp/100 to three
		// decimals, and hp is then raised so that the pause checks cannot be cut short by death.
		for (int s = 0; s < 40 && Player.getHp() == 100; s++) {
			Host.Run(1);
		}
		Assert.True(Player.getHp() < 100);
		Assert.Equal(Player.getHp() / 100f, ui.healthSlider.sliderValue, 3);
		Assert.False(ui.proofGameObject.activeSelf);
		Player.hp = 100000;

		// Pause sets timeScale to 0, so missionTime does not move over five seconds. Continue
		// destroys the pause UI and restores timeScale 1. Exit from a second pause returns to the
		// map.
		Host.Click(GameObject.Find("Pause"));
		Host.Step();
		Assert.Equal(0f, Time.timeScale);
		float t = story.missionTime;
		Host.Run(5);
		Assert.Equal(t, story.missionTime);
		Host.Click(GameObject.Find("PauseUI_C/Continue"));
		Host.Step(2);
		Assert.Null(GameObject.Find("PauseUI_C"));
		Assert.Equal(1f, Time.timeScale);
		ui.OnPause();
		Host.Click(GameObject.Find("PauseUI_C/Exit"));
		Host.Run(5);
		Assert.Equal("GamePanel", Application.loadedLevelName);
	}

	[Fact]
	public void PauseSettingsAreSavedAndMoveTheButtons() {
		// Left-hand aim is off by default, and turning it on moves the aim button to x 197. The
		// sensitivity slider starts at 0.5 and is set to 0.8. After World.Restart, all four
		// settings are read back from the saved player.
		Start(2);
		Transform aim = GameObject.Find("Aim").transform;
		Assert.NotEqual(197f, aim.localPosition.x);
		Host.Click(GameObject.Find("Pause"));
		Host.Step();
		Assert.Equal(SnipUISwitcher.MODE.on, GameObject.Find("PauseUI_C/Sound").GetComponent<SnipUISwitcher>().mode);
		Assert.Equal(SnipUISwitcher.MODE.off, GameObject.Find("PauseUI_C/LeftHandAim").GetComponent<SnipUISwitcher>().mode);
		Host.Click(GameObject.Find("PauseUI_C/LeftHandAim"));
		Host.Click(GameObject.Find("PauseUI_C/Sound"));
		Host.Click(GameObject.Find("PauseUI_C/Music"));
		UISlider sensitivity = GameObject.Find("PauseUI_C/Sensitivity").GetComponent<UISlider>();
		Assert.Equal(0.5f, sensitivity.sliderValue);
		sensitivity.sliderValue = 0.8f;
		Host.Step();
		Assert.Equal(197f, aim.localPosition.x);
		Assert.Equal(0f, NGUITools.soundVolume);
		Assert.False(Player.musicSource.enabled);
		World.Restart();
		Assert.True(Gs.playerConfiguration.isLeftHandAim);
		Assert.False(Gs.playerConfiguration.isSoundOn || Gs.playerConfiguration.isMusicOn);
		Assert.Equal(0.8, Gs.playerConfiguration.sensitivity, 3);
	}

	[Fact]
	public void ItemsUseThePackAndOpenTheBuyPopupWhenOut() {
		// The grenade leaves 2 of item "300001" and kills at least one zombie. The slot 0 item
		// heals 50 (40 to 90) and counts 1 and then 0.
		Start(2);
		Host.Run(5);
		int zombies = Live().Count;
		Host.Click(Ui.grenadeBtnObject);
		Assert.Equal(2, Gs.getPackItemNum("300001"));
		Assert.True(Live().Count < zombies);
		Player.hp = 40;
		Host.Click(Ui.itemSlots[0].gameObject);
		Assert.Equal(90, Player.getHp());
		Assert.Equal(1, Gs.getPackItemNum("300004"));
		Host.Click(Ui.itemSlots[0].gameObject);
		Assert.Equal(0, Gs.getPackItemNum("300004"));
		// A tap with no items left opens the buy confirm for healthRecover and pauses the game. A
		// confirm without money opens the shortage popup and buys nothing. After 5000 cash is
		// added, the confirm gives 5 items and resumes at timeScale 1.
		Host.Click(Ui.itemSlots[0].gameObject);
		ShopItemBuyConfirm buy = Ui.pauseUIParent.GetComponentInChildren<ShopItemBuyConfirm>();
		Assert.Same(Gs.weaponConfiguration.healthRecover, buy.item);
		Assert.Equal(0f, Time.timeScale);
		buy.OnConfirm();
		Host.Step();
		Assert.NotNull(Ui.pauseUIParent.GetComponentInChildren<LuckOfMoneyController>());
		Assert.Equal(0, Gs.getPackItemNum("300004"));
		Gs.addCash(5000);
		buy.OnConfirm();
		Host.Step();
		Assert.Equal(5, Gs.getPackItemNum("300004"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void NoticesShowAndNewKindWaitsForContinue() {
		// Mission 6 opens with a new-zombie-type notice holding one entry, next to an active
		// mission notification. No zombie spawns for 5 seconds until Continue is tapped, and then
		// the notice is destroyed.
		StoryController story = Start(6);
		NewZombieTypeController notice = Ui.newZombieTypeController;
		Assert.True(notice.gameObject.activeSelf);
		Assert.Equal(1, notice.grid.transform.childCount);
		Assert.NotNull(Ui.missionNotificationController.transform.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf));
		Host.Run(5);
		Assert.Empty(Live());
		Host.Click(GameObject.Find("NewZombieType/Continue"));
		Host.Run(3);
		Assert.False(notice);
		Assert.NotEmpty(Live());
		// A copied notification line gets its text before its Start runs, and the text must still
		// read "Go" three frames later.
		GameObject line = (GameObject)Object.Instantiate(Ui.missionNotificationController.originalObject);
		line.SetActive(true);
		line.GetComponent<TypewriterEffect>().ShowText("Go"); // before its Start
		Host.Step(3);
		Assert.Equal("Go", line.GetComponent<UILabel>().text);
		// Two head shots in the same frame show the headshot sign and a kill streak of "2". The
		// loop then kills until the story ends and records whether any warning appeared on the
		// way.
		Live()[0].GetComponentInChildren<ZombieHead>().ApplyDamage(1000);
		Live()[0].GetComponentInChildren<ZombieHead>().ApplyDamage(1000);
		Host.Step();
		Assert.True(Ui.headShotUIController.headshot.activeSelf);
		Assert.Equal("2", Ui.killStreakUIController.num.GetComponentInChildren<UILabel>().text);
		bool warned = false;
		for (int s = 0; s < 200 && !story.isOver; s++) {
			Live().ForEach(z => z.OnHeadAttacked(1000));
			Host.Run(1);
			warned |= Ui.warningObjectParent.childCount > 0;
		}
		Assert.True(story.isSuccess);
		Assert.True(warned);
	}

	[Fact]
	public void EndlessPiecesFindTheEndlessController() {
		// Builds the endless pieces by hand without a scene. After two frames the head's scale is
		// the largenRate of 2, and the hurt fade has found this controller as iPlayerState even
		// though it was never assigned.
		EndlessSniperController endless = new GameObject("EndlessSniperController").AddComponent<EndlessSniperController>();
		endless.largenRate = 2;
		endless.hp = 20;
		GameObject head = new GameObject("Head");
		head.AddComponent<ZombieHead>();
		GameObject hud = new GameObject("Hud");
		EndlessSniperUIManager ui = hud.AddComponent<EndlessSniperUIManager>();
		ui.endlessSniperController = endless;
		HurtFadeController hurt = hud.AddComponent<HurtFadeController>();
		hurt.hurtFadeSprites = new[] { hud.AddComponent<UISprite>() };
		EndlessSnipUIAmmoShake shake = hud.AddComponent<EndlessSnipUIAmmoShake>();
		shake.widget = hurt.hurtFadeSprites[0];
		shake.endlessSniperUIManager = ui;
		Host.Step(2);
		Assert.Equal(2f, head.transform.localScale.x);
		Assert.Same(endless, hurt.iPlayerState);
		// A hurt of 20 makes the fade sprite visible within two seconds. The shake widget keeps
		// full green until showLuckAmmo is set, and five frames later its green has dropped.
		hurt.startHurt(20);
		Host.Run(2);
		Assert.True(hurt.hurtFadeSprites[0].alpha > 0);
		Assert.Equal(1f, shake.widget.color.g);
		endless.showLuckAmmo = true;
		Host.Step(5);
		Assert.True(shake.widget.color.g < 1f);
	}

	/// <summary>
	/// Each row passes 90 as the last argument. A win in 60 seconds with no hp lost and all 10
	/// kills as head shots is S, while the same win losing 20 hp with no head shots is A. A failure
	/// is D even with a perfect time and head shots.
	/// </summary>
	[Theory]
	[InlineData(true, 60, 0, 10, 10, MissionReward.Rank.S)]
	[InlineData(true, 60, 20, 10, 0, MissionReward.Rank.A)]
	[InlineData(true, 150, 30, 10, 5, MissionReward.Rank.B)]
	[InlineData(true, 300, 60, 10, 0, MissionReward.Rank.C)]
	[InlineData(false, 10, 0, 10, 10, MissionReward.Rank.D)]
	public void RankRule(bool success, float time, int lostHp, int kills, int heads, MissionReward.Rank rank) {
		Assert.Equal(rank, StoryController.rankOf(success, time, lostHp, kills, heads, 90));
	}

	[Fact]
	public void ProtectMissionFailsWhenTheProtectedOneFalls() {
		// Mission 3 guards a protected target and disables item slot 0. Left alone for up to 90
		// seconds, it fails with the player still at 100 hp and protectHp at or below 0.
		StoryController story = Start(3);
		Assert.Equal(SFSM_Sniper_Zombie.StoryEnemyType.Protect, story.enemyType);
		Assert.False(Ui.itemSlots[0].itemEable);
		PlayerPropsManager player = Player;
		for (int s = 0; s < 90 && !story.isOver; s++) {
			Host.Run(1);
		}
		Assert.False(story.isSuccess);
		Assert.Equal(100, player.getHp());
		Assert.True(story.protectHp <= 0);
	}

	[Fact]
	public void TimedMissionFailsWhenTimeRunsOut() {
		// Mission 5's first event is a ZombieGeneratorCurve, and its timer starts above "0:00".
		// With hp made huge and a 15 second limit, 16 seconds are enough to end the mission as a
		// failure at "0:00".
		StoryController story = Start(5);
		Assert.IsType<ZombieGeneratorCurve>(story.events[0]);
		Assert.False(Ui.missionTimeObject.GetComponentInChildren<UILabel>().text == "0:00");
		Player.hp = 100000;
		story.timeLimit = 15;
		Host.Run(16);
		Assert.True(story.isOver);
		Assert.False(story.isSuccess);
		Assert.Equal("0:00", Ui.missionTimeLabel.text);
	}

	[Fact]
	public void GrenadeHitsOnlyWithinItsRadius() {
		// Two zombies are placed at z 10 and at z 10 plus the grenade radius plus 1. A grenade
		// aimed at the near one kills it and leaves the far one alive.
		Start(2);
		Host.Run(9);
		List<FSMZombieAI> zs = Live();
		FSMZombieAI near = zs[0], far = zs[1];
		near.transform.position = new Vector3(0, 0, 10);
		far.transform.position = new Vector3(0, 0, 10 + Player.grenadeRadius + 1);
		Player.aimTarget = near.gameObject;
		Player.throwNormalGrenade();
		Assert.False(near.isLive);
		Assert.True(far.isLive);
	}

	[Fact]
	public void HitHerdZombieWakesItsTwoNearestNeighbours() {
		// Activating the second event frees every herd zombie. A body hit on zombie 0 ends its
		// free state at once, and 1.5 seconds later exactly three are no longer free: the hit one
		// and its two nearest neighbours. A herd of 5 would keep 2 free.
		StoryController story = Start(2);
		ZombieGroupGenerator herd = (ZombieGroupGenerator)story.events[1];
		herd.activeSZEvent();
		Host.Step(2);
		Assert.All(herd.zombies, z => Assert.True(z.isFree));
		herd.zombies[0].OnBodyAttacked(10);
		Assert.False(herd.zombies[0].isFree);
		Host.Run(1.5f);
		Assert.Equal(herd.zombies.Length - 3, herd.zombies.Count(z => z.isFree));
	}
}
