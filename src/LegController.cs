/*
 * Animates a walking figure's legs by sliding the texture offsets of the renderer's two shared
 * materials, and cross-fades their alpha by aValue. While walking, the offsets ease toward targets
 * shifted by a phase derived from aValue, and the parent's x scale narrows toward 0.8. When idle,
 * the offsets return to their rest values and the scale returns to 1. Writes go to shared
 * materials, so every renderer using them changes too.
 */
using UnityEngine;

public class LegController : MonoBehaviour {	
	public bool walkDirection = true;
	public float aValue;
	public bool isWalking;
	private float leftP;
	private float rightP;
	public float pValue;
	
	// Use this for initialization
	void Start () {
		// leftP and rightP are the rest offsets that every target is measured from.
		leftP = -0.05f;
		rightP = 0.625f;
	}
	
	// Update is called once per frame
	void Update () {
		if(isWalking)
		{
			// The phase stays within [0, 0.04): aValue 0.5 gives 0.02, while aValue 1 wraps to 0.
			pValue = (0.04f*aValue)%0.04f;
			if(walkDirection)
			{
				// The rate 5*deltaTime eases the offsets about five times faster than the idle
				// return below; walkDirection chooses whether the offsets shift below or above the
				// rest values.
				float left = Mathf.Lerp(GetComponent<Renderer>().sharedMaterials[0].mainTextureOffset.x, leftP - (0.04f - pValue), 5*Time.deltaTime);
				Vector2 leftUV = GetComponent<Renderer>().sharedMaterials[0].mainTextureOffset;
				leftUV.x = left;
				GetComponent<Renderer>().sharedMaterials[0].mainTextureOffset = leftUV;
				
				float right = Mathf.Lerp(GetComponent<Renderer>().sharedMaterials[1].mainTextureOffset.x, rightP - pValue, 5*Time.deltaTime);
				Vector2 rightUV = GetComponent<Renderer>().sharedMaterials[1].mainTextureOffset;
				rightUV.x = right;
				GetComponent<Renderer>().sharedMaterials[1].mainTextureOffset = rightUV;
			}
			else
			{
				float left = Mathf.Lerp(GetComponent<Renderer>().sharedMaterials[0].mainTextureOffset.x, leftP + (0.04f - pValue), 5*Time.deltaTime);
				Vector2 leftUV = GetComponent<Renderer>().sharedMaterials[0].mainTextureOffset;
				leftUV.x = left;
				GetComponent<Renderer>().sharedMaterials[0].mainTextureOffset = leftUV;
				
				float right = Mathf.Lerp(GetComponent<Renderer>().sharedMaterials[1].mainTextureOffset.x, rightP + pValue, 5*Time.deltaTime);
				Vector2 rightUV = GetComponent<Renderer>().sharedMaterials[1].mainTextureOffset;
				rightUV.x = right;
				GetComponent<Renderer>().sharedMaterials[1].mainTextureOffset = rightUV;
			}
			float scale = Mathf.Lerp(transform.parent.localScale.x, 0.8f, Time.deltaTime);
			Vector3 scaleVec = transform.parent.localScale;
			scaleVec.x = scale;
			transform.parent.localScale = scaleVec;
		}
		else
		{
			float left = Mathf.Lerp(GetComponent<Renderer>().sharedMaterials[0].mainTextureOffset.x, leftP, Time.deltaTime);
			Vector2 leftUV = GetComponent<Renderer>().sharedMaterials[0].mainTextureOffset;
			leftUV.x = left;
			GetComponent<Renderer>().sharedMaterials[0].mainTextureOffset = leftUV;
			
			float right = Mathf.Lerp(GetComponent<Renderer>().sharedMaterials[1].mainTextureOffset.x, rightP, Time.deltaTime);
			Vector2 rightUV = GetComponent<Renderer>().sharedMaterials[1].mainTextureOffset;
			rightUV.x = right;
			GetComponent<Renderer>().sharedMaterials[1].mainTextureOffset = rightUV;
			
			float scale = Mathf.Lerp(transform.parent.localScale.x, 1, Time.deltaTime);
			Vector3 scaleVec = transform.parent.localScale;
			scaleVec.x = scale;
			transform.parent.localScale = scaleVec;
		}
		// The exponent 0.4 raises both alphas at the midpoint: aValue 0.5 gives about 0.76 for
		// each material rather than 0.5.
		float a = Mathf.Pow(1 - aValue, 0.4f);
		Color value = GetComponent<Renderer>().sharedMaterials[0].color;
		value.a = a;
		GetComponent<Renderer>().sharedMaterials[0].color = value;
		
		float b = Mathf.Pow(aValue, 0.4f);
		Color value1 = GetComponent<Renderer>().sharedMaterials[1].color;
		value1.a = b;
		GetComponent<Renderer>().sharedMaterials[1].color = value1;
	}
}
