/*
 * Applies the swim, turn and up-down values that FishInput sets each frame. It turns the fish
 * about y by turnValue degrees a second and moves it along its local right axis at swimValue.
 * Vertical drift and the tail wiggle run only while the fish is visible.
 */
using UnityEngine;

public class FishOutput : MonoBehaviour
{
	private float swimValue;
	private float turnValue;
	private float updownValue;
	
	private float pingPongStartValue;
	
	public virtual void Start ()
	{
		pingPongStartValue = Random.value;
	}
	
	public virtual void Update () 
	{
		Vector3 theEuler = transform.localEulerAngles;
		theEuler.y += turnValue * Time.deltaTime;
		transform.localEulerAngles = theEuler;
		transform.position = transform.position + transform.TransformDirection(Vector3.right) * swimValue * Time.deltaTime;
		
		//design the "space door": invisible to pop
		if (renderer.isVisible)
		{
			Vector3 thePosition = transform.position;
			thePosition.y += updownValue * Time.deltaTime;
			transform.position = thePosition;
			
			//and now the fish have tails!!
			float thisScale = 0.8f * turnValue / 360 + 0.05f * Mathf.PingPong(pingPongStartValue+Time.time, 1.0f) - 0.025f;
			// The y scale is 0.8 * turnValue / 360 plus a ping-pong swing of plus or minus 0.025,
			// offset per fish by pingPongStartValue.
			Vector3 theScale = transform.localScale;
			theScale.y = thisScale;
			transform.localScale = theScale;
		}
	}
	
	//set by the Y-axis
	public virtual void SetSwimValue (float theValue)
	{
		
		swimValue = theValue;
	}
	public virtual void SetTurnValue (float theValue)
	{
		
		turnValue = theValue;
	}
	public virtual void SetUpdownValue (float theValue)
	{
		
		updownValue = theValue;
	}
}
