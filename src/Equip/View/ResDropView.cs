/*
 * Shows one source of a resource and lets the player jump there. Setting Data fills the label
 * according to the drop type (map stage, shop or plain text id). ClickGetWayHandler then uses the
 * MapData or ShopData cached by that fill to navigate, so Data must be set to a non-null value
 * before a click.
 */
using GameBase.Language;
using Zenlavio.Item.Model;
using Zenlavio.Map.Controller;
using Zenlavio.Map.Model;
using Zenlavio.Shop.Controller;
using Zenlavio.Shop.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.View;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Equip.View
{
    /// <summary>
    /// 掉落具体view
    /// </summary>
    public class ResDropView : MonoBehaviour
    {
        /// <summary>
        /// 掉落描述数据
        /// </summary>
        private DropData _data;
        /// <summary>
        /// 装备描述
        /// </summary>
        public DropData Data
        {
            set
            {
                _data = value;
                // Null is stored without a refresh.
                if (value != null)
                {
                    SetInfo();
                }
            }
        }

        /// <summary>
        /// 掉落描述词条
        /// </summary>
        public UILabel describe;
        /// <summary>
        /// 显示初始等级
        /// </summary>
        public StarView sv;

        private ShopData sd;
        private MapData md;

        private void SetInfo()
        {
            string word = string.Empty;
            // The star view is hidden for every type.
            sv.gameObject.SetActive(false);
            switch (_data.type)
            {
                case EDropType.Map:
                    {
                        md = MapData.GetMapData(_data.subID);
                        var mi = MapProxy.instance.GetMapInfo(md.mapID);
                        // The lock state chooses the outer format: a locked map uses text 10250020
                        // and an open one uses 10250016. The chapter text from 10250015 fills the
                        // first slot and the stage name fills the second.
                        word = string.Format(mi.m_bLock ? Language.GetLanguageById(10250020) : Language.GetLanguageById(10250016), string.Format(Language.GetLanguageById(10250015), md.chapterID), Language.GetLanguageById(md.nameWordsID));
                        describe.color = Color.red;
                    }
                    break;
                case EDropType.Shop:
                    {
                        sd = ShopData.GetShopData(_data.subID);
                        word = Language.GetLanguageById(sd.shopNameUIWordsID);
                    }
                    break;
                case EDropType.Words:
                    {
                        word = Language.GetLanguageById(_data.subID);
                    }
                    break;
                // An unknown type logs an error and leaves the label empty.
                default:
                    MDebug.LogError("掉落信息有误");
                    break;
            }

            describe.text = word;
        }


        /// <summary>
        /// 点击来源后进行跳转
        /// </summary>
        public void ClickGetWayHandler()
        {

            switch (_data.type)
            {
                case EDropType.Map:
                    {
                        MDebug.Log("打开关卡");
                        // The lock is read from a newly built MapInfo here, while SetInfo used
                        // MapProxy's copy.
                        MapInfo mapInfo = new MapInfo(md.mapID);
                        if (mapInfo.m_bLock)
                        {
                            // A locked stage shows the chapter-specific message and stops without
                            // navigating.
                            Alert.FlyWordErr(string.Format(Language.GetLanguageById(10250021), string.Format(Language.GetLanguageById(10250015), md.chapterID)));
                            return;
                        }
                        MapController.instance.NavigatorToSpecificMap(mapInfo);
                    }
                    break;
                case EDropType.Shop:
                    {
                        MDebug.Log("打开商店");
                        // Opens the general shop whichever shop sd names.
                        ShopController.OpenShopView(FunctionType.GeneralShop);
                    }
                    break;
                case EDropType.Words:
                    // Plain-text sources only log.
                    MDebug.Log("点点更健康");
                    break;
                default:
                    MDebug.LogError("掉落信息有误");
                    break;
            }
        }
    }
}
