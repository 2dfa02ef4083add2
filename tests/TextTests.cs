/*
 * Checks that L takes its country index from Application.systemLanguage and formats numbers with
 * Tani and TaniA and text with g to match, first in Japanese (index 0), then in French (index 1).
 */
using UnityEngine;
using Xunit;

public class TextTests
{
	[Fact]
	public void NumbersAndTextsFollowTheCountry()
	{
		Application.systemLanguage = SystemLanguage.Japanese;
		Assert.Equal(0, L.getContry());
		// 9999.7 shows as 9999, so the fraction is dropped, not rounded.
		Assert.Equal("9999", L.Tani(9999.7));
		Assert.Equal("1234万", L.Tani(12345678));
		Assert.Equal("1e1", L.Tani(1e20));
		Assert.Equal("12e26", L.Tani(1.2e121));
		Assert.Equal("-3万", L.Tani(-30000));
		// rightmost symbol first: 1234万 is 万, 4, 3, 2, 1
		Assert.Equal(new[] { 10, 4, 3, 2, 1 }, L.TaniA(12345678));
		Assert.Equal("[0]分後、新ダンジョンからの報酬を受け取れます", L.g("新ダンジョンから10分後、"));

		Application.systemLanguage = SystemLanguage.French;
		Assert.Equal(1, L.getContry());
		Assert.Equal("999", L.Tani(999));
		Assert.Equal("12K", L.Tani(12345));
		Assert.Equal("1e1", L.Tani(1e15));
		Assert.Equal(new[] { 11, 3, 2, 1 }, L.TaniA(123456789));
		Assert.Equal("In [0] minutes the new dungeon's reward is yours", L.g("新ダンジョンから10分後、"));
		Application.systemLanguage = SystemLanguage.Japanese;
	}
}
