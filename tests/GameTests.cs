using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps the scene, the input and PlayerPrefs in static fields.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	Host host = new Host();

	public GameTests()
	{
		PlayerPrefs.SetInt("scoreOfPlayer", 0);
	}

	/// <summary>
	/// Runs the action and returns what it printed, Debug.Log included.
	/// </summary>
	public static string Logged(Action action)
	{
		// The old writer is kept so that finally restores it even when a failing assertion throws
		// out of the action.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>
	/// Runs the program on the given input and returns what it printed.
	/// </summary>
	public static string Play(string input)
	{
		// Main reads lines until this text runs out, then prints the last screen.
		Console.SetIn(new StringReader(input));
		return Logged(Host.Main);
	}

	static Vector3 Position(string tag) { return GameObject.FindGameObjectWithTag(tag).transform.position; }

	static void Place(string tag, float x, float y) { GameObject.FindGameObjectWithTag(tag).transform.position = new Vector3(x, y, 0); }

	static BallController Ball() { return (BallController)GameObject.FindGameObjectWithTag("Ball").GetComponent(typeof(BallController)); }

	[Fact]
	public void StartScreenStoresTheTypedNameWithAZeroScoreAndOpensTheGame()
	{
		// A stale score, so the test can show that the start screen resets it to 0.
		PlayerPrefs.SetInt("scoreOfPlayer", 7);
		Play("type Ann\nclick Click to continue\n");
		Assert.Equal("Ann", PlayerPrefs.GetString("nameOfPlayer"));
		Assert.Equal(0, PlayerPrefs.GetInt("scoreOfPlayer"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void PlayerPaddleMovesWithTheAxisInsideTheCamerasBand()
	{
		host.Load(1);
		Input.vertical = 1;
		host.Frame();
		// A speed of 30 times the 0.02 delta gives 0.6 per frame.
		Assert.Equal(30 * 0.02f, Position("Player").y, 4);
		Input.vertical = 1;
		host.Frames(20);
		// With the axis held, the paddle stops at 6.6, one step past 6. Frames then lets the axis
		// go, and the next frame puts it at 6.
		Assert.Equal(6.6f, Position("Player").y, 4);
		host.Frame();
		Assert.Equal(6f, Position("Player").y, 4);

		GameObject.FindGameObjectWithTag("MainCamera").transform.position = new Vector3(0, -2, -10);
		host.Frame();
		// Lowering the camera by 2 lowers the top of the band from 6 to 4.
		Assert.Equal(4f, Position("Player").y, 4);
	}

	[Fact]
	public void EnemyPaddleFollowsTheBallInsideThePlayersBand()
	{
		host.Load(1);
		Place("Ball", 0, 9);
		GameObject.FindGameObjectWithTag("Ball").rigidbody.velocity = new Vector3(0, 0, 0);
		host.Frame();
		// The enemy paddle climbs toward the ball at 25 × 0.02 = 0.5 per frame and stops at 6.
		Assert.Equal(25 * 0.02f, Position("Enemy").y, 4);
		host.Frames(20);
		Assert.Equal(6f, Position("Enemy").y, 4);
	}

	[Fact]
	public void BallIsServedLeftHarderOnLevelThreeAndPulledTowardsItsSpeed()
	{
		host.Load(1);
		Assert.Equal(-25 * 0.02f, GameObject.FindGameObjectWithTag("Ball").rigidbody.velocity.x, 4);
		host.Load(3);
		Rigidbody ball = GameObject.FindGameObjectWithTag("Ball").rigidbody;
		Assert.Equal(-70 * 0.02f, ball.velocity.x, 4);
		host.Frame();
		// One frame pulls the speed a fifth of the way to -10: -1.4 + (-8.6 × 0.2) = -3.12.
		Assert.Equal(-1.4f + (-10 + 1.4f) * 10 * 0.02f, ball.velocity.x, 4);
	}

	[Fact]
	public void BallPastAnEdgeScoresForTheOtherSideAndIsRecentred()
	{
		host.Load(1);
		Place("Ball", -18, 3);
		host.Frame();
		Assert.Equal(1, Ball().enemyScore);
		Assert.Equal(0, Position("Ball").y);
		Assert.InRange(Position("Ball").x, -1, 0);

		Place("Ball", 18, 3);
		host.Frame();
		Assert.Equal(1, Ball().playerScore);
		// A player's point also raises the stored scoreOfPlayer.
		Assert.Equal(1, PlayerPrefs.GetInt("scoreOfPlayer"));
		Assert.Equal(0, Position("Ball").y);
	}

	[Fact]
	public void BouncesRenormaliseTheSpeedRecolourOffPaddlesAndPushOffBorders()
	{
		host.Load(1);
		GameObject ball = GameObject.FindGameObjectWithTag("Ball");
		PlayerController player = (PlayerController)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(PlayerController));
		Place("Ball", -13.7f, 0);
		ball.rigidbody.velocity = new Vector3(-20, 0, 0);
		host.Frame();
		// Update pulls 20 to 18, the bounce turns it back and the paddle pulls it to 16.4.
		Assert.Equal(16.4f, ball.rigidbody.velocity.x, 3);
		// The bounce gives the ball one of the three materials that Load handed the paddles.
		Assert.Contains(ball.renderer.material, new[] { player.material1, player.material2, player.material3 });

		ball.renderer.material = null;
		Place("Ball", 13.7f, 0);
		host.Frame();
		Assert.True(ball.rigidbody.velocity.x < 0);
		Assert.NotNull(ball.renderer.material);

		Place("Ball", 0, 9.4f);
		ball.rigidbody.velocity = new Vector3(0, 10, 0);
		host.Frame();
		Assert.Equal(25 * 0.02f, ball.rigidbody.velocity.x, 4);
		// The top border flips y from 10 to -10, and x is expected to be 0.5.
		Assert.Equal(-10f, ball.rigidbody.velocity.y, 4);
	}

	[Fact]
	public void OnlyAPlayerScoreOfExactlyTenOnLevelOneOpensLevelThree()
	{
		host.Load(1);
		PlayerPrefs.SetInt("scoreOfPlayer", 11);
		host.Frame();
		// At 11 the game stays on level 1; only exactly 10 asks for level 3, which loads at the
		// end of the frame.
		Assert.Equal(1, Application.loadedLevel);
		PlayerPrefs.SetInt("scoreOfPlayer", 10);
		host.Frame();
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void GameShowsBothScoresAndEndGameOpensGameOver()
	{
		host.Load(1);
		PlayerPrefs.SetString("nameOfPlayer", "Ann");
		PlayerPrefs.SetInt("scoreOfPlayer", 4);
		Ball().enemyScore = 2;
		host.Frame();
		Assert.Contains("Ann Score: 4", GUI.shown);
		Assert.Contains("Enemy Score: 2", GUI.shown);
		// GUI.Button returns true for the label that equals clicked.
		GUI.clicked = "End Game";
		host.Frame();
		Assert.Equal(2, Application.loadedLevel);
	}
}
