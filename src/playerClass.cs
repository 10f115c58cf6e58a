using UnityEngine;

[System.Serializable]
public class Player {
	public string thename;
	public int score;

	//Constructor sets the initial score to zero in the player.
	public Player (string _name){
		thename = _name;
		score =0;
	}


	public virtual string Name {
		get{
			return thename;
		}set {
			thename = value;
		}
	}

	public virtual int Score {
		get{
			return score;
		}set {
			score = value;
		}
	}

}


/// <summary>
/// Start screen: reads the player's name and passes it to the next scene through PlayerPrefs.
/// </summary>
[System.Serializable]
public class playerClass : MonoBehaviour {

	public Player newPlayer;
	public string playerName;
    public GUISkin mySkin; 
	

	// Use this for initialization
	public virtual void Start () {
		//calls constructor. creates player with zero score and a default name.
		newPlayer = new Player("new player");
		//plays name field is initialised.
		playerName = string.Empty;
	}

    /// <summary>
    /// The text field value is read back on every frame, so playerName always holds what is
    /// currently typed.
    /// </summary>
    public virtual void OnGUI()
    {
        GUI.skin = mySkin;
        //Title to welcome user.
        GUI.Label(new Rect(Screen.width / 2 - 45, 100, 150, 150), "Ping Pong");
        //Text tells the user what the text field is for.
        GUI.Label(new Rect(Screen.width / 2 - 215, 150, 150, 25), "Insert Name Here: ");
        //This text field creation also get the players name.
        playerName = GUI.TextField(new Rect(Screen.width/2 - 85,150,150,25), playerName);
        //once the button is hit the player's name is stored to be used later on further into the game.
        if (GUI.Button(new Rect(Screen.width / 2 - 85, 200, 150, 25), "Click to continue")) {
            // An empty name is accepted and stored as it stands.
            newPlayer.thename = playerName;
			PlayerPrefs.SetString("nameOfPlayer",newPlayer.thename);
			// The score saved here is always zero, because newPlayer is created with a zero score
			// and nothing on this screen changes it.
			PlayerPrefs.SetInt("scoreOfPlayer",newPlayer.score);
            // Loads the scene at build index 1; the build settings must keep the game scene at
            // that index.
            Application.LoadLevel(1);
        }
    }

	public virtual void Awake () {
	
	}
}
