using UnityEngine;

public class LandSet : MonoBehaviour {
	public Transform[] part;
	private Vector3 size;
	
	/// <summary>
	/// Fits the edge, corner and side parts to the collider size once on Awake; part needs 13
	/// entries.
	/// </summary>
	public virtual void Awake()
	{
		int i = 0;
		BoxCollider myCollider = (BoxCollider)GetComponent(typeof(BoxCollider));
		size = myCollider.size;
		float y = 0.5f*size.y;
		myCollider.center = new Vector3(myCollider.center.x, y, myCollider.center.z);
		
		part[0].localPosition = new Vector3(0, size.y, -0.5f*size.z);
		part[1].localPosition = new Vector3(0, size.y, 0.5f*size.z);
		part[2].localPosition = new Vector3( -0.5f*size.x, size.y, 0);
		part[3].localPosition = new Vector3( 0.5f*size.x, size.y, 0);
		part[4].localPosition = new Vector3( -0.5f*size.x, 0.5f*size.y, -0.5f*size.z);
		part[5].localPosition = new Vector3( -0.5f*size.x, 0.5f*size.y, 0.5f*size.z);
		part[6].localPosition = new Vector3( 0.5f*size.x, 0.5f*size.y, 0.5f*size.z);
		part[7].localPosition = new Vector3( 0.5f*size.x, 0.5f*size.y, -0.5f*size.z);
		
		
		// The 0.02 offset pushes the side pieces just outside the faces.
		part[8].localPosition = new Vector3(0, 0, -0.5f*size.z - 0.02f);
		part[9].localPosition = new Vector3(0, 0, 0.5f*size.z + 0.02f);
		part[10].localPosition = new Vector3( -0.5f*size.x - 0.02f, 0, 0);
		part[11].localPosition = new Vector3( 0.5f*size.x + 0.02f, 0, 0);
		part[12].localPosition = new Vector3( 0, 0.5f*size.y, 0);
		
		float x = size.x;
		Vector3 temp = part[0].localScale;
		temp.x = x;
		part[0].localScale = temp;
		
		float x1 = size.x;
		Vector3 temp1 = part[1].localScale;
		temp1.x = x1;
		part[1].localScale = temp1;	
		
		float x2 = size.z;
		Vector3 temp2 = part[2].localScale;
		temp2.x = x2;
		part[2].localScale = temp2;	
		
		float x3 = size.z;
		Vector3 temp3 = part[3].localScale;
		temp3.x = x3;
		part[3].localScale = temp3;	
		
		for(i = 4; i < 8; i++)
		{
			float x4 = size.y;
			Vector3 temp4 = part[i].localScale;
			temp4.x = x4;
			part[i].localScale = temp4;		
		}
		
		float x5 = size.x;
		Vector3 temp5 = part[8].localScale;
		temp5.x = x5;
		part[8].localScale = temp5;
		
		float x6 = size.x;
		Vector3 temp6 = part[9].localScale;
		temp6.x = x6;
		part[9].localScale = temp6;
		
		float x7 = size.z;
		Vector3 temp7 = part[10].localScale;
		temp7.x = x7;
		part[10].localScale = temp7;
		
		float x8 = size.z;
		Vector3 temp8 = part[11].localScale;
		temp8.x = x8;
		part[11].localScale = temp8;	
		
		// Lengthens each edge by 0.02 to close the corner gaps, then scales y so the world
		// thickness comes out as 0.1 whatever the parent scale: local 1 with lossy 2 becomes 0.05.
		for(i = 0; i < 12; i++)
		{
			float x9 = part[i].localScale.x + 0.02f;
			Vector3 temp9 = part[i].localScale;
			temp9.x = x9;
			part[i].localScale = temp9;
			
			float y2 = part[i].localScale.y*(0.1f/part[i].lossyScale.y);
			Vector3 temp11 = part[i].localScale;
			temp11.y = y2;
			part[i].localScale = temp11;
		}
		part[12].localScale = size;
	}
	
	void Update () {
	}
}
