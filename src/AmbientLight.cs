using UnityEngine;

[System.Serializable]
public class AmbientLight : MonoBehaviour {
	
	//Script to change global light hue and emmision level
	
	public static Color ambientLight; // color of ambientLight
	public float startPos = 0.0f; // used for color lerping
	public float endPos = 500.0f; // used for color lerping
	float ranEndPos; // here is a rand value added to the endPos to make the screen shake randomly
	Color lastAmbientLight; // used for color lerping
	public Material[] thoseMaterials; // store the materials here that we'd like to change color on day/night cycle
	public static bool isAmbientLightChanging; // used for color lerping
	public static Color targetAmbientLight; // used for color lerping
	public static Color adjustLight; // used for adjust light
	public static Color targetAdjustLight; // used for adjust light
	public Material swallowMaterial; //material only for faked character

	public virtual void Start () 
	{	
		RenderSettings.fog = true;	// Turn on global fog
		
		// Set ambient light, have these values so we can later lerp to other values
		ambientLight = Color.white;
		targetAmbientLight = Color.white;
		
		adjustLight = Color.white;
		targetAdjustLight = Color.white;
		
	} //<- End of void Start
	
	public virtual void Update () 
	{
		// chaosValue 0 gives fog end 500, chaosValue 1 gives 100; the clamp keeps it between
		// -PCDis and 500, and fog start is always 20% of the end.
		endPos = 500 - 400 * GameInfo.chaosValue;
		endPos = Mathf.Clamp(endPos, -GameInfo.PCDis, 500);
		
		startPos = 0.2f * endPos;
		
		if(GameInfo.isRaining)
        BecomeNight();
		else
        BecomeDay();
		
		//给fog的结束距离加上一个随机值
		ranEndPos += Random.value - 0.5f;
		// The random walk moves at most 0.5 per frame and stays within ±10, giving a small jitter
		// on the fog end distance.
		ranEndPos = Mathf.Clamp(ranEndPos, -10, 10);
		
		RenderSettings.fogStartDistance = Mathf.Lerp(RenderSettings.fogStartDistance, startPos, 5 * Time.deltaTime); // this is cool, typical lerping technique
		RenderSettings.fogEndDistance = Mathf.Lerp(RenderSettings.fogEndDistance, endPos + ranEndPos, 5 * Time.deltaTime); // this is cool, typical lerping technique
		
		// Assumes a grandchild at child(0).child(0) with a renderer; a missing one throws every
		// frame.
		transform.GetChild(0).GetChild(0).gameObject.renderer.material.color = adjustLight;
		
		// Background, fog and material colours are rewritten only while the ambient colour is
		// still moving, saving the loop once it settles.
		if (isAmbientLightChanging) 
		{
			Camera.main.backgroundColor = ambientLight; // Set background color to same color as the ambient tone
			RenderSettings.fogColor = ambientLight; // Set fog color to same color as the ambient tone
			
			// the following loop goes through materials you choose and changes them to approriate hues
			
			for (int i = 0; i < thoseMaterials.Length; i ++) 
			{
				Color c = thoseMaterials[i].color;
				// Material hues are the inverse of ambient, so white daylight gives black and
				// black night gives white; existing alpha is kept.
				c.r = 1 - ambientLight.r; // no need to worry about saturation changes
				c.g = 1 - ambientLight.g;
				c.b = 1 - ambientLight.b;
				thoseMaterials[i].color = c;
			}
			
			// Swallow material alpha is the mean brightness of ambient: 1 in white, 0 in black.
			float alpha =  (ambientLight.r + ambientLight.g + ambientLight.b) / 3;
			Color swallowColor = swallowMaterial.color;
			swallowColor.a = alpha;
			swallowMaterial.color = swallowColor;
		}
	} //<- End of void Update
	
	public virtual void LateUpdate()
	{
		
		ambientLight = ChangeColor(ambientLight, targetAmbientLight);
 
		// Below this colour distance the lerp is treated as settled, because Lerp approaches the
		// target without reaching it exactly.
		if (Vector4.Distance(ambientLight, lastAmbientLight) > 0.0001f)
		{
			isAmbientLightChanging = true;
			lastAmbientLight = ambientLight;
		}
		else
		isAmbientLightChanging = false;
		
		//开始的几秒内强制为true
		if(Time.time < 3)
			isAmbientLightChanging = true;
		
		
		adjustLight = ChangeColor(adjustLight, targetAdjustLight);
		
	} //<- End of void LateUpdate
	
	/// <summary>
	/// Moves a fraction of 2*deltaTime toward the target each frame; at 60 fps that is about 3.3%
	/// of the remaining gap.
	/// </summary>
	public virtual Color ChangeColor(Color from, Color to) // how we lerp colors
	{
		if(from != to)
		return Color.Lerp(from, to, 2 * Time.deltaTime); // this is cool, a typical lerping technique
		else
		return from;
	} //<- End of function ChangeColor
	
	public virtual float GetFar()
	{
		return RenderSettings.fogEndDistance;
	}
	
	public virtual void BecomeDay()
	{
		targetAmbientLight = Color.white; // set global ambient light
	} //<- End of function BecomeDay
	
	public virtual void BecomeNight()
	{
		targetAmbientLight = Color.black; // set global ambient light
	} //<- End of function BecomeNight
	
	public virtual void SetAdjustLight(Color theColor)
	{
		targetAdjustLight = theColor; // set adjust ambient light
	} //<- End of function SetAdjustLight
	
	
} //<- End of script
