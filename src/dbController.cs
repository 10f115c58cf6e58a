using UnityEngine;
using MySql.Data.MySqlClient;
using UnityEngine.UI;
using System;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Game-over screen: shows the leaderboard from the players table and lets the player save the name
/// and score kept in PlayerPrefs.
/// </summary>
[System.Serializable]
public class dbController : MonoBehaviour {

	public object connectionString;
    public object connection;
	public object mysqlCommand;
    public object mysqlDataReader;
    public Array results = new Array();
    public int count;
    public int id;
    public GUISkin mySkin;
	
	public virtual void Start () {
        //retrieves the current data from the database.
        getData();
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

    //This is where where the gui creation and also when the data is pulled from the database.
    public virtual void OnGUI()
    {
        //I used a different skin for this screen only.
        GUI.skin = mySkin;
        //Title of the page.
        GUI.Label(new Rect(Screen.width/2 - 45 ,100 ,150 , 150), "Game Over" );
        //Just another label telling the user what the button below does.
        GUI.Label(new Rect(Screen.width /2 - 215, 150, 650, 25), "To Save Your Score On Our Leaderboards Click On The Button On The Right.");
        //This button when hit takes the name and score of the player to save it to the database.
        if (GUI.Button(new Rect(Screen.width/2 - 85,200 ,150 , 25), "Save Score")) {
			//saves the name and the score to the database.
			insertData( PlayerPrefs.GetString("nameOfPlayer"), PlayerPrefs.GetInt("scoreOfPlayer"));
            //calls function to get new data with the player's new data to the database.
            getData();
        }
        //Title of the leaderboard
        GUI.Label(new Rect(Screen.width/2 - 45 ,250 ,150 , 150), "Leaderboard");
        // The row offset restarts at zero on every OnGUI call, so the list is laid out from the
        // same place on each redraw.
        count = 0;
        //loops through the array and gets all data form the database currently stored in it.
        foreach (object item in results) {
            // Each entry sits 20 pixels below the one before it, e.g. the third entry (count 2) is
            // drawn at y = 340.
            GUI.Label(new Rect(Screen.width / 2 - 45, 300 + (count * 20), 100, 30), item.ToString());
            count = count + 1;
        }
    }

    //gets data from database. used to populate the leaderboards.
    public virtual void getData () {
        // A new Array is made first so a failed query leaves an empty leaderboard instead of the
        // previous entries.
        results = new Array();
		try
        {
			connectionString = "Server=localhost;Database=pongplayerdatabase;UserID=ponguser;Password=YOUR_PASSWORD;Pooling=true";
			connection = new MySqlConnection((string)connectionString);
			((MySqlConnection)connection).Open();
            // Rows come back in no set order, so the leaderboard is not sorted by score.
            mysqlCommand = new MySqlCommand("select * from players", (MySqlConnection)connection);
            mysqlDataReader = ((MySqlCommand)mysqlCommand).ExecuteReader();

            while (((MySqlDataReader)mysqlDataReader).Read()) {
                results.Add( ((MySqlDataReader)mysqlDataReader)["player_username"].ToString() + " " + ((MySqlDataReader)mysqlDataReader)["player_score"].ToString() );
            }
        }catch(Exception e){
            Debug.Log(e);
        }finally{
			((MySqlConnection)connection).Close();
		}
    }

    //inserts new data into database.
	public virtual void insertData (object playername, object playerscore) {
		try
        {
			connection = new MySqlConnection("Server=localhost;Database=pongplayerdatabase;UserID=ponguser;Password=YOUR_PASSWORD;Pooling=true");
			((MySqlConnection)connection).Open();
			MySqlCommand mysqlCommand = null;
			// Every click inserts a new row, so saving twice lists the same name and score twice.
			mysqlCommand = new MySqlCommand ("insert into players(player_username,player_score) VALUES (?playername,?playerscore)", (MySqlConnection)connection);
			mysqlCommand.Parameters.AddWithValue("?playername", playername);
			mysqlCommand.Parameters.AddWithValue("?playerscore", playerscore);
			mysqlCommand.ExecuteNonQuery ();

		}catch(Exception e){
			// Failures are only logged; the getData call that follows still redraws the list.
			Debug.Log(e.ToString());
		}finally{
			((MySqlConnection)connection).Close();
		}
	}
}
