/*
 * Prints a hint once, then reloads the current level when R is pressed.
 */
using UnityEngine;

public class Restart : MonoBehaviour {

	public virtual void Start () {
	    print("按R重新游戏");
	}
	
	public virtual void  Update () {
	    if (Input.GetKeyDown(KeyCode.R))
            Application.LoadLevel(Application.loadedLevel);
	}
}
