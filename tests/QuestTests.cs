using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

public class QuestTests
{
	[Fact]
	public void AQuestStartsCountsAndPaysWhenItsTimeIsUp()
	{
		// With the adventurer's map (item 39) held, the rebirth's guild brings the first quest.
		string save = Play.RebirthSave(39);
		Host h = Play.Start(save);
		Play.Rebirth(h);
		h.Do("run 6");
		var w = h.Scene.Get<WindowUIMana>();
		Assert.True(w.kuesutoStartWindow.activeInHierarchy);
		Assert.StartsWith("クエストが発生しました\n10分後", w.kuesutoStartSetumei.text);
		h.Do("press WindowUIMana.kuesutoStartWindowClose");
		Assert.DoesNotContain("kuesutoStartSetumei", h.Do("screen"));
		h.Do("press KuesutoMana.openKuestWindow");
		h.Do("run 1");
		string screen = h.Do("screen");
		// Ten minutes, on this machine's clock.
		Assert.Matches("KuestWindow/numTimeText: (10:0|9:5[0-9])\n", screen);
		Assert.Contains("KuestWindow/kuestHousyuBlock(Clone)/Kai: ", screen);
		h.Do("press KuesutoMana.closeKuestWindow");
		Assert.DoesNotContain("KuestWindow/", h.Do("screen"));
		h.Do("run 4");
		h.Do("quit");

		// Eleven minutes later, the tower climbed to floor 30, it is over: the next start (online,
		// the end coming before the ads have started) pays it and shows its end window.
		string file = Path.Combine(save, "kuesutoOn");
		double[] q = JsonSerializer.Deserialize<double[]>(File.ReadAllText(file));
		q[4] -= 660; q[5] -= 660;
		File.WriteAllText(file, JsonSerializer.Serialize(q));
		Application.persistentDataPath = save;
		int[] floors = ES2.LoadArray<int>("bestFloor");
		floors[0] = 30;
		ES2.Save(floors, "bestFloor");
		h = Play.Start(save);
		Assert.DoesNotContain("kuestHousyuBlock", h.Do("screen"));
		w = h.Scene.Get<WindowUIMana>();
		Assert.True(w.kuesutoStartWindow.activeInHierarchy);
		Assert.StartsWith("クエストが終了しました", w.kuesutoStartSetumei.text);
		int crystals = h.Scene.Get<MyManager>().getBfo25(4);
		int pending = h.Scene.Get<MainParameMana>().getNotGetItemTimes();
		Assert.True(crystals > 0 || pending > 0, w.kuesutoStartSetumei.text);
	}
}
