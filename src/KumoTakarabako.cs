/*
 * Shows a floating pickup once a video ad is ready. setAoTkarabako arms it hidden, Update waits
 * for getIsReady(true), then drops it from 2000 units above a random spot and bobs it along with
 * the camera; a tap within 35 units through setMpos hides it and opens the video window.
 */
using UnityEngine;

public class KumoTakarabako : MonoBehaviour {
	public GameCamera gameCamera;
	public WindowUIMana windowUIMana;
	public SpriteRenderer sp;
	MovieADManager movieADManaC;

	public bool on;
	float fy;
	float tx;
	float ty;
	float setTime;

	int aoTkarabakoStartOk;

	void Awake(){
		gameObject.SetActive (false);
		on=false;
		movieADManaC = windowUIMana.adsMana.movieADManaC;
	}
	public void setAoTkarabako(){
		aoTkarabakoStartOk = 1;
		sp.enabled = false;
		gameObject.SetActive (true);
		on=true;
	}
	// Update is called once per frame
	void Update () {
		if (aoTkarabakoStartOk == 0) {
			return;
		}
		if (aoTkarabakoStartOk == 1) {
			if(movieADManaC.getIsReady(true)){
				aoTkarabakoStartOk=2;
				setTime=0f;
				tx=Random.Range(-220,-150);
				ty=Random.Range(-60,40);
				fy=2000f;
				sp.enabled=true;
			}
			return;
		}

		Vector3 mpos=gameCamera.transform.position;
		mpos.x=tx;
		mpos.y=mpos.y+fy+ty+(Mathf.Sin(setTime*0.6f)*50f);

		if(fy>0){
			// fy drops 5% plus 1 per frame, so the fall settles in about 90 frames.
			fy*=0.95f;
			fy-=1f;
			if(fy<0){fy=0;}
		}

		mpos.z=0f;
		transform.position=mpos;

		setTime+=Time.deltaTime;
	}
	public void setMpos(Vector3 pos){
		float distance = Vector3.Distance (pos,transform.position);
		if(distance<35f){
			aoTkarabakoStartOk=0;
			gameObject.SetActive (false);
			on=false;
			windowUIMana.dougaWindowStart();
			SE.ok();
		}
	}
}
