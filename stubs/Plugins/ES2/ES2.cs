// Stands in for Easy Save 2 (ES2): a key store kept in one file under Application.persistentDataPath,
// so that what one scene saves the next one reads, and a new run of the program finds it again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
	private const string FileName = "ES2.json";

	private class Entry
	{
		public string Type { get; set; }
		public string Json { get; set; }
	}

	private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
	{
		NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals
	};

	private static string loadedPath;
	private static DateTime loadedStamp;
	private static Dictionary<string, Entry> entries = new Dictionary<string, Entry>();

	private static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath ?? ".", FileName); }
	}

	// Reads the file again when the save folder changed or someone else wrote it.
	private static Dictionary<string, Entry> Entries()
	{
		string path = FilePath;
		DateTime stamp = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
		if (path != loadedPath || stamp != loadedStamp)
		{
			entries = stamp == DateTime.MinValue
				? new Dictionary<string, Entry>()
				: JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(path)) ?? new Dictionary<string, Entry>();
			loadedPath = path;
			loadedStamp = stamp;
		}
		return entries;
	}

	public static bool Exists(string key)
	{
		return Entries().ContainsKey(key);
	}

	public static void Save<T>(T data, string key)
	{
		Dictionary<string, Entry> all = Entries();
		Type type = data == null ? typeof(T) : data.GetType();
		all[key] = new Entry { Type = type.FullName, Json = JsonSerializer.Serialize(data, type, Options) };
		string path = FilePath;
		string dir = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(dir))
		{
			Directory.CreateDirectory(dir);
		}
		File.WriteAllText(path, JsonSerializer.Serialize(all));
		loadedStamp = File.GetLastWriteTimeUtc(path);
	}

	public static T Load<T>(string key)
	{
		Entry entry;
		if (!Entries().TryGetValue(key, out entry))
		{
			throw new Exception("ES2: no data saved under the key \"" + key + "\".");
		}
		Type stored = System.Type.GetType(entry.Type) ?? typeof(T);
		object value = JsonSerializer.Deserialize(entry.Json, stored, Options);
		if (value == null || value is T)
		{
			return (T)value;
		}
		return (T)Convert.ChangeType(value, typeof(T));
	}
}
