/*
 * Runs the start, play and end phases as a state machine on the static gameState. It fades
 * AmbientLight.targetAdjustLight's alpha and gates GameInfo.canControl; EndEvent moves it to the
 * end through GetEnd.
 */
using UnityEngine;

public class GameState : MonoBehaviour
{
	//state center
	public static int gameState = 0;       //0 initalization, 1 start, 2 end, 3 exit
		
	public virtual void Awake ()
	{
		// The field is static, so a reloaded scene would otherwise keep the old state.
		gameState = 0;
	}
	
	
	public virtual void Update ()
	{
		switch (gameState)
		{
			//0 : initialization
			case 0:
				if (Input.anyKeyDown && Time.time > 2.5f)
					gameState = 1;
				
				if (AmbientLight.targetAdjustLight.a > 0)
					AmbientLight.targetAdjustLight.a -= 0.2f * Time.deltaTime;
				
				break;
			case 1:
				//fadeout to 0
				
				if (!this.audio.isPlaying)this.audio.Play();
				
				// Reset each frame, so control is granted only once the fade falls to 0.2.
				GameInfo.canControl = false;
				
				if (AmbientLight.targetAdjustLight.a <= 0.2f)
					GameInfo.canControl = true;
				
				if (AmbientLight.targetAdjustLight.a >= 0)
					AmbientLight.targetAdjustLight.a -= 0.2f * Time.deltaTime;
				
				break;
			case 2:
				//state by end: to paper
				GameInfo.canControl = false;
				
				AmbientLight.targetAdjustLight.a += 1 * Time.deltaTime;
							
				// Starting from GetEnd's alpha of 0, this takes about one second at 1 per second.
				if (AmbientLight.targetAdjustLight.a >= 1)
					gameState = 3;
				break;
			case 3:
				//output.exit
				GameInfo.canControl = false;
				
				AmbientLight.targetAdjustLight.r = 0;
				AmbientLight.targetAdjustLight.g = 0;
				AmbientLight.targetAdjustLight.b = 0;
				AmbientLight.targetAdjustLight.a += 1 * Time.deltaTime;
				
				this.audio.volume -= 0.2f * Time.deltaTime;
				
				// Volume falls 0.2 a second, so from 1 it takes 4.5 seconds to drop below 0.1.
				if (AmbientLight.targetAdjustLight.a >= 1 && this.audio.volume < 0.1f)
					Application.Quit();
				
				break;
		}
	}
	
	public static void GetEnd()                //set the end
	{
		// Resets the fade to transparent white so case 2 fades to paper from zero.
		AmbientLight.targetAdjustLight = Color.white;
		AmbientLight.targetAdjustLight.a = 0;
		gameState = 2;
	}
}
