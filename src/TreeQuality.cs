/*
 * Switches a peach tree between the peach and peach_hd materials by camera distance and spawns
 * petals beneath it. Visibility comes from outside through SetVisible and SetInvisible. While the
 * tree is visible and within GameInfo.qualityDis, every sixth frame spawns petals and picks a
 * material; any other frame drops it to low quality.
 */
using UnityEngine;

public class TreeQuality : MonoBehaviour {
public Transform thePeachTree;
public Material peach;
public Material peach_hd;
private Color theColor;
private float timer;
private int doTimer;
private float gap=0.002f;
public GameObject thePetal;
public Material[] petalMaterial;
private bool isHighQuality = true;
private bool ifVisible;
private GameObject thisPetal;
	// Use this for initialization
	void Start () {
		timer = Random.Range(0f,gap);
	}
	
	// Update is called once per frame
	void Update () {
	if(ifVisible){
		if(GameInfo.CameraDis(transform.position.x,transform.position.z)<GameInfo.qualityDis){
		
		if(doTimer<5)
			doTimer++;
		else{
			 for(var i=0;i<GameInfo.GetPetalSpeed();i++)
			CreatPetal();
		// Inside 35% of qualityDis the tree is high quality: with qualityDis 100, a camera 30 away
		// gets peach_hd and one 50 away gets peach.
		if(GameInfo.CameraDis(transform.position.x,transform.position.z)<0.35f*GameInfo.qualityDis){
			
			SetHighQuality();
			}
else
	SetLowQuality();
					
			
			
			}
				}
	else{
		SetLowQuality();
		}
		}
	else{
		SetLowQuality();
		}
	}
	
public bool IfVisible(){
	return ifVisible;
	}
	public void SetVisible(){
		ifVisible=true;
		}
	public void SetInvisible(){
		ifVisible=false;
		}
public void SetHighQuality(){
	// Material and color change only on a switch, but doTimer resets either way.
	if(!isHighQuality){
		thePeachTree.renderer.material=peach_hd;
		thePeachTree.GetComponent<ColorChange>().SetColor(theColor);
		isHighQuality=true;
		}
		doTimer=0;
	}
	public void SetLowQuality(){
	if(isHighQuality){
		thePeachTree.renderer.material=peach;
		thePeachTree.GetComponent<ColorChange>().SetColor(theColor);
		isHighQuality=false;
		}
		doTimer=0;
	}
	
	public void CreatPetal(){
		thisPetal=Instantiate(thePetal,transform.position,transform.rotation) as GameObject;
		// Integer Random.Range excludes the top bound, so only entries 0 to 2 are used and at
		// least three are needed.
		thisPetal.renderer.material=petalMaterial[Random.Range(0,3)];
		thisPetal.transform.parent=transform;
		thisPetal.transform.localPosition =new Vector3(Random.Range(-7.5f,7.5f),0.01f,Random.Range(-6f,-3f));
		Vector3 angles=thisPetal.transform.localEulerAngles;
		angles.y=Random.Range(0,360);
		thisPetal.transform.localEulerAngles=angles;
		thisPetal.GetComponent<ColorChange>().SetColor(theColor);
		}
	
    public void SetColor(Color theValue){
		theColor=theValue;
	}
}
