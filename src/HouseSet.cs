using UnityEngine;

public class HouseSet : MonoBehaviour {
	public Transform[] part;
	public bool ifRandomDirection = true;
	public bool ifRandomHeight = true;
	public bool ifDeletePart = true;
	public GameObject[] canBeDeletedPart;
	
	private Vector3 size;
	
	/// <summary>
	/// Shapes the house once on Awake, then removes this component immediately so it never runs
	/// again.
	/// </summary>
	public virtual void Awake()
	{
		Initialize();
		DestroyImmediate(this);
	}
		
	public virtual void Initialize()
	{
		BoxCollider myCollider = (BoxCollider)GetComponent(typeof(BoxCollider));
		if(ifRandomHeight)
		{
			// Height runs from 15 to 30, biased low by squaring: Random.value 0.5 gives 15 +
			// 15*0.25 = 18.75.
			float height = 15 + 15*Mathf.Pow(Random.value, 2);
			myCollider.size = new Vector3(myCollider.size.x, height, myCollider.size.z);
		}		
		size = myCollider.size;
		// Centring the collider at half height puts its base at local y = 0.
		float y = 0.5f*size.y;
		myCollider.center = new Vector3(myCollider.center.x, y, myCollider.center.z);
		int i = 0;
		
		
		//处理最下面的部分
		part[20].localScale = (size - 0.25f*Vector3.one);
		float y1 = 0.5f*size.y;
		Vector3 temp = part[20].localPosition;
		temp.y = y1;
		part[20].localPosition = temp;		
		
		//处理角上的球
		part[3].localPosition = new Vector3(0.5f*(size.x + 0.5f), 0.5f*size.y, (size.z + 0.5f)*0.5f);
		// Corner pieces sit 0.25 outside each face; with size.x 10 the x offset is 0.5*(10 + 0.5)
		// = 5.25.
		part[4].localPosition = new Vector3(0.5f*(size.x + 0.5f), 0.5f*size.y, -(size.z + 0.5f)*0.5f);
		part[5].localPosition = new Vector3(-0.5f*(size.x + 0.5f), 0.5f*size.y, -(size.z + 0.5f)*0.5f);
		part[6].localPosition = new Vector3(-0.5f*(size.x + 0.5f), 0.5f*size.y, (size.z + 0.5f)*0.5f);
		for(i = 3; i <= 6; i++)
		{
			float x = size.y;
			Vector3 temp1 = part[i].localScale;
			temp1.x = x;
			part[i].localScale = temp1;	
		}
		
		//处理顶上的几块板
		part[7].localPosition = new Vector3(-0.51f*size.x - 0.5f, size.y, 0);
		part[8].localPosition = new Vector3(0, size.y, 0.51f*size.z + 0.5f);
		part[9].localPosition = new Vector3(0.51f*size.x + 0.5f, size.y, 0);
		part[10].localPosition = new Vector3(0, size.y, -0.51f*size.z - 0.5f);
		part[14].localPosition = new Vector3(-0.51f*size.x - 0.5f, 0, 0);
		part[15].localPosition = new Vector3(0, 0, 0.51f*size.z + 0.5f);
		part[16].localPosition = new Vector3(0.51f*size.x + 0.5f, 0, 0);
		part[17].localPosition = new Vector3(0, 0, -0.51f*size.z - 0.5f);
		
		// Turns parts 7 to 10 to 90, 180, 270 and 360 degrees about y.
		for(i = 0; i <= 3; i++)
		{
			int x = (i+1)*90;
			Vector3 temp1 = part[i+7].localEulerAngles;
			temp1.y = x;
			part[i+7].localEulerAngles = temp1;	
		}
		
		
		float x1 = size.z;
		Vector3 temp2 = part[7].localScale;
		temp2.x = x1;
		part[7].localScale = temp2;

		float x2 = size.x;
		Vector3 temp3 = part[8].localScale;
		temp3.x = x2;
		part[8].localScale = temp3;
		
		float x3 = size.z;
		Vector3 temp4 = part[9].localScale;
		temp4.x = x3;
		part[9].localScale = temp4;
		
		float x4 = size.x;
		Vector3 temp5 = part[10].localScale;
		temp5.x = x4;
		part[10].localScale = temp5;
		
		float x5 = size.z;
		Vector3 temp6 = part[14].localScale;
		temp6.x = x5;
		part[14].localScale = temp6;
		
		float x6 = size.x;
		Vector3 temp7 = part[15].localScale;
		temp7.x = x6;
		part[15].localScale = temp7;
		
		float x7 = size.z;
		Vector3 temp8 = part[16].localScale;
		temp8.x = x7;
		part[16].localScale = temp8;
		
		float x8 = size.x;
		Vector3 temp9 = part[17].localScale;
		temp9.x = x8;
		part[17].localScale = temp9;
		
		//处理窗户的位置
		float x9 = 0.55f*size.x;
		Vector3 temp11 = part[11].localPosition;
		temp11.x = x9;
		part[11].localPosition = temp11;
		
		float x10 = -0.55f*size.x;
		Vector3 temp12 = part[12].localPosition;
		temp12.x = x10;
		part[12].localPosition = temp12;
		
		float x11 = -0.55f*size.x;
		Vector3 temp13 = part[13].localPosition;
		temp13.x = x11;
		part[13].localPosition = temp13;
		
		float x12 = 0.55f*size.x;
		Vector3 temp14 = part[18].localPosition;
		temp14.x = x12;
		part[18].localPosition = temp14;
		
		float x13 = 0.55f*size.z;
		Vector3 temp15 = part[19].localPosition;
		temp15.z = x13;
		part[19].localPosition = temp15;
		
		int symLeft, symRight;
		// Gives -1 or +1, so paired windows are placed on opposite sides of the centre line.
		symLeft = (Random.Range(0, 2)*2 - 1);
		float z0 = symLeft*Random.Range(0.1f, 0.3f)*size.z;
		Vector3 temp20 = part[11].localPosition;
		temp20.z = z0;
		part[11].localPosition = temp20;
		
		float z1 = -symLeft*Random.Range(0.1f, 0.3f)*size.z;
		Vector3 temp21 = part[18].localPosition;
		temp21.z = z1;
		part[18].localPosition = temp21;
		
		symRight = (Random.Range(0, 2)*2 - 1);
		float z2 = symRight*Random.Range(0.10f, 0.25f)*size.z;
		Vector3 temp22 = part[12].localPosition;
		temp22.z = z2;
		part[12].localPosition = temp22;
		
		float z3 = -symRight*Random.Range(0.15f, 0.35f)*size.z;
		Vector3 temp23 = part[13].localPosition;
		temp23.z = z3;
		part[13].localPosition = temp23;
		
		
		// Part 19 is shifted along x only when the block is wider than deep; otherwise it stays
		// centred.
		if(size.x > size.z)
		{
			float z4 = Random.Range(-0.25f, 0.25f)*size.x;
			Vector3 temp24 = part[19].localPosition;
			temp24.x = z4;
			part[19].localPosition = temp24;
		}
		else
		{
			int z5 = 0;
			Vector3 temp24 = part[19].localPosition;
			temp24.x = z5;
			part[19].localPosition = temp24;
		}
		
		float x16 = 0.6f*size.y;
		Vector3 temp30 = part[18].localPosition;
		temp30.y = x16;
		part[18].localPosition = temp30;
		
		// Only blocks taller than 15 get a random window height; at exactly 15 it stays at 0.6.
		if(size.y <= 15)
		{
			float x17 = 0.6f*size.y;
			Vector3 temp31 = part[19].localPosition;
			temp31.y = x17;
			part[19].localPosition = temp31;
		}
		else
		{
			float x18 = Random.Range(0.6f, 0.75f)*size.y;
			Vector3 temp31 = part[19].localPosition;
			temp31.y = x18;
			part[19].localPosition = temp31;
		}
		
		// Each axis flips independently, giving one of four mirrored variants.
		if(ifRandomDirection)
		{
			float scalex = transform.localScale.x*(Random.Range(0, 2)*2 - 1);
			transform.localScale = new Vector3(scalex, transform.localScale.y, transform.localScale.z);
			
			float scalez = transform.localScale.z*(Random.Range(0, 2)*2 - 1);
			transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, scalez);
		}
		
		// Each group is dropped with its own chance; canBeDeletedPart needs at least 10 entries.
		if(ifDeletePart)
		{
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
