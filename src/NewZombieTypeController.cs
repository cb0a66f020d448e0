/*
 * Shows up to three new zombie sprites in a grid, and hands control back to snipUIManager when the
 * player continues.
 */
using UnityEngine;

public class NewZombieTypeController : MonoBehaviour {
	public GameObject originalItem;
	public UIGridMid grid;
	public SnipUIManager snipUIManager;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void setZombies(string[] zombies) {
		int num = zombies.Length;
		// Only the first three names are shown; any extra entries are ignored.
		if(num > 3) {
			num = 3;
		}
		for(int i = 0; i < num; i++) {
			GameObject icon = MonoBehaviour.Instantiate(originalItem) as GameObject;
			icon.transform.parent = grid.transform;
			icon.transform.localScale = new Vector3(342, 342, 1);
			icon.transform.localPosition = new Vector3(0, -12, -1);
			icon.GetComponent<UISprite>().spriteName = zombies[i];
			
			icon.GetComponent<UISprite>().MakePixelPerfect();
		}
		// The grid is laid out once, after every icon has been parented to it.
		grid.Reposition();
	}
	
	public void OnContinue() {
		snipUIManager.hideNewZombieTypeController();
	}
}
