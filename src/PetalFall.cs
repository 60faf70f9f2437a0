using UnityEngine;

[System.Serializable]
public class PetalFall : MonoBehaviour {
	//fall speed
	private float fallSpeed;
	//fall timer
	private float fallTimer;
	//color changing system
	private ColorChange theColorChange;
	public void Start () {
		// Negative speed moves the petal down 0.02 to 0.05 units every frame, so it depends on
		// frame rate.
		fallSpeed = Random.Range(-0.05f,-0.02f);
		theColorChange = GetComponent<ColorChange>();
		theColorChange.SetAlpha(0);
	}
	
	public void Update () {
		fallTimer+=Time.deltaTime;
		Vector3 position = transform.position;
		position.y = transform.position.y+fallSpeed;
		transform.position = position;
		//time counting
		//appear before 0.5f
		if (fallTimer<0.5f) theColorChange.SetAlpha(theColorChange.GetAlpha()+2*Time.deltaTime);
		//destroy after 2 sec
		else if(fallTimer>2) Destroy(this.gameObject);
		//disappear 1.5f-2f
		else if(fallTimer>1.5f) theColorChange.SetAlpha(theColorChange.GetAlpha()-2*Time.deltaTime);
	}
}
