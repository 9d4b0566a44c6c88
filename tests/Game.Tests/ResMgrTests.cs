/*
 * Points ResMgr.instance.basePath at a fresh temporary folder and clears locally saved bundles
 * before and after each test. CheckVersion compares the remote manifest with localManifest and
 * reports the bytes and file count to fetch, and Preload then downloads them and saves the
 * manifest. Dispose resets the shared ResMgr fields so later tests start empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using GameBase.ResMgr;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The resource update that the start runs when the chosen server names a resource version: manifest, check, download.
	public class ResMgrTests : IDisposable
	{
		readonly string _remote = Path.Combine(Path.GetTempPath(), "rules-res-" + Guid.NewGuid().ToString("N"));

		public ResMgrTests()
		{
			InProcess.Ready();
			Directory.CreateDirectory(_remote);
			ResUtil.DelAllLocalAbRes();
			ResMgr.instance.basePath = _remote + "/";
		}

		public void Dispose()
		{
			ResUtil.DelAllLocalAbRes();
			ResMgr.instance.localManifest = ResMgr.instance.remoteManifest = null;
			ResMgr.instance.basePath = string.Empty;
			Directory.Delete(_remote, true);
		}

		[Fact]
		public void Check_LoadsOnlyChangedOrMissingFilesOutsideTheSkippedPaths_AndPreloadKeepsThemAndTheManifest()
		{
			// same.ab matches its hash and is saved locally, new.ab's hash changed, and gone.ab
			// has no local file. That gives 20 + 30 = 50 bytes in 2 files, while the broken line
			// and the i18n_zh_cn entry, which the skip pattern matches, are not fetched.
			File.WriteAllText(Path.Combine(_remote, ResUtil.MANIFEST), "same.ab,h1,10\nnew.ab,h2,20\ngone.ab,h3,30\nbroken\r\ni18n_zh_cn/x.ab,h4,40\n");
			File.WriteAllText(Path.Combine(_remote, "new.ab"), "N");
			File.WriteAllText(Path.Combine(_remote, "gone.ab"), "G");
			ResUtil.Save2Local("same.ab", new byte[] { 1 });
			ResMgr.instance.localManifest = ManifestInfo.Parse("same.ab,h1,10\nnew.ab,old,20\ngone.ab,h3,30\n");
			long length = -1; int count = -1; bool complete = false;
			ResPreload preload = ResPreload.instance;
			preload.checkedVersionHandler = (p, l, n) => { length = l; count = n; };
			preload.completeHandler = p => complete = true;
			preload.CheckVersion(new List<Regex> { new Regex("^i18n_zh_cn") });
			Assert.True(InProcess.RunUntil(() => count >= 0, 5000));
			Assert.Equal((50L, 2), (length, count));
			preload.Preload();
			Assert.True(InProcess.RunUntil(() => complete, 5000));
			Assert.True(ResUtil.ExistsInLocal("gone.ab", out string path));
			Assert.Equal("G", File.ReadAllText(path));
			// The saved manifest has 4 entries: same.ab, new.ab, gone.ab and the skipped
			// i18n_zh_cn entry, but not the broken line.
			Assert.Equal(4, ResUtil.GetManifestFromLocal().assetDic.Count);
			UnityEngine.Object.DestroyImmediate(preload.gameObject);
		}
	}
}
