/*
 * Popup card that shows another player's avatar, VIP tag, level, quality-coloured name, fight
 * value and guild, all taken from the ClientChatInfo given to Initialize. Initialize also stores
 * the sender id and the message for the private-chat button, and plays the open animation on core.
 * Closing runs the close animation, whose callback RealClose asks UIMgr to close the prefab at
 * PrefabPath.
 */
using System.Text;
using Zenlavio.Chat.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Chat.View
{
    public class ChatPlayerView : MonoBehaviour
    {
        /// <summary>
        /// Also used as the key for UIMgr.Close in RealClose.
        /// </summary>
        public static string PrefabPath = "ui/chat/chat_player_view";

        //控制核心
        public GameObject core;

        //玩家头像
        public UISprite spriteIcon;

        //VIP标志
        public UISprite spriteVipTag;

        //玩家等级
        public UILabel labelLV;

        //玩家名字
        public UILabel labelName;

        //玩家战力
        public UILabel labelFight;

        //玩家公会
        public UILabel labelGuild;

        private ulong _ulPlayerId; //玩家Id
        private ClientChatInfo _chatInfo;

        /// <summary>
        /// Until Initialize runs, the stored player id is 0 and no message is held.
        /// </summary>
        private void Awake()
        {
            _ulPlayerId = 0;

            _chatInfo = null;
        }

        private void Start()
        {
        
        }

        public void Initialize(ClientChatInfo chatInfo)
        {

            _ulPlayerId = chatInfo.srcCharId;

            _chatInfo = chatInfo;

            UIUtil.SetHeroPhoto(spriteIcon, chatInfo.srcPhoto);

            // Any VIP level of 1 or more shows the tag; unlike the chat rows, ShowVip is not
            // consulted here.
            if (chatInfo.vipLevel >= 1)
            {
                spriteVipTag.enabled = true;
            }
            else
            {
                spriteVipTag.enabled = false;
            }

            labelLV.text = chatInfo.srcLevel.ToString();

            labelName.text = Encoding.UTF8.GetString(chatInfo.srcName);

            labelName.color = GameUtil.GetColorByQuality((EQuality) chatInfo.quality);

            // The sender's effect value is inserted into language entry 10161016.
            labelFight.text = GameBase.Language.Language.GetLanguageById(10161016, chatInfo.effect.ToString());

            // An empty guild name is replaced by the text of entry 10161015, so the 10161017
            // format is used in both cases.
            if (Encoding.UTF8.GetString(chatInfo.srcGuild) == string.Empty)
            {
                labelGuild.text = GameBase.Language.Language.GetLanguageById(10161017, GameBase.Language.Language.GetLanguageById(10161015));
            }
            else
            {
                labelGuild.text = GameBase.Language.Language.GetLanguageById(10161017, Encoding.UTF8.GetString(chatInfo.srcGuild));
            }

            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);
        }

        #region 界面相应接口

        /// <summary>
        /// 添加朋友响应
        /// </summary>
        public void ClickAddFriendHandler()
        {

        }

        /// <summary>
        /// 黑名单响应
        /// </summary>
        public void ClickBlackListHandler()
        {

        }


        /// <summary>
        /// 私聊响应
        /// </summary>
        public void ClickPrivateChatHandler()
        {
            //私聊Id
            ChatProxy.instance.UlPrivateCharId = _ulPlayerId;
            //界面弹回
            ClickCloseHandler();

            // Runs after the close animation has been started and passes the whole stored message;
            // _chatInfo is still null if Initialize was never called.
            ChatProxy.instance.SetPrivateChat(_chatInfo);
        }

        /// <summary>
        /// 邮件响应
        /// </summary>
        public void ClickMailHandler()
        {
            
        }

        /// <summary>
        /// 战斗响应
        /// </summary>
        public void ClickFightHandler()
        {

        }

        /// <summary>
        /// 查看装备
        /// </summary>
        public void ClickExamineHandler()
        {
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public void ClickCloseHandler()
        {
            // RealClose is named here as a string, so renaming that method would break the close;
            // this gameObject is passed along with it.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
        }

        public void RealClose()
        {
            // Final step of closing, reached after the close animation.
            UIMgr.instance.Close(PrefabPath);
        }

        #endregion




    }
}
