/*
 * Runs the startup sequence. Awake locks portrait and shows the loading canvas. Update then waits
 * until L.getContry returns something other than -1, starts the server info request once, and
 * steps through modes 0, 1, 5 and 7 with a 0.25 s pause before each step. It calls firstInit, then
 * firstInit2, then activates the game and camera, and 1.5 s later shows ads and destroys itself.
 */
using UnityEngine;

public class FirstLoad : MonoBehaviour {

	public GameObject game;
	public Effect effect;
	public MyManager myMane;
	public ParameMane parameMane;
	public MainParameMana mainParaMana;

	public EnemyFloorManager enemyFloorMane;
	public GameCamera gameCamera;
	public GameObject ads;
	public SarberInfo sarverInfo;

	public GameObject loadCanmpas;

	//internetの情報を互換性を気にせず残すため..
	int infoLoaded;

	void Awake(){
		Screen.orientation = ScreenOrientation.Portrait;
		game.SetActive (false);
		loadCanmpas.SetActive (true);
	}

	int mode;
	float time;

	void firstInit(){
		myMane.firstInit ();
		enemyFloorMane.firstInit ();
		parameMane.firstInit ();
		mainParaMana.firstInit ();
	}

	void firstInit2(){
		enemyFloorMane.firstInit2 ();
		effect.firstInit2 ();
	}
		



	void Update () {
		if (L.getContry () != -1) {
			if (infoLoaded == 0) {
				sarverInfo.startFunc (L.getContry (), mainParaMana.getID (), 146);
				// Setting this to 2 makes startFunc run only once.
				infoLoaded = 2;
			} else if (infoLoaded == 2) {
				time += Time.deltaTime;
				if (mode == 0) {
					if (time >= 0.25f) {
						firstInit ();

						time = 0;
						mode = 1;
					}
				} else if (mode == 1) {
					if (time >= 0.25f) {
						firstInit2 ();

						time = 0;
						mode = 5;
					}
				} else if (mode == 5) {
					if (time >= 0.25f) {
						game.SetActive (true);
						time = 0;
						Destroy (loadCanmpas);
						mode = 7;
						gameCamera.enabled = true;
					}
				} else if (mode == 7) {
					if (time >= 1.5f) {
						time = 0;
						ads.SetActive (true);
						Destroy (this.gameObject);
					}
				}
			}

		}

	}


}
