/*
 * Covers the options window, the bug report form and the share buttons. The first test turns sound
 * effects off and checks the choice across a restart. Report fills the form and sends it; the
 * second test counts the mail requests the server received and opens the newest zip in its data
 * folder. The third reads the snsTimes file straight from the save folder as JSON.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

public class OptionsTests
{
	[Fact]
	public void OptionsShowTheIdsSwitchSoundAndShowPlayStats()
	{
		string save = Play.Save(10, item: 2);
		Host h = Play.Start(save);
		var w = h.Scene.Get<WindowUIMana>();
		h.Do("press WindowUIMana.optionStart");
		string screen = h.Do("screen");
		Assert.Contains("var_id: Ver 1.4.6", screen);
		Assert.Contains("my_id: ID ", screen);
		// The sound effects go silent.
		h.Do("press WindowUIMana.optionSE");
		// Only the effects go off; the restart below finds them still off while the BGM stays on.
		Assert.False(h.Scene.Get<SE>().sound.enabled);
		h.Do("press WindowUIMana.optionInfo");
		h.Do("run 1");
		screen = h.Do("screen");
		Assert.Contains("windowInfo/windowInfoText: 現在", screen);
		Assert.Contains("windowInfo/infoItemObjs/moto(Clone)/lv: 1LV", screen);
		// The first OK leaves the info view for the options window; the second closes the options,
		// optionBack with them.
		h.Do("press WindowUIMana.optionOK");
		Assert.True(w.windowOption.activeInHierarchy);
		h.Do("press WindowUIMana.optionOK");
		Assert.False(w.optionBack.activeInHierarchy);
		h.Do("quit");

		h = Play.Start(save);
		Assert.False(h.Scene.Get<SE>().sound.enabled);
		Assert.True(h.Scene.Get<WindowUIMana>().bgm.enabled);
	}

	/// <summary>
	/// Opens the options and the form each time, so it can be called again on one host; the
	/// one-second run lets the send finish before the caller reads the result.
	/// </summary>
	static void Report(Host h, string text)
	{
		h.Do("press WindowUIMana.optionStart");
		h.Do("press WindowUIMana.optionHoukoku");
		h.Do("type game/UI/windowHoukoku/inputField " + text);
		h.Do("press HuguaiHoukokuNet.sousin");
		h.Do("run 1");
	}

	[Fact]
	public void BugReportsSendTheTextAndTheSaveZipOnlyWhenLong()
	{
		Host h = Play.Start();
		var server = Play.Server;
		// Counted first, so a one-letter report that sends nothing shows as an unchanged count.
		int mails = server.Received.Count(r => r["endpoint"] == "sendMail.php");
		Report(h, "x");
		Assert.Equal(mails, server.Received.Count(r => r["endpoint"] == "sendMail.php"));

		Report(h, "short");
		var mail = server.Received.Last(r => r["endpoint"] == "sendMail.php");
		Assert.EndsWith("short", mail["message"]);
		// The five-letter report goes without the zip, while the longer one below carries it.
		Assert.False(mail.ContainsKey("zip1"));
		Assert.Equal("報告ありがとうございました", h.Scene.Get<HuguaiHoukokuNet>().result.text);

		Report(h, "the tower stops at floor 4");
		mail = server.Received.Last(r => r["endpoint"] == "sendMail.php");
		Assert.Equal("hoge", mail["zip1"]);
		Assert.StartsWith("勇者の塔不具合報告:A,ja", mail["subject"]);
		// The stand-in keeps the zip: the save files are in it.
		string zip = Directory.GetFiles(Play.ServerData, "*.zip").OrderBy(File.GetLastWriteTimeUtc).Last();
		using (var archive = System.IO.Compression.ZipFile.OpenRead(zip))
			Assert.Contains(archive.Entries, e => e.Name == "bestFloor");
		// Offline, the result says the send failed.
		Application.internetReachability = NetworkReachability.NotReachable;
		Report(h, "offline report");
		Assert.Equal("送信エラーです", h.Scene.Get<HuguaiHoukokuNet>().result.text);
	}

	[Fact]
	public void SharingOpensTheUrlAndCountsOnReturn()
	{
		string save = Play.NewSave();
		Host h = Play.Start(save);
		h.Do("press Sns.facebook");
		Assert.StartsWith("http://www.facebook.com/sharer.php?u=https%3A%2F%2Fapp.example%2Ftower%2Fandroid", Application.openedURL);
		h.Do("pause");
		h.Do("resume");
		// Index 1 counts the Facebook share after resume; the LINE share below adds to index 2.
		Assert.Equal(new[] { 0, 1, 0, 0 }, JsonSerializer.Deserialize<int[]>(File.ReadAllText(Path.Combine(save, "snsTimes"))));
		// LINE, shown in Japanese.
		h.Do("press Sns.line");
		Assert.StartsWith("line://msg/text/", Application.openedURL);
		h.Do("pause");
		h.Do("resume");
		Assert.Equal(new[] { 0, 1, 1, 0 }, JsonSerializer.Deserialize<int[]>(File.ReadAllText(Path.Combine(save, "snsTimes"))));

		// The Twitter app link falls back to the web page when the game is still there 3 s later.
		h.Do("press Sns.tweet");
		Assert.StartsWith("twitter://post?message=", Application.openedURL);
		// Four seconds outlast the 3 s wait, so the opened URL turns into the web intent.
		h.Do("run 4");
		Assert.StartsWith("https://twitter.com/intent/tweet?related=towerdev&text=", Application.openedURL);
	}
}
