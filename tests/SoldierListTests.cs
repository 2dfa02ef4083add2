/*
 * Drives the soldier list through clicks on a save holding 1000 coins. It buys a level for rows 0
 * and 1, checks that row 2's level stays at 0 and the coins stay unchanged, then switches rows off
 * and on and counts the soldiers spawned over 10 s of play.
 */
using UnityEngine;
using Xunit;

public class SoldierListTests
{
	const string Rows = "game/UI/mainList/soldierList/mask/contentView/row(Clone)";

	/// <summary>
	/// Counts the children of myObj whose My component has a non-negative myID, so every child must
	/// carry a My component.
	/// </summary>
	static int CountSoldiers()
	{
		int n = 0;
		foreach (Transform t in GameObject.Find("myObj").transform) if (t.GetComponent<My>().myID >= 0) n++;
		return n;
	}

	[Fact]
	public void CoinsBuySoldierLevelsUnaffordableOnesAreRefusedAndOffStopsSpawning()
	{
		Host h = Play.Start(Play.Save(1, coin: 1000));
		h.Do("press MainGameUI.onClickSoldierButton");
		h.Do("click " + Rows + "[0]/buttonCLVUP");
		Assert.Equal(1, h.Scene.Get<ParameMane>().lvMy[0]);
		// Row 0's first level is expected to cost exactly 15 coins, leaving 985.
		Assert.Equal(1000 - 15, h.Scene.Get<MainParameMana>().coin);
		Assert.Contains(Rows + "/textLV: 1", h.Do("screen"));
		h.Do("click " + Rows + "[1]/buttonCLVUP");
		Assert.Equal(1, h.Scene.Get<ParameMane>().lvMy[1]);
		// Snapshot taken after both purchases; the refused click on row 2 must leave it unchanged.
		double coins = h.Scene.Get<MainParameMana>().coin;
		h.Do("click " + Rows + "[2]/buttonCLVUP");
		Assert.Equal(0, h.Scene.Get<ParameMane>().lvMy[2]);
		Assert.Equal(coins, h.Scene.Get<MainParameMana>().coin);

		// Both types off: no soldier comes; on again, they do.
		h.Do("click " + Rows + "[0]/buttonCOnOff");
		h.Do("click " + Rows + "[1]/buttonCOnOff");
		Assert.NotEqual(0, h.Scene.Get<MyManager>().getMyOnOff(0));
		h.Do("run 10");
		Assert.Equal(0, CountSoldiers());
		// Re-enabling only row 0 is enough for soldiers to appear within 10 s.
		h.Do("click " + Rows + "[0]/buttonCOnOff");
		h.Do("run 10");
		Assert.True(CountSoldiers() > 0);
	}
}
