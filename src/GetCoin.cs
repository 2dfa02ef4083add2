/*
 * Animates a coin that pops out and arcs, then flies toward the point taken from GameCamera.lt.
 * All of this is computed relative to the camera's bottom edge, so the coin follows scrolling. The
 * camera object, its orthographic half-height and lt are looked up once and shared by all coins.
 * Awake starts a coin at once, and onFunc or onFuncTimeTobasi restart a pooled one.
 */
using UnityEngine;

public class GetCoin : MonoBehaviour {
	
	static float cameraH;
	
	static GameObject gameCamerObj=null;
	
	public bool on;
	
	Vector3 tempPos;
	Vector3 tempPos2;
	
	static Vector3 lt;
	static Vector3 ltd;
	
	float dybai;
	float dx;
	
	float time;

	void Awake () {
		if(gameCamerObj==null){
			gameCamerObj=GameObject.Find("GameCamera");
			cameraH=gameCamerObj.GetComponent<Camera>().orthographicSize;
		}
		if(lt==Vector3.zero){
			GameCamera gameCamera=gameCamerObj.GetComponent<GameCamera>();
			lt=gameCamera.lt;
			ltd=gameCamera.lt;
		}
		tempPos=transform.position;

		time=0;
		
		dx=Random.Range(-50f,50);
		dybai=Random.Range(0.6f,1f);

		on=true;
		
	}
	
	public void onFunc(Vector3 pos){
		
		transform.position=tempPos=pos;
		
		time=0;
		
		tempPos2=Vector3.zero;
		
		dx=Random.Range(-50f,50);
		dybai=Random.Range(0.6f,1f);

		gameObject.SetActive(true);
		
		on=true;
	}

	public void onFuncTimeTobasi(Vector3 pos){
		
		transform.position=tempPos=pos;
		
		time= Random.Range(0.3f,0.7f);
		
		tempPos2=Vector3.zero;
		
		dx=Random.Range(-50f,50);
		dybai=Random.Range(0.6f,1f);

		gameObject.SetActive(true);
		
		on=true;
	}
	

	
	void Update () {
		
		time+=Time.deltaTime;
		
		Vector3 camera=gameCamerObj.transform.position;
		camera.y -=cameraH;
		
		
		
		float pT=time-0.7f;
		
		
		if(pT < 0.0f){
			pT=0;
		}else{
			// Vector3.zero marks the flight's start offset as not yet captured.
			if(tempPos2 == Vector3.zero){
				tempPos2 = transform.position-camera;
			}
		}
		
		
		if(pT == 0.0f){
			Vector3 p=tempPos-camera;


			
			p.x+=dx*time;
			// Rises then falls: with dybai 1 and time 0.5 the offset is 200*0.5-350*0.125 = 56.25
			// up.
			p.y-=time*time*time*350*dybai-time*200*dybai;
			
			p.z=10;
			transform.position=p+camera;
		}else{
			
			// The blend weight reaches 1 near pT 0.64, when the coin arrives at ltd. g adds a dip
			// that is gone after pT 0.5.
			float y1=0.6f*pT+1.5f*pT*pT;
			
			float y2=1.0f-y1;
			
			Vector3 n=tempPos2*y2+ltd*y1;
			
			float g=pT*2.0f;
			float r=1.0f-g;
			g*=r;
			if(g<0f)g=0f;
			n.y-=200*g*dybai;
			n.z=10;
			
			if(n.x <lt.x || n.y>lt.y){
				on=false;
				gameObject.SetActive(false);
				return ;
			}
			
			transform.position=n+camera;
			
		}
	}
	
}
