/*
 * Lays out a procedurally generated house once, when the object loads. Awake calls Initialize and
 * then removes the component, so the layout runs a single time. Initialize picks the house size
 * from the BoxCollider, with a random height if enabled, and positions and scales every child in
 * part from that size. It then randomly mirrors the whole house, destroys optional pieces, and
 * clears HouseShadow.isShadow. Because Awake runs before any Start, HouseShadow.Start then sees
 * false and spawns the mirrored copy. The object needs a BoxCollider and a HouseShadow, at least
 * 21 entries in part and 10 in canBeDeletedPart.
 */
using UnityEngine;

public class HouseSet : MonoBehaviour {
	public Transform[] part;
	public bool ifRandomDirection = true;
	public bool ifRandomHeight = true;
	public bool ifDeletePart = true;
	public GameObject[] canBeDeletedPart;
	
	private Vector3 size;
	
	public virtual void Awake()
	{
		Initialize();
		// Removing the component right after layout keeps later clones of this object, such as the
		// shadow copy, from running the randomisation again.
		DestroyImmediate(this);
	}
		
	public virtual void Initialize()
	{
		BoxCollider myCollider = (BoxCollider)GetComponent(typeof(BoxCollider));
		if(ifRandomHeight)
		{
			// Squaring Random.value skews heights toward the low end of [15, 30]; for example, a
			// value of 0.5 gives 15 + 15*0.25 = 18.75.
			float height = 15 + 15*Mathf.Pow(Random.value, 2);
			myCollider.size = new Vector3(myCollider.size.x, height, myCollider.size.z);
		}		
		size = myCollider.size;
		// Moving the centre up by half the height puts the bottom of the collider at local y = 0,
		// and every part below is placed from that floor.
		myCollider.center = new Vector3(myCollider.center.x, 0.5f*size.y, myCollider.center.z);
		int i = 0;
		
		
		//处理最下面的部分
		part[20].localScale = (size - 0.25f*Vector3.one);
		// The main block is centred at half height, and its scale is 0.25 smaller than the
		// collider on each axis.
		Vector3 pos20 = part[20].localPosition;
		pos20.y = 0.5f*size.y;
		part[20].localPosition = pos20;
		
		//处理角上的球
		part[3].localPosition = new Vector3(0.5f*(size.x + 0.5f), 0.5f*size.y, (size.z + 0.5f)*0.5f);
		// The corner pieces sit 0.25 beyond the half extents at half height; with size.x = 10, for
		// example, they sit at x = ±5.25.
		part[4].localPosition = new Vector3(0.5f*(size.x + 0.5f), 0.5f*size.y, -(size.z + 0.5f)*0.5f);
		part[5].localPosition = new Vector3(-0.5f*(size.x + 0.5f), 0.5f*size.y, -(size.z + 0.5f)*0.5f);
		part[6].localPosition = new Vector3(-0.5f*(size.x + 0.5f), 0.5f*size.y, (size.z + 0.5f)*0.5f);
		// Each corner piece's x scale is stretched to the wall height.
		for(i = 3; i <= 6; i++)
		{
			Vector3 scale = part[i].localScale;
			scale.x = size.y;
			part[i].localScale = scale;
		}
		
		//处理顶上的几块板
		part[7].localPosition = new Vector3(-0.51f*size.x - 0.5f, size.y, 0);
		// Edge boards 7 to 10 go at roof height and 14 to 17 at the floor, each 0.51 of the half
		// size plus 0.5 out from the centre (size.x = 10 gives x = ±5.6). Boards along x take
		// size.x as length, boards along z take size.z.
		part[8].localPosition = new Vector3(0, size.y, 0.51f*size.z + 0.5f);
		part[9].localPosition = new Vector3(0.51f*size.x + 0.5f, size.y, 0);
		part[10].localPosition = new Vector3(0, size.y, -0.51f*size.z - 0.5f);
		part[14].localPosition = new Vector3(-0.51f*size.x - 0.5f, 0, 0);
		part[15].localPosition = new Vector3(0, 0, 0.51f*size.z + 0.5f);
		part[16].localPosition = new Vector3(0.51f*size.x + 0.5f, 0, 0);
		part[17].localPosition = new Vector3(0, 0, -0.51f*size.z - 0.5f);
		
		for(i = 0; i <= 3; i++)
		{
			// Yaw is set to 90, 180, 270 and 360 degrees for parts 7 to 10, so each top board
			// faces its own side.
			Vector3 angles = part[i+7].localEulerAngles;
			angles.y = (i+1)*90;
			part[i+7].localEulerAngles = angles;
		}
		
		
		Vector3 scale7 = part[7].localScale;
		scale7.x = size.z;
		part[7].localScale = scale7;

		Vector3 scale8 = part[8].localScale;
		scale8.x = size.x;
		part[8].localScale = scale8;
		
		Vector3 scale9 = part[9].localScale;
		scale9.x = size.z;
		part[9].localScale = scale9;
		
		Vector3 scale10 = part[10].localScale;
		scale10.x = size.x;
		part[10].localScale = scale10;
		
		Vector3 scale14 = part[14].localScale;
		scale14.x = size.z;
		part[14].localScale = scale14;
		
		Vector3 scale15 = part[15].localScale;
		scale15.x = size.x;
		part[15].localScale = scale15;
		
		Vector3 scale16 = part[16].localScale;
		scale16.x = size.z;
		part[16].localScale = scale16;
		
		Vector3 scale17 = part[17].localScale;
		scale17.x = size.x;
		part[17].localScale = scale17;
		
		//处理窗户的位置
		Vector3 pos11 = part[11].localPosition;
		// Parts 11, 13, 12 and 18 are pushed 0.55 of the width out from the centre, and part 19
		// 0.55 of the depth, so they stand just outside the walls.
		pos11.x = 0.55f*size.x;
		part[11].localPosition = pos11;
		
		Vector3 pos12 = part[12].localPosition;
		pos12.x = -0.55f*size.x;
		part[12].localPosition = pos12;
		
		Vector3 pos13 = part[13].localPosition;
		pos13.x = -0.55f*size.x;
		part[13].localPosition = pos13;
		
		Vector3 pos18 = part[18].localPosition;
		pos18.x = 0.55f*size.x;
		part[18].localPosition = pos18;
		
		Vector3 pos19 = part[19].localPosition;
		pos19.z = 0.55f*size.z;
		part[19].localPosition = pos19;
		
		int symLeft, symRight;
		// Random.Range(0, 2) returns 0 or 1, so this is -1 or +1. Part 18 then gets the opposite
		// sign to part 11, and part 13 the opposite sign to part 12, putting each pair on opposite
		// z halves.
		symLeft = (Random.Range(0, 2)*2 - 1);
		pos11 = part[11].localPosition;
		pos11.z = symLeft*Random.Range(0.1f, 0.3f)*size.z;
		part[11].localPosition = pos11;
		
		pos18 = part[18].localPosition;
		pos18.z = -symLeft*Random.Range(0.1f, 0.3f)*size.z;
		part[18].localPosition = pos18;
		
		symRight = (Random.Range(0, 2)*2 - 1);
		pos12 = part[12].localPosition;
		pos12.z = symRight*Random.Range(0.10f, 0.25f)*size.z;
		part[12].localPosition = pos12;
		
		pos13 = part[13].localPosition;
		pos13.z = -symRight*Random.Range(0.15f, 0.35f)*size.z;
		part[13].localPosition = pos13;
		
		
		// Part 19 slides along x only when the footprint is wider than it is deep; otherwise it
		// stays centred.
		if(size.x > size.z)
		{
			pos19 = part[19].localPosition;
			pos19.x = Random.Range(-0.25f, 0.25f)*size.x;
			part[19].localPosition = pos19;
		}
		else
		{
			pos19 = part[19].localPosition;
			pos19.x = 0;
			part[19].localPosition = pos19;
		}
		
		pos18 = part[18].localPosition;
		pos18.y = 0.6f*size.y;
		part[18].localPosition = pos18;
		
		// With random height on, size.y is at least 15, so this branch applies only to the minimum
		// height or a fixed collider height; taller houses get a random height between 0.6 and
		// 0.75.
		if(size.y <= 15)
		{
			pos19 = part[19].localPosition;
			pos19.y = 0.6f*size.y;
			part[19].localPosition = pos19;
		}
		else
		{
			pos19 = part[19].localPosition;
			pos19.y = Random.Range(0.6f, 0.75f)*size.y;
			part[19].localPosition = pos19;
		}
		
		if(ifRandomDirection)
		{
			// Each of the x and z scales is multiplied by -1 or +1 on its own, mirroring the house
			// on either axis.
			float scalex = transform.localScale.x*(Random.Range(0, 2)*2 - 1);
			transform.localScale = new Vector3(scalex, transform.localScale.y, transform.localScale.z);
			
			float scalez = transform.localScale.z*(Random.Range(0, 2)*2 - 1);
			transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, scalez);
		}
		
		if(ifDeletePart)
		{
			// Each roll is independent: the first four entries go together 20% of the time,
			// entries 5 to 8 together 10% of the time, and entries 9 and 10 each 30% of the time.
			if(Random.value < 0.2f)	//part1-4
				for(int p = 0; p < 4; p++)
					DestroyImmediate(canBeDeletedPart[p]);
			if(Random.value < 0.1f)	//part5-8
				for(int p = 4; p < 8; p++)
					DestroyImmediate(canBeDeletedPart[p]);
			if(Random.value < 0.3f)	//part9
				DestroyImmediate(canBeDeletedPart[8]);
			if(Random.value < 0.3f)	//part10
				DestroyImmediate(canBeDeletedPart[9]);
		}
		
		((HouseShadow)GetComponent(typeof(HouseShadow))).isShadow = false;
	}
}
