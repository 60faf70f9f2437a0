using UnityEngine;

/// <summary>
/// Shared static scene state: player and camera positions, chaos level and rain.
/// </summary>
public class GameInfo : MonoBehaviour
{
	public static GameObject GameSystem;
	public static GameObject thePlayer;
	public static Camera theCamera;
	
	public static Vector3 playerPos;
	public static Vector3 cameraPos;
	
	public static float qualityDis;
	
	public static bool isRaining;      // for optimize
	private float changeTimer = -5; //last raining time (change time)

	public static float theSpeed;
	
	public static float PCDis;
	
	public static float lastWalkState;    // 0 for default
	public static float lastMoveState;
	
	public static float chaosLineValue = 0;		//for the percent control with visual chaos
	public static float chaosValue;				//completed with ceil and so on
	private float lastChaosValue;
	
	//for adjust the effect
	private float absorptionCoefficient = 0.25f;
	private float conversionCoefficient = 1.005f;
	
	//for guess of sense
	public static bool canControl = false; //once start, false to true 
	
	public static float SameAsPlayerValue;
	
	
	public virtual void Awake ()
	{
		GameSystem = this.gameObject; //initialize
		thePlayer = GameObject.Find("Player");
	}
	
	public virtual void Update ()
	{
		SameAsPlayerValue = Camera.main.transform.eulerAngles.y + 180;                   //sync with the player !
		
		// Chaos decays faster above 15 and is kept within 0 to 100.
		if (chaosLineValue < 15)
			chaosLineValue -= 1.5f * absorptionCoefficient * Time.deltaTime;                  // decreasing chaos value
		else chaosLineValue -= 2.5f * absorptionCoefficient * Time.deltaTime;                 // more dec if high!
		
		chaosLineValue = Mathf.Clamp(chaosLineValue, 0, 100);
		
		// Maps chaos 0 to 100 into 0 to 1, e.g. chaosLineValue 10 gives 1 - 1/1.005^100, about
		// 0.39.
		chaosValue = 1 - 1 / Mathf.Pow(conversionCoefficient, Mathf.Pow(chaosLineValue, 2));  // increasing chaos value
		
		//judge the weather state !
		if (Time.time > changeTimer + 5 && chaosValue > 0.4f && lastChaosValue < 0.4f)
		{
			isRaining = !isRaining;
			changeTimer = Time.time;
		}
		lastChaosValue = chaosValue;
		
		//no camera -> main
		if (theCamera == null)
			theCamera = Camera.main;
		
		//no thePlayer -> this
		if (thePlayer == null)
			thePlayer = this.gameObject;
		
		playerPos = thePlayer.transform.position;
		cameraPos = theCamera.transform.position;
		
		//control theSpeed
		if (isRaining)
			theSpeed += 2 * Time.deltaTime;
		else theSpeed -= 2 * Time.deltaTime;
		
		theSpeed = Mathf.Clamp(theSpeed, 0, 5);
	}
	public static float GetPetalSpeed ()                                                  //output
	{
		float thisPtSpeed;
		
		thisPtSpeed = 5 - theSpeed;
		
		// Below about 33 fps speed is reduced by the cube of the frame-time ratio.
		if (Time.deltaTime > 0.03f) thisPtSpeed *= Mathf.Pow(0.03f / Time.deltaTime, 3);          //adjust for FPS
		
		return thisPtSpeed;
	}
	
	public static float GetRainSpeed ()                                                   //output
	{
		float thisRSpeed;
		
		// 45%Chaos ->  0
		thisRSpeed = 4 * theSpeed * (chaosValue - 0.45f);
		
		if (Time.deltaTime > 0.03f) thisRSpeed *= Mathf.Pow(0.03f / Time.deltaTime, 3); 
		
		if (thisRSpeed < 0.5f && isRaining == true)                                          //adjust for weather
			thisRSpeed = 0.5f;
		
		return thisRSpeed;
	}
	//distance system
	public static float PlayerDis (float xValue, float zValue)
	{
		float theDis = Vector2.Distance(new Vector2(xValue, zValue), new Vector2(playerPos.x, playerPos.z));   
		return theDis;
	}
	
	public static float CameraDis (float xValue, float zValue)
	{		
		float theDis = Vector2.Distance(new Vector2(xValue, zValue), new Vector2(cameraPos.x, cameraPos.z));   
		return theDis;
	}
	
	//sense operation
	public static void OnWalk (float theValue)
	{
		// A sign reversal against the last nonzero walk input adds chaos; zero input is not stored
		// so pauses don't reset it.
		if (theValue * lastWalkState < 0)
			chaosLineValue += 1;
		
		if (theValue != 0)                                  //to signal the currentState is where we are-> else 0
			lastWalkState = theValue;
	}
	
	public static void OnMove (float theValue)
	{
		// Any reversal or stop after movement adds chaos.
		if (lastMoveState != 0 && theValue * lastMoveState <= 0)
			chaosLineValue += 1;
		
		lastMoveState = theValue;
	}
}
