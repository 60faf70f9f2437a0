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
	public void Update () {
		// Keys reach the player only once control is given; until then it gets no walk, turn or jump.
		float walkValue = 0;
		int turnValue = 0;
		bool jumpValue = false;
		if (GameInfo.canControl) {
			walkValue = Input.GetAxis("Horizontal");
			turnValue = (int)Input.GetAxisRaw("Vertical");
			jumpValue = Input.GetButton("Jump");
		}
		// Probes start ahead of the player's origin, which sits above the ground it stands on.
		Vector3 ahead = transform.TransformDirection(Vector3.right);
		if (!thePlayerOutput.isControllingRaft) {
			//water's edge: both probes see only Water
			rayDirection = thePlayerOutput.GetWalkDirection() ? 1 : -1;
			hits1 = Physics.RaycastAll(transform.position + 0.75f * rayDirection * ahead, -Vector3.up, 100);
			hits2 = Physics.RaycastAll(transform.position + rayDirection * ahead, -Vector3.up, 100);
			isNearWater = hits1.Length == 1 && hits2.Length == 1 && hits1[0].transform.gameObject.name == "Water" && hits2[0].transform.gameObject.name == "Water";
		}
		else isNearWater = false;
		if (isNearWater) {
			// Walking back away from the water stays free.
			if (walkValue * rayDirection > 0) walkValue = 0;
			jumpValue = false;
		}
		//slope: a probe that finds no ground lengthens until it does
		hitsA = Physics.RaycastAll(transform.position + 0.3f * rayDirection * ahead, -Vector3.up, hitsValueA);
		hitsB = Physics.RaycastAll(transform.position + 0.6f * rayDirection * ahead, -Vector3.up, hitsValueB);
		if (hitsA.Length == 0) hitsValueA *= 2;
		if (hitsB.Length == 0) hitsValueB *= 2;
		if (hitsA.Length > 0 && hitsB.Length > 0) {
			hitValueA = hitsA[0].point.y;
			hitValueB = hitsB[0].point.y;
			thePlayerOutput.SetYRot(hitValueA - hitValueB);
		}
		thePlayerOutput.SetHorizontalValue(walkValue);
		thePlayerOutput.SetVerticalValue(turnValue);
		thePlayerOutput.SetJumpValue(jumpValue);
		//sense operation
		GameInfo.OnWalk(walkValue);
		GameInfo.OnMove(turnValue);
	}
}
