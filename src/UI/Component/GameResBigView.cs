/*
 * Draws one game resource as a large slot with an icon, quality frame and background, name, count,
 * optional type-specific detail panels and an owned-versus-needed line. It also routes press,
 * release and click input to tooltips, resource tips or caller callbacks. The show flags set
 * through the property setters are stored in fields, and most of them are also applied to the
 * child widgets at once. The GameResData setter rereads all of them on every assignment, while
 * IsShowDetail and EquipNewAwakeLevel take effect only then, so set them before the data.
 * Assigning data also computes the owned count that CheckNeedRes and the own-and-need label
 * compare with the required count, and it clears the tooltip objects that ClickPress caches.
 * SetResInfo and SetEQuality draw a manual icon-and-quality style without any resource data.
 */
using System;
using UnityEngine;
using GameBase.Language;
using Zenlavio.EquipNew;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.ResSystemTips;
using Zenlavio.Tips.View;
using Zenlavio.Util;

namespace Zenlavio.UI.Component
{
    public class GameResBigView : MonoBehaviour
    {
        /// <summary>
        /// Resource path of the prefab that carries this component.
        /// </summary>
        public static string PrefabPath = "ui/game_res_big_view";

        /// <summary>
        /// Write-only. Under English it switches the name label right away to a left pivot with
        /// height-growing wrapping at this width; in other languages the width is only stored. The
        /// GameResData setter reapplies the width under English but with a centre pivot, so the
        /// pivot set here lasts only until the next data assignment.
        /// </summary>
        public int NameSizeWidth
        {
            set
            {
                nameSizeWidth = value;
                if (Language.instance.CurrentLanguage == ELanguageType.en_us)
                {
                    nameLabel.pivot = UIWidget.Pivot.Left;
                    nameLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
                    nameLabel.width = nameSizeWidth;
                }
            }
        }

        public UISprite icon;
        //物品品质框
        public UISprite borderSprite;
        //物品名字
        public UILabel nameLabel;
        //红点
        public UISprite redPoint;
        //选中框
        public UISprite selectFrame;
        //背景
        public UISprite bg;
        //数量
        public UILabel count;
        /// <summary>
        /// Both side frames are shown or hidden together by isShowBgFrame: through IsShowBgFrame,
        /// on every data assignment and in SetResInfo.
        /// </summary>
        public UISprite leftBgFrame;
        public UISprite rightBgFrame;
        /// <summary>
        /// Filled with the owned and required counts only when isShowOwnAndCount is on; the data
        /// setter then writes to it without a check, so it must be assigned whenever that display
        /// is used.
        /// </summary>
        public UILabel ownAndNeedCount;

        /// <summary>
        /// ClickHandler calls this first, with no arguments; it does not stop onClickAction1 or the
        /// drop tip from running after it.
        /// </summary>
        public Action onClickAction;

        /// <summary>
        /// ClickHandler calls this after onClickAction, passing this view; when it is set, it takes
        /// the place of the resource-drop tip that isShowResDrop would open.
        /// </summary>
        public Action<GameResBigView> onClickAction1;
        //装备、英雄、物品详情
        public GameResBigEquipNewView equipNewRes;
        /// <summary>
        /// Each detail panel is hidden at every data assignment. The item panel is then shown for
        /// any item, while the hero and equipment panels are shown only when isShowDetail is set
        /// and their data are found.
        /// </summary>
        public GameResBigHeroView heroRes;
        public GameResBigItemView itemRes;
        //背包中拥有的数量
        private uint _ownCount;

        /// <summary>
        /// The name label is moved to these offsets on each data assignment, after it has been
        /// reparented by isNameScale, so they are local to its parent at that moment; the default Y
        /// of -65 puts it below that parent's origin.
        /// </summary>
        [HideInInspector]
        public float nameXOffset;

        [HideInInspector]
        public float nameYOffset = -65f;

        /// <summary>
        /// Container of the own-and-need line. When that display is off, the data setter and
        /// SetResInfo hide it and collapse it to zero scale at the local origin; IsShowOwnAndCount
        /// toggles only its active state.
        /// </summary>
        public GameObject bottomCountGameObject;
        public GameObject slotCount;
        /// <summary>
        /// Equipment shown in the equipment detail panel. A caller may set it before assigning
        /// data; otherwise the data setter loads it from EquipNewProxy by guid, and it can become
        /// null if the proxy has no such guid.
        /// </summary>
        public EquipNewInfo equip;
        private GameResData _gameResData;
        /// <summary>
        /// Gate for ClickPress: while false, pressing opens no tooltip.
        /// </summary>
        public bool isShowTip;
        //英雄、物品详情
        private bool isShowDetail;

        private bool isShowBgFrame;

        /// <summary>
        /// Used only for equipment data that is not RecycleResData, to pick the awakened icon from
        /// the star table; zero keeps the base icon.
        /// </summary>
        private uint _equipNewAwakeLevel;

        private bool isShowSelectFrame;

        /// <summary>
        /// Defaults to false, so each data assignment switches the icon collider off unless
        /// isEnabledCollider was set true first.
        /// </summary>
        private bool _isEnabledCollider;

        /// <summary>
        /// This flag and _isShowCount default to false, so the name and count stay hidden after a
        /// data assignment unless isShowName and isShowCount were set; turning IsShowOwnAndCount on
        /// clears both.
        /// </summary>
        private bool _isShowName;

        private bool _isShowCount;

        /// <summary>
        /// Wrap width of the name label, applied only while the current language is English.
        /// </summary>
        private int nameSizeWidth = 100;

        /// <summary>
        /// True keeps the name label parented to the icon, so it follows the icon's scale; false
        /// parents it to this object.
        /// </summary>
        private bool isNameScale = true;

        private bool isShowBg = true;

        private bool isShowBorderFrame = true;

        /// <summary>
        /// Selects between the own-and-need line and the hidden, collapsed bottom container at each
        /// data assignment.
        /// </summary>
        private bool isShowOwnAndCount;

        /// <summary>
        /// Text IDs for the own-and-need line: this one is used when the owned count reaches the
        /// required count, and the insufficient one below is used otherwise. SetCostNeedCout
        /// replaces both, and its defaults are these same IDs.
        /// </summary>
        private uint _enoughUIWordsID = 10100537u;

        private uint _insufficientUIWordsID = 10100538u;

        /// <summary>
        /// Reapplied to the red point on each data assignment and in SetResInfo.
        /// </summary>
        private bool _isShowRedPoint;

        /// <summary>
        /// Opens the Normal resource tip on click, but only when onClickAction1 is not set.
        /// </summary>
        [HideInInspector]
        public bool isShowResDrop;

        //在使用这个组件的时候频繁查表操作会增加运行时内存的临时分配开销频率，因此缓存这些对象
        //英雄tips的缓存数据
        private HeroInfo _cachedTipsHeroInfo;
        //技能tips的缓存数据
        private SkillInfo _cachedSkillInfo;

        /// <summary>
        /// Assigning redraws the whole slot from the stored flags in a fixed order: side widgets,
        /// name parent, owned count, detail panels, icon and frame, name text, background, then the
        /// own-and-need line. Assigning null stores null, greys the icon, frame and background
        /// through SetGray and changes nothing else, so the previous picture stays visible. Both
        /// tooltip caches are dropped first, so a later ClickPress rebuilds them for the new data.
        /// </summary>
        public GameResData GameResData
        {
            get { return _gameResData; }
            set
            {
                _gameResData = value;
                _cachedTipsHeroInfo = null;
                _cachedSkillInfo = null;
                if (_gameResData == null)
                {
                    SetGray();
                    return;
                }
                if (redPoint != null)
                {
                    redPoint.gameObject.SetActive(_isShowRedPoint);
                }
                if (leftBgFrame != null)
                {
                    leftBgFrame.gameObject.SetActive(isShowBgFrame);
                }
                if (rightBgFrame != null)
                {
                    rightBgFrame.gameObject.SetActive(isShowBgFrame);
                }
                if (count != null)
                {
                    count.gameObject.SetActive(_isShowCount);
                    // A zero count leaves the label empty; for example, 0 shows nothing and 12
                    // shows "12".
                    count.text = _gameResData.count <= 0u ? string.Empty : _gameResData.count.ToString();
                }
                // The reparenting happens before the name position is set further down, so
                // nameXOffset and nameYOffset apply in the new parent's space; unit local scale is
                // reset because the parent changes.
                if (isNameScale)
                {
                    if (nameLabel != null && icon != null && nameLabel.transform.parent != icon.transform)
                    {
                        nameLabel.transform.parent = icon.transform;
                        nameLabel.transform.localScale = Vector3.one;
                        //名字标签变换仍为原始的
                    }
                }
                else if (nameLabel != null)
                {
                    nameLabel.transform.parent = transform;

                    nameLabel.transform.localScale = Vector3.one;
                }

                // The owned count starts from GameResUtil and is then overridden. For a hero it
                // becomes 1 when the proxy holds that hero; otherwise the util value stays. For
                // equipment it is the number of that base equipment id held in the proxy. Example:
                // needing 3 of an equipment id with 2 held gives _ownCount 2, which CheckNeedRes
                // and the own-and-need line treat as short.
                _ownCount = GameResUtil.GetGameResCount(_gameResData);
                if (_gameResData.eGameResType == EGameResType.HERO) //英雄是特殊格子:只可出现一次，有就说明拥有了
                {
                    var hero = HeroProxy.instance.GetHero(_gameResData.subId);
                    if (hero != null)
                        _ownCount = 1u;
                } else if (_gameResData.eGameResType == EGameResType.EQUIP)
                {
                    _ownCount = EquipNewProxy.instance.GetBaseEqiupCountByXMLId(_gameResData.subId);
                }
                if (selectFrame != null)
                {
                    selectFrame.gameObject.SetActive(isShowSelectFrame);
                }
                // All detail panels are hidden before one is chosen, so a view reused for another
                // resource type drops the old panel.
                if (equipNewRes != null)
                {
                    equipNewRes.gameObject.SetActive(false);
                }
                if (heroRes != null)
                {
                    heroRes.gameObject.SetActive(false);
                }
                if (itemRes != null)
                {
                    itemRes.gameObject.SetActive(false);
                }
                // The item panel is filled for every item regardless of isShowDetail, so itemRes
                // must be assigned whenever item data can arrive.
                if (value.eGameResType == EGameResType.ITEM)
                {
                    itemRes.SetInfo(_gameResData);
                    itemRes.gameObject.SetActive(true);
                }
                if (isShowDetail) //英雄、物品详情
                {
                    switch (value.eGameResType)
                    {
                        case EGameResType.HERO:
                            // The hero panel is filled from the static hero table by subId, so it
                            // shows template data rather than a hero the player owns.
                            HeroData heroData = HeroData.GetHeroData(_gameResData.subId);
                            if (heroData != null)
                            {
                                heroRes.gameObject.SetActive(true);
                                heroRes.SetInfo(heroData);
                            }
                            break;
                        case EGameResType.EQUIP:
                            // Equipment data carrying another guid than the equip already set
                            // refreshes equip from the proxy; other equipment data keeps it, so a
                            // caller's own equip (another player's, not in the proxy) stays.
                            RecycleResData equipResData = _gameResData as RecycleResData;
                            if (equipResData != null && (equip == null || equip.Guid != equipResData.guid))
                            {
                                equip = EquipNewProxy.instance.GetEquipInfo(equipResData.guid);
                            }
                            if (equip != null)
                            {
                                equipNewRes.gameObject.SetActive(true);
                                equipNewRes.SetInfo(equip);
                            }
                            break;
                    }
                }
                if (icon != null)
                {
                    if (icon.collider != null)
                    {
                        // The collider is reset to the stored flag on every assignment, so click
                        // input follows isEnabledCollider.
                        icon.collider.enabled = _isEnabledCollider;
                    }
                    // Non-equipment takes its atlas and sprite from GameResUtil. Equipment first
                    // tries the star table: RecycleResData uses the proxy's piece and its own
                    // awake level, while other equipment data uses the table entry for subId with
                    // EquipNewAwakeLevel, but only when that level is above zero. Every miss along
                    // the way falls back to GameResUtil's icon.
                    if (_gameResData.eGameResType != EGameResType.EQUIP)
                    {
                        icon.atlas = GameResUtil.GetGameResAtlas(_gameResData);
                        icon.spriteName = GameResUtil.GetGameResIcon(_gameResData);
                    }
                    else
                    {
                        RecycleResData resData = _gameResData as RecycleResData;
                        if (resData != null)
                        {
                            EquipNewInfo equipinfo = EquipNewProxy.instance.GetEquipInfo((_gameResData as RecycleResData).guid);
                            if (equipinfo != null)
                            {
                                EquipNewStarData starData = EquipNewStarData.GetEquipNewStarData(equipinfo.Data.rstarid, equipinfo.AwakeLevel);
                                if (starData != null)
                                {
                                    icon.atlas = UIMgr.instance.GetAtlas(starData.atlasName);
                                    icon.spriteName = starData.equipIcon;
                                }
                                else
                                {
                                    icon.atlas = GameResUtil.GetGameResAtlas(_gameResData);
                                    icon.spriteName = GameResUtil.GetGameResIcon(_gameResData);
                                }
                            }
                            else
                            {
                                icon.atlas = GameResUtil.GetGameResAtlas(_gameResData);
                                icon.spriteName = GameResUtil.GetGameResIcon(_gameResData);
                            }
                        }
                        else if (_equipNewAwakeLevel > 0)
                        {
                            EquipNewData equipData = EquipNewData.GetEquipNewData(_gameResData.subId);
                            if (equipData != null)
                            {
                                 EquipNewStarData starData = EquipNewStarData.GetEquipNewStarData(equipData.rstarid, _equipNewAwakeLevel);
                                 if (starData != null)
                                 {
                                     icon.atlas = UIMgr.instance.GetAtlas(starData.atlasName);
                                     icon.spriteName = starData.equipIcon;
                                 }
                                 else
                                 {
                                     icon.atlas = GameResUtil.GetGameResAtlas(_gameResData);
                                     icon.spriteName = GameResUtil.GetGameResIcon(_gameResData);
                                 }
                            }
                            else
                            {
                                icon.atlas = GameResUtil.GetGameResAtlas(_gameResData);
                                icon.spriteName = GameResUtil.GetGameResIcon(_gameResData);
                            }   
                            
                        }
                        else
                        {
                            icon.atlas = GameResUtil.GetGameResAtlas(_gameResData);
                            icon.spriteName = GameResUtil.GetGameResIcon(_gameResData);
                        }
                    }
                    if (borderSprite != null)
                    {
                        borderSprite.spriteName = GameResUtil.GetGameResFrameIcon(_gameResData);
                        borderSprite.gameObject.SetActive(isShowBorderFrame);
                    }

                    // MakePixelPerfect may resize the widget to the new sprite, but the previous
                    // width and height are restored right after, so a 100x100 icon stays 100x100
                    // whatever sprite is loaded.
                    int intOrigW = icon.width;
                    int intOrigH = icon.height;
                    icon.MakePixelPerfect();
                    icon.width = intOrigW;
                    icon.height = intOrigH;
                }
                //先设置字符串名称再调整名字位置挂载
                if (nameLabel != null)
                {
                    // Name text and colour are written fresh here, which also overwrites any text
                    // that CombineLabels merged in earlier.
                    nameLabel.text = GameResUtil.GetGameResName(_gameResData);
                    nameLabel.color = GameResUtil.GetGameResColor(_gameResData);
                    nameLabel.transform.localPosition = new Vector3(nameXOffset, nameYOffset, 0f);
                    nameLabel.gameObject.SetActive(_isShowName);
                    // Under English the label wraps at nameSizeWidth, centred and growing in
                    // height, replacing the left pivot that NameSizeWidth may have set.
                    if (Language.instance.CurrentLanguage == GameBase.Language.ELanguageType.en_us)
                    {
                        nameLabel.pivot = UIWidget.Pivot.Center;
                        nameLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
                        nameLabel.width = nameSizeWidth;
                    }
                }
                if (bg != null)
                {
                    bg.gameObject.SetActive(isShowBg);
                    // The background sprite name is derived from quality: a quality whose int
                    // value is 3 gives "resbg_2".
                    bg.spriteName = "resbg_" + ((int)GameResUtil.GetGameResQuality(_gameResData) - 1);
                }
                // With the line off, its container is hidden and shrunk to zero at the origin so
                // it takes no room. With it on, the label uses the insufficient text when owned is
                // below required and the enough text otherwise, each formatted with owned then
                // required; for example, owned 2 of 5 picks the insufficient ID.
                if (!isShowOwnAndCount)
                {
                    if (bottomCountGameObject != null)
                    {
                        bottomCountGameObject.gameObject.SetActive(false);
                        bottomCountGameObject.transform.localScale = Vector3.zero;

                        bottomCountGameObject.transform.localPosition = Vector3.zero; //这里做一个特殊处理
                    }
                }
                else
                {
                    if (_ownCount < _gameResData.count)
                    {
                        ownAndNeedCount.text = Language.GetLanguageById(_insufficientUIWordsID, _ownCount, _gameResData.count);
                    }
                    else
                    {
                        ownAndNeedCount.text = Language.GetLanguageById(_enoughUIWordsID, _ownCount, _gameResData.count);
                    }
                }
            }
        }

        //新建SetResInfo来调用这个方法手动为大资源组件设置一种样式:一个图标和背景框
        public void SetResInfo(EQuality quality, string atlasName, string spriteName)
        {
            // Hides every data-driven part, reapplies the stored red point and side frame flags,
            // turns the icon collider off and shows the icon from the given atlas and sprite.
            // _gameResData is left unchanged, so ClickPress and CheckNeedRes still act on any
            // earlier data.
            if (count != null)
            {
                count.gameObject.SetActive(false);
            }
            if (nameLabel != null)
            {
                nameLabel.gameObject.SetActive(false);
            }
            if (equipNewRes != null)
            {
                equipNewRes.gameObject.SetActive(false);
            }
            if (heroRes != null)
            {
                heroRes.gameObject.SetActive(false);
            }
            if (itemRes != null)
            {
                itemRes.gameObject.SetActive(false);
            }
            if (selectFrame != null)
            {
                selectFrame.gameObject.SetActive(false);
            }
            if (bottomCountGameObject != null)
            {
                bottomCountGameObject.gameObject.SetActive(false);
                bottomCountGameObject.transform.localScale = Vector3.zero;
                bottomCountGameObject.transform.localPosition = Vector3.zero;
            }
            if (redPoint != null)
            {
                redPoint.gameObject.SetActive(_isShowRedPoint);
            }
            if (leftBgFrame != null)
            {
                leftBgFrame.gameObject.SetActive(isShowBgFrame);
            }
            if (rightBgFrame != null)
            {
                rightBgFrame.gameObject.SetActive(isShowBgFrame);
            }
            if (icon != null && icon.collider != null)
            {
                icon.collider.enabled = false;
            }
            if (icon != null)
            {
                icon.gameObject.SetActive(true);
                icon.atlas = UIMgr.instance.GetAtlas(atlasName);
                icon.spriteName = spriteName;
            }
            // The frame and background follow the passed quality instead of resource data.
            SetEQuality(quality);
        }
        /// <summary>
        /// 设置几个图片的品质框
        /// </summary>
        /// <param name="quality"></param>
        public void SetEQuality(EQuality quality)
        {
            // The frame comes from GetFrameByQuality and the background name from quality minus
            // one, as in the data setter; each stays hidden while its show flag is off.
            if (borderSprite != null)
            {
                borderSprite.spriteName = GameResUtil.GetFrameByQuality(quality);
                borderSprite.gameObject.SetActive(isShowBorderFrame);
            }
            if (bg != null)
            {
                bg.gameObject.SetActive(isShowBg);
                bg.spriteName = "resbg_" + ((int)quality - 1);
            }
        }

        /// <summary>
        /// Only stored; it affects the detail panels at the next GameResData assignment.
        /// </summary>
        public bool IsShowDetail
        {
            set { isShowDetail = value; }
        }

        public bool IsShowBgFrame
        {
            set
            {
                isShowBgFrame = value;
                if (leftBgFrame != null)
                {
                    leftBgFrame.gameObject.SetActive(isShowBgFrame);
                }
                if (rightBgFrame != null)
                {
                    rightBgFrame.gameObject.SetActive(isShowBgFrame);
                }
            }
        }

        /// <summary>
        /// Applies right away the same reparenting that the data setter performs, with unit local
        /// scale under either parent.
        /// </summary>
        public bool IsNameScale
        {
            set
            {
                isNameScale = value;
                if (isNameScale)
                {
                    if (nameLabel != null && icon != null && nameLabel.transform.parent != icon.transform)
                    {
                        nameLabel.transform.parent = icon.transform;
                        nameLabel.transform.localScale = Vector3.one;
                    }
                }
                else if (nameLabel != null)
                {
                    nameLabel.transform.parent = transform;
                    nameLabel.transform.localScale = Vector3.one;
                }
            }
        }

        /// <summary>
        /// The quality background name is reapplied only when the background is shown and data
        /// exist; with no data the current sprite name is kept.
        /// </summary>
        public bool IsShowBg
        {
            set
            {
                isShowBg = value;
                if (bg != null)
                {
                    bg.gameObject.SetActive(isShowBg);
                    if (isShowBg && _gameResData != null)
                    {
                        bg.spriteName = "resbg_" + ((int)GameResUtil.GetGameResQuality(_gameResData) - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Only stored; it changes the icon at the next data assignment, and only for equipment
        /// data that is not RecycleResData.
        /// </summary>
        public uint EquipNewAwakeLevel
        {
            set { _equipNewAwakeLevel = value; }
        }

        public bool IsShowSelectFrame
        {
            set
            {
                isShowSelectFrame = value;
                if (selectFrame != null)
                {
                    selectFrame.gameObject.SetActive(isShowSelectFrame);
                }
            }
        }

        public bool IsShowBorderFrame
        {
            set
            {
                isShowBorderFrame = value;
                if (borderSprite != null)
                {
                    borderSprite.gameObject.SetActive(isShowBorderFrame);
                }
            }
        }

        /// <summary>
        /// Stored for later assignments and also applied to the current icon collider at once.
        /// </summary>
        public bool isEnabledCollider
        {
            set
            {
                _isEnabledCollider = value;
                if (icon != null && icon.collider != null)
                {
                    icon.collider.enabled = value;
                }
            }
        }

        /// <summary>
        /// Passed straight to the equipment detail panel, which must be assigned.
        /// </summary>
        public bool EquipEffectSwitch
        {
            set { equipNewRes.isSwitch = value; }
        }

        /// <summary>
        /// Scales the whole view so the icon's pixel size maps to the given value; for example, 80
        /// on a 100x100 icon gives local scale 0.8. The name label gets the inverse, 1.25, so its
        /// text keeps its on-screen size.
        /// </summary>
        public float Scale
        {
            set
            {
                transform.localScale = new Vector3(value / icon.width, value / icon.height, 1f);
                nameLabel.transform.localScale = new Vector3(1f / (value / icon.width), 1f / (value / icon.width), 1f);
            }
        }

        public bool isShowName
        {
            set
            {
                _isShowName = value;
                if (nameLabel != null)
                {
                    nameLabel.gameObject.SetActive(_isShowName);
                }
            }
        }

        /// <summary>
        /// Stored, so the next data assignment keeps the same count visibility.
        /// </summary>
        public bool isShowCount
        {
            set
            {
                _isShowCount = value;
                if (count != null)
                {
                    count.gameObject.SetActive(value);
                }
            }
        }

        /// <summary>
        /// Toggles the item panel's crit label, so itemRes must be assigned; the value is not kept
        /// in a field, and a later data assignment does not reapply it.
        /// </summary>
        public bool isShowCrit
        {
            set
            {
                if (itemRes.critLabel != null)
                {
	                itemRes.critLabel.gameObject.SetActive(value);
                }
            }
        }

        /// <summary>
        /// Shows the count beside the icon. Its scale is the inverse of this view's, so the text
        /// ignores the view scale, and its centre is placed half of the icon width plus the scaled
        /// count width to the right. Example: icon 100 wide, count 40 wide and view scale 0.5 give
        /// count scale 2 and x = (100 + 80) / 2 = 90.
        /// </summary>
        public void ArrangeIconAndCountInHorizon() //原始值面板布局，由于锁定坐标系不与obj坐标系一致
        {
            if (count != null)
                count.gameObject.SetActive(true);
            count.transform.localScale = new Vector3(1f / (transform.localScale.x), 1f / (transform.localScale.y), 1f / (transform.localScale.z));

            count.rawPivot = UIWidget.Pivot.Center;
            count.transform.localPosition = new Vector3((icon.width + count.width * (count.transform.localScale.x)) / 2, 0, 0);
        }

        /// <summary>
        /// Wraps the current name in the format text of nameFormatId, then appends the count text
        /// and the item panel's crit text and empties those labels so each value shows once, in
        /// black. Call it after data assignment, because a later assignment rewrites the name and
        /// count.
        /// </summary>
        public void CombineLabels(uint nameFormatId)
        {
            //这里目标合并格式为nameformat：数量，星级     
            if (nameLabel != null)
            {
                nameLabel.text = Language.GetLanguageById(nameFormatId, new object[]
                {
                    nameLabel.text
                });

                if (count != null)
                {
                    nameLabel.text += count.text;
                    count.text = string.Empty;
                }
                if (itemRes.critLabel != null)
                {
                    nameLabel.text += itemRes.critLabel.text;
                    itemRes.critLabel.text = string.Empty;
                }
                nameLabel.color = Color.black;
            }
        }

        /// <summary>
        /// Fractions are truncated to whole pixels; the data setter keeps this size across sprite
        /// changes.
        /// </summary>
        public Vector2 iconSize
        {
            set
            {
                if (icon != null)
                {
                    icon.width = (int)value.x;
                    icon.height = (int)value.y;
                }
            }
        }

        /// <summary>
        /// Turning it on also turns off name and count through their setters, since the bottom line
        /// replaces them; turning it off leaves them hidden. bottomCountGameObject must be
        /// assigned.
        /// </summary>
        public bool IsShowOwnAndCount
        {
            set
            {
                isShowOwnAndCount = value;
                bottomCountGameObject.gameObject.SetActive(value);
                if (value)
                {
                    isShowCount = false;
                    isShowName = false;
                }
            }
        }

        public bool IsShowSlot
        {
            set
            {
                if (slotCount != null)
                {
                    slotCount.SetActive(value);
                }
            }
        }

        public bool IsShowRedPoint
        {
            set
            {
                _isShowRedPoint = value;
                if (redPoint != null)
                    redPoint.gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// Adds the drag forwarder to the icon only if it has none, then points it at sv, so
        /// dragging on the icon scrolls that view; calling again only retargets it.
        /// </summary>
        public void SetDragScrollView(UIScrollView sv)
        {
            if (icon != null)
            {
                UIDragScrollView dragScrollView = icon.GetComponent<UIDragScrollView>();
                if (dragScrollView == null)
                {
                    dragScrollView = icon.gameObject.AddComponent<UIDragScrollView>();
                }
                dragScrollView.scrollView = sv;
            }
        }

        /// <summary>
        /// Replaces the two text IDs that the own-and-need line uses from the next data assignment
        /// on.
        /// </summary>
        public void SetCostNeedCout(Color effectColor, uint enough = 10100537u, 
            uint insufficient = 10100538u, UILabel.Effect effect = UILabel.Effect.None)
        {
            _enoughUIWordsID = enough;
            _insufficientUIWordsID = insufficient;
        }

        /// <summary>
        /// Greys the icon, frame, item chip and debris sprites and the background, but does nothing
        /// unless both icon and borderSprite are assigned. The data setter never resets these
        /// colours, so a greyed slot stays grey after new data until SetNormal is called.
        /// </summary>
        public void SetGray()
        {
            if (icon != null && borderSprite != null)
            {
                if (icon != null)
                    icon.color = UIUtil.GrayColor;
                if (borderSprite != null) 
                    borderSprite.color = UIUtil.GrayColor;
                if (itemRes != null)
                {
                    if (itemRes.chipSprite != null)
                        itemRes.chipSprite.color = UIUtil.GrayColor;
                    if (itemRes.debrisSprite != null)
                        itemRes.debrisSprite.color = UIUtil.GrayColor;
                }
                if (bg != null) 
                    bg.color = UIUtil.GrayColor;
            }
        }

        /// <summary>
        /// Mirror of SetGray with the normal colour, under the same condition that icon and frame
        /// are both assigned.
        /// </summary>
        public void SetNormal()
        {
            if (icon != null && borderSprite != null)
            {
                if (icon != null)
                    icon.color = UIUtil.NormalColor;
                if (borderSprite != null) 
                    borderSprite.color = UIUtil.NormalColor;
                if (itemRes != null)
                {
                    if (itemRes.chipSprite != null)
                        itemRes.chipSprite.color = UIUtil.NormalColor;
                    if (itemRes.debrisSprite != null)
                        itemRes.debrisSprite.color = UIUtil.NormalColor;
                }
                if (bg != null)
                    bg.color = UIUtil.NormalColor;
            }
        }

        /// <summary>
        /// Opens the tooltip matching the resource type; types not listed open nothing. Hero and
        /// skill tooltips reuse one cached instance per view, rebuilt after each data assignment.
        /// </summary>
        public void ClickPress()
        {
            if (_gameResData == null)
                return;
            if (!isShowTip)
                return;
            switch (_gameResData.eGameResType)
            {
                case EGameResType.RES:
                    // Each case opens the tooltip on the TIPS layer anchored to this transform;
                    // ClickRelease or destroying this view closes it.
                    TipsView tipView = UIMgr.instance.Open<TipsView>(TipsView.m_strPrefabPath, EUILayer.TIPS);
                    tipView.SetTips(_gameResData, transform);
                    break;
                case EGameResType.ITEM:
                    TipsView tipView2 = UIMgr.instance.Open<TipsView>(TipsView.m_strPrefabPath, EUILayer.TIPS);
                    // Items show their static item table entry, not the resource data itself.
                    tipView2.SetTips(Item.Model.ItemData.GetItemData(_gameResData.subId), transform);
                    break;
                case EGameResType.HERO:
                    if (_cachedTipsHeroInfo == null)
                    {
                        //创建伪原型实例，排除不影响判断的属性
                        _cachedTipsHeroInfo = new HeroInfo(_gameResData.subId, 0, 0);
                    }
                    TipsView tipView3 = UIMgr.instance.Open<TipsView>(TipsView.m_strPrefabPath, EUILayer.TIPS);
                    tipView3.SetTips(_cachedTipsHeroInfo, transform);
                    break;
                case EGameResType.EQUIP:
                    TipsView tipView4 = UIMgr.instance.Open<TipsView>(TipsView.m_strPrefabPath, EUILayer.TIPS);
                    // Equipment shows the table entry for subId, so a specific piece's awake level
                    // or guid does not reach the tooltip.
                    tipView4.SetTips(EquipNewData.GetEquipNewData(_gameResData.subId), transform, null);
                    break;
                case EGameResType.SKILL:
                    if (_cachedSkillInfo == null)
                    {
                        //创建伪原型实例，排除不影响判断的属性
                        _cachedSkillInfo = new SkillInfo(_gameResData.subId);
                    }
                    TipsView tipView5 = UIMgr.instance.Open<TipsView>(TipsView.m_strPrefabPath, EUILayer.TIPS);
                    tipView5.SetTips(_cachedSkillInfo, transform, false);
                    break;
            }
        }

        public void ClickRelease()
        {
            // Closes the tooltip by prefab path, whichever slot opened it.
            UIMgr.instance.Close(TipsView.m_strPrefabPath);
        }

        /// <summary>
        /// Compares the owned count from the last data assignment with the required count, and when
        /// short also shows the Lack resource tip; for example, owned 1 of 3 returns false. Data
        /// must have been assigned first.
        /// </summary>
        public bool CheckNeedRes() 
        {
            if (_ownCount < _gameResData.count)
            {
                ResSystemTips.ResSystemTips.ShowResTips(_gameResData, ResTipsType.Lack, null);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both callbacks run in order; the drop tip opens only when onClickAction1 is unset and
        /// isShowResDrop is on.
        /// </summary>
        public void ClickHandler()
        {
            if (onClickAction != null)
                onClickAction.Invoke();
            if (onClickAction1 != null)
                onClickAction1.Invoke(this);
            else if (isShowResDrop)
            {
                ResSystemTips.ResSystemTips.ShowResTips(_gameResData, ResTipsType.Normal, null);
            }
        }

        private void OnDestroy()
        {
            // Closes any open tooltip so it does not outlive the slot it was anchored to.
            UIMgr.instance.Close(TipsView.m_strPrefabPath);
        }
    }
}
