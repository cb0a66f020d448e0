using UnityEngine;

// Blink effect of a weapon model shown in the UI: mats are the blink-shader materials that
// AsyncLoadWeapon swapped onto the model's renderers.
public class WeaponUIBlink : MonoBehaviour {
	public Material[] mats;
}
