/*
 * Makes an object bob: after a random 1–3 s delay it rises for 0.5 s by an eased sine of up to 7
 * units above its first resting height, then holds still for 0.7 s and repeats.
 */
using UnityEngine;

public class DropItemAnim : MonoBehaviour {

	int mode=0;
	float time=0;
	float time2=0;
	Vector3 tempPos;
	bool t;
	void Start () {
		time=-Random.Range(1f,3f);
	}

	void Update () {
		if(mode==0){
			time+=Time.deltaTime;
			if(time>=0){
				if(!t){
					tempPos=transform.position;
					t=true;	
				}
				Vector3 p=transform.position;


				float sinY=(Mathf.Sin(time*10)+1)*0.5f;
				sinY=sinY*sinY*sinY*0.5f+sinY*0.5f;
				if(sinY<0.15f){
					sinY=0;
				}
				if(time>=0.5f){
					mode=1;	
				}


				p.y=tempPos.y+sinY*7;
				transform.position=p;
			}
		}else{
			time2+=Time.deltaTime;
			if(time2>=0.7f){
				time2=0;mode=0;
				time=0;
			}
		}

	}
}
