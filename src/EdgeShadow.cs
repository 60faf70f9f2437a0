/*
 * Empty MonoBehaviour: its Start and Update do nothing.
 */
using UnityEngine;

public class EdgeShadow : MonoBehaviour
{
	public virtual void Start ()
	{
	
	}
	
	public virtual void Update ()
	{
	}
}
