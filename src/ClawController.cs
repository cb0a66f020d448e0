using UnityEngine;

// Claw marks over the screen when a clawing zombie strikes: the side's sprite flashes and fades.
public class ClawController : MonoBehaviour {
	public UISprite leftClaw;
	public UISprite rightClaw;
	public float speed = 1.5f;

	void Update() {
		fade(leftClaw);
		fade(rightClaw);
	}

	void fade(UISprite sprite) {
		if (sprite.alpha > 0) {
			sprite.alpha -= Time.deltaTime * speed;
		}
		sprite.enabled = sprite.alpha > 0;
	}

	public void ShowClaw(bool isLeft) {
		UISprite sprite = isLeft ? leftClaw : rightClaw;
		sprite.alpha = 1f;
		sprite.enabled = true;
	}
}
