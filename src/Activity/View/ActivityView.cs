/*
 * Hosts the activity window: a left column of tab toggles, one per visible activity, and a right
 * area under viewRoot that holds the view for the selected tab. Start builds the type-to-prefab
 * map and the tabs, and the proxy's refreshCurrentViewHandle calls RefreshCurrentView to update
 * red dots and reapply data to the open view. Choosing a tab goes through ClickTabToggleHandler:
 * it refreshes the activity from the proxy, replaces the child view with a prefab chosen by
 * activity type and passes the data on via ViewSetData. actDic holds every listed activity except
 * type 30, including hidden ones, so views that combine several activities can still find them.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Activity.Controller;
using Zenlavio.Activity.Model;
using Zenlavio.Activity.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Helper;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Activity.View
{
public class ActivityView : MonoBehaviour
{
    public const string m_strPrefabPath = "ui/activity/activity_view";

    public GameObject m_goCore;          //核心按钮
    public ActivityToggleTemplate m_toggleTemplate; //活动选项模板
    public UIGrid m_grid;                //左侧父容器
    public UIScrollView m_scrollView;    //左侧scrollView
    public UIPanel scrollViewPanel;
    public UISprite topSpriteBg;
    public Transform viewRoot;      //右侧核心
    public ActivityMonthlyCardView MonthlyCardGo;

    /// <summary>
    /// Tab toggles keyed by activity id; only activities that passed the visibility filters in
    /// ShowToggle appear here.
    /// </summary>
    private Dictionary<int, UIToggle> m_toggleBtn = new Dictionary<int, UIToggle>();
    /// <summary>
    /// Red-dot sprite of each tab, keyed by activity id; CreateToggle keeps only the newest sprite
    /// per id.
    /// </summary>
    private Dictionary<uint, UISprite> m_redChipSpr = new Dictionary<uint, UISprite>();
    [HideInInspector]
    public List<ClientActivity> m_clientActivityList = new List<ClientActivity>();
    private Dictionary<int, ClientActivity> actDic = new Dictionary<int, ClientActivity>();
    private Dictionary<EActivityType, string> prefabPathDic = new Dictionary<EActivityType, string>();

    /// <summary>
    /// Id of the activity whose tab is open, or -1 before any tab has been chosen.
    /// </summary>
    private int currShowType = -1;
    /// <summary>
    /// Set once the first sign-type activity (actype 8, 2 or 19) gets a tab, so later sign
    /// activities get none.
    /// </summary>
    private bool isfoundsign;
    public UIPanel parentPanel;

    int m_index;

    private ActivityBaseView activityBaseView;

    private int toggleGroupIndex;

    /// <summary>
    /// Runs as a coroutine so the grid is repositioned only after a frame and end of frame, once
    /// the toggles created by ShowToggle are in place.
    /// </summary>
    private System.Collections.IEnumerator Start()
    {
        // Filled only while empty, so a second run does not add duplicate keys. Several types
        // share a prefab: Double and Treasure use the challenge view, SingleRecharge and
        // RechargeChoose use the single-pay-gift view, and RechargeChooseDouble uses the pay view.
        if (prefabPathDic.Count <= 0)
        {
            prefabPathDic.Add(EActivityType.Pay, "ui/activity/pay_view");
            prefabPathDic.Add(EActivityType.SignNormal, "ui/activity/sign_view");
            prefabPathDic.Add(EActivityType.EatChiken, "ui/activity/eat_view");
            prefabPathDic.Add(EActivityType.Share, "ui/activity/share_view");
            prefabPathDic.Add(EActivityType.GiftCode, "ui/activity/gift_view");
            prefabPathDic.Add(EActivityType.Challange, "ui/activity/challange_view");
            prefabPathDic.Add(EActivityType.FirstPay, "ui/activity/first_pay_view");
            prefabPathDic.Add(EActivityType.Fund, "ui/activity/fund_view");
            prefabPathDic.Add(EActivityType.Sale, "ui/activity/sale_view");
            prefabPathDic.Add(EActivityType.SaleChoose, "ui/activity/sale_choose_view");
            prefabPathDic.Add(EActivityType.Exchange, "ui/activity/sale_exchange");
            prefabPathDic.Add(EActivityType.Recommand, "ui/activity/recommand_view");
			prefabPathDic.Add(EActivityType.PasswordInput, "ui/activity/password_view");
			prefabPathDic.Add(EActivityType.PayGift, "ui/activity/paygift_view");
			prefabPathDic.Add(EActivityType.ConsumeGift, "ui/activity/consumegift_view");
            prefabPathDic.Add(EActivityType.ArenaBonus, "ui/activity/arena_view");
            prefabPathDic.Add(EActivityType.Single_Exchange, "ui/activity/single_exchange_view");
            prefabPathDic.Add(EActivityType.VipEverDayLevel, "ui/activity/ever_day_level_view");
            prefabPathDic.Add(EActivityType.VipEverDayBuy, "ui/activity/ever_day_buy_view");
            prefabPathDic.Add(EActivityType.SingleRecharge, "ui/activity/paygift_only_view");
            prefabPathDic.Add(EActivityType.TargetTimes, "ui/activity/target_times_view");
            prefabPathDic.Add(EActivityType.Double, "ui/activity/challange_view");
            prefabPathDic.Add(EActivityType.Treasure, "ui/activity/challange_view");
            prefabPathDic.Add(EActivityType.TrunTable, "ui/activity/turn_table_view");
            prefabPathDic.Add(EActivityType.TrunTableRankList, "ui/activity/turn_table_rank_list_view");
            prefabPathDic.Add(EActivityType.RechargeChoose, "ui/activity/paygift_only_view");
            prefabPathDic.Add(EActivityType.RechargeChooseDouble, "ui/activity/pay_view");
        }

        ActivityProxy.instance.refreshCurrentViewHandle += RefreshCurrentView;
        toggleGroupIndex = UIMgr.ToggleGroupIndex;
        ShowToggle();

        KeyboardMover.Do(gameObject);

        m_toggleTemplate.gameObject.SetActive(false);

        yield return null;
        yield return new WaitForEndOfFrame();
        m_grid.Reposition();
        m_scrollView.ResetPosition();
    }

    private void RefreshScrollView()
    {
        m_grid.Reposition();
        m_scrollView.ResetPosition();
    }


    void OnDestroy()
    {
        ActivityProxy.instance.refreshCurrentViewHandle -= RefreshCurrentView;
    }

    /// <summary>
    /// Proxy callback: first updates each tab's red dot from CanGetReward, then, if a tab is open,
    /// reloads its activity from the proxy and reapplies it to the existing view without creating
    /// it again.
    /// </summary>
    public void RefreshCurrentView()
    {
        List<uint> keys = new List<uint>(m_redChipSpr.Keys);

        for (int i = 0, imax = keys.Count; i < imax; i++)
        {
            UISprite temp;
            if (m_redChipSpr.TryGetValue(keys[i], out temp))
            {
                temp.gameObject.SetActive(ActivityProxy.instance.CanGetReward(keys[i]));
                GameBase.MDebug.Log(keys[i] + ":::" + ActivityProxy.instance.CanGetReward(keys[i]));
            }
        }

        if (currShowType != -1)
        {
            EActivityType type = EActivityType.Null;
            // The type is read from the stored entry before it is replaced; sign types need no
            // mapping here because ViewSetData handles all three in one case.
            type = (EActivityType)(int)actDic[currShowType].actype;

            actDic[currShowType] = ActivityProxy.instance.GetClientActivityById(actDic[currShowType].id);
            ViewSetData(type, currShowType, activityBaseView);
        }
    }


    /// <summary>
    /// Builds one tab from the inactive template under trans, in the shared toggle group and
    /// switched off.
    /// </summary>
    private UIToggle CreateToggle(Transform trans, int groupIdx, ClientActivity act)
    {
        GameObject go = Instantiate(m_toggleTemplate.gameObject) as GameObject;
        go.SetActive(true);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.SetParent(trans, false);
        ActivityToggleTemplate actTemp = go.GetComponent<ActivityToggleTemplate>();
        actTemp.SetInfo(act);
        UISprite btemp;
        if (m_redChipSpr.TryGetValue(act.id, out btemp))
        {
            m_redChipSpr.Remove(act.id);
        }
        m_redChipSpr.Add(act.id, actTemp.red);
        UIToggle myToggle = go.GetComponent<UIToggle>();
        myToggle.group = groupIdx;
        myToggle.value = false;
        return myToggle;
    }

    /// <summary>
    /// Goes through the proxy's valid activities in order. Type 30 is skipped entirely; everything
    /// else goes into actDic before the visibility filters, so ids must be unique or Add throws.
    /// </summary>
    private void ShowToggle()
    {
        List<ClientActivity> tempList = ActivityProxy.instance.ValidClientActivityList;
        for (int i = 0, imax = tempList.Count; i < imax; i++)
        {
            if (tempList[i].actype == 30)
            {//签到超级活动
                continue;
            }
            actDic.Add((int)tempList[i].id, tempList[i]);

            if (!GameProxy.instance.ShowVip() && tempList[i].actype == 9)
            {//vip活动不显示
                continue;
            }

            if (tempList[i].actype == 14)
            { //邮件返利活动不显示
                continue;
            }

            // Of the sign types 8, 2 and 19, only the first in list order gets a tab; the others
            // stay reachable through actDic for the sign view.
            if (isfoundsign && (tempList[i].actype == 8 || tempList[i].actype == 2 || tempList[i].actype == 19))
            { //连续性普通签到活动 只显示一个
                continue;
            }

            if (tempList[i].actype == 8 || tempList[i].actype == 2 || tempList[i].actype == 19)
            { isfoundsign = true; }

            m_toggleBtn.Add((int)tempList[i].id, CreateToggle(m_grid.gameObject.transform, toggleGroupIndex, tempList[i]));

        }

        // Switches on the tab of the earliest listed activity that has one.
        if (m_toggleBtn.Count > 0)
        {
            for (int i = 0, imax = tempList.Count; i < imax; i++)
            {
                UIToggle firstToggle;
                if (m_toggleBtn.TryGetValue((int)tempList[i].id, out firstToggle))
                {
                    firstToggle.value = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Creates the chosen prefab under viewRoot with a reset transform and sets its panel depth and
    /// sort order from parentPanel.
    /// </summary>
    private ActivityBaseView CreateView(GameObject go)
    {
        GameObject trans = Instantiate(go) as GameObject;
        trans.transform.SetParent(viewRoot, false);
        trans.transform.localPosition = Vector3.zero;
        trans.transform.localRotation = Quaternion.identity;
        trans.transform.localScale = Vector3.one;

        ActivityBaseView abv = trans.GetComponent<ActivityBaseView>();
        abv.SetPanleDepthAndSortOrder(parentPanel);
        return abv;
    }

    public void ClickGameResBigView(GameResBigView resView)
    {
        ResSystemTips.ResSystemTips.ShowResTips(resView.GameResData.eGameResType, resView.GameResData.subId, ResTipsType.Normal, null);
    }

    public void ClickClose()
    {
        RealClose();
    }

    private void RealClose()
    {
        UIMgr.instance.Close(m_strPrefabPath);
    }


    /// <summary>
    /// Deselecting a tab also calls this, so only a toggle turning on does any work.
    /// </summary>
    public void ClickTabToggleHandler(UIToggle uiToggle, int activityId)
    {
        if (uiToggle.value == false)
        {
            return;
        }

        if (actDic == null || actDic.Count == 0 || !actDic.ContainsKey(activityId))
        {
            return;
        }

        // The monthly card view is a fixed object outside viewRoot, so clearing viewRoot does not
        // remove it; leaving its tab (actype 15) must hide it.
        if (currShowType != -1)
        {
            if (actDic.ContainsKey(currShowType) && actDic[currShowType].actype == 15)
            {
                MonthlyCardGo.gameObject.SetActive(false);
            }
        }

        currShowType = activityId;
        // As in RefreshCurrentView: a push may have replaced the proxy's entry since the tabs were built.
        actDic[activityId] = ActivityProxy.instance.GetClientActivityById(actDic[activityId].id);

        EActivityType type = EActivityType.Null;

        type = (EActivityType)(int)actDic[activityId].actype;

        TransformUtil.ClearChildren(viewRoot, true);


        // All sign types share the sign prefab, which gets the three sign activities in
        // ViewSetData.
        if (type == EActivityType.SignShare || type == EActivityType.SignSuper)
        {
            type = EActivityType.SignNormal;
        }

        // Types without a prefab, such as MonthlyCard, leave activityBaseView as it was.
        GameObject go = loadView(type);

        if (go != null)
        {
            activityBaseView = CreateView(go);
        }

        ViewSetData(type, activityId, activityBaseView);
    }




    /// <summary>
    /// Sends data to the open view according to its type; unknown types are only logged.
    /// </summary>
    private void ViewSetData(EActivityType actType, int activityId, ActivityBaseView activityBaseView)
    {
        switch (actType)
        {
            case EActivityType.SignNormal:
            case EActivityType.SignSuper:
            case EActivityType.SignShare:
                // The sign view gets the normal, super and share sign activities found by type in
                // actDic; each may be null when that activity is not listed.
                ActivitySignView asv = activityBaseView as ActivitySignView;
                asv.InitData();
                asv.SetNomalData(GetClientActivity(EActivityType.SignNormal));
                asv.SetSuperData(GetClientActivity(EActivityType.SignSuper));
                asv.SetShareData(GetClientActivity(EActivityType.SignShare));
                asv.RefreshView();
                break;
            case EActivityType.Recommand:
                (activityBaseView as ActivityRecommandView).SetRecommandData(GetClientActivity(EActivityType.Recommand), GetClientActivity(EActivityType.RecommandGift));
                break;
            case EActivityType.MonthlyCard:
                MonthlyCardGo.gameObject.SetActive(true);
                MonthlyCardGo.SetData(actDic[activityId]);
                break;
			case EActivityType.Pay:
            case EActivityType.EatChiken:
            case EActivityType.Share:
			case EActivityType.GiftCode:
            case EActivityType.Challange:
            case EActivityType.FirstPay:
            case EActivityType.Fund:
            case EActivityType.Sale:
            case EActivityType.SaleChoose:
            case EActivityType.Exchange:
			case EActivityType.PasswordInput:
			case EActivityType.PayGift:
			case EActivityType.ConsumeGift:
            case EActivityType.Treasure:
            case EActivityType.Single_Exchange:
            case EActivityType.Double:
            case EActivityType.ArenaBonus:
            case EActivityType.VipEverDayLevel:
            case EActivityType.VipEverDayBuy:
            case EActivityType.SingleRecharge:
            case EActivityType.TargetTimes:
            case EActivityType.TrunTable:
            case EActivityType.TrunTableRankList:
            case EActivityType.RechargeChoose:
            case EActivityType.RechargeChooseDouble:
				activityBaseView.SetData(actDic[activityId]);
				break;
            default:
                GameBase.MDebug.LogError("type not exist,type=" + actType);
                break;
        }
    }

    /// <summary>
    /// Returns null when the type has no prefab mapped.
    /// </summary>
    private GameObject loadView(EActivityType eActivityType)
    {
        string perfabPath = null;
        prefabPathDic.TryGetValue(eActivityType, out perfabPath);

        if (perfabPath != null)
        {
            return GameBase.ResMgr.ResMgr.instance.Load<GameObject>(perfabPath);
        }
        return null;

    }

    /// <summary>
    /// Returns the first entry in actDic, in dictionary order, whose actype equals type, or null if
    /// none matches.
    /// </summary>
    private ClientActivity GetClientActivity(EActivityType type)
    {
        ClientActivity act = null;
        foreach (KeyValuePair<int, ClientActivity> item in actDic)
        {
            if (item.Value.actype == (uint)type)
            {
                act = item.Value;
                break;
            }
        }

        return act;
    }
}
}
