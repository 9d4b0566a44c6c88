/*
 * Runs the monthly sign-in window: it clones one hidden template cell per entry in the proxy's
 * sign-in table, lays them out in a grid and keeps the sign-in button, tip and month count in step
 * with the proxy. Proxy events drive all updates after opening: a normal sign-in refreshes the
 * current day's cell, a catch-up claim refreshes that day and shows its reward, and daily or
 * monthly refreshes destroy and rebuild every cell. Handlers are subscribed in Awake and removed
 * in OnDestroy, so the view reacts only while it exists. Clicks on a cell request a VIP double
 * reward or show how much VIP is needed.
 */
using System.Collections.Generic;
using Zenlavio;
using UnityEngine;
using Zenlavio.SignIn.View;
using Zenlavio.SignIn.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.ResSystemTips;
using Zenlavio.Util;
using Zenlavio.UI;
using GameBase.Language;

namespace Zenlavio.SignIn.View
{
    public class SignInView : MonoBehaviour
    {
        public GameObject core;

        public UIGrid grid;
        public UIScrollView scrollView;
        public SignInTemplateView template;
        public UILabel titleLabel;
        public UILabel btnExplainLabel;
        public UILabel btnSignInTipLabel;
        public UILabel signInCountLabel;
        public UILabel signinBtnLabel;
        public Transform rootReward;
        public Transform signInBtn;
        public List<SignInTemplateView> tempList;

        public static string PrefabPath = "ui/signin/signin_view";

        void Awake()
        {
            // The template stays in the scene only as a source for clones, so it is hidden before
            // any copy is made.
            template.gameObject.SetActive(false);
            RegisterSignInChange();
        }

        void Start()
        {

            // The list is created here, after Awake has already subscribed; the proxy events must
            // not fire before Start or the handlers would find no list.
            tempList = new List<SignInTemplateView>();
            InitLabelText();
            Init();
            
        }

        private void InitLabelText()
        {
            // Drops the first four characters of the proxy's date string before putting it into
            // title entry 10200001.
            string date = SignInProxy.instance.Date.Substring(4);
            titleLabel.text = GameBase.Language.Language.GetLanguageById(10200001, date);
            btnExplainLabel.text = GameBase.Language.Language.GetLanguageById(10200004);
            signinBtnLabel.text = GameBase.Language.Language.GetLanguageById(10200005);
        }

        private void Init()
        {
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);
            // Cells are built for keys 0 through count-1 and the list position equals the key,
            // which UpdateSignInfo and GetPrevVipReward rely on.
            int count = SignInProxy.instance.SignInInfoDic.Count;
            for (int i = 0; i < count; i++)
            {
                var temp = Create().GetComponent<SignInTemplateView>();
                temp.gameObject.name = i + "day";
                temp.Init(SignInProxy.instance.SignInInfoDic[(uint)i], i);
                tempList.Add(temp);
            }

            SetShowInfo();
            grid.Reposition();
            scrollView.ResetPosition();
        }

        private void UpdateSignInfo()
        {

            // Only the cell at the proxy's current index is redrawn; the others keep their last
            // state.
            SetShowInfo();

            int index = SignInProxy.instance.CurrIndex;
            var info = SignInProxy.instance.SignInInfoDic[(uint)index];
            tempList[index].SetInfo(info);
        }

        private void SetShowInfo()
        {
            if (SignInProxy.instance.CurrDayIsSign)
            {
                // Once today is signed, the button stays for catching up a missed day.
                signInBtn.gameObject.SetActive(!SignInProxy.instance.IsFull());
                btnSignInTipLabel.text = GameBase.Language.Language.GetLanguageById(10200003);
            }
            else
            {
                signInBtn.gameObject.SetActive(true);
                btnSignInTipLabel.text = string.Empty;
            }


            // Entry 10200002 receives the number of days signed this month.
            signInCountLabel.text = GameBase.Language.Language.GetLanguageById(10200002, SignInProxy.instance.CurrMonthSignInCount);
        }

        private void GetPrevVipReward(uint num)
        {
            // A claim number at or beyond the cell count is ignored instead of indexing past the
            // list.
            int count = tempList.Count;
            if (num >= count)
            {
                return;
            }

            tempList[(int)num].SetInfo(SignInProxy.instance.SignInInfoDic[num]);

            //领取补领的时候   弹出领取奖励界面呢
            SignInInfo info = SignInProxy.instance.SignInInfoDic[num];
            tempList[(int)num].SetInfo(info);

            List<GameResData> reseData = new  List<GameResData>();
            reseData.Add(info.ResData);
            // The claimed day's reward is passed as a one-item list so the award window can show
            // it.
            Zenlavio.GetAward.Controller.GetAwardController.instance.SetAwardList(reseData);
        }

        /// <summary>
        /// 帮助
        /// </summary>
        public void ClickExplainHandler()
        {
            Zenlavio.Util.Alert.Help(10200011);
        }

        /// <summary>
        /// 点击签到
        /// </summary>
        public void ClickSignInHandler()
        {
            // Signing is sent when today is unsigned, or when it is signed but the month is not
            // full, which is the catch-up case; only a signed and full month shows error 10200003.
            // The mask view is raised before the request to block further clicks.
            if (!SignInProxy.instance.CurrDayIsSign || !SignInProxy.instance.IsFull())
            {
                Zenlavio.Util.Alert.ShowMaskView();
                Controller.SignInController.instance.DoSignIn();
            }
            else
            {
                Zenlavio.Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(10200003));
            }
        }

        /// <summary>
        /// 点击签到模板
        /// </summary>
        /// <param name="num"></param>
        public void ClickSignInTemplateHandler(int num)
        {
            if (num >= tempList.Count)
            {
                return;
            }
            // Before today is signed, the cell at the current sign-in count is the one the main
            // button will sign, so clicking it does nothing here.
            if (!SignInProxy.instance.CurrDayIsSign && num == SignInProxy.instance.CurrMonthSignInCount)
            {
                return;
            }

            SignInInfo info = tempList[num].Info;
            //点击那么提示需要多少VIP才能领取双倍奖励
            uint vipLevel = info.DoubleRewardVipLevel;
            // Only days with a double-reward level that are neither already VIP-signed nor of type
            // Null can be claimed.
            if (info.SignInType == EsignInType.Vip || vipLevel <= 0 || info.SignInType == EsignInType.Null)
            {
                return;
            }

            uint currVipLevel = Zenlavio.Game.Model.GameProxy.instance.GetBaseRes(EBaseResType.VipLevel);
            if (currVipLevel >= vipLevel)
            {
                // The controller receives the cell number plus one, so cell 0 is sent as 1.
                Controller.SignInController.instance.GetPrevVipReward((uint)(num + 1));
            }
            else
            {
                GameBase.MDebug.Log("弹出升级vip框");
                // When the player's VIP level is too low, a resource tip shows language entry
                // 10200013 with the needed level.
                Zenlavio.ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, 110, ResTipsType.Lack,
                    GameBase.Language.Language.GetLanguageById(10200013,vipLevel));
            }
        }

        void OnDestroy()
        {
            if (tempList != null)
            {
                tempList.Clear();
                tempList = null;
            }
            UnRegisterSignInChange();
        }

        private GameObject Create()
        {
            // Each clone is parented under rootReward without keeping world position, then reset
            // to zero position and unit scale so the grid can place it.
            GameObject item = Instantiate((GameObject)template.gameObject) as GameObject;
            item.SetActive(true);
            item.transform.SetParent(rootReward, false);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            return item;
        }

        /// <summary>
        /// 关闭按钮点击
        /// </summary>
        public void CloseHandler()
        {
            // The close animation calls RealClose by name when it ends, so that method must keep
            // its name.
            UIUtil.PlayCloseViewAni(core, base.gameObject, "RealClose", UIUtil.EViewAniType.NormalView);

        }


        private void RealClose()
        {
            UIMgr.instance.Close(SignInView.PrefabPath);
        }

        //=========================事件================================

        /// <summary>
        /// 签到事件注册
        /// </summary>
        private void RegisterSignInChange()
        {
            // Every handler added here is removed in UnRegisterSignInChange; both lists must stay
            // matched or the proxy keeps calling a destroyed view.
            SignInProxy.instance.SignInfoChangeHandler += UpdateSignInfo;

            SignInProxy.instance.PrevSignInfoChangeHandler += GetPrevVipReward;
            SignInProxy.instance.DailyRefreshHandler += DailyRefresh;
            SignInProxy.instance.MonthlyRefreshHandler += MonthlyRefresh;
        }

        private void UnRegisterSignInChange()
        {
            SignInProxy.instance.SignInfoChangeHandler -= UpdateSignInfo;
            SignInProxy.instance.PrevSignInfoChangeHandler -= GetPrevVipReward;
            SignInProxy.instance.DailyRefreshHandler -= DailyRefresh;
            SignInProxy.instance.MonthlyRefreshHandler -= MonthlyRefresh;


        }

        private void DailyRefresh()
        {
            SetShowInfo();
            // Children are destroyed from the last index down, and immediately, so the grid no
            // longer counts them when it repositions and Init rebuilds the cells.
            for (int i = grid.transform.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(grid.transform.GetChild(i).gameObject);
            }
            grid.Reposition();
            tempList.Clear();
            Init();
        }

        private void MonthlyRefresh()
        {
            // A monthly refresh also rebuilds the title because the date text changes.
            InitLabelText();

            for (int i = grid.transform.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(grid.transform.GetChild(i).gameObject);
            }
            grid.Reposition();
            tempList.Clear();
            Init();
        }
    }
}
