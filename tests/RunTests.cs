using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RunTests {

	static PlatformerCharacter2D Robot { get { return PlatformerCharacter2D.activeObject; } }

	static Animator Anim { get { return Robot.transform.GetChild(0).GetComponent<Animator>(); } }

	internal static void Swipe(float dx, float dy) {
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
		System.Threading.Thread.Sleep(110);
		Swipe(0f, 0f);
	}

	static void SceneJumpForces() {
		foreach (string force in new[] { "jumpForce", "doubleJumpForce" }) {
			typeof(PlatformerCharacter2D).GetField(force, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Robot, new Vector2(400f, 600f));
		}
	}

	static void Enter<T>(string name) where T : Component {
		GameObject trigger = new GameObject(name);
		trigger.AddComponent<BoxCollider2D>().isTrigger = true;
		trigger.AddComponent<T>();
		trigger.transform.position = Robot.transform.position;
		trigger.SendMessage("OnTriggerEnter2D", Robot.boxColider2d);
	}

	static void HandShown(Func<bool> disabled) {
		DateTime until = DateTime.Now.AddSeconds(3);
		while (disabled() && DateTime.Now < until) {
			Level.Run(1);
		}
		Assert.False(disabled());
	}

	static void PiecesEndToEnd() {
		FloorScript[] laid = Level.OnScene().OrderBy(f => f.start.position.x).ToArray();
		for (int i = 1; i < laid.Length; i++) {
			Assert.Equal(laid[i - 1].end.position.x, laid[i].start.position.x, 3);
		}
	}

	[Fact]
	public void PlayMovesTheCameraToTheRobotLaysPiecesEndToEndAndScoresDistanceTimesMultiplier() {
		Level.Start(() => {
			PlayerPrefs.SetInt("Tutorial", 1);
			PlayerPrefs.SetInt("multiplier", 3);
		});
		Assert.False(Platformer2DUserControl.start);
		Level.Play(300);
		float x = Robot.transform.position.x;
		Assert.True(Platformer2DUserControl.start);
		Assert.False(CameraFollow.tutorijalBool);
		Assert.InRange(Camera.main.transform.position.x, x - 3f, x + 1f);
		Assert.Equal(-15.2f, Camera.main.transform.position.z, 0.1f);
		Assert.InRange(Robot.rigidbody2D.velocity.x, 9.9f, 10.1f);
		Assert.InRange(x, 10f, 25f);
		Assert.True(ScoreManager.multiplier > 1);
		Assert.InRange(ScoreManager.activeObject.currentScore, ScoreManager.multiplier * (x - 0.5f), ScoreManager.multiplier * x);
		Assert.Equal(((int)ScoreManager.activeObject.currentScore).ToString(), Game.Text("CurrentRun"));
		FloorScript[] laid = Level.OnScene();
		Assert.Contains(laid, f => f.start.position.x == 0f);
		Assert.True(laid.Length > 1);
		Assert.True(laid.Max(f => f.end.position.x) > x + 10f);
		PiecesEndToEnd();
		Game.NoErrors();
	}

	[Fact]
	public void APieceLeftBehindGoesToThePoolAndComesBackAheadAsNew() {
		Level.Start(() => PlayerPrefs.SetInt("Tutorial", 1));
		FloorScript prefab = Level.pieces[1];
		SpawnerScript spawner = Camera.main.GetComponent<SpawnerScript>();
		spawner.prvihNekolikoTerena = spawner.tereni = spawner.tereniMedium = spawner.tereniHard = new[] { prefab };
		GameObject pad = new GameObject("Pad");
		pad.AddComponent<BoxCollider2D>().isTrigger = true;
		pad.AddComponent<PreasurePadScript>();
		pad.transform.parent = prefab.transform;
		GameObject speedUp = new GameObject("SpeedUp");
		speedUp.AddComponent<BoxCollider2D>().isTrigger = true;
		speedUp.AddComponent<SpeedUpTriggerScript>();
		speedUp.transform.parent = prefab.transform;
		Host.prefabs["Piece1"] = prefab.gameObject;
		Level.Play(20);
		FloorScript first = Level.OnScene().Single(f => f.start.position.x == 0f);
		first.transform.Find("Pad").SendMessage("OnTriggerEnter2D", Robot.boxColider2d);
		first.transform.Find("SpeedUp").SendMessage("OnTriggerEnter2D", Robot.boxColider2d);
		new GameObject("Letter").transform.parent = first.dailyBonusPosition[0].transform;
		Assert.False(first.transform.Find("Pad").collider2D.enabled);
		Assert.False(first.GetComponentInChildren<SpeedUpTriggerScript>().activeEffect);
		for (int i = 0; i < 1000 && first.transform.parent == null; i++) {
			Level.Run(1);
			PiecesEndToEnd();
		}
		Assert.Equal("FloorPool", first.transform.parent.name);
		Assert.False(first.gameObject.activeSelf);
		Assert.Equal(0, first.dailyBonusPosition[0].transform.childCount);
		int made = Host.objects.Count(g => g && g.name == "Piece1(Clone)");
		Level.Run(2);
		Assert.True(first.gameObject.activeSelf);
		Assert.Null(first.transform.parent);
		Assert.Equal(Level.OnScene().Max(f => f.start.position.x), first.start.position.x);
		PiecesEndToEnd();
		Assert.True(first.transform.Find("Pad").collider2D.enabled);
		Assert.True(first.GetComponentInChildren<SpeedUpTriggerScript>().activeEffect);
		Assert.Equal(made, Host.objects.Count(g => g && g.name == "Piece1(Clone)"));
		Game.NoErrors();
	}

	[Fact]
	public void TheFirstPlayIsATutorialWhoseTriggersStopTimeUntilTheShownMoveIsMade() {
		Level.Start();
		Level.Play(300);
		SceneJumpForces();
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		Assert.True(CameraFollow.tutorijalBool);
		Assert.Equal("Piece0(Clone)", Level.OnScene().Single(f => f.start.position.x == 0f).name);
		Tap();
		Assert.True(Robot.grounded);

		Enter<JumpTriggerScript>("JumpTrigger");
		Level.Run(30);
		Assert.Equal(LanguageManager.jumpTutorialText, Game.Text("TutorailText"));
		Assert.True(Time.timeScale < 0.01f);
		HandShown(() => Platformer2DUserControl.disableJump);
		Tap();
		Level.Run(10);
		Assert.False(Robot.grounded);
		Assert.True(Robot.rigidbody2D.velocity.y > 0f);
		Assert.Equal(1f, Time.timeScale);
		Level.Run(200);

		Enter<SlideTriggerScript>("SlideTrigger");
		Level.Run(30);
		Assert.Equal(LanguageManager.slideTutorialText, Game.Text("TutorailText"));
		HandShown(() => Platformer2DUserControl.disableSlide);
		Swipe(0f, -100f);
		Level.Run(20);
		Assert.True(Anim.GetBool("Slide"));
		Assert.Equal(1f, Time.timeScale);

		Enter<KickTriggerScript>("KickTrigger");
		Level.Run(30);
		Assert.Equal(LanguageManager.kickTutorialText, Game.Text("TutorailText"));
		HandShown(() => Platformer2DUserControl.disableKick);
		Swipe(100f, 0f);
		Level.Run(5);
		Assert.True(Robot.kickTemp > 0f);
		Assert.True(Anim.GetBool("KickStart"));
		Assert.True(Platformer2DUserControl.disableJump && Platformer2DUserControl.disableSlide && Platformer2DUserControl.disableKick);
		Game.NoErrors();
	}

	[Fact]
	public void ATapJumpsTheJumpKeyJumpsOnceMoreInTheAirAndASwipeDownThereSlamsDown() {
		Level.Start(() => PlayerPrefs.SetInt("Tutorial", 1));
		Level.Play(300);
		SceneJumpForces();
		Tap();
		Assert.False(Robot.grounded);
		Assert.False(Anim.GetBool("Ground"));
		Assert.True(Robot.rigidbody2D.velocity.y > 10f);
		Level.Run(10);
		Host.Button("Jump");
		Level.Run(2);
		Assert.True(Anim.GetBool("DoubleJump"));
		Assert.Equal(12f, Robot.rigidbody2D.velocity.y, 0.5f);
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
		Assert.True(Robot.rigidbody2D.velocity.y < vy - 15f);
		Assert.True(Anim.GetBool("Slide"));
		Level.Run(100);
		Assert.True(Robot.grounded);
		Assert.False(Anim.GetBool("DoubleJump"));
		Game.NoErrors();
	}

	[Fact]
	public void ASwipeDownSlidesUnderForItsTimeAndASwipeRightKicksAhead() {
		Level.Start(() => PlayerPrefs.SetInt("Tutorial", 1));
		Level.Play(300);
		Swipe(0f, -100f);
		Assert.True(Anim.GetBool("Slide"));
		Robot.transform.GetChild(0).gameObject.SendMessage("AddSlideForce");
		Assert.False(Robot.boxColider2d.enabled);
		Level.Run(20);
		Assert.False(Robot.boxColider2d.enabled);
		Level.Run(20);
		Assert.True(Robot.boxColider2d.enabled);
		Assert.False(Anim.GetBool("Slide"));
		Swipe(100f, 0f);
		Assert.True(Robot.kickTemp > 0.8f);
		Assert.True(Anim.GetBool("KickStart"));
		Assert.Equal(0f, Robot.rigidbody2D.gravityScale);
		Assert.True(Robot.rigidbody2D.velocity.x > 50f);
		Level.Run(60);
		Assert.Equal(0f, Robot.kickTemp);
		Assert.True(Anim.GetBool("KickReadyTrigger"));
		Assert.Equal(1f, Robot.rigidbody2D.gravityScale);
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
		Level.Play(300);
		Swipe(100f, 0f);
		CrateScript crate = Crate();
		crate.SendMessage("OnTriggerEnter2D", Robot.boxColider2d);
		Level.Run(2);
		Assert.Equal(115, CoinManager.coins);
		Assert.Equal(115, PlayerPrefs.GetInt("coins"));
		Assert.Equal("115", Game.Text("CoinsText"));
		Assert.Equal(25f, MissionManager.activeObject.mission1.left);
		Assert.True(crate.GetComponent<Animator>().GetBool("Open"));
		Level.Run(100);
		Assert.False(crate);
		crate = Crate();
		crate.SendMessage("OnTriggerEnter2D", Robot.boxColider2d);
		Level.Run(2);
		Assert.Equal(115, CoinManager.coins);
		Assert.True(crate.GetComponent<Animator>().GetBool("Crushed"));
		Assert.Equal(0.5f, Robot.movementEffect);
		Game.NoErrors();
	}

	static CrateScript Crate() {
		GameObject crate = new GameObject("Crate");
		crate.AddComponent<BoxCollider2D>().isTrigger = true;
		crate.AddComponent<Animator>();
		crate.transform.position = Robot.transform.position;
		return crate.AddComponent<CrateScript>();
	}

	[Fact]
	public void AHangEndsWhenTheRailNoLongerRunsOverTheHands() {
		Level.Start(() => PlayerPrefs.SetInt("Tutorial", 1));
		Level.Play(300);
		Transform holder = Robot.transform.Find("holder");
		holder.localPosition = new Vector3(0f, 2f, 0f);
		GameObject rail = new GameObject("Rail");
		rail.tag = "Rail";
		rail.AddComponent<BoxCollider2D>().size = new Vector2(10f, 0.5f);
		rail.transform.position = Robot.transform.position + new Vector3(5f, 2f, 0f);
		Robot.SendMessage("OnCollisionEnter2D", new Collision2D(rail));
		Assert.True(Robot.hang);
		Assert.True(holder.GetComponent<CircleCollider2D>().enabled);
		GameObject hands = Robot.transform.GetChild(0).gameObject;
		Level.Run(20);
		hands.SendMessage("ResetCollidersAndStuff");
		Assert.True(Robot.hang);
		Assert.True(Anim.GetBool("Hang"));
		Level.Run(60);
		Assert.True(Robot.transform.position.x > rail.transform.position.x + 5.5f);
		hands.SendMessage("ResetCollidersAndStuff");
		Assert.False(Robot.hang);
		Assert.False(Anim.GetBool("Hang"));
		Assert.False(holder.GetComponent<CircleCollider2D>().enabled);
		Assert.Equal(4f, Robot.rigidbody2D.gravityScale);
		Game.NoErrors();
	}
}
