using System;
using System.Linq;
using UnityEngine;

// A run in the start's scene: the tap on "Play", frames, the level pieces the spawner has laid, and things placed ahead of the robot.
public static class Level {

	public static void Start(Action before = null) {
		Game.Start(before, 60);
	}

	public static void Play(int frames = 100) {
		// No frames are run here, so Run decides the count.
		Game.Tap("Play", 0);
		Run(frames);
	}

	public static void Run(int frames) {
		Host.Frames(frames);
	}

	public static FloorScript[] OnScene() {
		// Inactive floors are skipped.
		return UnityEngine.Object.FindObjectsOfType<FloorScript>().Where(f => f.gameObject.activeInHierarchy).ToArray();
	}

	/// <summary>
	/// A trigger 1 wide and height tall, centered distance ahead and height/2 up so its base is
	/// level with the robot. A height of 2 puts the center 1 up.
	/// </summary>
	public static T Ahead<T>(string name, float distance, float height = 2f) where T : Component {
		GameObject thing = new GameObject(name);
		BoxCollider2D box = thing.AddComponent<BoxCollider2D>();
		box.isTrigger = true;
		box.size = new Vector2(1f, height);
		thing.transform.position = PlatformerCharacter2D.activeObject.transform.position + new Vector3(distance, height / 2f, 0f);
		return thing.AddComponent<T>();
	}
}
