/*
 * Moves the camera vertically by drag, with inertia and a double tap that scrolls it upward, and
 * clamps it between cameraYMin and bestFloor * 128. Each frame it also places the sky and fog on
 * the camera, shifts the hills and forest for parallax, tints the sky by height, and drifts and
 * recycles clouds. Update runs two timed sequences. One is the startAnime cloud fade, which
 * girudoBousi_startAnime restarts with an optional girudoBousi overlay. The other is the lamp
 * sequence from mahouRanpu_startAnime, which waits while that fade runs. Start restores the camera
 * Y from slot 13 of mainParaMana or from ES2.
 */
using UnityEngine;

//MyさんがNullの時はローカルから取得することもあったりなかったり
public class GameCamera : MonoBehaviour {

	/// <summary>
	/// Lower bound for the camera y, and the zero point for parallax and sky-tint height.
	/// </summary>
	private const float cameraYMin = 70f;

	public Vector3 lt;
	/// <summary>
	/// Set in Start to world points just above the top-left corner, at viewport y 1.2 and 1.25.
	/// </summary>
	public Vector3 ltd;		//左上の調整

	/// <summary>
	/// Captured at viewport (0, 0.5) while the camera sits at y = orthographicSize; Update adds the
	/// current camera y to it to place the fog.
	/// </summary>
	Vector3 topLeftV;


	public GameObject backSora;
	public SpriteRenderer backSoraSR;

	public GameObject fog;
	public GameObject fog2;

	public Transform haikeiYama1;
	public Transform haikeiYama2;
	public Transform haikeiYama3;
	public Transform haikeiMori;

	/// <summary>
	/// Start positions of the parallax layers; Update adds height-based offsets to these.
	/// </summary>
	float haikeiYama1FirstY;
	float haikeiYama2FirstY;
	float haikeiYama3FirstY;
	float haikeiMoriFirstY;

	public Transform[] kumo;
	SpriteRenderer[] kumoSR;
	public Sprite[] kumoSP;
	/// <summary>
	/// Per cloud: the sine phase, the base x and the sway amplitude of the horizontal drift.
	/// </summary>
	float[] kumoXtime;
	float[] kumoFirxtX;
	float[] kumoMaxX;

	float startAnimeTime;

	/// <summary>
	/// Starts above 1 so the first Update tints the sky at once.
	/// </summary>
	float backSoraTime = 4f;

	//startAnimeはライトニングのパワーアップ後の下からの雲...つまんないけど最後の所をうめてく
	public GameObject startAnime;
	public SpriteRenderer startAnimeSP;

	public MyManager myManaC;
	public KuesutoMana kuestMana;

	public RectTransform mainUIRT;
	public MainGameUI mainUIC;
	MainParameMana mainParaManaC;

	public GameObject optionWindow;
	public GameObject uiWallBackObj;
	public GameObject kakinLoadBackObj;
	public Camera gameCamera;

	//fogが移動
	float fogTimeX;
	float fogTimeY;


	bool tTouchOn;
	/// <summary>
	/// Pointer position on the previous frame; the per-frame delta drives the drag.
	/// </summary>
	Vector3 tMousePos;

	/// <summary>
	/// Press position. Its y becomes -9999999 once the pointer has moved more than 16 px
	/// vertically, which ends the dead zone for the rest of the drag.
	/// </summary>
	Vector3 firstMousePos;
	/// <summary>
	/// Camera speed per frame, subtracted from y. It is kept after a drag for inertia and set
	/// negative by the double tap.
	/// </summary>
	float dy2;
	/// <summary>
	/// Camera y on the previous frame, used to scroll the clouds.
	/// </summary>
	float tempY;


	public GameObject girudoBousiObj;
	public SpriteRenderer girudoBousiSR;


	bool resetAnimeOn;
	bool resetAnimeKuesutoOn;
	float resetAnimeTime;

	bool startAnimeEnd;


	//魔法のランプ
	int mahouRanpu_getItemTimes;
	int mahouRanpu_bestFloor;					//こことかライトニングくんの理論的なところを把握はされたくないが..
	bool mahouRanpuAnimeOn;
	bool mahouRanpuItemKakutokuzumi;		//アイテムをゲットしたかどうかを返す
	float mahouRanpuTime;					//モードごとの時間を返す
	int mahouRanpuMode;						//0が出現中　1が最中(ここで数字ゲットイベントを起こす) 2が退去
	public GameObject mahouRanpuObj;
	public SpriteRenderer mahouRanpuSR;


	/// <summary>
	/// Running clock used to time-stamp presses for double-tap detection.
	/// </summary>
	float time;



	void Start () {
		
		mainParaManaC = mainUIC.mainParaMana;

		Vector3 cameraPos = transform.position;

		// For an orthographic camera at y = orthographicSize, the bottom edge sits at world y 0,
		// so the viewport points below are measured from there.
		cameraPos.y = gameCamera.orthographicSize;
		transform.position = cameraPos;

		lt = gameCamera.ViewportToWorldPoint (new Vector3 (0, 1.2f ));
		ltd = gameCamera.ViewportToWorldPoint (new Vector3 (-0.02f, 1.25f));			//左上の調整は自由自在です
		topLeftV = gameCamera.ViewportToWorldPoint (new Vector3 (0, 0.5f));

		// -1 means no stored value; the ES2 key is then read and deleted.
		float cameraY = (float)mainParaManaC.getPto15 (13);	//もし-1ならESから取得する
		if(cameraY == -1){
			cameraY = ES2Load.LoadFloat (0, "gameCameraPosY");
			ES2Load.Delete ("gameCameraPosY");
		}

		cameraPos.y = cameraY;
		transform.position = cameraPos;

		Vector3 anime = startAnime.transform.position;
		anime.x = cameraPos.x - 400;
		anime.y = cameraPos.y + 800;
		startAnime.transform.position = anime;

		Vector3 fo = fog.transform.localScale;
		fog.transform.localScale = fo;

		haikeiYama1FirstY = haikeiYama1.position.y;
		haikeiYama2FirstY = haikeiYama2.position.y;
		haikeiYama3FirstY = haikeiYama3.position.y;
		haikeiMoriFirstY = haikeiMori.position.y;

		// Matching tempY to the camera makes the first cloud scroll zero.
		tempY = cameraPos.y;



		//雲
		int len = kumo.Length;
		kumoSR = new SpriteRenderer[len];
		for(int i = 0; i < len; i++){
			kumoSR[i] = kumo[i].gameObject.GetComponent<SpriteRenderer> ();
		}
		kumoXtime = new float[len];
		kumoFirxtX = new float[len];
		kumoMaxX = new float[len];

		for(int i = 0; i < len; i ++){
			// A random sign, so each cloud starts 80 to 259 units left or right of x 0.
			float xPlus = Random.Range (0f, 1f) < 0.5 ? 1 : -1;
			kumoFirxtX[i] = Random.Range(80, 260) * xPlus;
			kumoXtime[i] = Random.Range (0f ,100f);

			kumoMaxX [i] = Random.Range (18f, 34f);

			kumoSR [i] = kumoSR [Random.Range (0, kumoSR.Length)];

			Vector3 k = kumo [i].localScale;
			// Uniform scale from 0.95 to 1.6, then up to 0.3 is taken off y to flatten the cloud.
			k.x = k.y = Random.Range (0.95f, 1.6f);
			k.y -= Random.Range (0f, 0.3f);
			kumo [i].localScale = k;
		}

	}


	//不具合を直したので相当な必要性がある限りこのSaveは使用される予定はありません
	public void save(){
		float camerapos = this.transform.position.y;
		mainParaManaC.setPto15notSave (13, camerapos);
	}


	/// <summary>
	/// Puts the startAnime cloud 400 left of and 800 above the camera, and the overlay half a
	/// screen height plus 150 above it, both opaque white, then arms the reset fade in Update.
	/// kuesutoStartHantei decides whether the overlay is shown and whether the quest window opens
	/// at the end.
	/// </summary>
	public void girudoBousi_startAnime(){
		startAnime.gameObject.SetActive (true);
		girudoBousiObj.gameObject.SetActive (true);

		Vector3 animeSP = startAnime.transform.position;
		animeSP.x = transform.position.x - 400f;
		animeSP.y = transform.position.y + 800f;
		startAnime.transform.position = animeSP;

		Vector3 girudo = transform.position;
		girudo.z = 0f;
		girudo.y += gameCamera.pixelHeight * 0.5f + 150f;
		girudoBousiObj.transform.position = girudo;

		resetAnimeKuesutoOn = mainUIC.mainParaMana.mainC.kuestMana.kuesutoStartHantei ();
		resetAnimeOn = true;
		resetAnimeTime = 0;


		Color saCol = startAnimeSP.color;
		saCol.r = 1f;
		saCol.g = 1f;
		saCol.b = 1f;
		saCol.a = 1f;

		girudoBousiSR.color = startAnimeSP.color = saCol;

		if(resetAnimeKuesutoOn){
			girudoBousiSR.gameObject.SetActive (true);	
		}else{
			girudoBousiSR.gameObject.SetActive (false);
		}

	}


	/// <summary>
	/// Does nothing unless item 44 has a level and bestFloor is at least 100 (t = bestFloor *
	/// 0.01). The item count is para times a random factor from 1 to t, raised to 2 when t &gt; 2,
	/// then clamped to 1..10. Example: bestFloor 350 and getPara 50 give t 3.5 and para 0.5; a
	/// factor of 3 gives 1.5, which is raised to 2 items.
	/// </summary>
	public void mahouRanpu_startAnime(){		//魔法のランプを起動させる 内部ほぼ0
		
		//MukashikaraTukattenaTaiseiMainGameUI.cs Item_functionナンタラの参考にしてください
		if(mainUIC.mainParaMana.kakeraParaMana.getDataFromItemID(44).lv == 0){		//レベルが０
			return;
		}
		mahouRanpu_bestFloor = myManaC.bestFloor;
		float t = mahouRanpu_bestFloor * 0.01f;
		if(t < 1){
			return;
		}

		float para = mainUIC.mainParaMana.kakeraParaMana.getPara (44, 0) * 0.01f;

		float val = para * Random.Range(1, t);
		if(t > 2){
			if(val < 2){
				val = 2;
			}
		}
		int valInt = (int)(val);
		if(valInt <= 0){
			valInt = 1;
		}
		if(valInt > 10){		//最大値
			valInt = 10;
		}

		mahouRanpuAnimeOn = true;

		mahouRanpuItemKakutokuzumi = false;			//まだアイテムゲットしてないお(小声)
		mahouRanpu_getItemTimes = valInt;
		mahouRanpuMode = 0;
		mahouRanpuTime = 0;

		//画面の表示としては
		float xAl = Random.Range (-175f - 10f, -175f + 5f);

		float y2 = Random.Range (0f, 25f);


		float y = item_mahounoRanpu_y1 ();


		Vector3 p = gameCamera.transform.position;
		p.x = xAl;
		p.y = y;
		p.z = 0;
		mahouRanpuObj.transform.position = p;

		Color co = mahouRanpuSR.color;
		co.a = 0f;
		mahouRanpuSR.color = co;

		mahouRanpuSR.gameObject.SetActive (true);

	
	}


	void Update () {

		time += Time.deltaTime;

		if (startAnimeEnd == false) {
			// Delta is capped at 0.04 s so a long frame cannot skip the fade. After 0.15 s, alpha
			// drops 0.8 per capped second, so starting from 1 it hides after about 1.2 s more.
			float delta = Time.deltaTime;
			if (delta > 0.04f) {
				delta = 0.04f;
			}
			startAnimeTime += delta;
			if (startAnimeTime > 0.15f) {
				Color sta = startAnimeSP.color;
				sta.a -= delta * 0.8f;
				startAnimeSP.color = sta;
				if (sta.a <= 0.05f) {
					startAnime.gameObject.SetActive (false);
					startAnimeEnd = true;
				}
			}
		}


		if (resetAnimeOn == true) {

			float delta = Time.deltaTime;
			if (delta > 0.04f) {
				delta = 0.04f;
			}
			resetAnimeTime += delta;
			if (resetAnimeKuesutoOn == false) {
				if (resetAnimeTime > 0.6f) {
					Color sta = startAnimeSP.color;
					// The loss per frame grows with resetAnimeTime, so the fade speeds up; it also
					// depends on the frame count, not only on elapsed time.
					sta.a -= Time.deltaTime * 0.02f + resetAnimeTime * 0.002f;
					startAnimeSP.color = sta;
					if (sta.a <= 0.05f) {
						startAnime.gameObject.SetActive (false);
						resetAnimeOn = false;
					}
				}
			} else {
				if (resetAnimeTime > 0.6f) {

					// For 4 s after the first 0.6 s, the overlay slides down. bokasi goes from 1
					// to 0, and the offset is (halfHeight + 150 * bokasi) * bokasi². At att 2,
					// bokasi 0.5 gives a quarter of (halfHeight + 75).
					float att = resetAnimeTime - 0.6f;
					if (att < 4) {	//不透明になっていたら及びここらへんは
						
						float bokasi = 1f - (att / 4f);
						if (bokasi < 0) {
							bokasi = 0f;
						}
						Vector3 gir = transform.position;
						gir.z = 0;
						gir.y += (gameCamera.pixelHeight * 0.5f + 150f * bokasi) * bokasi * bokasi;
						girudoBousiObj.transform.position = gir;


					} else {		//表示されていたら
						
						// The overlay is pinned to the camera centre while both fade. Its alpha is
						// a²/2 + a/2 of the cloud alpha a, so a = 0.5 gives 0.375.
						Vector3 gir = transform.position;
						gir.z = 0;
						girudoBousiObj.transform.position = gir;

						Color sta = startAnimeSP.color;
						sta.a -= Time.deltaTime * 0.05f + resetAnimeTime * 0.01f;
						startAnimeSP.color = sta;

						Color gir2 = girudoBousiSR.color;
						gir2.a = sta.a * sta.a * 0.5f + sta.a * 0.5f;
						girudoBousiSR.color = gir2;
						if (sta.a <= 0.05f) {
							girudoBousiObj.SetActive (false);
							startAnime.gameObject.SetActive (false);
							// The quest window opens only after the overlay has faded out.
							mainUIC.mainParaMana.mainC.kuestMana.kuesutoWindowStart ();
							resetAnimeOn = false;
						}
					}
				}
			}
		}





		//魔法のランプ
		if (mahouRanpuAnimeOn == true && resetAnimeOn == false) {
			if (mahouRanpuMode == 0) {
				if (mahouRanpuTime <= 2.0f) {
					Vector3 posi = mahouRanpuObj.transform.position;
					float yN = posi.y;
					float mul = mahouRanpuTime / 2.0f;
					// Moves from y1 to y2 over 2 s; alpha is mul * 1.6, so the lamp is opaque from
					// 1.25 s.
					posi.y = (item_mahounoRanpu_y2 ()) * mul + (item_mahounoRanpu_y1 ()) * (1 - mul);
					mahouRanpuObj.transform.position = posi;

					Color col = mahouRanpuSR.color;
					col.a = mul * 1.6f;
					if (col.a > 1) {
						col.a = 1;
					}
					mahouRanpuSR.color = col;


				} else {
					Vector3 posi = mahouRanpuObj.transform.position;
					posi.y = (item_mahounoRanpu_y2 ());
					mahouRanpuObj.transform.position = posi;
					mahouRanpuSR.color = Color.white;
					// Setting the time to 10 makes the first burst fire on the next frame, right
					// after the items are granted, without waiting 0.2 s.
					mahouRanpuTime = 10;
					mahouRanpuMode = 1;
				}
			} else if (mahouRanpuMode == 1 || mahouRanpuMode == 2) {
				if (mahouRanpuMode == 1) {
					if (mahouRanpuItemKakutokuzumi == false) {
						//アイテム付加
						int ia = mahouRanpu_getItemTimes;
						int[] ns = new int[ia];
						// Each entry is a random int floor from 100 up to bestFloor - 1, rounded
						// down to a multiple of 10, kept at 100 or more, then minus 1. Example:
						// 283 becomes 280 and is stored as 279.
						for (int i2 = 0; i2 < ia; i2++) {
							//階数を出そう
							int fv = Random.Range (99 + 1, mahouRanpu_bestFloor);
							fv -= (fv % 10);
							if (fv < 100) {
								fv = 100;
							}
							ns [i2] = (fv - 1);//このとき-1したものを
							print ("a " + i2 + " " + ns [i2]);
						}
						mainUIC.mainParaMana.setNotGetItem (ns, false);
						// Items are granted once, before the visual bursts.
						mahouRanpuItemKakutokuzumi = true;
					}
					mahouRanpuMode = 2;
				}
				if (mahouRanpuTime >= 0.2f) {
					// One burst every 0.2 s. The x spread narrows as the count falls: 3 left gives
					// (1.2 + 0.6) * 1.4 + 5.5 = 8.02 units around x -175.
					float range = (mahouRanpu_getItemTimes * 0.4f + 0.6f) * 1.4f + 5.5f;
					float xAl = Random.Range (-175f - range, -175f + range);
					// An int range, so the offset is -15 to 9.
					float yOffset = Random.Range (-15, 10);

					//これらに加えて最初の値をミキシングしてタイミングを良さげに算出する
					float y = item_mahounoRanpu_y2 ();

					Vector3 p = gameCamera.transform.position;
					p.x = xAl;
					p.y = y + yOffset;
					p.z = 0;

					//アイテム出現パーティクル
					myManaC.effectC.OnGetItem (p , 1);



					mahouRanpuTime = 0;
					mahouRanpu_getItemTimes --;	//-1する
					if (mahouRanpu_getItemTimes <= 0) {		//0以下なら次に進める
						mahouRanpuTime = 0;
						mahouRanpuMode = 3;
					}
				}
			} else if (mahouRanpuMode == 3) {
				if (mahouRanpuTime <= 2.0f) {
					Vector3 posi = mahouRanpuObj.transform.position;
					float yN = posi.y;
					float mul = mahouRanpuTime / 2.0f;
					// The reverse of mode 0: back down to y1 over 2 s, with alpha (1 - mul) * 1.2.
					posi.y = (item_mahounoRanpu_y1 ()) * mul + (item_mahounoRanpu_y2 ()) * (1 - mul);
					mahouRanpuObj.transform.position = posi;

					Color col = mahouRanpuSR.color;
					col.a = (1 - mul) * 1.2f;
					if (col.a > 1) {
						col.a = 1;
					}
					mahouRanpuSR.color = col;


				} else {
					mahouRanpuSR.gameObject.SetActive (false);
					mahouRanpuMode = 4;
					mahouRanpuAnimeOn = false;
				}
			}

			mahouRanpuTime += Time.deltaTime;
		}


		// is2 marks a frame where the drag moves the camera directly; mpo is this frame's pointer
		// delta in y.
		bool is2 = false;
		float mpo = 0;

		// Input is ignored while optionWindow, uiWallBackObj or kakinLoadBackObj is active, or
		// while kuestuStartMati is set.
		if (optionWindow.activeInHierarchy == false && uiWallBackObj.activeInHierarchy == false
			&& kuestMana.kuestuStartMati == false && kakinLoadBackObj.activeInHierarchy == false) {
			//カメラが上下に動く処理

			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {

				Touch[] ts = Input.touches;
				foreach (Touch t in ts) {
					// Only finger 0 drags; the loop stops at the first touch with another id.
					if (t.fingerId != 0) {
						break;
					}
					if (t.phase == TouchPhase.Began) {
						Vector3 bMPos = t.position;
						// A drag starts only inside the viewport and outside the bottom UI band;
						// the same press feeds double-tap detection.
						if (cameraInY (bMPos) && bottomUIKyoukai (bMPos)) {
							tTouchOn = true;
							tMousePos = firstMousePos = bMPos;
							onTopDaburuClick (bMPos);
						}
					} else {
						if (tTouchOn == true) {
							if (t.phase == TouchPhase.Ended) {
								tTouchOn = false;
							} else if (t.phase == TouchPhase.Moved) {
								Vector3 aMPos = t.position;
								Vector3 posi = aMPos - tMousePos;
								mpo = posi.y;
								tMousePos = aMPos;

								// With touch, the frame that crosses the 16 px dead zone moves the
								// camera by 0; the mouse branch uses that frame's delta.
								if(firstMousePos.y != -9999999){
									mpo = 0;
								}

								float r2 = firstMousePos.y - aMPos.y;
								if(r2 < -16f || r2 > 16f){
									firstMousePos.y = -9999999;
									is2 = true;
								}
							}
						}
					}
				}
			} else {
				//通常版
				//マイナス方向にカメラが調整される

				if (Input.GetMouseButtonDown (0)) {
					Vector3 bMPos = Input.mousePosition;
					if (cameraInY (bMPos) && bottomUIKyoukai (bMPos)) {
						tTouchOn = true;
						tMousePos = firstMousePos = bMPos;
						onTopDaburuClick (bMPos);
					}
				} else {
					if (tTouchOn == true) {
						if (Input.GetMouseButtonUp (0)) {
							tTouchOn = false;
						} else {
							Vector3 aMPos = Input.mousePosition;
							Vector3 posi2 = aMPos - tMousePos;
							mpo = posi2.y;
							tMousePos = aMPos;

							float r2 = firstMousePos.y - aMPos.y;
							if(r2 < -16f || r2 > 16f){
								firstMousePos.y = -9999999;
								is2 = true;
							}
						}
					}
				}
			}

		}

		if(topOn == true){
			// A negative speed moves the camera up 15000 units per second until it reaches maxCY.
			dy2 = -15000 * Time.deltaTime;
		}

		if (is2 == true) {
			Vector3 posi2 = transform.position;
			// A pointer moving up lowers the camera; dy2 keeps the last delta so the camera coasts
			// after release.
			posi2.y -= mpo;
			transform.position = posi2;
			dy2 = mpo;
		} else {
			Vector3 posi2 = transform.position;
			posi2.y -= dy2;
			transform.position = posi2;
			float m = Time.deltaTime;
			if(m > 0.25f){
				m = 0.25f;
			}
			// Without a drag the speed keeps decaying, by 4 x delta a frame. Frames of 0.25 s or
			// longer stop it fully.
			dy2 -= dy2 * 4f * m;
		}

		// Top limit: bestFloor 10 gives 1280.
		float maxCY = myManaC.bestFloor * 128;

		if(transform.position.y < cameraYMin){	//70未満はだめ
			Vector3 posi2 = transform.position;
			posi2.y = cameraYMin;
			transform.position = posi2;
		}else if(transform.position.y > maxCY){
			Vector3 posi2 = transform.position;
			posi2.y = maxCY;
			transform.position = posi2;
			// The double-tap climb ends only on reaching the top.
			if(topOn == true){
				dy2 = 0;
				topOn = false;
			}
		}


		Vector3 haikeiSoraPi = transform.position;
		haikeiSoraPi.z = 0;
		backSora.transform.position = haikeiSoraPi;

		// The sky and fog follow the camera.
		Vector3 fogPi = topLeftV;
		fogPi.y += haikeiSoraPi.y;
		fogPi.z = 0;
		fog.transform.position = fogPi;
		fog2.transform.position = fogPi;

		Vector3 fogSize = fog.transform.localScale;
		fogTimeX += Time.deltaTime * 1.5f;
		fogTimeY += Time.deltaTime * 1.0f;

		// The fog scale swings between 1.4 and 1.8 on each axis, with periods of about 42 s in x
		// and 63 s in y; fog2 uses their average minus 0.44.
		fogSize.x = 1.7f + Mathf.Cos (fogTimeX * 0.1f) * 0.2f - 0.1f;
		fogSize.y = 1.7f + Mathf.Sin (fogTimeY * 0.1f) * 0.2f - 0.1f;

		fog.transform.localScale = fogSize;

		Vector3 fogSize2 = fogSize;

		fogSize2.x = fogSize.y * 0.5f + fogSize.x * 0.5f - 0.44f;
		fogSize2.y = fogSize.x * 0.5f + fogSize.y * 0.5f - 0.44f;

		fog2.transform.localScale = fogSize2;

		//背景歩行の変化
		float y2 = transform.position.y - cameraYMin;
		// Parallax applies only up to 900 above cameraYMin; higher up, the layers keep their last
		// positions. Example: camera y 570 gives y2 500 and lifts the first hill layer by 190.
		if(y2 < 900){
			Vector3 haijPos = haikeiYama1.position;
			haijPos.y = haikeiYama1FirstY + y2 * 0.38f;
			haikeiYama1.position = haijPos;


			Vector3 haijPos2 = haikeiYama2.position;
			haijPos2.y = haikeiYama2FirstY + y2 * 0.30f;
			haikeiYama2.position = haijPos2;


			Vector3 haijPos3 = haikeiYama3.position;
			haijPos3.y = haikeiYama3FirstY + y2 * 0.24f;
			haikeiYama3.position = haijPos3;


			Vector3 haijPos4 = haikeiMori.position;
			haijPos4.y = haikeiMoriFirstY + y2 * 0.09f;
			haikeiMori.position = haijPos4;

		}

		backSoraTime += Time.deltaTime;
		if (backSoraTime > 1f) {
			backSoraTime = 0f;


			Color sanCol = backSoraSR.color;

			// Sky tint: sat = 1 - y2/100000, floored at 0.3; red is sat and green is sat/2 + 0.5,
			// so y2 50000 gives 0.5 and 0.75. Blue and alpha are kept.
			float h = y2/133f + 30;
			float sat = (1f - y2 / 100000f);
			if(sat < 0.3f){
				sat = 0.3f;
			}

			sanCol.r = sat;
			sanCol.g = (sat * 0.5f) + 0.5f;

			backSoraSR.color = sanCol;
		}




		//雲の流れ
		Vector3 camz = this.transform.position;
		float cameraY = camz.y;
		int leen = kumo.Length;

		for(int i = 0; i < leen; i ++){
			Vector3 posk = kumo[i].position;
			// Clouds more than 920 from the camera are respawned 700 to 899 above or below it,
			// with a new base x of 100 to 299 to either side and a new phase, sway and scale.
			if(posk.y < cameraY - 920 || posk.y > cameraY + 920){		//辺縁超えたらまた生成する
				float yPlus = Random.Range (0f, 1f) < 0.5 ? 1 : -1;
				float xPlus = Random.Range (0f, 1f) < 0.5 ? 1 : -1;
				kumoFirxtX[i] = posk.x = Random.Range(100, 300) * xPlus;
				kumoXtime [i] = Random.Range (0f, 100f);
				kumoMaxX [i] = Random.Range (18f, 34f);

				posk.y = cameraY + Random.Range (700, 900) * yPlus;

				kumoSR [i] = kumoSR [Random.Range (0, kumoSR.Length)];

				Vector3 k = kumo [i].localScale;
				k.x = k.y = Random.Range (0.95f, 1.6f);
				k.y -= Random.Range (0f, 0.3f);
				kumo [i].localScale = k;
			}

			// Lower clouds scroll more: depthSc is 1.5 at y 0 and 1.0 from y 2500 up.
			float depthSc = 1.5f - (posk.y / 5000f);
			if(depthSc < 1.0f){
				depthSc = 1.0f;
			}


			//雲は少しゆっくりゲーム画面の奥に行く　あと遊園地とかそんなだ
			float scrollY = tempY - cameraY;
			// x sways around its base, with the sine phase advancing 0.3 rad per second.
			posk.x = kumoFirxtX[i] + Mathf.Sin (kumoXtime[i]) * kumoMaxX[i];
			// Clouds scroll against camera motion at (0.5 - 0.02 i) * depthSc, so cloud 5 at y 0
			// moves 0.6 times the camera step.
			posk.y -= scrollY * (0.5f-i * 0.02f) * depthSc;
			kumo [i].position = posk;
			kumoXtime[i] += Time.deltaTime * 0.3f;
		}
		tempY = cameraY;


	}

	/// <summary>
	/// Keeps the last two presses, with the time in z. A double tap is two presses within about 28
	/// px (squared distance under 800) and 0.35 s; if the second press lies above y3 in world
	/// space, topOn starts the climb.
	/// </summary>
	void onTopDaburuClick(Vector3 tA){
		daburuKurikku2 = daburuKurikku1;
		tA.z = time;
		daburuKurikku1 = tA;


		float x2 = daburuKurikku2.x - daburuKurikku1.x;
		float y2 = daburuKurikku2.y - daburuKurikku1.y;

		float secCri = x2 * x2 + y2 * y2;
		if(secCri < 800){
			float timeCri = daburuKurikku1.z - daburuKurikku2.z;

			if(timeCri < 0.35f){

				//デバイスで行う左ダブルクリックはここで行われる

				float uiHeight = mainUIRT.sizeDelta.y;
				// ma3 = 1260 / UI height; at height 1260, ma3 is 1 and y3 is 732 above the camera
				// bottom.
				float ma3 = 1260f / uiHeight;

				float minz = gameCamera.ViewportToWorldPoint(Vector3.zero).y;		//カメラのyで0の部分はどこか

				float abs = 732f / (ma3 * 0.16f + 0.84f);

				float y3 = abs + minz;
				Vector3 clickPos = daburuKurikku1;
				// A z of 1 gives ScreenToWorldPoint a depth.
				clickPos.z = 1f;

				clickPos = gameCamera.ScreenToWorldPoint (clickPos);
				if (y3 < clickPos.y) {		//bottomUIの範囲外だったら
					topOn = true;
				}




			}

		}
	}


	bool topOn;
	/// <summary>
	/// The latest and the previous press: screen x and y, with the press time in z.
	/// </summary>
	Vector3 daburuKurikku1;
	Vector3 daburuKurikku2;

	/// <summary>
	/// Just below the screen bottom, at -5 * ma3 from minz; a UI height of 630 gives ma3 2 and minz
	/// - 10.
	/// </summary>
	public float item_mahounoRanpu_y1(){		//1階～10階にかけてのアイテムゲット
		float uiHeight = mainUIRT.sizeDelta.y;
		float ma3 = 1260f / uiHeight;

		float minz = gameCamera.ViewportToWorldPoint(Vector3.zero).y;		//カメラのyで0の部分はどこか

		return -5 * ma3 + minz;
	}

	/// <summary>
	/// 58 * ma3 above the screen bottom; a UI height of 630 gives minz + 116.
	/// </summary>
	public float item_mahounoRanpu_y2(){		//1階～10階にかけてのアイテムゲット
		float uiHeight = mainUIRT.sizeDelta.y;
		float ma3 = 1260f / uiHeight;

		float minz = gameCamera.ViewportToWorldPoint(Vector3.zero).y;		//カメラのyで0の部分はどこか

		return 58 * ma3 + minz;
	}


	/// <summary>
	/// Returns false below abs, which is 21 above the bottom at ma3 1. Returns true above abs2,
	/// which is 361 at ma3 1, or whenever mainList is inactive. Returns false in between.
	/// </summary>
	bool bottomUIKyoukai(Vector3 mPos){		//bottomUIの判定に巻き込まれたかどうか

		mPos.z = 1f;

		mPos = gameCamera.ScreenToWorldPoint (mPos);

		float uiHeight = mainUIRT.sizeDelta.y;
		float ma3 = 1260f / uiHeight;

		float minz = gameCamera.ViewportToWorldPoint(Vector3.zero).y;		//カメラのyで0の部分はどこか

		float abs;


		abs = 21f * ((ma3) * 3.524f - 2.524f) + minz;


		if (abs > mPos.y) {
			return false;
		}

		float abs2 = 361f * (ma3 * 1.14f - 0.14f) + minz;
		if (abs2 < mPos.y || mainUIC.mainList.activeInHierarchy == false) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Converts the screen point to viewport space via world space; true when the viewport y is
	/// between 0 and 1.
	/// </summary>
	bool cameraInY(Vector3 mPos){		//カメラのYが無効の場所を指さないかどうか　ただしYのみみる

		mPos = gameCamera.ScreenToWorldPoint (mPos);
		mPos = gameCamera.WorldToViewportPoint (mPos);

		if (mPos.y < 0 || mPos.y > 1) {
			return false;
		}
		return true;
	}





}
