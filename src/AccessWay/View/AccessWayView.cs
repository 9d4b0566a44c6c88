/*
 * Shows one game resource in a popup: a large icon built under core, the name tinted by quality or
 * hero star (base resources stay white), the owned count with a "/limit" suffix when the item data
 * gives one, a description, and one row per entry of the access-way produce list, each cloned from
 * m_templateGO into scrollView. SetData plays an opening animation and adds rows one by one
 * through a coroutine that slides each in, while SetDataInstantly clears the scroll view and
 * places rows at once. Between Start and OnDestroy the view listens to ItemProxy's add-item event
 * and rewrites the count label when the shown item arrives.
 */
using Zenlavio.AccessWay.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using ItemInfo = Zenlavio.Protocol.ItemInfo;
using Zenlavio.Protocol;
using Zenlavio.Util;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.AccessWay.View
{
	public class AccessWayView : MonoBehaviour
	{
        private const float intervalX = 430;
		/// <summary>
		/// Vertical spacing of the animated rows: row i ends at y = -85·i, so the third row sits at
		/// -170.
		/// </summary>
		private const float intervalY = 85;

		/// <summary>
		/// RealClose passes this path back to UIMgr to close the view.
		/// </summary>
		public static string PrefabPath = "ui/access_way/access_way_view"; 

		/// <summary>
		/// Created by SetData or SetDataInstantly; Proc_AddItem and grbvLocalPosition read it, so
		/// one of those calls has to come first.
		/// </summary>
		private Zenlavio.UI.Component.GameResBigView m_grbv;
		public GameObject core;
		public UILabel m_titleLabel;
		public UILabel m_itemNameLabel;
		public UILabel m_itemNumLabel;
		public UILabel m_itemDesLabel;
		public UILabel m_noItemLabel;
		public UIScrollView scrollView;
		public GameObject m_templateGO;

		/// <summary>
		/// Slide duration per row and the delay before the next row starts in CreateAccessWaysItem;
		/// with both at 0.15 the third row starts 0.30 s after the first. offset is handed
		/// unchanged to PlayEasyInEffect.
		/// </summary>
		public float spendTime = 0.15f;
		public float intervalTime = 0.15f;
		public Vector2 offset = new Vector2(5, 0);


		// Use this for initialization
		void Start ()
		{
			RegisterResChange();
		}

		private void OnDestroy()
		{
			UnRegisterResChange();
		}

		private void RegisterResChange()
		{
			ItemProxy.instance.Event_AddItemHandler += Proc_AddItem;
		}

		private void UnRegisterResChange()
		{
			ItemProxy.instance.Event_AddItemHandler -= Proc_AddItem;
		}

		/// <summary>
		/// One event can carry several items; only those whose templateid equals the shown subId
		/// refresh the label. The count is reread from GameResUtil rather than taken from the
		/// event, and gets the same suffix as in SetData: owning 3 of an item whose pointComItemVal
		/// is 10 gives "3/10", formatted through language text 136000002.
		/// </summary>
		private void Proc_AddItem(List<ItemInfo> listItemInfo)
		{
			for (int i = 0, iCount = listItemInfo.Count; i < iCount; ++i)
			{
				var item = listItemInfo[i];
				if (item.templateid == m_grbv.GameResData.subId)
				{
					string countStr = GameResUtil.GetGameResCount(m_grbv.GameResData, true).ToString();
					ItemData id = ItemData.GetItemData(m_grbv.GameResData.subId);
					if (id.pointComItemVal > 0)
					{
						countStr += "/" + id.pointComItemVal.ToString();
					}
					m_itemNumLabel.text = GameBase.Language.Language.GetLanguageById(136000002, countStr);
				}
			}
		}

		//基础资源变化
		private void SetBaseResHandler(EBaseResType eBaseResType, uint oldValue, uint newValue)
		{
			if ((uint)eBaseResType == m_grbv.GameResData.subId)
			{
				string countStr = GameResUtil.GetGameResCount(m_grbv.GameResData, true).ToString();
				ItemData id = ItemData.GetItemData(m_grbv.GameResData.subId);
				if (id.pointComItemVal > 0)
				{
					countStr += "/" + id.pointComItemVal.ToString();
				}
				m_itemNumLabel.text = GameBase.Language.Language.GetLanguageById(136000002, countStr);
			}
		}

        /// <summary>
        /// Must be set after SetData or SetDataInstantly, since both create m_grbv and place it at
        /// (-150, 192, 0).
        /// </summary>
        public Vector3 grbvLocalPosition {
            set {
                m_grbv.transform.localPosition = value;
            }
        }

		/// <summary>
		/// Lays out rows without animation after destroying any old rows under scrollView. Here
		/// hero and base-resource entries keep an empty description, and rows are only built when
		/// m_templateGO is set.
		/// </summary>
		public void SetDataInstantly(GameResData grdata, AccessWayData accessWayData)
		{
			TransformUtil.ClearChildren(scrollView.transform, true);
			m_grbv = GameResUtil.GetBaseResBigView(core.transform, false);
			m_grbv.Scale = 85;
            m_grbv.GameResData = grdata;
            m_grbv.transform.localPosition = new Vector3(-150, 192, 0);
			//物品的名字和介绍
			string itemName = GameResUtil.GetGameResName(grdata);
			string itemCount = GameResUtil.GetGameResCount(grdata, true).ToString();
			Color itemColor = Color.white;
			string desc = string.Empty;
			switch(grdata.eGameResType)
			{
				case EGameResType.ITEM:
					ItemData itemData = ItemData.GetItemData(grdata.subId);
					if (itemData.pointComItemVal > 0)
					{
						itemCount += "/" + itemData.pointComItemVal.ToString();
					}
					itemColor = GameUtil.GetColorByQuality(itemData.quality);
					if (desc != null)
					{
						desc = GameBase.Language.Language.GetLanguageById((uint)itemData.desUiWordsId);
					}
					break;
				case EGameResType.HERO:
					HeroData heroData = HeroData.GetHeroData(grdata.subId);
					itemColor = GameUtil.GetColorByHeroStar((ushort)heroData.baseStar);
					break;
				case EGameResType.EQUIP:
					var eqlm = Zenlavio.EquipNew.Model.EquipNewData.GetEquipNewData(grdata.subId);
					itemColor = GameUtil.GetColorByQuality(eqlm.quality);
					if (desc != null)
					{
						desc = GameBase.Language.Language.GetLanguageById(eqlm.equipDes);
					}
					break;
				case EGameResType.RES:
					break;
				default:
					break;
			}
			m_itemDesLabel.text = desc;
			// White label color so the tint comes only from the color written into the text by
			// FormatBBCodeString.
			m_itemNameLabel.color = new Color32(255, 255, 255, 255);
			m_itemNameLabel.text = UIUtil.FormatBBCodeString(itemColor, itemName);
			m_itemNumLabel.text = GameBase.Language.Language.GetLanguageById(136000002, itemCount);
			float y = 0;
				//创建获取途径item;
			if (m_templateGO != null)
			{
				// The template stays hidden; only its clones are shown.
				m_templateGO.SetActive(false);
				// A null accessWayData shows the "none" text 136000005 and returns before any row
				// is made.
				if (accessWayData == null)
				{
					m_noItemLabel.gameObject.SetActive(true);
					m_noItemLabel.text = GameBase.Language.Language.GetLanguageById(136000005);
					return;
				}
				m_noItemLabel.gameObject.SetActive(false);
				for (int j = 0, jCount = accessWayData.produceList.Count; j < jCount; j++)
				{
					GameObject accessItemGo = Instantiate(m_templateGO) as GameObject;
					AccessWayItem accessItem = accessItemGo.GetComponent<AccessWayItem>();
					accessItem.SetData(accessWayData.produceList[j]);
					// SetParent with false keeps the clone's local transform, so the localPosition
					// set next is relative to the scroll view; rows land at y = 0, -85, -170 and
					// so on.
					accessItemGo.transform.SetParent(scrollView.transform, false);
					accessItemGo.SetActive(true);
					accessItemGo.transform.localPosition = new Vector2(0, y);
                    y -= 85;
				}
			}
		}

		/// <summary>
		/// Fills the header for every resource kind, including hero and base-resource descriptions,
		/// then hands row creation to a coroutine after the open animation starts.
		/// </summary>
		public void SetData(GameResData grdata, AccessWayData accessWayData)
		{
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);
			m_grbv = GameResUtil.GetBaseResBigView(core.transform, false);
			m_grbv.Scale = 85;
			m_grbv.GameResData = grdata;
			m_grbv.transform.localPosition = new Vector3(-150, 192, 0);
			//物品的名字和介绍
			string itemName = GameResUtil.GetGameResName(grdata);
			string itemCount = GameResUtil.GetGameResCount(grdata, true).ToString();
			string desc = string.Empty;
			Color itemColor = Color.white;
			switch(grdata.eGameResType)
			{
				case EGameResType.ITEM:
					ItemData itemData = ItemData.GetItemData(grdata.subId);
					if (itemData.pointComItemVal > 0)
					{
						itemCount += "/" + itemData.pointComItemVal.ToString();
					}
					itemColor = GameUtil.GetColorByQuality(itemData.quality);
					desc = GameBase.Language.Language.GetLanguageById((uint)itemData.desUiWordsId);
					break;
				case EGameResType.HERO:
					HeroData heroData = HeroData.GetHeroData(grdata.subId);
					itemColor = GameUtil.GetColorByHeroStar((ushort)heroData.baseStar);
					desc = GameBase.Language.Language.GetLanguageById((uint)heroData.heroDescWordsId);
					break;
				case EGameResType.EQUIP:
					var eqlm = Zenlavio.EquipNew.Model.EquipNewData.GetEquipNewData(grdata.subId);
					itemColor = GameUtil.GetColorByQuality(eqlm.quality);
					desc = GameBase.Language.Language.GetLanguageById(eqlm.equipDes);
					break;
				case EGameResType.RES:
					desc = GameResUtil.GetBaseResDesc(grdata.subId);
					break;
				default:
					break;
			}
			m_itemDesLabel.text = desc;
			m_itemNameLabel.color = new Color32(255, 255, 255, 255);
			m_itemNameLabel.text = UIUtil.FormatBBCodeString(itemColor, itemName);
			m_itemNumLabel.text = GameBase.Language.Language.GetLanguageById(136000002, itemCount);
			//如果物品没有获取的途径,那么显示"无"
			m_templateGO.SetActive(false);
			//没有来源数据
			if (accessWayData == null)
			{
				m_noItemLabel.gameObject.SetActive(true);
				m_noItemLabel.text = GameBase.Language.Language.GetLanguageById(136000005);
				return;
			}
			// 没有获取id
			if (accessWayData.produceList.Count == 0)
			{
				m_noItemLabel.gameObject.SetActive(true);
				m_noItemLabel.text = GameBase.Language.Language.GetLanguageById(136000005);
				return;
			}
			else
			{
				m_noItemLabel.gameObject.SetActive(false);
			}

			// Rows are added over several frames, so the view is already visible while later rows
			// are still being created.
			StartCoroutine(CreateAccessWaysItem(accessWayData));
        }

		/// <summary>
		/// Each row is cloned, filled, parented and activated, then slides from x = -215 to x = 0
		/// on its own y; the wait of intervalTime between clones means n rows settle after about
		/// (n-1)·intervalTime plus spendTime.
		/// </summary>
		private IEnumerator CreateAccessWaysItem(AccessWayData accessWayData)
		{
			float y = 0;
			for (int i = 0, iCount = accessWayData.produceList.Count; i < iCount; i++)
			{
				GameObject accessItemGo = Instantiate(m_templateGO) as GameObject;
				AccessWayItem accessItem = accessItemGo.GetComponent<AccessWayItem>();
				accessItem.SetData(accessWayData.produceList[i]);
				accessItemGo.transform.SetParent(scrollView.transform, false);
				accessItemGo.SetActive(true);
				accessItem.PlayEasyInEffect(new Vector2(-215, y), new Vector2(0, y), offset, spendTime);
				y -= intervalY;
				yield return new WaitForSeconds(intervalTime);
			}
		}

		/// <summary>
		/// Write-only; null or empty falls back to the default title text 136000001.
		/// </summary>
		public string title
		{
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					m_titleLabel.text = GameBase.Language.Language.GetLanguageById(136000001);
				}
				else
				{
					m_titleLabel.text = value;
				}
			}
		}

		public void ClickClose()
		{
			// UIUtil receives the method name as a string, so it has to keep matching RealClose if
			// that method is renamed.
			UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
		}

		private void RealClose()
		{
			UI.UIMgr.instance.Close(PrefabPath);
		}
	}
}
