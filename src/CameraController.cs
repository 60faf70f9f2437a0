using UnityEngine;
using System;

//控制相机的移动和状态。

[System.Serializable]
public class CameraController : MonoBehaviour {
	// Set up variables
	private GameObject targetObject; // This is the object we will be following.          这个应该是我们要跟随的物体。
	public float distance; // This variable will determine how far away from our object we will be located.         这个变量决定我们将停留在离物体的多远的地方。
	public float angle;//视野角度的变量
	float lastAngle;//保存上一次角度
	float lastFarClipPlane;//保存上一次视野可达到的最远的地方
	float theHeight;//相机高度的变量
	float depthValue;//deep值
	
	float xOffset;//相机跟随人物的方向横向偏离一定距离
	float tXOffset;//水平偏离距离的目标值
	
	bool started;//决定起初相机上是否加载大水平偏离值


	public virtual void Awake () 
	{
		targetObject = GameObject.Find("Player"); // Set target to the object named "Player"
		theHeight = transform.localPosition.y; // Set camera height to whatever the initial camera height is. We will use this setting to keep the camera at the same height at all times.
		distance = transform.localPosition.z; // Set the distance. Also used to be the same at all times.
		angle = camera.fieldOfView/2;
		// depthValue is the half-height of the view at the start distance; keeping it fixed while
		// the angle changes holds the framed size constant.
		depthValue = Mathf.Tan(angle * Mathf.Deg2Rad) * distance;
		
		if(camera.aspect < 2)
		{
			// For aspects under 2, letterboxes the viewport to a 7:3 frame; e.g. 1280x720 gives rH
			// ≈ 0.119 and viewport height ≈ 0.762.
			float rH = (camera.pixelRect.height - camera.pixelRect.width/7*3) / (2*camera.pixelRect.height);
			
			Rect r = camera.rect;
			r.y = rH;
			camera.rect = r;
			
			r = camera.rect;
			r.height = 1 - 2 * camera.rect.y;
			camera.rect = r;
		}
	}
	
	public virtual void Update () {


	//calc angle , distance value ..when qualityDis changing..exchange them
		angle = Mathf.Lerp(angle, 15 + 15 * GameInfo.chaosValue, 0.1f * Time.deltaTime);
		distance = depthValue/(Mathf.Tan(angle * Mathf.Deg2Rad));
		
		
		// Angle changes below half a degree are held back so the field of view moves in steps
		// instead of drifting every frame.
		if(Mathf.Abs(lastAngle - angle) >= 0.5f)
		lastAngle = angle;
		
		camera.fieldOfView = lastAngle * 2;
	
		
		//calc xOffset,.. value about position of character in the whole frame~
		tXOffset = camera.aspect*2*0.25f * distance * Mathf.Tan(Mathf.Deg2Rad * camera.fieldOfView/2);//相机视野宽度的25%
			
		if(((PlayerOutput)GameInfo.thePlayer.GetComponent(typeof(PlayerOutput))).GetWalkDirection())
		{
			xOffset = Mathf.Lerp(xOffset, -tXOffset, 0.1f * Time.deltaTime);
			// On the first frame the offset jumps straight to its target instead of easing in from
			// 0.
			if(started == false)
			{
				xOffset= -tXOffset;
				started = true;
			}
		}
		else
		{
			xOffset = Mathf.Lerp(xOffset, tXOffset, 0.1f * Time.deltaTime);
			if(started == false)
			{
				xOffset = tXOffset;
				started = true;
			}
		}
		
		// If there is an object for us to follow:
		if(targetObject != null)
		{
			Vector3 euler = transform.eulerAngles;
		 	euler.y = targetObject.transform.eulerAngles.y ; // Set our object's rotation to that of the target. eulerAngles are used to state an object's rotation.
			transform.eulerAngles = euler;
		 	transform.position = targetObject.transform.position + transform.TransformDirection(new Vector3(xOffset, theHeight, distance)); // Transform the position of the camera to that of the target object + a bit backwards (distance away), plus moved upwards by variable theHeight.
		 	
		 	RaycastHit[] hits;
			Vector3 dir = transform.position - targetObject.transform.position;
			float dist = Vector3.Distance(transform.position, targetObject.transform.position);
			// Every collider between player and camera gets ColorFade called this frame, which
			// keeps it faded.
			hits = Physics.RaycastAll(targetObject.transform.position, dir, dist );
			for(int j = 0; j < hits.Length; j++)
			{
				Transform hit = hits[j].transform;
				if (hit.gameObject.GetComponent("AlphaFade"))
				{
					((AlphaFade)hit.gameObject.GetComponent("AlphaFade")).ColorFade();
				}
			}
		}
		
		GameInfo.PCDis = distance;
		
		// The far clip plane follows the fog end, and the next check ignores changes under 5 units
		// to avoid constant small updates.
		camera.farClipPlane = ((AmbientLight)transform.parent.GetComponent("AmbientLight")).GetFar();//设置相机的视野可达到的最远处
		
		if(Mathf.Abs(lastFarClipPlane - camera.farClipPlane) < 5)
		camera.farClipPlane = lastFarClipPlane;
		else
		lastFarClipPlane = camera.farClipPlane;//把经过推轴之后的值赋给前一个值	
	}
}
