/*
 * Builds one day's cell in the sign-in calendar: Init records the cell's position and resource
 * type, then SetInfo shows the reward icon, picks the check-mark sprite, toggles the frame mask
 * and the double-reward badge from the day's sign-in type and VIP level. The cell whose index
 * equals the proxy's CurrIndex also gets a scale pulse on its icon until today is signed. SetInfo
 * can be called again on the same cell, which reuses the icon view it made the first time.
 */
using UnityEngine;

namespace Zenlavio.SignIn.View
{
    /// <summary>
    /// 签到模板视图
    /// </summary>
    public class SignInTemplateView : MonoBehaviour
    {
        /// <summary>
        /// Sprite names for the check mark; the VIP one is used only for a day signed normally that
        /// also offers a double reward.
        /// </summary>
        public const string DEFAULT_SIGNIN_NORMAL = "qiandao_gou";
        public const string DEFAULT_SIGNIN_VIP = "qiandao_vip_gou";
        public UISprite signInState;
        public GameObject doubleReward;
        public UILabel doubleRewardVIPLevel;
        public UISprite bg;//vip框
        public UISprite mask;//签到框
        public GameObject offset;
        public Transform iconRoot;

        private Zenlavio.UI.Component.GameResBigView resBigView;
        private TweenScale tweenScale;
        private TweenAlpha tweenAlpha;
        private Zenlavio.Game.EGameResType resType;

        public Zenlavio.SignIn.Model.SignInInfo Info
        {
            get { return _info; }
        }

        private Model.SignInInfo _info;


        private int _index;

        public int Index
        {
            get { return _index; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="info"></param>
        public void Init(Model.SignInInfo info, int index)
        {
            // Index and resource type are stored before SetInfo, because SetInfo compares the
            // index with the proxy's current index to decide on the pulse effect.
            _index = index;
            resType = info.ResData.eGameResType;
            SetInfo(info);
        }

        /// <summary>
        /// 重置震动和变大效果
        /// </summary>
        private void ResetEffect()
        {
            // Runs only for the cell at the proxy's current index; signing today removes the
            // pulse, otherwise a pulse is added if none exists yet.
            if (Model.SignInProxy.instance.CurrDayIsSign)//如果今天签到了，那么就删除
            {
                if (tweenScale != null)
                {
                    Destroy(tweenScale);
                    // The tween leaves the scale wherever it stopped, so the offset node is put
                    // back to scale 1.
                    offset.transform.localScale = new Vector3(1, 1, 1);
                }
            }
            else
            {
                if (resBigView != null && tweenScale == null)
                {
                    // Adds a TweenScale once; it pulses between 1.1 and 0.85 every
                    // second and is only destroyed after today is signed.
                    tweenScale = resBigView.gameObject.AddComponent<TweenScale>();
                    tweenScale.from = new Vector3(1.1f, 1.1f, 1.1f);
                    tweenScale.to = new Vector3(0.85f, 0.85f, 0.85f);
                    tweenScale.style = TweenScale.Style.PingPong;
                    tweenScale.duration = 1f;
                    tweenScale.PlayForward();
                }
            }
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="info"></param>
        public void SetInfo(Model.SignInInfo info)
        {
            // Info and ResetEffect below read the stored field, so it must be set before anything
            // else.
            _info = info;

            string spritename = DEFAULT_SIGNIN_NORMAL;
            // The icon view is created once under iconRoot at scale 90; later calls only swap its
            // data.
            if (resBigView == null)
            {
                resBigView = Zenlavio.Game.GameResUtil.GetBaseResBigView(iconRoot, true);
                resBigView.isEnabledCollider = true;
                resBigView.isShowName = true;
                resBigView.isShowCount = true;
                resBigView.isShowTip = true;

                resBigView.Scale = 90;
            }
            resBigView.GameResData = info.ResData;

            // Both are switched on first so each branch below only has to turn them off. Traced
            // cases: double level above 0 and Normal gives no mask and the VIP check; above 0 and
            // Vip keeps mask and the normal check; level 0 and Normal hides the mask; any other
            // type keeps the mask and hides the check.
            mask.gameObject.SetActive(true);
            signInState.gameObject.SetActive(true);

            //不显示双倍标识时，对应就是普通签到项，显示钩
            if (Info.DoubleRewardVipLevel > 0)
            {
                mask.gameObject.SetActive(false);

                if (Info.SignInType == Zenlavio.Game.EsignInType.Normal)
                {
                    spritename = DEFAULT_SIGNIN_VIP;
                }
                else if (Info.SignInType == Zenlavio.Game.EsignInType.Vip)
                {
                    mask.gameObject.SetActive(true);
                }
            }
            else
            {
                if (Info.SignInType == Zenlavio.Game.EsignInType.Normal)
                {
                    mask.gameObject.SetActive(false);
                }
            }
            // The state sprite is hidden for days that are not yet signed.
            if (Info.SignInType != Zenlavio.Game.EsignInType.Normal && Info.SignInType != Zenlavio.Game.EsignInType.Vip)
            {
                signInState.gameObject.SetActive(false);
            }
            // Set even when the sprite is hidden, so a later SetInfo with a signed type shows the
            // right check.
            signInState.spriteName = spritename;
            doubleReward.SetActive(false);
            if (Info.DoubleRewardVipLevel > 0)
            {
                doubleReward.SetActive(true);
                // The badge text is language entry 10200006 filled with the required VIP level.
                doubleRewardVIPLevel.text = GameBase.Language.Language.GetLanguageById(10200006, _info.DoubleRewardVipLevel);
            }

            if (Model.SignInProxy.instance.CurrIndex == _index)
            {
                ResetEffect();
            }
        }
        void Start()
        {
            if (resType == Game.EGameResType.SKILL || resType == Game.EGameResType.NULL)
            {
                return;
            }
        }

        private void UpdateSignInfo()
        {
            if (Model.SignInProxy.instance.CurrIndex == _index)
            {
                ResetEffect();
            }
        }

        private void OnDestroy()
        {
            // Drops the reference to the shared sign-in data when the cell is destroyed.
            _info = null;
        }
    }
}
