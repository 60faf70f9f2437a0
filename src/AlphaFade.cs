/*
 * Fades a renderer toward theTransparency while ColorFade keeps being called, as the camera's
 * raycast toward the player does each frame for objects it hits. ColorFade is passed on to each
 * child that has this component. Update then brings alpha back toward 1. With isMeshFade, alpha is
 * read and set through ColorChange instead of the material color.
 */
using UnityEngine;

[System.Serializable]
public class AlphaFade : MonoBehaviour {
	
	public float theTransparency = 0.2f; // Alpha fade out to
	public bool isMeshFade; // is this a mesh type of fading .. If false will be flat material fading
	/// <summary>
	/// Starts at -2 so the restore window in Update stays closed until the first ColorFade call.
	/// </summary>
	float fadeTime = -2;
	ColorChange theColorChange;
	int doTimer;// Wait before we change the color again, thereby preventing a flicker
	float startFadeTime;
	
	public virtual void Start () {
		
		if (isMeshFade)// if we want to fade a game object (only) an not just the actual material
		{
			if (GetComponent(typeof(ColorChange)) == null)
			gameObject.AddComponent(typeof(ColorChange));
			theColorChange = (ColorChange)GetComponent(typeof(ColorChange));
		}
	}
	
	public virtual void Update ()
	{
		if(ShowTown.ifKeepFade)
		{
			if(renderer != null && renderer.isVisible)
			{
				// Restores only between 0.2 and 1.25 seconds after the last ColorFade call. At one
				// unit per second, the 1.05 s window lifts alpha from 0.2 to about 1.
				if(Time.time - fadeTime > 0.2f && Time.time - fadeTime < 1.25f)
				{
					doTimer = 0;
					if (isMeshFade)
					{
						if(theColorChange.GetAlpha() < 1)
						theColorChange.SetAlpha(theColorChange.GetAlpha() + Time.deltaTime);
					}
					else
					{
						if (renderer.material.color.a < 1)
						{
							Color c = renderer.material.color;
							c.a = renderer.material.color.a + Time.deltaTime;
							renderer.material.color = c;
						}
					}
				}
			}
		}
		else
		{
			// Alpha climbs at 0.2 per second, so 0.2 needs about 4 s; the component then removes
			// itself.
			if (renderer != null)
			{
				if (isMeshFade)
				{
					if(theColorChange.GetAlpha() < 1)
					theColorChange.SetAlpha(theColorChange.GetAlpha() + 0.2f * Time.deltaTime);
					else
					Destroy(this);
				}
				else
				{
					if (renderer.material.color.a < 1)
					{
						Color c = renderer.material.color;
						c.a = renderer.material.color.a + 0.2f * Time.deltaTime;
						renderer.material.color = c;
					}
					else
					Destroy(this);
				}
			}
			else
			Destroy(this);
		}
	}


	public virtual void ColorFade () {
		fadeTime = Time.time;
		
		for(int i = 0; i < transform.childCount; i++)
		{
			if(transform.GetChild(i).GetComponent("AlphaFade"))
			{
				((AlphaFade)transform.GetChild(i).GetComponent("AlphaFade")).ColorFade();
			}

		}
		if (gameObject.renderer != null)
		{
			if (isMeshFade)
			{
				// Drops by one frame's deltaTime while above theTransparency: at 60 fps, 1 reaches
				// 0.2 in about 48 calls.
				if (theColorChange.GetAlpha() > theTransparency)
				theColorChange.SetAlpha(theColorChange.GetAlpha() - Time.deltaTime);
			}
			else
			{
				if (renderer.material.color.a > theTransparency)
				{
					Color c = renderer.material.color;
					c.a = renderer.material.color.a - Time.deltaTime;
					renderer.material.color = c;
				}
			}
		}
	}
}
