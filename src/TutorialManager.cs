/*
 * Runs the opening tutorial by polling game state every tenth of a second and moving one hint
 * balloon to the current step. Bottom buttons 3 and 4 stay locked until activeFloorMax reaches 5.
 * Once that holds and getMyLvUpStat(0).lv is at least 1, or at once if resetTimes is nonzero, it
 * unlocks them, calls tyutoriaruEndFunc and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour {
    public RectTransform objRT;
    public Text objText;
    public Vector3 gamePos;
    public Camera gameCamera;
    public RectTransform mainUIRT;
    public MainGame mainC;
    public EnemyFloorManager enemyFloorMana;
    public ScreenGALBETIA screenGALBETIA;

    public int mode = -1;
	/// <summary>
	/// Starts above the 0.1 s threshold so func runs on the first frame.
	/// </summary>
	float time = 10;

	public void func () {
        //もしもチュートリアルでない場合終了
        if (mainC.mainParaMana.resetTimes != 0)
        {
            mainC.mainUIC.bottomButton3.interactable = true;
            mainC.mainUIC.bottomButton4.interactable = true;
            mainC.mainParaMana.tyutoriaruEndFunc();
            Destroy(gameObject);
            return;
        }

        // Counts the two completion conditions; the tutorial ends when both hold.
        int num = 0;
        if(enemyFloorMana.activeFloorMax<5)
        {
            mainC.mainUIC.bottomButton3.interactable = false;
            mainC.mainUIC.bottomButton4.interactable = false;
        }
        else
        {
            mainC.mainUIC.bottomButton4.interactable = true;
            mainC.mainUIC.bottomButton3.interactable = true;
            num++;
        }

		if(enemyFloorMana.activeFloorMax==1){
            // mode remembers the shown step so text and size are rewritten only on a change.
            if (mode != 1)
            {
                mode = 1;
                string tempStr = L.g("[0]へようこそ！");
                tempStr = tempStr.Replace("[0]", " " + L.g("勇者の塔") + " ");
                objText.text = tempStr;
                objRT.sizeDelta = new Vector2(380, 170);
            }
            Vector3 pos = new Vector3(135, 130, 0);
            // Step 1 re-projects its world anchor every poll so the balloon follows the camera;
            // steps 2 and 3 are placed once on entry.
            objRT.position = gameCamera.WorldToScreenPoint(pos);

        }else if(mainC.parameMane.getHeroLvUpStat().lv==1){
            if (mode != 2)
            {
                mode = 2;
                objText.text = L.g("勇者をレベルアップしよう！");
                objRT.sizeDelta = new Vector2(340, 90);
                Vector3 tls = mainUIRT.localScale;
                Vector3 pos = new Vector3(screenGALBETIA.marginW + 240, 110, 0);
                // UI point scaled by the canvas scale: marginW 0 and scale 2 put it at x 480, y
                // 220.
                objRT.position = pos * tls.x;
            }
		}else if(mainC.parameMane.getMyLvUpStat(0).lv==0 && mainC.mainParaMana.coinIsUP(15)){
            if (mode != 3)
            {
                mode = 3;
                objText.text = L.g("兵士を獲得しよう！");
                objRT.sizeDelta = new Vector2(310, 90);
                Vector3 tls = mainUIRT.localScale;
                Vector3 pos = new Vector3(screenGALBETIA.marginW + 400, 110, 0);
                objRT.position = pos * tls.x;
            }
		}else if(mainC.parameMane.getMyLvUpStat(0).lv>=1){
            // Past the hint steps the balloon is parked off screen at x -9999 instead of being
            // hidden.
            Vector3 pos = new Vector3(-9999, 110, 0);
            objRT.position = pos;
            num++;
		}else{
            Vector3 pos = new Vector3(-9999, 110, 0);
            objRT.position = pos;
		}

        if (num == 2)
        {
            mainC.mainUIC.bottomButton3.interactable = true;
            mainC.mainUIC.bottomButton4.interactable = true;

            mainC.mainParaMana.tyutoriaruEndFunc();
            Destroy(gameObject);
            return;
        }
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if (time > 0.1f) {
            func();
			time = 0;
		}
	}

}
