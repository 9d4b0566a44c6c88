/*
 * Shows the single first-pay reward panel. On Start it loads the background, a fixed hero portrait
 * and texts, places up to four reward icons from ActivityProxy, and sets the button label from the
 * FirstPay activity's recharge value and claim state. ClickGo acts on that stored state: it claims
 * the reward, warns that it was already claimed, or opens the recharge shop when nothing has been
 * recharged, and then closes with an animation. UpdateScale plays the scale tweens one per call in
 * a cycle.
 */
using System.Collections.Generic;
using Zenlavio.Activity.Controller;
using Zenlavio.Activity.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;
using Zenlavio.Protocol;
using GameBase;
using GameBase.Language;

namespace Zenlavio.RechargeShop.View
{
    public class RechargeFirstPayView : MonoBehaviour
    {
        public static string PrefabPath = "ui/recharge_shop/recharge_first_pay";
        private const string TEXTURE_BG = "huodong_bg_baowu";

        public GameObject core;

        public UILabel title;
        public UILabel rechargeLable;

        public UILabel lbTitle;

        public UILabel lbJustOne;

        /// <summary>
        /// 0 means not yet claimed and 1 means claimed; it is taken from rewardGot[0].
        /// </summary>
        private uint m_rewardGot;

        /// <summary>
        /// Recharge value of the activity; above 0 means the player has recharged.
        /// </summary>
        private uint m_value;

        private uint m_id;

        public List<TweenScale> tsList;

        public AnimationCurve curve;

        public float duration = 0.8f;

        public Vector3 from;

        public Vector3 to;

        public UITexture bg;

        public UITexture heroTexture;
        
        /// <summary>
        /// Position of the next tween for UpdateScale.
        /// </summary>
        int index;

        void Awake()
        {
            // All tweens get the same one-shot settings and stay disabled so none plays until
            // UpdateScale starts it.
            for (int i = 0, length = tsList.Count; i < length; i++)
            {
                tsList[i].style = UITweener.Style.Once;
                tsList[i].animationCurve = curve;
                tsList[i].duration = duration;
                tsList[i].from = from;
                tsList[i].to = to;

                tsList[i].enabled = false;
            }
        }

        void Start()
        {
            bg.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/" + TEXTURE_BG);
            heroTexture.material = HeroUtil.LoadHeroBodyMat("body_caiwenji");
            title.text = Language.GetLanguageById(137000080);
            lbTitle.text = Language.GetLanguageById(137000110);
            lbJustOne.text = Language.GetLanguageById(137000111);

            SetData(ActivityProxy.instance.GetClientActivityByType((int)EActivityType.FirstPay));
            // Plays the first tween; each later call plays the next one.
            UpdateScale();
        }

        public void UpdateScale()
        {
            // Wraps around: with three tweens, calls play 0, 1, 2, 0, and so on.
            if (index > tsList.Count - 1)
            {
                index = 0;
            }

            if (!tsList[index].enabled)
            {
                tsList[index].enabled = true;
            }

            // Resetting lets a tween that already ran play again from its start value.
            tsList[index].ResetToBeginning();
            tsList[index].PlayForward();

            index++;
        }

        public void SetData(ClientActivity data)
        {
            List<ClientSource> temp = ActivityProxy.instance.GetFirstPayReward();

            if (temp == null)
            {
                return;
            }

            // At most four rewards are shown; reward i is placed under tsList[i].
            for (int i = 0, length = temp.Count; i < length && i < 4; i++)
            {
                GameResData tempGameRes = new GameResData();

                tempGameRes.SetGameResData(temp[i]);

                GameResBigView gv = GameResUtil.GetBaseResBigView(tsList[i].transform, true);
                gv.isShowName = true;
                gv.isShowCount = true;
                gv.isShowResDrop = true;
                gv.isEnabledCollider = true;
                gv.Scale = 90f;
                gv.GameResData = tempGameRes;
            }

            // An empty claim list is treated as not claimed.
            uint rewardGot = data.rewardGot.Count > 0 ? data.rewardGot[0] : 0;

            m_rewardGot = rewardGot;
            m_value = data.value;
            m_id = data.id;

            // 充值大于0
            if (data.value > 0)
            {
                if (rewardGot == 0)
                {
                    // 领取
                    rechargeLable.text = Language.GetLanguageById(137000005);

                }
                else if (rewardGot == 1)
                {
                    rechargeLable.text = Language.GetLanguageById(137000028);
                }
                else
                {
                    MDebug.LogError("reward got out of index");
                }
            }
            else
            { 
                rechargeLable.text = Language.GetLanguageById(137000035);
            }
        }

        public void ClickClose()
        {
            // The close animation calls RealClose by name when it ends.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
        }

        public void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        public void ClickGo()
        {
            if (m_value > 0)
            {
                if (m_rewardGot == 0)
                {
                    // Requests the reward for the stored activity id.
                    ActivityController.instance.RequestActivityReward(m_id, 0, string.Empty);
                }
                else if (m_rewardGot == 1)
                {
                    Alert.FlyWordErr(Language.GetLanguageById(137000028));
                }
                else
                {
                    MDebug.LogError("reward got out of index");
                }
            }
            else
            {
                if (GameProxy.instance.FunctionIsOpen(FunctionType.Recharge))
                {
                    UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
                }
            }

            // Every branch closes the panel, including when the recharge function is not open.
            ClickClose();
        }
    }
}
