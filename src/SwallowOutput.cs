using UnityEngine;

/// <summary>
/// Applies the UAD, turn and speed set by a controller. LateUpdate clamps them, turns them into
/// pitch, yaw rate and roll, and passes speed to SwallowFlapping. FixedUpdate moves the object
/// forward at a constant 30 units per second.
/// </summary>
public class SwallowOutput : MonoBehaviour {
public float UADValue;
public float turnValue;
public float speedValue;
public SwallowFlapping flapping;
	// Use this for initialization
	void Start () {
		flapping=GetComponent<SwallowFlapping>();
		// Reparents to the grandparent, so the object needs a parent that has its own parent when
		// Start runs.
		transform.parent=transform.parent.parent;
		}
	
	// Update is called once per frame
	void LateUpdate () {
		UADValue=Mathf.Clamp(UADValue,-89,89);
		speedValue=Mathf.Clamp(speedValue,0,2);
		turnValue=Mathf.Clamp(turnValue,-89,89);
		flapping.SetFan(speedValue);
		Vector3 angles=transform.eulerAngles;
		angles.x=-UADValue;
		transform.eulerAngles=angles;
		angles=transform.eulerAngles;
		angles.y=transform.eulerAngles.y+5*turnValue*Time.deltaTime;
		transform.eulerAngles=angles;
		angles=transform.eulerAngles;
		angles.z=-turnValue;
		transform.eulerAngles=angles;
		
	}
	void FixedUpdate () {
		transform.position=transform.position+30*transform.TransformDirection(Vector3.forward)*Time.deltaTime;	
	}
	public void SetUAD(float v){
		UADValue=v;
		}
		public void SetSpeed(float v){
		speedValue=v;
		}
		public void SetTurn(float v){
		turnValue=v;
		}
}
