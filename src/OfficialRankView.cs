/*
 * Runs the official rank screen: a scrollable row of degree buttons, the rank slots of one degree,
 * the next-rank bonus and cost labels, and a promote button. Start builds the degree buttons
 * before anything indexes them, then fills the current degree, labels, properties and rank slots.
 * Clicking a degree swaps the list in _lstCurrentDegree that RefreshRanks draws. A promotion goes
 * to the controller, and its update delegate plays an effect. One second later a coroutine reloads
 * every part and shows a reward, property message or hero star popup, using hero info captured
 * earlier by the star-level handler.
 */
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using Zenlavio.Mgr;
using Zenlavio.OfficialRank.Controller;
using Zenlavio.OfficialRank.Model;
using Zenlavio.ResSystemTips;
using Zenlavio.UI;
using Zenlavio.Util;
using System.Collections.Generic;
using UnityEngine;
namespace Zenlavio
{
    namespace OfficialRank
    {
        namespace View
        {
            public class OfficialRankView : BaseView
            {
                public const string PREFAB_PATH = "ui/official_rank/official_rank_view";
                const string TEXTURE_BG = "shengxing_bg";
                /// <summary>
                /// Rank slots in display order; slot i is handed lines[i - 1], so lines needs one
                /// entry fewer than the slots that can hold data.
                /// </summary>
                public List<OfficialRankTemplate> ranks;
                public List<UISprite> lines;
                /// <summary>
                /// ScrollView Degress
                /// </summary>
                public UIScrollView svDegrees;
                public UIGrid gdDegrees;
                public GameObject templateDegree;
                public OfficialRankTotalPropertySubView totalPropertySubView;
                public UILabel btnPromoteLabel;
                /// <summary>
                /// 下一个等级：属性加成
                /// </summary>
                public UILabel promoteBonusLabel;
                /// <summary>
                /// 下一个等级：消耗
                /// </summary>
                public UILabel promoteCostLabel;
                public UIButton promoteBtn;
                public Transform currentDegreeMark;
                public GameObject currentRankEffect;
                public GameObject rankUpSuccessEffect;
                public GameObject goMaskCollider;
                /// <summary>
                /// 横着的底图
                /// </summary>
                public UITexture texture_character;
                /// <summary>
                /// One button per degree, at index degree - 1; filled by InitDegreeButtons and
                /// indexed by RefreshCurrentDegree and ClickDegree.
                /// </summary>
                List<GameObject> _degreeBtns;
                /// <summary>
                /// Rank data for the degree being shown; replaced on degree click, promotion and
                /// rank update, then drawn by RefreshRanks.
                /// </summary>
                List<OfficialRankData> _lstCurrentDegree;
                /// <summary>
                /// Button whose UICenterOnChild was enabled last, so NavigateTo can switch it off
                /// before centering another.
                /// </summary>
                GameObject _currentCenteredDegree;
                UICenterOnChild _centerOnChild;
                /// <summary>
                /// Hero state before and after the latest star-level change, stored by
                /// StoreTempHeroInfo and used and then cleared by PopupSuccessEffect.
                /// </summary>
                HeroInfo _oldHeroInfo;
                HeroInfo _newHeroInfo;

                protected override void InitFixedObjects()
                {
                    this.btnPromoteLabel.text = GameBase.Language.Language.GetLanguageById(14600001u, new object[0]);
                }
                protected override void RegisterDelegates()
                {
                    // Rank updates drive the success effect and refresh, and star-level changes
                    // are cached for the hero popup; UnregisterDelegates removes the same two
                    // handlers.
                    OfficialRankController.instance.delegateUpdatedOfficialRank += this.RefreshCurrentRank;
                    HeroProxy.instance.setStarLevelHandler+=this.StoreTempHeroInfo;
                }

                protected override void UnregisterDelegates()
                {
                    OfficialRankController.instance.delegateUpdatedOfficialRank -= this.RefreshCurrentRank;
                    HeroProxy.instance.setStarLevelHandler-=this.StoreTempHeroInfo;
                }
                public override void RealClose()
                {
                    UIMgr.instance.Close(PREFAB_PATH);
                }
                protected override void Start()
                {
                    base.Start();
                    this.texture_character.mainTexture =GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/shengxing_bg");
                    // Order matters: the list must be loaded before RefreshRanks, and
                    // InitDegreeButtons must run before RefreshCurrentDegree, which indexes
                    // _degreeBtns.
                    _lstCurrentDegree = OfficialRankProxy.instance.GetCurrentRankDataList();
                    this.InitDegreeButtons();
                    this.RefreshCurrentDegree();
                    this.RefreshNextRankLabel();
                    this.RefreshProps();
                    this.RefreshRanks();
                    // Started by name, so renaming DelayFitScrollViewWidth needs this string
                    // changed too.
                    this.StartCoroutine("DelayFitScrollViewWidth");
                }
                System.Collections.IEnumerator DelayFitScrollViewWidth()
                {
                    // Waits until the end of the frame so the parent sprite has its laid-out width
                    // before it is copied.
                    yield return new WaitForEndOfFrame();
                    UIPanel panelScrollViewDegrees = this.svDegrees.GetComponent<UIPanel>();
                    // Keeps the clip center (x, y) and height (w) and replaces only the width (z)
                    // with the parent sprite's width.
                    panelScrollViewDegrees.baseClipRegion = new Vector4(panelScrollViewDegrees.baseClipRegion.x,
                        panelScrollViewDegrees.baseClipRegion.y, this.svDegrees.transform.parent.GetComponent<UISprite>().width,
                        panelScrollViewDegrees.baseClipRegion.w);
                }
                protected override void OnDestroy()
                {
                    _lstCurrentDegree = null;
                    _degreeBtns.Clear();
                    _degreeBtns = null;
                    base.OnDestroy();
                }
                void InitDegreeButtons()
                {

                    _degreeBtns = new List<GameObject>();
                    // Ids run from 1 through the total, so _degreeBtns[id - 1] belongs to degree
                    // id; with 10 degrees, degree 10 sits at index 9.
                    byte maxDegreeNumber = OfficialRankData.GetTotalDegreeNum();
                    GameObject btn;
                    for (byte id = 1; id <= maxDegreeNumber; id++)
                    {
                        btn = Instantiate(this.templateDegree) as GameObject;
                        btn.transform.SetParent(this.gdDegrees.transform, false);
                        btn.GetComponent<OfficialRankDegreeTemplate>().SetData(id);
                        _degreeBtns.Add(btn);
                        btn.SetActive(true);
                    }
                    // Grid layout first, then the scroll view is reset against the new content.
                    this.gdDegrees.Reposition();
                    this.svDegrees.ResetPosition();
                }
                void RefreshProps()
                {
                    this.totalPropertySubView.RefreshProp();
                }
                void RefreshRankList(byte degreeIndex)
                {
                    _lstCurrentDegree = OfficialRankProxy.instance.GetRankDataListByDegreeIndex(degreeIndex);
                    RefreshRanks();
                }
                void RefreshNextRankLabel()
                {
                    this.promoteBonusLabel.text = OfficialRankProxy.instance.GetNextRankTips();
                    this.promoteCostLabel.text = OfficialRankProxy.instance.GetNextRankCost();
                    // The returned code alone picks the style: 0 and any unlisted value use the
                    // same cost color, 2 turns the cost red, and 1 replaces the button text and
                    // disables the button, leaving the cost color unchanged.
                    switch (OfficialRankProxy.instance.IsPromoteRequirementReached())
                    {
                        case 0:
                            this.promoteCostLabel.color = new UnityEngine.Color(0.294f, 0.953f, 0.541f);
                            break;
                        case 1:
                            this.btnPromoteLabel.text = GameBase.Language.Language.GetLanguageById(14591200u, new object[0]);
                            this.promoteBtn.isEnabled = false;
                            break;
                        case 2:
                            this.promoteCostLabel.color = Color.red;
                            break;
                        default:
                            this.promoteCostLabel.color = new UnityEngine.Color(0.294f, 0.953f, 0.541f);
                            break;
                    }
                }
                void RefreshRanks()
                {
                    // Walks every slot, not every data entry, so slots beyond the degree's data
                    // are hidden. With 5 slots and 3 entries, slots 0 to 2 show entries 0 to 2
                    // (slot 2 gets lines[1]) and slots 3 and 4 are hidden.
                    int rankCount = this.ranks.Count;
                    for (int i = 0, n = rankCount; i < n; i++)
                    {
                        if (_lstCurrentDegree.Count > i)
                        {
                            // The first slot has no line before it and gets null; slot i otherwise
                            // gets the line joining it to slot i - 1. The last flag is true only
                            // for the final slot of ranks.
                            if (i > 0)
                            {
                                this.ranks[i].SetData(_lstCurrentDegree[i], this.lines[i - 1], this.currentRankEffect, i == rankCount - 1);
                            } else
                            {
                                this.ranks[i].SetData(_lstCurrentDegree[i], null, this.currentRankEffect, i == rankCount - 1);
                            }
                            this.ranks[i].gameObject.SetActive(true);
                        } else
                        {
                            this.ranks[i].gameObject.SetActive(false);
                        } 
                    }
                }
                void RefreshCurrentDegree()
                {
                    // The index is 1-based and maps to _degreeBtns[index - 1].
                    byte currentDegreeIndex = OfficialRankProxy.instance.GetCurrentDegreeIndex();
                    // Only degrees above 7 center their button in the scroll view; lower ones
                    // leave the scroll position as it is.
                    if (currentDegreeIndex > 7)
                        NavigateTo(this._degreeBtns[currentDegreeIndex - 1]);
                    // Moves the marker under the current degree's button, keeping local
                    // coordinates, then refreshes that button's display.
                    currentDegreeMark.SetParent(this._degreeBtns[currentDegreeIndex - 1].transform, false);
                    this._degreeBtns[currentDegreeIndex - 1].GetComponent<OfficialRankDegreeTemplate>().SetData(currentDegreeIndex);
                }
                void NavigateTo(GameObject go)
                {
                    // Only the latest target keeps its centering component enabled.
                    if (this._currentCenteredDegree != null)
                        this._currentCenteredDegree.GetComponent<UICenterOnChild>().enabled = false;
                    _currentCenteredDegree = go;
                    _centerOnChild = go.GetComponent<UICenterOnChild>();
                    // OnChildCentered unhooks itself and disables the component once centering
                    // finishes, so each call centers once.
                    _centerOnChild.onFinished += OnChildCentered;
                    _centerOnChild.enabled = true;
                }
                void OnChildCentered()
                {
                    _centerOnChild.onFinished -= OnChildCentered;
                    _centerOnChild.enabled = false;
                }
                /// <summary>
                /// Takes a 1-based degree index; shows that degree's ranks and moves the marker
                /// onto its button without changing the current degree.
                /// </summary>
                public void ClickDegree(byte index)
                {
                    RefreshRankList(index);
                    this.currentDegreeMark.SetParent(this._degreeBtns[index - 1].transform, false);
                }
                public void ClickPromote()
                {
                    // Refreshes at once only when the request call returns true; the full refresh
                    // with effects comes later through RefreshCurrentRank.
                    if (OfficialRankController.instance.SendUpdateRankRequest())
                    {
                        _lstCurrentDegree = OfficialRankProxy.instance.GetCurrentRankDataList();
                        this.RefreshCurrentDegree();
                        this.RefreshRanks();
                    }
                }
                void RefreshCurrentRank()
                {
                    // The mask object stays active from here until the coroutine ends.
                    this.goMaskCollider.SetActive(true);
                    // rankIndex is 1-based, so rank 4 puts the effect under ranks[3].
                    this.rankUpSuccessEffect.transform.SetParent(this.ranks[(int)OfficialRankProxy.instance.GetCurrentRankData().rankIndex - 1].transform, false);
                    this.rankUpSuccessEffect.SetActive(true);
                    SoundMgr.PlayEff(this.gameObject, "/effect/strengthup");
                    StartCoroutine(this.RefreshCurrentRankDoneCoroutine());
                }
                IEnumerator<WaitForSeconds> RefreshCurrentRankDoneCoroutine()
                {
                    // Gives the effect one second before everything is reloaded.
                    yield return new WaitForSeconds(1f);
                    this.rankUpSuccessEffect.SetActive(false);
                    // Runs before the data reload and reads the current rank data itself.
                    PopupSuccessEffect();
                    _lstCurrentDegree = OfficialRankProxy.instance.GetCurrentRankDataList();
                    this.RefreshCurrentDegree();
                    this.RefreshRanks();
                    this.RefreshNextRankLabel();
                    RefreshProps();
                    // Notifies listeners by name that a promotion has finished.
                    Observers.Facade.Instance.SendNotification("NEW_HAND_PROMOTED_OFFICIAL_RANK");
                    goMaskCollider.SetActive(false);
                }
                void StoreTempHeroInfo(ulong guid, byte oldStarLevel,byte newStarLevel, HeroInfo oldHeroInfo)
                {
                    // Copies the old info and keeps the live new hero; only the latest change is
                    // kept.
                    _oldHeroInfo = oldHeroInfo.Copy();
                    _newHeroInfo = HeroProxy.instance.GetHero(guid);
                }
                void PopupSuccessEffect()
                {
                    OfficialRankData degree = OfficialRankProxy.instance.GetCurrentRankData();
                    // Shows only one popup, in this priority: reward items, else a property-bonus
                    // message, else the hero star view when both hero infos were captured.
                    if (degree.rewardItems != null && degree.rewardItems.Length > 0)
                    {
                        var temp = new List<GameResData>();
                        for (int id = 0, n = degree.rewardItems.Length; id < n; id++)
                        {
                            temp.Add(degree.rewardItems[id]);
                        }
                        GetAward.Controller.GetAwardController.instance.SetAwardList(temp);
                    }else if (degree.HasPropBonus)
                    {
                        Alert.FlyWordsProperty(OfficialRankProxy.instance.GetRankTipsByRankID(degree.id));
                    }
                    else if (_newHeroInfo != null && _oldHeroInfo != null)
                    {
                        GameObject go = UIMgr.instance.Open(Hero.View.StarSuccessView.PrefabPath);
                        SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIupwin);
                        var successView = go.GetComponent<Hero.View.StarSuccessView>();
                        // Star levels come from the rank's star, so star 3 shows 2 to 3; the
                        // stored infos are then cleared so a later rank without a hero change does
                        // not reuse them.
                        successView.SetInfo(_newHeroInfo, (byte)(degree.star - 1), (byte)degree.star, _oldHeroInfo);
                        _newHeroInfo = null;
                        _oldHeroInfo = null;
                    }
                    degree = null;
                }
            }
        }
    }
}
