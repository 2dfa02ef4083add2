/*
 * Shows a number as a row of sprite glyphs that pops in, floats upward and then hides itself.
 * SetCount lays out one child glyph per entry of L.TaniA's result and re-enables the component.
 * Update then advances the animation in steps of at least 0.05 s until time runs out. At that
 * point it deactivates the glyphs, clears on and disables itself, so callers poll on to find a
 * free instance.
 */
using UnityEngine;

public class DamegeText : MonoBehaviour {
	
	public GameObject PNum1_19;
	/// <summary>
	/// Ten glyph objects built once in Awake; a count only uses the first len of them.
	/// </summary>
	GameObject[] num19 =new GameObject[10];
	
	public float baisoku=1;
	public bool on;
	float updTime=0;
	float time=0;
	int uptTimes=0;
	float tx=0;
	float tl=0;
	int len=0;
	
	void Awake () {
		
		for(int i=0;i<10;i++){
			GameObject num =Instantiate(PNum1_19, Vector3.zero, Quaternion.identity) as GameObject ;
			
			num.transform.parent=transform;
			
			num19[i]=num;
		}
		
	}
	
	
	void Update () {

		updTime+=Time.deltaTime;
	
		if(updTime>0.05){
			
			time+=updTime*baisoku;
			
			// Ends once 9.5*time³ reaches 1, at time ≈ 0.47; with baisoku 0.55 that takes about
			// 0.86 s of real time.
			if(1f-(9.5f*time*time*time)<=0){
				foreach(GameObject num in num19){
					// Glyphs are activated from index 0 upward, so the first inactive one ends the
					// run.
					if (!num.activeInHierarchy){
						break;
					}
					num.SetActive(false);
				}
				
				on=false;
				enabled=false;
				
				return;
			}
			
			Vector3 p=transform.position;
			
			// Scale steps down 1.4 (set in SetCount), 1.25, 1.1, 1 over the first three steps,
			// with a ±2 sideways jolt on the first two.
			if(uptTimes<=2){
				if(uptTimes==1){
					p.x=tx+Random.Range(-2f,2f);
					Vector3 s=transform.localScale;
					s.x=s.y=1f*1.1f;
					transform.localScale=s;
				}else if(uptTimes==2){
					transform.localScale=Vector3.one;
				}else{
					p.x=tx+Random.Range(-2f,2f);
					Vector3 s=transform.localScale;
					s.x=s.y=1f*1.25f;
					transform.localScale=s;
				}
				uptTimes++;	
			}
			
			
			p.y+=10.5f*updTime;
			transform.position=p;
			
			// The last glyph sits at root height; each earlier one started sa lower per position
			// and climbs at (len-i)*5 per second until level, never above.
			for(int i=0;i<len-1;i++){
				if(num19[i]!=null){
					Vector3 num19P=num19[i].transform.position-transform.position;
							
					if(num19P.y<0){
						num19P.y+=(len-i)*updTime*5;
					}else if(num19P.y>0){
						num19P.y=0;
					}
						
						
					num19[i].transform.position=num19P+transform.position;
				}
			}
			
			
			
			updTime=0;
			
		}
		
	}

	public void SetCount(double t, Sprite[] num, Color c, int fontNum=0, float baisoku=1) {
		
		transform.localScale=Vector3.one;
		
		Vector3 p=transform.position;
		this.baisoku=baisoku;
		updTime =0;
		int[] rts = L.TaniA(t);
		len=rts.Length;
		p.x-=5*len;
		transform.position=p;
		tx=p.x;
		float sa= 3.5f - (len*0.3f);
		
		if(len>2){
			p.y-=(len*(sa));
		}
		
		p.x+=12f*len;
		// x shrinks by each glyph's width before placing it, so index 0 ends up rightmost.
		for(int i=0;i<len;i++){
			int s=rts[i];
			
			// Clamped to 39, the last index of the 40-sprite tables Effect passes in.
			if(s>39){s=39;}
			
			if(fontNum==0){
				
				if(s==1){
					p.x-=7.5f;
				}else if(s<10){
					p.x-=9.5f;
				}else if(s<14){
					p.x-=11f;
				}else{
					p.x-=8.5f;	
				}
				
				
			}else{
				
				if(s==1){
					p.x-=10.5f;
				}else if(s<10){
					p.x-=12.5f;
				}else if(s<14){
					p.x-=13f;
				}else{
					p.x-=11f;	
				}
				
			}
			
			
			
			
			
			if(len>2){
				p.y+=(sa);
			}
			
			
			num19[i].SetActive(true);
			
			
			num19[i].transform.position = p;
			SpriteRenderer n=num19[i].GetComponent<SpriteRenderer>();
			
			if(s<0){
				s=0;
			}
			n.sprite=num[s];
			n.color=c;
		}
		
		Vector3 size=transform.localScale;
		tl=size.x;
		size.x=size.y=tl*1.4f;
		transform.localScale=size;
		updTime = 0;
		time=0;
		uptTimes=0;
		enabled=true;
		on=true;
	}
}
