using UnityEngine;

/// <summary>
/// Runs in the editor so the Land child follows the collider size while editing; in play mode it
/// applies once and removes itself.
/// </summary>
[ExecuteInEditMode]
public class LandBoxSet : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// At 0.99 of the collider size the Land child sits just inside the box.
		transform.Find("Land").localScale = ((BoxCollider)GetComponent(typeof(BoxCollider))).size*0.99f;
		// Keeps the block on the ground plane at y = 0.
		transform.position = new Vector3(transform.position.x, 0, transform.position.z);
		if(Application.isPlaying)	Destroy (this);
	}
}
