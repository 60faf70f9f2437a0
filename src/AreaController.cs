/*
 * Derives a camera distance from screen height and field of view, smooths it, and publishes it as
 * GameInfo.qualityDis.
 */
using UnityEngine;

[System.Serializable]
public class AreaController : MonoBehaviour {

	private float areaValue;
	private float lastZValue;//这个变量是用来lerp距离值的

	public virtual void Update () {
		areaValue = camera.pixelHeight / 20;
		
		// Slow frames shrink it quadratically: a frame time of 0.06 gives a factor of 0.25.
		if(Time.deltaTime > 0.03f)//当游戏无比卡时，这个值保持一个固定的值，需要更高的视角时只能等待游戏不那么卡了
			areaValue *= Mathf.Pow(0.03f/Time.deltaTime, 2);
		
		float z = 0.707f * areaValue / Mathf.Tan((camera.fieldOfView/2)*Mathf.Deg2Rad);
		z = Mathf.Lerp(z, lastZValue, 0.9f);
		
		lastZValue = z;
		//((x-z) area)=(1/(camera.fieldOfView/2))*z*tan*切线*z是距离值*z,这里z用的是上面几个角点中z值最大的
		//x 用的是camera.pixelHeight/20*(1/2)的那个值 (相当于/18*(1/2))最外围的那个方框相对中心点的距离的值
		
		GameInfo.qualityDis = z;
	}
}
