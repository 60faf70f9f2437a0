using UnityEngine;

/// <summary>
/// Drives one fish: random wandering, height bounds, obstacle avoidance by raycasts, and speed/turn
/// overrides from its group.
/// </summary>
public class FishInput : MonoBehaviour
{
	private FishOutput theFishOutput;
	
	private RaycastHit[] hits1;                     //create raycast
	private RaycastHit[] hits2;
	
	//self-def variables
	private float swimSpeed;	// 0 forward ~ 5 forward
	private float turnSpeed;	// angle / time
	private float updownSpeed;	//angle / time
	
	//group-def variables
	private float theSpeed;	//group setting
	private float originalSpeed; //recover from speedUp 
	private float theHeight;
	
	//judge if headless
	private bool isHeadFish = false;
	
	public virtual void Awake ()
	{
		theFishOutput = GetComponent(typeof(FishOutput)) as FishOutput;
	}
	
	public virtual void Update () 
	{
		//movement self-def
		if (renderer.isVisible || isHeadFish)  
		{
			swimSpeed += Random.Range(-0.2f, 0.2f);
			turnSpeed += Random.Range(-5f, 5f);
			updownSpeed += Random.Range(-0.1f, 0.1f);
			
			// Reverses vertical drift once the fish leaves the band between -0.8 and -1.25 times
			// theHeight.
			if (((transform.position.y > -0.8f * theHeight) && updownSpeed > 0) || ((transform.position.y < -1.25f * theHeight) && updownSpeed < 0))
				updownSpeed = -updownSpeed;
			
			swimSpeed = Mathf.Clamp(swimSpeed, 0.8f * theSpeed, 1.25f * theSpeed);	//clamp the group setting
			updownSpeed = Mathf.Clamp(updownSpeed,-0.1f * theSpeed,0.1f * theSpeed);	//clamp the group setting
			
		}
		
		//optimize free angle
		if (turnSpeed == 180 || turnSpeed == -180) turnSpeed = 0;
		
		//raycasting to outside	.. "vision" 
		float affect;
		// Sign of turnSpeed; a turnSpeed of exactly 0 counts as 1.
		affect = turnSpeed < 0 ? -1 : 1;	// 1 or -1
		
		//detecting outside
		hits1 = Physics.RaycastAll(transform.position + 10 * transform.TransformDirection(Vector3.right) - new Vector3(0, 2, 0), new Vector3(0, 1, 0), 1.8f - transform.position.y);          // right detect  1.8 = 0.9 * (1/0.5)
		hits2 = Physics.RaycastAll(transform.position - 5 * affect * transform.TransformDirection(-Vector3.up - affect * Vector3.right) - new Vector3(0, 2, 0), new Vector3(0, 1, 0), 1.8f - transform.position.y);      // diagonal  ...... up/down.5 and right/left 1
		
		//optimize the path to a normal one
		if (hits2.Length > 0)
		{
			// A diagonal hit reverses the turn; a hit straight ahead keeps the turn direction but
			// makes it a full 180 per second.
			if (turnSpeed > 0)
				turnSpeed = -180;
			else
				turnSpeed = 180; 
		}
		else if(hits1.Length > 0)
		{
			if (turnSpeed < 0)						//adjust the direction
				turnSpeed = -180;
			else
				turnSpeed = 180;                // turn! 
		}
		
		theFishOutput.SetSwimValue(swimSpeed);		//output to fish!
		theFishOutput.SetTurnValue(turnSpeed);
		theFishOutput.SetUpdownValue(updownSpeed);
		
	}
	
	//for group setting of the fish
	public virtual void Initialize (float s, float k)
	{
		theSpeed = s;					//speed
		originalSpeed = s;
		theHeight = k;					//height
	}
	
	public virtual void SetHeadFish ()
	{
		renderer.enabled = false;
		isHeadFish = true;
	}
	
	public virtual void SpeedUp (float theValue)
	{
		// Boost grows slowly with distance, e.g. a distance of 90 gives log10(100) = 2 times the
		// base speed.
		theSpeed = Mathf.Log10(theValue + 10) * originalSpeed;
	}
	
	public virtual void SpeedDown ()
	{
		theSpeed = originalSpeed;
	}
	
	public virtual void GetBack (float theValue)
	{
		// Chooses the shorter way to the target yaw: a difference above 180 degrees turns
		// negative.
		if ((theValue - transform.localEulerAngles.y + 360) % 360 > 180)
			turnSpeed = -90;
		else
			turnSpeed = 90;
	}
	
	public virtual void ClampAngle ()
	{
		//clamp for those in the herd
		turnSpeed = Mathf.Clamp(turnSpeed, -30, 30);
	}
}
