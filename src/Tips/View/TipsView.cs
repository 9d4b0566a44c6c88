/*
 * Popup that shows one tip for a touched object. A SetTips overload must be called before Start;
 * it stores the tip kind, its data and the Transform that was touched. On Start the open animation
 * plays and InitTips clones the matching template view under the content root and fills it.
 * InitTips then moves the popup so its box sits beside the touch point and inside the UI camera's
 * view. Each overload sets only the fields for its own kind, so other fields keep earlier values.
 * CloseTips closes the view through UIMgr by its prefab path.
 */
using System;
using UnityEngine;
namespace Zenlavio.Tips.View
{
    /// <summary>
    /// Tips弹出UI
    /// </summary>
    public class TipsView : MonoBehaviour
    {
        //prefab object
        public GameObject m_goCore;

        // 代抽入参赋值
        private Game.ETipsType m_eType;
        /// <summary>
        /// Anchor the tip is placed against. InitTips reads its position first, so it must be set
        /// by a SetTips overload before Start runs, or Start fails.
        /// </summary>
        private Transform m_tranTipsPos;
        private Equip.Model.EquipData m_EquipData;
        private Zenlavio.EquipNew.Model.EquipNewData m_EquipDataNew;
        private Hero.Model.HeroInfo m_HeroInfo;
        private Item.Model.ItemInfo m_ItemInfo;
        private Hero.Model.SkillInfo m_SkillInfo;
        private Game.Model.GameResData m_gameResData;
        private Zenlavio.Protocol.ClientArenaOpponent m_ArenaOpponent;
        /// <summary>
        /// Set only by the skill overload; it is forwarded to the cloned skill tip to choose its
        /// background.
        /// </summary>
        private bool m_bInHeroInfoUI = false;

        /// <summary>
        /// Root that InitTips moves. The first BoxCollider found among its children defines the tip
        /// box used for all placement maths.
        /// </summary>
        public Transform m_tranTipsPosRoot;
        public Transform m_tranTipsContentRoot;
        /// <summary>
        /// Parent of the template views; it is deactivated once a copy has been cloned and filled.
        /// </summary>
        public GameObject m_goTempletRoot;
        public EquipTipsView m_T_EquipTipsView;
        public HeroTipsView m_T_HeroTipsView;
        public ItemTipsView m_T_ItemTipsView;
        public SkillTipsView m_TSkillTipsView;
        public SoulTipsView m_T_SoulTipsView;
        public ArenaTipsView m_T_ArenaTipsView;
        public EquipNewTipsView m_T_EquipNewTipsView;
        public ResTipsView m_T_ResTipsView;

        /// <summary>
        /// Path by which CloseTips asks UIMgr to close this view.
        /// </summary>
        public static string m_strPrefabPath = "ui/tips/tips_view";

        /// <summary>
        /// 设置弹出Tips的信息，自动计算
        /// </summary>
        /// <param name="ed"></param>
        /// <param name="tranTipsPos"></param>
        /// <param name="hi">武将</param>
        public void SetTips(Equip.Model.EquipData ed, Transform tranTipsPos, Hero.Model.HeroInfo hi = null)
        {
            // The hero is optional and is forwarded unchanged to the equip tip, null included.
            m_eType = Game.ETipsType.Equip;
            m_EquipData = ed;
            m_HeroInfo = hi;
            m_tranTipsPos = tranTipsPos;
        }

        /// <summary>
        /// The hero is stored here, but CloneEquipNewTips receives only the equip data.
        /// </summary>
        public void SetTips(Zenlavio.EquipNew.Model.EquipNewData ed, Transform tranTipsPos, Hero.Model.HeroInfo hi = null)
        {
            m_eType = Game.ETipsType.EquipNew;
            m_EquipDataNew = ed;
            m_HeroInfo = hi;
            m_tranTipsPos = tranTipsPos;
        }

        /// <summary>
        /// 设置弹出Tips的信息，自动计算
        /// </summary>
        /// <param name="hi"></param>
        /// <param name="tranTipsPos"></param>
        public void SetTips(Hero.Model.HeroInfo hi, Transform tranTipsPos)
        {
            m_eType = Game.ETipsType.Hero;
            m_HeroInfo = hi;
            m_tranTipsPos = tranTipsPos;
        }

        public void SetTips(Item.Model.ItemData id, Transform tranTipsPos)
        {
            m_eType = Game.ETipsType.Item;

            // Uses the proxy's ItemInfo when it has one for this id; otherwise a fresh
            // ItemInfo(id, 0) is built so the tip still has data to show.
            Item.Model.ItemInfo ii = Item.Model.ItemProxy.instance.GetItemInfo(id.itemId);
            if (ii == null)
            {
                ii = new Item.Model.ItemInfo(id.itemId, 0);
            }
            m_ItemInfo = ii;

            m_tranTipsPos = tranTipsPos;
        }

        /// <summary>
        /// Data is stored as given; a null here makes CloneResTips throw during Start.
        /// </summary>
        internal void SetTips(Game.Model.GameResData gameResData, Transform tranTipsPos)
        {
            m_eType = Game.ETipsType.Res;
            m_gameResData = gameResData;
            m_tranTipsPos = tranTipsPos;
        }


        /// <summary>
        /// 设置弹出Tips的信息，自动计算
        /// </summary>
        /// <param name="si"></param>
        /// <param name="tranTipsPos"></param>
        /// <param name="bInHeroInfoUI">Whether show in UI HeroInfo</param>
        public void SetTips(Hero.Model.SkillInfo si, Transform tranTipsPos, bool bInHeroInfoUI = false)
        {
            m_eType = Game.ETipsType.Skill;
            m_SkillInfo = si;
            m_tranTipsPos = tranTipsPos;
            m_bInHeroInfoUI = bInHeroInfoUI;
        }

        public void SetTips(Zenlavio.Protocol.ClientArenaOpponent opponent, Transform tranTipsPos, Vector3 position)
        {
            m_eType = Game.ETipsType.Arena;
            m_ArenaOpponent = opponent;
            m_tranTipsPos = tranTipsPos;
        }

        /// <summary>
        /// Chooses the tip kind from the resource type of a sorted entry. A type not listed in the
        /// switch sets nothing, so earlier fields and kind remain.
        /// </summary>
        public void SetTips(Game.Model.GameResDataForSorting data, Transform tranTipsPos)
        {
            switch (data.eGameResType)
            {
                case Game.EGameResType.EQUIP:
                    m_eType = Game.ETipsType.EquipNew;
                    // The equip data is looked up from the sub-id; the hero is cleared so no
                    // earlier hero stays attached.
                    m_EquipDataNew = Zenlavio.EquipNew.Model.EquipNewData.GetEquipNewData(data.subId);
                    m_HeroInfo = null;
                    m_tranTipsPos = tranTipsPos;
                    break;
                case Game.EGameResType.HERO:
                    m_eType = Game.ETipsType.Hero;
                    // A new HeroInfo is built from the id rather than looked up among existing
                    // heroes.
                    m_HeroInfo = new Hero.Model.HeroInfo(data.subId);
                    m_tranTipsPos = tranTipsPos;
                    break;
                case Game.EGameResType.ITEM:
                    m_eType = Game.ETipsType.Item;
                    Item.Model.ItemInfo ii = Item.Model.ItemProxy.instance.GetItemInfo(data.subId);
                    if (ii == null)
                    {
                        ii = new Item.Model.ItemInfo(data.subId, 0);
                    }
                    m_ItemInfo = ii;
                    m_tranTipsPos = tranTipsPos;
                    break;
                case Game.EGameResType.RES:
                    m_eType = Game.ETipsType.Res;
                    // The sorting entry is assigned directly to the GameResData field, so
                    // GameResDataForSorting must be usable as a GameResData.
                    m_gameResData = data;
                    m_tranTipsPos = tranTipsPos;
                    break;
            }
        }

        /// <summary>
        /// 当UI创建完毕的时候执行
        /// </summary>
        void Start()
        {
            // The open animation starts before the content exists; InitTips then builds and
            // positions the tip within the same Start call.
            Util.UIUtil.PlayOpenViewAni(m_goCore, Util.UIUtil.EViewAniType.Null);
            InitTips();
        }

        void InitTips()
        {
            // World position of the touch point, captured before cloning; it is the base the
            // placement offset is added to.
            Vector3 tempV3 = m_tranTipsPos.position;
            switch (m_eType)
            {
                case Game.ETipsType.Equip:
                    CloneEquipTips(m_T_EquipTipsView.gameObject, m_EquipData, m_HeroInfo);
                    break;
                case Game.ETipsType.EquipNew:
                    CloneEquipNewTips(m_T_EquipNewTipsView.gameObject, m_EquipDataNew);
                    break;
                case Game.ETipsType.Skill:
                    CloneSkillTips(m_TSkillTipsView.gameObject, m_SkillInfo);
                    break;
                case Game.ETipsType.Hero:
                    CloneHeroTips(m_T_HeroTipsView.gameObject, m_HeroInfo);
                    break;
                case Game.ETipsType.Item:
                    // Chip and hero-soul items get the soul layout with owned/needed counts, and
                    // every other item type gets the plain item tip. m_ItemInfo is never null here
                    // when set by SetTips, since both item paths build one if the lookup fails.
                    if (m_ItemInfo.data.itemType == Game.EItemType.Chip ||
                        m_ItemInfo.data.itemType == Game.EItemType.HeroSoul)
                    {
                        CloneHeroSoulTips(m_T_SoulTipsView.gameObject, m_ItemInfo);
                    }
                    else
                    {
                        CloneItemTips(m_T_ItemTipsView.gameObject, m_ItemInfo);
                    }
                    break;
                case Game.ETipsType.Arena:
                    CloneArenaTips(m_T_ArenaTipsView.gameObject, m_ArenaOpponent);
                    break;
                case Game.ETipsType.Res:
                    CloneResTips(m_T_ResTipsView.gameObject, m_gameResData);
                    break;
            }

            // This collider's size and centre drive the whole placement, so the prefab must
            // contain one or the next line throws.
            BoxCollider bc = m_tranTipsPosRoot.GetComponentInChildren<BoxCollider>();

            bc.enabled = false;//关闭碰撞器，避免Tips与触点产生碰撞

            Vector3 v3BoxToBounds = bc.transform.localPosition + bc.center - new Vector3(bc.size.x * 0.5f, -bc.size.y * 0.5f);//父节点空间中，Bounds的左上角坐标
            Vector3 v3Other = bc.transform.parent.InverseTransformPoint(m_tranTipsPos.position);//Tips触发点在父空间的坐标

            // Example: with the box at local origin, centre zero and size (200, 100), the top-left
            // corner is (-100, 50). A touch at (300, -20) in parent space then gives an offset of
            // (400, -70).
            Vector3 vFixVector = v3Other - v3BoxToBounds;//tips触发点应用于tips左上角的差值向量
            Vector3 v3CoreNew = tempV3 + vFixVector;//新的位置
            // Raising by the box height, and shifting left by the box width when x is positive,
            // puts the box on the other side of the computed point.
            v3CoreNew.y += bc.size.y;

            if (v3CoreNew.x > 0)
            {
                v3CoreNew.x -= bc.size.x;
            }

            //新的位置修正，防止Tips都系统屏幕
            Vector3[] corners = NGUITools.GetWorldCorners(FindObjectOfType<UICamera>().camera);
            // Corners of the first UICamera found, in NGUI order: 0 is bottom-left, 2 top-right, 3
            // bottom-right. They are converted into this view's local space for the clamps below.
            Vector3 leftDown = transform.InverseTransformPoint(corners[0]);
            Vector3 rightUp = transform.InverseTransformPoint(corners[2]);
            // The clamps run in the order top, left, right, bottom. So when the box is larger than
            // the screen, the right clamp overrides the left and the bottom clamp overrides the
            // top.
            Vector3 rightDown = transform.InverseTransformPoint(corners[3]);

            //修正上边界
            if (v3CoreNew.y > rightUp.y)
            {
                v3CoreNew.y = rightUp.y;
            }

            //修正左边界
            if (v3CoreNew.x < leftDown.x)
            {
                v3CoreNew.x = leftDown.x;
            }

            //修正右边界
            float rightValue = v3CoreNew.x + bc.size.x;
            // The right edge is the left x plus the width. For example, x 500, width 200 and
            // screen right 640 give 700, so x becomes 440.
            if (rightValue > rightDown.x)
            {
                v3CoreNew.x = rightDown.x - bc.size.x;
            }

            //修正下边界
            float downValue = v3CoreNew.y - bc.size.y;
            // v3CoreNew.y is the box's top edge, so its bottom edge is y minus the height.
            if (downValue < rightDown.y)
            {
                v3CoreNew.y = rightDown.y + bc.size.y;
            }

            // The clamped point is treated as local to the position root and turned into world
            // space. z comes from the parent's origin, so the tip stays on the parent's depth
            // plane.
            Vector3 wordPosRelative = m_tranTipsPosRoot.TransformPoint(v3CoreNew);
            wordPosRelative.z = m_tranTipsPosRoot.parent.TransformPoint(Vector3.zero).z;
            m_tranTipsPosRoot.position = wordPosRelative;

            // Templates are hidden only after cloning, because each Clone helper activates its
            // template first so that the copies start active.
            m_goTempletRoot.SetActive(false);
        }

        /// <summary>
        /// Every Clone helper follows the same steps: check the inputs, activate the template,
        /// instantiate it, attach the copy under the content root, then fill its view component. A
        /// thrown exception aborts InitTips before placement.
        /// </summary>
        void CloneEquipTips(GameObject goTemplet, Equip.Model.EquipData ed, Hero.Model.HeroInfo hi)
        {
            if (null == goTemplet || ed == null)
            {
                throw (new Exception("Clone equip tips failed: null equip itemData."));
            }

            if (!goTemplet.activeSelf) { goTemplet.SetActive(true); }
            GameObject goItemInstance = (GameObject)GameObject.Instantiate(goTemplet);
            // Passing false keeps the template's local position, rotation and scale under the new
            // parent instead of preserving its world placement.
            goItemInstance.transform.SetParent(m_tranTipsContentRoot.transform, false);
            EquipTipsView compTips = goItemInstance.GetComponent<EquipTipsView>();
            compTips.SetTempletValue(ed, hi);
        }

        void CloneEquipNewTips(GameObject goTemplet, Zenlavio.EquipNew.Model.EquipNewData ed)
        {
            if (null == goTemplet || ed == null)
            {
                throw (new Exception("Clone equip tips failed: null equip itemData."));
            }

            if (!goTemplet.activeSelf) { goTemplet.SetActive(true); }
            GameObject goItemInstance = (GameObject)GameObject.Instantiate(goTemplet);
            goItemInstance.transform.SetParent(m_tranTipsContentRoot.transform, false);
            EquipNewTipsView compTips = goItemInstance.GetComponent<EquipNewTipsView>();
            compTips.SetTempletValue(ed);
        }
        void CloneHeroTips(GameObject goTemplet, Hero.Model.HeroInfo hi)
        {
            if (null == goTemplet || hi == null)
            {
                throw (new Exception("Clone hero tips failed: null hero info."));
            }

            if (!goTemplet.activeSelf) { goTemplet.SetActive(true); }
            GameObject goItemInstance = (GameObject)GameObject.Instantiate(goTemplet);
            goItemInstance.transform.SetParent(m_tranTipsContentRoot.transform, false);
            HeroTipsView compTips = goItemInstance.GetComponent<HeroTipsView>();
            compTips.SetTempletValue(hi);
        }

        /// <summary>
        /// Only the opponent is checked here; a null template fails at the activeSelf read instead
        /// of with this message.
        /// </summary>
        void CloneArenaTips(GameObject goTemplet, Zenlavio.Protocol.ClientArenaOpponent opponent)
        {
            if (opponent == null)
            {
                throw (new Exception("Clone arena tips failed: null hero info."));
            }

            if (!goTemplet.activeSelf)
            {
                goTemplet.SetActive(true);
            }
            GameObject goItemInstance = (GameObject)GameObject.Instantiate(goTemplet);
            goItemInstance.transform.SetParent(m_tranTipsContentRoot.transform, false);
            ArenaTipsView compTips = goItemInstance.GetComponent<ArenaTipsView>();
            compTips.SetTemplateValue(opponent);
        }
        void CloneItemTips(GameObject goTemplet, Item.Model.ItemInfo ii)
        {
            if (null == goTemplet || ii == null)
            {
                throw (new Exception("Clone item tips failed: null item info."));
            }

            if (!goTemplet.activeSelf) { goTemplet.SetActive(true); }
            GameObject goItemInstance = (GameObject)GameObject.Instantiate(goTemplet);
            goItemInstance.transform.SetParent(m_tranTipsContentRoot.transform, false);
            ItemTipsView compTips = goItemInstance.GetComponent<ItemTipsView>();

            compTips.SetTempletValue(ii);
        }

        /// <summary>
        /// Used for chip and hero-soul items; the steps match CloneItemTips, with SoulTipsView as
        /// the filled component.
        /// </summary>
        void CloneHeroSoulTips(GameObject goTemplet, Item.Model.ItemInfo ii)
        {
            if (null == goTemplet || ii == null)
            {
                throw (new Exception("Clone hero soul tips failed: null hero soul info."));
            }

            if (!goTemplet.activeSelf) { goTemplet.SetActive(true); }

            GameObject goItemInstance = (GameObject)GameObject.Instantiate(goTemplet);
            goItemInstance.transform.SetParent(m_tranTipsContentRoot.transform, false);
            SoulTipsView compTips = goItemInstance.GetComponent<SoulTipsView>();

            compTips.SetTempletValue(ii);
        }
        void CloneSkillTips(GameObject goTemplet, Hero.Model.SkillInfo si)
        {
            if (null == goTemplet || si == null)
            {
                throw (new Exception("Clone skill tips failed: null skill info."));
            }

            if (!goTemplet.activeSelf) { goTemplet.SetActive(true); }
            GameObject goItemInstance = (GameObject)GameObject.Instantiate(goTemplet);
            goItemInstance.transform.SetParent(m_tranTipsContentRoot.transform, false);
            SkillTipsView compTips = goItemInstance.GetComponent<SkillTipsView>();
            // Passes the flag stored by the skill overload, so the background choice reaches the
            // cloned tip.
            compTips.SetTempletValue(si, m_bInHeroInfoUI);
        }

        /// <summary>
        /// Closes by prefab path through UIMgr; nothing here destroys the cloned content directly.
        /// </summary>
        public void CloseTips()
        {
            UI.UIMgr.instance.Close(m_strPrefabPath);
        }

        /// <summary>
        /// The parameter hides the field of the same name; InitTips passes that field, so both
        /// refer to the same object.
        /// </summary>
        private void CloneResTips(GameObject goTemplet, Game.Model.GameResData m_gameResData)
        {
            if (null == goTemplet || m_gameResData == null)
            {
                throw (new Exception("Clone item tips failed: null item info."));
            }

            if (!goTemplet.activeSelf) { goTemplet.SetActive(true); }
            GameObject goItemInstance = (GameObject)GameObject.Instantiate(goTemplet);
            goItemInstance.transform.SetParent(m_tranTipsContentRoot.transform, false);
            ResTipsView compTips = goItemInstance.GetComponent<ResTipsView>();

            compTips.SetTempletValue(m_gameResData);
        }
    }
}
