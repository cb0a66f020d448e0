/*
 * A settings panel. Start copies the saved sound and music flags onto the two switches and shows
 * the more-games button according to GameSetting. Each toggle handler writes its flag back and
 * saves at once.
 */
using UnityEngine;

public class PanelSettingController : MonoBehaviour {
	public SnipUISwitcher soundSwitch;
	public SnipUISwitcher musicSwitch;
	
	public GameObject moreGameBtn;
	// Use this for initialization
	void Start () {
		updateData();
		
		if(GameSetting.GetInstance().isShowMoreGame) {
			moreGameBtn.SetActive(true);
		} else {
			moreGameBtn.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Escape closes the panel only after tutorials are over.
		if(Input.GetKeyUp(KeyCode.Escape)) {		
			if(GameSetting.GetInstance().isTutorialsOver) {
				OnClose();	
			}
		}
	}
	
	public void updateData() {
		soundSwitch.mode = 
			GameSetting.GetInstance().playerConfiguration.isSoundOn ? 
			SnipUISwitcher.MODE.on : SnipUISwitcher.MODE.off;
		
		musicSwitch.mode = 
			GameSetting.GetInstance().playerConfiguration.isMusicOn ? 
			SnipUISwitcher.MODE.on : SnipUISwitcher.MODE.off;
	}
	
	public void OnUpdateSound(bool isOn) {
		GameSetting.GetInstance().playerConfiguration.isSoundOn = isOn;
		GameSetting.GetInstance().save();
		
		// Sound changes take effect immediately by setting NGUITools.soundVolume to 1 or 0; the
		// music handler only stores its flag.
		if(GameSetting.GetInstance().playerConfiguration.isSoundOn) {
			NGUITools.soundVolume = 1;
		} else {
			NGUITools.soundVolume = 0;	
		}
	}
	
	public void OnUpdateMusic(bool isOn) {
		GameSetting.GetInstance().playerConfiguration.isMusicOn = isOn;
		GameSetting.GetInstance().save();
	}
	
	public void OnClose() {
		Destroy(this.gameObject);
	}
	
	public void OnMore() {
		ThirdPartUtil.OnMore();
	}
	
	public void OnAbout() {
		ThirdPartUtil.OnAbout();
	}
}
