/*
 * When a body stops touching a border, its speed is eased toward the ball's constantSpeed using
 * the ball's smoothness, and then it is pushed by 25 along positive x.
 */
using UnityEngine;
using System;

[Serializable]
public class BorderController : MonoBehaviour
{
	
	public virtual void  Start()
	{
	}
	
	public virtual void  Update()
	{
	}
	
	public virtual void  OnCollisionExit(Collision gameObjectHit)
	{
		BallController ballController = (BallController)(GameObject.FindGameObjectWithTag("Ball").GetComponent(typeof(BallController)));
		Vector3 currentVelocity = gameObjectHit.rigidbody.velocity;
		Vector3 novaVelocity = currentVelocity.normalized * ballController.constantSpeed;
		gameObjectHit.rigidbody.velocity = Vector3.Lerp(currentVelocity, novaVelocity, Time.deltaTime * ballController.smoothness);
		gameObjectHit.rigidbody.AddForce(25, 0, 0);
	}
}
