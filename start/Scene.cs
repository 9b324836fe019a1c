using System;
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
			Root("deadPlayerHolder")
		};
		roots[8].tag = "MainCamera";
		GameObject robot = roots[9];
		robot.tag = "Player";
		Child(robot, "RobotAnimation", typeof(Animator), typeof(KickHelp));
		Child(robot, "holder", typeof(CircleCollider2D), typeof(HangEnd));
		Child(roots[11], "deadPlayer", typeof(DeadPlayerScript)).GetComponent<DeadPlayerScript>().standOnWhat = floorLayers;
		typeof(PlatformerCharacter2D).GetField("whatIsGround", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(robot.GetComponent<PlatformerCharacter2D>(), (LayerMask)floorLayers);
		roots[8].GetComponent<CameraFollow>().player = robot.transform;
		roots[8].GetComponent<MenuScript>().userHolder.AddComponent<SingleUserScript>();
		if (ServerManager.activeObject == null) {
			Kept("MissionManager", typeof(MissionManager));
			Kept("ServerManager", typeof(ServerManager));
		}
		foreach (GameObject root in roots) {
			root.SetActive(true);
		}
	}

	static void Kept(string name, Type component) {
		GameObject manager = new GameObject(name);
		UnityEngine.Object.DontDestroyOnLoad(manager);
		manager.AddComponent(component);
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
