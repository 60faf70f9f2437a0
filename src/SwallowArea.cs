/*
 * Follows the player in x and z each frame from GameInfo.playerPos, keeping its own height.
 */
using UnityEngine;

public class SwallowArea : MonoBehaviour {

	public virtual void Start () {
	}
	
	public virtual void  Update () {
	    Vector3 pos = transform.position;
	    pos.x = GameInfo.playerPos.x;
	    transform.position = pos;
	    pos = transform.position;
	    pos.z = GameInfo.playerPos.z;
	    transform.position = pos;
	}
}
