using System.Linq;
using UnityEngine;
using Xunit;

// Issue 12: the new player's save, the map's missions, the weapon slots, gloves and golden bullet.
[Collection("World")]
public class RulesTests {
	public RulesTests() {
		World.Reset();
	}

	static GameSetting Gs => GameSetting.GetInstance();

	static MapButton[] Map() {
		Application.LoadLevel("GamePanel");
		Host.Step(2);
		return GameObject.Find("MapButtons").GetComponentsInChildren<MapButton>();
	}

	[Fact]
	public void NewPlayerKeepsASettingAtTheNextStart() {
		Map();
		PanelSettingController setting = GameObject.Find("Popups").transform.Find("PanelSettingController").GetComponent<PanelSettingController>();
		setting.gameObject.SetActive(true);
		Host.Step();
		Host.Click(setting.musicSwitch.gameObject);
		Assert.False(World.Restart().playerConfiguration.isMusicOn);
		Assert.Equal(new[] { "Tutorials_Story_0" }, Map().Select(b => b.name));
	}

	[Fact]
	public void MapShowsEachMissionOnce() {
		for (int i = 0; i <= 148; i++) {
			Gs.playerConfiguration.missionPrecess[i] = true;
		}
		Gs.playerConfiguration.tutorialsState = 49;
		Host.Seed(14);
		int[] shown = Map().Select(b => b.missionIndex).ToArray();
		Assert.Equal(shown.Distinct(), shown);
	}
}
