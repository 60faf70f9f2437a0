using UnityEngine;

[System.Serializable]
public class PlayerInput : MonoBehaviour {
	private RaycastHit[] hitsA;
	private float hitsValueA=0.01f;
	private float hitValueA;
	private RaycastHit[] hitsB;
	private float hitsValueB=0.01f;
	private float hitValueB;
	private PlayerOutput thePlayerOutput;
	private RaycastHit[] hits1;
	private RaycastHit[] hits2;
	private int rayDirection;
	private bool isNearWater;
	public void Awake () {
		// PlayerOutput must be on the same GameObject, or this is null.
		thePlayerOutput = GetComponent<PlayerOutput>();
	}
}
