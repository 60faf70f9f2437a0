/*
 * Flies the swallow on its own, like SwallowController but with random walks in place of keys.
 * ranUAD and ranTurn wander and feed UAD and turn, the ceiling is y=20, and a lone forward hit on
 * PeachTree or Water is ignored. Results go to SwallowOutput each frame.
 */
using UnityEngine;

public class SwallowInput : MonoBehaviour {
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
private float ranUAD;
private float ranTurn;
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
        
		ranSpeed+=Random.Range(-0.02f,0.02f);
		ranSpeed=Mathf.Clamp(ranSpeed,-0.2f,0.2f);
		speed+=ranSpeed*Time.deltaTime;

		
// Each walk adds a random step, clamps it, then integrates it over deltaTime, so this term moves
// UAD by at most 10 per second.
ranUAD+=Random.Range(-4f,4f);
		ranUAD=Mathf.Clamp(ranUAD,-10,10);
		UAD+=ranUAD*Time.deltaTime;
		ranTurn+=Random.Range(-45f,45f);
		ranTurn=Mathf.Clamp(ranTurn,-45,45);
		turn+=ranTurn*Time.deltaTime;
		
if(transform.position.y<2&&UAD<0)
			UAD=1;
		else if(transform.position.y>20&&UAD>0)
			UAD=-1;

		UAD=Mathf.Clamp(UAD,-45,45);
		speed=Mathf.Clamp(speed,1,1.5f);
		turn=Mathf.Clamp(turn,-60,60);
if(hitsF.Length!=0)
	if(hitsF[0].transform.gameObject.name!="PeachTree"&&hitsF[0].transform.gameObject.name!="Water"||hitsF.Length>1){
	
	if(hitsR.Length==0&&hitsL.Length!=0)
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
   output.SetSpeed(speed-0.01f*Mathf.Abs(turn)-0.1f*UAD);
		// ranTurn decays 1% per frame, pulling the random turn back toward zero.
		ranTurn*=0.99f;
		turn*=0.9f;
	}
}
