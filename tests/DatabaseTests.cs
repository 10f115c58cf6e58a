/*
 * Runs the game's database work end to end. Rows sends each query on its own connection, and every
 * test first deletes its own names. Tests then drive scenes through the shared Host, or through
 * GameTests.Play from the start screen, and compare rows, screens or the log with what they
 * expect. The last test renames both tables away to make the game's queries fail.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using UnityEngine;
using Xunit;

/// <summary>
/// Against the MariaDB that .ci/run starts, with the schema loaded; each test clears its own names.
/// </summary>
public class DatabaseTests
{
	Host host = new Host();

	public DatabaseTests()
	{
		PlayerPrefs.SetInt("scoreOfPlayer", 0);
	}

	/// <summary>
	/// Each row of the query as its columns joined by spaces; ?name is bound to the name given.
	/// </summary>
	static List<string> Rows(string sql, string name = "")
	{
		List<string> rows = new List<string>();
		using (MySqlConnection connection = new MySqlConnection("Server=localhost;Database=pongplayerdatabase;UserID=ponguser;Password=YOUR_PASSWORD"))
		{
			connection.Open();
			MySqlCommand command = new MySqlCommand(sql, connection);
			command.Parameters.AddWithValue("?name", name);
			using (MySqlDataReader reader = command.ExecuteReader())
				while (reader.Read())
				{
					object[] columns = new object[reader.FieldCount];
					reader.GetValues(columns);
					// A players row joins to text such as "Leader 12".
					rows.Add(string.Join(" ", columns));
				}
		}
		return rows;
	}

	/// <summary>
	/// Frame clears Input.keyDown at its end, so each press lasts exactly one frame.
	/// </summary>
	void PressV()
	{
		Input.keyDown = KeyCode.V;
		host.Frame();
	}

	[Fact]
	public void FirstVSavesOneRowOfPositionsAndScoresForThePlayer()
	{
		Rows("delete from positions where playerName = ?name", "Saver");
		// A stale row with other values: the assertion expects exactly one row afterwards, holding
		// the new values.
		Rows("insert into positions values (?name, '1,1,1', '1,1,1', '1,1,1', 9, 9)", "Saver");
		GameTests.Play("type Saver\nclick Click to continue\nkey V\n");
		// These are the positions Host.Load gives: paddles at x -15 and 15, and the ball at the
		// origin.
		Assert.Equal(new[] { "Saver -15,0,0 15,0,0 0,0,0 0 0" }, Rows("select playerName, playerPosition, enemyPosition, ballPosition, playerScore, enemyScore from positions where playerName = ?name", "Saver"));
	}

	[Fact]
	public void NextVRestoresPositionsAndScoresAndPlayGoesOnFromThem()
	{
		Rows("delete from positions where playerName = ?name", "Restorer");
		PlayerPrefs.SetString("nameOfPlayer", "Restorer");
		host.Load(1);
		GameObject ball = GameObject.FindGameObjectWithTag("Ball");
		BallController ballController = (BallController)ball.GetComponent(typeof(BallController));
		ball.rigidbody.velocity = new Vector3(0, 0, 0);
		ball.transform.position = new Vector3(2, 0, 0);
		PlayerPrefs.SetInt("scoreOfPlayer", 2);
		ballController.playerScore = 2;
		ballController.enemyScore = 1;
		PressV();

		GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(-15, 3, 0);
		ball.transform.position = new Vector3(5, 0, 0);
		PlayerPrefs.SetInt("scoreOfPlayer", 6);
		ballController.playerScore = 6;
		ballController.enemyScore = 5;
		// The second press loads the saved row back: the player's y goes from 3 to 0, the ball's x
		// from 5 to 2 and the scores from 6 and 5 to 2 and 1.
		PressV();
		Assert.Equal(0, GameObject.FindGameObjectWithTag("Player").transform.position.y);
		Assert.Equal(2, ball.transform.position.x);
		Assert.Equal(2, PlayerPrefs.GetInt("scoreOfPlayer"));
		Assert.Equal(1, ballController.enemyScore);

		// The ball is past the right edge, so the player scores, and 3 shows that counting goes on
		// from the restored 2, not from 6.
		ball.transform.position = new Vector3(18, 0, 0);
		host.Frame();
		Assert.Equal(3, PlayerPrefs.GetInt("scoreOfPlayer"));

		// With the saved row gone the restore leaves the game as it stands.
		PressV();
		Rows("delete from positions where playerName = ?name", "Restorer");
		ball.transform.position = new Vector3(4, 0, 0);
		string log = GameTests.Logged(PressV);
		// Host.Call prints any exception with its stack trace, so a throwing restore would show
		// PlayerController.Update here.
		Assert.DoesNotContain("PlayerController.Update", log);
		Assert.Equal(4, ball.transform.position.x);
	}

	[Fact]
	public void GameOverListsTheLeaderboardAndEachSaveScoreAddsARow()
	{
		Rows("delete from players where player_username in (?name, 'Leader')", "Finisher");
		Rows("insert into players values ('Leader', 12)");
		// show prints the game-over screen before any save, and Main's last show prints it after
		// both saves.
		string output = GameTests.Play("type Finisher\nclick Click to continue\nclick End Game\nwait 1\nshow\nclick Save Score\nclick Save Score\n");
		string[] screens = output.Trim().Split('\n');
		Assert.Contains("| Leader 12", screens[0]);
		Assert.DoesNotContain("Finisher", screens[0]);
		Assert.EndsWith("| Finisher 0 | Finisher 0", screens[1]);

		dbController db = new dbController();
		db.insertData("Finisher", 0);
		Assert.Equal(System.Data.ConnectionState.Closed, ((MySqlConnection)db.connection).State);
	}

	[Fact]
	public void FailedLookupsAreLoggedAndLeaveNullOrEmptyResults()
	{
		Rows("delete from positions where playerName = ?name", "Nobody");
		SaveLoadController saveLoad = new SaveLoadController();
		string log = GameTests.Logged(() =>
		{
			Assert.Null(saveLoad.getPlayerPosition("Nobody"));
			Assert.Null(saveLoad.getEnemyPosition("Nobody"));
			Assert.Null(saveLoad.getBallPosition("Nobody"));
		});
		// Each of the three lookups is expected to log one NullReferenceException.
		Assert.Equal(3, log.Split("NullReferenceException").Length - 1);
		Assert.Equal(0, saveLoad.getScoresFromDB("Nobody").Count);

		// Renaming the tables away makes every game query fail; finally renames them back even
		// when an assertion throws.
		Rows("rename table players to players_away, positions to positions_away");
		try
		{
			PlayerPrefs.SetString("nameOfPlayer", "Nobody");
			host.Load(1);
			log = GameTests.Logged(PressV);
			Assert.Contains("positions' doesn't exist", log);
			log = GameTests.Logged(() => { host.Load(2); host.Frame(); });
			Assert.Contains("players' doesn't exist", log);
			Assert.Contains("Game Over", GUI.shown);
			// The screen still draws when nothing could be read, ending at its Leaderboard label.
			Assert.Equal("Leaderboard", GUI.shown[GUI.shown.Count - 1]);
		}
		finally
		{
			Rows("rename table players_away to players, positions_away to positions");
		}
		Assert.Empty(Rows("select * from positions where playerName = ?name", "Nobody"));
	}
}
