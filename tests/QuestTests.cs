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
		// The adventurer's map (item 39) makes quests happen.
		string save = Play.Save(30, item: 39);
		Host h = Play.Start(save);

		h.Do("press KuesutoMana.openKuestWindow");
		h.Do("run 6");
		var w = h.Scene.Get<WindowUIMana>();
		Assert.True(w.kuesutoStartWindow.activeInHierarchy);
		Assert.StartsWith("クエストが発生しました\n10分後", w.kuesutoStartSetumei.text);
		h.Do("press WindowUIMana.kuesutoStartWindowClose");
		h.Do("run 1");
		Assert.Equal("30", h.Scene.Get<KuestWindow>().numFloorText.text);
		Assert.Equal("10:0", h.Scene.Get<KuestWindow>().numTimeText.text);
		h.Do("run 4");
		h.Do("quit");

		// Eleven minutes later the quest is over: it pays on the next start (offline here; online,
		// the end comes before the ads have started and AdsMana.aiShow stops it).
		string file = Path.Combine(save, "kuesutoOn");
		double[] q = JsonSerializer.Deserialize<double[]>(File.ReadAllText(file));
		q[4] -= 660; q[5] -= 660;
		File.WriteAllText(file, JsonSerializer.Serialize(q));
		h = Host.Start("--save", save, "--seed", "7");
		h.Do("run 3");
		w = h.Scene.Get<WindowUIMana>();
		Assert.True(w.kuesutoStartWindow.activeInHierarchy);
		Assert.StartsWith("クエストが終了しました", w.kuesutoStartSetumei.text);
		int crystals = h.Scene.Get<MyManager>().getBfo25(4);
		int pending = h.Scene.Get<MainParameMana>().getNotGetItemTimes();
		Assert.True(crystals > 0 || pending > 0, w.kuesutoStartSetumei.text);
	}
}
