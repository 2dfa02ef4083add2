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
		string save = Play.NewSave();
		Application.persistentDataPath = save;
		var floors = new int[25];
		for (int i = 1; i < 25; i++) floors[i] = -1;
		floors[0] = 30; floors[4] = 0;
		ES2.Save(floors, "bestFloor");
		// The adventurer's map (item 39) makes quests happen.
		var items = Enumerable.Repeat(-1, 150).ToArray();
		items[0] = 39;
		ES2.Save(items, "getItemID");
		var levels = new int[300];
		levels[150 + 39] = 1;
		ES2.Save(levels, "itemIDLV");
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
