/*
 * Sets Unity's global minimum penetration for penalty once at start, then removes this component.
 */
using UnityEngine;

[System.Serializable]
public class PhysicsSetting : MonoBehaviour {
	//penetration settings
	public void Start () {
		Physics.minPenetrationForPenalty=0.01f;
		Destroy(this);
	}
	
	public void Update () {
		
	}
}
