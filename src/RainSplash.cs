/*
 * Turns a spawned object into a water splash. On start it joins the Water object, flips its
 * texture scale, sits just above y = 0 with a random yaw and 0.2 scale. Each frame it then grows
 * and fades, and destroys itself once nearly transparent.
 */
using UnityEngine;

public class RainSplash : MonoBehaviour {

	public virtual void  Start () {
		transform.parent = GameObject.Find("Water").transform;

        Vector2 texScale = renderer.material.mainTextureScale;
        texScale.x = -0.5f;
        renderer.material.mainTextureScale = texScale;

        

		Vector3 splashPos = transform.position;
		splashPos.y = 0.1f * Random.value;
		transform.position = splashPos;

		Vector3 splashRot = transform.eulerAngles;
		splashRot.y = Random.Range(0,360);
		transform.eulerAngles = splashRot;
		transform.localScale = 0.2f * Vector3.one;
	}

	public virtual void  Update () {
		transform.localScale = transform.localScale + Time.deltaTime * Vector3.one;
        
        if(renderer.material.color.a < 0.05f)
            RainDeastroy();
        else
        {
            Color fadeColor = renderer.material.color;
            // Fades by one alpha unit per second, about 0.95 seconds from full alpha.
            fadeColor.a = renderer.material.color.a - Time.deltaTime;
            renderer.material.color = fadeColor;
        }

	}
	
	public virtual void  RainDeastroy () {
		Destroy(this.gameObject);
	}
}
