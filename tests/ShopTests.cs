using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class ShopTests
{
	const string Rows = "game/UI/mainList/shopList/mask/contentView/row(Clone)";

	static Host Start(int crystals)
	{
		Host h = Play.Start(Play.Save(10, crystals));
		h.Do("press MainGameUI.onClickShopButton");
		return h;
	}

	static int Crystals(Host h) { return h.Scene.Get<MyManager>().getBfo25(4); }

	[Fact]
	public void CrystalsPayForTheRowsEffectAndTooFewAreRefused()
	{
		Host h = Start(15);
		double coins = h.Scene.Get<MainParameMana>().coin;
		double ultimate = h.Scene.Get<ShopParameMane>().getData(0).i1;
		h.Do("click " + Rows + "[0]/buttonCLVUP");
		Assert.Equal(5, Crystals(h));
		Assert.Equal(coins + ultimate, h.Scene.Get<MainParameMana>().coin);
		h.Do("click " + Rows + "[0]/buttonCLVUP");
		Assert.Equal(5, Crystals(h));
		Assert.Equal(coins + ultimate, h.Scene.Get<MainParameMana>().coin);
	}

	/// <summary>A Fire Sword pack's store button, then Yes in the confirm window.</summary>
	static void BuyPack(Host h)
	{
		// A store request waits 4 s of the open shop after the last one.
		if (!h.Scene.Get<ListShopContentMane>().gameObject.activeInHierarchy) h.Do("press MainGameUI.onClickShopButton");
		h.Do("run 5");
		h.Do("click " + Rows + "[4]/buttonCKounyu2");
		Assert.True(h.Scene.Get<YesNoWindow>().gameObject.activeInHierarchy);
		h.Do("press YesNoWindow.onYesFunc");
		h.Do("run 1");
	}

	[Fact]
	public void StorePurchasesGrantOnlyWhatIsPaidAndCheckedByTheServer()
	{
		Host h = Start(0);
		var items = h.Scene.Get<KakeraParameMane>();
		// The billing stand-in answers unpaid: nothing is granted.
		BuyPack(h);
		Assert.Equal(0, items.getItemLv(46));
		Assert.False(h.Scene.Get<StoreAndroidFunc>().loading);
		Assert.False(h.Scene.Get<StoreAndroidFunc>().loadBack.activeSelf);

		// Paid and accepted by the server's check.
		GoogleIAB.MarkNextPurchasePaid();
		BuyPack(h);
		Assert.Equal(1, items.getItemLv(46));
		Assert.Contains(Play.Server.Received.ToArray(), r => r["endpoint"] == "BuyCheckMID_android.php" && r["s_productId"] == "crystal1f");

		// Paid but refused by the server: the pack is taken back.
		Play.Server.AcceptPurchases = false;
		try
		{
			GoogleIAB.MarkNextPurchasePaid();
			BuyPack(h);
			Assert.Equal(1, items.getItemLv(46));
		}
		finally { Play.Server.AcceptPurchases = true; }
	}
}
