using UnityEngine;

/// <summary>
/// The tutorial hints on the map. ShowChris points the player at the Christmas event; tapping
/// the hint ends that tutorial for good.
/// </summary>
public class PlayerTutorialsController : MonoBehaviour {
	// A chrisTutorialsState above 3 means the Christmas tutorial is over.
	public const int ChrisTutorialsDone = 4;

	public GameObject chrisHint;

	public void ShowChris() {
		chrisHint.SetActive(true);
	}

	public void OnChrisHint() {
		chrisHint.SetActive(false);
		GameSetting.GetInstance().playerConfiguration.chrisTutorialsState = ChrisTutorialsDone;
		GameSetting.GetInstance().save();
	}
}
