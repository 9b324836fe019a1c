using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The host's part of the scene: the GameObjects that carry the game's scripts, as the scene holds them.
public static class Scene {

	const int floorLayers = (1 << 11) + (1 << 12);

	public static void Build() {
		GameObject[] roots = {
			Root("LanguageManager", typeof(LanguageManager)),
			Root("CoinManager", typeof(CoinManager)),
			Root("SoundManager", typeof(SoundManager)),
			Root("RewardsScript", typeof(RewardsScript)),
			Root("DailyManager", typeof(DailyManagerScript)),
			Root("SystemMessaging", typeof(SystemMessaging)),
			Root("MyUnityAdsScript", typeof(MyUnityAdsScript)),
			Root("AdColonyOnExit", typeof(AdColonyOnExit)),
			Root("Main Camera", typeof(Camera), typeof(SpawnerScript), typeof(CameraFollow), typeof(MenuScript)),
			Root("Robot-0", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(CircleCollider2D), typeof(PlatformerCharacter2D), typeof(Platformer2DUserControl), typeof(ScoreManager)),
			Root("FloorPool", typeof(FloorManager)),
			Root("deadPlayerHolder"),
			Root("MissionCompletedText", typeof(TextMesh), typeof(SetRenderQueue)),
			Root("MisteryBoxHolder", typeof(Animator), typeof(MysteryBoxScript))
		};
		Child(Child(roots[5], "SystemMessage", typeof(Animator)), "SystemText", typeof(TextMesh), typeof(SetRenderQueue));
		GameObject camera = roots[8];
		camera.tag = "MainCamera";
		camera.GetComponent<CameraFollow>().player = roots[9].transform;
		MenuScript menu = camera.GetComponent<MenuScript>();
		menu.userHolder.AddComponent<SingleUserScript>();
		menu.rewardIcons = Enumerable.Range(0, 8).Select(i => new Sprite()).ToArray();
		menu.buttonShield.name = "ButtonShield";
		menu.buttonShield.SetActive(false);
		menu.buttonHeadStart.name = "ButtonHeadStart";
		menu.buttonHeadStart.SetActive(false);
		GameObject robot = roots[9];
		robot.tag = "Player";
		Child(robot, "RobotAnimation", typeof(Animator), typeof(KickHelp));
		Child(robot, "holder", typeof(CircleCollider2D), typeof(HangEnd));
		PlatformerCharacter2D character = robot.GetComponent<PlatformerCharacter2D>();
		character.barsShield = Enumerable.Range(0, 10).Select(i => Child(robot, "ShieldBar" + i, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>()).ToArray();
		Inspector(character, "whatIsGround", (LayerMask)floorLayers);
		Child(roots[11], "deadPlayer", typeof(DeadPlayerScript)).GetComponent<DeadPlayerScript>().standOnWhat = floorLayers;
		if (ServerManager.activeObject == null) {
			Kept("MissionManager", typeof(MissionManager));
			Kept("ServerManager", typeof(ServerManager));
			Child(Kept("TotalLoading"), "LoadingScreen", typeof(Animator), typeof(LoadingAnimEvent));
			Prefab("Player", typeof(SingleUserScript));
			Prefab("FriendThumb", typeof(SingleUserScript));
		}
		foreach (GameObject root in roots) {
			root.SetActive(true);
		}
	}

	static void Inspector(object component, string field, object value) {
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
	}

	static GameObject Kept(string name, params Type[] components) {
		GameObject kept = new GameObject(name);
		UnityEngine.Object.DontDestroyOnLoad(kept);
		foreach (Type component in components) {
			kept.AddComponent(component);
		}
		return kept;
	}

	static void Prefab(string name, Type component) {
		GameObject prefab = new GameObject(name);
		Host.prefabs[name] = prefab;
		prefab.AddComponent(component);
	}

	static GameObject Root(string name, params Type[] components) {
		GameObject root = new GameObject(name);
		root.SetActive(false);
		foreach (Type component in components) {
			root.AddComponent(component);
		}
		return root;
	}

	static GameObject Child(GameObject parent, string name, params Type[] components) {
		GameObject child = Root(name, components);
		child.transform.parent = parent.transform;
		child.SetActive(true);
		return child;
	}
}
