using UnityEngine;

/// <summary>
/// Recolours this object either through per-vertex mesh colours or through its material colour,
/// keeping a stored alpha across colour changes.
/// </summary>
public class ColorChange : MonoBehaviour
{
 	public bool isMeshChange = true;          //check
 	
 	private float myAlpha = 1.0f;                //set
 	
 	public virtual void Start ()
 	{
 	
 	}
 	
 	//setmycolor: mesh and renderer
 	public virtual void SetColor (Color theColor)
 	{
 		if (isMeshChange)               //check 
 		{
 			Mesh theMesh = null;
 			Color[] allColor = null;       //create color
 			
 			//while Component will return this to generalize 
 			theMesh = (GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;         //share  : this monobehavior is alway on top of the other stuff
 			// One colour per vertex; the array length must equal vertexCount or assigning it to
 			// the mesh is rejected.
 			allColor = new Color [theMesh.vertexCount];
 			
 			for (int count = 0; count < theMesh.vertexCount; ++count)
 			{
 				allColor[count] = theColor;                    //replace color
 				// The stored alpha wins over the alpha of the passed colour, so SetColor never
 				// changes transparency.
 				allColor[count].a = myAlpha;
 			}
 			
 			theMesh.colors = allColor;                   //return color
 		}
 		
 		else
 		{
 			// Colour is written first, then read back and re-written with the stored alpha, so the
 			// passed alpha is discarded here too.
 			renderer.material.color = theColor;  //already generalized so we don't need to do as the above
 			Color theMaterialColor = renderer.material.color;
 			theMaterialColor.a = myAlpha;
 			renderer.material.color = theMaterialColor;
 		}
 	}
 	
 	//setmyAlpha: change alpha
 	public virtual void SetAlpha (float theAlpha)
 	{
 		myAlpha = theAlpha;
 		
 		if (isMeshChange)
 		{
 			Mesh theMesh = null;
 			Color[] allColor = null;
 			
 			theMesh = (GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
 			allColor = new Color [theMesh.vertexCount];
 			
 			//for no change of color, we must directly use color array
 			allColor = theMesh.colors;
 			
 			for (int count = 0; count < theMesh.vertexCount; ++count)
 				allColor[count].a = theAlpha;
 			
 			theMesh.colors = allColor;
 		}
 		
 		else
 		{
 			Color theMaterialColor = renderer.material.color;
 			theMaterialColor.a = theAlpha;
 			renderer.material.color = theMaterialColor;
 		}
 	}
 	
 	//outprint
 	public virtual float GetAlpha ()
 	{
 		return myAlpha;
 	}
}
