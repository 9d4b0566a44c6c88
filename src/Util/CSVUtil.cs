// Table format: config/<name>.csv, first line the column names, one row a line, cells split by ',', cell lists by '|' then ';' then ':' (rows of rows by '#').
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Story.Model;

namespace Zenlavio.Util
{
	public static class CSVUtil
	{
		/// <summary>
		/// Both carriage return and line feed split lines, and empty entries are dropped, so CRLF
		/// endings and blank lines never produce empty rows.
		/// </summary>
		public static readonly char[] SYMBOL_LINE = { '\r', '\n' };
		public static readonly char[] SYMBOL_FIELD = { ',' };
		public static readonly char[] SYMBOL_FIRST = { '|' };
		public static readonly char[] SYMBOL_SECOND = { ';' };
		public static readonly char[] SYMBOL_THIRD = { ':' };
		public static readonly char[] SYMBOL_FOURTH = { '#' };

		/// <summary>
		/// Only instance fields and properties, public or private, are looked at, so a private
		/// field marked with CSVElement is filled too, while static members never are.
		/// </summary>
		private const BindingFlags MEMBER_FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// Returns the first data row, or default(T), which is null for a class, when the table is
		/// missing or has only a header.
		/// </summary>
		public static T ParseClass<T>(string path) where T : new()
		{
			List<T> list = Parse<T>(path);
			return list.Count > 0 ? list[0] : default(T);
		}

		public static List<T> Parse<T>(string path) where T : new()
		{
			List<T> list = new List<T>();
			ReadTable<T>(path, (row, obj) => list.Add(obj));
			return list;
		}

		/// <summary>
		/// The key is the keyColumn cell converted to K the same way as any other cell. A later row
		/// with the same key replaces the earlier one. A keyColumn missing from the header throws
		/// KeyNotFoundException on the first row.
		/// </summary>
		public static Dictionary<K, T> Parse<K, T>(string path, string keyColumn) where T : new()
		{
			Dictionary<K, T> dic = new Dictionary<K, T>();
			ReadTable<T>(path, (row, obj) => dic[(K)ConvertCell(row[keyColumn], typeof(K))] = obj);
			return dic;
		}

		public static Dictionary<K, T> ParseEx<K, T>(string path, string keyColumn) where T : new()
		{
			return Parse<K, T>(path, keyColumn);
		}

		/// <summary>
		/// Runs once per call. It loads the asset, reads the header, collects the CSVElement
		/// members of T once, then builds one object per data row and hands it with its raw cells
		/// to add. A missing asset is only logged, so the caller gets an empty collection.
		/// </summary>
		private static void ReadTable<T>(string path, Action<Dictionary<string, string>, T> add) where T : new()
		{
			TextAsset ta = GameBase.ResMgr.ResMgr.instance.Load<TextAsset>(path);
			if (ta == null)
			{
				GameBase.MDebug.LogError("table not found: " + path);
				return;
			}
			// The byte order mark is trimmed so the first column name matches its CSVElement key.
			string[] lines = ta.text.TrimStart('\uFEFF').Split(SYMBOL_LINE, StringSplitOptions.RemoveEmptyEntries);
			if (lines.Length == 0)
				return;
			// Cells have no quoting, so a comma inside a cell always starts a new cell.
			string[] columns = lines[0].Split(SYMBOL_FIELD);
			List<KeyValuePair<MemberInfo, CSVElementAttribute>> members = new List<KeyValuePair<MemberInfo, CSVElementAttribute>>();
			foreach (MemberInfo member in typeof(T).GetMembers(MEMBER_FLAGS))
			{
				if (!(member is FieldInfo || member is PropertyInfo))
					continue;
				CSVElementAttribute attr = (CSVElementAttribute)Attribute.GetCustomAttribute(member, typeof(CSVElementAttribute));
				if (attr != null)
					members.Add(new KeyValuePair<MemberInfo, CSVElementAttribute>(member, attr));
			}
			for (int i = 1; i < lines.Length; i++)
			{
				string[] cells = lines[i].Split(SYMBOL_FIELD);
				Dictionary<string, string> row = new Dictionary<string, string>();
				// Column names are trimmed but cells are not. Missing trailing cells become empty
				// strings, and cells beyond the header are ignored: with header "a,b,c", the row
				// "1,2" gives c = "".
				for (int c = 0; c < columns.Length; c++)
					row[columns[c].Trim()] = c < cells.Length ? cells[c] : string.Empty;
				T obj = new T();
				foreach (var pair in members)
					SetMember(obj, pair.Key, pair.Value, row);
				add(row, obj);
			}
		}

		/// <summary>
		/// An absent or empty cell takes attr.defaultVal. Without a default, a string member whose
		/// column exists gets an empty string, so a setter-only string property still runs. Any
		/// other member is left untouched and keeps its initializer, for example a uint field stays
		/// 0.
		/// </summary>
		private static void SetMember(object obj, MemberInfo member, CSVElementAttribute attr, Dictionary<string, string> row)
		{
			FieldInfo field = member as FieldInfo;
			Type type = field != null ? field.FieldType : ((PropertyInfo)member).PropertyType;
			string cell;
			if (!row.TryGetValue(attr.key, out cell) || cell == string.Empty)
				cell = attr.defaultVal ?? (row.ContainsKey(attr.key) && type == typeof(string) ? string.Empty : null);
			if (cell == null)
				return;
			object value = ConvertCell(cell, type);
			if (field != null)
				field.SetValue(obj, value);
			else
				((PropertyInfo)member).SetValue(obj, value, null);
		}

		/// <summary>
		/// Strings come back untrimmed. Enums parse by name or number, ignoring case. Bool is true
		/// only for "1" or "true", so "0" and "yes" both give false. Everything else uses the
		/// invariant culture, so "1.5" always parses with a dot.
		/// </summary>
		private static object ConvertCell(string cell, Type type)
		{
			if (type == typeof(string))
				return cell;
			cell = cell.Trim();
			if (type.IsEnum)
				return Enum.Parse(type, cell, true);
			if (type == typeof(bool))
				return cell == "1" || cell.Equals("true", StringComparison.OrdinalIgnoreCase);
			return Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// With no separator given, items split on '|'. Empty parts are dropped, so "1||2" gives
		/// [1, 2], and a non-numeric part throws.
		/// </summary>
		public static uint[] GetArrayByString(string value, params char[] separator)
		{
			if (string.IsNullOrEmpty(value))
				return new uint[0];
			string[] parts = value.Split(separator.Length > 0 ? separator : SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
			uint[] result = new uint[parts.Length];
			for (int i = 0; i < parts.Length; i++)
				result[i] = uint.Parse(parts[i].Trim(), CultureInfo.InvariantCulture);
			return result;
		}

		// "key;value|key;value"
		public static List<KeyValuePair<K, V>> GetArrayByString<K, V>(string value)
		{
			List<KeyValuePair<K, V>> list = new List<KeyValuePair<K, V>>();
			if (string.IsNullOrEmpty(value))
				return list;
			foreach (string item in value.Split(SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] pair = item.Split(SYMBOL_SECOND);
				list.Add(new KeyValuePair<K, V>((K)ConvertCell(pair[0], typeof(K)), (V)ConvertCell(pair[1], typeof(V))));
			}
			return list;
		}

		/// <summary>
		/// Like the uint version, but always split on '|' and signed, so "-1|3" gives [-1, 3].
		/// </summary>
		public static int[] GetIntArrayByString(string value)
		{
			if (string.IsNullOrEmpty(value))
				return new int[0];
			string[] parts = value.Split(SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
			int[] result = new int[parts.Length];
			for (int i = 0; i < parts.Length; i++)
				result[i] = int.Parse(parts[i].Trim(), CultureInfo.InvariantCulture);
			return result;
		}

		// "type;subId;count|type;subId;count"; an empty cell gives null (no cost, no reward), as its readers take it
		public static GameResData[] ParseGameResData(string value)
		{
			if (string.IsNullOrEmpty(value))
				return null;
			string[] items = value.Split(SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
			GameResData[] result = new GameResData[items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				uint[] v = GetArrayByString(items[i], SYMBOL_SECOND);
				result[i] = new GameResData();
				result[i].eGameResType = (EGameResType)v[0];
				result[i].subId = v.Length > 1 ? v[1] : 0;
				result[i].count = v.Length > 2 ? v[2] : 0;
			}
			return result;
		}

		// "heroId;direction;languageId|..."
		public static List<StoryDialog> ParesDialogData(string value)
		{
			List<StoryDialog> list = new List<StoryDialog>();
			if (string.IsNullOrEmpty(value))
				return list;
			foreach (string item in value.Split(SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries))
			{
				uint[] v = GetArrayByString(item, SYMBOL_SECOND);
				StoryDialog dialog = new StoryDialog();
				dialog.uiHeroID = v[0];
				dialog.eDirection = (EStoryDirection)v[1];
				dialog.uiLanguageID = v[2];
				list.Add(dialog);
			}
			return list;
		}
	}
}
