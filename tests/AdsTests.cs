/*
 * Waits until the cloud chest is on and less than 100 units above the camera, taps it, plays its
 * video and checks that closing the reward window adds one crystal (bfo25 slot 4).
 */
using UnityEngine;
using Xunit;

public class AdsTests
{
	[Fact]
	public void TheCloudChestsVideoPaysOneCrystal()
	{
		Host h = Play.Start();
		var kumo = h.Scene.Get<KumoTakarabako>();
		// On a first launch the cloud chest comes after 10 to 11 minutes.
		for (int i = 0; i < 30 && !(kumo.on && kumo.transform.position.y - h.Scene.Get<Camera>().transform.position.y < 100); i++) h.Do("run 30");
		Assert.True(kumo.on);
		Vector3 p = h.Scene.Get<Camera>().WorldToScreenPoint(kumo.transform.position);
		h.Do("tap " + p.x + " " + p.y);
		Assert.False(kumo.on);
		Assert.True(h.Scene.Get<WindowUIMana>().dougaWindow.activeInHierarchy);

		h.Do("press WindowUIMana.dougaShow");
		h.Do("run 2");
		Assert.Contains(h.Log, l => l.Contains("video") && l.Contains("played"));
		// Read before the close, so the one-crystal rise is the close's doing.
		int crystals = h.Scene.Get<MyManager>().getBfo25(4);
		h.Do("press WindowUIMana.kakutokuWindowClose");
		Assert.Equal(crystals + 1, h.Scene.Get<MyManager>().getBfo25(4));
	}
}
