/*
 * Flies one item icon out from a spot and then homes it to the camera-relative corner lt,
 * destroying it once it passes. The camera, its size and lt are cached statically on the first
 * Awake. onFuncItem starts it, with an index i that staggers it in time and position. Update
 * computes positions relative to the camera's bottom edge, so the icon moves with the camera.
 */
using UnityEngine;

public class GetItem : MonoBehaviour
{

    static private GameObject gameCamerObj = null;
    static private float cameraH;

    private Vector3 tempPos;
    private Vector3 tempPos2;
    static private Vector3 lt;
    static private Vector3 ltd;

    private float dybai;
    private float dx;

    void Awake()
    {
        if (gameCamerObj == null)
        {
            gameCamerObj = GameObject.Find("GameCamera");
            cameraH = gameCamerObj.GetComponent<Camera>().orthographicSize;
        }
        // lt is only read while it is still zero, so after the first instance all share it.
        if (lt == Vector3.zero)
        {
            var gamecameC = gameCamerObj.GetComponent<GameCamera>();
            lt = gamecameC.lt;
            ltd = gamecameC.lt;
        }
    }

    float time;

    public void onFuncItem(Vector3 pos, int i)
    {
        pos.y -= 10;
        // Each index moves the start 24..32 units right, and its start time is 0.05 s later, so
        // several items fan out in turn.
        pos.x += Random.Range(3f, 4f) * i * 8;
        transform.position = tempPos = pos;
        time = -i * 0.05f;
        tempPos2 = Vector3.zero;
        dx = 10;
        dybai = 1.2f;
    }

    void Update()
    {
        time += Time.deltaTime;
        Vector3 camerPos = gameCamerObj.transform.position;
        camerPos.y -= cameraH;
        // The first 0.7 s is the throw arc. After that, homeTime counts the homing phase, whose
        // start offset from the camera is taken once.
        float homeTime = time - 0.7f;
        if (homeTime < 0f)
        {
            homeTime = 0f;
        }
        else if (tempPos2 == Vector3.zero)
        {
            tempPos2 = transform.position - camerPos;
        }
        if (homeTime == 0f)
        {
            Vector3 newPos = tempPos - camerPos;
            newPos.x += dx * time;
            // An arc of 200t minus 350t³, scaled by dybai. At t 0.5 it is 100 minus 43.75, lifting
            // the item 67.5 units.
            newPos.y -= time * time * time * 350 * dybai - time * 200f * dybai;
            newPos.z = 10;
            transform.position = newPos + camerPos;
        }
        else
        {

            // The blend accelerates toward the corner. At homeTime 0.5, t = 0.3 + 0.375 = 0.675.
            float t = 0.6f * homeTime + 1.5f * homeTime * homeTime;
            float nt = 1 - t;
            Vector3 pos = tempPos2 * nt + ltd * t;
            float t2 = homeTime * 2;
            float nt2 = 1 - t2;
            // 2h(1−2h) is a hump that peaks at 0.25 when homeTime is 0.25, dipping the path by 60
            // units. It is clamped to 0 after homeTime reaches 0.5.
            t2 *= nt2;
            if (t2 < 0)
            {
                t2 = 0;
            }
            pos.y -= 200f * t2 * dybai;
            pos.z = 10;
            // t passes 1 at homeTime of about 0.64 and keeps growing, so the icon overshoots lt
            // and is destroyed once it is left of it or above it.
            if (pos.x < lt.x || pos.y > lt.y)
            {
                Destroy(gameObject);
                return;
            }
            transform.position = pos + camerPos;
        }
    }
}
