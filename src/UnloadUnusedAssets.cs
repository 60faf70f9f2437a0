using UnityEngine;

public class UnloadUnusedAssets : MonoBehaviour {
private float timer;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		timer+=Time.deltaTime;
		// Every sixty seconds unused assets are released and a full collection is forced.
		if(timer>60){
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			timer=0;
			}
	}
}
