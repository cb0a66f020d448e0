// Receiver of the pause panel's buttons.
public interface IPauseCallback {
	void OnContinue();
	void OnExit();
}
