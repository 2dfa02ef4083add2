/*
 * Plays the first 10 sprites of syoukanSp at 35 frames per second from set's position, which takes
 * about 0.29 s. It then parks the object off screen at (-1000, -1000).
 */
using UnityEngine;

public class Syoukan : MonoBehaviour
{

    public Sprite[] syoukanSp;
    public SpriteRenderer sr;
    private float time;
    private int nowSpNum = -1;
    private Vector3 outPos = new Vector3(-1000f, -1000f);

    public void set(Vector3 pos)
    {
        time = 0;
        transform.position = pos;
    }

    void Update()
    {
        time += Time.deltaTime;
        int spNum = (int)(time * 35);
        if (spNum >= 10)
        {
            if (spNum <= 20)
            {
                transform.position = outPos;
                // Adding 10000 makes spNum far larger than 20, so the parking runs once.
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
