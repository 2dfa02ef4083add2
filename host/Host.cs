// The start: does the engine's part for the game's scripts. It sets the device values from its
// options, builds the scene (Scene.cs), runs the frame loop and takes one typed command a line for
// what a player does, printing what comes back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

/// <summary>
/// Holds the built scene and every log line captured since Start. Start resets the static engine
/// and Application state before anything else, so each Start begins from the same defaults.
/// </summary>
public class Host
{
	public Scene Scene;
	/// <summary>Debug.Log lines since the start.</summary>
	public readonly List<string> Log = new List<string>();
	/// <summary>
	/// Set by --log. The sink installed in Start reads it on every line, so it decides whether each
	/// captured line is also echoed to the console.
	/// </summary>
	bool printLog;

	const string Usage =
@"options: --save DIR  --lang ja|en|zh-CN|zh-TW|ko|sp|id  --platform android|ios|editor
         --server URL (the game-server stand-in; none: offline)  --screen WxH  --seed N  --log
commands: run SECONDS | tap X Y | drag X1 Y1 X2 Y2 [SECONDS] | press Class.method [INT] | click PATH | hover PATH
          type PATH TEXT | escape | pause | resume | screen | quit";

	/// <summary>
	/// The keys are the accepted values of --lang.
	/// </summary>
	static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage>
	{
		{ "ja", SystemLanguage.Japanese }, { "en", SystemLanguage.English }, { "zh-CN", SystemLanguage.ChineseSimplified },
		{ "zh-TW", SystemLanguage.ChineseTraditional }, { "ko", SystemLanguage.Korean }, { "sp", SystemLanguage.Spanish },
		{ "id", SystemLanguage.Indonesian },
	};

	public static Host Start(params string[] args)
	{
		var h = new Host();
		// Defaults are set before the option loop, so any option given on the command line
		// overrides them.
		Engine.Reset();
		Prime31.GoogleIAB.Clear();
		Engine.ServerBase = null;
		Application.persistentDataPath = System.IO.Path.GetFullPath("save");
		Application.systemLanguage = SystemLanguage.Japanese;
		Application.platform = RuntimePlatform.Android;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		for (int i = 0; i < args.Length; i++)
		{
			// v is the word after the option, or "" when the option is last. Each option that
			// takes a value advances i, so its value is not read as an option.
			string v = i + 1 < args.Length ? args[i + 1] : "";
			switch (args[i])
			{
				case "--save": Application.persistentDataPath = System.IO.Path.GetFullPath(v); i++; break;
				case "--lang": Application.systemLanguage = languages[v]; i++; break;
				case "--platform": Application.platform = v == "ios" ? RuntimePlatform.IPhonePlayer : v == "editor" ? RuntimePlatform.WindowsEditor : RuntimePlatform.Android; i++; break;
				case "--server": Engine.ServerBase = v; i++; break;
				// The value is split at 'x', so "--screen 720x1280" sets width 720 and height
				// 1280.
				case "--screen": UnityEngine.Screen.width = int.Parse(v.Split('x')[0]); UnityEngine.Screen.height = int.Parse(v.Split('x')[1]); i++; break;
				case "--seed": Engine.Seed(int.Parse(v)); i++; break;
				case "--log": h.printLog = true; break;
				default: throw new ArgumentException("unknown option " + args[i] + "\n" + Usage);
			}
		}
		// This runs after the loop, so the folder created is the one --save chose.
		Directory.CreateDirectory(Application.persistentDataPath);
		// The sink is installed before Scene.Build, so lines logged while the scene is built and
		// started are captured too.
		Debug.sink = line => { h.Log.Add(line); if (h.printLog) Console.WriteLine("log: " + line); };
		h.Scene = Scene.Build();
		return h;
	}

	public static void Main(string[] args)
	{
		Host h;
		try { h = Start(args); }
		catch (ArgumentException e) { Console.Error.WriteLine(e.Message); Environment.Exit(2); return; }
		Console.WriteLine("started; type a command (help lists them)");
		string line;
		// The loop ends on end of input, or once Engine.QuitRequested is set, which the quit
		// command does.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Console.Write(h.Do(line));
			if (line.Trim() == "quit") break;
		}
	}

	/// <summary>Runs one command and returns what it prints.</summary>
	public string Do(string line)
	{
		// Empty entries are dropped, so repeated spaces between words do not shift the arguments.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		// The invariant culture makes "0.5" parse the same on every locale. A missing word throws
		// IndexOutOfRangeException, which the catch below turns into an error line.
		float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		try
		{
			switch (w[0])
			{
				case "run": Engine.Run(F(1)); return "";
				case "tap": Engine.Tap(new Vector2(F(1), F(2))); return "";
				// A drag over SECONDS (ten frames by default); a hold is a drag to the same point.
				case "drag": Engine.Drag(new Vector2(F(1), F(2)), new Vector2(F(3), F(4)), w.Length > 5 ? Math.Max(1, (int)Math.Round(F(5) / Engine.FrameTime)) : 10); return "";
				case "press": return Press(w[1], w.Length > 2 ? int.Parse(w[2]) : (int?)null);
				case "click": Engine.Click(Find(w[1])); return "";
				case "hover": Engine.Enter(Find(w[1])); return "";
				case "type":
					// The words after the path are joined back with single spaces, so the typed
					// text keeps its words but not runs of spaces. One step then follows.
					Find(w[1]).GetComponent<InputField>().text = string.Join(" ", w.Skip(2));
					Engine.Step();
					return "";
				case "escape": Engine.Escape(); return "";
				// Pause sends focus loss first, then pause. Resume sends them in the reverse order
				// and then runs one step.
				case "pause": Engine.Broadcast("OnApplicationFocus", false); Engine.Broadcast("OnApplicationPause", true); return "";
				case "resume": Engine.Broadcast("OnApplicationPause", false); Engine.Broadcast("OnApplicationFocus", true); Engine.Step(); return "";
				case "screen": return Texts();
				// OnApplicationQuit is broadcast before the flag is set, so components see it
				// while the loop is still running.
				case "quit": Engine.Broadcast("OnApplicationQuit"); Engine.QuitRequested = true; return "bye\n";
				case "help": return Usage + "\n";
				default: return "unknown command: " + w[0] + "\n";
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
		{
			return "error: " + e.Message + "\n";
		}
	}

	/// <summary>
	/// Window and UI turn a getter on one manager into the (scene, index) form the button table
	/// uses. The index is ignored by these two.
	/// </summary>
	static Func<Scene, int, GameObject> Window(Func<WindowUIMana, GameObject> f) { return (s, n) => f(s.Get<WindowUIMana>()); }
	static Func<Scene, int, GameObject> UI(Func<MainGameUI, GameObject> f) { return (s, n) => f(s.Get<MainGameUI>()); }
	/// <summary>
	/// A null locator (Own) makes Press use the component's own object as the button.
	/// </summary>
	static readonly Func<Scene, int, GameObject> Own = null, Options = Window(w => w.windowOption);

	/// <summary>
	/// The buttons the scene's inspector wires, by the method each names, with the object the button
	/// sits on (Own: the component's object). press reaches these and no other method.
	/// </summary>
	static readonly Dictionary<string, Func<Scene, int, GameObject>> buttons = new Dictionary<string, Func<Scene, int, GameObject>>
	{
		{ "MainGameUI.takarabakoOnButton", UI(u => u.takarabakoObjC.gameObject) },
		{ "MainGameUI.roguinBounasuOnButton", UI(u => u.roguinBounasButtonC.gameObject) },
		{ "MainGameUI.onClickHeroButton", Own }, { "MainGameUI.onClickSoldierButton", Own },
		{ "MainGameUI.onClickTounokakeraButton", UI(u => u.bottomButton3.gameObject) },
		{ "MainGameUI.onClickShopButton", UI(u => u.bottomButton4.gameObject) },
		{ "MainGameUI.onClickListClose", UI(u => u.mainList) },
		{ "WindowUIMana.onTakarabakoWindowCloseButton", Window(w => w.takarabakoWindow) },
		{ "WindowUIMana.dougaWindowClose", Window(w => w.dougaWindow) }, { "WindowUIMana.dougaShow", Window(w => w.dougaWindow) },
		{ "WindowUIMana.kakutokuWindowClose", Window(w => w.yesWindowC.gameObject) },
		{ "WindowUIMana.kuesutoStartWindowClose", Window(w => w.kuesutoStartWindow) },
		{ "WindowUIMana.messegeWindowClose", Window(w => w.massageWindow) },
		// The auto-seal entry's options button, on the hero list's row.
		{ "WindowUIMana.onZitouHuinOption", (s, n) => Engine.Components().OfType<HeroListContent>().Select(c => c.option).FirstOrDefault(o => o.activeInHierarchy) },
		{ "WindowUIMana.autoHuinOptionClose", Window(w => w.autoHuinOpWindowC.gameObject) },
		{ "WindowUIMana.optionStart", Own }, { "WindowUIMana.optionBGM", Options }, { "WindowUIMana.optionSE", Options },
		{ "WindowUIMana.optionRanking", Options }, { "WindowUIMana.optionInfo", Options }, { "WindowUIMana.optionCredit", Options },
		{ "WindowUIMana.optionOuen", Options }, { "WindowUIMana.optionHoukoku", Options },
		{ "WindowUIMana.optionOK", Window(w => w.optionBack) },
		{ "YesNoWindow.onYesFunc", Own }, { "YesNoWindow.onNoFunc", Own },
		{ "HuguaiHoukokuNet.sousin", (s, n) => s.Get<HuguaiHoukokuNet>().sousinButton.gameObject },
		{ "Sns.tweet", Own }, { "Sns.facebook", Own }, { "Sns.line", (s, n) => s.Get<Sns>().lineButton }, { "Sns.rebyu", Own },
		{ "KuesutoMana.openKuestWindow", UI(u => u.kuesutoButtonObj) },
		{ "KuesutoMana.closeKuestWindow", (s, n) => s.Get<KuesutoMana>().kuestWindowC.gameObject },
		{ "TESTintGALBETIA.gameStart", Own },
		{ "ZikkouSkillManager.onClickSkillButton", (s, n) => s.Get<ZikkouSkillManager>().skillButton[n] },
		{ "AutoHuinOpWindow.onClickHuinFloor", Own }, { "AutoHuinOpWindow.close", Own },
	};

	/// <summary>A UI button that the player can see and press now: the method its inspector entry names.</summary>
	string Press(string target, int? arg)
	{
		// An unlisted name is rejected before any component is looked up or any method called.
		if (!buttons.TryGetValue(target, out var on)) return "no button " + target + "\n";
		string[] p = target.Split('.');
		// The component is the first one whose type name matches the part before the dot. If none
		// exists, button stays null and the reply is "not shown".
		MonoBehaviour c = Engine.Components().FirstOrDefault(b => b.GetType().Name == p[0]);
		// The int argument, or 0 when absent, reaches the locator. The skill entry uses it to pick
		// skillButton[n].
		GameObject button = c == null ? null : on == null ? c.gameObject : on(Scene, arg ?? 0);
		// An inactive button, or one under an inactive parent, is reported without calling the
		// method.
		if (button == null || !button.activeInHierarchy) return "not shown: " + target + "\n";
		MethodInfo m = c.GetType().GetMethod(p[1]);
		// A Selectable whose interactable is false blocks the call.
		if (button.GetComponent<Selectable>() is Selectable s && !s.interactable) return "locked: " + target + "\n";
		// A method with one parameter receives the int (0 by default); any other method is called
		// with no arguments.
		try { m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { arg ?? 0 } : new object[0]); }
		catch (TargetInvocationException e)
		{
			// As in Unity, a button's exception is logged and the game goes on.
			Debug.LogError(target + ": " + e.InnerException);
			return "error: " + e.InnerException.Message + "\n";
		}
		// One step runs only after a call that did not throw.
		Engine.Step();
		return "";
	}

	/// <summary>An object by hierarchy path, "a/b/c"; "name[i]" picks the i-th child of that name.</summary>
	public static GameObject Find(string path)
	{
		// t starts null, so the first part is looked up among the root objects.
		Transform t = null;
		foreach (string part in path.Split('/'))
		{
			string name = part;
			int index = 0;
			if (part.EndsWith("]"))
			{
				// "row[2]" gives the name "row" and index 2, the third child of that name.
				name = part.Substring(0, part.IndexOf('['));
				index = int.Parse(part.Substring(name.Length + 1).TrimEnd(']'));
			}
			IEnumerable<Transform> options = t == null ? Engine.Roots() : t.Cast<Transform>();
			// ElementAtOrDefault yields null when there are too few matching children, which
			// becomes the "no object" error below.
			t = options.Where(c => c.name == name).ElementAtOrDefault(index);
			if (t == null) throw new ArgumentException("no object " + path);
		}
		return t.gameObject;
	}

	/// <summary>The texts the screen shows: enabled Text components on active objects with something in them, by path.</summary>
	public string Texts()
	{
		var sb = new StringBuilder();
		// Lines follow the order of Engine.Components. Newlines inside a text become " / ", so
		// each text stays on one output line.
		foreach (Text t in Engine.Components().OfType<Text>())
			if (t.enabled && t.gameObject.activeInHierarchy && t.text.Trim().Length > 0)
				sb.Append(Path(t.transform)).Append(": ").Append(t.text.Replace("\n", " / ")).Append('\n');
		return sb.ToString();
	}

	/// <summary>
	/// Recurses up to the root, so a Text under UI/labels gives "game/UI/labels/label".
	/// </summary>
	static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }
}
