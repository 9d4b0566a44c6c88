/*
 * Level-up popup. SetLevelInfo reports the new level to the platform SDK and fills in the old and
 * new level, TiLi and JingLi values. It also fills the opened and next function entries from
 * PlayerExpData and FunctionData, then writes the raised TiLi and JingLi into GameProxy. Start
 * loads the background, plays a sound and allows closing only after 2 seconds. RealClose closes
 * the view, sends a LEVEL_UP notification with the level as text, and runs closeAction if it is
 * set.
 */
using UnityEngine;
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.UI;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Util;
using Zenlavio.Mgr;

namespace Zenlavio.Levelup.View
{
    public class LevelupView : MonoBehaviour
    {
        public static string PrefabPath = "ui/levelup/levelup_view";
        const string TEXTURE_BG = "7d_guang_m";

        public GameObject core;

        public UILabel lvName;
        public UILabel tiLiName;
        public UILabel jingLiName;
        public UILabel lvOld;
        public UILabel tiLiOld;
        public UILabel jingLiOld;
        public UILabel lvNew;
        public UILabel tiLiNew;
        public UILabel jingLiNew;

        public UISprite openIcon1;
        public UISprite openIcon2;
        public UILabel openName1;
        public UILabel openName2;
        public UILabel openIconName1;
        public UILabel openIconName2;
        public UILabel openDesc1;
        public UILabel openDesc2;

        public UITexture textureBg;
        public UILabel clickScreenLabel;

        uint _currentLevel;
        /// <summary>
        /// Stays false until DelayAllowClose runs, so taps during the first two seconds do nothing.
        /// </summary>
        bool _allowClose;

        public System.Action closeAction;
        public Transform titleLabelT;

        void Awake()
        {
            _allowClose = false;
        }

        void Start()
        {
            UIUtil.SetText(titleLabelT, Language.GetLanguageById(100100142));
            textureBg.material = ResMgr.instance.Load<Material>("texture/" + TEXTURE_BG);
            clickScreenLabel.text = Language.GetLanguageById( 10310003);//点击空白处关闭
            SoundMgr.PlayEff(gameObject, GameData.GetGameData().soundUIlevelup);
            // Invoke finds the method by name, so the string has to match DelayAllowClose.
            Invoke("DelayAllowClose", 2f);
        }

        public void SetLevelInfo(uint oldLevel, uint newLevel)
        {
            Zenlavio.Platform.Sdk.SdkBase.instance.CallSdkLevelUp(newLevel);


            // Kept for the LEVEL_UP notification sent by RealClose.
            _currentLevel = newLevel;

            this.lvName.text = GameResUtil.GetBaseResName(EBaseResType.Level) + ":";
            this.tiLiName.text = GameResUtil.GetBaseResName(EBaseResType.TiLi) + ":";
            this.jingLiName.text = GameResUtil.GetBaseResName(EBaseResType.JingLi) + ":";

            lvOld.text = oldLevel.ToString();
            lvNew.text = newLevel.ToString();

            uint TiLiold = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.TiLi);
            uint JingLiOld = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.JingLi);
            // Rewards come from PlayerExpData for the span from the old level to the new one;
            // holding 40 TiLi with a reward of 20 shows 40 as old and 60 as new.
            uint tili = TiLiold + PlayerExpData.GetTiLiReward(oldLevel, newLevel);
            uint jingli = JingLiOld + PlayerExpData.GetJingLiReward(oldLevel, newLevel);
            PlayerExpData expData = PlayerExpData.GetPlayerExpData(newLevel);

            //取最大值，有些角色等级太高 开启精力界面不显示精力值
            tili = (uint)Mathf.Max((float)tili, (float)TiLiold);
            jingli = (uint)Mathf.Max((float)jingli, (float)JingLiOld);

            tiLiNew.text = tili.ToString();
            tiLiOld.text = TiLiold.ToString();

            jingLiNew.text = jingli.ToString();
            jingLiOld.text = JingLiOld.ToString();

            // Both entries come from the new level's PlayerExpData row: the function just opened
            // and the next one.
            FunctionData temp1 = FunctionData.GetFunctionData(expData.functionIdOpened);
            FunctionData temp2 = FunctionData.GetFunctionData(expData.functionIdNext);

            openName1.text = Language.GetLanguageById(10310030);
            // The second caption takes the player level needed for the next function as its
            // argument.
            openName2.text = Language.GetLanguageById(10310031, expData.nextFunctionNeedPlayerLevel);
            openIcon1.atlas = UIMgr.instance.GetAtlas(temp1.iconAtlas);
            openIcon2.atlas = UIMgr.instance.GetAtlas(temp2.iconAtlas);
            openIcon1.spriteName = temp1.iconName;
            openIcon2.spriteName = temp2.iconName;
            openDesc1.text = Language.GetLanguageById(temp1.descriptionwWordsId);
            openDesc2.text = Language.GetLanguageById(temp2.descriptionwWordsId);


            //精力 体力是为了显示奖励得到的数值，返回的属性协议值是不变的
            GameProxy.instance.SetBaseRes(EBaseResType.TiLi, tili);
            // The current values were read above, before these writes, so the old labels show the
            // amounts from before the reward.
            GameProxy.instance.SetBaseRes(EBaseResType.JingLi, jingli);
        }

        void DelayAllowClose()
        {
            _allowClose = true;
        }

        public void CloseHandler()
        {
            if (_allowClose)
            {
                RealClose();
                // Reset after closing, so further taps do not close again.
                _allowClose = false;
            }
        }

        public void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
            // The notification carries the new level as a string and is sent after the close call,
            // before closeAction runs.
            Observers.Facade.Instance.SendNotification("LEVEL_UP", null,_currentLevel.ToString());
            if (closeAction != null)
                closeAction();
        }
    }
}
