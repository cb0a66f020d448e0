using UnityEngine;

// The host's scene builders: each area registers its scenes in its own Scenes<Area>.cs.
public static partial class Scenes {
	static partial void RegisterMap();
	static partial void RegisterShopEquip();
	static partial void RegisterScore();
	static partial void RegisterMission();

	public static void RegisterAll() {
		RegisterMap();
		RegisterShopEquip();
		RegisterScore();
		RegisterMission();
	}

	// Every scene holds the device's receiver: loads destroy kept objects, so one per scene.
	static void Scene(string name, System.Action build) {
		Host.RegisterScene(name, () => {
			build();
			new GameObject("SomeCallBacks").AddComponent<SomeCallBacks>();
		});
	}
}
