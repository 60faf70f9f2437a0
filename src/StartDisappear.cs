/*
 * Once Disappear is called, removes the AlphaFade component and fades the material alpha by one
 * per second, destroying the object when alpha reaches zero.
 */
using UnityEngine;

public class StartDisappear : MonoBehaviour {

	public bool ifDisappear = false;
	
	public virtual void Start () {
	}
	
	public virtual void  Update () {
	    if (ifDisappear)
	    {
	        Color fadeColor = renderer.material.color;
	        fadeColor.a = renderer.material.color.a - Time.deltaTime;
	        renderer.material.color = fadeColor;
	    }
	        
	    if (renderer.material.color.a <= 0)
	        Destroy(this.gameObject);
	}

	public virtual void  Disappear () {
        ifDisappear = true;
	    Destroy(GetComponent<AlphaFade>());
	}
}
