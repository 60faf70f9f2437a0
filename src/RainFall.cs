/*
 * Moves one rain drop. It falls until it is below y = 0.5. If it is off screen it is then
 * destroyed. Otherwise it becomes a ripple on the Water object that grows and fades each frame,
 * and it destroys itself once nearly transparent.
 */
using UnityEngine;

public class RainFall : MonoBehaviour {

	private float fallSpeed = -1;
	private int rainState = 0;
    
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if (rainState==0)//in the sky
		{
		    //Falling down
		    Vector3 fallPos = transform.position;
		    // Falls by fallSpeed per frame, not scaled by frame time.
		    fallPos.y += fallSpeed;
		    transform.position = fallPos;
		    
		    //if theRainFall is under the water
		    if (transform.position.y < 0.5f)
		        OnWater();
		}
		else if (rainState==2)//on the water
		{
		    //effect animation
		    transform.localScale = transform.localScale + Time.deltaTime * Vector3.one;
		    
		    //Alpha fade
            if(renderer.material.color.a < 0.05f)
                RainDeastroy();
            else
            {
                // Alpha drops by 1.2 per second, so from full alpha the ripple lasts about 0.8
                // seconds before going under 0.05.
                Color fadeColor = renderer.material.color;
                fadeColor.a = renderer.material.color.a - 1.2f * Time.deltaTime;
                renderer.material.color = fadeColor;
            }

		}
		else if (rainState==1)//if Rainfall is no visible
		{
		    
		}
	}

	public virtual void  OnWater () {//when rainfall is on water
	    // Drops that reach the water off screen are removed without a ripple.
	    if(!renderer.isVisible)
        {
            RainDeastroy();  
        }
        else
        {
    		// Parents the ripple to the object named Water and shifts its texture by half its
    		// width.
    		transform.parent = GameObject.Find("Water").transform;
            Vector2 texOffset = renderer.material.mainTextureOffset;
            texOffset.x = 0.5f;
            renderer.material.mainTextureOffset = texOffset;
    		Vector3 waterPos = transform.position;
    		waterPos.y = 0.1f * Random.value;
    		transform.position = waterPos;
    
    		Vector3 waterRot = transform.eulerAngles;
    		waterRot.x = 0;
    		transform.eulerAngles = waterRot;
    		waterRot = transform.eulerAngles;
    		waterRot.y = Random.Range(0,360);
    		transform.eulerAngles = waterRot;
    		transform.localScale = 0.2f * Vector3.one;
    		
    		
    		// State 2 hands the drop to the grow-and-fade branch of Update.
    		rainState = 2;
        }
		

	}

	public virtual void  RainDeastroy () {
		Destroy(this.gameObject);
	}
}
