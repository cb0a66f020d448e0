/*
 * Flashes a bite sprite that fades at speed alpha units per second and disables itself once fully
 * transparent.
 */
using UnityEngine;

public class DogBitController : MonoBehaviour {
	public UISprite sprite;

	public float speed;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (sprite.alpha > 0) {
			sprite.alpha -= Time.deltaTime*speed;
			sprite.enabled = true;
		} else {
			sprite.enabled = false;
		}
	}

	public void ShowBit(){
		if (sprite.alpha <= 0) {
			// A new bite starts only after the last one has faded. From 1.167 at speed 2 the fade
			// takes about 0.58 s, and Random.Range(0,2) mirrors the sprite half the time.
			sprite.alpha = 1.167f;
			Vector3 scale =  sprite.transform.localScale;
			scale.x = Mathf.Abs(scale.x);
			if(Random.Range (0,2)==0){
				scale.x = -scale.x;
			}
			sprite.transform.localScale = scale;
		}
	}
}
