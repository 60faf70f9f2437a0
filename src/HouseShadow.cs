/*
 * Once, in Start, spawns a copy of the house flipped upside down below y = 0 and parented to it,
 * when isShadow has been cleared, then removes itself.
 */
using UnityEngine;

public class HouseShadow : MonoBehaviour {
	public bool isShadow = true;
	
	// Use this for initialization
	void Start () {
		if(!isShadow)
		{
			// The flag is set back before cloning, so the copy's HouseShadow sees true, spawns
			// nothing and only removes itself.
			isShadow = true;
			GameObject shadow = (GameObject)Instantiate(gameObject, new Vector3(transform.position.x, -transform.position.y, transform.position.z), transform.rotation);
			shadow.transform.parent = gameObject.transform;
			Vector3 scale = shadow.transform.localScale;
			scale.y = -1;
			shadow.transform.localScale = scale;
			shadow.name = "HouseShadow";
		}
		Destroy(this);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
