/*
 * Grows, drifts forward and down, and tilts a ripple while fading alpha by 0.3 per second, then
 * destroys it below 0.05; starting from alpha 1 that takes about 3.2 seconds.
 */
using UnityEngine;

public class WaterMark : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale+=0.5f*Time.deltaTime*Vector3.one;
		transform.localPosition+=0.5f*transform.TransformDirection(Vector3.forward)*Time.deltaTime;
		transform.localPosition-=0.1f*transform.TransformDirection(Vector3.up)*Time.deltaTime;
		
		Vector3 angles=transform.localEulerAngles;
		angles.x+=10*Time.deltaTime;
		transform.localEulerAngles=angles;
		if(renderer.material.color.a<0.05f)
		Destroy(gameObject);
		else{
		Color color=renderer.material.color;
		color.a-=0.3f*Time.deltaTime;
		renderer.material.color=color;
		}
	}
}
