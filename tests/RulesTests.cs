/*
 * Checks gameplay rules against a freshly reset world: each test edits the player's GameSetting
 * directly, then drives the map or a mission through Host frame steps and the SnipUIManager taken
 * from MissionTests. The helpers load the map, join the two ammo labels and press fire for one
 * frame. The World collection keeps these tests from running alongside the other suites that share
 * the same static state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The new player's save, the map's missions, the weapon slots, gloves and golden bullet.
[Collection("World")]
public class RulesTests {
	public RulesTests() {
		// xUnit builds a new instance for every test, so this reset runs before each one and every
		// test starts from cleared singletons.
		World.Reset();
	}

	static GameSetting Gs => GameSetting.GetInstance();
	static SnipUIManager Ui => MissionTests.Ui;

	static MapButton[] Map() {
		// Steps two frames after the load before looking up MapButtons; calling Map again reloads
		// the scene.
		Application.LoadLevel("GamePanel");
		Host.Step(2);
		return GameObject.Find("MapButtons").GetComponentsInChildren<MapButton>();
	}

	static string Ammo => Ui.ammoLabel.text + Ui.ammo2Label.text;

	/// <summary>
	/// A single frame between start and stop is the whole trigger press these tests use.
	/// </summary>
	static void Fire() {
		Ui.OnStartFire();
		Host.Step();
		Ui.OnStopFire();
	}

	[Fact]
	public void NewPlayerKeepsASettingAtTheNextStart() {
		Map();
		PanelSettingController setting = GameObject.Find("Popups").transform.Find("PanelSettingController").GetComponent<PanelSettingController>();
		setting.gameObject.SetActive(true);
		Host.Step();
		Host.Click(setting.musicSwitch.gameObject);
		// Restart drops the cached GameSetting, so the music flag is read back from the save; the
		// reloaded map still shows only the first tutorial story.
		Assert.False(World.Restart().playerConfiguration.isMusicOn);
		Assert.Equal(new[] { "Tutorials_Story_0" }, Map().Select(b => b.name));
	}

	[Fact]
	public void MapShowsEachMissionOnce() {
		// Marks missions 0 through 148, 149 in all, as done, then builds the map with a fixed
		// seed.
		for (int i = 0; i <= 148; i++) {
			Gs.playerConfiguration.missionPrecess[i] = true;
		}
		Gs.playerConfiguration.tutorialsState = 49;
		Host.Seed(14);
		int[] shown = Map().Select(b => b.missionIndex).ToArray();
		Assert.Equal(shown.Distinct(), shown);
	}

	[Fact]
	public void EmptyMainSlotFightsWithTheSecondWeapon() {
		Gs.secondWeapon = Gs.mainWeapon;
		MissionTests.Start(2);
		Fire();
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
		Assert.Equal("M24", Ui.weapinSprite.spriteName);
		Assert.Equal("4/25", Ammo);
	}

	[Fact]
	public void SwitchingDuringAReloadKeepsTheClip() {
		Gs.addPackItem(new UserPack.PackItem("20002", 1, 0));
		Gs.secondWeapon = Gs.weaponWithId("20002");
		MissionTests.Start(2);
		Fire();
		Ui.OnReload();
		Ui.OnSwipWeapon();
		Ui.OnSwipWeapon();
		Assert.Equal("4/25", Ammo);
	}

	[Fact]
	public void GlovesRaiseTheKillMoney() {
		Gs.equipCharacter(Gs.gloveWithId("400003"));
		StoryController story = MissionTests.Start(2);
		MissionTests.KillAll(story);
		// With glove 400003 equipped, every kill pays KILL_GOLD twice; 10 kills would pay 20 *
		// KILL_GOLD.
		Assert.Equal(story.kills * StoryController.KILL_GOLD * 2, story.reward.resource.gold);
	}

	[Fact]
	public void GoldenBulletDoublesEachShot() {
		Gs.equipCharacter(Gs.weaponConfiguration.goldenBullet);
		MissionTests.Start(2);
		Host.Run(3);
		FSMZombieAI zombie = FSMZombieAI.liveZombies()[0];
		float hp = zombie.hp;
		Ui.playerPropsManager.aimTarget = zombie.gameObject;
		Fire();
		// One shot takes twice the main weapon's damage from the aimed zombie's hp.
		Assert.Equal(hp - 2 * Gs.mainWeapon.damage, zombie.hp);
	}
}
