/*
 * Shows the arena rules popup. Start reads the current rank from ArenaProxy. Initialize fills in
 * the rule text, the reward band for that rank and the player's best rank. DynamicCreateObject
 * then clones a hidden template once per reward entry into the panel and lays the clones out left
 * to right. Closing plays an animation whose end calls RealClose.
 */
using UnityEngine;
using GameBase;
using GameBase.Language;
using Zenlavio.Item.Model;
using Zenlavio.Arena.Model;
using Zenlavio.Arena.Controller;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using Zenlavio.Game;
using Zenlavio.Util;

namespace Zenlavio.ArenaRegulation.View
{
    public class ArenaRegulationView : MonoBehaviour
    {
        public UILabel labelTitle;

        public UILabel labelDes;
        public UILabel labelRank;
        public UILabel labelRegulation;
        public UILabel labelCentent;
        public UILabel labelMyHighRanking;

        public GameObject goTemplate;

        public GameObject goNotRank;
        public GameObject core;
        public UIPanel panel; 
        
        public static string PrefabPath = "ui/arenaregulation/arenaregulation_view";

        /// <summary>
        /// Set in Start before Initialize and DynamicCreateObject, which both read it.
        /// </summary>
        private uint _uiCurRank;

        void Awake()
        {
        }

        void Start()
        {
            _uiCurRank = ArenaProxy.instance.GetArenaInfo().rank;
            Initialize();
            DynamicCreateObject();
        }

        private void Initialize()
        {
        	// Kept hidden except while DynamicCreateObject clones it.
        	goTemplate.SetActive(false);
            
            labelTitle.text = Language.GetLanguageById(13340001u);
            labelRank.text = Language.GetLanguageById(13340002u);
            labelRegulation.text = Language.GetLanguageById(13340003u);
            labelCentent.text = Language.GetLanguageById(13340007u);

            ArenaInfo myRankDataInfo = ArenaProxy.instance.GetArenaInfo();
            
            // An exact table entry for the rank gives the single-rank text. Otherwise the band's
            // bounds are looked up, and a zero bound switches to a separate message with no
            // numbers.
            RankRewardData tmp = RankRewardData.GetRankRewardData(_uiCurRank);
            
            if (tmp != null)
            {
                labelDes.text = Language.GetLanguageById(13340005u,_uiCurRank);
            }
            else
            {
                uint rankMin = RankRewardData.GetRankMin(_uiCurRank);
                uint rankMax = RankRewardData.GetRankMax(_uiCurRank);
                if (rankMin == 0 || rankMax == 0)
                {
                    labelDes.text = Language.GetLanguageById(13340006u);
                }
                else
                {
            		labelDes.text = Language.GetLanguageById(13340004u, _uiCurRank, rankMin.ToString(), rankMax.ToString());
                }
            }
            
            // A best rank of 0 selects the message without a rank number.
            if (myRankDataInfo.bestRank == 0)
            {
                labelMyHighRanking.text = Language.GetLanguageById(13340008u);
            }
            else
            {
                labelMyHighRanking.text = Language.GetLanguageById(13340009u, myRankDataInfo.bestRank);
            }
        }

        #region * Close
        
        public void CloseHandler()
        {
            UIUtil.PlayCloseViewAni(core,gameObject,"RealClose",UIUtil.EViewAniType.NormalView);
        }
        #endregion

        #region * RealClose
        private void RealClose()
        {
            UIMgr.instance.Close(ArenaRegulationView.PrefabPath);
        }
        #endregion

        /// <summary>
        /// 动态添加GameObject
        /// </summary>
        private void DynamicCreateObject()
        {
            MDebug.Log("_uiCurRank " + _uiCurRank);
            // Tries the exact entry first, then falls back to GetRankRewardDataEX, the same lookup
            // ArenaView uses.
            RankRewardData rankReward = RankRewardData.GetRankRewardData(_uiCurRank);
            
            if(rankReward == null)
            {
                rankReward = RankRewardData.GetRankRewardDataEX(_uiCurRank);
            }
            // Activated so that each clone starts active, because Instantiate copies the active
            // state, and hidden again at the end.
            goTemplate.SetActive(true);
            Vector3 posTemp = goTemplate.transform.localPosition;
            if (rankReward != null && rankReward.RewardRes != null)
            {
            	for (int i = 0, max = rankReward.RewardRes.Length; i < max; i++) 
            	{
            		GameResData gameResData = rankReward.RewardRes [i];
            		GameObject temp = GameObject.Instantiate (goTemplate) as GameObject;//得到一个物品信息的gameObject
            		temp.name = i.ToString ();
            		// With worldPositionStays false the clone keeps the template's local values
            		// under the panel; its position is then set to the running posTemp.
            		temp.transform.SetParent (panel.transform, false);
            		temp.transform.localPosition = posTemp;
            		
            		UISprite itemSprite = null;
            		UILabel itemLabel = null;
            		itemSprite = temp.GetComponent<UISprite> ();
            		itemLabel = temp.GetComponentInChildren<UILabel> ();
            	
            		// Only RES, ITEM and HERO entries set the icon and count. Other types keep the
            		// template's sprite and label text.
            		switch (gameResData.eGameResType) 
            		{
	            		case EGameResType.RES:
	            			itemSprite.spriteName = GameResUtil.GetBaseResIcon ((EBaseResType)gameResData.subId);
	            			itemLabel.text = gameResData.count.ToString ();
	            			break;
	            		case EGameResType.ITEM:
	            			itemSprite.atlas = UIMgr.instance.GetAtlas (ItemData.GetItemData (gameResData.subId).iconAtlas);
	            			itemSprite.spriteName = ItemData.GetItemData (gameResData.subId).itemIcon;
	            			itemLabel.text = gameResData.count.ToString ();
	            			break;
	            		case EGameResType.HERO:
	            			itemSprite.atlas = UIMgr.instance.GetAtlas (Zenlavio.Hero.Model.HeroData.GetHeroData (gameResData.subId).iconAtlas100);
	            			itemSprite.spriteName = Zenlavio.Hero.Model.HeroData.GetHeroData (gameResData.subId).iconName;
	            			itemLabel.text = gameResData.count.ToString ();
	            			break;
            		}
            		// The next clone starts after this one's icon and label; starting at x 0 with
            		// a width-60 sprite and a width-40 label, the next x is 100.
            		posTemp.x = posTemp.x + itemSprite.width + itemLabel.width;
            	}
            }

            goTemplate.SetActive(false);
        }
    }
}
