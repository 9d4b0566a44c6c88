/*
 * Path helpers and file access for locally stored resources: every resource sub-path resolves
 * against one root, the manifest is stored there under the name MANIFEST, and reading it back
 * parses it into a ManifestInfo. Also turns byte arrays into MD5 digests as hex text and builds
 * the local and remote chat folder paths.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Zenlavio.Game.Model;

namespace GameBase.ResMgr
{
	// Files of downloaded resources and chat clips under Application.persistentDataPath.
	public static class ResUtil
	{
		public const string MANIFEST = "manifest";

		// Appended to the remote file names of a resource version starting with "s".
		public static string dynamicSuffix = string.Empty;

		private static string LocalRoot
		{
			// Sub-paths are appended as they are, so one like "a/b" lands in a subfolder, which
			// Save2Local creates.
			get { return Application.persistentDataPath + "/res/" + EResPlatform.android + "/ab/"; }
		}

		public static string EncryptMD5(byte[] data)
		{
			using (MD5 md5 = MD5.Create())
			{
				StringBuilder sb = new StringBuilder();
				foreach (byte b in md5.ComputeHash(data))
					sb.Append(b.ToString("x2"));
				return sb.ToString();
			}
		}

		public static bool ExistsInLocal(string subPath, out string localPath)
		{
			localPath = LocalRoot + subPath;
			return File.Exists(localPath);
		}

		public static void Save2Local(string subPath, byte[] data)
		{
			string localPath = LocalRoot + subPath;
			// Creates any missing folders first; an existing file is overwritten.
			Directory.CreateDirectory(Path.GetDirectoryName(localPath));
			File.WriteAllBytes(localPath, data);
		}

		public static void DelAllLocalAbRes()
		{
			// Removes the whole root including the saved manifest, so GetManifestFromLocal returns
			// null afterwards.
			if (Directory.Exists(LocalRoot))
				Directory.Delete(LocalRoot, true);
		}

		public static ManifestInfo GetManifestFromLocal()
		{
			string localPath;
			if (!ExistsInLocal(MANIFEST, out localPath))
				return null;
			return ManifestInfo.Parse(File.ReadAllText(localPath));
		}

		public static string GetLocalChatPath()
		{
			return Application.persistentDataPath + "/chat/";
		}

		public static string GetRemoteChatPath()
		{
			return "http://" + GameProxy.instance.baseConfigVO.gameServerHost + "/chat/";
		}
	}
}
