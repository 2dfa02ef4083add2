/*
 * Scrolls the camera with drags and a double tap on a save at best floor 50 and checks the height
 * survives a restart, then checks the back key in Japanese and in English.
 */
using UnityEngine;
using UnityStandIn;
using Xunit;

public class CameraTests
{
	static float CameraY(Host h) { return h.Scene.Get<Camera>().transform.position.y; }

	[Fact]
	public void DragsScrollWithinTheTowerDoubleTapFliesUpAndTheHeightIsKept()
	{
		string save = Play.Save(50);
		Host h = Play.Start(save);
		float start = CameraY(h);

		h.Do("drag 360 900 360 300");
		h.Do("run 2");
		float up = CameraY(h);
		Assert.True(up > start, start + " -> " + up);
		for (int i = 0; i < 20; i++) h.Do("drag 360 1000 360 200");
		h.Do("run 3");
		// Twenty upward drags must stop at floor 50's height, 50 * 128 = 6400.
		Assert.True(CameraY(h) <= 50 * 128, "top " + CameraY(h));
		for (int i = 0; i < 30; i++) h.Do("drag 360 200 360 1000");
		h.Do("run 3");
		Assert.True(CameraY(h) >= start, "bottom " + CameraY(h));

		// Two taps 0.1 s apart make the double tap that flies the camera to 6400.
		h.Do("tap 360 1000"); h.Do("run 0.1"); h.Do("tap 360 1000"); h.Do("run 3");
		Assert.Equal(50 * 128, CameraY(h));
		h.Do("run 4");
		h.Do("quit");
		h = Play.Start(save);
		Assert.Equal(50 * 128, CameraY(h));
	}

	[Fact]
	public void TheBackKeySavesThenShowsTheExitAdInJapaneseAndQuitsOtherwise()
	{
		string save = Play.NewSave();
		Host h = Play.Start(save);
		h.Do("run 4");
		h.Do("escape");
		Assert.Contains("allSave END", h.Log);
		Assert.Contains("[Nend] exit interstitial shown YOUR_NEND_SPOT_ID_ANDROID_FINISH", h.Log);
		Assert.False(Engine.QuitRequested);

		// The same save, restarted with the English language flag.
		h = Play.Start(save, "--lang", "en");
		h.Do("run 4");
		h.Do("escape");
		Assert.True(Engine.QuitRequested);
	}
}
