/*
 * Makes this object trail the player by about lateInterval seconds. Each frame it records the
 * player's position, drops samples older than the interval and moves to the oldest remaining one
 * plus its starting offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class DroneFollow : MonoBehaviour {

	public float lateInterval = .5f;

	private Transform player;
	private Vector3 offset;
	private Queue<KeyValuePair<float, Vector3>> playerTrail = new Queue<KeyValuePair<float, Vector3>>();

	void Start() {
		player = PlatformerCharacter2D.activeObject.transform;
		offset = transform.position - player.position;
	}

	void Update() {
		playerTrail.Enqueue(new KeyValuePair<float, Vector3>(Time.time, player.position));
		while (playerTrail.Count > 1 && playerTrail.Peek().Key < Time.time - lateInterval) {
			playerTrail.Dequeue();
		}
		transform.position = playerTrail.Peek().Value + offset;
	}
}
