using System;
using System.Linq;
using UnityEngine;

// Blank level pieces for a run, and the floor holding the robot up as the physics engine would: the scene's art is not here,
// only what the spawner and the robot read of a piece.
public static class Level {

	public static FloorScript[] pieces;

	public static void Start(Action before = null) {
		Game.Start(before, 0);
		pieces = Enumerable.Range(0, 3).Select(i => Piece("Piece" + i, 20f)).ToArray();
		Host.buildScene = () => {
			Scene.Build();
			Lay();
		};
		Lay();
		Run(60);
	}

	static void Lay() {
		SpawnerScript spawner = Camera.main.GetComponent<SpawnerScript>();
		spawner.MinAndMaxHeight = new Vector2(-10f, 10f);
		spawner.prvihNekolikoTerena = spawner.tereni = spawner.tereniMedium = spawner.tereniHard = pieces;
		spawner.tutorialFloor = new[] { pieces[0] };
		spawner.emptyFloor = pieces[0];
		spawner.forReviveFloor = pieces[1].gameObject;
		Ground(new GameObject("StartFloor"), -20f, 20f);
	}

	public static void Play(int frames = 100) {
		Game.Tap("Play", 0);
		Run(frames);
	}

	static FloorScript Piece(string name, float length) {
		GameObject piece = new GameObject(name);
		FloorScript floor = piece.AddComponent<FloorScript>();
		floor.usePooling = true;
		floor.start = new GameObject("start").transform;
		floor.start.parent = piece.transform;
		floor.end = new GameObject("end").transform;
		floor.end.parent = piece.transform;
		floor.end.localPosition = new Vector3(length, 0f, 0f);
		GameObject ground = new GameObject("ground");
		ground.transform.parent = piece.transform;
		Ground(ground, 0f, length);
		GameObject bonus = new GameObject("bonus");
		bonus.transform.parent = piece.transform;
		bonus.transform.localPosition = new Vector3(length / 2f, 1f, 0f);
		floor.dailyBonusPosition = new[] { bonus };
		Host.prefabs[name] = piece;
		return floor;
	}

	static void Ground(GameObject ground, float from, float to) {
		ground.tag = "Floor";
		ground.layer = 11;
		BoxCollider2D box = ground.AddComponent<BoxCollider2D>();
		box.center = new Vector2((from + to) / 2f, -0.5f);
		box.size = new Vector2(to - from, 1f);
	}

	public static void Run(int frames) {
		for (int i = 0; i < frames; i++) {
			Host.Frame();
			Hold(PlatformerCharacter2D.activeObject.rigidbody2D);
		}
	}

	static void Hold(Rigidbody2D body) {
		Vector3 p = body.transform.position;
		foreach (BoxCollider2D box in UnityEngine.Object.FindObjectsOfType<BoxCollider2D>().Where(b => b.tag == "Floor" && b.gameObject.activeInHierarchy)) {
			Bounds ground = box.bounds;
			if (p.x >= ground.min.x && p.x <= ground.max.x && p.y < ground.max.y && p.y > ground.min.y - 1f && body.velocity.y <= 0f) {
				body.transform.position = new Vector3(p.x, ground.max.y, p.z);
				body.velocity = new Vector2(body.velocity.x, 0f);
			}
		}
	}

	public static FloorScript[] OnScene() {
		return UnityEngine.Object.FindObjectsOfType<FloorScript>().Where(f => f.gameObject.activeInHierarchy).ToArray();
	}
}
