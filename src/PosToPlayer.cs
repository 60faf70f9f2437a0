/*
 * Follows the player's position while editing; in play mode it moves to the origin and removes
 * itself.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class PosToPlayer : MonoBehaviour {

	public Transform player;

	public virtual void Start () {
	    if (Application.isPlaying)
        {
            transform.position = Vector3.zero;
            enabled = false;
            Destroy(this);
        }
	}

	public virtual void  Update () {
	    transform.position = player.position;
	}
}
