/*
 * Avatar picker that lists one portrait for each hero the player owns and sends the chosen id to
 * the lobby. Start registers the handler for notification 200008, which OnDestroy removes, and
 * then builds the items from the static hero table. ClickGridItem sends the request. On a zero ret
 * the handler stores the server's change count and the new avatar id in GameProxy, then closes the
 * view.
 */
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using Observers;
using Observers.Interfaces;
using System.Collections.Generic;
using Zenlavio.Protocol;
using GameBase.Protocol;
using UnityEngine;

namespace Zenlavio.PlayerInfoMsg.View
{
	public class ChangePhotoView : MonoBehaviour{

		//prefab路径
		public static string m_strPrefabPath = "ui/player_info/change_photo_view";

		//第二层选择UI的label
		public UILabel m_titleLabel;

		//格子模板
		public GameObject m_Template;

		//grid
		public UIGrid m_grid;

		//scrollview
		public UIScrollView m_scrollView;

		//创建节点
		public Transform m_rootTransform;

		//开始
		void Start () {
			//注册舞台消息	
			Observers.Facade.Instance.RegisterObserver(200008.ToString(),S2C_RecvChangePhoto_INFO_NTF_Handler);	

			m_titleLabel.text = Language.GetLanguageById(133900022);

			List<HeroInfo> list = HeroProxy.instance.GetHeroesList ();
			if (list.Count > 0) {
				// Set of owned hero ids whose data has isShowInTeam. The int value is unused, and
				// the key check keeps duplicates out.
				Dictionary<uint,int> idDic = new Dictionary<uint, int>();
				foreach(var d in list)
				{
					if (!idDic.ContainsKey(d.data.id) && d.data.isShowInTeam) {
						idDic.Add (d.data.id, 1);
					}
				}
				//获得英雄列表
				List<HeroData> heroList = HeroData.GetHeroDataList (HeroUtil.compareHeroesByBaseStar);
				HeroData model = null;
				// The loop walks the full hero table, sorted by compareHeroesByBaseStar, and not
				// the owned list, so items follow that order and ownership only filters them.
				for (int i = 0, len = heroList.Count; i < len; i++) {
					model = heroList[i];		
					string iconN = model.iconName;
					if(!idDic.ContainsKey(model.id))continue;
					UIAtlas atlas = UIMgr.instance.GetAtlas(model.iconAtlas100);
					if (atlas != null && iconN != string.Empty) {
						PlayerPhotoTemplate item = CreateItem().GetComponent<PlayerPhotoTemplate>();
						item.setPhoto(model.id,iconN,atlas);
					} else {
						GameBase.MDebug.LogError("atlas or iconname not exist,atlas=" + model.iconAtlas100 + ",name=" + iconN);
						// A single missing atlas or empty icon name stops the loop, so every later
						// hero gets no item.
						break;
					}
					
				}
				m_grid.Reposition();
			}
	
		}

		//删除时回调
		void OnDestroy(){	
			//移除舞台消息
			Observers.Facade.Instance.RemoveObserver(200008.ToString(),S2C_RecvChangePhoto_INFO_NTF_Handler);	
		}
		
		//创建浮动信息item
		private GameObject CreateItem(){
			GameObject obj = (GameObject)(GameObject.Instantiate(m_Template.gameObject));
			obj.SetActive(true);
			// SetParent with false keeps the local values. Position and scale are then reset so
			// each copy starts at the root's origin before the grid lays it out.
			obj.transform.SetParent(m_rootTransform,false);
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			return obj;
		}
		
		//点击关闭按钮事件
		public void ClickClose()
		{
			UIMgr.instance.Close(m_strPrefabPath);
		}

		public void ClickGridItem(uint photoId)
		{
			CLIENT2LOBBY_ChangePhotoReq msg = new CLIENT2LOBBY_ChangePhotoReq ();
			msg.newPhoto = photoId;
			ProtocolProxy.Instance.SendProtocol (msg);
		}

		//S2C_RecvChangePhoto_INFO_NTF_Handler
		private bool S2C_RecvChangePhoto_INFO_NTF_Handler(INotification ntf){
			LOBBY2CLIENT_ChangePhotoRet msg = ntf.Body as LOBBY2CLIENT_ChangePhotoRet;
				if (msg.ret == 0) {
					uint newPhoto = msg.newPhoto;
					uint times = msg.times;
					// The change count comes from the server reply, not from a local increment.
					GameProxy.instance.SetRefreshCount(ERefershType.ChangePhoto,times);
					//信息通知主界面刷新玩家头像
					GameProxy.instance.SetBaseRes(EBaseResType.AvatarId, newPhoto, 0);
					
					ClickClose ();
				} else {
					Alert.FlyWordErr(Language.GetLanguageById(msg.ret));
				}
			return true;
		}



	}
}
