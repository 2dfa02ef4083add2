using System.Linq;
using UnityEngine;
using Xunit;

public class TowerTests
{
	[Fact]
	public void FloorTablesCoverEveryFloorAndGrowAlongTheData()
	{
		Host h = Play.Start();
		EnemyFloorManager floors = h.Scene.Get<EnemyFloorManager>();
		Assert.Equal(2805, floors.floorMaxTimes);
		double last = 0;
		foreach (int floor in new[] { 0, 50, 500, 1299, 1300, 2000, 2804 })
		{
			double coin = floors.getCoin(floor);
			Assert.True(coin > last && !double.IsInfinity(coin), "floor " + floor + ": " + coin);
			last = coin;
		}
		// Past the last floor the last floor's coin is paid.
		Assert.Equal(floors.getCoin(2804), floors.getCoin(4000));
	}

	[Fact]
	public void TappedHeroesClimbFightAndPay()
	{
		Host h = Play.Start();
		Play.Summon(h, 40);
		string screen = h.Do("screen");
		int best = int.Parse(screen.Split('\n').First(l => l.Contains("MainGameUI/BestFloor")).Split(": ")[1]);
		Assert.True(best > 1, screen);
		Assert.True(h.Scene.Get<MainParameMana>().coin > 0, screen);
		Assert.Contains("MainGameUI/HeroTimes: ", screen);
		Assert.True(h.Scene.Get<MyManager>().heroMakeSum > 0);
	}
}
