/*
 * Spawns waterMark copies under waterArea, each offset up to 5 units sideways and 0.05 up or down.
 */
using UnityEngine;

public class WaterMarkCreator : MonoBehaviour {
public Transform waterArea;
public GameObject waterMark;
private float timer;
private float gap=0.3f;
	// Use this for initialization
	void Start () {

timer=Random.Range(0f,gap);	
	}
	
	// Update is called once per frame
	void Update () {
	timer+=Time.deltaTime;
		if(timer>gap){
			(Instantiate(waterMark,transform.position+Random.Range(-5f,5f)*transform.TransformDirection(Vector3.right)+Random.Range(-0.05f,0.05f)*transform.TransformDirection(Vector3.up),transform.rotation) as GameObject).transform.parent=waterArea;
			// Restarting the timer between 0 and 0.15 makes the next spawn come 0.15 to 0.3
			// seconds later.
			timer=Random.Range(0f,gap/2);
			}
	}
}
