/*
 * Jitters the local x rotation randomly each frame while keeping it within 12 degrees of its
 * starting angle.
 */
using UnityEngine;

public class RandomRot : MonoBehaviour {

	private float oRX = 0;

	public virtual void Start () {
		oRX = transform.localEulerAngles.x;
	}
	
	public virtual void  Update () {
	    Vector3 localRot = transform.localEulerAngles;
	    localRot.x = transform.localEulerAngles.x + 5 * (Random.value-0.5f);
	    transform.localEulerAngles = localRot;
	    localRot = transform.localEulerAngles;
		// DeltaAngle gives a signed difference, so wrapping past 360 does not break the clamp.
		localRot.x = oRX + Mathf.Clamp(Mathf.DeltaAngle(oRX,transform.localEulerAngles.x),-12,12);
		transform.localEulerAngles = localRot;
	}
}
