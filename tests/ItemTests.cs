using UnityEngine;
using Xunit;

public class ItemTests
{
	[Fact]
	public void TheDropEnemysChestGivesAnItemThatTheItemListShows()
	{
		// Fame (skill 10) adds a share of the allies' attack to the hero's.
		string save = Play.Save(50, skills: Play.Skills((0, 200), (1, 5), (10, 1)));
		ES2.Save(new[] { 5, 0, 0, 0, 0, 0, 0, 0 }, "lvMy");
		Host h = Play.Start(save);

		// A double tap flies the camera to the top; heroes are summoned on floor 50, whose last
		// enemy carries the first drop.
		h.Do("tap 360 1000"); h.Do("run 0.1"); h.Do("tap 360 1000"); h.Do("run 3");
		Assert.Equal(50 * 128, h.Scene.Get<Camera>().transform.position.y);
		for (int i = 0; i < 20; i++) { h.Do("tap 360 540"); h.Do("run 0.5"); }
		h.Do("run 10");
		Assert.Equal(1, h.Scene.Get<MainParameMana>().getNotGetItemTimes());

		h.Do("press MainGameUI.takarabakoOnButton");
		string screen = h.Do("screen");
		Assert.Contains("takarabakoWindow/Window1/Name: 勇者の剣 1LV", screen);
		Assert.Equal(1, h.Scene.Get<KakeraParameMane>().getItemLv(2));
		h.Do("press WindowUIMana.onTakarabakoWindowCloseButton");
		h.Do("press MainGameUI.onClickTounokakeraButton");
		Assert.Contains("kakeraList/mask/contentView/row(Clone)/textName: 勇者の剣 1LV", h.Do("screen"));

		// The sword raises the allies' attack, and so the hero's fame share, as a new start computes it.
		double atk = h.Scene.Get<ParameMane>().getHeroLvUpStat().atk;
		h.Do("run 3");
		h.Do("quit");
		h = Play.Start(save);
		Assert.Equal(h.Scene.Get<ParameMane>().getHeroLvUpStat().atk, atk);
	}
}
