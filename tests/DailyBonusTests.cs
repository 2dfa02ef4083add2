using UnityEngine;
using Xunit;

public class DailyBonusTests
{
	static string Claim(Host h)
	{
		h.Do("press MainGameUI.roguinBounasuOnButton");
		h.Do("run 1");
		string text = h.Scene.Get<YesWindow>().setumeiText.text;
		h.Do("press WindowUIMana.kakutokuWindowClose");
		return text;
	}

	static int Crystals(Host h) { return h.Scene.Get<MyManager>().getBfo25(4); }

	/// <summary>A start with the server's clock this many days behind this machine's; the bonus's check runs 4 s in.</summary>
	static Host Day(string save, int behind, bool online = true)
	{
		Play.Server.ClockOffset = -86400 * behind;
		Host h = Play.Start(save);
		if (!online) Application.internetReachability = NetworkReachability.NotReachable;
		h.Do("run 3");
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		return h;
	}

	[Fact]
	public void ANewDayGrantsCrystalsTheSameDayAndOfflineAreRefused()
	{
		// A save past the tutorial (one rebirth).
		string save = Play.Save(1, resetTimes: 1);
		try
		{
			Host h = Day(save, 2);
			Application.internetReachability = NetworkReachability.NotReachable;
			Assert.Contains("インターネットに接続すると", Claim(h));
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			string text = Claim(h);
			Assert.Contains(" クリスタルx8 を獲得しました！", text);
			Assert.EndsWith("クリスタルx10", text);
			Assert.Equal(8, Crystals(h));
			// Claimed: the button is gone.
			Assert.StartsWith("not shown", h.Do("press MainGameUI.roguinBounasuOnButton"));
			h.Do("quit");

			// The next day pays what the first promised.
			h = Day(save, 1);
			Assert.Contains(" クリスタルx10 を獲得しました！", Claim(h));
			Assert.Equal(18, Crystals(h));
			h.Do("quit");

			// Started offline, this machine's clock shows the button; the server says today is claimed.
			h = Day(save, 1, online: false);
			Assert.Contains("今日のデイリーボーナスは受け取り済みです", Claim(h));
			Assert.Equal(18, Crystals(h));
		}
		finally { Play.Server.ClockOffset = 0; }
	}

	[Fact]
	public void AServerWithNoClockLeavesTheBonusToThisMachinesClockAndTheClaimRefused()
	{
		string save = Play.Save(1, resetTimes: 1);
		Play.Server.NoClock = true;
		try
		{
			Host h = Day(save, 0);
			Assert.Contains("インターネットに接続すると", Claim(h));
			Assert.Equal(0, Crystals(h));
		}
		finally { Play.Server.NoClock = false; }
	}
}
