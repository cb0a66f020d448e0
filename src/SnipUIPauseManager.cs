using UnityEngine;

// The pause panel: its buttons call OnContinue / OnExit (UIButtonMessage) and it tells its owner.
public class SnipUIPauseManager : MonoBehaviour {
	public IPauseCallback iPauseCallback;

	public void OnContinue() {
		iPauseCallback.OnContinue();
		Destroy(gameObject);
	}

	public void OnExit() {
		iPauseCallback.OnExit();
	}
}
