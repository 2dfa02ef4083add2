using System;
using UnityEngine;

public class My : MonoBehaviour
{
	private EnemyFloorManager enemyFloorMana;

	public bool on;

	private Sprite[] heroGra;

	private Camera gameCamera;

	public int myID;

	public float speed;

	private float tempSpeed;

	public double hp;

	public double atk;

	/// <summary>
	/// While above zero, each hit takes one off this count instead of lowering hp; only the mazin
	/// branch of setData sets it.
	/// </summary>
	private int mutekidame;

	/// <summary>
	/// A chance from 0 to 1, compared with Random.Range(0f, 1f) in DamageEnemyDead; it is
	/// item42Wapu, plus item43WapuMazin for mazin.
	/// </summary>
	private float wapuKakuritu;

	public bool dead;

	private float deadTime;

	public bool kaidan;

	private Effect effectC;

	private MyManager myManaC;

	private Transform myObjLayerTF;

	public int currentFloorNum;

	private GameObject currentFloor;

	private Vector3 currentFloorPos;

	private GameObject nextFloor;

	/// <summary>
	/// Adds up update time; every 2 seconds the position is compared with parentPos, and an
	/// unchanged position deletes the unit.
	/// </summary>
	private float parentTiem;

	private Vector3 parentPos;

	public BoxCollider2D circleCollider2D;

	private bool notActiveFloor;

	/// <summary>
	/// Picks the sprite row: modes 0, 1 and 2 loop three frames starting at 0, 3 and 6, and any
	/// other value shows frame 9.
	/// </summary>
	private int animeMode;

	private float animeTime;

	private bool skillDoping;

	private float skillDopingTime;

	private int skillDopingMode;

	public SpriteRenderer spriteRenderer;

	public int muki = 1;

	/// <summary>
	/// The last sprite index that was shown, so the sprite is only reassigned when the index
	/// changes; -1 makes the first frame always assign.
	/// </summary>
	private int temp = -1;

	/// <summary>
	/// Knockback velocity that FixedUpdate applies and decays; a nonzero y also blocks colliderOn
	/// and colliderOff.
	/// </summary>
	private Vector3 VecD = default(Vector3);

	private float jmpTime;

	/// <summary>
	/// Viewport y limits for isOutOfScreen: below -0.1 or above 1.1 counts as off screen.
	/// </summary>
	private float negativeMargin = -0.1f;

	private float positiveMargin = 1.1f;

	private float deadColorUpdTime;

	private float updateTime;

	private GameObject currentEnemey;

	private Enemy currentEnemeyC;

	private float item6KaitanSpeed = 1f;

	private float skillDopingSpeedBairitu = 1f;

	private bool spriteROn = true;

	private static MainGame mainC = null;

	/// <summary>
	/// Awake only caches managers from the shared MainGame; setData reads enemyFloorMana and
	/// heroGraMane through these, so Awake has to run before setData.
	/// </summary>
	private void Awake()
	{
		if (mainC == null)
		{
			mainC = GameObject.Find("Main").GetComponent<MainGame>();
		}
		enemyFloorMana = mainC.enemyFloorMana;
		effectC = mainC.effectC;
		myManaC = mainC.myMana;
		gameCamera = mainC.gameCamera;

		myObjLayerTF = myManaC.myObjLayer.transform;
	}

	/// <summary>
	/// Reactivates the object and resets all state. dowahu wins over mazin, and mazin wins over the
	/// id -1 check. basaka only changes id when param.id is -1, but the basaka stats branch runs
	/// for any id unless dowahu is set. Example: param.id 5 with basaka keeps id 5 and soldier
	/// sprites but takes the tripled hp.
	/// </summary>
	public void setData(Vector3 pos, int currentFloorNum, dataMyPrame param, bool dowahu = false, bool basaka = false, bool mazin = false)
	{
		gameObject.SetActive(true);

		on = true;

		transform.position = pos;

		this.currentFloorNum = currentFloorNum;
		currentFloor = enemyFloorMana.getFloor(currentFloorNum);
		currentFloorPos = currentFloor.transform.position;
		nextFloor = enemyFloorMana.getFloor(currentFloorNum + 1);
		int id = param.id;
		if (dowahu)
		{
            heroGra = mainC.heroGraMane.hero2;
			id = -9;
		}else if (mazin)
		{
			heroGra = mainC.heroGraMane.hero3;
			id = -3;
		}else if (id == -1)
		{
			heroGra = mainC.heroGraMane.hero;
			if (basaka)
			{
				id = -2;
			}
		}
		else
		{
			heroGra = mainC.heroGraMane.getSoldier(id);
		}
		spriteRenderer.sprite = heroGra[0];
		// Even floors walk left (muki -1) and odd floors walk right; each branch below sets scale
		// x to -muki so the sprite faces its direction.
		if (currentFloorNum % 2 == 0)
		{
			muki = -1;
		}
		else
		{
			muki = 1;
		}
		myID = id;

		wapuKakuritu = myManaC.item42Wapu;

		Vector3 localScale = base.transform.localScale;
		// Example: param.speed 100 gives 100 × 1.34 + 5 = 139.
		tempSpeed = param.speed * 1.34f + 5f;

		if (dowahu)
		{
			hp = param.hp;
			atk = param.atk;
			tempSpeed *= 0.9f;
			tempSpeed += 150f;

			localScale.x = 1 * -muki;
			localScale.y = 1;

			spriteRenderer.color = Color.white;
		}else if (basaka)
		{
			hp = param.hp * 3d * myManaC.item7BaersakaNouryoku;
			atk = param.atk * 5d * myManaC.item7BaersakaNouryoku;
			tempSpeed *= 1.35f;
			tempSpeed += 5f;

			localScale.x = 1.45f * -muki;
			localScale.y = 1.45f;

			Color color = spriteRenderer.color;
			color.r = 1f;
		    color.g = color.b = 0.45f;
			spriteRenderer.color = color;
		}
		else if (mazin)
		{
			hp = param.hp * 18d * myManaC.item7BaersakaNouryoku + param.hp * 14d;
			atk = param.atk * 10d * myManaC.item7BaersakaNouryoku + param.atk * 5;
			mutekidame = myManaC.item41MazinMukouDame;
			wapuKakuritu += myManaC.item43WapuMazin;

			// Trace for param.speed 100: 139 → 114 → 79.8 → 74.8, above the 70 floor, then
			// item45MazinSpeed is added. For param.speed 200: 273 is capped to 190, then 165 →
			// 115.5 → 110.5.
			if (tempSpeed > 190f)
			{
				tempSpeed = 190f;
			}
			tempSpeed -= 25f;
			tempSpeed *= 0.7f;
			tempSpeed -= 5f;
			if (tempSpeed < 70f)
			{
				tempSpeed = 70f;
			}
			tempSpeed += myManaC.item45MazinSpeed;

			localScale.x = 2.1f * -muki;
			localScale.y = 2.1f;

			spriteRenderer.color = Color.white;
		}
		else
        {
			hp = param.hp;
			atk = param.atk;

			localScale.x = 1 * -muki;
			localScale.y = 1;

			spriteRenderer.color = Color.white;
		}

		base.transform.localScale = localScale;

		// The object is reused after deleteObj, so knockback, fall time and timers from the
		// previous use must be cleared.
		jmpTime = VecD.x = VecD.y = 0;
		deadColorUpdTime = updateTime = 0;
		dead = false;
		kaidan = false;
		deadTime = 0;

		spriteROn = spriteRenderer.enabled = true;//見た目
		skillDopingSpeedBairitu = 1;
		skillDoping = false;
		// Needs currentFloorNum and tempSpeed set first.
		setSpeed();

		animeTime = 0;
		animeMode = 0;
	}

	private void setSpeed()
	{
		// On floors below activeFloorMin, speed is 2.8 times with no cap, plus 250 for id -3.
		// Active floors are capped at 540. Example: tempSpeed 139 with multiplier 1 gives 389.2
		// inactive or 139 active.
		if (currentFloorNum < enemyFloorMana.activeFloorMin)
		{
			notActiveFloor = true;
			speed = tempSpeed * 2.8f * skillDopingSpeedBairitu;
		    if (myID == -3)
		    {
		        speed += 250f;
		    }
		}
		else
		{
			speed = tempSpeed * skillDopingSpeedBairitu;

			if (speed > 540f)
			{
				speed = 540f;
			}

			notActiveFloor = false;
		}
	}

	private void animeLeft()
	{
		animeMode = 0;
	}

	private void animeUp()
	{
		animeMode = 1;
	}

	private void animeBack()
	{
		animeMode = 2;
	}

	private void animeDead()
	{
		animeMode = 3;
	}

	/// <summary>
	/// animeTime rises 3.5 per second, so each frame lasts about 0.29 s. Example: mode 1 with
	/// animeTime 4.2 gives 3 + 4 % 3 = 4.
	/// </summary>
	private void animeUpd(float delate)
	{
		int index;
		if (animeMode == 0)
		{
			index = (int)animeTime % 3;
		}
		else if (animeMode == 1)
		{
			index = 3 + (int)animeTime % 3;
		}
		else if (2 == animeMode)
		{
			index = 6 + (int)animeTime % 3;
		}
		else
		{
			index = 9;
		}
		if (spriteROn && temp != index)
		{
			spriteRenderer.sprite = heroGra[index];
			temp = index;
		}
		animeTime += delate * 3.5f;
	}

	/// <summary>
	/// Starts climbing: the collider is turned off, the floor manager is told, and item6KaitanSpeed
	/// is read once here for the whole climb.
	/// </summary>
	private void kaidanOn()
	{
		kaidan = true;
		circleCollider2D.enabled = false;
		animeUp();
		enemyFloorMana.myKaidanOn(currentFloorNum);
		item6KaitanSpeed = myManaC.item6KaitanSpeed;
	}

	/// <summary>
	/// Moves onto the next floor and flips facing. On an inactive floor it adds an upward push of
	/// 50 to 99 and a lift of 8 to 17, then returns with the collider still off and the parent
	/// unchanged. Otherwise motion is cleared, and the collider returns only when speed is above
	/// 160.
	/// </summary>
	private void kaidanOff_nextKaidan()
	{
		currentFloorNum++;
		currentFloor = enemyFloorMana.getFloor(currentFloorNum);
		currentFloorPos = currentFloor.transform.position;
		nextFloor = enemyFloorMana.getFloor(currentFloorNum + 1);
		setSpeed();
		muki *= -1;
		Vector3 localScale = base.transform.localScale;
		localScale.x *= -1;
		base.transform.localScale = localScale;
		animeLeft();
		kaidan = false;
		if (notActiveFloor)
		{
			VecD.y = 50 + UnityEngine.Random.Range(0, 50);
			Vector3 position = base.transform.position;
			position.y += 8 + UnityEngine.Random.Range(0, 10);
			base.transform.position = position;
			return;
		}
		jmpTime = VecD.y = VecD.x = 0;
		if (speed > 160f)
		{
			circleCollider2D.enabled = true;
		}
		if (base.transform.parent != myObjLayerTF)
		{
			base.transform.parent = myObjLayerTF;
		}
	}

	/// <summary>
	/// Shows damage text 20 up and 10 behind. Both outcomes turn the collider off and add backward
	/// knockback: 45 to 75 and +160 on death, otherwise 140 to 240 and 180 to 190 up. FixedUpdate
	/// turns the collider back on when the unit lands.
	/// </summary>
	public void DamageOn(double damage)
	{
		Vector3 pos = base.transform.position;
		pos.y += 20;
		pos.x += -muki * 10;
		if (spriteROn)
		{
			effectC.OnDamegeText(damage, pos, 1);
		}

		if (mutekidame <= 0)
		{
			hp -= damage;
		}
		else
		{
			mutekidame -= 1;
		}

		pos = base.transform.position;
		if (hp <= 0)
		{
			dead = true;
			circleCollider2D.enabled = false;
			VecD.x = VecD.x + (45 + UnityEngine.Random.Range(0f, 30f)) * -muki;
			VecD.y = VecD.y + 160;
			animeDead();
		}
		else
		{
			circleCollider2D.enabled = false;
			VecD.x = VecD.x + (140 + UnityEngine.Random.Range(0f, 100f)) * -muki;
			VecD.y = VecD.y + 180 + UnityEngine.Random.Range(0f, 10f);
			animeBack();
		}
	}

	/// <summary>
	/// Handles a hit whose enemy died. If the unit survives a floor boss and the roll is below
	/// wapuKakuritu, it warps. Otherwise VecD.x - 90 * -muki pushes it 90 forward and 100 up.
	/// </summary>
	public void DamageEnemyDead(double damage, bool floorBoss)
	{
		Vector3 pos = base.transform.position;
		pos.y += 40;
		pos.x += -muki * 20;
		if (spriteROn)
		{
			effectC.OnDamegeText(damage, pos, 1);
		}
		if (mutekidame <= 0)
		{
			hp -= damage;
		}
		else
		{
			mutekidame -= 1;
		}
		pos = base.transform.position;
		if (hp <= 0)
		{
			dead = true;
			circleCollider2D.enabled = false;
			VecD.x = VecD.x + 50 * -muki;
			VecD.y = VecD.y + 160;
			animeDead();
		}
		else if (floorBoss && UnityEngine.Random.Range(0f, 1f) < wapuKakuritu)
		{
            onEnemyWapu();
		}
		else
		{
			circleCollider2D.enabled = false;
			VecD.x = VecD.x - 90 * -muki;
			VecD.y = VecD.y + 100;
		}
	}

	private void deleteObj()
	{
		mainC.myMana.deadMy(myID, this);
		on = false;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Only the viewport y is checked; leaving the screen sideways does not count.
	/// </summary>
	private bool isOutOfScreen()
	{
        Vector3 vector = gameCamera.WorldToViewportPoint(transform.position);
		if (vector.y <= negativeMargin || vector.y >= positiveMargin)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// colliderOff and colliderOn only act when jmpTime + VecD.y is zero, so they leave a falling
	/// or launched unit alone.
	/// </summary>
	public void colliderOff()
	{
		if (jmpTime + VecD.y == 0f)
		{
			circleCollider2D.enabled = false;
		}
	}

	public void colliderOn()
	{
		if (jmpTime + VecD.y == 0f)
		{
			circleCollider2D.enabled = true;
		}
	}

	/// <summary>
	/// Resets the blink cycle that Update runs and applies the multiplier through setSpeed.
	/// </summary>
	public void skillDopingOn(float skillDopingSpeedBairitu)
	{
		this.skillDopingSpeedBairitu = skillDopingSpeedBairitu;
		skillDoping = true;
		skillDopingTime = skillDopingMode = 0;
		setSpeed();
		Color color = spriteRenderer.color;
		color.r = 0.7f;
		spriteRenderer.color = color;
	}

	public void skillDopingOff()
	{
		skillDopingSpeedBairitu = 1;
		skillDoping = false;
		setSpeed();
		Color color = spriteRenderer.color;
		color.r = 1f;
		spriteRenderer.color = color;
	}

	/// <summary>
	/// kaidanOn reports the old floor. The unit is then placed 48 ahead of the next floor's first
	/// enemy position and 25 above that floor. The effect runs from the old spot to a point 7
	/// further back. kaidanOff_nextKaidan then moves currentFloorNum up.
	/// </summary>
	private void onEnemyWapu()
	{
		kaidanOn();
		Vector3 position = base.transform.position;
		Vector3 pos = position;
		position = enemyFloorMana.getEnemyFirstPos(currentFloorNum + 1);
		position.y = nextFloor.transform.position.y + 25;
		position.x += muki * 48;
		base.transform.position = position;

		if (spriteROn)
		{
			position.x -= muki * 7;
			effectC.OnEneWapu(pos, position);
		}
		enemyFloorMana.setKousokuActiveFloor(currentFloorNum + 1);

		kaidanOff_nextKaidan();
	}

	/// <summary>
	/// Logic runs in batches every 0.03 s when visible or 0.13 s when hidden, and the summed
	/// updateTime is used as the step size.
	/// </summary>
	private void Update()
	{
		if (mainC.pouse)
		{
			return;
		}

		updateTime += Time.deltaTime;

		float updTime = 0.13f;
		if (spriteROn)
		{
			updTime = 0.03f;
		}

		if (updateTime > updTime)
		{
			// A dead unit waits in the air until FixedUpdate lands it. After that the clamp keeps
			// resetting y to the floor, so the sink depth is deadTime × 10.5. Example at deadTime
			// 0.3: y is 3.15 below the floor, the colour is 0.5 and scale y is about 0.786.
			// Deletion comes at 0.7 s.
			if (dead)
			{
				Vector3 pos = base.transform.position;
				if (pos.y < currentFloorPos.y)
				{
					pos.y = currentFloorPos.y;
				}
				if (pos.y == currentFloorPos.y)
				{
					deadTime += updateTime;
					pos.y -= deadTime * 10.5f;
					base.transform.position = pos;

					deadColorUpdTime += updateTime;
					if (deadColorUpdTime > 0.08f)
					{
						deadColorUpdTime = 0;

						var sp = spriteRenderer;
						var spColor = sp.color;
						spColor.r = spColor.g = spColor.b = 1f - deadTime / 0.6f;
						sp.color = spColor;
                    }

					Vector3 localScale = base.transform.localScale;
					localScale.y = 1f - deadTime / 1.4f;
					base.transform.localScale = localScale;

					if (deadTime >= 0.5f + 0.2f)
					{
						deleteObj();
					}
				}
			}
			else if (kaidan)
			{
				// Climbs at 0.6 × item6KaitanSpeed on active floors and at full speed on inactive
				// ones. Passing the next floor snaps the unit 2 above it.
				Vector3 pos = transform.position;
				if (!notActiveFloor)
				{
					pos.y += speed * updateTime * 0.6f * item6KaitanSpeed;
				}
				else
				{
					pos.y += speed * updateTime;
				}
				transform.position = pos;

				if (nextFloor.transform.position.y < pos.y)
				{
					pos.y = nextFloor.transform.position.y + 2f;
					transform.position = pos;

					kaidanOff_nextKaidan();
				}
			}
			else if (jmpTime == 0)
			{
				// Walking is skipped while VecD.x is nonzero. Example of reaching the edge: muki
				// -1 at x -130 gives 129 × -1 - (-1) = -128, and the climb starts.
				Vector3 vector = base.transform.position;
				if (VecD.x == 0)
				{
				    vector.x += muki * speed * updateTime;
				}

				if (129f < vector.x && muki == 1 || -129f > vector.x && muki == -1)
				{
					vector.x = 129;
					vector.x *= muki;
					vector.x -= muki * 1f;
					kaidanOn();
				}

                base.transform.position = vector;
			}
			else if (notActiveFloor)
			{
				// On inactive floors the unit keeps walking while falling.
				Vector3 pos = base.transform.position;
				pos.x += muki * speed * updateTime;

				if (129f < pos.x && muki == 1 || -129f > pos.x && muki == -1)
				{
					pos.x = 129;
					pos.x *= muki;
					pos.x -= muki * 1f;
					kaidanOn();
				}

				base.transform.position = pos;
			}

			if (spriteROn && skillDoping)
			{
				skillDopingTime += updateTime;
				if (skillDopingTime > 0.3f)
				{
					skillDopingTime = 0;

					if (skillDopingMode == 0)
					{
						Color color = spriteRenderer.color;
						color.r = 0.9f;
						spriteRenderer.color = color;
						skillDopingMode = 1;
					}
					else
					{
						Color color = spriteRenderer.color;
						color.r = 0.7f;
						spriteRenderer.color = color;
						skillDopingMode = 0;
					}
                }
            }

			bool isOutOfScreen = this.isOutOfScreen();
			// Writes the renderer only when visibility changes.
			if (spriteROn && isOutOfScreen || !spriteROn && !isOutOfScreen)
			{
				spriteROn = spriteRenderer.enabled = !isOutOfScreen;
			}

			animeUpd(updateTime);

			parentTiem += updateTime;
			if (parentTiem > 2)
			{
				if (base.transform.position != parentPos)
				{
					parentPos = base.transform.position;
				}
				else
				{
					dead = true;
					circleCollider2D.enabled = false;
					deleteObj();
				}
				parentTiem = 0;
			}

			updateTime = 0;
		}
	}

	/// <summary>
	/// Gravity: jmpTime grows 0.1 per step and the drop is 1.15 × 9.81 × jmpTime + 0.001, so the
	/// third step drops about 3.386. Landing snaps to the floor, clears knockback and restores the
	/// collider when speed is above 160.
	/// </summary>
	private void FixedUpdate()
	{
		if (kaidan || mainC.pouse)
		{
			return;
		}
		
		Vector3 position = base.transform.position;
		if (currentFloorPos.y < position.y)
		{
			jmpTime += 0.1f;
			position.y -= 1.15f * jmpTime * 9.81f + 0.001f;
			if (currentFloorPos.y > position.y)
			{
				if (dead == false)
				{
					animeLeft();
				}
				position.y = currentFloorPos.y;
				VecD.y = VecD.x = jmpTime = 0;
				if (speed > 160f)
				{
					circleCollider2D.enabled = true;
				}
			}
			base.transform.position = position;
		}

		// The landed or fallen position carries into the knockback step below.
		if ((VecD.x == 0 & VecD.y == 0))
		{
			return;
		}
		// Knockback moves 0.043 of VecD per step, with x clamped to ±132. Each part then shrinks
		// by × 0.965 and 0.01 toward zero. Example: 100 becomes 96.49.
		position.x += VecD.x * 0.043f;
		position.y += VecD.y * 0.043f;
		if (position.x < -132)
		{
			position.x = -132;
		}
		else if (position.x > 132)
		{
			position.x = 132;
		}
		base.transform.position = position;

		if (VecD.x > 0)
		{
			VecD.x *= 0.965f;
			VecD.x -= 0.01f;
			if (VecD.x <= 0)
			{
				VecD.x = 0;
			}
		}
		else if (VecD.x < 0)
		{
			VecD.x *= 0.965f;
			VecD.x += 0.01f;
			if (VecD.x >= 0)
			{
				VecD.x = 0;
			}
		}
		if (VecD.y > 0)
		{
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

	/// <summary>
	/// Only objects named "enemy" count, and their Enemy component is cached per object.
	/// Enemy.DamageOn is told whether the enemy's atk would drop this hp to zero or below. A true
	/// result sends the hit to DamageEnemyDead; otherwise it goes to DamageOn.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D col)
	{
		if (kaidan)
		{
			return;
		}
		if (dead == true)
		{
			return;
		}
		GameObject gameObject = col.gameObject;

		if (gameObject.name == "enemy")
		{
			if (gameObject != currentEnemey)
			{
				currentEnemey = gameObject;
				currentEnemeyC = currentEnemey.GetComponent<Enemy>();
			}
			double enemyAtk = currentEnemeyC.atk;
			bool kill = currentEnemeyC.DamageOn(atk, muki, hp - enemyAtk <= 0);
			if (!kill)
			{
				DamageOn(enemyAtk);
				return;
			}
			DamageEnemyDead(enemyAtk, currentEnemeyC.floorBoss);
		}
	}
}
