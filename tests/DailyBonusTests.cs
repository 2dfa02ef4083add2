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

	[Fact]
	public void ANewDayGrantsCrystalsTheSameDayAndOfflineAreRefused()
	{
		Host h = Play.Start();
		Assert.Contains(" クリスタルx8 を獲得しました！", Claim(h));
		Assert.Equal(8, Crystals(h));

		Assert.Contains("今日のデイリーボーナスは受け取り済みです", Claim(h));
		Assert.Equal(8, Crystals(h));

		Play.Server.ClockOffset = 86400;
		try
		{
			// The claim counter starts once the first claim is recorded, so the second pays 8 too.
			Assert.Contains(" クリスタルx8 を獲得しました！", Claim(h));
			Assert.Equal(16, Crystals(h));
		}
		finally { Play.Server.ClockOffset = 0; }

		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.Contains("インターネットに接続すると", Claim(h));
		Assert.Equal(16, Crystals(h));
	}
}
