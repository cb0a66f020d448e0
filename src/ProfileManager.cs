/*
 * Shows the player's level, level progress, and mission, kill, death and headshot counts. These
 * are read from playerConfiguration once in Start and not refreshed afterwards. OnRateUs opens the
 * game's store page.
 */
using UnityEngine;

public class ProfileManager : MonoBehaviour {
	
	public UILabel level;
	public UISlider levelRateProgress;
	
	public UILabel missions;
	public UILabel kills;
	public UILabel deaths;
	public UILabel headshots;
	
	// Use this for initialization
	void Start () {
		updateData();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void updateData() {
		level.text = GameSetting.GetInstance().playerConfiguration.GetLevel().ToString();
		// The slider fills according to a sliderValue between 0 and 1, so GetLevelRate is used as
		// that fraction.
		levelRateProgress.sliderValue = GameSetting.GetInstance().playerConfiguration.GetLevelRate();
		missions.text = GameSetting.GetInstance().playerConfiguration.completeMissionsCount.ToString();
		kills.text = GameSetting.GetInstance().playerConfiguration.killZombieCount.ToString();
		deaths.text = GameSetting.GetInstance().playerConfiguration.deaths.ToString();
		headshots.text = GameSetting.GetInstance().playerConfiguration.shootHeadCount.ToString();
	}
	
	public void OnRateUs() {
		Application.OpenURL("market://details?id=com.lantevan.sniperzombie");
	}
	
	public void OnMail() {
	}
}
