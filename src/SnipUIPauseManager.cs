using UnityEngine;

// The pause panel: its buttons call OnContinue / OnExit (UIButtonMessage) and it tells its owner.
// Its switches save music, sound and left-hand aim, its slider the view's sensitivity, and each
// sends the owner (the HUD) the matching OnUpdate... message.
public class SnipUIPauseManager : MonoBehaviour {
	public IPauseCallback iPauseCallback;
	public SnipUISwitcher musicSwitch;
	public SnipUISwitcher soundSwitch;
	public SnipUISwitcher leftHandAimSwitch;
	public UISlider sensitivitySlider;

	void Start() {
		PlayerConfiguration config = GameSetting.GetInstance().playerConfiguration;
		musicSwitch.mode = config.isMusicOn ? SnipUISwitcher.MODE.on : SnipUISwitcher.MODE.off;
		soundSwitch.mode = config.isSoundOn ? SnipUISwitcher.MODE.on : SnipUISwitcher.MODE.off;
		leftHandAimSwitch.mode = config.isLeftHandAim ? SnipUISwitcher.MODE.on : SnipUISwitcher.MODE.off;
		sensitivitySlider.sliderValue = (float)config.sensitivity;
	}

	// The slider has been dragged: the new value is saved and handed on.
	void Update() {
		PlayerConfiguration config = GameSetting.GetInstance().playerConfiguration;
		if (sensitivitySlider.sliderValue != (float)config.sensitivity) {
			config.sensitivity = sensitivitySlider.sliderValue;
			SaveAndTell("OnUpdateSensitivity", sensitivitySlider.sliderValue);
		}
	}

	public void OnContinue() {
		iPauseCallback.OnContinue();
		Destroy(gameObject);
	}

	public void OnExit() {
		iPauseCallback.OnExit();
	}

	public void OnUpdateMusic(bool isOn) {
		GameSetting.GetInstance().playerConfiguration.isMusicOn = isOn;
		SaveAndTell("OnUpdateMusicState", isOn);
	}

	public void OnUpdateSound(bool isOn) {
		GameSetting.GetInstance().playerConfiguration.isSoundOn = isOn;
		SaveAndTell("OnUpdateSoundState", isOn);
	}

	public void OnUpdateLeftHandAim(bool isOn) {
		GameSetting.GetInstance().playerConfiguration.isLeftHandAim = isOn;
		SaveAndTell("OnUpdateLeftHandAimState", isOn);
	}

	void SaveAndTell(string handler, object value) {
		GameSetting.GetInstance().save();
		MonoBehaviour owner = iPauseCallback as MonoBehaviour;
		if (owner != null) {
			owner.SendMessage(handler, value, SendMessageOptions.DontRequireReceiver);
		}
	}
}
