/*
 * Plays every sprite in syoukanSp at 35 frames per second from set's position, then moves the
 * object off screen. spritemax is read in Start, so the array length decides when the animation
 * ends. For example, 9 sprites last about 0.26 s.
 */
using UnityEngine;

public class Wapu : MonoBehaviour
{

    public Sprite[] syoukanSp;
    public SpriteRenderer sr;
    private float time;
    private int nowSpNum = -1;
    private Vector3 outPos = new Vector3(-1000f, -1000f);
    private int spritemax = 9;

    void Start()
    {
        spritemax = syoukanSp.Length;
    }

    public void set(Vector3 pos)
    {
        time = 0;
        transform.position = pos;
    }

    void Update()
    {
        time += Time.deltaTime;
        int spNum = (int)(time * 35);
        if (spNum >= spritemax)
        {
            // The object is moved out once, after its last sprite. The time jump then stops it
            // repeating.
            if (time < 10000f)
            {
                transform.position = outPos;
                time += 10000f;
            }
        }
        else
        {
            if (nowSpNum != spNum)
            {
                sr.sprite = syoukanSp[spNum];
                nowSpNum = spNum;
            }
        }
    }
}
