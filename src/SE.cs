/*
 * Plays one-shot sound effects through one shared AudioSource. Start stores the instance in tes,
 * so the static ok and buy only work after Start has run.
 */
using UnityEngine;

public class SE : MonoBehaviour { 
	public AudioSource sound;
	public static SE tes;
	public AudioClip seSyoukan;
	public AudioClip seOk;
	public AudioClip seBuy;
	public AudioClip seTouZouka;
	void Start () {
		tes = this;
	}
	public void syoukan(){
		sound.PlayOneShot(seSyoukan);
	}
	public static void ok(){
		tes.sound.PlayOneShot(tes.seOk);
	}
	public static void buy(){
		tes.sound.PlayOneShot(tes.seBuy);
	}
	public void touZouka(){
		sound.PlayOneShot(seTouZouka);
	}
}
