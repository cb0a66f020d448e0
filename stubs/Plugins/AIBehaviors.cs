// Stand-in for the AIBehaviors kit's AI component: it only keeps the tags of the objects it treats as players.
using UnityEngine;

public class AIBehaviors : MonoBehaviour {
	public string[] playerTags = new string[0];

	public void SetPlayerTags(string[] tags) {
		playerTags = tags;
	}
}
