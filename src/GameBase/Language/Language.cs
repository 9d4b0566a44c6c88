/*
 * Localization singleton. InitPreCompileLanguage parses the allowed languages, picks the current
 * one from the saved choice, a configured default or the system language, and loads two CSV tables
 * of id-to-text entries. GetLanguageById looks up and formats those texts. Load tries a
 * language-specific resource path before the plain one. Setting CurrentLanguage to a new value
 * saves it and reloads the game. GetLanguageFromI18N resolves strings that carry a JSON map keyed
 * by language name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zenlavio.Util;
using GameBase.ResMgr;
using Zenlavio.Game;
using Zenlavio.Protocol;
using MiniJSON;

namespace GameBase.Language
{
    public class Language:MonoBehaviour
    {
        const string CURRENT_LANGUAGE_KEY = "CURRENT_LANGUAGE_KEY_ZENLAVIO";
        /// <summary>
        /// Languages this build allows, filled from every entry after the first in the init string.
        /// </summary>
        List<ELanguageType> _preCompileLanguageTypeList = new List<ELanguageType>();
        ELanguageType _preCompileLanguageTypeDefault;

        public Action                           initPreCompileLanguageCompleteHandler;
        public List<ELanguageType>              PreCompileLanguageTypeList
        {
            get
            {
                return _preCompileLanguageTypeList;
            }
        }
        public void InitPreCompileLanguage(string value)
        {
            _preCompileLanguageTypeList.Clear();
            // The first underscore-separated number becomes the default, and the rest form the
            // allowed list. For example, "2_1_2" gives default 2 and allowed values 1 and 2, cast
            // to the enum.
            uint[] valueList=CSVUtil.GetArrayByString(value, '_');
            _preCompileLanguageTypeDefault = (ELanguageType)valueList[0];
            for (int i = 1, t = valueList.Length; i < t; ++i)
            {
                _preCompileLanguageTypeList.Add((ELanguageType)valueList[i]);
            }
            // The language must be chosen before the tables load, because ParseCSVString goes
            // through Load, whose path depends on it.
            InitLanguage();

            //init 规则需要预加载的两个表
            instance.Clear();
            instance.ParseCSVString("config/words");
            instance.ParseCSVString("config/uiwords");

            if (initPreCompileLanguageCompleteHandler != null)
                initPreCompileLanguageCompleteHandler();
		}

        public static string GetLanguageFromI18N(LString lString)
        {
            if (lString.type == (uint)ELStringType.E_JSON)
            {
                Dictionary<string, object> lStringDic = Json.Deserialize(lString.str) as Dictionary<string, object>;
                // The JSON object is keyed by the enum name, for example "en_us". In this branch a
                // missing key or a non-object result throws to the caller.
                return lStringDic[instance.CurrentLanguage.ToString()].ToString();
            }
            else if (lString.type == (uint)ELStringType.E_CYPHER)
            {
                try
                {
                    // Same lookup as the JSON case, but any failure is swallowed and the raw
                    // string is returned.
                    Dictionary<string, object> lStringDic = Json.Deserialize(lString.str) as Dictionary<string, object>;
                    return lStringDic[instance.CurrentLanguage.ToString()].ToString();
                }
                catch (Exception)
                {

                }
            }

            // Other types, and cypher strings that fail to resolve, return the raw text.
            return lString.str;
        }

        public static Language          instance;


        #region MonoBehaviour
        void Awake()
        {
            if (instance != null)
            {
                throw new Exception("Language must be singleton");
            }
            instance = this;
        }
        void OnDestroy()
        {
            instance = null;
        }
        #endregion

        //根据id拿文本
        public static string GetLanguageById(uint id, params object[] values)
        {
            string result = string.Empty;

            // Id 0, or no live instance, gives an empty string.
            if (id==0 || instance == null)
            {
                return result;
            }

            if (!instance._languageDic.TryGetValue(id, out result))
            {
                // A missing id returns a readable message instead of an empty string and skips
                // formatting.
                result = string.Format("can not find id:{0} from language dic", id);
                MDebug.LogWarning(result);
            }
            else
            {
                if (values.Length > 0)
                {
                    // Formatting happens only when arguments are given, so a text containing
                    // braces is returned as is when no arguments are passed.
                    result = string.Format(result, values);
                }
            }

            // The removal also applies to the not-found message. Replace is case-sensitive, so
            // only "VIP" and "vip" are removed.
            if (Zenlavio.Game.Model.GameProxy.instance.ShowVip() == false)
            {
                result = result.Replace("VIP", string.Empty);
                result = result.Replace("vip", string.Empty);
            }

            return result;
        }

        /// <summary>
        /// Display names in their own language. none and unlisted values give an empty string.
        /// </summary>
        public static string GetLanguageName(ELanguageType type)
        {
            string result = string.Empty;
            switch (type)
            {
                case ELanguageType.none:
                    break;
                case ELanguageType.zh_cn:
                    result = "简体中文";
                    break;
                case ELanguageType.zh_tw:
                    result = "繁體中文";
                    break;
                case ELanguageType.en_us:
                    result = "English";
                    break;
            }
            return result;
        }

        /// <summary>
        /// For "ui/logo" with en_us current, "i18n_en_us/ui/logo" is tried first. For zh_cn both
        /// attempts use the same path.
        /// </summary>
        public UnityEngine.Object Load(string path)
        {
            UnityEngine.Object returnObject=null;

            //首先加载多语言下的资源
            string i18NPath=instance.GetI18nPath(path);

            returnObject = ResMgr.ResMgr.instance.Load(i18NPath);

            //如果为空则加载原始资源
            if (returnObject == null)
            {
                returnObject = ResMgr.ResMgr.instance.Load(path);
            }

            return returnObject;
        }

        /// <summary>
        /// Same fallback as the non-generic Load, typed through ResMgr's generic load.
        /// </summary>
        public T Load<T>(string path) where T:UnityEngine.Object
        {
            T returnObject=null;
            //首先加载多语言下的资源
            string i18NPath = instance.GetI18nPath(path);
            returnObject = ResMgr.ResMgr.instance.Load<T>(i18NPath);

            //如果为空则加载原始资源
            if (returnObject == null)
            {
                returnObject = ResMgr.ResMgr.instance.Load<T>(path);
            }

            return returnObject;
        }

        /// <summary>
        /// 清空
        /// </summary>
        public void Clear()
        {
            _languageDic.Clear();
        }

        public void ParseCSVString(string csvPath)
        {
            string file = instance.Load<TextAsset>(csvPath).text;
            string[] lines = file.Split(CSVUtil.SYMBOL_LINE, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 1, lineCount = lines.Length; i < lineCount; ++i)
            {
                string content = lines[i];
                string[] fields = content.Split(CSVUtil.SYMBOL_FIELD, 2);
                _languageDic.Add(uint.Parse(fields[0]), fields[1].Replace("\\n", "\n"));
            }

        }

        public string GetI18nPath(string path)
        {
            // Simplified Chinese uses the plain paths, and every other language adds the i18n
            // prefix.
            if (_currentLanguage == ELanguageType.zh_cn)
            {
                return path;
            }
            else
            {
                return string.Format("i18n_{0}/{1}", _currentLanguage.ToString(), path);
            }
        }

        private void InitLanguage()
        {
            // The saved choice reads as 0 when nothing has been stored.
            ELanguageType current = (ELanguageType)PlayerPrefs.GetInt(CURRENT_LANGUAGE_KEY, 0);

            // With exactly one allowed language, it wins over both the saved choice and the
            // default. An empty list falls into the else branch, where no saved value can match.
            if (_preCompileLanguageTypeList.Count == 1)
            {
                _currentLanguage = _preCompileLanguageTypeList[0];
            }
            else
            {
                if (current == ELanguageType.none || (!_preCompileLanguageTypeList.Contains(current)))
                {
                    if (_preCompileLanguageTypeDefault == ELanguageType.none)
                    {
                        // The system language is used only when there is no usable saved choice
                        // and no default. Chinese maps to zh_cn and everything else to en_us.
                        switch (Application.systemLanguage)
                        {
                            case SystemLanguage.Chinese:
                                {
                                    _currentLanguage = ELanguageType.zh_cn;
                                    break;
                                }
                            case SystemLanguage.English:
                                {
                                    _currentLanguage = ELanguageType.en_us;
                                    break;
                                }
                            default:
                                {
                                    _currentLanguage = ELanguageType.en_us;
                                    break;
                                }
                        }
                    }
                    else
                    {
                        _currentLanguage = _preCompileLanguageTypeDefault;
                    }
                }
                else
                {
                    _currentLanguage = current;
                }
            }
            
        }

        public ELanguageType CurrentLanguage
        {
            get
            {
                return _currentLanguage;
            }
            set
            {
                // Only a real change saves and reloads; assigning the current value does nothing.
                if (_currentLanguage != value)
                {
                    _currentLanguage = value;
                    PlayerPrefs.SetInt(CURRENT_LANGUAGE_KEY, (int)_currentLanguage);
                    GameController.instance.ReLoadGame();
                }
            }
        }

        ELanguageType _currentLanguage = ELanguageType.none;
        /// <summary>
        /// Id-to-text table filled by ParseCSVString and emptied by Clear.
        /// </summary>
        Dictionary<uint, string> _languageDic = new Dictionary<uint, string>();
    }

}
