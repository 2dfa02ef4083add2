using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SkillTests
{
	static bool Doping(Host h)
	{
		return (bool)typeof(MyManager).GetField("skillDoping", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(h.Scene.Get<MyManager>());
	}

	/// <summary>Whether each unit in play moves at the speed its floor and doping give now.</summary>
	static void SpeedsAreCurrent()
	{
		MethodInfo setSpeed = typeof(My).GetMethod("setSpeed", BindingFlags.NonPublic | BindingFlags.Instance);
		var units = UnityStandIn.Engine.Components().OfType<My>().Where(m => m.on).ToList();
		Assert.NotEmpty(units);
		foreach (My my in units)
		{
			float speed = my.speed;
			setSpeed.Invoke(my, null);
			Assert.Equal(speed, my.speed);
		}
	}

	[Fact]
	public void DopingRunsForItsTimeThenRecoversAndTheShopRecoversIt()
	{
		// Heroes at level 3: some fall while doped, some are still climbing when it ends.
		Host h = Play.Start(Play.Save(30, 10, Play.Skills((0, 3), (6, 1))));
		var skill = h.Scene.Get<ZikkouSkillManager>();
		Assert.True(skill.skillButton[0].activeSelf);
		Assert.False(skill.skillButton[1].activeSelf);
		Play.Summon(h, 5);
		h.Do("press ZikkouSkillManager.onClickSkillButton 0");
		Assert.True(Doping(h));
		h.Do("run 29.5");
		while (Doping(h)) h.Do("run 0.1");
		// The units slow down as the doping ends, and those summoned after it, in the places of the
		// fallen, are not doped.
		SpeedsAreCurrent();
		Play.Summon(h, 5);
		SpeedsAreCurrent();
		Assert.False(Doping(h));
		Assert.Equal(1, skill.useSkillTimes());
		// A recovering skill cannot be pressed.
		h.Do("press ZikkouSkillManager.onClickSkillButton 0");
		Assert.False(Doping(h));

		// The shop's skill recovery costs 4 crystals a recovering skill.
		h.Do("press MainGameUI.onClickShopButton");
		h.Do("click game/UI/mainList/shopList/mask/contentView/row(Clone)[2]/buttonCLVUP");
		Assert.Equal(0, skill.useSkillTimes());
		Assert.Equal(6, h.Scene.Get<MyManager>().getBfo25(4));
		h.Do("press ZikkouSkillManager.onClickSkillButton 0");
		Assert.True(Doping(h));
	}

	[Fact]
	public void TheUltimateSummonSummonsAtItsRateWhileTheScreenIsHeld()
	{
		// Skill 9 at level 1: ten summons a second.
		Host h = Play.Start(Play.Save(30, skills: Play.Skills((0, 30), (9, 1))));
		var heroes = h.Scene.Get<MyManager>();
		h.Do("press ZikkouSkillManager.onClickSkillButton 3");
		int before = heroes.heroMakeSum;
		h.Do("drag 360 620 360 620 2");
		Assert.InRange(heroes.heroMakeSum - before, 18, 21);
	}
}
