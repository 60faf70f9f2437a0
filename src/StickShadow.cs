/*
 * Copies the stick's x scale, local position and yaw each frame, with the z position and the yaw
 * negated.
 */
using UnityEngine;

public class StickShadow : MonoBehaviour {

	public Transform theStick;

	public virtual void Start () {
	}
	
	public virtual void  Update () {
	    Vector3 scale = transform.localScale;
	    scale.x = theStick.localScale.x;
	    transform.localScale = scale;
	    Vector3 pos = transform.localPosition;
	    pos.x = theStick.localPosition.x;
	    transform.localPosition = pos;
	    pos = transform.localPosition;
	    pos.y = theStick.localPosition.y;
	    transform.localPosition = pos;
	    pos = transform.localPosition;
	    pos.z = -theStick.localPosition.z;
	    transform.localPosition = pos;
	    Vector3 rot = transform.localEulerAngles;
	    rot.y = -theStick.localEulerAngles.y;
	    transform.localEulerAngles = rot;
	}
}
