/*
 * Steers the swallow from keys and obstacle rays, then writes UAD (applied as pitch), turn and
 * speed to the SwallowOutput on the same object each frame. Three 10-unit rays go forward and
 * about 73 degrees to the left and right. A/D and W/S nudge turn and UAD, and a random walk drifts
 * speed.
 */
using UnityEngine;

public class SwallowController : MonoBehaviour {
private RaycastHit[] hitsF;
private Vector3 startF;
private Vector3 dirF;

private RaycastHit[] hitsR;
private Vector3 startR;
private Vector3 dirR;
private RaycastHit[] hitsL;
private Vector3 startL;
private Vector3 dirL;

private float dis;                   
private SwallowOutput output;
private float UAD;
private float turn;
private float speed;
private float ranSpeed;

	// Use this for initialization
	void Start () {
	output=GetComponent<SwallowOutput>();
	}
	
	// Update is called once per frame
	void Update () {
		startF=transform.position;                     
     	dirF=transform.TransformDirection(Vector3.forward);
	    startR=transform.position;                     
	    dirR=transform.TransformDirection(Vector3.right+0.3f*Vector3.forward);
	    startL=transform.position;                     
	    dirL=transform.TransformDirection(-Vector3.right+0.3f*Vector3.forward);
	        dis=10;                         
	    hitsF= Physics.RaycastAll(startF, dirF, dis);
	    hitsR= Physics.RaycastAll(startR, dirR, dis);
        hitsL= Physics.RaycastAll(startL, dirL, dis);
        Debug.DrawRay(startF, dirF*dis, Color.green);
		Debug.DrawRay(startR, dirR*1.2f*dis, Color.green);
		Debug.DrawRay(startL, dirL*1.2f*dis, Color.green);
		// ranSpeed is a clamped random walk added to speed, and the later clamp keeps speed within
		// 1..1.5.
		ranSpeed+=Random.Range(-0.02f,0.02f);
		ranSpeed=Mathf.Clamp(ranSpeed,-0.2f,0.2f);
		speed+=ranSpeed*Time.deltaTime;

		
if(Input.GetKey(KeyCode.A)){
			turn-=15;}
else if(Input.GetKey(KeyCode.D)){
			turn+=15;}
if(Input.GetKey(KeyCode.W)){
			UAD+=5;}
else if(Input.GetKey(KeyCode.S)){
			UAD-=5;}
// Near the height limits UAD flips to a small opposite value, so below y=2 a descending bird
// climbs and above y=10 a climbing bird descends.
if(transform.position.y<2&&UAD<0)
			UAD=1;
		else if(transform.position.y>10&&UAD>0)
			UAD=-1;

		UAD=Mathf.Clamp(UAD,-45,45);
		speed=Mathf.Clamp(speed,1,1.5f);
		turn=Mathf.Clamp(turn,-60,60);
// A forward hit overrides the turn. It turns at 60 toward the clear side, keeps its current
// direction when both sides are clear, and turns at 89 when both are blocked.
if(hitsF.Length!=0)
	{if(hitsR.Length==0&&hitsL.Length!=0)
	turn=60;
	else if(hitsR.Length!=0&&hitsL.Length==0)
	turn=-60;
	else if(hitsR.Length==0&&hitsL.Length==0)
		if(turn>0)
	turn=60;
	else
	turn=-60;

	
	else 
	if(turn>0)
	turn=89;
		else
	turn=-89;	
		
	}
	output.SetUAD(UAD);
output.SetTurn(turn);
   // Turning and positive UAD cut speed: speed 1.2, turn 60 and UAD 10 give 1.2-0.6-1.0 = -0.4,
   // which SwallowOutput clamps to 0.
   output.SetSpeed(speed-0.01f*Mathf.Abs(turn)-0.1f*UAD);
		// Turn decays 10% per frame, so it relaxes toward zero once the keys are released.
		turn*=0.9f;
	}
}
