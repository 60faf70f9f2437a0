/*
 * Sets up the player rigidbody for script-driven motion and reports contact to PlayerOutput.
 * Touching an upward-facing surface marks the player grounded and handles stepping onto or off the
 * Raft. Hitting a surface from below calls FallDown. Half a second with no contact clears
 * grounded.
 */
using UnityEngine;

//rigibody setting.

public class RigidbodySet : MonoBehaviour {

	/* ---------Start local var*/
	 private float collisionTimer = 0;

	public virtual void  Awake () {
	   rigidbody.useGravity = false;
	   rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
	   rigidbody.constraints =  RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
	}

	public virtual void  Update () {
	   // OnCollisionStay resets this timer; once it passes 0.5 seconds, no collision has been
	   // reported for that long.
	   collisionTimer += Time.deltaTime;
	   //if player leave a ground.
	   if (collisionTimer>0.5f)
	       GetComponent<PlayerOutput>().SetGrounded(false);
	}


	public virtual void  FixedUpdate () {
	   //clear up all velocity & angularVelocity.
	   if (!rigidbody.isKinematic)
	   {
	       rigidbody.velocity = Vector3.zero;
	       rigidbody.angularVelocity = Vector3.zero;
	   }
	}

	//OnCollisionStay

	public virtual void  OnCollisionStay (Collision collision) {
	    //isGrounded?
	    if (collision.contacts[0].normal.y > 0.5f)
	    {
	        // Only the first contact's normal is checked; a y above 0.5 counts as standing on the
	        // surface.
	        GetComponent<PlayerOutput>().SetGrounded(true);
	        //down to Raft?
	        if (collision.gameObject.name == "Raft" && !GetComponent<PlayerOutput>().isOnRaft)
	            GetComponent<PlayerOutput>().OnRaft(collision.gameObject);
	        else if (collision.gameObject.name != "Raft" && GetComponent<PlayerOutput>().isOnRaft)
	            GetComponent<PlayerOutput>().LeaveRaft(collision.gameObject);
	    }
        
	    else if (collision.contacts[0].normal.y < -0.5f)
            GetComponent<PlayerOutput>().FallDown();

        
        collisionTimer = 0;
	}
}
