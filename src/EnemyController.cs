/*
 * Moves the enemy paddle toward the ball's height and keeps it within the vertical bounds that
 * PlayerController computes. It also gives whatever stops touching it one of three materials,
 * chosen at random.
 */
using UnityEngine;
using System;
using Array = UnityScript.Lang.Array;


[Serializable]
public class EnemyController : MonoBehaviour
{
	public GameObject ballObject;
	public Material afterCollisionMaterial;
	public Material material1;
	public Material material2;
	public Material material3;
	public int randomMaterial;
	public Array colorMaterial = new Array();
	
	public virtual void  Start()
	{
		// Slots 1 to 3 match Random.Range(1, 4) below, which yields 1, 2 or 3, so slot 0 is never
		// read.
		colorMaterial[1] = material1;
		colorMaterial[2] = material2;
		colorMaterial[3] = material3;
	}
	
	public virtual void  Update()
	{
		// The paddle moves up at 25 units per second when the ball is higher and down when it is
		// lower; at equal height neither branch runs.
		if (!(ballObject.transform.position.y <= transform.position.y))
			transform.Translate(new Vector3(0, 25, 0) * Time.deltaTime);
		
		if (!(ballObject.transform.position.y >= transform.position.y))
			transform.Translate(new Vector3(0, -25, 0) * Time.deltaTime);
		
		PlayerController playerController = (PlayerController)(GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(PlayerController)));
		// A position equal to a bound also snaps onto it, because each test is a negated strict
		// comparison.
		if (!(transform.position.y > playerController.bottomMost))
			transform.position = new Vector3(transform.position.x, playerController.bottomMost, transform.position.z);
		
		
		if (!(transform.position.y < playerController.topMost))
			
			
			transform.position = new Vector3(transform.position.x, playerController.topMost, transform.position.z);
	}
	
	public virtual void  OnCollisionExit(Collision gameObjectHit)
	{
		BallController ballController = (BallController)(GameObject.FindGameObjectWithTag("Ball").GetComponent(typeof(BallController)));
		Vector3 currentVelocity = gameObjectHit.rigidbody.velocity;
		Vector3 newVel = currentVelocity.normalized * ballController.constantSpeed;
		gameObjectHit.rigidbody.velocity = Vector3.Lerp(currentVelocity, newVel, Time.deltaTime * ballController.smoothness);
		
		randomMaterial = UnityEngine.Random.Range(1, 4);
		gameObjectHit.gameObject.renderer.material = (Material)colorMaterial[randomMaterial];
	}
}
