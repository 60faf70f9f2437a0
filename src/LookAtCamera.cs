/*
 * Sets the object's yaw to GameInfo.SameAsPlayerValue every frame. With a TreeQuality present, it
 * does so only while that component reports the object as visible.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if(GetComponent(typeof(TreeQuality)) != null)
		{
			if(((TreeQuality)GetComponent(typeof(TreeQuality))).IfVisible())
			{
				Vector3 theVal = transform.eulerAngles;
				theVal.y = GameInfo.SameAsPlayerValue;
				transform.eulerAngles = theVal;
			}
		}
		else
		{
			Vector3 theVal = transform.eulerAngles;
			theVal.y = GameInfo.SameAsPlayerValue;
			transform.eulerAngles = theVal;
		}
	}
}
