using UnityEngine;

/// <summary>
/// A reward slot: an icon plus a count label.
/// </summary>
public class ScoreSlotItem : MonoBehaviour {
	public UISprite sprite;
	public UILabel label;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
