using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class StartTests
{
	[Fact]
	public void BootShowsTheHudBuildsTheTowerAndAppliesTheServerInfo()
	{
		var server = Play.Server;
		server.Info["tpb1"] = "0"; server.Info["tpb2"] = "0"; server.Info["tpb3"] = "10"; server.Info["chKak"] = "1";
		try
		{
			Host h = Play.Start();
			string screen = h.Do("screen");
			// The ads start on the server's info and the device's report; the banner is picked 5 s
			// later.
			h.Do("run 6");
			Assert.Contains("MainGameUI/Coin: 0", screen);
			Assert.Contains("MainGameUI/BestFloor: 1", screen);
			Assert.Contains("game/UI/labels/label: クエスト", screen);
			Assert.True(GameObject.Find("floorObj").transform.childCount > 0);
			Assert.True(GameObject.Find("enemyObj").transform.childCount > 0);
			// The loader is gone, the camera runs, the ads are on.
			Assert.Null(GameObject.Find("Loader"));
			Assert.True(h.Scene.Get<GameCamera>().enabled);
			Assert.True(h.Scene.Ads.activeInHierarchy);
			// Info.php's weights picked the Nend banner; chKak reached the store.
			Assert.True(h.Scene.Get<AdsMana>().nendBaner.activeSelf);
			Assert.True(h.Scene.Get<AdsMana>().appbankaner == null);
			Assert.Equal(1, h.Scene.Get<StoreAndroidFunc>().checkServer);
			Assert.Equal(0, Engine.Errors);
		}
		finally
		{
			server.Info["tpb1"] = server.Info["tpb2"] = server.Info["tpb3"] = "10"; server.Info["chKak"] = "0";
		}
	}
}
