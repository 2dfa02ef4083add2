using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

/// <summary>Starts the game through the start (host/) on a new save, against the server stand-in run in this process.</summary>
static class Play
{
	static GameServer server;
	public static string Url, ServerData;

	public static GameServer Server
	{
		get
		{
			if (server == null)
			{
				var l = new TcpListener(IPAddress.Loopback, 0);
				l.Start();
				int port = ((IPEndPoint)l.LocalEndpoint).Port;
				l.Stop();
				ServerData = Path.Combine(Path.GetTempPath(), "server-" + port);
				server = new GameServer(port, ServerData);
				server.Start();
				Url = "http://127.0.0.1:" + port;
			}
			return server;
		}
	}

	public static string NewSave() { return Path.Combine(Path.GetTempPath(), "save-" + System.Guid.NewGuid()); }

	/// <summary>
	/// A save a player could have: the best floor and crystals (MyManager's bfo25), and if given the
	/// hero skill levels, one item held at level 1, the coins and the rebirths.
	/// Application.persistentDataPath is left on it, so a test can write more.
	/// </summary>
	public static string Save(int bestFloor, int crystals = 0, int[] skills = null, int item = -1, double coin = -1, int resetTimes = 0)
	{
		string save = NewSave();
		Application.persistentDataPath = save;
		var floors = Enumerable.Repeat(-1, 25).ToArray();
		floors[0] = bestFloor; floors[4] = crystals;
		ES2.Save(floors, "bestFloor");
		if (skills != null) ES2.Save(skills, "heroSkillLV");
		if (coin >= 0) ES2.Save(coin, "coin");
		if (resetTimes > 0) ES2.Save(resetTimes, "resetTimes");
		if (item >= 0)
		{
			var items = Enumerable.Repeat(-1, 150).ToArray();
			items[0] = item;
			ES2.Save(items, "getItemID");
			var levels = new int[300];
			levels[150 + item] = 1;
			ES2.Save(levels, "itemIDLV");
		}
		return save;
	}

	public static int[] Skills(params (int id, int lv)[] levels)
	{
		var skills = new int[13];
		foreach (var l in levels) skills[l.id] = l.lv;
		return skills;
	}

	/// <summary>A start on the given save (a new one by default), online, past the boot stages.</summary>
	public static Host Start(string save = null, params string[] more)
	{
		_ = Server;
		Host h = Host.Start(new[] { "--save", save ?? NewSave(), "--server", Url, "--seed", "7" }.Concat(more).ToArray());
		h.Do("run 3");
		return h;
	}

	/// <summary>Taps the tower on floor 1 every half second.</summary>
	public static void Summon(Host h, int taps)
	{
		for (int i = 0; i < taps; i++) { h.Do("tap 360 620"); h.Do("run 0.5"); }
	}

	/// <summary>The hero list's row that shows the entry of that name, scrolling down to it.</summary>
	public static HeroListContent HeroRow(Host h, string name)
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

	public static string PathOf(HeroListContent row)
	{
		var rows = Host.Find("game/UI/mainList/heroList/mask/contentView").transform.Cast<Transform>().ToList();
		return "game/UI/mainList/heroList/mask/contentView/row(Clone)[" + rows.IndexOf(row.transform) + "]";
	}

	/// <summary>A save at best floor 600 that can buy the rebirth (別世界), holding the item given.</summary>
	public static string RebirthSave(int item)
	{
		var skills = Enumerable.Repeat(1, 13).ToArray();
		skills[0] = 600; skills[11] = 0; skills[12] = 0;
		string save = Save(600, skills: skills, item: item, coin: 2e13);
		ES2.Save(new[] { 5, 0, 0, 0, 0, 0, 0, 0 }, "lvMy");
		return save;
	}

	/// <summary>The rebirth: 別世界 in the hero list, then Yes in the confirm window.</summary>
	public static void Rebirth(Host h)
	{
		h.Do("click " + PathOf(HeroRow(h, "別世界")) + "/buttonCLVUP");
		Xunit.Assert.True(h.Scene.Get<YesNoWindow>().gameObject.activeInHierarchy);
		h.Do("press YesNoWindow.onYesFunc");
	}
}
