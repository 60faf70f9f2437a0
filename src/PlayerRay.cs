/*
 * Each frame casts two downward rays, up to 100 units, from points 1 and 0.75 units along world x
 * from the object, and prints a message when each hits exactly one collider and both are named
 * Water.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerRay : MonoBehaviour
{
	public RaycastHit[] hits1;

	public RaycastHit[] hits2;

	private int i;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		hits1 = Physics.RaycastAll((transform.position + new Vector3(1f, 0f, 0f)), new Vector3(0f, -1f, 0f), 100f);
		hits2 = Physics.RaycastAll((transform.position + new Vector3(0.75f, 0f, 0f)), new Vector3(0f, -1f, 0f), 100f);
		if (hits1.Length == 1)
		{
			if (hits2.Length == 1)
			{
				if (hits1[0].transform.gameObject.name == "Water")
				{
					if (hits2[0].transform.gameObject.name == "Water")
					{
						print("在水边");
					}
				}
			}
		}
	}
}
