using UnityEngine;

public class HouseShadow : MonoBehaviour {
	public bool isShadow = true;
	
	// Use this for initialization
	void Start () {
		// isShadow is cleared by HouseSet, so only shaped houses make a shadow; setting it true
		// first makes the clone, which copies this component, skip making one.
		if(!isShadow)
		{
			isShadow = true;
			GameObject shadow = null;
			// The clone is mirrored through y = 0 and parented, with local y scale -1 flipping it
			// below ground.
			shadow = (GameObject)Instantiate(gameObject, new Vector3(transform.position.x, -transform.position.y, transform.position.z), transform.rotation);
			shadow.transform.parent = gameObject.transform;
			float y = -1;
			Vector3 temp = shadow.transform.localScale;
			temp.y = y;
			shadow.transform.localScale = temp;
			shadow.name = "HouseShadow";
		}
		Destroy(this);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
