/*
 * Copies another transform each frame. As a shadow it copies local position, rotation and scale.
 * Otherwise it copies world values into local ones, then negates the y position and z scale,
 * mirroring the target across y = 0 in this object's parent space.
 */
using UnityEngine;

public class TransformAs : MonoBehaviour {

	public Transform targetT;
	public bool isShadow = true;

	public virtual void  Start () {
	}

	public virtual void  Update () {
	    if(isShadow)
	    {
	        //local space is World space
	        transform.localPosition = targetT.localPosition;
	        transform.localEulerAngles = targetT.localEulerAngles;
	        transform.localScale = targetT.localScale;
	    }
		else//On Water Space
		{
			transform.localPosition = targetT.position;
			transform.localEulerAngles = targetT.eulerAngles;
			transform.localScale = targetT.lossyScale;
			Vector3 pos = transform.localPosition;
			pos.y = - targetT.position.y;
			transform.localPosition = pos;
			Vector3 scale = transform.localScale;
			scale.z = - targetT.lossyScale.z;
			transform.localScale = scale;
		}
			
	}
}
