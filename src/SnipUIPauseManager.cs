using UnityEngine;

// The pause panel: its buttons call OnContinue / OnExit (UIButtonMessage) and it tells its owner.
// Its switches save music, sound and left-hand aim and send the owner (the HUD) the matching
// OnUpdate...State message.
public class SnipUIPauseManager : MonoBehaviour {
	public IPauseCallback iPauseCallback;
	public SnipUISwitcher musicSwitch;
	public SnipUISwitcher soundSwitch;
	public SnipUISwitcher leftHandAimSwitch;

	void Start() {
		PlayerConfiguration config = GameSetting.GetInstance().playerConfiguration;
		musicSwitch.mode = config.isMusicOn ? SnipUISwitcher.MODE.on : SnipUISwitcher.MODE.off;
		soundSwitch.mode = config.isSoundOn ? SnipUISwitcher.MODE.on : SnipUISwitcher.MODE.off;
		leftHandAimSwitch.mode = config.isLeftHandAim ? SnipUISwitcher.MODE.on : SnipUISwitcher.MODE.off;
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

	void SaveAndTell(string handler, bool isOn) {
		GameSetting.GetInstance().save();
		MonoBehaviour owner = iPauseCallback as MonoBehaviour;
		if (owner != null) {
			owner.SendMessage(handler, isOn, SendMessageOptions.DontRequireReceiver);
		}
	}
}
