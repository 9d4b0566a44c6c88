/*
 * Shows one box slot in the open box view. SetData, PlayOpenBoxCartton and ShowOtherReward each
 * create the reward icon under resRoot on first use and then set its data. resRoot copies its
 * position, scale and rotation from m_transfromSmall while the reward sits in a closed box, and
 * from m_transfromBig when it is revealed. OpenBox swaps the box sprite, SetBoxEnabled toggles its
 * button, and a click asks the treasure controller to open the box by boxIndex.
 */
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Treasure.Controller;
using Zenlavio.Util;
using UnityEngine;
using Zenlavio.UI.Component;

namespace Zenlavio.Treasure.View
{
    public class CarttonRewardContainerView : MonoBehaviour
    {
        private const string OPEN_BOX_ICON_NAME = "icon_baoxiang_kai3";
        private const string CLOSE_BOX_ICON_NAME = "icon_baoxiang_guan3";

        GameResBigView m_gameResBigView;
        public Transform m_transfromSmall;
        public Transform m_transfromBig;

        /// <summary>
        /// The slot's position in the open box view's list at creation. It is sent to the
        /// controller on click and comes back as clickIndex in OpenBoxCartton.
        /// </summary>
        public uint boxIndex;

        public UISprite m_boxSp;
        public GameObject effect;
        public GameObject effectBg;

        public Transform resRoot;

        public void PlayOpenBoxCartton(GameResData gameResData)
        {
            if (m_gameResBigView == null)
            {
                m_gameResBigView = GameResUtil.GetBaseResBigView(resRoot.transform);
                m_gameResBigView.isShowName = true;
                m_gameResBigView.isShowCount = true;
            }
            m_gameResBigView.GameResData = gameResData;

            // The effects turn on and the box sprite hides, so only the enlarged reward stays
            // visible.
            effect.SetActive(true);
            effectBg.SetActive(true);
            m_boxSp.gameObject.SetActive(false);

            resRoot.gameObject.transform.localPosition = m_transfromBig.localPosition;
            resRoot.gameObject.transform.localScale = m_transfromBig.localScale;
            resRoot.gameObject.transform.localRotation = m_transfromBig.localRotation;
        }

        public void ShowOtherReward(GameResData gameResData)
        {
            if (m_gameResBigView == null)
            {
                m_gameResBigView = GameResUtil.GetBaseResBigView(resRoot.transform);
                m_gameResBigView.isShowName = true;
                m_gameResBigView.isShowCount = true;
            }
            m_gameResBigView.GameResData = gameResData;
            // Scale one undoes HideOtherReward, which shrinks resRoot to zero to hide it.
            resRoot.transform.localScale = Vector3.one;
        }

        public void HideOtherReward()
        {
            resRoot.transform.localScale = Vector3.zero;
        }

        public void ResetIndex(uint index)
        {
            boxIndex = index;
        }

        public void StartAddRewardToBox()
        {
            resRoot.gameObject.transform.localPosition = m_transfromSmall.localPosition;
            resRoot.gameObject.transform.localScale = m_transfromSmall.localScale;
            resRoot.gameObject.transform.localRotation = m_transfromSmall.localRotation;
        }

        public void SetData(GameResData gameResData)
        {
            if (m_gameResBigView == null)
            {
                m_gameResBigView = GameResUtil.GetBaseResBigView(resRoot.transform);
                m_gameResBigView.isShowName = true;
                m_gameResBigView.isShowCount = true;
            }
            // Resets the slot to a closed box: effects off and box sprite visible.
            effect.SetActive(false);
            effectBg.SetActive(false);
            m_boxSp.gameObject.SetActive(true);
            m_gameResBigView.GameResData = gameResData;
            m_gameResBigView.isShowName = true;
        }

        public void ClickBoxPlayCartton(CarttonRewardContainerView rewardView)
        {
            // The mask blocks further clicks until WaitingCarttonOver hides it. The index sent
            // comes from the view passed in, not from this one.
            Alert.ShowMaskView();
            TreasureController.instance.RequestOpenBox(rewardView.boxIndex);
        }

        public void OpenBox(bool isOpen)
        {
            GameResData resData = new GameResData();
            resData.eGameResType = EGameResType.RES;
            // A throwaway GameResData of type RES is used only to pick the atlas that holds the
            // box sprites.
            m_boxSp.atlas = GameResUtil.GetGameResAtlas(resData);
            UIButton boxBtn = m_boxSp.GetComponent<UIButton>(); 
            string iconName;
            if (isOpen)
            {              
                iconName = OPEN_BOX_ICON_NAME;
            }
            else
            {
                iconName = CLOSE_BOX_ICON_NAME;
            }
            // Every button state gets the same sprite, so hovering or pressing never switches back
            // to the other box icon.
            m_boxSp.spriteName = boxBtn.normalSprite = boxBtn.hoverSprite = boxBtn.pressedSprite = boxBtn.disabledSprite = iconName;
        }

        public void SetBoxEnabled(bool value)
        {
            UIButton boxBtn = m_boxSp.GetComponent<UIButton>();
            boxBtn.isEnabled = value;
        }
    }
}
