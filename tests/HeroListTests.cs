using System.Linq;
using UnityEngine;
using Xunit;

public class HeroListTests
{
	/// <summary>The hero list's row that shows the entry of that name, scrolling down to it.</summary>
	static HeroListContent Row(Host h, string name)
	{
		h.Do("press MainGameUI.onClickHeroButton");
		for (int scroll = 0; scroll < 10; scroll++)
		{
			for (int i = 0; i < 7; i++)
			{
				var row = Host.Find("game/UI/mainList/heroList/mask/contentView/row(Clone)[" + i + "]");
				if (row.activeInHierarchy && row.GetComponent<HeroListContent>().textName.text == name) return row.GetComponent<HeroListContent>();
			}
			h.Do("hover game/UI/mainList/heroList/canvasBSEnter");
			h.Do("drag 360 100 360 350");
			h.Do("run 1");
		}
		return null;
	}

	static string PathOf(HeroListContent row)
	{
		var rows = Host.Find("game/UI/mainList/heroList/mask/contentView").transform.Cast<Transform>().ToList();
		return "game/UI/mainList/heroList/mask/contentView/row(Clone)[" + rows.IndexOf(row.transform) + "]";
	}

	[Fact]
	public void CoinsBuyASkillLevelThatTakesEffectAndShortCoinsAreRefused()
	{
		Host h = Play.Start(Play.Save(10, skills: Play.Skills((0, 1)), item: 2, coin: 5000));
		Assert.Contains("HeroTimes: 0/5", h.Do("screen"));
		HeroListContent summon = Row(h, "召喚");
		h.Do("click " + PathOf(summon) + "/buttonCLVUP");
		Assert.Equal(1, h.Scene.Get<ParameMane>().heroSkillLV[1]);
		Assert.Equal(4000, h.Scene.Get<MainParameMana>().coin);
		h.Do("run 1");
		Assert.Contains("HeroTimes: 0/7", h.Do("screen"));
		// The next level costs far more than is left.
		Assert.False(summon.buttonLVUP.interactable);
		h.Do("click " + PathOf(summon) + "/buttonCLVUP");
		Assert.Equal(1, h.Scene.Get<ParameMane>().heroSkillLV[1]);
		Assert.Equal(4000, h.Scene.Get<MainParameMana>().coin);
	}

	[Fact]
	public void RebirthRestartsAtFloorOneKeepingItems()
	{
		var skills = Enumerable.Repeat(1, 13).ToArray();
		skills[0] = 600; skills[11] = 0; skills[12] = 0;
		string save = Play.Save(600, skills: skills, item: 2, coin: 2e13);
		ES2.Save(new[] { 5, 0, 0, 0, 0, 0, 0, 0 }, "lvMy");
		Host h = Play.Start(save);
		Assert.Equal(0, h.Scene.Get<MainParameMana>().resetTimes);
		HeroListContent other = Row(h, "別世界");
		h.Do("click " + PathOf(other) + "/buttonCLVUP");
		// Yes in the confirm window.
		Assert.True(h.Scene.Get<YesNoWindow>().gameObject.activeInHierarchy);
		h.Do("press YesNoWindow.onYesFunc");
		h.Do("run 2");
		Assert.Equal(1, h.Scene.Get<MainParameMana>().resetTimes);
		Assert.Equal(1, h.Scene.Get<MyManager>().bestFloor);
		Assert.Equal(1, h.Scene.Get<ParameMane>().heroSkillLV[0]);
		Assert.Equal(0, h.Scene.Get<ParameMane>().heroSkillLV[1]);
		Assert.Equal(0, h.Scene.Get<ParameMane>().lvMy[0]);
		Assert.Equal(1, h.Scene.Get<KakeraParameMane>().getItemLv(2));
		Assert.Contains("BestFloor: 1", h.Do("screen"));
	}
}
