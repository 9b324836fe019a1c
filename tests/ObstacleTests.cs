/*
 * Plays the tutorial-free level with two preset missions and checks how each kind of obstacle
 * changes the robot's speed, animations, mission counters and the end of the run. Each test places
 * or finds an obstacle ahead of the robot, steps the level by a number of frames, and asserts the
 * state at fixed points. Kicks are made with the Swipe helper from RunTests. Every test ends with
 * Game.NoErrors.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ObstacleTests {

	static PlatformerCharacter2D Robot { get { return PlatformerCharacter2D.activeObject; } }

	static Animator Anim { get { return Robot.transform.GetChild(0).GetComponent<Animator>(); } }

	/// <summary>
	/// Presets a crash mission and a pressure pad mission, each starting with 10 left, so tests can
	/// read single decrements. A trambolineLevel above 0 passes 0 to Level.Play instead of 450.
	/// </summary>
	static void Run(int trambolineLevel = 0) {
		Level.Start(() => {
			PlayerPrefs.SetInt("Tutorial", 1);
			PlayerPrefs.SetInt("trambolineLevel", trambolineLevel);
			PlayerPrefs.SetInt("oldMissions", 1);
			PlayerPrefs.SetString("mis1Type", "crash");
			PlayerPrefs.SetFloat("mis1Start", 10);
			PlayerPrefs.SetFloat("mis1Left", 10);
			PlayerPrefs.SetString("mis2Type", "preassurePad");
			PlayerPrefs.SetFloat("mis2Start", 10);
			PlayerPrefs.SetFloat("mis2Left", 10);
		});
		Level.Play(trambolineLevel > 0 ? 0 : 450);
	}

	[Fact]
	public void SlowersHalveTheSpeedForTheirDurationButAKickGoesThrough() {
		Run();
		// The component is added while the barricade is inactive so that Unity runs its Awake and
		// OnEnable only after tipPrepreke is set.
		GameObject barricade = Level.Ahead<Transform>("Barricade", 2f).gameObject;
		barricade.SetActive(false);
		barricade.AddComponent<SlowerScript>().tipPrepreke = SlowerScript.TipPrepreke.NiskaBarikada;
		barricade.SetActive(true);
		Level.Run(10);
		// The normal run speed is 10, so the slower halves it to 5. It also counts one crash,
		// taking mission1 from 10 to 9.
		Assert.Equal(5f, Robot.rigidbody2D.velocity.x, 0.1f);
		Assert.True(Anim.GetBool("Staggering"));
		Assert.Equal(9f, MissionManager.activeObject.mission1.left);
		Level.Run(130);
		Assert.Equal(5f, Robot.rigidbody2D.velocity.x, 0.1f);
		Level.Run(30);
		// The slowdown lasts more than 140 but at most 170 frames, after which the speed is back
		// to 10.
		Assert.Equal(10f, Robot.rigidbody2D.velocity.x, 0.1f);
		StandingZombieScript zombie = Level.Ahead<StandingZombieScript>("Zombie", 12f);
		Level.Run(20);
		Assert.False(zombie.GetComponent<Animator>().GetBool("Stance"));
		Level.Run(20);
		Assert.True(zombie.GetComponent<Animator>().GetBool("Stance"));
		RunTests.Swipe(100f, 0f);
		Level.Run(20);
		// Kicking the zombie leaves the speed unchanged (effect 1) and is not counted as a crash,
		// so mission1 stays at 9.
		Assert.Equal(1f, Robot.movementEffect);
		Assert.True(zombie.GetComponent<Animator>().GetBool("Die"));
		Assert.Equal(9f, MissionManager.activeObject.mission1.left);
		Game.NoErrors();
	}

	[Fact]
	public void SpeedUpAndSlowDownTriggersChangeTheSpeedOnceForTheirDuration() {
		Run();
		SpeedUpTriggerScript speedUp = Level.Ahead<SpeedUpTriggerScript>("SpeedUp", 2f);
		speedUp.speedUpPercent = 50;
		speedUp.speedUpDuration = 2;
		Level.Run(10);
		// A 50 percent speed up takes 10 to 15, and a 40 percent slow down later takes it to 6.
		Assert.Equal(15f, Robot.rigidbody2D.velocity.x, 0.1f);
		Level.Run(100);
		Assert.Equal(10f, Robot.rigidbody2D.velocity.x, 0.1f);
		SlowDownTriggerScript slowDown = Level.Ahead<SlowDownTriggerScript>("SlowDown", 6f);
		slowDown.slowDownPercent = 40;
		slowDown.slowDownDuration = 2;
		// The kick is made while the slow down trigger is still ahead, so the test also shows that
		// a kick does not stop the trigger from firing.
		RunTests.Swipe(100f, 0f);
		Level.Run(60);
		Assert.Equal(6f, Robot.rigidbody2D.velocity.x, 0.1f);
		Level.Run(50);
		Assert.Equal(10f, Robot.rigidbody2D.velocity.x, 0.1f);
		Game.NoErrors();
	}

	[Fact]
	public void AKickedTallWallOnlyStaggersButAKillerWallEndsTheRun() {
		Run();
		TallWallScript tallWall = Level.Ahead<TallWallScript>("TallWall", 6f);
		// The added Piece stands in for a board fragment. The kick must detach it and give it a
		// Rigidbody.
		Transform board = tallWall.transform.GetChild(0).GetChild(0);
		Transform piece = new GameObject("Piece").transform;
		piece.parent = board;
		RunTests.Swipe(100f, 0f);
		Level.Run(2);
		// A kicked tall wall only slows the robot to 0.7 and the run goes on. A killer wall ends
		// it even when kicked, and counts a second crash (9 to 8).
		Assert.Equal(0.7f, Robot.movementEffect, 3);
		Assert.Null(piece.parent);
		Assert.NotNull(piece.GetComponent<Rigidbody>());
		Assert.False(CameraFollow.endGame);
		Level.Run(50);
		Assert.Equal(1f, Robot.movementEffect);
		KillerWallScript killerWall = Level.Ahead<KillerWallScript>("KillerWall", 6f);
		RunTests.Swipe(100f, 0f);
		Level.Run(2);
		Assert.True(CameraFollow.endGame);
		Assert.True(Anim.GetBool("Dead"));
		Assert.False(Robot.boxColider2d.enabled);
		Assert.Equal("Killer", killerWall.name);
		Assert.False(killerWall.collider2D.enabled);
		Assert.Equal(8f, MissionManager.activeObject.mission1.left);
		Game.NoErrors();
	}

	[Fact]
	public void TheTrampolineLessonsPressurePadBouncesTheRobotUpOnce() {
		Run(1);
		PreasurePadScript pad = null;
		// Steps one frame at a time, up to 1000, picking up the first pad as soon as one exists
		// and stopping once its collider is disabled, which marks that it fired.
		for (int i = 0; i < 1000 && (pad == null || pad.collider2D.enabled); i++) {
			Level.Run(1);
			pad = pad ?? UnityEngine.Object.FindObjectsOfType<PreasurePadScript>().FirstOrDefault();
		}
		Assert.False(pad.collider2D.enabled);
		Assert.Equal(0f, Robot.rigidbody2D.velocity.x);
		Assert.Equal(30f, Robot.rigidbody2D.velocity.y, 0.01f);
		// At the bounce the horizontal speed is 0, the vertical speed is 30 and the drag is raised
		// to 5.1. Twenty frames later the drag is back to 0.01 and mission2 still shows a single
		// count.
		Assert.Equal(5.1f, Robot.rigidbody2D.drag);
		Assert.True(pad.transform.GetChild(0).GetComponent<Animator>().GetBool("Trigger"));
		Assert.Equal(9f, MissionManager.activeObject.mission2.left);
		Level.Run(20);
		Assert.Equal(0.01f, Robot.rigidbody2D.drag);
		Assert.True(Robot.transform.position.y > 4f);
		Assert.Equal(9f, MissionManager.activeObject.mission2.left);
		Game.NoErrors();
	}

	[Fact]
	public void ReleasedDronesCloseInToFollowTheRobotAndASecondReleaseDuringTheAttackEndsTheRun() {
		Run();
		ChasingDronesControllerScipt controller = new GameObject("ChasingDrones").AddComponent<ChasingDronesControllerScipt>();
		DroneFollow drone = new GameObject("Drone").AddComponent<DroneFollow>();
		drone.transform.position = Robot.transform.position + new Vector3(-3f, 2f, 0f);
		drone.enabled = false;
		controller.drones = new[] { drone };
		// Go enables the drones with a lateInterval of 0.65. Releasing them lowers it to 0.5.
		controller.SendMessage("Go");
		Assert.True(drone.enabled);
		Assert.Equal(0.65f, drone.lateInterval, 3);
		Level.Run(20);
		controller.ReleaseTheDrones();
		List<float> trail = new List<float>();
		for (int i = 0; i < 100; i++) {
			Level.Run(1);
			trail.Add(Robot.transform.position.x);
		}
		Assert.Equal(0.5f, drone.lateInterval, 3);
		// The drone should be at the robot's x from 0.5 seconds earlier, minus 3. For example,
		// with a frame time of 0.02 that is 25 entries back, index 74 of the 100 recorded.
		Assert.Equal(trail[trail.Count - 1 - (int)(0.5f / Host.frameTime)] - 3f, drone.transform.position.x, 0.5f);
		Assert.Equal(2f, drone.transform.position.y, 0.1f);
		// A second release while the drones are attacking kills the robot on the next frames.
		controller.ReleaseTheDrones();
		Level.Run(2);
		Assert.True(CameraFollow.endGame);
		Assert.True(Anim.GetBool("Dead"));
		Game.NoErrors();
	}

	[Fact]
	public void CarsAndWr3xStartTheirAttackAsTheRobotComesNear() {
		Run();
		CarScript car = Level.Ahead<CarScript>("Car", 25f);
		Animation drive = car.transform.GetChild(0).animation;
		drive["CarDrive"].speed = 1f;
		Level.Run(1);
		// On its first frame the car has moved to one of its allowed heights. Its drive animation
		// stays idle at 41 frames and is playing by 76.
		Assert.Contains(car.transform.position.y, car.yPositions);
		Assert.False(drive.isPlaying);
		Level.Run(40);
		Assert.False(drive.isPlaying);
		Level.Run(35);
		Assert.True(drive.IsPlaying("CarDrive"));
		GameObject wr3x = new GameObject("Wr3x");
		Animation attack = wr3x.AddComponent<Animation>();
		attack["Wr3xAttack"].speed = 1f;
		wr3x.AddComponent<Wr3xAttackScript>();
		Transform help = wr3x.transform.GetChild(0).GetChild(0);
		help.gameObject.AddComponent<Wr3xAttackHelpScript>();
		Assert.False(attack.isPlaying);
		// The attack starts only when the helper child receives OnBecameVisible.
		help.gameObject.SendMessage("OnBecameVisible");
		Assert.True(attack.IsPlaying("Wr3xAttack"));
		Game.NoErrors();
	}
}
