using UnityEngine;

/// <summary>
/// A weapon's level stars: one star per level the weapon can reach, the reached ones lit.
/// </summary>
public class UIWeaponStarController : MonoBehaviour {
	public UISprite[] stars;

	public void setStar(int maxLevel, int level) {
		for (int i = 0; i < stars.Length; i++) {
			stars[i].gameObject.SetActive(i < maxLevel);
			stars[i].spriteName = i < level ? "star" : "starGray";
		}
	}
}
