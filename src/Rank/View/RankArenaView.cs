/*
 * Shows the arena ranking window: the local player's own arena rank, the next rank to aim for, up
 * to three reward icons and one row per ranked player. CreateItems does all the binding. It reads
 * the player's standing from ArenaProxy, picks a RankRewardData entry from it, fills the reward
 * slots, then clones the hidden template row once per ClientRank under m_transform and lays the
 * rows out. Closing first plays an animation, and RealClose then removes the view through UIMgr
 * using PrefabPath.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.UI;
using Zenlavio.Util;
using GameBase.Language;
using Zenlavio.Protocol;
using Zenlavio.Rank.Model;
using Zenlavio.Rank.Controller;
using Zenlavio.Arena.Model;
using GameBase;
using Zenlavio.Hero.Model;


namespace Zenlavio.Rank.View
{
    public class RankArenaView : MonoBehaviour
    {
        /// <summary>
        /// Used as the view's key when RealClose asks UIMgr to close it.
        /// </summary>
        public static string PrefabPath = "ui/rank/rank_arena_view";

        /// <summary>
        /// Root node handed to the close animation in ClickClose.
        /// </summary>
        public GameObject m_goCore;
        public UILabel m_labelTitle;
        public UILabel m_labelMyRank;
        public UILabel m_labelTargetRank;
        public UILabel m_labelDiamond;
        public UILabel m_labelGold;
        public UILabel m_labelSport;
        public UILabel m_labelTip;
        public UILabel m_labelRankAward;

        /// <summary>
        /// Row prototype. Start deactivates it so only the clones made in CreateItems appear, and
        /// each clone is switched on right after Instantiate.
        /// </summary>
        public GameObject m_template;

        /// <summary>
        /// Parent for the cloned rows; m_grid lays them out and m_scrollView is reset once they are
        /// all added.
        /// </summary>
        public Transform m_transform;
        public UIGrid m_grid;
        public UIScrollView m_scrollView;

        /// <summary>
        /// Parallel reward slot arrays indexed together. CreateItems touches indices 0 to 2, so
        /// both need at least three entries.
        /// </summary>
        public UISprite[] spriteReward;
        public UILabel[] labelReward;



	    void Start ()
	    {
            // Hiding the template keeps the prototype itself out of the grid.
            m_template.gameObject.SetActive(false);

            m_labelTitle.text = Language.GetLanguageById(14200020);
            m_labelRankAward.text = Language.GetLanguageById(14200052);
        }

        void OnDestroy ()
	    {
           
	    }

        public void ClickClose()
        {
            // The string argument matches the name of RealClose below, which performs the actual
            // UIMgr close; keep the two in step if either is renamed.
            UIUtil.PlayCloseViewAni(m_goCore, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
        }

        void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        /// <summary>
        /// Filters rank list deliveries so only arena data builds rows in this view; other rank
        /// types are ignored.
        /// </summary>
        void AddClientRankListDelegate(List<ClientRankList> list,ERankType type)
        {
            if (type == ERankType.ERankType_Arena)
            {
                CreateItems(list, type);
            }
            
        }

        /// <summary>
        /// An empty list changes nothing. Only list[0] is used. Rows are appended under m_transform
        /// without removing earlier ones, so each call adds a full new set of rows.
        /// </summary>
        public void CreateItems(List<ClientRankList> list,ERankType type)
        {
            MDebug.Log("count=" + list.Count); 
            if (list.Count > 0)
            {
                ClientRankList crl = list[0];

                RankRewardData rankRewardData = null;

                // 设置自己排名和奖励
                 ArenaInfo ai = ArenaProxy.instance.GetArenaInfo();
                // A rank of 0 is handled as having no arena rank: the reward, the target rank and
                // the tip all come from the last key in the reward table.
                if (ai.rank == 0)
                {
                    m_labelMyRank.text = Language.GetLanguageById(14200001, Language.GetLanguageById(13340008));
                    
                    rankRewardData = RankRewardData.GetRankRewardData(RankRewardData.GetRankRewardLastKey());
                    m_labelTargetRank.text = Language.GetLanguageById(14200002, RankRewardData.GetRankRewardLastKey());
                    m_labelTip.text = Language.GetLanguageById(14200004, RankRewardData.GetRankRewardLastKey());
                } else
                {
                    m_labelMyRank.text = Language.GetLanguageById(14200001, ai.rank);


                    // The default reward comes from the bracket found by GetRankMin for the
                    // current rank, and that same value is shown as the target rank below.
                    rankRewardData = RankRewardData.GetRankRewardDataEX(RankRewardData.GetRankMin(ai.rank));
                    // First place has no higher rank to reach, so a fixed target text is shown and
                    // the reward is looked up by rank 1 itself rather than through GetRankMin.
                    if (ai.rank == 1)
                    {
                        m_labelTargetRank.text = Language.GetLanguageById(14200051);
                        m_labelTip.text = Language.GetLanguageById(14200053, ai.rank);

                        rankRewardData = RankRewardData.GetRankRewardDataEX(ai.rank);
                    } else if (ai.rank >= 50)
                    {
                        m_labelTargetRank.text = Language.GetLanguageById(14200002, RankRewardData.GetRankMin(ai.rank));
                        m_labelTip.text = Language.GetLanguageById(14200004, RankRewardData.GetRankMin(ai.rank));
                    } else
                    {
                        m_labelTargetRank.text = Language.GetLanguageById(14200002, RankRewardData.GetRankMin(ai.rank));
                        m_labelTip.text = Language.GetLanguageById(14200004, RankRewardData.GetRankMin(ai.rank));
                    }
                }

                //奖励
                Zenlavio.Game.Model.GameResData[] rsList = rankRewardData.RewardRes;
                // A null reward list leaves the slots as they were and only logs an error.
                if (rsList != null)
                {
                    // All three slots are hidden first so that a reward with fewer entries doesn't
                    // leave stale icons from an earlier call visible.
                    for (int i = 0; i < 3; i++)
                    {
                        labelReward[i].gameObject.SetActive(false);
                        spriteReward[i].gameObject.SetActive(false);
                    }
                    // At most three rewards are shown. For example, five entries fill slots 0 to 2
                    // and the last two are dropped.
                    for (int i = 0, cnt = rsList.Length; i < cnt && i < 3; i++)
                    {
                        labelReward[i].text = rsList[i].count.ToString();

                        // Base resources only swap the sprite name and keep the slot's current
                        // atlas and scale. Other resource kinds also switch atlas and shrink the
                        // icon to 0.8.
                        if (rsList[i].eGameResType == Zenlavio.Game.EGameResType.RES)
                        {
                            spriteReward[i].spriteName = Zenlavio.Game.GameResUtil.GetBaseResIcon(rsList[i].subId, false);
                        } else
                        {
                            spriteReward[i].atlas = Zenlavio.Game.GameResUtil.GetGameResAtlas(rsList[i], false);
                            spriteReward[i].spriteName = Zenlavio.Game.GameResUtil.GetGameResIcon(rsList[i], false);
                            spriteReward[i].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        }
                        labelReward[i].gameObject.SetActive(true);
                        spriteReward[i].gameObject.SetActive(true);
                    }
                } else
                {
                    MDebug.LogError("res data is null");
                }

                for (int i = 0, cnt = crl.items.Count; i < cnt; i++)
                {
                    ClientRank rank = crl.items[i];

                    // Position and scale are set before SetParent. Passing false keeps those local
                    // values instead of recomputing them to preserve the world position.
                    GameObject obj = Instantiate(m_template.gameObject) as GameObject;
                    obj.SetActive(true);
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = Vector3.one;
                    obj.transform.SetParent(m_transform, false);
                    RankArenaTemplate temp = obj.GetComponent<RankArenaTemplate>();
                    temp.SetData(rank, type);
                }
                // Layout runs once, after every row is parented, so the grid and scroll view see
                // the final child count.
                m_grid.Reposition();
                m_scrollView.ResetPosition();
            }
        }

    }
}
