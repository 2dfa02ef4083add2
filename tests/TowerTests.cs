/*
 * Checks that the tower's coin value caps at its last floor, and that summoning heroes raises the
 * best floor, the coins and the hero count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TowerTests
{
	[Fact]
	public void TheLastFloorIsFiniteAndFloorsPastItPayItsCoin()
	{
		Host h = Play.Start();
		EnemyFloorManager floors = h.Scene.Get<EnemyFloorManager>();
		int last = floors.floorMaxTimes - 1;
		Assert.False(double.IsInfinity(floors.getCoin(last)));
		Assert.Equal(floors.getCoin(last), floors.getCoin(last + 1000));
	}

	[Fact]
	public void TappedHeroesClimbFightAndPay()
	{
		Host h = Play.Start();
		Play.Summon(h, 40);
		string screen = h.Do("screen");
		// Reads the best floor from the screen dump's "MainGameUI/BestFloor: n" line; the dump
		// doubles as the failure message.
		int best = int.Parse(screen.Split('\n').First(l => l.Contains("MainGameUI/BestFloor")).Split(": ")[1]);
		Assert.True(best > 1, screen);
		Assert.True(h.Scene.Get<MainParameMana>().coin > 0, screen);
		Assert.True(h.Scene.Get<MyManager>().heroMakeSum > 0);
	}
}
