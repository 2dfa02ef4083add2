/*
 * Builds a save at best floor 200 with auto-seal floor 22 in bfo25 slot 6, then moves that floor
 * past both ends and checks it clamps to 15-22, is stored, sets activeFloorMin and is read back on
 * a restart.
 */
using UnityEngine;
using Xunit;

public class SealTests
{
	/// <summary>A save at best floor 200 with the seal skills learned (skill 2 at 5, skill 12 at 2: range 15-22) and 22 chosen.</summary>
	static string SealedSave()
	{
		string save = Play.Save(200, skills: Play.Skills((0, 30), (1, 5), (2, 5), (12, 2)));
		// Works because Play.Save left persistentDataPath on the new save.
		int[] floors = ES2.LoadArray<int>("bestFloor");
		floors[6] = 22;
		ES2.Save(floors, "bestFloor");
		return save;
	}

	[Fact]
	public void AutoSealFloorIsClampedStoredAppliedAndKept()
	{
		string save = SealedSave();
		Host h = Play.Start(save);
		h.Do("press MainGameUI.onClickHeroButton");
		h.Do("press WindowUIMana.onZitouHuinOption");
		var window = h.Scene.Get<AutoHuinOpWindow>();
		Assert.True(window.gameObject.activeInHierarchy);
		Assert.Equal("自動 : 15 - 22", window.rangeText.text);

		Assert.Equal("22", window.floorText.text);
		// activeFloorMin is the best floor less the seal floor: 200 - 22 = 178.
		Assert.Equal(200 - 22, h.Scene.Get<EnemyFloorManager>().activeFloorMin);

		// A step of -100 clamps to 15, so 185 floors are sealed; +1000 below clamps to 22.
		h.Do("press AutoHuinOpWindow.onClickHuinFloor -100");
		Assert.Equal("15", window.floorText.text);
		Assert.Equal(15, h.Scene.Get<MyManager>().getBfo25(6));
		Assert.Equal(200 - 15, h.Scene.Get<EnemyFloorManager>().activeFloorMin);
		Assert.Contains("HuinTimes: 185", h.Do("screen"));
		h.Do("press AutoHuinOpWindow.onClickHuinFloor 1000");
		Assert.Equal(22, h.Scene.Get<MyManager>().getBfo25(6));
		h.Do("press AutoHuinOpWindow.close");
		Assert.False(window.gameObject.activeInHierarchy);
		h.Do("quit");

		// A new start reads the choice back.
		h = Play.Start(save);
		Assert.Equal(22, h.Scene.Get<MyManager>().getBfo25(6));
		Assert.Equal(200 - 22, h.Scene.Get<EnemyFloorManager>().activeFloorMin);
	}
}
