/*
 * Applies the cursor and run-in-background settings at start. While escExit is on and Escape is
 * held, it sets GameState.gameState to 3.
 */
using UnityEngine;

public class SystemController : MonoBehaviour {

	/* ---------Start re-writeable var */
	public bool ifShowCursor = true;
	public bool ifLockCursor = false;
	public bool ifRunInBackground = false;
	public bool escExit = false;
	/* ---------End re-writeable var */

	public virtual void Start () {
		Screen.showCursor = ifShowCursor;
		Screen.lockCursor = ifLockCursor;
		Application.runInBackground = ifRunInBackground;
	}
	
	public virtual void  Update () {
		if(escExit && Input.GetKey(KeyCode.Escape))
			GameState.gameState = 3;
	}
}
