using UnityEngine;
using MySql.Data.MySqlClient;
using UnityEngine.UI;
using System;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Every method opens its own MySqlConnection to the local pongplayerdatabase, closes it when done and
/// reports failures through Debug.Log, so callers must handle the null, empty or false results
/// that follow a failure.
/// </summary>
[System.Serializable]
public class SaveLoadController : MonoBehaviour {

	public object connectionString;
    public object connection;
	public object mysqlCommand;
    public object mysqlDataReader;

    //this function saves the name of the current player along with his and opponents score and his and opponents locations.
    public virtual bool saveData (object playername, object playerscore, object enemyscore) {
        //creates three different temp variables to find the opponens respective game objects.
        //the player(or opponent) indicates the bat of the player. The ball is seperate.
        GameObject playerObject = GameObject.FindGameObjectWithTag("Player").gameObject;
        // FindGameObjectWithTag returns null when no object has the tag, so a missing "Player",
        // "Enemy" or "Ball" object throws here, before the try block, and the exception reaches
        // the caller.
        GameObject enemyObject = GameObject.FindGameObjectWithTag("Enemy").gameObject;
        GameObject ballObject = GameObject.FindGameObjectWithTag("Ball").gameObject;
        //the x, y and z position of the games objects are saved in the three strings.
        string playerposition = playerObject.transform.position.x + "," + playerObject.transform.position.y + "," + playerObject.transform.position.z; 
        // Each position is stored as "x,y,z" text, e.g. (1.5, -2, 0) becomes "1.5,-2,0"; the get
        // methods split on the comma, so a culture that writes decimals with a comma would give
        // more than three parts.
        string enemyPosition = enemyObject.transform.position.x + "," + enemyObject.transform.position.y + "," + enemyObject.transform.position.z; 
        string ballPosition = ballObject.transform.position.x + "," + ballObject.transform.position.y + "," + ballObject.transform.position.z;
		try
        {
			connection = new MySqlConnection("Server=localhost;Database=pongplayerdatabase;UserID=ponguser;Password=YOUR_PASSWORD;Pooling=true");
			((MySqlConnection)connection).Open();
            //finds players data saved and proceed to delete it if the user finds it.
			Array results = new Array();
			// A null result here, from a failed lookup, makes the Count check throw, and the catch
			// below then skips the insert.
			results = checkPlayerSaveData(playername);
            //this conditional deletes the data from the database if it finds it.
			if(results.Count != 0){
				// Removing the old rows first keeps one row per name, because the get methods read
				// whichever row the reader returns last.
				deleteSaveData(playername);
                // the rest of the function saves the player's new data to the database.
				MySqlCommand saveData = null;
				// Both branches run the same insert; only the delete above differs between them.
				saveData = new MySqlCommand ("insert into positions(playerPosition,enemyPosition,ballPosition,playerName,playerScore,enemyScore) VALUES (?playerposition,?enemyPosition,?ballPosition,?playername,?playerscore,?enemyscore)", (MySqlConnection)connection);			
				saveData.Parameters.AddWithValue("?playerposition", playerposition);
				saveData.Parameters.AddWithValue("?enemyPosition", enemyPosition);
				saveData.Parameters.AddWithValue("?ballPosition", ballPosition);
				saveData.Parameters.AddWithValue("?playername", playername);
				saveData.Parameters.AddWithValue("?playerscore", playerscore);
				// Scores are bound as given, so their column types decide how non-numeric objects
				// are converted.
				saveData.Parameters.AddWithValue("?enemyscore", enemyscore);
				saveData.ExecuteNonQuery();
			}else{
				//there is no data saved then the player's data is saved without another call to delete the data.
				MySqlCommand saveData = null;
				saveData = new MySqlCommand ("insert into positions(playerPosition,enemyPosition,ballPosition,playerName,playerScore,enemyScore) VALUES (?playerposition,?enemyPosition,?ballPosition,?playername,?playerscore,?enemyscore)", (MySqlConnection)connection);			
				saveData.Parameters.AddWithValue("?playerposition", playerposition);
				saveData.Parameters.AddWithValue("?enemyPosition", enemyPosition);
				saveData.Parameters.AddWithValue("?ballPosition", ballPosition);
				saveData.Parameters.AddWithValue("?playername", playername);
				saveData.Parameters.AddWithValue("?playerscore", playerscore);
				saveData.Parameters.AddWithValue("?enemyscore", enemyscore);
				saveData.ExecuteNonQuery();
			}
			return true;
		}catch(Exception er){
			// A failed lookup or insert is logged and returns false, so the caller can tell that
			// the save did not happen; a failed delete is only logged by deleteSaveData.
			Debug.Log(er.ToString());
		}finally{
			((MySqlConnection)connection).Close();
		}
		return false;
	}

	/// <summary>
	/// Returns the saved player paddle position as an Array of three strings, or null when the
	/// query fails.
	/// </summary>
	public virtual Array getPlayerPosition (object playername) {
		try
        {
  			Array playerStringPositions = new Array();
			object resultString = null;
			connectionString = "Server=localhost;Database=pongplayerdatabase;UserID=ponguser;Password=YOUR_PASSWORD;Pooling=true";
			connection = new MySqlConnection((string)connectionString);
			((MySqlConnection)connection).Open();
            mysqlCommand = new MySqlCommand("select playerPosition from pongplayerdatabase.positions where playerName = ?playername", (MySqlConnection)connection);
            ((MySqlCommand)mysqlCommand).Parameters.AddWithValue("?playername", playername);
            mysqlDataReader = ((MySqlCommand)mysqlCommand).ExecuteReader();

            // With several matching rows only the last one read is kept.
            while (((MySqlDataReader)mysqlDataReader).Read()) {
				resultString = ((MySqlDataReader)mysqlDataReader)["playerPosition"];
            }
			// With no saved row resultString stays null, ToString throws, and the catch makes the
			// method return null.
			playerStringPositions = new Array(resultString.ToString().Split(','));
   			return playerStringPositions;
        }catch(Exception e){
            Debug.Log(e);
        }finally{
			((MySqlConnection)connection).Close();
		}
		return null;
	}

	/// <summary>
	/// Same as getPlayerPosition, but reads the enemyPosition column.
	/// </summary>
	public virtual Array getEnemyPosition (object playername) {
		try
        {
			Array enemyStringPositions = new Array();
			object resultString = null;
			connectionString = "Server=localhost;Database=pongplayerdatabase;UserID=ponguser;Password=YOUR_PASSWORD;Pooling=true";
			connection = new MySqlConnection((string)connectionString);
			((MySqlConnection)connection).Open();
            mysqlCommand = new MySqlCommand("select enemyPosition from pongplayerdatabase.positions where playerName = ?playername", (MySqlConnection)connection);
            ((MySqlCommand)mysqlCommand).Parameters.AddWithValue("?playername", playername);
            mysqlDataReader = ((MySqlCommand)mysqlCommand).ExecuteReader();

            while (((MySqlDataReader)mysqlDataReader).Read()) {
				resultString = ((MySqlDataReader)mysqlDataReader)["enemyPosition"];
            }
			// A player with no saved row ends in the catch and a null return.
			enemyStringPositions = new Array(resultString.ToString().Split(','));
   			return enemyStringPositions;
        }catch(Exception e){
            Debug.Log(e);
        }finally{
			((MySqlConnection)connection).Close();
		}
		return null;
	}

	/// <summary>
	/// Same as getPlayerPosition, but reads the ballPosition column.
	/// </summary>
	public virtual Array getBallPosition (object playername) {
		try
        {
			Array ballStringPositions = new Array();
			object resultString = null;
			connectionString = "Server=localhost;Database=pongplayerdatabase;UserID=ponguser;Password=YOUR_PASSWORD;Pooling=true";
			connection = new MySqlConnection((string)connectionString);
			((MySqlConnection)connection).Open();
            mysqlCommand = new MySqlCommand("select ballPosition from pongplayerdatabase.positions where playerName = ?playername", (MySqlConnection)connection);
            ((MySqlCommand)mysqlCommand).Parameters.AddWithValue("?playername", playername);
            mysqlDataReader = ((MySqlCommand)mysqlCommand).ExecuteReader();

            while (((MySqlDataReader)mysqlDataReader).Read()) {
				resultString = ((MySqlDataReader)mysqlDataReader)["ballPosition"];
            }
			// The parts are still strings, so callers must parse them before building a position.
			ballStringPositions = new Array(resultString.ToString().Split(','));
   			return ballStringPositions;
        }catch(Exception e){
            Debug.Log(e);
        }finally{
			((MySqlConnection)connection).Close();
		}
		return null;

	}

	//This gets the player's score along with the opponent score.
	public virtual Array getScoresFromDB (object playername) {
		try
        {
			Array scoresArray = new  Array ();
			connectionString = "Server=localhost;Database=pongplayerdatabase;UserID=ponguser;Password=YOUR_PASSWORD;Pooling=true";
			connection = new MySqlConnection((string)connectionString);
			((MySqlConnection)connection).Open();
            mysqlCommand = new MySqlCommand("select playerScore,enemyScore from pongplayerdatabase.positions where playerName = ?playername", (MySqlConnection)connection);
            ((MySqlCommand)mysqlCommand).Parameters.AddWithValue("?playername", playername);
            mysqlDataReader = ((MySqlCommand)mysqlCommand).ExecuteReader();

            while (((MySqlDataReader)mysqlDataReader).Read()) {
				scoresArray.Add( ((MySqlDataReader)mysqlDataReader)["playerScore"].ToString() );
                scoresArray.Add( ((MySqlDataReader)mysqlDataReader)["enemyScore"].ToString() );
            }
   			return scoresArray;
        }catch(Exception e){
            Debug.Log(e);
        }finally{
			((MySqlConnection)connection).Close();
		}
		return null;

	}

	//This method checks if the player has data saved.
	public virtual Array checkPlayerSaveData (object playername) {
		// This local connection hides the field of the same name, so the field keeps whatever
		// the caller set.
		object connection = null;
		try{
			Array results = new Array();
			connection = new MySqlConnection("Server=localhost;Database=pongplayerdatabase;UserID=ponguser;Password=YOUR_PASSWORD;Pooling=true");
			((MySqlConnection)connection).Open();
			MySqlDataReader reader = null;
			MySqlCommand command = null;
			String query = "select * from pongplayerdatabase.positions where playerName = ?playername";
			command = new MySqlCommand(query, (MySqlConnection)connection);
			command.Parameters.AddWithValue("?playername", playername);
            reader = command.ExecuteReader();
			while(reader.Read()){
				results.Add(reader["playerName"].ToString());
			}
			return results;
		}catch(Exception e){
			Debug.Log(e);
		}finally{
			((MySqlConnection)connection).Close();
		}
		return null;
	}

	//simple method to delete the players data from the database.
	public virtual void deleteSaveData (object playername) {
		object deleteConnection = null;
		try{
			deleteConnection = new MySqlConnection("Server=localhost;Database=pongplayerdatabase;UserID=ponguser;Password=YOUR_PASSWORD;Pooling=true");
			((MySqlConnection)deleteConnection).Open();
			MySqlCommand mysqlCommand = null;
			string query = "delete from pongplayerdatabase.positions where playerName = ?playername";
			mysqlCommand = new MySqlCommand(query, (MySqlConnection)deleteConnection);
			mysqlCommand.Parameters.AddWithValue("?playername", playername);
			// Deletes every row with this name, not just one.
			mysqlCommand.ExecuteNonQuery();
		}catch(Exception e){
			Debug.Log(e);
		}finally{
			((MySqlConnection)deleteConnection).Close();
		}
	}
}
