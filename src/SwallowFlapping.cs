/*
 * Animates flapping by bouncing the wings' y scale between -1 and 1, widening x as y nears zero.
 * SetFan chooses between flapping and gliding.
 */
using UnityEngine;

public class SwallowFlapping : MonoBehaviour {
	public Transform wings;

	private float fanSpeed=15;
	private bool isGliding=false;
	private bool ppv;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void LateUpdate () {
	Vector3 scale=wings.localScale;
	if(!isGliding){
			scale.y=PingPong(wings.localScale.y,30*fanSpeed);
			}
	else
			scale.y=Mathf.Lerp(wings.localScale.y,1,5*Time.deltaTime);
	wings.localScale=scale;
	scale=wings.localScale;
	scale.x=1+0.15f*(1-Mathf.Abs(wings.localScale.y));
	wings.localScale=scale;
	}
	
	public void SetFan(float v){
		// Above 1.6 the bird glides, and the wings ease toward a y scale of 1 instead of flapping.
		if(v>1.6f){
		fanSpeed=0;
		isGliding=true;
	}
	else{
		fanSpeed=v;
		isGliding=false;
		}
		}
	  public float PingPong(float v,float s){
		if(ppv)v+=s*Time.deltaTime;
		else v-=s*Time.deltaTime;
		v=Mathf.Clamp(v,-1f,1f);
		if(v==1||v==-1)
		ppv=!ppv;
		return v;
		}
}
