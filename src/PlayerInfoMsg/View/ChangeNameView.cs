/*
 * Rename dialog that shows the current name and the diamond cost of the next rename, sends the
 * typed name to the lobby, and applies it when the reply arrives. Start registers the handler for
 * notification 200006, and OnDestroy removes it. ClickBuy stores the requested name in m_newName.
 * On success the handler writes that name into GameProxy, together with the rename count the
 * server returns.
 */
using GameBase.Language;
using GameBase.Protocol;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Helper;
using Zenlavio.Refresh.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using Observers;
using Observers.Interfaces;
using UnityEngine;
using Zenlavio.Protocol;
using System.Text;

namespace Zenlavio.PlayerInfoMsg.View
{
	public class ChangeNameView : MonoBehaviour{

		//prefab路径
		public static string m_strPrefabPath = "ui/player_info/change_name_view";

		//第二层选择UI的label
		public UILabel m_titleLabel;

		//购买label
		public UILabel m_buyLabel;

		//需要的钻石
		public UILabel m_needDiamondLabel;

		public UILabel m_inputLabel;

		private string m_newName;
	
		//开始
		void Start () {
			KeyboardMover.Do(gameObject);
			//注册舞台消息
			Observers.Facade.Instance.RegisterObserver(200006.ToString(),S2C_RecvChangeName_INFO_NTF_Handler);	


			m_titleLabel.text = Language.GetLanguageById(133900020);
			m_buyLabel.text = Language.GetLanguageById(133900021);	
			m_inputLabel.text = GameProxy.instance.PlayerInfo.playerName;
			UpdataDiamondLabel();

		}

		//更新
		private void UpdataDiamondLabel(){
			//获得当前刷新次数
			uint refreshedCount = Zenlavio.Game.Model.GameProxy.instance.GetRefreshCount(ERefershType.ChangeName);
			//获得刷新数据表
			RefreshData refreshData = RefreshData.GetRefreshData((uint)ERefershType.ChangeName);
			//获得本次刷新需要花费的钻石数
			uint costcount = refreshData.GetrefreshValueArrByIndex(refreshedCount);

			// The cost is looked up by the number of renames already done, so the label shows the
			// refresh table's price for the next one.
			m_needDiamondLabel.text = costcount.ToString();
		}

		//更新
		void Update () {		
		}

		//删除时回调
		void OnDestroy(){	
			//移除舞台消息
			Observers.Facade.Instance.RemoveObserver(200006.ToString(),S2C_RecvChangeName_INFO_NTF_Handler);	
		}

		//点击关闭按钮事件
		public void ClickClose()
		{
			UIMgr.instance.Close(m_strPrefabPath);
		}

		public void ClickBuy()
		{
			// An empty input is rejected here and never sent.
			if (m_inputLabel.text.Length > 0) {
				CLIENT2LOBBY_ChangeNameReq msg = new CLIENT2LOBBY_ChangeNameReq ();
				UTF8Encoding code = new UTF8Encoding ();
				// The name is sent as UTF-8 bytes.
				msg.newName = code.GetBytes (m_inputLabel.text);
				ProtocolProxy.Instance.SendProtocol (msg);
				// Kept because the reply handler sets the player name from this field, not from
				// the reply.
				m_newName = m_inputLabel.text;
			} else {
				Alert.FlyWordErr (Language.GetLanguageById (133900026));
			}

		}
		
		public void ClickRandName(){
			EGender gender = (EGender)(int)GameProxy.instance.GetBaseRes(EBaseResType.PlayerGender);
			m_inputLabel.text = RandomNameData.GetRandomName(gender);
		}
		//S2C_RecvChangeName_INFO_NTF_Handler
		private bool S2C_RecvChangeName_INFO_NTF_Handler(INotification ntf){		
			LOBBY2CLIENT_ChangeNameRet msg = ntf.Body as LOBBY2CLIENT_ChangeNameRet;

			// A nonzero ret is used directly as the language id of the error text.
			if (msg.ret == 0) {
				GameProxy.instance.SetPlayerName (string.Empty,m_newName);

				ClickClose ();

				GameProxy.instance.SetRefreshCount(ERefershType.ChangeName,msg.times);

				UpdataDiamondLabel();
			} else {
				Alert.FlyWordErr(Language.GetLanguageById(msg.ret));
			}
			return true;
		}

	}
}
