/*
 * Drives a raft. Update turns held turn input into a quarter-turn heading while the raft is under
 * control. FixedUpdate decays the drive value, eases the yaw toward that heading, moves the raft
 * along its local right axis, pins it to y = 0 and clears rigidbody motion. Drive input comes in
 * through SetHorizontalValue and turn input through SetVerticalValue. Once onRaft has been true,
 * the raft drifts randomly in x and z whenever onRaft is false.
 */
using UnityEngine;


public class RaftOutput : MonoBehaviour {

	public float driveValue = 0;
	public int turnValue = 0;

	private int lastTurnValue = 0;
	private float lastTurnTimer = 0;
	private float driveSpeed = 0.05f;
	public bool driveDirection = true;
	public int faceDirection = 0;
    public bool relaDir = false;
    public bool underControl = false;
    public bool onRaft = false;

    private Vector2 randomSpeed = new Vector2(0,0);
    private bool canDrift =false;

	public virtual void Awake () {
        // Heading is kept as a quarter-turn index from 0 to 3; the division truncates, so a yaw of
        // 135 gives 1.
        faceDirection = ((int)(transform.eulerAngles.y/90));
	}

	public virtual void  Update () {
        if (underControl)
        {
            //change Drive direction.
            if (driveValue > 0)
            {
                driveDirection = true;
            }
            else if (driveValue < 0)
            {
                driveDirection = false;
            }
            //turn face direction
            if (lastTurnValue != turnValue)
            {
                // A new turn value only turns the raft if 2.5 seconds have passed since the last
                // turn; otherwise it is used up, because lastTurnValue is updated below anyway.
                if (Time.time-lastTurnTimer>2.5f)
                {
                    if (turnValue == 1)
                    {
                        // Driving backward flips the turn sense, so the same input turns the other
                        // way.
                        if (driveDirection)
                            faceDirection -= 1;
                        else
                            faceDirection += 1;
                        lastTurnTimer = Time.time;
                    }
                    else if (turnValue == -1)
                    {
                        if (driveDirection)
                            faceDirection += 1;
                        else
                            faceDirection -= 1;
                        lastTurnTimer = Time.time;
                    }
                    // Wraps the index back into 0 to 3, so -1 becomes 3 and 4 becomes 0.
                    faceDirection = (faceDirection + 4) % 4;
                }
            }
            
            lastTurnValue = turnValue;
        }

	}

	public virtual void  FixedUpdate () {
        /*是否漂流的代码*/
        if (!canDrift)
        {
            if (onRaft)
                canDrift = true;
        }
        else 
        {
            if (!onRaft)
            {
                // Random walk on the drift speed, kept within plus or minus 0.005 per physics step
                // on each axis.
                randomSpeed.x += 0.001f * (Random.value - 0.5f);
                randomSpeed.y += 0.001f * (Random.value - 0.5f);
                randomSpeed.x = Mathf.Clamp(randomSpeed.x,-0.005f,0.005f);
                randomSpeed.y = Mathf.Clamp(randomSpeed.y,-0.005f,0.005f);
                Vector3 driftPos = transform.position;
                driftPos.x += randomSpeed.x;
                transform.position = driftPos;
                driftPos = transform.position;
                driftPos.z += randomSpeed.y;
                transform.position = driftPos;
            }
        }
        
        
        // slow down drive
		if (Mathf.Abs(driveValue)<0.0045f)
		{
		    // Below 0.0045 the drive stops outright; above it, the lines below decay it toward
		    // zero by 0.045 per second.
		    driveValue = 0;
		}
		else if (driveValue>0)
		{
		    driveValue -= 0.045f * Time.deltaTime;
		}
		else
		{
		    driveValue += 0.045f * Time.deltaTime;
		}
		Vector3 curRot = transform.eulerAngles;
		// Eases the yaw toward faceDirection times 90 by a small fraction of the gap each step;
		// RotLerp handles the wrap at 0 and 360.
		curRot.y = RotLerp(transform.eulerAngles.y,faceDirection*90,0.5f*Time.fixedDeltaTime);
		transform.eulerAngles = curRot;
		//Player'move
		if (relaDir==true)
		transform.position = transform.position + 1 * 5 * transform.TransformDirection(Vector3.right) * Time.fixedDeltaTime * driveValue;
		else
		transform.position = transform.position - 1 * 5 * transform.TransformDirection(Vector3.right) * Time.fixedDeltaTime * driveValue;
        
        // Pins the raft to y = 0 after moving.
        var curPos = transform.position;
        curPos.y = 0;
        transform.position = curPos;
        
        // Velocity is cleared each step so only the code above moves the raft, not physics
        // responses.
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;

        
	}
	
	/// <summary>
	/// Shifts one angle by 360 so the lerp takes the short way across 0/360: from 350 to 90 becomes
	/// -10 to 90, and from 350 to 0 becomes 350 to 360. Other pairs are lerped as given.
	/// </summary>
	public virtual float RotLerp (float from,float to,float t) {
		if (to==90&&from>270)
		from -= 360;
		else if (to==270&&from<90)
		from += 360;
		else if (to==0&&from>180)
		to += 360;
		return Mathf.Lerp(from,to,t);
	}

	/// <summary>
	/// Blends input in at 1% per call, so input of 1 from 0 gives 0.01 and then 0.0199; zero input
	/// leaves the value for FixedUpdate to decay.
	/// </summary>
	public virtual void  SetHorizontalValue (float theValue) {//If player want to drive
		if (theValue!=0)
		driveValue = 0.99f * driveValue + 0.01f * theValue;
	}

	public virtual void  SetVerticalValue (int theValue) {//If player want to turn
		turnValue = theValue;
	}
}
