// Stand-in for the cloud sheet SDK's GBNCloud: there is no cloud here, so books are read from local files instead.
// A book is a folder under `folder`, a sheet a CSV file in it whose first row names the columns.
// Each new listener is told on the next frame, for each book found, that the cloud was unavailable (false).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class GBNCloud
{
	public static string folder = "books";
	static List<Action<string, bool>> listeners = new List<Action<string, bool>>();

	public static void AddOnLoadListener(Action<string, bool> listener)
	{
		listeners.Add(listener);
		Host.Later(() => {
			if (!Directory.Exists(folder)) return;
			foreach (string book in Directory.GetDirectories(folder)) {
				if (listeners.Contains(listener)) listener(Path.GetFileName(book), false);
			}
		});
	}

	public static void RemoveOnLoadListener(Action<string, bool> listener) { listeners.Remove(listener); }

	/// <summary>One T a row, its public fields filled from the columns of the same name; null where the sheet is missing.</summary>
	public static T[] ReadSheet<T>(string bookId, string sheet) where T : new()
	{
		string path = Path.Combine(folder, bookId, sheet + ".csv");
		if (!File.Exists(path)) return null;
		string[] lines = Array.FindAll(File.ReadAllLines(path), l => l.Trim().Length > 0);
		string[] columns = lines[0].Split(',');
		T[] rows = new T[lines.Length - 1];
		for (int i = 1; i < lines.Length; i++) {
			string[] cells = lines[i].Split(',');
			rows[i - 1] = new T();
			for (int j = 0; j < columns.Length && j < cells.Length; j++) {
				FieldInfo f = typeof(T).GetField(columns[j].Trim());
				if (f != null) f.SetValue(rows[i - 1], Convert.ChangeType(cells[j].Trim(), f.FieldType, CultureInfo.InvariantCulture));
			}
		}
		return rows;
	}
}
