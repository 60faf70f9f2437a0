using UnityEngine;

[System.Serializable]
public class BodyColor : MonoBehaviour {
	
	public float aValue = 0;
	
	// Use this for initialization
	public virtual void Start () {

	}
	
	// Update is called once per frame
	public virtual void Update () {
		// The two materials cross-fade: aValue 0.5 gives about 0.76 alpha on each, so the midpoint
		// is not half-transparent.
		float c = Mathf.Pow(aValue, 0.4f);
		Color first = renderer.sharedMaterials[0].color;
		first.a = c;
		renderer.sharedMaterials[0].color = first;
		c = Mathf.Pow(1-aValue, 0.4f);
		Color second = renderer.sharedMaterials[1].color;
		second.a = c;
		renderer.sharedMaterials[1].color = second;
	}
}
