/*
 * Activates the objects in theObject one by one, a second after the level loads. Each activated
 * object must call the static SetFinished before the next one starts.
 */
using UnityEngine;

public class InitializationController : MonoBehaviour {
	
	public GameObject[] theObject;
	static public int recentStep;
	static public bool recentState;
	
	void Start () {
		recentStep = 0;
		recentState = true;
	}
	
	void Update () {
		// Once every object has been started, the controller removes itself.
		if(recentStep == theObject.Length)	Destroy (this);
		if(Time.timeSinceLevelLoad > 1)
			if(recentState && recentStep < theObject.Length)
			{
				StartStep(recentStep);
				recentStep++;
			}
	}
	
	public void StartStep(int nowStep)
	{
		recentState = false;
		theObject[nowStep].SetActive(true);
	}
	
	static public void SetFinished()
	{
		recentState = true;
	}
}
