/*
 * Shows one equipment slot of a hero: its current property bonus, the next level's bonus, the
 * upgrade costs and a strengthen button. OpenUI sets the hero, the slot index and the hero level
 * before Info, because the Info setter reads all three while it renders. The setter also stores
 * costRes and ownCount, which ClickStrengthenHandler reuses through CheckNeedItem. A click checks
 * the base resource, the item count and the hero level in turn, then asks EquipController to
 * upgrade this slot and sends a notification.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using GameBase;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Util;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Observers;
using Zenlavio.ResSystemTips;
using Zenlavio.Equip.Model;
using Zenlavio.Equip.Controller;

namespace Zenlavio.Hero.View
{
	public class HeroEquipInfoView : MonoBehaviour
	{
		public GameObject m_redPoint;                       //红点

		//装备当前属性
		public UISprite m_currencyIcon;						//货币图标
		public UILabel m_currencyCount;						//货币数量
		public UILabel m_lavelPropertyTitle;				//等级开启的属性标题（道具X级开启）
		public UILabel m_lavelPropertyCurrValue;			//等级开启的属性当前数值（道具+XX状态） 
		public UILabel m_lavelPropertyNextValue;			//等级开启的属性下级数值
		public UIButton m_buttonAdd;						//强化按钮

		public UISprite m_spriteIcon;	//道具图标
		public UILabel m_labelLevel;						//道具等级


		/// <summary>
		/// Slot index; it selects the level limit in equipLimitArr and is sent with the upgrade
		/// request.
		/// </summary>
		public uint Index
		{
			set { _index = value; }
		}


		public uint HeroLevel
		{
			set { currHeroLevel = value; }
		}

		public Hero.Model.HeroInfo Hero
		{
			set
			{
				_hero = value;

			}
		}

		public UIButton m_btnUp;  //强化按钮
		EquipInfo info;
		public UISprite arrow;

		public UILabel needResCount;
		/// <summary>
		/// Owned count of the second cost entry, carried over from the last time Info was set.
		/// </summary>
		uint ownCount;
		GameResData costRes;
		GameResBigView resView;
		public Transform resRoot;
		private uint _index;
		private uint currHeroLevel;
		Hero.Model.HeroInfo _hero;

		public EquipInfo Info
		{
			set
			{
				info = value;
				     string propertyStr = ""; 
                    List<string> pNames, pValues;
                    // Non-zero flat and percent bonuses are merged by GetPropertyValue into
                    // parallel name and value lists.
                    Dictionary<EPropertyType, float> temp1 = UIUtil.TidyPropertyAddtionList(info.data._propertyAddArr).GetPropertiesNotZero();
                    Dictionary<EPropertyType, float> temp2 = UIUtil.TidyPropertyAddtionList(info.data._propertyPrecentArr).GetPropertiesNotZero();
                    UIUtil.GetPropertyValue(temp1, temp2, null, null, out pNames, out pValues, isShowWan:true,limit: 100000);

                    for (int i = 0, j = pNames.Count; i < j; i++)
                    {
                        propertyStr += Language.GetLanguageById(10410035, pNames[i], pValues[i]);
                        if (i < j - 1)
                        {
                            propertyStr += "\n";
                        }
                    }
					// With no non-zero bonuses, the raw add and percent dictionaries are used
					// instead, and only their first entry (i < 1) is shown.
					if(pNames.Count==0)
					{
						List<EPropertyType> keys = new List<EPropertyType>();
						List<float> values = new List<float>();
						
						foreach (KeyValuePair<EPropertyType,float> item in info.data._addDic)
						{
							keys.Add(item.Key);
							values.Add(item.Value);
						}
						
						foreach (KeyValuePair<EPropertyType,float> item in info.data._precentDic)
						{
							keys.Add(item.Key);
							values.Add(item.Value);
						}
						
						for (int i = 0, j = keys.Count; i < j; i++)
						{
							if (i < 1)
							{
								m_lavelPropertyTitle.gameObject.SetActive(true);
								m_lavelPropertyTitle.text = UIUtil.GetPropertyNameByType(keys[i]);
								m_lavelPropertyCurrValue.text = values[i].ToString();
							}
						}

					}else{

						// Each pass overwrites the same two labels, so with two properties only
						// the second name and value remain.
						for (int i = 0; i < pNames.Count; i++)
						{
							m_lavelPropertyTitle.text=pNames[i];
							m_lavelPropertyCurrValue.text=pValues[i];	
						}
					}
				
				// The level label shows the equipment's quality value.
				m_labelLevel.text = info.data.quality.ToString();

				m_redPoint.gameObject.SetActive(HeroUtil.CheckTalentStrengthenState(info,_hero));
				m_spriteIcon.atlas = UIMgr.instance.GetAtlas(info.data.collectiveDrawings);
				m_spriteIcon.spriteName = info.data.equipIcon;


				// Without upgrade data the button and arrow are hidden, and the cost and
				// next-value labels are cleared.
				if (info.data._equipUpResData == null)
				{
					m_btnUp.gameObject.SetActive(false);
					needResCount.text = Language.GetLanguageById(10410066);
					m_currencyCount.text = string.Empty;
					m_lavelPropertyNextValue.text = string.Empty;
					arrow.gameObject.SetActive (false);
				}
				else
				{

					EquipData data=EquipData.GetEquipData(info.data.upEquipID);

                    //下级数值
                    temp1 = UIUtil.TidyPropertyAddtionList(data._propertyAddArr).GetPropertiesNotZero();
                    temp2 = UIUtil.TidyPropertyAddtionList(data._propertyPrecentArr).GetPropertiesNotZero();
                    UIUtil.GetPropertyValue(temp1, temp2, null, null, out pNames, out pValues, isShowWan: true, limit: 100000);

					// As above, only the last next-level value stays on the label.
					for(int i=0,j=pNames.Count;i<j;i++)
					{
						m_lavelPropertyNextValue.text=pValues[i];
					}

					m_btnUp.gameObject.SetActive(true);

					// The first cost entry is treated as a base resource: its subId is cast to
					// EBaseResType to read the owned amount.
					GameResData gameResData = info.data._equipUpResData[0];
					
					m_currencyIcon.atlas = GameResUtil.GetGameResAtlas(gameResData,false);
					m_currencyIcon.spriteName = GameResUtil.GetGameResIcon(gameResData,false);
					
					// The label is reset to white on each update before one of the two texts is
					// chosen by whether the amount is enough.
					m_currencyCount.color = new Color32((byte)255,(byte)255,(byte)255,(byte)255);
					uint needNum = gameResData.count;
					m_currencyCount.text = Language.GetLanguageById(10100574,needNum);
					
					uint ownNum = GameProxy.instance.GetBaseRes((EBaseResType)(int)info.data._equipUpResData[0].subId);
					
					if (needNum > ownNum)
					{
						 m_currencyCount.text = Language.GetLanguageById(10100568,needNum);
					}

					// Stays a fresh record unless a second cost entry exists, which then becomes
					// the item cost and sets ownCount.
					costRes=new GameResData();

					if (info.data._equipUpResData != null && info.data._equipUpResData.Length > 1)
					{
						costRes = info.data._equipUpResData[1];
						ownCount = GameResUtil.GetGameResCount(costRes, false);
					}
					needResCount.color=new Color(1,1,1,1);

					if (ownCount < costRes.count)
					{
						needResCount.text = Language.GetLanguageById(10100538, ownCount, costRes.count);
					}
					else
					{
						needResCount.text = Language.GetLanguageById(10100537, ownCount, costRes.count);
					}
					LoadGameResBigView();



                    // The icon turns gray while the hero level is below the slot's limit. With a
                    // limit of 30 at this index and a hero level of 25, it is gray.
                    uint needLevel = GameData.GetGameData().equipLimitArr[_index];
                    if (needLevel <= currHeroLevel)
                    {
                        m_spriteIcon.color = UIUtil.NormalColor;
                    }
                    else
                    {
                        m_spriteIcon.color = UIUtil.GrayColor;
                    }
				}
			}
		}

		public void OpenUI(Hero.Model.HeroInfo info, uint index, uint level, Equip.Model.EquipInfo equip)
		{
			Hero = info;
			Index = index;
			HeroLevel = level;
			Info = equip;
		}

        /// <summary>
        /// 装备强化资源参消耗
        /// </summary>
        private void LoadGameResBigView ()
        {
            // The cost icon is built once under resRoot after clearing its children, and its local
            // transform is reset so it sits at the root's origin.
            if (resView == null)
            {
                TransformUtil.ClearChildren(resRoot, true);
                resView = GameResUtil.GetGameResBigView();
                resView.transform.parent = resRoot;
                resView.transform.localPosition = Vector3.zero;
                resView.transform.localRotation = Quaternion.identity;
                resView.transform.localScale = Vector3.one;
            }
            resView.GameResData = costRes;
            resView.Scale = 20;
        }

        //强化
        public void ClickStrengthenHandler ()
        {

            MDebug.Log("点击强化装备");

            GameResData gameResData = info.data._equipUpResData[0];

            // The base-resource check runs first, then the item check, then the level check; each
            // stops the upgrade on failure.
            if (!UIUtil.CheckNeedBaseRes(gameResData, (EBaseResType)(int)gameResData.subId))
                return;

            if (!CheckNeedItem())
                return;

            // The level test uses _hero.level and needHeroLv, not the HeroLevel value used for the
            // gray icon.
            if (!CheckNeedLevel())
            {
                Alert.FlyWordErr(Language.GetLanguageById(10100588, info.data.needHeroLv));
                return;
            }


            // The request is sent with the hero's data id and the slot index given to OpenUI.
            EquipController.instance.DoUpgradeEquip(_hero.data.id, _index, Game.EquipMessageType.Strengthen);
			Facade.Instance.SendNotification("NEW_HAND_EQUIP_STRENGTHEN_CLICK");
        }

        //道具是否足够
        private bool CheckNeedItem()
        {
            if (ownCount < costRes.count)
            {
                ResSystemTips.ResSystemTips.ShowResTips(costRes,ResTipsType.Lack);
                return false;
            }
            return true;
        }

        //  英雄等级是否满足该圣物的开启等级
        private bool CheckNeedLevel()
        {

            // The level is enough when it is equal to or above needHeroLv.
            uint needHeroLevel = info.data.needHeroLv;
            uint heroLevel=_hero.level;
            if (needHeroLevel > heroLevel)
            {
                return false;
            }
            return true;
        }
    }
}
