/*
 * Switches a list row between two looks, an on colour set and an off colour set, and separately
 * turns the row's button and haniScrIm on or off. zyoutai remembers the last look applied, so
 * repeated calls do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoldierListContent_OnOff : MonoBehaviour {

	public Button 	button;
	public Image 	contentIm;
	public Image 	nameBack;
	public Image 	gauge;
	public Image 	gaugeBack;
	public Image 	onoffIm;
	public Image 	batuIm;
	public Image 	haniScrIm;

	/// <summary>
	/// -1 until the first call, so whichever of on or off runs first always applies its colours.
	/// </summary>
	private int 	zyoutai = -1;

	/// <summary>
	/// Three-argument Colors get alpha 1, so these overwrite any alpha set on the images.
	/// </summary>
	private Color contentColor =      new Color(0.407843f, 0.454902f, 0.529412f);
	private Color nameBackColor =     new Color(0.521569f, 0.643137f, 0.764706f);
	private Color gaugeColor =        new Color(0.4862745f, 0.80784315f, 1);
	private Color gaugeBackColor =    new Color(0.12549019f, 0.27058825f, 0.6901961f);

	private Color contentColor_off =  new Color(0.3f, 0.32f, 0.38f);
	private Color nameBackColor_off = new Color(0.4f, 0.44f, 0.48f);
	private Color gaugeColor_off =    new Color(0.82f, 0.48f, 0.65f);
	private Color gaugeBackColor_off =new Color(0.45f, 0.2f, 0.15f);

	public void on() {
		if(zyoutai!=1){
			zyoutai = 1;
		}else{
			return;
		}

		contentIm.color = contentColor;
		nameBack.color = nameBackColor;

		// Starting from onoffIm's own colour keeps its alpha; batuIm is then given that same alpha
		// with a dark tint.
		Color tempColor = onoffIm.color;
		tempColor.r = tempColor.g = tempColor.b = 0.8f;
		onoffIm.color = tempColor;
		tempColor.r = tempColor.g = tempColor.b = 0.1f;
		batuIm.color = tempColor;
		gauge.color = gaugeColor;
		gaugeBack.color = gaugeBackColor;
	}

	public void off() {
		if(zyoutai!=0){
			zyoutai = 0;
		}else{
			return;
		}

		contentIm.color = contentColor_off;
		nameBack.color = nameBackColor_off;

		Color tempColor = onoffIm.color;
		// off sets both images to white, clearing the dark tint on() gave batuIm.
		tempColor.b = tempColor.g = tempColor.r = 1;
		onoffIm.color = batuIm.color = tempColor;
		gauge.color = gaugeColor_off;
		gaugeBack.color = gaugeBackColor_off;
	}

	public void activeFlase() {
		haniScrIm.enabled = false;
		button.interactable = false;
	}
	public void activeTrue() {
		haniScrIm.enabled = true;
		button.interactable = true;
	}
}
