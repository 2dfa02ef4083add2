/*
 * Buys hero skill levels through the hero list and checks the rebirth. Play.HeroRow scrolls to a
 * named row and Play.PathOf turns it into a click path for its buttons. The first test pays for
 * one summon level, is refused the next and finds the seal capped at 6; the second reads the
 * private soldier counts by reflection before and after a rebirth.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class HeroListTests
{
	[Fact]
	public void CoinsBuyASkillLevelThatTakesEffectAndShortCoinsAreRefused()
	{
		Host h = Play.Start(Play.Save(10, skills: Play.Skills((0, 1)), item: 2, coin: 5000));
		Assert.Contains("HeroTimes: 0/5", h.Do("screen"));
		HeroListContent summon = Play.HeroRow(h, "召喚");
		h.Do("click " + Play.PathOf(summon) + "/buttonCLVUP");
		Assert.Equal(1, h.Scene.Get<ParameMane>().heroSkillLV[1]);
		// 5000 coins less the level's price leaves 4000, so summon level 1 costs 1000.
		Assert.Equal(4000, h.Scene.Get<MainParameMana>().coin);
		h.Do("run 1");
		// After summon level 1 the figure after the slash rises from 5 to 7.
		Assert.Contains("HeroTimes: 0/7", h.Do("screen"));
		// The next level costs far more than is left.
		Assert.False(summon.buttonLVUP.interactable);
		h.Do("click " + Play.PathOf(summon) + "/buttonCLVUP");
		Assert.Equal(1, h.Scene.Get<ParameMane>().heroSkillLV[1]);
		Assert.Equal(4000, h.Scene.Get<MainParameMana>().coin);

		// The seal (skill 2) stops at its maximum level, 6: x10 from 5 buys one, then x1 none.
		h = Play.Start(Play.Save(68, skills: Play.Skills((0, 30), (1, 5), (2, 5)), coin: 1e15));
		HeroListContent seal = Play.HeroRow(h, "モンスター封印");
		h.Do("click " + Play.PathOf(seal) + "/buttonCLVUP10");
		Assert.Equal(6, h.Scene.Get<ParameMane>().heroSkillLV[2]);
		h.Do("run 1");
		// At seal level 6 the HuinTimes text reads 60.
		Assert.Equal("60", h.Scene.Get<MainGameUI>().HuinTimes.text);
		Assert.Equal("LV 6", seal.textLV.text);
		double coins = h.Scene.Get<MainParameMana>().coin;
		h.Do("click " + Play.PathOf(seal) + "/buttonCLVUP");
		Assert.Equal(6, h.Scene.Get<ParameMane>().heroSkillLV[2]);
		Assert.Equal(coins, h.Scene.Get<MainParameMana>().coin);
	}

	[Fact]
	public void RebirthRestartsAtFloorOneKeepingItems()
	{
		Host h = Play.Start(Play.RebirthSave(2));
		Assert.Equal(0, h.Scene.Get<MainParameMana>().resetTimes);
		// The soldiers in play when it comes go, and so does their count against each type's cap.
		var soldiers = typeof(MyManager).GetField("myTimes", BindingFlags.NonPublic | BindingFlags.Instance);
		h.Do("run 10");
		// Some soldiers of type 0 must be out first, or the zeroes checked below would prove
		// nothing.
		Assert.NotEqual(0, ((int[])soldiers.GetValue(h.Scene.Get<MyManager>()))[0]);
		Play.Rebirth(h);
		h.Do("run 2");
		Assert.All((int[])soldiers.GetValue(h.Scene.Get<MyManager>()), n => Assert.Equal(0, n));
		Assert.Equal(1, h.Scene.Get<MainParameMana>().resetTimes);
		Assert.Equal(1, h.Scene.Get<MyManager>().bestFloor);
		// The save had skill 0 at 600, skill 1 at 1 and soldier level 0 at 5: the rebirth gives 1,
		// 0 and 0, while item 2 stays at level 1.
		Assert.Equal(1, h.Scene.Get<ParameMane>().heroSkillLV[0]);
		Assert.Equal(0, h.Scene.Get<ParameMane>().heroSkillLV[1]);
		Assert.Equal(0, h.Scene.Get<ParameMane>().lvMy[0]);
		Assert.Equal(1, h.Scene.Get<KakeraParameMane>().getItemLv(2));
		Assert.Contains("BestFloor: 1", h.Do("screen"));
	}
}
