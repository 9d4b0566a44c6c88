/*
 * Plays background music on one AudioSource and sound effects on AudioSources attached to the
 * target GameObjects. Effect sources are tracked per clip path in _effDic, which supports per-path
 * play limits and bulk stopping. A coroutine checks every 0.5 seconds, disabling finished sources
 * and pruning empty paths. On/off settings come from PlayerPrefs in Start. The static API goes
 * through _instance, so Awake must have run first.
 */
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Game.Model;
using Zenlavio.Setting.View;
using Zenlavio.Sound.View;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Mgr
{
    /// <summary>
    /// 声音管理器
    /// </summary>
    public class SoundMgr : MonoBehaviour
    {
        /// <summary>
        /// The single source for background music; PlayBG, BgEnable and BgVolume all drive it.
        /// </summary>
        public AudioSource bgAudioSource;

        /// <summary>
        /// Set once in Awake; a second instance makes Awake throw.
        /// </summary>
        private static SoundMgr _instance;

        /// <summary>
        /// 音效字典
        /// 备注：这里需要屏蔽掉短时间内一个声音的重复触发，
        /// 因此每次播放音效之前都检查一下当前是否正在播放同一个音效，
        /// 如果是则不开启另一个AudioSource对象去播放了
        /// </summary>
        private Dictionary<string, List<AudioSource>> _effDic;

        private void Awake()
        {
            if (_instance != null)
            {
                throw new System.Exception("SoundMgr must be singleton");
            }
            _instance = this;
            _effDic = new Dictionary<string, List<AudioSource>>();
        }

        private void Start()
        {
            // The coroutine is started by name and runs for this object's lifetime.
            StartCoroutine("UpdateCoroutine");
            // A stored 0 means off; a missing key defaults to 1, so music and effects start
            // enabled.
            _bgEnable = PlayerPrefs.GetInt(SettingView.SettingKey[0], 1) == 0 ? false : true;
            _effEnable = PlayerPrefs.GetInt(SettingView.SettingKey[1], 1) == 0 ? false : true;

            bgAudioSource.playOnAwake = false;
            // Disabling the source keeps music silent until BgEnable turns it back on.
            bgAudioSource.enabled = _bgEnable;

        }

        /// <summary>
        /// 主动清空gameObject挂载的AudioSource组件
        /// </summary>
        public static void ClearAudioSource(GameObject gameObject)
        {
            // Sources are disabled, not removed; PlayEff later reuses sources that are neither
            // playing nor enabled.
            if (gameObject == null) { return; }
            AudioSource[] audios = gameObject.GetComponents<AudioSource>();
            foreach (AudioSource ads in audios)
            {
                ads.enabled = false;
            }
        }


        /// <summary>
        /// 背景音乐开关
        /// </summary>
        private static bool _bgEnable = true;
        public static bool BgEnable
        {
            get
            {
                return _bgEnable;
            }
            set
            {
                // Acts only on a real change; turning music on replays whatever clip is assigned.
                if (_bgEnable != value)
                {
                    _bgEnable = value;
                    _instance.bgAudioSource.enabled = _bgEnable;
                    if (_bgEnable)
                    {
                        _instance.bgAudioSource.Play();
                    }
                    else
                    {
                        _instance.bgAudioSource.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// 音效开关
        /// </summary>
        private static bool _effEnable = true;
        public static bool EffEnable
        {
            get
            {
                return _effEnable;
            }
            set
            {
                if (_effEnable != value)
                {
                    _effEnable = value;
                    // Turning effects off stops and disables every tracked source and forgets all
                    // paths; turning them on resumes nothing.
                    if (!_effEnable)
                    {
                        foreach (KeyValuePair<string, List<AudioSource>> pair in _instance._effDic)
                        {
                            for (int i = 0; i < pair.Value.Count; i++)
                            {
                                AudioSource audioSource = pair.Value[i];
                                if (audioSource != null)
                                {
                                    audioSource.Stop();
                                    audioSource.enabled = false;
                                }
                            }
                            pair.Value.Clear();
                        }
                        _instance._effDic.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// 背景音乐声定
        /// </summary>
        private static float _bgVolume = 1f;
        private static float BgVolume
        {
            get
            {
                return _bgVolume;
            }
            set
            {
                // Applies straight to the background source when the value changes.
                if (_bgVolume != value)
                {
                    _bgVolume = value;
                    _instance.bgAudioSource.volume = _bgVolume;
                }
            }
        }

        /// <summary>
        /// 音效音量
        /// </summary>
        private static float _effVolume = 1f;
        public static float EffVolume
        {
            get
            {
                return _effVolume;
            }
            set
            {
                if (_effVolume != value)
                {
                    // Only sources started later pick this up, because PlayEff reads it when each
                    // sound begins.
                    _effVolume = value;
                }
            }
        }

        /// <summary>
        /// 播放背景音乐
        /// </summary>
        /// <param name="path">音乐路径，当path为空的时候就会把背景音乐停止掉</param>
        /// <param name="loop">是否循环播放</param>
        public static void PlayBG(string path, bool loop)
        {
            // A null or empty path stops the music instead of changing it.
            if (string.IsNullOrEmpty(path))
            {
                _instance.bgAudioSource.Stop();
                return;
            }
            // The path is appended straight to "sound", so "/bgm" loads "sound/bgm".
            AudioClip audioClip = ResMgr.instance.Load<AudioClip>("sound" + path); 

            if (null == audioClip)
            {
                _instance.bgAudioSource.Stop();
                return;
            }
            _instance.bgAudioSource.clip = audioClip;
            _instance.bgAudioSource.loop = loop;
            // The clip and loop flag are assigned even while music is off, so enabling it later
            // plays this clip.
            if (_bgEnable)
            {
                _instance.bgAudioSource.Play();
            }
        }

        /// <summary>
        /// An explicit type takes priority over the object's UISoundHelper; with no type and no
        /// helper the click-on sound plays. A helper set to Null plays nothing. The sound always
        /// plays on the UIMgr object, not on go.
        /// </summary>
        public static void PlayUI(GameObject go, EUISoundType type = EUISoundType.Null)
        {
            if (go == null)
            {
                return;
            }

            UISoundHelper helper = go.GetComponent<UISoundHelper>();
            if (type != EUISoundType.Null)
            {
                switch (type)
                {
                    case EUISoundType.On:
                        PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIClickOn);
                        break;
                    case EUISoundType.Off:
                        PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIClickOff);
                        break;
                }
            }
            else
            {
                if (helper == null)
                {
                    PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIClickOn);
                }
                else
                {
                    switch (helper.eUISoundType)
                    {
                        case EUISoundType.On:
                            PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIClickOn);
                            break;
                        case EUISoundType.Off:
                            PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIClickOff);
                            break;
                        case EUISoundType.Null:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Stops and disables every tracked effect source, then empties all lists and the
        /// dictionary.
        /// </summary>
        public static void ClearAllEff()
        {
            foreach (KeyValuePair<string, List<AudioSource>> pair in _instance._effDic)
            {
                for (int i = 0; i < pair.Value.Count; i++)
                {
                    AudioSource audioSource = pair.Value[i];
                    if (audioSource != null)
                    {
                        audioSource.Stop();
                        audioSource.enabled = false;
                    }
                }
                pair.Value.Clear();
            }
            _instance._effDic.Clear();
        }

        /// <summary>
        /// Stops and disables sources for every path not listed; their list entries stay until the
        /// coroutine prunes them as not playing.
        /// </summary>
        public static void ClearAllEffExcept(List<string> exceptSound)
        {
            foreach(KeyValuePair<string, List<AudioSource>> pair in _instance._effDic)
            {
                if (exceptSound.Contains(pair.Key))
                {
                    continue;
                }

                for (int i = 0; i < pair.Value.Count; i++)
                {
                    AudioSource audioSource = pair.Value[i];
                    if (audioSource != null)
                    {
                        audioSource.Stop();
                        audioSource.enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// 在gameObject上播放音效
        /// </summary>
        public static bool PlayEff(GameObject gameObject, string path)
        {
            // A limit of 0 means no limit on how many copies of this path play at once.
            return PlayEff(gameObject, path,0);
        }

        /// <summary>
        /// 有数量限制的音效
        /// </summary>
        /// <param name="limitCount">数量限制（等于0：无限制；大于0：明确限制）</param>
        public static bool PlayEff(GameObject gameObject, string path, int limitCount)
        {
            return PlayEff(gameObject, path, limitCount, false);
        }

        public static bool PlayEff(GameObject gameObject, string path, int limitCount, bool loop)
        {
            // Returns false, and plays nothing, when effects are off, the object is missing or
            // inactive, the path is empty, or the path is already at its limit.
            if (!_effEnable)
            {
                return false;
            }
            if (gameObject == null || !gameObject.activeInHierarchy)
            {
                return false;
            }
            if (string.IsNullOrEmpty(path)) { return false; }
            // With limitCount 2 and two tracked sources for this path, a third request is refused;
            // finished sources still count until the coroutine removes them.
            if (limitCount > 0 && _instance._effDic.ContainsKey(path) && _instance._effDic[path].Count >= limitCount)
            {
                return false;
            }

            // A clip that cannot be loaded is logged and reported as false.
            AudioClip audioClip = Language.instance.Load<AudioClip>("sound" + path);
            if (null == audioClip)
            {
                GameBase.MDebug.Log("未找到音效文件:" + path);
                return false;
            }

            AudioSource audioSource = null;
            // Only a source that is both stopped and disabled is reused; one that finished but is
            // still enabled waits for the coroutine to disable it, so a new source is added
            // meanwhile.
            AudioSource[] audioSources = gameObject.GetComponents<AudioSource>();
            foreach (AudioSource sound in audioSources)
            {
                if (!sound.isPlaying && !sound.enabled)
                {
                    audioSource = sound;
                    break;
                }
            }

            if (audioSource == null)
            {
                audioSource = gameObject.AddComponent<AudioSource>();
            }

            // Every reused or new source is reset fully, so no settings carry over from its
            // previous clip.
            audioSource.volume = _effVolume;
            audioSource.loop = loop;
            audioSource.playOnAwake = false;
            audioSource.clip = audioClip;
            audioSource.rolloffMode = AudioRolloffMode.Linear;
            audioSource.enabled = true;
            audioSource.Play();

            List<AudioSource> temp;
            if (_instance._effDic.ContainsKey(path))
            {
                temp = _instance._effDic[path];
                temp.Add(audioSource);
                //只有limitCount > 0时才做数量限制
                if (limitCount > 0)
                {
                    // Sources are appended in play order, so trimming stops and disables from the
                    // front, oldest first.
                    while (temp.Count > limitCount)
                    {
                        AudioSource audioSource2 = temp[0];
                        temp.RemoveAt(0);
                        if (audioSource2 != null)
                        {
                            audioSource2.Stop();
                            audioSource2.enabled = false;
                        }
                    }
                }
            }
            else
            {
                // The first play of a path creates its tracking list.
                temp = new List<AudioSource>();
                temp.Add(audioSource);
                _instance._effDic.Add(path, temp);
            }
            return true;
        }

        /// <summary>
        /// Every 0.5 seconds, drops destroyed sources and disables and removes finished ones, and
        /// removes paths whose list becomes empty. A list [playing, stopped, null] ends as
        /// [playing].
        /// </summary>
        private IEnumerator UpdateCoroutine()
        {
            WaitForSeconds wfs = new WaitForSeconds(0.5f);
            while (true)
            {
                // Keys are copied because entries are removed from _effDic while looping.
                List<string> keys = new List<string>(_effDic.Keys);
                for (int i = 0, count = keys.Count; i < count; i++)
                {
                    List<AudioSource> audioSourceList = _effDic[keys[i]];
                    // j moves on only when an entry is kept, since RemoveAt shifts the next entry
                    // into slot j.
                    for (int j = 0; j < audioSourceList.Count;)
                    {
                        AudioSource tmpAudioSource = audioSourceList[j];
                        if (tmpAudioSource == null)
                        {
                            audioSourceList.RemoveAt(j);
                        }
                        else
                        {
                            if (tmpAudioSource.isPlaying)
                            {
                                j++;
                            }
                            else
                            {
                                tmpAudioSource.enabled = false;
                                audioSourceList.RemoveAt(j);
                            }
                        }
                    }
                    if (audioSourceList.Count==0)
                    {
                        _effDic.Remove(keys[i]);
                    }
                }
                yield return wfs;
            }
        }
    }
}
