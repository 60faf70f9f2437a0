/*
 * Calls GameState.GetEnd, starting the end fade, when an object named Player collides with this
 * one.
 */
using UnityEngine;

public class EndEvent : MonoBehaviour
{
	public virtual void Start ()
	{
	
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.name == "Player")
			GameState.GetEnd();
	}
}
