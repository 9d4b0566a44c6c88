/*
 * Two-step update of downloaded resources, driven by callbacks. CheckVersion fetches the remote
 * manifest, stores it on ResMgr, builds the list of files whose hash differs or that are missing
 * on disk, and reports their total bytes and count through checkedVersionHandler. Preload follows:
 * it downloads each listed file in turn with progress reports, then saves the manifest text and
 * makes the remote manifest the local one before calling completeHandler. Both steps run as
 * coroutines on a singleton created on first access.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace GameBase.ResMgr
{
	// Compares the remote manifest of ResMgr.basePath with the local one and downloads the files that changed.
	public class ResPreload : MonoBehaviour
	{
		private static ResPreload _instance;

		public static ResPreload instance
		{
			get
			{
				if (_instance == null)
					_instance = new GameObject("ResPreload").AddComponent<ResPreload>();
				return _instance;
			}
		}

		public Action<ResPreload, long, int> checkedVersionHandler;
		public Action<ResPreload, string, float, int, int, float> progressHandler;
		public Action<ResPreload> completeHandler;

		private readonly List<AssetInfo> _loadList = new List<AssetInfo>();
		/// <summary>
		/// Raw text of the remote manifest, kept from CheckVersion so Preload can save it
		/// unchanged.
		/// </summary>
		private string _manifestText = string.Empty;

		private void OnDestroy()
		{
			if (_instance == this)
				_instance = null;
		}

		public void CheckVersion(List<Regex> specialAbPath)
		{
			StartCoroutine(CheckVersionCoroutine(specialAbPath));
		}

		private IEnumerator CheckVersionCoroutine(List<Regex> specialAbPath)
		{
			WWW www = new WWW(ResMgr.instance.basePath + ResUtil.MANIFEST + ResUtil.dynamicSuffix);
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
				MDebug.LogError("manifest: " + www.error);
			// On error the text is empty and parses to a manifest with no entries, so nothing is
			// queued and the reported totals are zero.
			_manifestText = string.IsNullOrEmpty(www.error) ? www.text : string.Empty;
			ManifestInfo remote = ManifestInfo.Parse(_manifestText);
			ManifestInfo local = ResMgr.instance.localManifest;
			ResMgr.instance.remoteManifest = remote;
			_loadList.Clear();
			long totalLength = 0;
			foreach (AssetInfo info in remote.assetDic.Values)
			{
				// Paths matching any of the given patterns are never queued here.
				if (specialAbPath.Exists(r => r.IsMatch(info.path)))
					continue;
				AssetInfo old;
				string localPath;
				// Skipped only when the local manifest has the path with the same hash and the
				// file exists on disk; anything else is queued.
				if (local != null && local.assetDic.TryGetValue(info.path, out old) && old.hash == info.hash && ResUtil.ExistsInLocal(info.path, out localPath))
					continue;
				_loadList.Add(info);
				totalLength += info.Length;
			}
			if (checkedVersionHandler != null)
				checkedVersionHandler(this, totalLength, _loadList.Count);
		}

		public void Preload()
		{
			StartCoroutine(PreloadCoroutine());
		}

		private IEnumerator PreloadCoroutine()
		{
			for (int i = 0; i < _loadList.Count; i++)
			{
				AssetInfo info = _loadList[i];
				float startTime = Time.realtimeSinceStartup;
				WWW www = new WWW(ResMgr.instance.basePath + info.path + ResUtil.dynamicSuffix);
				// Progress is reported every frame while the request runs.
				while (!www.isDone)
				{
					ReportProgress(info, www.progress, i, startTime);
					yield return null;
				}
				if (string.IsNullOrEmpty(www.error))
					ResUtil.Save2Local(info.path, www.bytes);
				else
					MDebug.LogError(info.path + ": " + www.error);
				// Reported once more with progress 1 and the number of files done, e.g. 3 after
				// the third file.
				ReportProgress(info, 1f, i + 1, startTime);
			}
			ResUtil.Save2Local(ResUtil.MANIFEST, Encoding.UTF8.GetBytes(_manifestText));
			// After the loop the local manifest becomes the remote one read by CheckVersion.
			ResMgr.instance.localManifest = ResMgr.instance.remoteManifest;
			if (completeHandler != null)
				completeHandler(this);
		}

		private void ReportProgress(AssetInfo info, float progress, int currentNum, float startTime)
		{
			// Elapsed time is floored at 1 ms so the speed below never divides by zero.
			float time = Mathf.Max(Time.realtimeSinceStartup - startTime, 0.001f);
			if (progressHandler != null)
				progressHandler(this, info.path, progress, _loadList.Count, currentNum, info.Length * progress / time);
		}
	}
}
