/*
 * Shows a long vertical list with a small pool of recycled rows. Start builds enough row copies to
 * cover the mask plus three, and Update drags the content view by touch or mouse, with inertia
 * after release. A row that leaves one end is moved to the other and refilled through
 * listContentMane.itemUpdate with the next or previous item index. Start must run before reset,
 * setItemTimes or setSeigenTime, since it creates the pool.
 */
using UnityEngine;

public class UIScroll : MonoBehaviour {

	public MainGame mainGameC;
	public RectTransform 	maskRT;
	public ExtendsListContentMane listContentMane;
	public GameObject contentView;
	public RectTransform 	contentViewRT;
	/// <summary>
	/// Per pool slot: contentListID is the item index last shown there; realContentListID is the
	/// index the slot stands for even while hidden, which setSeigenTime re-checks.
	/// </summary>
	private GameObject[] contentList;
	private int[] contentListID;
	private int[] realContentListID;
	public GameObject content;
	private float contentH;
	private float contentSpaceH;
	private float maskH;		//MaskH

	[HideInInspector]
	public int itemTimes;
	private int makeListTimes;

	//////////////////////////////

	private bool[] tTouchOn;
	private Vector3[] tMousePos;
	public ButtonScriptEnter canvasBSEnter;

	/// <summary>
	/// Index the next row wrapped to the bottom will get; the top slot's index is scrollNum -
	/// makeListTimes.
	/// </summary>
	private int scrollNum;
	/// <summary>
	/// Content view local Y as of the last recycle pass.
	/// </summary>
	private float tempCSRTLPosY;
	private int seigenTimes;
	private float titt;

	void Start () {
		tTouchOn = new bool[3];
		tMousePos = new Vector3[3];



		contentH = contentViewRT.rect.height;
		contentSpaceH = contentH + 20;

		///////////////
		canvasBSEnter.enter = buttonEnter;
		canvasBSEnter.exit = buttonExit;

		/////////////////
		///mask
		maskH = maskRT.rect.height;
		// E.g. maskH 500 and contentSpaceH 120 give 4 + 3 = 7 rows; the spare rows cover partly
		// visible rows at both edges.
		makeListTimes = (int)(maskH/contentSpaceH) + 3;

		contentList = new GameObject[makeListTimes];
		contentListID = new int[makeListTimes];
		realContentListID = new int[makeListTimes];

		for(int i=0;i<makeListTimes;i++){
			GameObject temp = Instantiate(content, Vector3.zero, Quaternion.identity) as GameObject;

			temp.transform.SetParent (contentView.transform);


			//0->SRT-Y -i->Y
			temp.transform.localPosition = new Vector3(0, -i*contentSpaceH, 0);
			temp.transform.localScale=Vector3.one;

			temp.SetActive(false);
			contentList[i] = temp;
		}
		// The template is destroyed after cloning, so the pool can only be built once.
		Destroy (content);


		Vector3 v = contentViewRT.localPosition;
		v.y = -100;
		contentViewRT.localPosition = v;

		/////////////

		listContentMane.setContentList ( contentList);

	}

	public void reset() {
		scrollNum = 0;
		Vector3 v = contentViewRT.localPosition;
		tempCSRTLPosY = v.y = -100;
		contentViewRT.localPosition = v;
		for(int i=0;i<makeListTimes;i++){
			//0->SRT-Y -i->Y
			contentList[i].transform.localPosition = new Vector3(0, -i*contentSpaceH, 0);
		}
		setItemTimes (itemTimes);
	}

	/// <summary>
	/// Refills every slot from index 0 and leaves scrollNum at makeListTimes; slots whose index
	/// passes seigenTimes are hidden.
	/// </summary>
	public void setItemTimes(int t) {
		seigenTimes = itemTimes = t;
		scrollNum = 0;
		for(int i=0;i<makeListTimes;i++){
			contentUpdMax(contentList[i], i);
			scrollNum++;
		}
	}

	/// <summary>
	/// Caps the limit at itemTimes and re-evaluates slots in place, without moving rows.
	/// </summary>
	public void setSeigenTime(int t) {
		seigenTimes = t;
		if(seigenTimes>itemTimes) seigenTimes = itemTimes;
		for(int i=0;i<makeListTimes;i++){
			contentReUpdMax(contentList[i], i);
		}
	}

	/// <summary>
	/// Returns the live array, which changes as rows are recycled.
	/// </summary>
	public int[] getContentListID() {
		return contentListID;
	}
	public int getContentIDFromListID(int i) {
		return contentListID[i];
	}

	///////////////////////////////////////////

	void Update () {
		titt += Time.deltaTime;
		bool updP = false;
		float updY=0;
		float updMY=0;
		// Fingers above 2 are ignored because the per-finger arrays hold three entries; slot 0 is
		// shared with the mouse.
		foreach(Touch t in Input.touches) {
			int fID = t.fingerId;
			if(fID>2)continue;


			if(t.phase==TouchPhase.Began) {
				Vector3 v = t.position;

				if(mouseOver&&mainGameC.bottomUIKyoukai_List(v)){
					tTouchOn[fID] = true;
					tMousePos[fID] = v;
				}
			}else if(tTouchOn[fID]){
				if(t.phase==TouchPhase.Ended||t.phase==TouchPhase.Canceled){
					tTouchOn[fID] = false;
				}else{

					Vector3 v = t.position;
					Vector3 tempV = -(v-tMousePos[fID]);

					// Across all fingers the largest move each way is kept, each capped at one row
					// height, so a touch drag moves at most that far each way per frame.
					if(tempV.y>updY){
						updY = tempV.y;
						if(updY>contentH)updY = contentH;
					}
					if(tempV.y<updMY){
						updMY = tempV.y;
						if(updMY<-contentH)updMY = -contentH;
					}

					tMousePos[fID] = v;
					updP = true;
				}
			}

		}

		if(Input.touchCount <= 0){
			if(Input.GetMouseButtonDown (0)){		
				Vector3 v = Input.mousePosition;
				if(mouseOver&&mainGameC.bottomUIKyoukai_List(v)){
					tTouchOn[0] = true;
					tMousePos[0] = v;
				}
			}else if(Input.GetMouseButtonUp (0)){
				tTouchOn[0] = false;
			}else if(tTouchOn[0]){
				Vector3 v = Input.mousePosition;
				Vector3 tempV = -(v-tMousePos[0]);
				updY = tempV.y;
				if(updY>contentH)updY = contentH;


				tMousePos[0] = v;
				updP = true;
			}

		}


		// While dragging, the frame's move is stored in mPosD. After release the view keeps moving
		// by mPosD, which loses 8*deltaTime of itself each frame, e.g. about 13% per frame at 60
		// fps.
		if(updP){
			Vector3 v = contentViewRT.position;
			v.y    -= updY + updMY;
			contentViewRT.position = v;
			mPosD.y = updY + updMY;
		}else{
			contentViewRT.position -= mPosD;
			////////////////////////////
			mPosD.y -= mPosD.y*8*Time.deltaTime;
		}

		/////////
		///

		Vector3 v2 = contentViewRT.localPosition;

		if(tempCSRTLPosY != v2.y){


			int updType = 0;


			// Upper clamp: e.g. contentSpaceH 120, contentH 100, seigenTimes 10 and maskH 500 give
			// 1200 - 500 + 120 = 820.
			if(v2.y>contentSpaceH*seigenTimes - maskH + contentH + 20){
				v2.y = contentSpaceH*seigenTimes - maskH + contentH + 20;
				contentViewRT.localPosition = v2;

			}
			if(v2.y<-100){
				v2.y = -100;
				contentViewRT.localPosition = v2;
			}

			//////////////////



			if(tempCSRTLPosY<v2.y){
				updType = 1;
				// Movement per pass is held just under one row pitch, so each row wraps at most
				// once per frame.
				if(tempCSRTLPosY + contentSpaceH*0.99f<v2.y){
					v2.y = tempCSRTLPosY + contentSpaceH*0.99f;
					contentViewRT.localPosition = v2;
				}
			}else if(tempCSRTLPosY>v2.y){
				updType = -1;
				if(tempCSRTLPosY - contentSpaceH*0.99f>v2.y){
					v2.y = tempCSRTLPosY - contentSpaceH*0.99f;
					contentViewRT.localPosition = v2;
				}
			}
			tempCSRTLPosY = v2.y;


			if(updType!=0){
				//content id
				for(int i=0;i<makeListTimes;i++){

					Vector3 v3 = contentList[i].transform.localPosition + v2;

					// Moving up, a row past contentH + 40 jumps down by the whole pool height and
					// takes index scrollNum.
					if(updType==1 && v3.y > contentH + 40){
						contentList[i].transform.localPosition -= Vector3.up*contentSpaceH*makeListTimes;
						contentUpdMax(contentList[i], i);
						scrollNum++;
					}else if(updType==-1 && v3.y <  -contentSpaceH  * (makeListTimes - 1.1f)){
						contentList[i].transform.localPosition += Vector3.up*contentSpaceH*makeListTimes;
						scrollNum--;
						contentUpdMin(contentList[i], i);
					}
				}
			}

		}



	}
	private void contentUpdMin(GameObject content, int i){
		if(scrollNum-makeListTimes >= 0){

			if(!content.activeInHierarchy) {
				content.gameObject.SetActive(true);
			}

			contentListID[i] = scrollNum - makeListTimes;
			listContentMane.itemUpdate(content, i, scrollNum - makeListTimes);
		}else{
			content.gameObject.SetActive(false);
		}
		// Stored even when hidden so setSeigenTime can re-check it later.
		realContentListID[i] = scrollNum - makeListTimes;
	}
	private void contentUpdMax(GameObject content, int i){
		if(scrollNum <= seigenTimes){

			if(!content.activeInHierarchy)content.gameObject.SetActive(true);

			contentListID[i] = scrollNum;
			listContentMane.itemUpdate(content, i, scrollNum);
		}else{
			content.gameObject.SetActive(false);
		}
		realContentListID[i] = scrollNum;
	}
	private void contentReUpdMax(GameObject content, int i){
		int temp = realContentListID[i];
		if(temp <= seigenTimes && temp>= 0){
			if(!content.activeInHierarchy)content.gameObject.SetActive(true);

			contentListID[i] = temp;
			listContentMane.itemUpdate(content, i, temp);
		}else{
			content.gameObject.SetActive(false);

		}
	}

	////////////////////////



	Vector3 mPosD = new Vector3();


	/// <summary>
	/// Static, so it is shared by all UIScroll instances; it is set from canvasBSEnter's enter and
	/// exit and from buttonDown and buttonUp.
	/// </summary>
	static bool mouseOver=false;
	public void buttonEnter(int t) {
		mouseOver = true;
	}
	public void buttonExit(int t) {
		mouseOver = false;
	}
	public void buttonUp() {
		mouseOver = false;
	}
	public void buttonDown() {
		mouseOver = true;
	}
}
