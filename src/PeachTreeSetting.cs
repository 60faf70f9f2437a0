using UnityEngine;

[System.Serializable]
public class PeachTreeSetting : MonoBehaviour {
	/// <summary>
	/// The peachtree materials.
	/// </summary>
	public Material[] peachtree;
	/// <summary>
	/// The peachtree_hd materials.
	/// </summary>
	public Material[] peachtree_hd;
	/// <summary>
	/// The peachtreeshadow materials.
	/// </summary>
	public Material[] peachtreeshadow;
	/// <summary>
	/// If there have shadow.
	/// </summary>
	public bool ifShadow;
	/// <summary>
	/// Value of the peachtree type, now we have variations of 16 different types peachtrees.
	/// A value from 1 to 16 chooses that type,
	/// any other value chooses a peachtree randomly from all types.
	/// </summary>
	public int whichTree;
	/// <summary>
	/// The mirror direction.
	/// </summary>
	public int mirrorDirection;
	
	/// <summary>
	/// read the settings on awake, here the tree type and mirror are decided and set.
	/// after setting this component is destroyed.
	/// </summary>
	public void Awake () {
		Vector3 scale = transform.localScale;
		// Only exactly 1 or -1 is used as given; any other value, including 0, picks a random
		// facing.
		if (mirrorDirection == 1 || mirrorDirection == -1) {
			scale.x = mirrorDirection;
		} else {
			// Random.Range with ints excludes the max, so this gives 0 or 1, mapped to -1 or 1 for
			// a random facing.
			scale.x = 2*Random.Range(0,2)-1;
		}
		transform.localScale = scale;
		Transform peachParent = transform.GetChild(0);
		Transform shadow = peachParent.GetChild(0);
		
		//choose peachtree by WhichTree, and decide tree color.
		var treeIndex = 0;
		// Types 1 to 16 map to array index 0 to 15, so each material array needs at least 16
		// entries.
		if (whichTree >0 && whichTree<17) treeIndex = whichTree-1;
		else treeIndex = Random.Range(0,16);
		var b = Random.Range(0.0f, 0.1f);
		// Red stays full, green drops by b and blue by up to b, e.g. b=0.08 gives (1, 0.92, 0.92
		// to 1).
		var theColor = new Color(1,1-b,1-Random.Range(0.0f,b));
		GetComponent<TreeQuality>().SetColor(theColor);
		GetComponent<TreeQuality>().thePeachTree=peachParent;
		GetComponent<TreeQuality>().peach=peachtree[treeIndex];
		GetComponent<TreeQuality>().peach_hd=peachtree_hd[treeIndex];
		// The colour, parent and materials must be set on TreeQuality before this call.
		GetComponent<TreeQuality>().SetLowQuality();
		//shadow
		shadow.renderer.material=peachtreeshadow[treeIndex];
		shadow.GetComponent<ColorChange>().SetColor(theColor);
		//make shadow varying according to height
		Vector3 shadowPosition = shadow.localPosition;
		shadowPosition.z = 1+transform.position.y/10;
		shadow.localPosition = shadowPosition;
		// The shadow is only switched on here, never off, so its prefab state applies when
		// ifShadow is false.
		if (ifShadow) shadow.gameObject.SetActive(true);
		//destroy itself.
		Destroy(this);

	}
}
