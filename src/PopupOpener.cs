using UnityEngine;

/// <summary>
/// Opens the popups of the equip, weapon and spinner screens: a copy of a prefab placed under the
/// screen's camera, at unit scale and at a depth z in front of the screen.
/// </summary>
public static class PopupOpener {

	public static Transform Open(Transform prefab, Transform camera, float z) {
		Transform clone = UnityEngine.Object.Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity) as Transform;
		clone.parent = camera;
		clone.localScale = new Vector3(1, 1, 1);
		clone.localPosition = new Vector3(0, 0, z);
		return clone;
	}

	// The "not enough money" popup for the cost r; its buttons send their messages to owner.
	public static void ShowLuckOfMoney(GameObject luckOfMoneyPrefab, Transform camera, GameObject owner, Resource r) {
		LuckOfMoneyController luck = Open(luckOfMoneyPrefab.transform, camera, -13).GetComponent<LuckOfMoneyController>();
		luck.pushNotificationObject = owner;
		luck.resource = r;
		luck.updateData();
	}
}
