/*
 * Derives a horizontal margin from a setting rect's width, then destroys that rect.
 */
using UnityEngine;

public class ScreenGALBETIA : MonoBehaviour {


	public RectTransform ScreenSetting;
	public float marginW = 0;
	private float width = 800;

	private void Start()
	{
		ScreenSetting.gameObject.SetActive (true);


		marginW = ScreenSetting.sizeDelta.x - width;

		if(marginW < 0)
		{
			marginW = 0;

		}
		// A width of 1000 gives a margin of 100.
		marginW /= 2;

		Destroy (ScreenSetting.gameObject);


	}

}
