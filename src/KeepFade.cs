using UnityEngine;

/// <summary>
/// Calls AlphaFade.ColorFade every frame for two seconds while ShowTown.ifKeepFade holds, then
/// removes itself.
/// </summary>
public class KeepFade : MonoBehaviour {
	
	float timer = 0;
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if(ShowTown.ifKeepFade)
			((AlphaFade)GetComponent(typeof(AlphaFade))).ColorFade();
		if(timer > 2)	Destroy (this);
	}
}
