/*
 * Fades a GUI texture in at 0.15 alpha per second while GameState.gameState is 0 and out at 0.25
 * otherwise. It also tints the texture and sizes it to a square k times the camera height, centred
 * vertically and at fraction o, or 1-o, of the width.
 */
using UnityEngine;

public class WordsCon : MonoBehaviour {
public float k=0.9f;
public float o=0.618f;
public bool isPositive = true;
	// Use this for initialization
	void Start () {
		Color startColor=guiTexture.color;
		startColor.a=0;
		guiTexture.color=startColor;
	}
	
	// Update is called once per frame
	void LateUpdate () {
	Color color=guiTexture.color;
	if(GameState.gameState==0){
	if(color.a<1)
		color.a+=0.15f*Time.deltaTime;
	else
		color.a=1;
}

else{
if(color.a>0)
		color.a-=0.25f*Time.deltaTime;
	else
		color.a=0;			
			}
guiTexture.color=color;

float alpha=guiTexture.color.a;
// Setting the tint overwrites alpha, so alpha is saved first and restored afterward.
guiTexture.color=Color.white-AmbientLight.ambientLight;
Color tinted=guiTexture.color;
tinted.a=alpha;
guiTexture.color=tinted;
	float the_h=GameInfo.theCamera.pixelRect.height;
float the_x=0;
if(isPositive)
the_x=GameInfo.theCamera.pixelRect.width*o-0.5f*the_h*k;
if(!isPositive)
the_x=GameInfo.theCamera.pixelRect.width*(1-o)-0.5f*the_h*k;
	
	guiTexture.pixelInset=new Rect(the_x,0.5f*(1-k)*the_h,the_h*k,the_h*k);
	}
}
