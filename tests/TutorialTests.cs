/*
 * Walks the tutorial from its welcome hint through the hero and soldier hints up to floor 5. Along
 * the way it checks that a locked button and a method no button names are refused. At the end it
 * checks that TutorialManager is gone, both bottom buttons are interactable, and
 * roguinBounasButtonC is shown.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
	[Fact]
	public void HintsComeInTurnAndTheEndUnlocksTheButtonsAndTheDailyBonus()
	{
		Host h = Play.Start();
		var ui = h.Scene.Get<MainGameUI>();
		Assert.Contains("TutorialManager/objText:  勇者の塔 へようこそ！", h.Do("screen"));
		// The shop stays locked until floor 5, and no method that no button names is pressed.
		Assert.StartsWith("locked", h.Do("press MainGameUI.onClickShopButton"));
		Assert.False(ui.shopList.activeInHierarchy);
		Assert.StartsWith("no button", h.Do("press ShopParameMane.buyCrystal_Success 3"));

		Play.Summon(h, 40);
		Assert.Contains("objText: 勇者をレベルアップしよう！", h.Do("screen"));
		h.Do("press MainGameUI.onClickHeroButton");
		h.Do("click game/UI/mainList/heroList/mask/contentView/row(Clone)[0]/buttonCLVUP");
		h.Do("press MainGameUI.onClickHeroButton");
		// Summons in batches of four, at most 10 rounds, until the soldier hint shows, instead of
		// assuming a fixed count.
		for (int i = 0; i < 10 && !h.Do("screen").Contains("兵士を獲得しよう！"); i++) Play.Summon(h, 4);
		Assert.Contains("objText: 兵士を獲得しよう！", h.Do("screen"));

		h.Do("press MainGameUI.onClickSoldierButton");
		h.Do("click game/UI/mainList/soldierList/mask/contentView/row(Clone)[0]/buttonCLVUP");
		h.Do("press MainGameUI.onClickSoldierButton");
		// Loops until activeFloorMax reaches 5, capped at 20 rounds; the following run 2 comes
		// before checking that TutorialManager is gone.
		for (int i = 0; i < 20 && h.Scene.Get<EnemyFloorManager>().activeFloorMax < 5; i++) Play.Summon(h, 4);
		h.Do("run 2");
		Assert.True(h.Scene.Get<TutorialManager>() == null);
		Assert.True(ui.bottomButton3.interactable && ui.bottomButton4.interactable);
		Assert.True(ui.roguinBounasButtonC.gameObject.activeSelf);
	}
}
