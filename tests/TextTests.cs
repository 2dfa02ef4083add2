using UnityEngine;
using Xunit;

public class TextTests
{
	[Fact]
	public void NumbersAndTextsFollowTheCountry()
	{
		Application.systemLanguage = SystemLanguage.Japanese;
		Assert.Equal(0, L.getContry());
		Assert.Equal("9999", L.Tani(9999.7));
		Assert.Equal("1万", L.Tani(10000));
		Assert.Equal("1234万", L.Tani(12345678));
		Assert.Equal("5億", L.Tani(5e8));
		Assert.Equal("1京", L.Tani(1e16));
		Assert.Equal("1e1", L.Tani(1e20));
		Assert.Equal("12e26", L.Tani(1.2e121));
		Assert.Equal("-3万", L.Tani(-30000));
		// rightmost symbol first: 1234万 is 万, 4, 3, 2, 1
		Assert.Equal(new[] { 10, 4, 3, 2, 1 }, L.TaniA(12345678));
		Assert.Equal(new[] { 14, 1 }, L.TaniA(1e20));
		Assert.Equal("[0]分後、新ダンジョンからの報酬を受け取れます", L.g("新ダンジョンから10分後、"));
		Assert.Equal("勇者の塔", L.g("勇者の塔"));

		Application.systemLanguage = SystemLanguage.French;
		Assert.Equal(1, L.getContry());
		Assert.Equal("999", L.Tani(999));
		Assert.Equal("12K", L.Tani(12345));
		Assert.Equal("1T", L.Tani(1e12));
		Assert.Equal("1e1", L.Tani(1e15));
		Assert.Equal(new[] { 11, 3, 2, 1 }, L.TaniA(123456789));
		Assert.Equal("In [0] minutes the new dungeon's reward is yours", L.g("新ダンジョンから10分後、"));
		Assert.Equal("Buy [0] Fire Swords", L.g("ファイアソードを[0]個購"));
		Assert.Equal("勇者の塔", L.g("勇者の塔"));
		Application.systemLanguage = SystemLanguage.Japanese;
	}
}
