/*
 * Drives the running game through simulated pointer swipes, buttons and keys, and checks the floor
 * layout, scoring, movement moves, tutorial pauses, crates and rails. Swipe presses at screen
 * point 640,360 and moves by the given offset across single frames; Tap is a zero-length swipe.
 * PiecesEndToEnd checks after any step that the laid floor pieces form one gapless line, and
 * NextCrate steps the level until a crate is close ahead. Most tests turn the tutorial off through
 * the Tutorial preference before Play.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests {

	static PlatformerCharacter2D Robot { get { return PlatformerCharacter2D.activeObject; } }

	static Animator Anim { get { return Robot.transform.GetChild(0).GetComponent<Animator>(); } }

	internal static void Swipe(float dx, float dy) {
		// Clears whatever was pointed at before, so each swipe starts fresh. The press, the move
		// and the release each get their own frames, and two more frames let the result take
		// effect.
		Host.pointed = null;
		Host.pointer = new Vector3(640f, 360f, 0f);
		Host.MouseDown();
		Level.Run(1);
		Host.pointer = new Vector3(640f + dx, 360f + dy, 0f);
		Level.Run(1);
		Host.MouseUp();
		Level.Run(2);
	}

	static void Tap() {
		// Puts 110 ms of wall-clock time before each tap so that taps in a row are spaced apart in
		// real time, not only in frames.
		System.Threading.Thread.Sleep(110);
		Swipe(0f, 0f);
	}

	static void HandShown(Func<bool> disabled) {
		// The wait is measured in wall-clock time, up to 3 seconds, because the tutorial pause can
		// hold game time near zero. The assertion fails if the flag is still set when time runs
		// out.
		DateTime until = DateTime.Now.AddSeconds(3);
		while (disabled() && DateTime.Now < until) {
			Level.Run(1);
		}
		Assert.False(disabled());
	}

	static void PiecesEndToEnd() {
		// Sorts the pieces by start x and requires each end to meet the next start to 3 decimal
		// places. With fewer than two pieces nothing is checked.
		FloorScript[] laid = Level.OnScene().OrderBy(f => f.start.position.x).ToArray();
		for (int i = 1; i < laid.Length; i++) {
			Assert.Equal(laid[i - 1].end.position.x, laid[i].start.position.x, 3);
		}
	}

	[Fact]
	public void PlayLaysPiecesEndToEndThatTheRobotRunsOnScoringDistanceTimesMultiplierAndATapLiftsIt() {
		Level.Start(() => {
			PlayerPrefs.SetInt("Tutorial", 1);
			PlayerPrefs.SetInt("multiplier", 3);
		});
		Assert.False(Platformer2DUserControl.start);
		Level.Play(450);
		float x = Robot.transform.position.x;
		Assert.True(Platformer2DUserControl.start);
		Assert.False(CameraFollow.tutorijalBool);
		Assert.InRange(Camera.main.transform.position.x, x - 3f, x + 1f);
		Assert.Equal(-15.2f, Camera.main.transform.position.z, 0.1f);
		Assert.True(Robot.grounded);
		Assert.Equal(0f, Robot.transform.position.y, 3);
		Assert.InRange(Robot.rigidbody2D.velocity.x, 9.9f, 10.1f);
		FloorScript[] laid = Level.OnScene();
		// Single throws unless exactly one piece covers x on the half-open span [start, end), so
		// this also shows that pieces do not overlap under the robot.
		Assert.Same(laid.Single(f => f.start.position.x <= x && x < f.end.position.x), Robot.currentFloor);
		Assert.True(laid.Max(f => f.end.position.x) > x + 10f);
		PiecesEndToEnd();
		Assert.True(ScoreManager.multiplier > 1);
		// The score is the distance run times the multiplier, within half a unit. For example,
		// with multiplier 3 and x = 20 it must lie between 58.5 and 60.
		Assert.InRange(ScoreManager.activeObject.currentScore, ScoreManager.multiplier * (x - 0.5f), ScoreManager.multiplier * x);
		// The shown score is the whole-number part of the current score.
		Assert.Equal(((int)ScoreManager.activeObject.currentScore).ToString(), Game.Text("CurrentRun"));
		Tap();
		Level.Run(10);
		Assert.True(Robot.transform.position.y > 1f);
		Game.NoErrors();
	}

	[Fact]
	public void APieceLeftBehindGoesToThePoolAndComesBackAheadAsNew() {
		Level.Start(() => PlayerPrefs.SetInt("Tutorial", 1));
		Level.Play(450);
		// Takes the nearest piece that starts more than 5 units ahead. The two triggers are placed
		// 2 and 8 units into it; Ahead takes a distance from the robot, so the robot's x is
		// subtracted.
		FloorScript first = Level.OnScene().Where(f => f.start.position.x > Robot.transform.position.x + 5f).OrderBy(f => f.start.position.x).First();
		SpeedUpTriggerScript speedUp = Level.Ahead<SpeedUpTriggerScript>("SpeedUp", first.start.position.x + 2f - Robot.transform.position.x);
		speedUp.transform.parent = first.transform;
		PreasurePadScript pad = Level.Ahead<PreasurePadScript>("Pad", first.start.position.x + 8f - Robot.transform.position.x);
		pad.transform.parent = first.transform;
		Level.Run(150);
		// The Letter child is added after the triggers have fired, so the test can check that
		// pooling clears the bonus slot.
		new GameObject("Letter").transform.parent = first.dailyBonusPosition[0].transform;
		Assert.False(pad.collider2D.enabled);
		Assert.False(speedUp.activeEffect);
		// Steps until the piece is parented to the pool, at most 2000 frames, checking the layout
		// after every frame.
		for (int i = 0; i < 2000 && first.transform.parent == null; i++) {
			Level.Run(1);
			PiecesEndToEnd();
		}
		Assert.Equal("FloorPool", first.transform.parent.name);
		Assert.False(first.gameObject.activeSelf);
		Assert.Equal(0, first.dailyBonusPosition[0].transform.childCount);
		// Counts the floor clones before the piece returns. The same count afterwards shows that
		// it was reused and not instantiated again.
		int made = Host.objects.Count(g => g && g.name == "Floor(Clone)");
		Level.Run(2);
		Assert.True(first.gameObject.activeSelf);
		Assert.Null(first.transform.parent);
		Assert.Equal(Level.OnScene().Max(f => f.start.position.x), first.start.position.x);
		PiecesEndToEnd();
		// Both triggers are active again, so a reused piece brings its obstacles back as new.
		Assert.True(pad.collider2D.enabled);
		Assert.True(speedUp.activeEffect);
		Assert.Equal(made, Host.objects.Count(g => g && g.name == "Floor(Clone)"));
		Game.NoErrors();
	}

	[Fact]
	public void TheWarpLessonsRingsSpeedTheRobotThroughTheWarpZoneUntilTheRingsAtItsEnd() {
		Level.Start(() => {
			PlayerPrefs.SetInt("Tutorial", 1);
			PlayerPrefs.SetInt("warpLevel", 1);
		});
		Level.Play(0);
		for (int i = 0; i < 1000 && Robot.transform.position.x < 14f; i++) {
			Level.Run(1);
		}
		SlowDownTriggerScript slowDown = Level.Ahead<SlowDownTriggerScript>("SlowDown", 1f);
		slowDown.slowDownPercent = 50;
		slowDown.slowDownDuration = 4;
		// Steps until the warp's 1.7 speed factor is set. The slow down placed just before must
		// not keep it from being reached.
		for (int i = 0; i < 1000 && Robot.movementEffect != 1.7f; i++) {
			Level.Run(1);
		}
		Assert.Equal("LearnWarp(Clone)", Robot.currentFloor.name);
		Assert.Equal(1.7f, Robot.movementEffect);
		Assert.True(PlayerPrefs.HasKey("Warped"));
		Level.Run(100);
		Assert.StartsWith("WarpZone", Robot.currentFloor.name);
		// Inside the warp zone the normal speed of 10 times 1.7 gives 17, and the factor stays
		// until the robot is on the WarpZoneEnd piece.
		Assert.Equal(17f, Robot.rigidbody2D.velocity.x, 0.1f);
		Level.Run(100);
		Assert.Equal(1.7f, Robot.movementEffect);
		for (int i = 0; i < 1000 && Robot.movementEffect != 1f; i++) {
			Level.Run(1);
		}
		Assert.Equal("WarpZoneEnd(Clone)", Robot.currentFloor.name);
		Level.Run(10);
		Assert.Equal(10f, Robot.rigidbody2D.velocity.x, 0.1f);
		Game.NoErrors();
	}

	[Fact]
	public void TheFirstPlayIsATutorialWhoseTriggersStopTimeUntilTheShownMoveIsMade() {
		// No preferences are set, so the first play runs the tutorial.
		Level.Start();
		Level.Play(450);
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		Assert.True(CameraFollow.tutorijalBool);
		Tap();
		Assert.True(Robot.grounded);

		Level.Ahead<JumpTriggerScript>("JumpTrigger", 2f);
		Level.Run(30);
		Assert.Equal(LanguageManager.jumpTutorialText, Game.Text("TutorailText"));
		// Each tutorial trigger nearly stops game time and shows its text until the matching move
		// is made, after which the time scale goes back to 1.
		Assert.True(Time.timeScale < 0.01f);
		HandShown(() => Platformer2DUserControl.disableJump);
		Tap();
		Level.Run(10);
		Assert.False(Robot.grounded);
		Assert.True(Robot.rigidbody2D.velocity.y > 0f);
		Assert.Equal(1f, Time.timeScale);
		Level.Run(200);

		Level.Ahead<SlideTriggerScript>("SlideTrigger", 2f);
		Level.Run(30);
		Assert.Equal(LanguageManager.slideTutorialText, Game.Text("TutorailText"));
		HandShown(() => Platformer2DUserControl.disableSlide);
		Swipe(0f, -100f);
		Level.Run(20);
		Assert.True(Anim.GetBool("Slide"));
		Assert.Equal(1f, Time.timeScale);

		Level.Ahead<KickTriggerScript>("KickTrigger", 2f);
		Level.Run(30);
		Assert.Equal(LanguageManager.kickTutorialText, Game.Text("TutorailText"));
		HandShown(() => Platformer2DUserControl.disableKick);
		Swipe(100f, 0f);
		Level.Run(5);
		Assert.True(Robot.kickTemp > 0f);
		Assert.True(Anim.GetBool("KickStart"));
		// After the three lessons all three disable flags are set again.
		Assert.True(Platformer2DUserControl.disableJump && Platformer2DUserControl.disableSlide && Platformer2DUserControl.disableKick);
		Game.NoErrors();
	}

	[Fact]
	public void ATapJumpsTheJumpKeyJumpsOnceMoreInTheAirAndASwipeDownThereSlamsDown() {
		Level.Start(() => PlayerPrefs.SetInt("Tutorial", 1));
		Level.Play(450);
		Tap();
		Assert.False(Robot.grounded);
		Assert.False(Anim.GetBool("Ground"));
		Assert.True(Robot.rigidbody2D.velocity.y > 10f);
		Level.Run(10);
		// The Jump button makes a second jump in the air at about 12 upward. Pressing B then
		// lowers the vertical speed while the robot stays above 2.4.
		Host.Button("Jump");
		Level.Run(2);
		Assert.True(Anim.GetBool("DoubleJump"));
		Assert.Equal(12f, Robot.rigidbody2D.velocity.y, 1f);
		Level.Run(10);
		float vy = Robot.rigidbody2D.velocity.y;
		Host.KeyDown(KeyCode.B);
		Level.Run(1);
		Host.KeyUp(KeyCode.B);
		Level.Run(2);
		Assert.True(Robot.rigidbody2D.velocity.y < vy);
		Assert.True(Robot.transform.position.y > 2.4f);
		vy = Robot.rigidbody2D.velocity.y;
		Swipe(0f, -100f);
		// A swipe down in the air must take at least 15 more off the vertical speed and start the
		// slide animation.
		Assert.True(Robot.rigidbody2D.velocity.y < vy - 15f);
		Assert.True(Anim.GetBool("Slide"));
		Level.Run(100);
		Assert.True(Robot.grounded);
		Assert.Equal(0f, Robot.transform.position.y, 3);
		Assert.False(Anim.GetBool("DoubleJump"));
		Game.NoErrors();
	}

	[Fact]
	public void ASwipeDownSlidesUnderForItsTimeAndASwipeRightKicksAhead() {
		Level.Start(() => PlayerPrefs.SetInt("Tutorial", 1));
		Level.Play(450);
		Swipe(0f, -100f);
		Assert.True(Anim.GetBool("Slide"));
		// AddSlideForce is sent straight to the animation child, so the box collider turns off at
		// once. It stays off after 20 frames and is back on by 40.
		Robot.transform.GetChild(0).gameObject.SendMessage("AddSlideForce");
		Assert.False(Robot.boxColider2d.enabled);
		Level.Run(20);
		Assert.False(Robot.boxColider2d.enabled);
		Level.Run(20);
		Assert.True(Robot.boxColider2d.enabled);
		Assert.False(Anim.GetBool("Slide"));
		Swipe(100f, 0f);
		// A kick sets kickTemp above 0.8, turns gravity off and pushes the robot past 50. After 60
		// frames kickTemp is 0, gravity is 4 and the speed is back to 10.
		Assert.True(Robot.kickTemp > 0.8f);
		Assert.True(Anim.GetBool("KickStart"));
		Assert.Equal(0f, Robot.rigidbody2D.gravityScale);
		Assert.True(Robot.rigidbody2D.velocity.x > 50f);
		Level.Run(60);
		Assert.Equal(0f, Robot.kickTemp);
		Assert.True(Anim.GetBool("KickReadyTrigger"));
		Assert.Equal(4f, Robot.rigidbody2D.gravityScale);
		Assert.Equal(10f, Robot.rigidbody2D.velocity.x, 0.1f);
		Game.NoErrors();
	}

	[Fact]
	public void AKickedOpenCratePaysCoinsThatAreSavedAndCountForCoinMissionsAnUnkickedOneNothing() {
		Level.Start(() => {
			PlayerPrefs.SetInt("Tutorial", 1);
			PlayerPrefs.SetInt("coins", 100);
			PlayerPrefs.SetInt("crateLevel", 2);
			PlayerPrefs.SetInt("oldMissions", 1);
			PlayerPrefs.SetString("mis1Type", "collectCoins");
			PlayerPrefs.SetFloat("mis1Start", 40);
			PlayerPrefs.SetFloat("mis1Left", 40);
		});
		Level.Play(450);
		CrateScript crate = NextCrate();
		Swipe(100f, 0f);
		Level.Run(2);
		Assert.True(crate.GetComponent<Animator>().GetBool("Open"));
		// Kicking the open crate pays 15 coins, 100 to 115. The total is saved and shown, and the
		// coin mission drops from 40 to 25.
		Assert.Equal(115, CoinManager.coins);
		Assert.Equal(115, PlayerPrefs.GetInt("coins"));
		Assert.Equal("115", Game.Text("CoinsText"));
		Assert.Equal(25f, MissionManager.activeObject.mission1.left);
		Level.Run(100);
		// Unity's bool conversion is false for a destroyed object, so the kicked crate is removed
		// within 100 frames.
		Assert.False(crate);
		int coins = CoinManager.coins;
		crate = NextCrate();
		Level.Run(30);
		Assert.Equal(coins, CoinManager.coins);
		Assert.True(crate.GetComponent<Animator>().GetBool("Crushed"));
		// A crate that is not kicked pays nothing, is crushed and slows the robot to 0.5.
		Assert.Equal(0.5f, Robot.movementEffect);
		Game.NoErrors();
	}

	static CrateScript NextCrate() {
		for (int i = 0; i < 2000; i++) {
			// Finds the nearest active crate ahead of the robot and returns it once it is less
			// than 4 units away. It steps one frame between searches, up to 2000, and returns null
			// if none comes near.
			CrateScript crate = UnityEngine.Object.FindObjectsOfType<CrateScript>().Where(c => c.activeEffect && c.transform.position.x > Robot.transform.position.x).OrderBy(c => c.transform.position.x).FirstOrDefault();
			if (crate != null && crate.transform.position.x < Robot.transform.position.x + 4f) {
				return crate;
			}
			Level.Run(1);
		}
		return null;
	}

	[Fact]
	public void AHangEndsWhenTheRailNoLongerRunsOverTheHands() {
		Level.Start(() => PlayerPrefs.SetInt("Tutorial", 1));
		Level.Play(450);
		GameObject rail = new GameObject("Rail");
		rail.tag = "Rail";
		// The rail is 10 wide and centred 8 ahead and 1.5 above the robot, so it spans from 3 to
		// 13 units ahead.
		rail.AddComponent<BoxCollider2D>().size = new Vector2(10f, 0.5f);
		rail.transform.position = Robot.transform.position + new Vector3(8f, 1.5f, 0f);
		Level.Run(20);
		Transform holder = Robot.transform.Find("holder");
		Assert.True(Robot.hang);
		Assert.True(holder.GetComponent<CircleCollider2D>().enabled);
		GameObject robotAnimation = Robot.transform.GetChild(0).gameObject;
		// ResetCollidersAndStuff is sent while the rail is still over the hands, and the hang must
		// survive it.
		robotAnimation.SendMessage("ResetCollidersAndStuff");
		Assert.True(Robot.hang);
		Assert.True(Anim.GetBool("Hang"));
		Level.Run(60);
		// The rail's right end is 5 past its centre, so once the robot is more than 0.5 beyond
		// that end the same message ends the hang and gravity returns to 4.
		Assert.True(Robot.transform.position.x > rail.transform.position.x + 5.5f);
		robotAnimation.SendMessage("ResetCollidersAndStuff");
		Assert.False(Robot.hang);
		Assert.False(Anim.GetBool("Hang"));
		Assert.False(holder.GetComponent<CircleCollider2D>().enabled);
		Assert.Equal(4f, Robot.rigidbody2D.gravityScale);
		Game.NoErrors();
	}
}
