/*
 * Fills one team chat line and handles clicks on links inside it. setData decodes the sender and
 * text, lets ChatProxy parse system messages into a sub type and a string array, and stores both
 * in chatSubType and _strArr; ordinary lines reset them. The sub type then picks either a plain
 * text layout or a voice layout. ClickChatBtnView takes a sub type and a string array and routes
 * to team, notice, voice or guild actions. Index 1 holds the id or key, and for voice, index 2
 * holds the length.
 */
using GameBase;
using GameBase.Language;
using Zenlavio.Chat.Model;
using Zenlavio.Chat.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;
using Zenlavio.NewHand.Model;
using Zenlavio.Notice.Controller;
using Zenlavio.Protocol;
using Zenlavio.TeamBattle.Controller;
using Zenlavio.UI;

namespace Zenlavio.TeamBattle.View
{
    using UnityEngine;
    public class TeamChatTempView : MonoBehaviour
    {
        public UISprite soundContainer;
        public UILabel labelSoundTime;
        public ChatItemView chatItemView;
        public EChatSubType chatSubType;

        /// <summary>
        /// Parsed link fields of the last system line; empty for ordinary lines.
        /// </summary>
        public string[] _strArr;

        public void setData(ClientChatInfo chatInfo,bool showEffect)
        {
            string content;

            // Without a sender name, only the text is shown; otherwise the line reads "name:text".
            if (chatInfo.srcName == null)
            {
                content = System.Text.Encoding.UTF8.GetString(chatInfo.chatTxt);
            }
            else
            {
                content = System.Text.Encoding.UTF8.GetString(chatInfo.srcName) + ":" +
                    System.Text.Encoding.UTF8.GetString(chatInfo.chatTxt);
            }

            string urlContent;
            if (chatInfo.issystem == 1) //系统类型
            {
                // Parses the content and fills chatSubType and _strArr as out values. BbCode is
                // turned on only for these lines.
                urlContent = ChatProxy.instance.GetUrlString(content, out chatSubType, out _strArr);
                chatItemView.BbCode = true;
            }
            else
            {
                urlContent = content;
                // Ordinary lines carry no link, so the link state from any earlier line is cleared.
                chatSubType = EChatSubType.Null;
                _strArr = new string[0];
                chatItemView.BbCode = false;
            }

            // The outline is applied only when asked for and is never removed here.
            if(showEffect)
            {
                chatItemView.EffectColor = Color.black;
                chatItemView.EffectStyle = UILabel.Effect.Outline8; 
            }

            // Sub types not listed here leave the item's visibility and text as they were.
            switch (chatSubType)
            {
                //这里判断是系统类型
                case EChatSubType.Null:
                case EChatSubType.Team:
                case EChatSubType.Reward:
                case EChatSubType.GuildTerritoryHelp:
                case EChatSubType.GuildWar:
                    this.chatItemView.gameObject.SetActive(true);
                    this.soundContainer.gameObject.SetActive(false);
                    chatItemView.text = urlContent;
                    break;
                //这里判断是语音聊天类型
                case EChatSubType.Sound:
                    this.chatItemView.gameObject.SetActive(true);
                    this.soundContainer.gameObject.SetActive(true);
                    // Voice lines read the duration from _strArr[2] and show only the sender
                    // prefix as text.
                    this.labelSoundTime.text = Language.GetLanguageById(10161032, _strArr[2]);
                    this.chatItemView.text = System.Text.Encoding.UTF8.GetString(chatInfo.srcName) + ":";
                    // Places the voice icon 20 units to the right of the first label's width and
                    // 10 up. Example: a width of 120 gives x = 140.
                    this.soundContainer.transform.localPosition = new Vector3(this.chatItemView.LabelCur[0].localSize.x + 20, 10);
                    break;
            }
            // Runs after the text changes so the clickable area fits the new label size.
            NGUITools.UpdateWidgetCollider(this.chatItemView.gameObject);
        }

        public void ClickChatBtnView(EChatSubType chatSubType,string[] typeArr)
        {
            switch (chatSubType)
            {
                //这里是系统消息
                case EChatSubType.Team:
                    ulong charId = GameProxy.instance.PlayerInfo.charId;
                    // Joins the team whose leader id is in typeArr[1]; ulong.Parse throws if that
                    // entry is not a number.
                    TeamBattleController.instance.C2SOptRaidTeam(RaidTeamOpt.RTO_ENTER, charId, ulong.Parse(typeArr[1]));
                    break;
                case EChatSubType.Reward:
                    // Reward links are ignored while the new-hand guide is active.
                    if(NewHandProxy.instance.InNewHand)
                    {
                        return;
                    }
                    NoticeController.instance.DoGetNoticeItem(uint.Parse(typeArr[1]));
                    break;
                case EChatSubType.Null:
                    break;
                case EChatSubType.Sound:
                    // typeArr[1] is passed to LoadAndPlay and typeArr[2] is parsed as an int.
                    ChatProxy.instance.LoadAndPlay(typeArr[1], int.Parse(typeArr[2]));
                    break;
                case EChatSubType.GuildTerritoryHelp:
                    // Guild links act only when the player belongs to a guild.
                    if (GuildProxy.instance.MyGuildInfo != null)
                    {
                        GuildController.instance.OpenVisitTerritory(ulong.Parse(typeArr[1]), false);
                    }
                    break;
                case EChatSubType.GuildWar:
                    if(GuildProxy.instance.MyGuildInfo != null)
                    {
                        GuildController.instance.OpenGuildWar();
                    }
                    break;
            }
        }
    }
}
