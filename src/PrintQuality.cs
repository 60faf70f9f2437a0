/*
 * Steps the quality level up each frame until it no longer changes, which leaves the highest
 * level, then removes itself.
 */
using UnityEngine;

public class PrintQuality : MonoBehaviour {

    private int lastLevel = -1;

	public virtual void Start () {
	}
	
	public virtual void  Update () {
	   if (lastLevel != QualitySettings.GetQualityLevel())
	   {
	       lastLevel = QualitySettings.GetQualityLevel();
	       QualitySettings.IncreaseLevel(true);
	   }
	   else
	       Destroy(this);
	}
}
