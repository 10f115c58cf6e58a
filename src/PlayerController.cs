/*
 * Drives the player's paddle from the Vertical axis and each frame recomputes the screen-edge
 * bounds that BallController and EnemyController read. It moves from level 1 to level 3 when the
 * stored score reaches 10, and it shows both scores and an End Game button. It also recolors
 * bodies that stop touching it. The V key saves or restores positions and scores through the
 * SaveLoadController on the Player-tagged object, and PlayerPrefs carries the player's name and
 * score.
 */
using UnityEngine;
using System;
using Array = UnityScript.Lang.Array;


[Serializable]
public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// These are the left and right screen edges in world x; BallController scores when the ball
	/// crosses either one.
	/// </summary>
	public float leftMost;
	public float rightMost;
	/// <summary>
	/// These vertical paddle limits are shared with EnemyController and sit inside the visible area
	/// by fixed margins.
	/// </summary>
	public float topMost;
	public float bottomMost;
	public Material material1;
	public Material material2;
	public Material material3;
	public int randomMaterial;
	public Array colorMaterial = new Array();
	
	
	public GUISkin mySkin;
	public GUIStyle textStyle = new GUIStyle();
	/// <summary>
	/// True when the next V press saves, false when it restores.
	/// </summary>
	public bool isSaving;
	
	public virtual void  Start()
	{
		colorMaterial[1] = material1;
		colorMaterial[2] = material2;
		colorMaterial[3] = material3;
		textStyle.normal.textColor = Color.cyan;
		isSaving = true;
	}
	
	public virtual void  Update()
	{
		leftMost = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
		rightMost = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
		// The bottom limit sits 6.5 world units above the bottom screen edge, and the top limit
		// sits 4 units below the top edge.
		bottomMost = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y + 6.5f;
		topMost = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y - 4;
		
		
		// Clamping runs before this frame's input move, so the move is applied to the
		// already-clamped position.
		if (!(transform.position.y > bottomMost))
			transform.position = new Vector3(transform.position.x, bottomMost, transform.position.z);
		
		
		if (!(transform.position.y < topMost))
			transform.position = new Vector3(transform.position.x, topMost, transform.position.z);
		
		// Moves at up to 30 world units per second, scaled by the axis value, which ranges from -1
		// to 1.
		transform.Translate(Vector3.up * 30 * Input.GetAxis("Vertical") * Time.deltaTime);
		
		// This needs exact equality, so only a stored score of exactly 10 in level 1 switches to
		// level 3.
		if (Application.loadedLevel == 1 && PlayerPrefs.GetInt("scoreOfPlayer") == 10)
			Application.LoadLevel(3);
		
		
		
		// V alternates between saving and restoring, switching only after a branch succeeds.
		if (Input.GetKeyDown(KeyCode.V))
		{
			
			SaveLoadController saveLoadController = (SaveLoadController)(GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(SaveLoadController)));
			
			
			BallController ballController = (BallController)(GameObject.FindGameObjectWithTag("Ball").GetComponent(typeof(BallController)));
			if (isSaving)
			{
				// Sends the stored name and player score along with the ball's enemy score. Only a
				// true result switches to restore mode, so a failed save can be tried again.
				if (saveLoadController.saveData(PlayerPrefs.GetString("nameOfPlayer"), PlayerPrefs.GetInt("scoreOfPlayer"), ballController.enemyScore))
					isSaving = false;
			}
			else
			{
				Array playerVector = new Array();
				Array enemyVector = new Array();
				Array ballVector = new Array();
				Array scores = new Array();
				
				
				playerVector = saveLoadController.getPlayerPosition(PlayerPrefs.GetString("nameOfPlayer"));
				enemyVector = saveLoadController.getEnemyPosition(PlayerPrefs.GetString("nameOfPlayer"));
				ballVector = saveLoadController.getBallPosition(PlayerPrefs.GetString("nameOfPlayer"));
				scores = saveLoadController.getScoresFromDB(PlayerPrefs.GetString("nameOfPlayer"));
				// A failed lookup or a missing saved row leaves nothing to restore.
				if (playerVector == null || enemyVector == null || ballVector == null || scores == null || scores.Count == 0)
					return;
				
				
				GameObject playerPaddle = GameObject.FindGameObjectWithTag("Player").gameObject;
				GameObject enemyPaddle = GameObject.FindGameObjectWithTag("Enemy").gameObject;
				GameObject ball = GameObject.FindGameObjectWithTag("Ball").gameObject;
				
				
				// Each vector holds x, y and z as strings at indices 0 to 2, and float.Parse
				// throws on text that is not a number.
				playerPaddle.transform.position = new Vector3(float.Parse((string)playerVector[0]), playerPaddle.transform.position.y, playerPaddle.transform.position.z);
				playerPaddle.transform.position = new Vector3(playerPaddle.transform.position.x, float.Parse((string)playerVector[1]), playerPaddle.transform.position.z);
				playerPaddle.transform.position = new Vector3(playerPaddle.transform.position.x, playerPaddle.transform.position.y, float.Parse((string)playerVector[2]));
				
				enemyPaddle.transform.position = new Vector3(float.Parse((string)enemyVector[0]), enemyPaddle.transform.position.y, enemyPaddle.transform.position.z);
				enemyPaddle.transform.position = new Vector3(enemyPaddle.transform.position.x, float.Parse((string)enemyVector[1]), enemyPaddle.transform.position.z);
				enemyPaddle.transform.position = new Vector3(enemyPaddle.transform.position.x, enemyPaddle.transform.position.y, float.Parse((string)enemyVector[2]));
				
				
				ball.transform.position = new Vector3(float.Parse((string)ballVector[0]), ball.transform.position.y, ball.transform.position.z);
				ball.transform.position = new Vector3(ball.transform.position.x, float.Parse((string)ballVector[1]), ball.transform.position.z);
				ball.transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y, float.Parse((string)ballVector[2]));
				
				
				
				// scores[0] is the player's score and scores[1] the enemy's. The player score goes
				// both to PlayerPrefs, which the label shows, and to BallController, which counts
				// further points.
				PlayerPrefs.SetInt("scoreOfPlayer", int.Parse((string)scores[0]));
				ballController.playerScore = int.Parse((string)scores[0]);
				ballController.enemyScore = int.Parse((string)scores[1]);
				
				isSaving = true;
			}
		}
	}
	
	public virtual void  OnCollisionExit(Collision gameObjectHit)
	{
		BallController ballController = (BallController)(GameObject.FindGameObjectWithTag("Ball").GetComponent(typeof(BallController)));
		
		Vector3 currentVelocity = gameObjectHit.rigidbody.velocity;
		Vector3 novaVelocity = currentVelocity.normalized * ballController.constantSpeed;
		gameObjectHit.rigidbody.velocity = Vector3.Lerp(currentVelocity, novaVelocity, Time.deltaTime * ballController.smoothness);
		
		// Range(1, 4) on integers leaves out 4, so it picks slot 1, 2 or 3, which Start fills.
		randomMaterial = UnityEngine.Random.Range(1, 4);
		gameObjectHit.gameObject.renderer.material = (Material)colorMaterial[randomMaterial];
	}
	
	public virtual void  OnGUI()
	{
		GUI.skin = mySkin;
		BallController ballController = (BallController)(GameObject.FindGameObjectWithTag("Ball").GetComponent(typeof(BallController)));
		
		
		// The label rectangles use fixed pixel positions, so they do not adjust to screen size.
		GUI.Label(new Rect(150, 0, 150, 150), PlayerPrefs.GetString("nameOfPlayer") + " Score: " + PlayerPrefs.GetInt("scoreOfPlayer"));
		
		GUI.Label(new Rect(1250, 0, 150, 150), "Enemy Score: " + ballController.enemyScore, textStyle);
		
		
		if (GUI.Button(new Rect(Screen.width / 2 - 85, 650, 150, 25), "End Game"))
			Application.LoadLevel(2);
	}
}
