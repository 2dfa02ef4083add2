/*
 * Sets notice keys in the server's info and starts the game twice, seeing the notice once and then
 * not. It then adds a past update time and a high required version and checks that the update
 * window opens the store and stays open. The finally block removes every key set, so later tests
 * in the same process see no notice.
 */
using System;
using UnityEngine;
using Xunit;

public class NoticeTests
{
	[Fact]
	public void ANoticeIsShownAtMostItsCountAndAForcedUpdateOpensTheStore()
	{
		var server = Play.Server;
		server.Info["massage"] = "Hello from the tower"; server.Info["massageButton"] = "1";
		// A display count of 1 is why the second start shows no window.
		server.Info["messageID"] = "3"; server.Info["messageHyouziTImes"] = "1";
		try
		{
			string save = Play.NewSave();
			Host h = Play.Start(save);
			var window = h.Scene.Get<MassageWindow>();
			Assert.True(window.gameObject.activeInHierarchy);
			Assert.Equal("Hello from the tower", window.setumeiText.text);
			Assert.Equal("閉じる", window.yesText.text);
			h.Do("press WindowUIMana.messegeWindowClose");
			Assert.False(window.gameObject.activeInHierarchy);
			h.Do("quit");

			h = Play.Start(save);
			Assert.False(h.Scene.Get<MassageWindow>().gameObject.activeInHierarchy);
			h.Do("quit");

			// A newer required version past its date replaces the notice with the update window.
			server.Info["kupdtime"] = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 60).ToString();
			// 999 is above the game's own version, which OptionsTests reads as Ver 1.4.6.
			server.Info["kupdvar"] = "999";
			h = Play.Start(save);
			window = h.Scene.Get<MassageWindow>();
			Assert.True(window.gameObject.activeInHierarchy);
			Assert.Equal("新しいバージョンがあります。アプデしてください。", window.setumeiText.text);
			h.Do("press WindowUIMana.messegeWindowClose");
			Assert.Equal("https://play.google.com/store/apps/details?id=com.example.Tower", Application.openedURL);
			// The window stays: the game waits for the update.
			Assert.True(window.gameObject.activeInHierarchy);
		}
		finally
		{
			foreach (string k in new[] { "massage", "massageButton", "messageID", "messageHyouziTImes", "kupdtime", "kupdvar" }) server.Info.Remove(k);
		}
	}
}
