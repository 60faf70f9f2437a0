/*
 * Forwards the renderer's visibility changes to the parent's TreeQuality component.
 */
using UnityEngine;

public class IfVisible : MonoBehaviour {
	void OnBecameVisible()
	{
		((TreeQuality)transform.parent.GetComponent(typeof(TreeQuality))).SetVisible();
	}
	void OnBecameInvisible() 
	{
		((TreeQuality)transform.parent.GetComponent(typeof(TreeQuality))).SetInvisible();
	}
}
