/*
 * While AmbientLight reports a change, tints this object from the global ambient colour, either
 * matching it or using its inverse (1 minus each channel). Mesh-fade objects pass the colour to
 * ColorChange, and the others write the material colour directly.
 */
using UnityEngine;

public class LightSet : MonoBehaviour {
	public bool sameAsSky = false;
	public bool isMeshFade = false;
	public bool isDarkUnseen = false;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(AmbientLight.isAmbientLightChanging)
		{
			if(isDarkUnseen && !isMeshFade)
			{
				// Alpha is the mean of the ambient channels; for example, (0.3, 0.6, 0.9) gives
				// 0.6, so the object fades out as the scene darkens.
				float newAlpha = (AmbientLight.ambientLight.r + AmbientLight.ambientLight.g + AmbientLight.ambientLight.b)/3;
				Color color = GetComponent<Renderer>().material.color;
				color.a = newAlpha;
				GetComponent<Renderer>().material.color = color;
			}
			
			if(isMeshFade)
				if(sameAsSky)
					((ColorChange)GetComponent(typeof(ColorChange))).SetColor(AmbientLight.ambientLight);
				else
					((ColorChange)GetComponent(typeof(ColorChange))).SetColor(Color.white - AmbientLight.ambientLight);
			else
			{
				// Each channel is copied on its own, so the material's alpha, which may have been
				// set just above, is kept.
				if(sameAsSky)
				{
					float r = AmbientLight.ambientLight.r;
					Color color1 = GetComponent<Renderer>().material.color;
					color1.r = r;
					GetComponent<Renderer>().material.color = color1;
					
					float g = AmbientLight.ambientLight.g;
					Color color2 = GetComponent<Renderer>().material.color;
					color2.g = g;
					GetComponent<Renderer>().material.color = color2;
					
					float b = AmbientLight.ambientLight.b;
					Color color3 = GetComponent<Renderer>().material.color;
					color3.b = b;
					GetComponent<Renderer>().material.color = color3;
				}
				else
				{
					// Inverting each channel brightens this object as the scene darkens; for
					// example, an ambient red of 0.2 gives 0.8.
					float r = 1f - AmbientLight.ambientLight.r;
					Color color1 = GetComponent<Renderer>().material.color;
					color1.r = r;
					GetComponent<Renderer>().material.color = color1;
					
					float g = 1f - AmbientLight.ambientLight.g;
					Color color2 = GetComponent<Renderer>().material.color;
					color2.g = g;
					GetComponent<Renderer>().material.color = color2;
					
					float b = 1f - AmbientLight.ambientLight.b;
					Color color3 = GetComponent<Renderer>().material.color;
					color3.b = b;
					GetComponent<Renderer>().material.color = color3;
				}
			}
		}
	}
}
