/*
 * Spawns a school of fish of one of five kinds and keeps it together. Start picks the kind, the
 * school size and a spacing radius. Update then instantiates one fish per frame under this object
 * and reports completion once. LateUpdate calls GroupJudge a few times a frame, and each call
 * steers one fish in turn: the hidden head fish back toward the player, the others back toward the
 * head.
 */
using UnityEngine;

public class FishGroup : MonoBehaviour
{
	public GameObject theFish;
	public int fishKind;	//1-5
	public GameObject[] groupFish;
	
	private int i;
	private int j;
	private int k;
	/// <summary>
	/// GroupJudge uses it as the followers' radius around the head fish and, times 25, as the head
	/// fish's radius around the player.
	/// </summary>
	private int theArea; //different meaning in every type
	
	private bool ifFinishInitialization = false;
	
	public Material[] fishMaterial;
	
	public virtual void Start ()
	{
		// Random.Range with int bounds excludes the upper one, so this gives 1 to 5; the sizes
		// below work the same way, so kind 5 gets 100 to 199 fish.
		if (fishKind != 1 && fishKind != 2 && fishKind != 3 && fishKind != 4 && fishKind != 5) 
			fishKind = Random.Range(1, 6);
		
		switch(fishKind)
		{
			case 1:groupFish = new GameObject [Random.Range(15, 50)];theArea = 4;break;
			case 2:groupFish = new GameObject [Random.Range(25, 50)];theArea = 5;break;
			case 3:groupFish = new GameObject [Random.Range(2, 5)];theArea = 7;break;
			case 4:groupFish = new GameObject [Random.Range(15, 25)];theArea = 3;break;
			case 5:groupFish = new GameObject [Random.Range(100, 200)];theArea = 2;break;
		}
	}
	public virtual void Update () //initialization
	{
		if (!ifFinishInitialization)
		{
			// At most one fish per frame; i / 10 is integer division, so fish 10 to 19 wait until
			// Time.time passes 1.
			if (i < groupFish.Length && Time.time > i / 10)
			{
				//instiate of every fish
				Quaternion instituteEuler = new Quaternion();    //create init euler
				Vector3 theEuler = instituteEuler.eulerAngles;
				theEuler.x = 270;
				instituteEuler.eulerAngles = theEuler;
				
				// Fish 0 becomes the head: SetHeadFish hides it and keeps it wandering while
				// unseen.
				groupFish[i] = Instantiate(theFish, transform.position, instituteEuler) as GameObject;
				
				//set headless
				if (i == 0)(groupFish[0].GetComponent(typeof(FishInput)) as FishInput).SetHeadFish();
				groupFish[i].name = "Fish";
				groupFish[i].transform.parent = this.gameObject.transform;
				
				//randomize the scale
				groupFish[i].transform.localScale *= Random.Range(0.8f, 1.25f);                 //self scale !
				
				// Needs a FishInput on the prefab and five fishMaterial entries.
				GetMaterial(groupFish[i], fishKind);
				++i;
			}
			
			//initialization judge each->all
			else if (i == groupFish.Length)
			{
				// Runs once, on the frame after the last spawn.
				InitializationController.SetFinished();
				ifFinishInitialization = true;
			}
		}
	}
	
	public virtual void GetMaterial (GameObject theFish, int theNumber)
	{
		
		switch (theNumber)
			{
			case 1:                     //sea fish: 0.0/1.0...3.0-5.0...0.0/1.0, 3.0-3.0
				(theFish.GetComponent(typeof(FishInput)) as FishInput).Initialize(3, 3);
				theFish.renderer.material = fishMaterial[0];
				break;
			case 2:                     //gold fish: set by author
				(theFish.GetComponent(typeof(FishInput)) as FishInput).Initialize(3, 5);
				theFish.renderer.material = fishMaterial[1];
				break;
			case 3:                     //orange fish: 0.0/2.0...6.0-7.0...0.0/3.0, 6.0-4.0
				(theFish.GetComponent(typeof(FishInput)) as FishInput).Initialize(6, 4);
				theFish.renderer.material = fishMaterial[2];
				break;
			case 4:                     //dark blue fish: set by author
				(theFish.GetComponent(typeof(FishInput)) as FishInput).Initialize(3, 3);
				theFish.renderer.material = fishMaterial[3];
				break;
			case 5:         //small lake fish: 1.0/5.0... 0.0/1.0, 0.5-1.5
				(theFish.GetComponent(typeof(FishInput)) as FishInput).Initialize(0.5f, 1.5f);
				theFish.renderer.material = fishMaterial[4];
				break;
			}
	}
	
	//to judge the other
	public virtual void LateUpdate ()
	{
		// Needs two fish so that GroupJudge's modulo never divides by zero; it runs i / 10 + 1
		// calls a frame, so 25 fish give 3.
		if (i >= 2)
		for (int i2 = 0 ; i2 <= i/10 ; i2++)
			GroupJudge();
		
		//clamp the head fish
		if (i >= 1)(groupFish[0].GetComponent(typeof(FishInput)) as FishInput).ClampAngle();
	}
	
	/// <summary>
	/// Steers fish k, then advances k: the head is checked against the player's horizontal
	/// position, the others against the head. Outside the radius, GetBack sets turn to plus or
	/// minus 90 and SpeedUp scales speed by log10(distance + 10), doubling it at 90 units. Inside,
	/// turn is clamped to 30 and speed is restored.
	/// </summary>
	public virtual void GroupJudge ()
	{
		float theDistance;
		float theAngle;
		float theDiffX;
		float theDiffZ;
				
		if (k == 0)                     
		{
			theDistance = Vector2.Distance(new Vector2(groupFish[0].transform.position.x, groupFish[0].transform.position.z), new Vector2(GameInfo.playerPos.x, GameInfo.playerPos.z));
			if(theDistance > 25 * theArea)      //more far more distance -> enclose again !
			{
				theDiffX = GameInfo.playerPos.x - groupFish[0].transform.position.x;
				theDiffZ = GameInfo.playerPos.z - groupFish[0].transform.position.z;
				
				// Gives the y Euler angle that aims the fish's local right axis, its swim
				// direction in FishOutput, at the target: dx 1, dz 1 gives -45, wrapped to 315.
				if (theDiffX > 0)
					theAngle = -Mathf.Atan(theDiffZ / theDiffX) * Mathf.Rad2Deg;
				else
					theAngle = -180 - Mathf.Atan(theDiffZ / theDiffX) * Mathf.Rad2Deg;
				
				if (theAngle < 0)
					theAngle += 360;
					        
				(groupFish[0].GetComponent(typeof(FishInput)) as FishInput).GetBack(theAngle);
				(groupFish[0].GetComponent(typeof(FishInput)) as FishInput).SpeedUp(theDistance);
			}
			
			else
			{
				(groupFish[0].GetComponent(typeof(FishInput)) as FishInput).ClampAngle();
				(groupFish[0].GetComponent(typeof(FishInput)) as FishInput).SpeedDown();
			}
		}
		
		else
		{
			theDistance = Vector2.Distance(new Vector2(groupFish[0].transform.position.x, groupFish[0].transform.position.z), new Vector2(groupFish[k].transform.position.x, groupFish[k].transform.position.z));
			if (theDistance > theArea)
			{
				theDiffX = groupFish[0].transform.position.x - groupFish[k].transform.position.x;
				theDiffZ = groupFish[0].transform.position.z - groupFish[k].transform.position.z;
				
				if (theDiffX > 0)
					theAngle = -Mathf.Atan(theDiffZ / theDiffX) * Mathf.Rad2Deg;
				else
					theAngle = -180 - Mathf.Atan(theDiffZ / theDiffX) * Mathf.Rad2Deg;
				
				if (theAngle < 0)
					theAngle += 360;
					        
				(groupFish[k].GetComponent(typeof(FishInput)) as FishInput).GetBack(theAngle);
				(groupFish[k].GetComponent(typeof(FishInput)) as FishInput).SpeedUp(theDistance);
			}
			
			else
			{
				(groupFish[k].GetComponent(typeof(FishInput)) as FishInput).ClampAngle();
				(groupFish[k].GetComponent(typeof(FishInput)) as FishInput).SpeedDown();
			}
		}
		// Cycles over the fish spawned so far, so new ones join.
		k = (k + 1) % i;
	}
}
