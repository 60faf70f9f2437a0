/*
 * Keeps this object as a mirror of the swallow across the y=0 plane and copies the wings' x and y
 * scale onto the wing shadow every frame. Position x, z and yaw are copied, while pitch and roll
 * are negated.
 */
using UnityEngine;

public class ShadowPos : MonoBehaviour {
public Transform swallow;
public Transform wings;
public Transform wingsShadow;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 position=transform.position;
		// Negating height does the reflection, so a swallow at y=5 puts this object at y=-5.
		position.y=-swallow.position.y;
		transform.position=position;
		position=transform.position;
		position.x=swallow.position.x;
		transform.position=position;
		position=transform.position;
		position.z=swallow.position.z;
		transform.position=position;
		Vector3 angles=transform.eulerAngles;
		angles.x=-swallow.eulerAngles.x;
		transform.eulerAngles=angles;
		angles=transform.eulerAngles;
		angles.y=swallow.eulerAngles.y;
		transform.eulerAngles=angles;
		angles=transform.eulerAngles;
		angles.z=-swallow.eulerAngles.z;
		transform.eulerAngles=angles;
		Vector3 scale=wingsShadow.localScale;
		scale.x=wings.localScale.x;
		wingsShadow.localScale=scale;
		scale=wingsShadow.localScale;
		scale.y=wings.localScale.y;
		wingsShadow.localScale=scale;
		
	}
}
