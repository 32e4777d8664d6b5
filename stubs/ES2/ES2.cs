// Stand-in for Easy Save 2's ES2 static class: keeps each saved value in a file under
// UnityEngine.Application.persistentDataPath. The file name is the part of the path before '?';
// an absolute path is used as it is, a relative one goes under persistentDataPath.
// The path's tags (encrypt=true, password=...) are NOT honoured: files are written in plain form.
// Format: a byte[] is written raw, a string as UTF-8 text; those are the only values the game saves.
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class ES2
{
	public static void Save<T>(T data, string path)
	{
		string file = FilePath(path);
		string folder = Path.GetDirectoryName(file);
		if (!string.IsNullOrEmpty(folder))
			Directory.CreateDirectory(folder);
		object value = data;
		byte[] bytes = value as byte[];
		if (bytes != null)
			File.WriteAllBytes(file, bytes);
		else if (value is string)
			File.WriteAllText(file, (string)value, Encoding.UTF8);
		else
			throw new NotSupportedException("ES2 stand-in cannot save a " + typeof(T));
	}

	public static T Load<T>(string path)
	{
		if (typeof(T) != typeof(string))
			throw new NotSupportedException("ES2 stand-in cannot load a " + typeof(T));
		return (T)(object)File.ReadAllText(FilePath(path), Encoding.UTF8);
	}

	public static T[] LoadArray<T>(string path)
	{
		if (typeof(T) != typeof(byte))
			throw new NotSupportedException("ES2 stand-in loads arrays of bytes only, not of " + typeof(T));
		return (T[])(object)File.ReadAllBytes(FilePath(path));
	}

	public static bool Exists(string path)
	{
		return File.Exists(FilePath(path));
	}

	private static string FilePath(string path)
	{
		int tags = path.IndexOf('?');
		string name = tags < 0 ? path : path.Substring(0, tags);
		if (Path.IsPathRooted(name))
			return name;
		return Path.Combine(Application.persistentDataPath, name);
	}
}
