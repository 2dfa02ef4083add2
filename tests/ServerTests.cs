using System.Linq;
using UnityEngine;
using Xunit;

public class ServerTests
{
	[Fact]
	public void MidScoresAndCrystalUseReachTheServer()
	{
		string save = Play.Save(24, 15, Play.Skills((0, 100), (1, 5)));
		var server = Play.Server;
		int before = server.Received.Count;
		Host h = Play.Start(save);

		// The MID the server gives this player ID, written back once.
		double id = h.Scene.Get<MainParameMana>().getID();
		long mid = server.Mids[id.ToString()];
		Assert.Equal(mid, h.Scene.Get<MainParameMana>().getMID());
		var writes = server.Received.Skip(before).Where(r => r["endpoint"] == "PlayerMIDWrite.php").ToList();
		Assert.Single(writes);
		Assert.Equal(mid.ToString(), writes[0]["s_mid"]);

		// Climbing to floor 25 sends the player and the score.
		h.Do("tap 360 1000"); h.Do("run 0.1"); h.Do("tap 360 1000"); h.Do("run 3");
		for (int i = 0; i < 30 && h.Scene.Get<MyManager>().bestFloor < 25; i++) { h.Do("tap 360 540"); h.Do("run 1"); }
		Assert.Contains(server.Received.Skip(before).ToArray(), r => r["endpoint"] == "S1Write.php" && r["s_nowfloor"] == "25");
		Assert.Contains(server.Received.Skip(before).ToArray(), r => r["endpoint"] == "PlayerWrite.php" && r["s_id"] == id.ToString());

		// Crystals spent in the shop are reported 5 s later.
		h.Do("press MainGameUI.onClickShopButton");
		h.Do("click game/UI/mainList/shopList/mask/contentView/row(Clone)[0]/buttonCLVUP");
		h.Do("run 6");
		Assert.Contains(server.Received.Skip(before).ToArray(), r => r["endpoint"] == "CrystalInfoMID.php" && r["s_useTimes"] == "10");
	}

	[Fact]
	public void AMidRequestThatASaveLeftUnansweredIsSentAgain()
	{
		// The save holds -2 for the MID: its request had been sent and got no answer.
		string save = Play.Save(5);
		var slots = Enumerable.Repeat(-1.0, 20).ToArray();
		slots[2] = -2;
		ES2.Save(slots, "pto");
		Host h = Play.Start(save);
		h.Do("run 15");
		double id = h.Scene.Get<MainParameMana>().getID();
		Assert.Equal(Play.Server.Mids[id.ToString()], h.Scene.Get<MainParameMana>().getMID());
	}
}
