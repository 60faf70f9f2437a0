/*
 * In Awake, fits the border pieces of a land box to its BoxCollider's size and raises the collider
 * so its bottom rests at local y = 0.
 */
using UnityEngine;

public class LandSet : MonoBehaviour {
	public Transform[] part;
	private Vector3 size;
	
	public virtual void Awake()
	{
		int i = 0;
		BoxCollider myCollider = (BoxCollider)GetComponent(typeof(BoxCollider));
		size = myCollider.size;
		myCollider.center = new Vector3(myCollider.center.x, 0.5f*size.y, myCollider.center.z);
		
		// Parts 0 to 3 are the top edges, placed at the collider's height on the four sides, and
		// parts 4 to 7 are the vertical corner posts at half height.
		part[0].localPosition = new Vector3(0, size.y, -0.5f*size.z);
		part[1].localPosition = new Vector3(0, size.y, 0.5f*size.z);
		part[2].localPosition = new Vector3( -0.5f*size.x, size.y, 0);
		part[3].localPosition = new Vector3( 0.5f*size.x, size.y, 0);
		part[4].localPosition = new Vector3( -0.5f*size.x, 0.5f*size.y, -0.5f*size.z);
		part[5].localPosition = new Vector3( -0.5f*size.x, 0.5f*size.y, 0.5f*size.z);
		part[6].localPosition = new Vector3( 0.5f*size.x, 0.5f*size.y, 0.5f*size.z);
		part[7].localPosition = new Vector3( 0.5f*size.x, 0.5f*size.y, -0.5f*size.z);
		
		
		// Parts 8 to 11 are the floor edges, pushed 0.02 outward so they sit just outside the box
		// faces.
		part[8].localPosition = new Vector3(0, 0, -0.5f*size.z - 0.02f);
		part[9].localPosition = new Vector3(0, 0, 0.5f*size.z + 0.02f);
		part[10].localPosition = new Vector3( -0.5f*size.x - 0.02f, 0, 0);
		part[11].localPosition = new Vector3( 0.5f*size.x + 0.02f, 0, 0);
		part[12].localPosition = new Vector3( 0, 0.5f*size.y, 0);
		
		Vector3 scale0 = part[0].localScale;
		scale0.x = size.x;
		part[0].localScale = scale0;
		
		Vector3 scale1 = part[1].localScale;
		scale1.x = size.x;
		part[1].localScale = scale1;
		
		Vector3 scale2 = part[2].localScale;
		scale2.x = size.z;
		part[2].localScale = scale2;
		
		Vector3 scale3 = part[3].localScale;
		scale3.x = size.z;
		part[3].localScale = scale3;
		
		for(i = 4; i < 8; i++)
		{
			Vector3 scale = part[i].localScale;
			scale.x = size.y;
			part[i].localScale = scale;
		}
		
		Vector3 scale8 = part[8].localScale;
		scale8.x = size.x;
		part[8].localScale = scale8;
		
		Vector3 scale9 = part[9].localScale;
		scale9.x = size.x;
		part[9].localScale = scale9;
		
		Vector3 scale10 = part[10].localScale;
		scale10.x = size.z;
		part[10].localScale = scale10;
		
		Vector3 scale11 = part[11].localScale;
		scale11.x = size.z;
		part[11].localScale = scale11;
		
		// Each edge piece gets 0.02 extra length, which closes the gaps at its corners.
		for(i = 0; i < 12; i++)
		{
			Vector3 scale = part[i].localScale;
			scale.x += 0.02f;
			part[i].localScale = scale;
			
			scale = part[i].localScale;
			// Dividing by the world-space y scale fixes each piece's world thickness at 0.1; for
			// example, a local y of 1 under a world y of 2 becomes 0.05, which gives 0.1 in world
			// space.
			scale.y *= 0.1f/part[i].lossyScale.y;
			part[i].localScale = scale;
		}
		// Part 12 fills the whole box volume.
		part[12].localScale = size;
	}
	
	void Update () {
	}
}
