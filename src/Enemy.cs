/*
 * Runs one enemy on a floor: setData picks its sprite and sizes its collider, HP gauge and hit
 * values, and Start flattens it so that Update can grow it in while startAnime is set. DamageOn
 * lowers hp, redraws the gauge and adds an upward impulse in VecD, which FixedUpdate turns into a
 * bounce of spTF. When hp drops to 0, coins and items are spawned and the floor manager is told.
 * Update then shrinks and darkens the enemy until deleteObj destroys it. kaihukuTimeFunc,
 * setEnebleFlase and setEnebleTrue are driven from outside. Update is throttled more while the
 * sprite is off screen.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{

    public bool startAnime;//boss召喚時の演出
    public bool dead = false;
    public Transform spTF;
    public Transform gaugeBack;
    public Transform gauge;

    /// <summary>
    /// Static, so every enemy shares it. It is looked up once by the "Main" object, and Awake
    /// copies the other references from it for each instance.
    /// </summary>
    static private MainGame mainC;
    private EnemyFloorManager enemyFloorMana;
    private Effect effectC;
    public SpriteRenderer spriteRenderer;
    private Camera gameCamera;
    private float negativeMargin;
    private float positiveMargin;
    /// <summary>
    /// Only y is used. DamageOn adds to it, FixedUpdate turns it into lift and decays it, and a
    /// death sets it to 200, which keeps enableOk false.
    /// </summary>
    private Vector3 VecD = new Vector3();
    public bool spriteROn = true;//描画するかしないか(canvasとか使ったら別にそんなのいらない気もするけど)
    public double hp;//このキャラクターのHP
    public double hpm;//このキャラクターのHPの最大値
    public double atk;//このキャラクターの攻撃力
    bool takarabako;
    int getItemTimes;
    int currentFloorNum;
    int enemyNum;
    public bool floorBoss;
    private GameObject currentFloor;
    private Vector3 currentFloorV;
    /// <summary>
    /// Multiplies the rise speed and the rise timer during startAnime. At 2 the scale reaches 1 in
    /// about 0.31 s instead of 0.625 s.
    /// </summary>
    private float statAnimeBaisoku = 1f;
    public BoxCollider2D boxCollider2d;


    private float h;

    void Awake()
    {
        if (mainC == null)
        {
            mainC = GameObject.Find("Main").GetComponent<MainGame>();
        }
        enemyFloorMana = mainC.enemyFloorMana;
        effectC = mainC.effectC;
        gameCamera = mainC.gameCamera;
        startAnime = true;
    }

    public void setData(int currentFloorNum, int enemyNum, bool floorBoss, int graID, double thp, double tatk,
        float baisokuOAnime = 1f, bool takarabako = false, int getItemTimes = 0)
    {
        this.currentFloorNum = currentFloorNum;
        this.enemyNum = enemyNum;
        this.floorBoss = floorBoss;
        currentFloor = enemyFloorMana.getFloor(currentFloorNum);
        currentFloorV = currentFloor.transform.position;
        this.takarabako = takarabako;
        this.getItemTimes = getItemTimes;
        int mirror = 1;
        // Odd floors face the other way. mirror keeps that sign for the collider offset.
        if (currentFloorNum % 2 == 1)
        {
            var tmp1 = spTF.localScale;
            tmp1.x *= -1;
            spTF.localScale = tmp1;
            mirror = -1;
        }
        if (!takarabako)
        {
            spriteRenderer.sprite = mainC.enemyGraMane.getSprite(currentFloorNum, enemyNum);
        }
        else
        {
            spriteRenderer.sprite = mainC.enemyGraMane.getTakarabakoSprite();
        }

        // Read after the sprite is assigned, so the collider and gauge sizes below follow the
        // chosen sprite.
        float w = spriteRenderer.bounds.size.x;
        this.h = spriteRenderer.bounds.size.y;
        //当たり判定設定
        Vector2 vect2 = boxCollider2d.size;
        Vector3 vect3 = vect2;
        // Width is 65% of the sprite, clamped to 42..62, and height is 110%, clamped to 75..113.
        // For example, w 50 gives 32.5, raised to 42.
        vect3.x = w * 0.65f;
        if (vect3.x > 62)
        {
            vect3.x = 62;
        }
        else if (vect3.x < 42)
        {
            vect3.x = 42;
        }
        vect3.y = h * 1.1f;
        if (vect3.y < 75)
        {
            vect3.y = 75;
        }
        else if (vect3.y > 113)
        {
            vect3.y = 113;
        }
        boxCollider2d.size = vect3;
        //ゲージの設定
        var gaugebs = gaugeBack.localScale;
        // Wide sprites get a softened gauge. w 100 gives 10, then 10*0.5+3 = 8, which stops there.
        // w 200 gives 20, then 13, then 10.5, capped at 10.
        gaugebs.x = w * 0.125f * 0.8f;
        if (gaugebs.x > 6)
        {
            gaugebs.x = gaugebs.x * 0.5f + 3f;
            if (gaugebs.x > 8)
            {
                gaugebs.x = gaugebs.x * 0.5f + 4;
                if (gaugebs.x > 10)
                {
                    gaugebs.x = 10;
                }
            }
        }
        gaugeBack.localScale = gaugebs;
        var gaugeBackPos = gaugeBack.localPosition;
        // Shifts the gauge left in proportion to its scale, so that it stays centred. A scale of 8
        // gives -32.
        gaugeBackPos.x = -5f * gaugebs.x * 0.8f;
        float hei = h;
        if (hei > 100)
        {
            hei = 100;
        }
        // Sits above the sprite. Height is capped at 100, so h 120 gives 82.5, plus a random
        // 10..20.
        gaugeBackPos.y = (hei + 65f) * 0.5f + Random.Range(10, 20f);
        gaugeBack.localPosition = gaugeBackPos;
        Vector3 offset = boxCollider2d.offset;
        // With a collider height of 88, the offset y is 29. The x offset points away from the
        // facing, using mirror.
        offset.y = vect3.y / 2f - 15f;
        offset.x = -mirror * 9;
        boxCollider2d.offset = offset;
        // The gauge fraction is hp/hpm, so both start equal and the gauge starts full.
        hp = hpm = thp;
        atk = tatk;

        //ステータスアニメ倍速
        statAnimeBaisoku = baisokuOAnime;
    }

    bool skillOugonka;
    float skillOugonkaTime;
    int skillOugonkaMode;

    //スキル「おうごんか」
    public void skillOugonkaOn()
    {
        skillOugonka = true;
        // Resets the flicker timer and phase. kaihukuTimeFunc then alternates blue between 0.65
        // and 0.9 while the enemy is visible.
        skillOugonkaTime = skillOugonkaMode = 0;
        var spriteC = spriteRenderer;
        var skyFade5 = spriteC.color;
        skyFade5.b = 0.65f;
        spriteC.color = skyFade5;
    }
    //スキルの「おうごんか」を解除
    public void skillOugonkaOff()
    {
        skillOugonka = false;
        var spriteC = spriteRenderer;
        var skyFade5 = spriteC.color;
        skyFade5.b = 1f;
        spriteC.color = skyFade5;
    }

    void Start()
    {
        // A y scale of 0 is the starting point for the grow-in that Update plays while startAnime
        // is true.
        Vector3 tempPosHanten = transform.localScale;
        tempPosHanten.y = 0f;
        transform.localScale = tempPosHanten;

        // Lets the enemy count as on screen until its viewport y leaves -0.1..1.1.
        float marginPercent = 0.1f;
        this.negativeMargin = 0 - marginPercent;
        this.positiveMargin = 1 + marginPercent;
    }

    //モンスターにダメージを与えるメソッド
    public bool DamageOn(double damage, int muki, bool myDead)
    {
        // Damage text is only spawned while the sprite is drawn.
        if(spriteROn){
            //出るダメージテキストの処理
            var ddT = transform.position;
            float gaugeH = h;
            if (gaugeH > 100)
            {
                gaugeH = 100;
            }
            ddT.y += (gaugeH + 60f) * 0.5f - Random.Range(5f, 10f);
            ddT.x += Random.Range(-10f, 10f);

            effectC.OnDamegeText(damage, ddT, 0);
        }
        this.hp -= damage;//ダメージ分hpを減らす
        var temwGauge = gauge.localScale;
        // For example, hp 30 of hpm 120 gives 0.25. Overkill would go negative, so it is clamped
        // to 0.
        temwGauge.x = (float)(this.hp / this.hpm);
        
        if (temwGauge.x < 0)
        {
            temwGauge.x = 0;
        }
        gauge.localScale = temwGauge;

        //フォロースルー
        VecD.y += 140f;
        if (VecD.y > 140f)
        {
            VecD.y = VecD.y * 0.1f + 126f;
        }
        if (this.hp <= 0)//hpが0以下であれば
        {
            // Death disables the collider and clears jmpTime. VecD.y is set to 200 so that
            // enableOk stays false and Update will run the death shrink.
            boxCollider2d.enabled = false;
            jmpTime = 0;
            VecD.y = 200;
            if(spriteROn){
                effectC.OnGetCoin(transform.position, enemyFloorMana.getCoin(currentFloorNum, enemyNum, takarabako, true, true), takarabako);
                if (getItemTimes != 0)
                {
                    effectC.OnGetItem(transform.position, getItemTimes);
                }
            }
            // The floor manager is only told here when the caller has not set myDead.
            if (!myDead)
            {
                enemyFloorMana.deadEnemyAndNotDeadMy(currentFloorNum, enemyNum);
            }
            dead = true;
            // Clearing the flag makes deleteObj report the removal to deleteEnemy.
            deadAnimeStartFromDeadOn = false;
            return true;
        }
        else
        {
            return false;
        }
    }

    bool deadAnimeStartFromDeadOn;

    //死んだときのアニメ開始を外部から起動させる
    public void deadAnimeStartFromDead()
    {
        // Enters the same death state as DamageOn, but with no coins, no manager call, and the
        // flag set so that deleteObj skips deleteEnemy.
        boxCollider2d.enabled = false;
        jmpTime = 0;
        VecD.y = 200;
        dead = true;
        deadAnimeStartFromDeadOn = true;
    }

    //消去
    private void deleteObj()
    {
        if (!deadAnimeStartFromDeadOn)
        {
            enemyFloorMana.deleteEnemy(currentFloorNum, enemyNum, spriteROn, takarabako);
        }
        Destroy(gameObject);
    }

    //オブジェクトが画面外に言っているかどうか
    private bool isOutOfScreen()
    {
        // Only the vertical viewport position is checked. x is ignored.
        Vector3 outScreenCheck = this.gameCamera.WorldToViewportPoint(this.transform.position);
        if (outScreenCheck.y <= this.negativeMargin ||
            outScreenCheck.y >= this.positiveMargin)
        {
            return true;
        }
        return false;
    }

    //更新処理をしてもいいかどうかだけを確認するメソッド
    private bool enableOk()
    {
        // True only once the enemy has finished appearing, is alive and is fully at rest, with no
        // impulse and no fall in progress.
        if (!startAnime && !dead && VecD.y + jmpTime == 0.0f)
        {
            return true;
        }
        return false;
    }

    //画面に映らないとき
    public void setEnebleFlase()
    {

        if (enableOk())
        {
            // The component is only switched off at rest, so a bounce or death animation always
            // finishes first.
            base.enabled = false;
            boxCollider2d.enabled = false;
        }

        bool all = this.isOutOfScreen();
        // Writes only when the drawn state differs from the computed one. spriteROn mirrors the
        // renderer, which also lowers Update's rate.
        if ((this.spriteRenderer.enabled && all) ||
            (!this.spriteRenderer.enabled) && (!all))
        {
            spriteROn = this.spriteRenderer.enabled = !all;
        }
    }

    //画面に映るとき
    public void setEnebleTrue()
    {
        if (enableOk())
        {
            base.enabled = true;
            if (!startAnime && !dead)
            {
                boxCollider2d.enabled = true;
            }
        }
    }

    float kaihukuTime;
    //体力回復
    public void kaihukuTimeFunc(float deltaTime)
    {
        // No regeneration and no flicker during the entrance or after death.
        if (startAnime || dead)
        {
            return;
        }
        kaihukuTime += deltaTime;
        if (this.hp != this.hpm)
        {
            if (kaihukuTime > 3f)
            {
                // Heals 10% of hpm per 3 s waited, scaled by the actual wait. A 3.3 s wait heals
                // 11%, and the result is clamped to hpm.
                this.hp += this.hpm * 0.1d * (kaihukuTime / 3f);
                if (hp > hpm)
                {
                    this.hp = this.hpm;
                }
                var temwGauge = gauge.localScale;
                temwGauge.x = (float)(this.hp / this.hpm);
                gauge.localScale = temwGauge;
                kaihukuTime = 0;
            }
        }
        else
        {
            // At full hp the timer stays at 0, so after a hit the full 3 s must pass before
            // healing.
            kaihukuTime = 0;
        }
        if (spriteROn && skillOugonka)
        {
            //「Skill's おうごんか」の処理
            skillOugonkaTime += deltaTime;
            // Swaps the blue level every 0.2 s, giving the flicker started by skillOugonkaOn.
            if (skillOugonkaTime > 0.2f)
            {
                skillOugonkaTime = 0;
                var spriteC = spriteRenderer;
                if (skillOugonkaMode == 0)
                {
                    var skyFade5 = spriteC.color;
                    skyFade5.b = 0.9f;
                    spriteC.color = skyFade5;
                    skillOugonkaMode = 1;
                }
                else
                {
                    var skyFade5 = spriteC.color;
                    skyFade5.b = 0.65f;
                    spriteC.color = skyFade5;
                    skillOugonkaMode = 0;
                }
            }
        }
    }

    float statAnimeTime;
    float jmpTime;

    // Update is called once per frame
    //(実行されるかどうかの確認はmainGameで行われている)
    float updateTime;
    void Update()
    {
        if (mainC.pouse)
        {
            return;//ポーズ画面なら永久に停止
        }
        // Time accumulates until the step interval passes: 0.03 s when visible and 0.12 s when
        // hidden. The whole accumulated time is then applied at once.
        updateTime += Time.deltaTime;
        float uTime = 0.12f;
        if (spriteROn)
        {
            uTime = 0.03f;
        }
        if (updateTime > uTime)
        {
            if (startAnime)//ボス演出中は
            {

                statAnimeTime += updateTime * statAnimeBaisoku;
                Vector3 tempPos = transform.position;
                // Rises 15 units per second, never past the floor's y.
                tempPos.y += 15 * updateTime * statAnimeBaisoku;
                if (tempPos.y > currentFloorV.y)
                {
                    tempPos.y = currentFloorV.y;
                }
                Vector3 tempHanten = transform.localScale;
                // The y scale grows 1.6 per second from 0, so it reaches 1 after 0.625 s. Both
                // branches then enable the collider, snap to the floor and end startAnime.
                tempHanten.y += 1.6f * updateTime * statAnimeBaisoku;
                if (tempHanten.y >= 1f)
                {
                    boxCollider2d.enabled = true;
                    this.startAnime = false;
                    tempPos.y = currentFloorV.y;
                    tempHanten.y = 1;
                }
                else
                {
                    // A fallback that ends the entrance after 0.67 s of scaled time, even if the
                    // scale is still short of 1.
                    if (statAnimeTime > 0.67f)
                    {
                        boxCollider2d.enabled = true;
                        this.startAnime = false;
                        tempPos.y = currentFloorV.y;
                        tempHanten.y = 1;
                    }
                }
                transform.localScale = tempHanten;
                transform.position = tempPos;
            }
            else if (dead)
            {
                //ステータス再現アニメ再生中
                Vector3 nokori = transform.localScale;
                // Shrinks 2.5 per second, so a full scale of 1 disappears in about 0.4 s. x
                // follows y in size but keeps its mirror sign.
                nokori.y -= 2.50f * updateTime;

                nokori.x = nokori.y * (nokori.x < 0 ? -1 : 1);
                var spriteC = spriteRenderer;
                var skyFade5 = spriteC.color;
                // Darkens the sprite as it shrinks, by setting r, g and b from the shrinking x
                // scale.
                skyFade5.r = skyFade5.g = skyFade5.b = nokori.x;
                spriteC.color = skyFade5;

                transform.localScale = nokori;
                if (nokori.y < 0.01)
                {
                    // Destroys the object once the y scale is below 0.01.
                    deleteObj();
                }
            }
            //画面に映らない時
            bool all = this.isOutOfScreen();
            if ((this.spriteRenderer.enabled && all) ||
                (!this.spriteRenderer.enabled) && (!all))
            {
                spriteROn = this.spriteRenderer.enabled = !all;
            }
            // Reset only after a step, so any excess time is dropped rather than carried over.
            updateTime = 0;
        }
    }
    //FixedUpdate
    void FixedUpdate()
    {
        // Physics waits until the entrance is over. While paused, nothing moves.
        if (this.startAnime || mainC.pouse)
        {
            return;
        }
        Vector3 temp2 = spTF.localPosition;
        // While spTF is above its rest height, gravity grows by 0.1 per fixed step. On landing the
        // height snaps to 0 and the impulse and fall timer both clear.
        if (0f < temp2.y)
        {
            jmpTime += 0.1f;
            temp2.y -= 1.15f * jmpTime * 9.81f;
            if (0f > temp2.y)
            {
                temp2.y = 0f;
                VecD.y = jmpTime = 0;
            }
            spTF.localPosition = temp2;
        }


        // The impulse is skipped once dead, so the 200 set on death never lifts the sprite.
        if (dead || VecD.y == 0f)//ダメージを受けていないか死んでいた場合下の処理を読み飛ばす
        {
            return;
        }

        // Lift is 4.3% of the impulse per step. A fresh 140 raises the sprite by 6.02.
        temp2.y += VecD.y * 0.043f;
        spTF.localPosition = temp2;

        if (VecD.y > 0)
        {
            // Decays by 3.5% plus 0.01 per step toward 0. The clamp stops it from crossing zero.
            VecD.y *= 0.965f;
            VecD.y -= 0.01f;
            if (VecD.y <= 0)
            {
                VecD.y = 0;
            }
        }
        else if (VecD.y < 0)
        {
            VecD.y *= 0.965f;
            VecD.y += 0.01f;
            if (VecD.y >= 0)
            {
                VecD.y = 0;
            }
        }
    }
}
