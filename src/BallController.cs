/*
 * Eases the ball's speed toward constantSpeed every frame and scores a point when the ball passes
 * the left or right screen edge, which it reads from the player's PlayerController; only the
 * player's score is written to PlayerPrefs.
 */
using UnityEngine;
using System;


[Serializable]
public class BallController : MonoBehaviour
{
	public float constantSpeed;
	public float smoothness;
	public int playerScore;
	public int enemyScore;
	
	public BallController()
	{
		constantSpeed = 10f;
		smoothness = 10f;
	}
	
	public virtual void  Start()
	{
		rigidbody.AddForce(- 25, 0, 0);
		if (Application.loadedLevel == 3)
			rigidbody.AddForce(- 45, 0, 0);
	}
	
	public virtual void  Update()
	{
		Vector3 currentVelocity = rigidbody.velocity;
		// A zero velocity normalizes to zero, so a stopped ball stays stopped. With deltaTime 0.02
		// and smoothness 10, Lerp closes 20% of the gap each frame, so a speed of 5 aiming at 10
		// becomes 6.
		Vector3 novaVelocity = currentVelocity.normalized * constantSpeed;
		rigidbody.velocity = Vector3.Lerp(currentVelocity, novaVelocity, Time.deltaTime * smoothness);
		
		PlayerController playerController = (PlayerController)(GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(PlayerController)));
		if (!(transform.position.x >= playerController.leftMost))
		{
			enemyScore++;
			transform.position = new Vector3(0, transform.position.y, transform.position.z);
			transform.position = new Vector3(transform.position.x, 0, transform.position.z);
		}
		if (!(transform.position.x <= playerController.rightMost))
		{
			playerScore++;
			PlayerPrefs.SetInt("scoreOfPlayer", playerScore);
			transform.position = new Vector3(0, transform.position.y, transform.position.z);
			transform.position = new Vector3(transform.position.x, 0, transform.position.z);
		}
	}
}
