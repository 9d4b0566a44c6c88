/*
 * Shows one game resource as a compact icon with a count. The count is either written straight
 * into the label, with any crit mark appended, or handed to the label's animated value. Assigning
 * GameResData does all the work. Server-score base resources switch to a layout with a name label,
 * and resource types other than resource, item or equipment have the pixel-perfect resize undone
 * to a square of the original icon width.
 */
using GameBase.Language;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.UI.Component
{
    public class GameResSmallView : MonoBehaviour
    {
        public static string PrefabPath = "ui/game_res_small_view";

        public UISprite icon;

        public AutoIncreaseUILabel countLabel;

        public UILabel resName;

        /// <summary>
        /// When set, the count goes through the animated label's Value and the crit mark is not
        /// shown.
        /// </summary>
        public bool useIncreaseAni;

        private GameResData _gameResData;

        public void SetLabelColor(Color c)
        {
            countLabel.UILabel.color = c;
        }
        
        public GameResData GameResData
        {
            get { return _gameResData; }
            set
            {
                _gameResData = value;
                // Null is stored but the previous display stays as it was.
                if (_gameResData == null)
                {
                    return;
                }
                resName.gameObject.SetActive(false);
                if (useIncreaseAni)
                {
                    countLabel.Value = _gameResData.count;
                }
                else
                {
                    countLabel.UILabel.text = _gameResData.count.ToString();
                    if (_gameResData.critMark != null)
                    {
                        countLabel.UILabel.text += _gameResData.critMark;
                    }
                }
                icon.atlas = GameResUtil.GetGameResAtlas(_gameResData, false);
                icon.spriteName = GameResUtil.GetGameResIcon(_gameResData, false);
                icon.alpha = 1;

                // The original width is kept so the default case can restore it after
                // MakePixelPerfect; resource, item and equipment icons keep the sprite's native
                // size.
                int iconOrigW = icon.width;
                icon.MakePixelPerfect();

                switch (_gameResData.eGameResType)
                {
                    case EGameResType.RES:
                        switch ((EBaseResType)(int)_gameResData.subId)
                        {
                            // Server score draws the gold icon but hides it with zero alpha,
                            // leaving its name label. The two team entries keep their own icon
                            // visible and lay out name, icon and count left to right: the icon
                            // sits 26 pixels plus half its width past the name, and the count 10
                            // past the icon centre.
                            case EBaseResType.ServerScore:
                                icon.spriteName = GameResUtil.GetBaseResIcon(EBaseResType.Gold, false);
                                icon.MakePixelPerfect();
                                icon.alpha = 0;
                                resName.gameObject.SetActive(true);
                                resName.text = GameResUtil.GetBaseResName((EBaseResType)_gameResData.subId) +":";
                                break;
                            case EBaseResType.ServerTeamScore:
                            case EBaseResType.ServerTeamHonor:
                                icon.spriteName = GameResUtil.GetBaseResIcon((EBaseResType)_gameResData.subId, false);
                                icon.MakePixelPerfect();
                                icon.alpha = 1;
                                resName.gameObject.SetActive(true);
                                resName.text = GameResUtil.GetBaseResName((EBaseResType)_gameResData.subId) + ":";
                                icon.transform.localPosition = resName.transform.localPosition + new Vector3(26+icon.width / 2, 0, 0);
                                countLabel.transform.localPosition = icon.transform.localPosition + new Vector3(10, 0, 0);
                                break;
                        }

                        break;
                    case EGameResType.ITEM:
                        //不需要在这做特殊处理

                        break;
                    case EGameResType.EQUIP:
                        break;
                    default:
                        //先取消自动的PixelPerfect
                        icon.width = icon.height = iconOrigW;
                        break;
                }

            }
        }
    }
}
