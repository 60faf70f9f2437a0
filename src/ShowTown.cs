/*
 * Hides the town two seconds after start until the player enters this trigger. It then shows the
 * town, hides the islands, moves the raft to x = 860 and destroys this object; the static flag
 * keeps the hiding off from then on.
 */
using UnityEngine;

public class ShowTown : MonoBehaviour {

	public GameObject theTown;
	public GameObject theIslands;
	public GameObject theRaft;
	
	static public bool ifKeepFade = true;
	
	private float timer = 0;
	
	public virtual void Start () {
	}
	
	public virtual void  LateUpdate () {
		timer += Time.deltaTime;
		if (ifKeepFade && timer > 2)
		    theTown.SetActive(false);
	}

	//OnTriggerEnter
	public virtual void OnTriggerEnter (Collider other) {
		if (other.name == "Player")
		{
			//set valuse
			ifKeepFade = false;
			
			theTown.SetActive(true);
			theIslands.SetActive(false);
			Vector3 raftPos = theRaft.transform.position;
			raftPos.x = 860;
			theRaft.transform.position = raftPos;
			//destroy script
			Destroy(this.gameObject);
		}
	}
}
