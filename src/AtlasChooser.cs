/*
 * Picks one tile of a texture atlas divided into 32 units, at random according to kind. It swaps
 * in shadowTexture below ground, may spawn a mirrored copy, then removes itself, so it runs for a
 * single frame.
 */
using UnityEngine;

[System.Serializable]
public class AtlasChooser : MonoBehaviour {
	
	public int kind; // kind of texture
	private Vector2 t = new Vector2(1, 1);
	private Vector2 o = new Vector2(0, 0);
	public Texture2D shadowTexture;
	public bool isEdge;
	
	public virtual void Update () 
	{
		float scale = (1.0f / 32.0f);
		
		if (kind == 0) 
		{
			// Random.Range with ints excludes the maximum, so kind 0 gives offsets of 0, 1 or 2
			// thirty-seconds.
			o.y = scale * Random.Range(0, 3);
			t.y = scale;
		}
		else if (kind == 1)  
		{
			o.y = scale * Random.Range(3, 6);
			t.y = scale;
		}
		else if (kind == 2)  
		{
			o.y = 2.0f * scale * Random.Range(3, 6);
			t.y = 2.0f * scale;
		}
		else if (kind == 3) 
		{
			o.y = 2.0f * scale * Random.Range(6, 9);
			t.y = 2.0f * scale;
		}
		else if (kind == 4) 
		{
			// Kind 4 uses tiles four units wide and eight tall, at a y offset of 18/32.
			o.y = 2.0f * scale * 9;
			o.x = 4.0f * scale * Random.Range(0, 6);
			t.y = 8.0f * scale;
			t.x = 4.0f * scale;
		}
		else if (kind == 5) 
		{
			o.y = 2.0f * scale * (9 + 2 * Random.Range(0, 2));
			o.x = 4.0f * scale * 6;
			t.y = 4.0f * scale;
			t.x = 4.0f * scale;
		}
		else if (kind == 6) 
		{
			o.y = 2.0f * scale * Random.Range(9, 13);
			o.x = 4.0f * scale * 7;
			t.y = 2.0f * scale;
			t.x = 4.0f * scale;
		}
		
		renderer.material.SetTextureScale ("_MainTex", t);
		renderer.material.SetTextureOffset ("_MainTex", o);
		
		if (transform.position.y < 0) // "if shadow object" , replace the texture with shadow texture
		{ 
			renderer.material.mainTexture = shadowTexture;
		}
		if(isEdge)
		{
			 if(transform.position.y > 0.5f)
			 {
				  // The copy carries this component too; at negative y it takes shadowTexture and,
				  // not being above 0.5, spawns nothing further.
				  GameObject go = (GameObject)Instantiate(this.gameObject, new Vector3(transform.position.x, -transform.position.y, transform.position.z), transform.rotation);
				  go.transform.parent = this.gameObject.transform;
				  Vector3 goScale = go.transform.localScale;
				  goScale.y = -1;
				  go.transform.localScale = goScale;
				  go.name = "EdgeShadow";
			 }	
		}
		
		Destroy(this);
	}
}
