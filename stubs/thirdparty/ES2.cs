// Small working replacement for Easy Save 2 (ES2): each key is a file under
// Application.persistentDataPath (a rooted path is used as it is), holding the value or array as
// JSON, so that a new start reads it back and the bug report's zip holds it.
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

public class ES2Settings { }

public static class ES2
{
	static readonly JsonSerializerOptions json = new JsonSerializerOptions { NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };

	static string Path(string key)
	{
		return System.IO.Path.IsPathRooted(key) ? key : System.IO.Path.Combine(Application.persistentDataPath, key);
	}

	public static bool Exists(string key) { return File.Exists(Path(key)); }

	public static void Save<T>(T value, string key)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(Path(key), JsonSerializer.Serialize(value, json));
	}

	public static void Save<T>(T[] value, string key) { Save<T[]>(value, key); }

	public static T Load<T>(string key) { return JsonSerializer.Deserialize<T>(File.ReadAllText(Path(key)), json); }

	public static T[] LoadArray<T>(string key) { return Load<T[]>(key); }

	public static void Delete(string key)
	{
		if (File.Exists(Path(key))) File.Delete(Path(key));
	}
}
