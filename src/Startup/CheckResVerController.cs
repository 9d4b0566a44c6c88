/*
 * Checks whether the locally stored asset bundles match the resource version in the base config
 * and, if not, downloads the difference before start-up continues. CheckResVersion either finishes
 * at once or subscribes to the preloader's version check; CheckResVersionComplete asks the player
 * to confirm the download size; LoadUpdateRes starts the preload and the progress and complete
 * handlers report analytics and store the new version. Each path ends by calling the stored
 * callback with the seconds spent since the check began.
 */
using System;
using System.Text.RegularExpressions;
using GameBase.ResMgr;
using UnityEngine;
using Zenlavio.Util;
using Zenlavio.Game.Model;
using GameBase.Language;
using System.Collections.Generic;
using GameBase;
using Zenlavio.Platform;
using Zenlavio.UI;
using Zenlavio.Platform.Sdk;

namespace Zenlavio.Startup
{
    /// <summary>
    /// 检查资源版本
    /// </summary>

    public class CheckResVerController : MonoBehaviour
    {
        /// <summary>
        /// PlayerPrefs key holding the resource version of the last finished update.
        /// </summary>
        public const string RES_VER = "ZENLAVIO_RES_VER_FAN";

        /// <summary>
        /// PlayerPrefs key holding the language of the previous launch, so a language change forces
        /// a re-check.
        /// </summary>
        private const string OLD_LANGUAGE = "ZENLAVIO_OLD_LANGUAGE_RES_VER";

        public static CheckResVerController instance;

        private Func<float, bool> _completeFunc;

        private float _checkResVersionStartTime;


        private void Awake()
        {
            // A second instance throws, so only one controller may exist at a time.
            if (instance != null) throw new Exception("CheckResVerController must be singleton");
            instance = this;
        }

        private void OnDestroy()
        {
            instance = null;
        }

        /// <summary>
        /// 检查更新
        /// 
        /// </summary>
        /// <param name="progress"></param>
        public void CheckResVersion(Func<float, bool> completeFunc)
        {
            _checkResVersionStartTime = Time.realtimeSinceStartup;
            PlatformController.instance.TalkingUmengDataEvent("Check_Game_ResourceVersion");
            _completeFunc = completeFunc;

            if (string.IsNullOrEmpty(GameProxy.instance.baseConfigVO.resVer))
            {
                // With no resource version configured, all local bundles and the stored version
                // are dropped and start-up continues without a check.
                ResUtil.DelAllLocalAbRes();
                ResMgr.instance.localManifest = null;
                // The argument is seconds since the check began; the callback's bool result is not
                // used.
                _completeFunc(Time.realtimeSinceStartup - _checkResVersionStartTime);
                PlayerPrefs.DeleteKey(RES_VER);
                GameProxy.instance.UpdateGameVersion();
            }
            else
            {
                ResMgr.instance.LoadLocalManifest();
                var resVer = PlayerPrefs.GetString(RES_VER, string.Empty);
                // A missing key reads as language 0, so any other current language counts as a
                // change on first launch. The new language is saved at once.
                ELanguageType oldLanguage = (ELanguageType)PlayerPrefs.GetInt(OLD_LANGUAGE, 0);
                ELanguageType newLanguage = GameBase.Language.Language.instance.CurrentLanguage;
                bool notLanguage = oldLanguage != newLanguage;
                PlayerPrefs.SetInt(OLD_LANGUAGE, (int)newLanguage);
                // A check runs if the stored version differs, no local manifest exists, or the
                // language changed.
                if (resVer != GameProxy.instance.baseConfigVO.resVer || ResUtil.GetManifestFromLocal() == null || notLanguage)
                {
                    Alert.ShowWaitingView();
                    ResPreload.instance.checkedVersionHandler += CheckResVersionComplete;
                    List<Regex> specialAbPath = new List<Regex>();
                    // Builds patterns for languages 1 through 5 except the current one, each
                    // matching bundle paths that start with "i18n_" plus the language's enum name,
                    // and passes them to the version check.
                    for (int languageType = 1; languageType < 6; languageType++)
                    {
                        var l = (ELanguageType)languageType;
                        if (l == GameBase.Language.Language.instance.CurrentLanguage)
                        {
                            continue;
                        }
                        specialAbPath.Add(new Regex("^i18n_" + l));
                    }
                    ResPreload.instance.CheckVersion(specialAbPath);
                }
                else
                {
                    _completeFunc(Time.realtimeSinceStartup - _checkResVersionStartTime);
                }
            }
        }

        private void CheckResVersionComplete(ResPreload target, long totalLength, int totalNum)
        {
            Alert.HideWaitingView();
            ResPreload.instance.checkedVersionHandler -= CheckResVersionComplete;
            if (totalNum > 0)
            {
                // Bytes become kilobytes, with a floor of 0.01. For example 512 bytes gives 0.5
                // and "0.5kb", 5 bytes gives 0.01kb, and 3145728 bytes gives 3072 kb, which is
                // shown as "3M".
                float length = totalLength / 1024f;
                if (length < 0.01f) length = 0.01f;
                string size;
                if (length < 1024)
                {
                    var l = System.Math.Round(length, 2);
                    size = l + "kb";
                }
                else
                {
                    size = (System.Math.Round(length / 1024, 2).ToString() + "M");
                }
                PlatformController.instance.TalkingUmengDataEvent("Loading_Update_Resource");
                // Entry 10220101 gets the target version, file count and size; only confirming
                // starts the download.
                Alert.Confirm(string.Empty, GameBase.Language.Language.GetLanguageById(10220101, new object[]
                    {
                        GameProxy.instance.baseConfigVO.resVer,
                        totalNum,
                        size
                    }), LoadUpdateRes);
            }
            else
            {
                _completeFunc(Time.realtimeSinceStartup - _checkResVersionStartTime);
            }
        }

        private void LoadUpdateRes()
        {
            Startup.instance.LoginView.ShowLoading(true);
            ResPreload.instance.progressHandler += LoadUpdateResProgress;
            ResPreload.instance.completeHandler += LoadUpdateResComplete;
            ResPreload.instance.Preload();
        }

        private int _oldCurrentNum = -1;

        private void LoadUpdateResProgress(ResPreload target, string subPath, float progress, int totalNum, int currentNum, float loadSpeed)
        {
            //report update progress
            if (_oldCurrentNum != currentNum)
            {
                _oldCurrentNum = currentNum;
                PlatformController.instance.TalkingUmengDataEvent("Update_Resource_Progress" + _oldCurrentNum);
            }

            //report asset info
            AssetInfo assetInfo;
            // Size stays -1 when the remote manifest has no entry for the path; current size is
            // that size times progress, and speed is divided by 1024.
            long length = -1;
            if (ResMgr.instance.remoteManifest.assetDic.TryGetValue(subPath, out assetInfo))
            {
                length = assetInfo.Length;
            }
            SdkBase.instance.CommonUnityCallSdk("Default", "ReportGameResLoading", string.Format("ResName={0}|ResVersion={1}|TotalSize={2}|CurrentSize={3}|Speed={4}", subPath, GameProxy.instance.baseConfigVO.resVer, length, (long)(length * progress), loadSpeed / 1024));
            Startup.instance.LoginView.SetLoadingProgress(progress, totalNum, currentNum);
        }

        private void LoadUpdateResComplete(ResPreload target)
        {
            PlatformController.instance.TalkingUmengDataEvent("Update_Resource_End");
            UIMgr.instance.Close("ui/loading/loading_view");

            // Handlers are removed before loaded resources are released so no late progress call
            // touches them.
            ResPreload.instance.completeHandler -= LoadUpdateResComplete;
            ResPreload.instance.progressHandler -= LoadUpdateResProgress;
            ResMgr.instance.RemoveAllRes();

            // The new version is saved and flushed before the callback, so a later launch with the
            // same config skips the download.
            PlayerPrefs.SetString(RES_VER, GameProxy.instance.baseConfigVO.resVer);
            PlayerPrefs.Save();

            Destroy(ResPreload.instance);
            _completeFunc(Time.realtimeSinceStartup - _checkResVersionStartTime);
            GameProxy.instance.UpdateGameVersion();
        }
    }
}
