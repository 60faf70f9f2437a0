using UnityEngine;

[System.Serializable]
public class ArmController : MonoBehaviour {
	
	//此脚本写得比较烂.这里说明一下:这个游戏中的"attack"的状态是有不可避免的延迟的.就是蓄力一段时间再攻击 转化到战斗时的效果即挥拳.但是当状态是"standBy"时需要立即取消掉攻击状态。但是却不知道状态是何时才取消。。。一直困扰我这
	//呼吸时状态会重新回到attack对应的状态。所以用了downOrUp这个变量.downOrUp决定是攻击还是取消攻击的动作
	
	public StickController theStick; // see StickController.js for more about this
	public Transform[] hands;
	private float sPX0; // starting X and Z positions for hands 0 and 1
	private float sPZ0; // starting X and Z positions for hands 0 and 1
	private float sPX1; // starting X and Z positions for hands 0 and 1
	private float sPZ1; // starting X and Z positions for hands 0 and 1
	private bool dir;// true = going one way; false = going another way
	public bool downOrUp;//important,determine whether should do animation of attack or giveup attacking
	public float duTimer;//calc attack fade out	
	public float v;
	
    public virtual void Start()
    {
       	sPX0 = hands[0].localPosition.x; // used to make hands positions change relative to center
		sPZ0 = hands[0].localPosition.z;
		sPX1 = hands[1].localPosition.x;
		sPZ1 = hands[1].localPosition.z;
    }
    
	public virtual void Update () 
	{
		if(!theStick.IsStop())
		{
			// v swings between -0.5 and 0.5 over a two-second period and drives the idle sway of
			// both hands.
			v = Mathf.PingPong(Time.time, 1); // PingPong function is cool, google "PingPong unity"
			v -= 0.5f; // cause PingPong function starts at 0, move this function center to make sense for game
		
			Vector3 scale = transform.localScale;
			if (dir) // clamp values so that when the player strikes hard it doesn't look funky
			{
				// GetRot 270 gives scale 0, 300 gives 1; the clamp caps the flip at ±1.2 for
				// strong turns, and dir mirrors the sign.
				scale.x = Mathf.Clamp(((theStick.GetRot() - 270)/30), -1.2f, 1.2f); // see StickController.js for more information, but it just handles flipping the x 
				// scale and most importantly the position for all the child objects
			}
			else
			{	
				scale.x = -Mathf.Clamp(((theStick.GetRot() - 270)/30), -1.2f, 1.2f);
			}
			transform.localScale = scale;
			//just setting alpha to hand
			LerpHandAlpha(hands[0], 0.9f, 5 * Time.deltaTime);
			LerpHandAlpha(hands[1], 0.9f, 5 * Time.deltaTime);
		}
		else//if attack doesn't occur(by state from InputController), do fading-out
		{
			if(!downOrUp)//if not attacking
			{			
				// Shrinking v by 1% per frame eases the sway back to the centre rather than
				// snapping.
				v = 0.99f * v;//fade out too
				LerpHandAlpha(hands[0], 0, 10 * Time.deltaTime);
				LerpHandAlpha(hands[1], 0, 10 * Time.deltaTime);
			}
			else//if period (always change period-- up period)
			{
				LerpHandAlpha(hands[0], 0.9f, 10 * Time.deltaTime);
				LerpHandAlpha(hands[1], 0.9f, 10 * Time.deltaTime);
			}
		}
		
		// Runs after the branch above, so on state 0 the hand alpha is lerped a second time in the
		// same frame.
		if(theStick.GetState() == 0)//if attack state IS strongAttack
		{
			if(!downOrUp)//if not attacking
			{
				v = 0.99f * v;//fade out
				LerpHandAlpha(hands[0], 0, 10 * Time.deltaTime);
				LerpHandAlpha(hands[1], 0, 10 * Time.deltaTime);
			}
			else
			{
				LerpHandAlpha(hands[0], 0.9f, 10 * Time.deltaTime);
				LerpHandAlpha(hands[1], 0.9f, 10 * Time.deltaTime);
			}
		}
		
		if(!downOrUp)//p.s.just a statuation when !stopInput
		//if not attacking, set position of hand back to where they were
		//for example starting position XYZ=0,81,0 scale=2 if player attacked then the position changed ,,so change them back cz of the state:no attack
		{
			Vector3 p0 = hands[0].localPosition;
			p0.x = sPX0 + v/ 1.8f; // v value is between -0.5 and 0.5, I need numbers bigger so I divide a value for effect
			p0.z = sPZ0 + 0.8f*v;
			hands[0].localPosition = p0;

			Vector3 p1 = hands[1].localPosition;
			// Hand 1 sways around its own starting X and Z, mirrored by subtracting v.
			p1.x = sPX1 - v/ 1.8f;
			p1.z = sPZ1 - 0.8f*v;
			hands[1].localPosition = p1;
		}
		else//if attacking: at first the position and rotation changed to where when attack...player released keyboard so determine next step is to fade-out...
		//but the following step is not reverting to original starting states...since that will make attack too slow... but jump there from this attack status...need calculation...
		//fade-out for character entering "Good Status"...
		//then tiem passed...sum of progress>=1 ,,,then reject fading-out...not jump there suddenly and accomplish fade-out
		{
			//position changing functions
			Vector3 scale = transform.localScale;
			if(dir)
			{
				scale.x = 0.8f;//original position value
			}
			else
			{
				scale.x = -0.8f;
			}
			transform.localScale = scale;
			
			float progress;
			// duTimer runs 0 to 1 while downOrUp is set, so progress rises to 0.5 at the midpoint
			// and falls back to 0, bringing the hands out and back.
			if(duTimer < 0.5f)//for first stage of attacking~
			{
				progress = duTimer;
			}
			else
			{
				progress = 1 - duTimer;
			}
			
			Vector3 p0 = hands[0].localPosition;
			Vector3 p1 = hands[1].localPosition;
			p0.x = sPX0 - 0.3f*progress;
			p1.x = sPX1 - 0.8f*progress;
			p0.z = sPZ0 - 1.2f*progress;
			p1.z = sPZ1 - 1.5f*progress;
			hands[0].localPosition = p0;
			hands[1].localPosition = p1;
			//rotation
			Vector3 r0 = hands[0].localEulerAngles;
			// Rotation goes from 270 to 330 degrees at the midpoint of the strike and back to 270.
			r0.y = 270 + 120*progress;
			hands[0].localEulerAngles = r0;
			Vector3 r1 = hands[1].localEulerAngles;
			r1.y = 270 + 120*progress;
			hands[1].localEulerAngles = r1;
			
		}

		//final
		if(downOrUp)
		{
			// The attack pose lasts one second of duTimer, after which downOrUp clears itself and
			// the timer resets to 0 next frame.
			duTimer += Time.deltaTime;
			if(duTimer > 1)
			downOrUp = false;//if progress>1, do not fade anymore
		}
		else
		duTimer = 0;
	}
	
	/// <summary>
	/// Writes through sharedMaterials, so every renderer sharing that material changes alpha too.
	/// </summary>
	private void LerpHandAlpha(Transform hand, float target, float speed)
	{
		Color c = hand.renderer.sharedMaterials[0].color;
		c.a = Mathf.Lerp(c.a, target, speed);
		hand.renderer.sharedMaterials[0].color = c;
	}
	
	//just another method that receive parameter from inputController.
	public virtual void SetDir(bool v)
	{
		dir = v;
	}
	
}
