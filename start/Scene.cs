/*
 * Builds the scene in one pass: roots are made inactive with their components, then references are
 * wired (camera target, player colliders and tuning, the spawner's pieces and pickups), and the
 * roots are switched on last. Pieces, pickups and player prefabs go into Host.prefabs, whose
 * setter takes them out of Host.objects. Persistent objects and most prefabs are built only while
 * ServerManager.activeObject is null, since a level load calls Build again.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The host's part of the scene: the GameObjects that carry the game's scripts, as the scene holds them.
public static class Scene {

	/// <summary>
	/// Layers 11 and 12 as a mask: 2048 + 4096 = 6144. Piece puts its ground on layer 11.
	/// </summary>
	const int floorLayers = (1 << 11) + (1 << 12);

	public static void Build() {
		// Later steps reach roots by index (5 SystemMessaging, 8 Main Camera, 9 Robot-0, 11
		// deadPlayerHolder), so reordering this list means updating those indices.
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
			Root("MissionCompletedTextShadow", typeof(TextMesh), typeof(SetRenderQueue)),
			Root("MisteryBoxHolder", typeof(Animator), typeof(MysteryBoxScript))
		};
		Child(Child(roots[5], "SystemMessage", typeof(Animator)), "SystemText", typeof(TextMesh), typeof(SetRenderQueue));
		GameObject camera = roots[8];
		// Camera.main finds the camera by this tag, and AdColonyOnExit reaches CameraFollow
		// through it.
		camera.tag = "MainCamera";
		camera.GetComponent<CameraFollow>().player = roots[9].transform;
		MenuScript menu = camera.GetComponent<MenuScript>();
		menu.userHolder.AddComponent<SingleUserScript>();
		menu.rewardIcons = Enumerable.Range(0, 8).Select(i => new Sprite()).ToArray();
		menu.buttonShield.name = "ButtonShield";
		menu.buttonShield.SetActive(false);
		menu.buttonHeadStart.name = "ButtonHeadStart";
		menu.buttonHeadStart.SetActive(false);
		SpawnerScript spawner = camera.GetComponent<SpawnerScript>();
		FloorScript floor = Piece("Floor", 20f);
		// The chained assignment stores one array object in all five fields, so replacing its
		// element through any one of them changes all five.
		spawner.prvihNekolikoTerena = spawner.tereni = spawner.tereniMedium = spawner.tereniHard = spawner.tutorialFloor = new[] { floor };
		spawner.emptyFloor = floor;
		spawner.forReviveFloor = floor.gameObject;
		spawner.learnPreasurePad = Piece("LearnPreasurePad", 20f, "PreasurePad", typeof(PreasurePadScript));
		spawner.learnWarp = Piece("LearnWarp", 20f, "WarpRings");
		spawner.warpZoneStart = Piece("WarpZoneStart", 20f);
		spawner.warpZone = new[] { Piece("WarpZone", 20f) };
		spawner.warpZoneEnd = Piece("WarpZoneEnd", 20f, "WarpRings");
		spawner.bonusCrate = Pickup("Crate", typeof(CrateScript));
		spawner.dailyMisteryBox = Pickup("MysteryBox", typeof(DailyMisteryBox));
		// Instantiating the FloorScript clones its whole piece; placed at x = -20, its ground
		// spans -20 to 0 because the end marker sits at local x 20.
		UnityEngine.Object.Instantiate(floor, new Vector3(-20f, 0f, 0f), Quaternion.identity);
		GameObject robot = roots[9];
		robot.tag = "Player";
		robot.GetComponent<BoxCollider2D>().center = new Vector2(0f, 1f);
		robot.GetComponent<CircleCollider2D>().center = new Vector2(0f, 0.5f);
		robot.rigidbody2D.gravityScale = 4f;
		Child(robot, "RobotAnimation", typeof(Animator), typeof(KickHelp));
		Child(robot, "holder", typeof(CircleCollider2D), typeof(HangEnd)).transform.localPosition = new Vector3(0f, 1.5f, 0f);
		PlatformerCharacter2D character = robot.GetComponent<PlatformerCharacter2D>();
		character.barsShield = Enumerable.Range(0, 10).Select(i => Child(robot, "ShieldBar" + i, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>()).ToArray();
		// The cast is needed: FieldInfo.SetValue does not convert a boxed int to LayerMask and
		// throws on the mismatch.
		Inspector(character, "whatIsGround", (LayerMask)floorLayers);
		Inspector(character, "jumpForce", new Vector2(400f, 600f));
		Inspector(character, "doubleJumpForce", new Vector2(400f, 600f));
		character.preasurePadForce = new Vector2(0f, 1500f);
		Child(roots[11], "deadPlayer", typeof(DeadPlayerScript)).GetComponent<DeadPlayerScript>().standOnWhat = floorLayers;
		// Kept objects outlive a level load and LoadScene does not clear Host.prefabs, so without
		// this guard a rebuild would create the kept objects again.
		if (ServerManager.activeObject == null) {
			Kept("MissionManager", typeof(MissionManager));
			Kept("ServerManager", typeof(ServerManager));
			Child(Kept("TotalLoading"), "LoadingScreen", typeof(Animator), typeof(LoadingAnimEvent));
			Prefab("Player", typeof(SingleUserScript));
			Prefab("FriendThumb", typeof(SingleUserScript));
			// Makes 26 prefabs under Letters/LetterA to Letters/LetterZ, each object named after
			// the last segment, e.g. LetterA.
			foreach (char letter in "ABCDEFGHIJKLMNOPQRSTUVWXYZ") {
				Pickup("Letters/Letter" + letter, typeof(DailyLetterScript));
			}
		}
		// Switched on only now, after every reference is set, so scripts wake against a fully
		// wired scene.
		foreach (GameObject root in roots) {
			root.SetActive(true);
		}
	}

	/// <summary>
	/// GetField with these flags finds neither public fields nor private fields of a base class; it
	/// then returns null and SetValue throws NullReferenceException.
	/// </summary>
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

	/// <summary>
	/// Keyed by the full path but named after the text past the last '/'; a repeated path
	/// overwrites the earlier entry.
	/// </summary>
	static GameObject Prefab(string path, params Type[] components) {
		GameObject prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		Host.prefabs[path] = prefab;
		foreach (Type component in components) {
			prefab.AddComponent(component);
		}
		return prefab;
	}

	static GameObject Pickup(string path, Type script) {
		GameObject pickup = Prefab(path, typeof(BoxCollider2D), script);
		pickup.collider2D.isTrigger = true;
		return pickup;
	}

	/// <summary>
	/// For length 20: end marker at x 20, ground x 0 to 20 and y -1 to 0, trigger zone y 0 to 10,
	/// bonus spot (10, 1), crate spot (15, 0.5), and with onIt a trigger child at x 4.5 to 5.5, y 0
	/// to 2, carrying scripts, which are ignored when onIt is null.
	/// </summary>
	static FloorScript Piece(string name, float length, string onIt = null, params Type[] scripts) {
		GameObject piece = new GameObject(name);
		FloorScript floor = piece.AddComponent<FloorScript>();
		floor.usePooling = true;
		floor.start = Child(piece, "start").transform;
		floor.end = Child(piece, "end").transform;
		floor.end.localPosition = new Vector3(length, 0f, 0f);
		GameObject ground = Child(piece, "Ground", typeof(BoxCollider2D));
		ground.tag = "Floor";
		ground.layer = 11;
		Box(ground, 0f, length, -1f, 0f);
		GameObject zone = Child(piece, "Correct", typeof(BoxCollider2D));
		zone.tag = "FloorZona";
		Box(zone, 0f, length, 0f, 10f).isTrigger = true;
		floor.dailyBonusPosition = new[] { Child(piece, "DailyBonus") };
		floor.dailyBonusPosition[0].transform.localPosition = new Vector3(length / 2f, 1f, 0f);
		floor.cratePosition = new[] { Child(piece, "CrateSpot") };
		floor.cratePosition[0].transform.localPosition = new Vector3(length * 3f / 4f, 0.5f, 0f);
		if (onIt != null) {
			Box(Child(piece, onIt, scripts.Prepend(typeof(BoxCollider2D)).ToArray()), length / 4f - 0.5f, length / 4f + 0.5f, 0f, 2f).isTrigger = true;
		}
		// Registered last because Unscene walks the subtree as it stands, so every child built
		// above leaves the scene too.
		Host.prefabs[name] = piece;
		return floor;
	}

	/// <summary>
	/// E.g. from 0 to 20, bottom -1, top 0 gives center (10, -0.5), size (20, 1); the owner must
	/// already carry a BoxCollider2D.
	/// </summary>
	static BoxCollider2D Box(GameObject owner, float from, float to, float bottom, float top) {
		BoxCollider2D box = owner.GetComponent<BoxCollider2D>();
		box.center = new Vector2((from + to) / 2f, (bottom + top) / 2f);
		box.size = new Vector2(to - from, top - bottom);
		return box;
	}

	static GameObject Root(string name, params Type[] components) {
		GameObject root = new GameObject(name);
		root.SetActive(false);
		foreach (Type component in components) {
			root.AddComponent(component);
		}
		return root;
	}

	/// <summary>
	/// Active itself, but under an inactive root it stays inactive in hierarchy until Build
	/// switches the root on.
	/// </summary>
	static GameObject Child(GameObject parent, string name, params Type[] components) {
		GameObject child = Root(name, components);
		child.transform.parent = parent.transform;
		child.SetActive(true);
		return child;
	}
}
