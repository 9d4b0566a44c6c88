/*
 * Localizes a main-UI button's label and tints its sprite grey while the player's level is below
 * the level its function requires. The check runs once at Start and again on each
 * NOTIFICATION_MAIN_UI_CHANGE_BTN_STAT notification. The observer is removed on destroy.
 */
using UnityEngine;
using GameBase.Language;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using Observers;
using Observers.Interfaces;

namespace Zenlavio.Game.CommonComponents
{
    public class UICustomMainButton : UIButton
    {
        public UILabel labelButton;                                 // 按钮名字语言包
        public GameObject spriteReminder;                           // 提醒红点
        public int labelWordsID;                                    // 按钮名字语言包对应id
        public FunctionType funcType;


        private void Start()
        {
            if (this.labelButton != null)
            {
                this.labelButton.text = Language.GetLanguageById((uint)labelWordsID);
            }
            // 注册检查按钮状态方法
            this.CheckBtnStat(null);
            if (Facade.Instance != null)
            {
                Facade.Instance.RegisterObserver("NOTIFICATION_MAIN_UI_CHANGE_BTN_STAT", CheckBtnStat);
            }
        }


        private void OnDestroy()
        {
            // 销毁观察者模式
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver("NOTIFICATION_MAIN_UI_CHANGE_BTN_STAT", CheckBtnStat);
            }
        }


        // 检查按钮状态
        private bool CheckBtnStat(INotification note)
        {
            // With FunctionType.Null or no tweenTarget, the colour is left as it is. Missing
            // function data counts as enabled. For example, a required level of 20 with the player
            // at level 15 gives the disabled colour.
            if (this.funcType != FunctionType.Null && this.tweenTarget != null)
            {
                UISprite btn = this.tweenTarget.GetComponent<UISprite>();
                if (btn != null)
                {
                    FunctionData data = FunctionData.GetFunctionData((uint)this.funcType);
                    if (data != null && data.playerLevel > GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Level))
                    {
                        btn.color = UIUtil.BTN_DISABLE_COLOR;
                    }
                    else
                    {
                        btn.color = UIUtil.BTN_ENABLE_COLOR;
                    }
                }
            }
            // Always returns true.
            return true;
        }
    }
}
