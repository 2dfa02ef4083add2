using System.IO;
using System.Text.Json;
using UnityEngine;
using Xunit;

public class SaveLoadTests
{
	[Fact]
	public void QuitSavesAndANewStartRestoresTheRun()
	{
		// A save past the tutorial (one rebirth): the daily bonus comes 4 s after the start.
		string save = Play.Save(1, resetTimes: 1);
		Host h = Play.Start(save);
		Play.Summon(h, 40);
		h.Do("press MainGameUI.onClickSoldierButton");
		h.Do("click game/UI/mainList/soldierList/mask/contentView/row(Clone)[0]/buttonCLVUP");
		h.Do("press MainGameUI.roguinBounasuOnButton");
		h.Do("run 1");
		h.Do("press WindowUIMana.kakutokuWindowClose");
		// Levels are written 2 s after a purchase, and a save within 3.2 s of the last is skipped.
		h.Do("run 4");
		double coins = h.Scene.Get<MainParameMana>().coin;
		int best = h.Scene.Get<MyManager>().bestFloor;
		Assert.Equal(1, h.Scene.Get<ParameMane>().lvMy[0]);
		Assert.True(best > 1);
		h.Do("quit");

		h = Play.Start(save);
		Assert.Equal(best, h.Scene.Get<MyManager>().bestFloor);
		Assert.Equal(1, h.Scene.Get<ParameMane>().lvMy[0]);
		Assert.Equal(8, h.Scene.Get<MyManager>().getBfo25(4));
		Assert.True(h.Scene.Get<MainParameMana>().coin >= coins);
		Assert.Contains("BestFloor: " + best, h.Do("screen"));
	}

	[Fact]
	public void TimeAwayPaysCoinsAndRecoversSkills()
	{
		string save = Play.NewSave();
		Host h = Play.Start(save);
		h.Do("quit");
		// Five hours away, with a skill that had ten minutes of recovery left.
		string pto = Path.Combine(save, "pto");
		double[] slots = JsonSerializer.Deserialize<double[]>(File.ReadAllText(pto));
		slots[9] -= 5 * 3600;
		File.WriteAllText(pto, JsonSerializer.Serialize(slots));
		Application.persistentDataPath = save;
		ES2.Save(new double[] { 600, 0, 0, 0 }, "zsKaihuku");

		h = Play.Start(save);
		Assert.Equal(0, h.Scene.Get<ZikkouSkillManager>().useSkillTimes());
		Assert.True(h.Scene.Get<YesWindow>().gameObject.activeInHierarchy);
		double expected = System.Math.Floor(h.Scene.Get<EnemyFloorManager>().getCoin(h.Scene.Get<MyManager>().bestFloor, 0, false, false, false) * 6.0 * (0.08 + 5));
		double coins = h.Scene.Get<MainParameMana>().coin;
		h.Do("press WindowUIMana.kakutokuWindowClose");
		Assert.InRange(h.Scene.Get<MainParameMana>().coin - coins, expected - 1, expected + 1);
	}
}
