using UnityEngine;

// The crosshair on the mission HUD: art only, nothing reads or drives it here.
public class CrossHairManager : MonoBehaviour {
}
