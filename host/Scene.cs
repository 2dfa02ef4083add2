// The start's scene: what Unity's scene file holds, built in code. It creates the objects and their
// components in the hierarchy the game's code expects, fills the inspector fields (by type, with a
// short table of exceptions) and hands the data tables to their fields. Nothing here is game logic.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using NendUnityPlugin.AD;
using UnityStandIn;
using Object = UnityEngine.Object;

public class Scene
{
	public GameObject FirstLoadObj, Game, Ads, UI;
	/// <summary>The scene's one instance of each manager class.</summary>
	readonly Dictionary<Type, Component> single = new Dictionary<Type, Component>();
	FirstL labels;
	GameObject mainList;
	/// <summary>The lists' scrolls and row templates, filled after the managers.</summary>
	readonly List<Component> lists = new List<Component>();
	readonly Dictionary<(Type, string), Func<Component, object>> exceptions = new Dictionary<(Type, string), Func<Component, object>>();

	// Array lengths the code indexes; the rest get DefaultLength.
	static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
	{
		{ "item", 47 }, { "shop", 8 }, { "shopScale", 8 }, { "skill", 13 }, { "syoukanSp", 10 },
		{ "getNum", 2 }, { "getIco", 2 }, { "ico", 4 }, { "kumo", 4 }, { "kumoSP", 4 },
		{ "skillButton", 4 }, { "skillTimeText", 4 },
	};
	const int DefaultLength = 12;

	public T Get<T>() where T : Component { return (T)single[typeof(T)]; }

	static GameObject Obj(string name, GameObject parent, bool active = true)
	{
		var go = new GameObject(name);
		go.AddComponent<RectTransform>();
		if (parent != null) go.transform.SetParent(parent.transform, false);
		if (!active) go.SetActive(false);
		return go;
	}

	T Single<T>(GameObject parent, string name = null, bool active = true) where T : Component, new()
	{
		T c = Obj(name ?? typeof(T).Name, parent, active).AddComponent<T>();
		single[typeof(T)] = c;
		return c;
	}

	public static Scene Build()
	{
		Engine.BeginLoad();
		var s = new Scene();
		s.Create();
		s.Wire();
		Engine.StartScene();
		return s;
	}

	void Create()
	{
		FirstLoadObj = Obj("FirstLoad", null);
		Single<FirstLoad>(FirstLoadObj, "Loader");
		// The requests sent before the game root is on (Info.php, GetMID) run on objects outside it.
		GameObject net = Obj("Net", null);
		Single<SarberInfo>(net); Single<GetMID>(net); Single<GetTIME>(net); Single<ShopWrite>(net);
		Single<RankS1Write>(net); Single<PlayerMIDWrite1>(net);

		Game = Obj("game", null);
		Single<MainGame>(Game, "Main");
		GameObject cam = Obj("GameCamera", Game);
		single[typeof(Camera)] = cam.AddComponent<Camera>();
		single[typeof(GameCamera)] = cam.AddComponent<GameCamera>();
		Get<GameCamera>().enabled = false;

		GameObject managers = Obj("Managers", Game);
		Single<MyManager>(managers); Single<EnemyFloorManager>(managers); Single<ParameMane>(managers);
		Single<MainParameMana>(managers); Single<KakeraParameMane>(managers); Single<EnemyGraMane>(managers);
		Single<HeroGraMane>(managers); Single<Effect>(managers); Single<KuesutoMana>(managers);
		Single<ShopParameMane>(managers); Single<ZikkouSkillManager>(managers); Single<SE>(managers);
		Single<SkillTounokakeraGraMan>(managers); Single<KumoTakarabako>(managers); Single<StoreAndroidFunc>(managers);
		Single<StoreIOSFunc>(managers); Single<GoogleIABEventListener>(managers); Single<StoreKitEventListener>(managers);
		Single<TESTintGALBETIA>(managers); Single<Sns>(managers);

		UI = Obj("UI", Game);
		Single<ScreenGALBETIA>(UI); Single<MainGameUI>(UI); Single<WindowUIMana>(UI); Single<TutorialManager>(UI);
		Single<YesNoWindow>(UI, null, false); Single<YesWindow>(UI, null, false); Single<MassageWindow>(UI, null, false);
		Single<AutoHuinOpWindow>(UI, null, false); Single<InfoWindow>(UI, "windowInfo", false);
		Single<KuestWindow>(UI, null, false); Single<HuguaiHoukokuNet>(UI, "windowHoukoku", false);
		// The bottom panel holds the lists.
		mainList = Obj("mainList", UI, false);
		List<ListSoldierContentMane, SoldierListContent>("soldierList");
		List<ListShopContentMane, ShopListContent>("shopList");
		List<ListHeroContentMane, HeroListContent>("heroList");
		List<ListKakeraContentMane, KakeraListContent>("kakeraList");
		labels = Obj("labels", UI).AddComponent<FirstL>();
		labels.ls = new[] { "勇者", "獲得アイテム", "クエスト", "デイリーボーナス" };
		labels.texts = labels.ls.Select(k => Obj("label", labels.gameObject).AddComponent<Text>()).ToArray();

		Ads = Obj("ads", Game, false);
		Single<AdsMana>(Ads); Single<MovieADManager>(Ads); Single<UnityAdsScript>(Ads); Single<ADFManager>(Ads);
		Single<GoogleAdsScript>(Ads);
	}

	/// <summary>A list screen: a UIScroll with its list manager, and the row template they clone.</summary>
	void List<TManager, TRow>(string name) where TManager : ExtendsListContentMane, new() where TRow : Component, new()
	{
		TManager m = Single<TManager>(mainList, name, false);
		UIScroll scroll = m.gameObject.AddComponent<UIScroll>();
		m.uiScrollC = scroll;
		scroll.listContentMane = m;
		scroll.maskRT = Obj("mask", m.gameObject).GetComponent<RectTransform>();
		scroll.maskRT.sizeDelta = new Vector2(700, 600);
		scroll.contentView = Obj("contentView", scroll.maskRT.gameObject);
		scroll.contentViewRT = scroll.contentView.GetComponent<RectTransform>();
		scroll.contentViewRT.sizeDelta = new Vector2(700, 120);
		scroll.content = Obj("row", scroll.contentView);
		lists.Add(scroll);
		lists.Add(scroll.content.AddComponent<TRow>());
		scroll.content.AddComponent<ButtonScriptUpDownExit>();
	}

	void Wire()
	{
		var windows = Get<WindowUIMana>();
		exceptions[(typeof(FirstLoad), "game")] = c => Game;
		exceptions[(typeof(FirstLoad), "ads")] = c => Ads;
		exceptions[(typeof(MainGame), "optionWindow")] = exceptions[(typeof(GameCamera), "optionWindow")] = c => windows.optionBack;
		exceptions[(typeof(MainGame), "uiWallBackObj")] = exceptions[(typeof(GameCamera), "uiWallBackObj")] = c => windows.wallBackObj;
		exceptions[(typeof(GameCamera), "kakinLoadBackObj")] = c => Get<StoreAndroidFunc>().loadBack;
		RectTransform mainUI = Obj("mainUI", UI).GetComponent<RectTransform>();
		mainUI.sizeDelta = new Vector2(800, 1260);
		foreach (Type t in new[] { typeof(MainGame), typeof(GameCamera), typeof(TutorialManager) })
			exceptions[(t, "mainUIRT")] = c => mainUI;
		exceptions[(typeof(WindowUIMana), "windowHoukoku")] = c => Get<HuguaiHoukokuNet>().gameObject;
		exceptions[(typeof(WindowUIMana), "massageWindow")] = c => Get<MassageWindow>().gameObject;
		exceptions[(typeof(WindowUIMana), "windowInfo")] = c => Get<InfoWindow>().gameObject;
		exceptions[(typeof(WindowUIMana), "takarabakoWindow")] = c => TakarabakoWindow(c.gameObject);
		exceptions[(typeof(MainGameUI), "mainList")] = c => mainList;
		exceptions[(typeof(MainGameUI), "soldierList")] = c => Get<ListSoldierContentMane>().gameObject;
		exceptions[(typeof(MainGameUI), "shopList")] = c => Get<ListShopContentMane>().gameObject;
		exceptions[(typeof(MainGameUI), "heroList")] = c => Get<ListHeroContentMane>().gameObject;
		exceptions[(typeof(MainGameUI), "kakeraList")] = c => Get<ListKakeraContentMane>().gameObject;
		exceptions[(typeof(AdsMana), "appbankanerC")] = c => Ad<NendAdBanner>(((AdsMana)c).appbankaner);
		exceptions[(typeof(AdsMana), "nendBanerC")] = c => Ad<NendAdBanner>(((AdsMana)c).nendBaner);
		exceptions[(typeof(AdsMana), "nendAi1_appbank")] = c => Ad<NendAdIcon>(Obj("nendAi1_appbank", c.gameObject, false)).gameObject;
		exceptions[(typeof(AdsMana), "nendAi2_nend")] = c => Ad<NendAdIcon>(Obj("nendAi2_nend", c.gameObject, false)).gameObject;
		exceptions[(typeof(EnemyFloorManager), "dataFloor")] = c => Assets.LoadTable<DataFloor>();
		exceptions[(typeof(EnemyGraMane), "dataEnemy")] = c => Assets.LoadTable<DataEnemy>();
		exceptions[(typeof(KakeraParameMane), "dataItem")] = c => Assets.LoadTable<DataItem>();
		exceptions[(typeof(ParameMane), "dataMy")] = c => Assets.LoadTable<DataMy>();
		exceptions[(typeof(SkillTounokakeraGraMan), "shopScale")] = c => Enumerable.Repeat(1f, 8).ToArray();
		exceptions[(typeof(ScreenGALBETIA), "ScreenSetting")] = c => Rect("ScreenSetting", c.gameObject, 800, 1260);
		exceptions[(typeof(KuesutoMana), "kuestHousyuBlockA")] = c => new KuestHousyuBlock[0];
		exceptions[(typeof(KuesutoMana), "kuestHousyuBlock")] = c => Value(typeof(KuestHousyuBlock), "kuestHousyuBlock", Get<KuestWindow>().gameObject);
		foreach (string f in new[] { "kuesutoStartTitle", "kuesutoStartSetumei", "kuesutoStartButton" })
			exceptions[(typeof(WindowUIMana), f)] = c => Value(typeof(Text), f, ((WindowUIMana)c).kuesutoStartWindow);
		// The info window's item templates, each in a container of its own that InfoWindow sizes and empties.
		foreach (string f in new[] { "infoItemObj", "infoItemMiniObj" })
			exceptions[(typeof(InfoWindow), f)] = c => ((Component)Value(typeof(InfoItem), f, Obj(f + "s", c.gameObject))).gameObject;
		// Every sound effect plays through SE's source, which the options' SE switch turns off.
		exceptions[(typeof(WindowUIMana), "se")] = c => Get<SE>().sound;
		// The LINE button is there from the start; Sns removes it outside Japanese.
		exceptions[(typeof(Sns), "lineButton")] = c => Obj("lineButton", c.gameObject);
		Prefabs();
		// SE, the window manager and the store first: other fields point at objects they hold.
		Fill(Get<SE>());
		Fill(windows);
		Fill(Get<StoreAndroidFunc>());
		foreach (Component c in single.Values.ToArray()) Fill(c);
		Fill(labels);
		foreach (Component c in lists) Fill(c);
		L.sde = Obj("debugText", UI).AddComponent<Text>();
		// What the device's native side reports to the game: the kind of device (a phone, not "tb").
		Get<AdsMana>().setTablet("sp");
	}

	static RectTransform Rect(string name, GameObject parent, float w, float h)
	{
		RectTransform r = Obj(name, parent).GetComponent<RectTransform>();
		r.sizeDelta = new Vector2(w, h);
		return r;
	}

	static T Ad<T>(GameObject go) where T : Component, new() { return go.GetComponent<T>() ?? go.AddComponent<T>(); }

	static GameObject TakarabakoWindow(GameObject parent)
	{
		GameObject w = Obj("takarabakoWindow", parent, false);
		Obj("Title", w).AddComponent<Text>();
		Obj("Setumei", Obj("Window2", w)).AddComponent<Text>();
		Obj("Name", Obj("Window1", w)).AddComponent<Text>();
		Obj("Ico", w).AddComponent<Image>();
		return w;
	}

	/// <summary>The prefabs: assets outside the scene with the components the code takes from them.</summary>
	void Prefabs()
	{
		GameObject ene = Prefab<Enemy>("PEne", true);
		exceptions[(typeof(EnemyFloorManager), "PEne")] = c => ene;
		GameObject floor = Prefab<Floor>("PFloor", false);
		Obj("Kaidan", floor); Obj("kabe", floor).AddComponent<SpriteRenderer>(); Obj("rightKabe", floor); Obj("bottomKabe", floor);
		exceptions[(typeof(EnemyFloorManager), "PFloor")] = c => floor;
		exceptions[(typeof(EnemyFloorManager), "PDropItem")] = c => Prefab<DropItemAnim>("PDropItem", false);
		for (int i = 1; i <= 4; i++)
		{
			GameObject num = Prefab<FloorNum>("PFloorNum" + i, false);
			exceptions[(typeof(EnemyFloorManager), "PFloorNum" + i)] = c => num;
		}
		exceptions[(typeof(MyManager), "PMy")] = c => Prefab<My>("PMy", true);
		exceptions[(typeof(Effect), "PNum1")] = c => Prefab<DamegeText>("PNum1", false);
		exceptions[(typeof(DamegeText), "PNum1_19")] = c => Engine.Prefab(Obj("PNum1_19", null)).AddComponent<SpriteRenderer>().gameObject;
		exceptions[(typeof(Effect), "PGetMoney")] = c => Prefab<GetCoin>("PGetMoney", false);
		exceptions[(typeof(Effect), "PGetItem")] = c => Prefab<GetItem>("PGetItem", false);
	}

	/// <summary>A prefab with its component filled; a unit (My, Enemy) carries its collider and sprite on itself.</summary>
	GameObject Prefab<T>(string name, bool unit) where T : MonoBehaviour, new()
	{
		GameObject go = Engine.Prefab(Obj(name, null));
		go.AddComponent<SpriteRenderer>();
		T c = go.AddComponent<T>();
		if (unit)
		{
			go.AddComponent<BoxCollider2D>();
			foreach (FieldInfo f in typeof(T).GetFields())
				if (f.FieldType == typeof(BoxCollider2D) || f.FieldType == typeof(SpriteRenderer)) f.SetValue(c, go.GetComponent(f.FieldType));
		}
		Fill(c);
		return go;
	}

	/// <summary>Fills the public fields the inspector would: scene managers by type, leaves as blank objects of their own.</summary>
	void Fill(Component c)
	{
		for (Type t = c.GetType(); t.Assembly == typeof(MainGame).Assembly; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				if (f.GetValue(c) != null || f.IsNotSerialized || f.IsDefined(typeof(HideInInspector)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
				object v = exceptions.TryGetValue((t, f.Name), out var ex) ? ex(c) : Value(f.FieldType, f.Name, c.gameObject);
				if (v != null) f.SetValue(c, v);
			}
	}

	object Value(Type type, string name, GameObject owner)
	{
		foreach (var pair in single) if (type.IsAssignableFrom(pair.Key)) return pair.Value;
		if (type == typeof(GameObject)) return Obj(name, owner, false);
		if (type == typeof(Sprite)) return new Sprite { name = name };
		if (type == typeof(AudioClip)) return new AudioClip { name = name };
		if (type == typeof(Transform) || type == typeof(RectTransform)) return Blank(name, owner).transform;
		if (typeof(Component).IsAssignableFrom(type))
		{
			Component c = Blank(name, owner).AddComponent(type);
			// A button's graphic is the image on its own object.
			if (c is Selectable button) button.targetGraphic = c.gameObject.AddComponent<Image>();
			if (c is MonoBehaviour && !(c is Graphic) && !(c is Selectable)) Fill(c);
			return c;
		}
		if (type.IsArray && type.GetElementType() != typeof(string) && !type.GetElementType().IsPrimitive)
		{
			Array a = Array.CreateInstance(type.GetElementType(), lengths.TryGetValue(name, out int n) ? n : DefaultLength);
			for (int i = 0; i < a.Length; i++) a.SetValue(Value(type.GetElementType(), name + i, owner), i);
			return a;
		}
		return null;
	}

	/// <summary>A leaf object of its own: active, with a blank sprite so that code reading its renderer finds one.</summary>
	static GameObject Blank(string name, GameObject owner)
	{
		GameObject go = Obj(name, owner);
		go.AddComponent<SpriteRenderer>();
		return go;
	}
}
