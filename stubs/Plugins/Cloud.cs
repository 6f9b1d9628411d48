// Cloud-sheets replacement: a book is a folder of CSV files under `folder`, one file a sheet, the
// header row naming the columns.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

public static class LANRIDORCloud
{
	/// <summary>Where the books lie; by default the Data folder shipped beside the game.</summary>
	public static string folder = Path.Combine (AppContext.BaseDirectory, "Data");

	/// <summary>Tells onLoad, with the next frame, whether the book is there.</summary>
	public static void FetchBook (string bookId, Action<string, bool> onLoad)
	{
		bool there = Directory.Exists (Path.Combine (folder, bookId));
		UnityEngine.Engine.Later (() => onLoad (bookId, there));
	}

	/// <summary>One T a row, each column set into T's public field of that name; null where the sheet is missing.</summary>
	public static T[] ReadSheet<T> (string bookId, string sheetName)
	{
		List<string[]> rows = ReadRows (bookId, sheetName);
		if (rows == null) return null;
		return rows.Skip (1).Select (cells => {
			object row = typeof (T).GetConstructor (Type.EmptyTypes) != null ? Activator.CreateInstance (typeof (T)) : RuntimeHelpers.GetUninitializedObject (typeof (T));
			for (int i = 0; i < cells.Length && i < rows[0].Length; i++) {
				FieldInfo field = typeof (T).GetField (rows[0][i]);
				if (field != null && cells[i] != "") field.SetValue (row, Convert.ChangeType (cells[i], field.FieldType, CultureInfo.InvariantCulture));
			}
			return (T)row;
		}).ToArray ();
	}

	/// <summary>A sheet whose first column names the rows; null where it is missing.</summary>
	public static SheetTable<T> ReadTable<T> (string bookId, string sheetName)
	{
		List<string[]> rows = ReadRows (bookId, sheetName);
		if (rows == null) return null;
		var table = new SheetTable<T> ();
		foreach (string[] cells in rows.Skip (1)) {
			var row = new Dictionary<string, T> ();
			for (int i = 1; i < cells.Length && i < rows[0].Length; i++)
				if (cells[i] != "") row[rows[0][i]] = (T)Convert.ChangeType (cells[i], typeof (T), CultureInfo.InvariantCulture);
			table.rowNames.Add (cells[0]);
			table.rows[cells[0]] = row;
		}
		return table;
	}

	static List<string[]> ReadRows (string bookId, string sheetName)
	{
		string path = Path.Combine (folder, bookId, sheetName + ".csv");
		if (!File.Exists (path)) return null;
		return File.ReadAllLines (path).Where (line => line.Trim () != "").Select (line => line.Split (',').Select (c => c.Trim ()).ToArray ()).ToList ();
	}
}

public class SheetTable<T>
{
	public List<string> rowNames = new List<string> ();
	internal Dictionary<string, Dictionary<string, T>> rows = new Dictionary<string, Dictionary<string, T>> ();

	/// <summary>Column name to value.</summary>
	public Dictionary<string, T> GetRow (string name) { return rows[name]; }
}
