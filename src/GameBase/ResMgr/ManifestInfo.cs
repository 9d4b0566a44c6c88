/*
 * Parses a text manifest into a dictionary keyed by path and writes it back in the same line form.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace GameBase.ResMgr
{
	/// <summary>
	/// One manifest entry: the hash is compared to spot changed files, and Length is the byte count
	/// summed for download totals.
	/// </summary>
	public class AssetInfo
	{
		public string path;
		public string hash;
		public long Length;
	}

	// The list of resource files of one version: a line "path,hash,length" per file.
	public class ManifestInfo
	{
		public Dictionary<string, AssetInfo> assetDic = new Dictionary<string, AssetInfo>();

		public static ManifestInfo Parse(string text)
		{
			ManifestInfo manifest = new ManifestInfo();
			// Both CR and LF split lines and empty pieces are dropped, so CRLF text parses the
			// same as LF.
			foreach (string line in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] cells = line.Split(',');
				// Lines with fewer than three cells are skipped; extra cells are ignored.
				if (cells.Length < 3)
					continue;
				AssetInfo info = new AssetInfo();
				info.path = cells[0];
				info.hash = cells[1];
				// Invariant culture; a non-numeric length throws FormatException and ends the
				// whole parse.
				info.Length = long.Parse(cells[2], CultureInfo.InvariantCulture);
				// A repeated path keeps the last line seen.
				manifest.assetDic[info.path] = info;
			}
			return manifest;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			foreach (AssetInfo info in assetDic.Values)
				sb.Append(info.path).Append(',').Append(info.hash).Append(',').Append(info.Length).Append('\n');
			return sb.ToString();
		}
	}
}
