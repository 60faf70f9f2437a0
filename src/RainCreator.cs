/*
 * Spawns GameInfo.GetRainSpeed() rain drops every frame at random points in front of the camera,
 * inside its horizontal field of view. Each drop is parented to the camera and turned to face the
 * main camera.
 */
using UnityEngine;

public class RainCreator : MonoBehaviour {

	public GameObject theRainFall;
    private float rainSpeed = 1;
    private Vector3 ranPos;
	private Vector3 creatPos;
	private Quaternion creatRot;
	private float randomDis;
    private float randomAng;
    private float maxAng;
    private GameObject theRain;
    private float disOffset;
    
	public virtual void  Update () {//creat rain
		for (var i = 0; i<GameInfo.GetRainSpeed() ; i++){
		    CreatRain();
		}
	}

	public virtual void  CreatRain () {
	    disOffset = GameInfo.theCamera.transform.position.y / Mathf.Tan(GameInfo.theCamera.fieldOfView /2 * Mathf.Deg2Rad);
	    // The square root of a uniform value biases distances toward the far end, from 0.75 of the
	    // offset out to qualityDis beyond it.
	    randomDis = 0.75f * disOffset + GameInfo.qualityDis * Mathf.Pow(Random.value,0.5f);
        // Half the horizontal field of view, derived from the vertical one and the aspect ratio.
        maxAng = Mathf.Atan(Mathf.Tan(GameInfo.theCamera.fieldOfView / 2 *Mathf.Deg2Rad)*GameInfo.theCamera.aspect);
        randomAng = maxAng *(Random.value*2-1);
        ranPos = randomDis * GameInfo.theCamera.transform.TransformDirection(Mathf.Sin(randomAng),0,Mathf.Cos(randomAng))+new Vector3(0,0.5f*GameInfo.qualityDis,0);
		creatPos = GameInfo.cameraPos + ranPos;
        
		// Stands the drop at an x angle of 90, then yaws it toward the main camera.
		Vector3 rotAngles = creatRot.eulerAngles;
		rotAngles.x = 90;
		creatRot.eulerAngles = rotAngles;
		rotAngles = creatRot.eulerAngles;
		rotAngles.y = Quaternion.LookRotation(Camera.main.transform.position-creatPos).eulerAngles.y;
		creatRot.eulerAngles = rotAngles;
		theRain = (GameObject)Instantiate(theRainFall, creatPos , creatRot);
		theRain.name = "RainFall";
        theRain.transform.parent = GameInfo.theCamera.transform;
		
	}
	
}
