using UnityEngine;
using System.Collections;

public class MissionWarningWord : MonoBehaviour {
	public UILabel label;
	public UISprite warningSprite;


	// Use this for initialization
	void Start () {
		StartCoroutine(dismiss());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Removes the warning 2.6 seconds after it starts, with no outside call needed; a caller only
	/// sets the word.
	/// </summary>
	IEnumerator dismiss() {
		yield return new WaitForSeconds(2.6f);
		Destroy(this.gameObject);
	}

	public void SetWord(string word) {
		label.text = word;
	}
}
