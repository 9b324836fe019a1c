/*
 * Controls a group of chasing drones by shifting each drone's lateInterval around a baseline saved
 * when Go runs. Go must run before either coroutine, because they read droneIntervals.
 * ReleaseTheDrones enables the drones, starts PrepareDrones and schedules StopAttack after
 * droneAttackLength seconds.
 */
using UnityEngine;
using System.Collections;

public class ChasingDronesControllerScipt : MonoBehaviour {

	public DroneFollow[] drones;
	private float droneTimer;
	private float[] droneIntervals;
	
	public float droneAttackLength = 5f;

	void Go() {
		int i=0;
		droneIntervals = new float[drones.Length];
		foreach(DroneFollow drone in drones) {
			droneIntervals[i] = drone.lateInterval;
			drone.lateInterval += .15f;
			drone.enabled = true;
			i++;
		}
	}

	public void PlayerMustDie() {
		
	}

  	public void ReleaseTheDrones() {
		// droneTimer is 0 until the first release, so only a second release within
		// droneAttackLength seconds of the last one cancels the pending StopAttack and kills the
		// player.
		if(droneTimer + droneAttackLength > Time.time && droneTimer != 0f) {
			CancelInvoke("StopAttack");
			PlatformerCharacter2D.activeObject.AnimateDie();
		} else if (!CameraFollow.endGame) {
			foreach(DroneFollow drone in drones) {
				drone.enabled = true;
			}
			StartCoroutine("PrepareDrones");
			droneTimer = Time.time;
			Invoke("StopAttack", droneAttackLength);
		}
	}

	private void StopAttack() {
		int i=0;
		foreach(DroneFollow drone in drones) {
			drone.lateInterval += .15f;
			i++;
		}
	}

	private IEnumerator UnPrepareDrones() {
		StopCoroutine("PrepareDrones");
		int endCount = 0;
		while(endCount != drones.Length){
			endCount = 0;
			for (int i=0;i<drones.Length;i++) {
				// Raises each drone by 0.01 per frame until it is 0.15 above its baseline; the
				// loop ends only in a frame where every drone has arrived.
				if (drones[i].lateInterval < droneIntervals[i] + .15f) {
					drones[i].lateInterval += .01f;
				} else {
					endCount++;
				}
			}
			yield return null;
		}

		foreach(DroneFollow drone in drones) {
			drone.enabled = false;
		}
	}

	private IEnumerator PrepareDrones() {
		StopCoroutine("UnPrepareDrones");
		int endCount = 0;
		while(endCount != drones.Length){
			endCount = 0;
			for (int i=0;i<drones.Length;i++) {
				// Go leaves each drone 0.15 above its baseline, so this takes about 15 frames at
				// 0.01 per frame; a drone stops once another step would reach its baseline.
				if (drones[i].lateInterval - .01f > droneIntervals[i]) {
					drones[i].lateInterval -= .01f;
				} else {
					endCount++;
				}
			}
			yield return null;
		}
	}
	
}
