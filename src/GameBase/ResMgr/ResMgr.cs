using UnityEngine;

namespace GameBase.ResMgr
{
	// Loads the game's assets by path; this client holds them all in its Resources.
	public class ResMgr
	{
		public static readonly ResMgr instance = new ResMgr();

		// Remote root of the resources of the chosen server ("<resBasePath><resVer>/").
		public string basePath = string.Empty;

		// Resources split into a separate download; this client ships them all.
		public bool splitRes;

		public ManifestInfo localManifest;

		public ManifestInfo remoteManifest;

		public Object Load(string path)
		{
			return Resources.Load(path);
		}

		public T Load<T>(string path) where T : Object
		{
			return Resources.Load<T>(path);
		}

		public void LoadLocalManifest()
		{
			localManifest = ResUtil.GetManifestFromLocal();
		}

		public void RemoveAllRes()
		{
			Resources.UnloadUnusedAssets();
		}
	}
}
