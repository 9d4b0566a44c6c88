/*
 * Drives the full-screen lineup view, which has one tab for sortie heroes and one for support
 * heroes. SetInfo picks the formation type and seeds the controllers' temporary sortie and support
 * lists from the saved formation. The child views then edit those temporary lists. On close, the
 * lists are checked and sent to the server as the new formation, and the view closes once its
 * close animation ends. The reminder dots are recomputed from the same temporary lists.
 */
using System.Collections.Generic;
using Zenlavio.Arena.Controller;
using Zenlavio.Arena.View;
using Zenlavio.Helper;
using Zenlavio.Hero.Model;
using Zenlavio.Hero.View;
using Zenlavio.Map.Controller;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Mgr;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Map.View
{
    public class ArrangeHeroMainView : MonoBehaviour
    {
        public const string PREFAB_PATH = "ui/map/arrange_hero_main_view";
        public GameObject core;
        public GameObject btnClose;
        private ESortieHeroType _sortieHeroType;
        private EChallengeType _challengeType;

        public UILabel arrangeHeroLabel;
        public UILabel arrangeSupportHeroLabel;

        public List<UIToggle> toggleList;
        public List<GameObject> subModuleList;
        public ArrangeHeroView arrangeHeroView;
        public ArrangeSupportHeroView arrangeSupportHeroView;
        public UISprite     m_spSortieReminder;
        public UISprite     m_spSupportReminder;

        void Start()
        {
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.FullScreenView);
            Init();
            ResetReminder();
        }

        void OnDestroy()
        {
            // This runs however the view is destroyed, including after RealClose, so cached heroes
            // are always recalled when the view goes away.
            CacheProxy.instance.RecallAllHeros();
        }

        private void Init()
        {
            arrangeHeroLabel.text = GameBase.Language.Language.GetLanguageById(10170011);
            arrangeSupportHeroLabel.text = GameBase.Language.Language.GetLanguageById(10170206);

            int count = toggleList.Count;
            // All toggles share one group index taken from UIMgr, so only one tab can be on at a
            // time.
            int toggleGroupIndex = UIMgr.ToggleGroupIndex;
            for (int i = 0; i < count; i++)
            {
                toggleList[i].group = toggleGroupIndex;
            }
        }

        public void SetInfo(EChallengeType challengeType = EChallengeType.maze, AreanEnemyView arena = null)
        {
            // The formation type chosen here keys every later lookup in ClickClose,
            // ConfirmFormation and ResetReminder.
            _sortieHeroType = ArrangeHeroUtil.GetSortieHeroTypeAccordingTo(challengeType);
            _challengeType = challengeType;

            // The Expedition branch seeds no sortie list. The support list below is still seeded
            // for every challenge type.
            if (_challengeType == EChallengeType.maze)
            {
                ArrangeHeroController.instance.SetTempSortieHeroList(GameProxy.instance.GetFormation(ESortieHeroType.maze), ESortieHeroType.maze);
            }
            else if (_challengeType == EChallengeType.Arena)
            {
                ArrangeHeroController.instance.SetTempSortieHeroList(GameProxy.instance.GetFormation(ESortieHeroType.Arena), ESortieHeroType.Arena);
            }
            else if (_challengeType == EChallengeType.Expedition)
            {
            }
            else if (_challengeType == EChallengeType.Guard)
            {
                ArrangeHeroController.instance.SetTempSortieHeroList(GameProxy.instance.GetFormation(ESortieHeroType.Guard), ESortieHeroType.Guard);
            }

            ArrangeSupportHeroController.instance.SetTempSupportHeroIDList(GameProxy.instance.GetSupportFormation(_sortieHeroType), _sortieHeroType);

            arrangeHeroView.SetInfo(this, challengeType, arena);
            arrangeSupportHeroView.SetInfo(challengeType, this);
        }

        private void activeSubModule(int activeSubModuleIndex)
        {
            int count = subModuleList.Count;
            for(int i = 0; i < count; ++i)
            {
                // Only the submodule at the given index stays active. An index of -1, for a toggle
                // not in the list, hides them all.
                subModuleList[i].SetActive(i == activeSubModuleIndex);
            }
        }

        private void RealClose()
        {
            UIMgr.instance.Close(PREFAB_PATH);
        }

        private void ConfirmFormation()
        {
            List<uint> tempArrangeList = ArrangeHeroController.instance.GetTempSortieHeroIDList(_sortieHeroType);
            List<uint> tempSupportList = ArrangeSupportHeroController.instance.GetTempSupportHeroIDList(_sortieHeroType);
            // Sends both temporary lists in a single message, using the change type that matches
            // the formation type.
            ChangeFormationType changeFormationType = ArrangeHeroUtil.GetChangeFormationTypeAccordingTo(_sortieHeroType);
            MapController.instance.SendMsg_C2S_ChangeFormation(tempArrangeList, tempSupportList, changeFormationType);
            // RealClose is passed by name as the callback for the end of the close animation, so
            // it must keep that name.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }

        public void ClickClose()
        {
            int tempHeroCount = ArrangeHeroController.instance.GetTempSortieHeroCount(_sortieHeroType);
            int heroCount = HeroProxy.instance.GetHeroesList().Count;
            int curSortieCount = ArrangeHeroController.instance.UnlockedSortieHeroCount();

            // With no sortie hero placed, an error is shown and the formation is neither sent nor
            // closed.
            if (tempHeroCount <= 0)
                Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(10170031));
            else if (heroCount >= curSortieCount && tempHeroCount < curSortieCount) // 没上阵满
            {
                string langStr = GameBase.Language.Language.GetLanguageById(10170025);
                Alert.ConfirmWithClose(string.Empty, langStr, ConfirmFormation);
            }
            else
                ConfirmFormation();
        }

        private bool _hasChosenDefaultTab = false;
        public void ClickTag(UIToggle clickedToggle)
        {
            if (clickedToggle.value)
            {
                // The first activation is the default tab chosen when the view opens, so it is
                // silent. Later tab switches play the UI sound.
                if (!_hasChosenDefaultTab)
                    _hasChosenDefaultTab = true;
                else
                {
                    SoundMgr.PlayUI(gameObject, EUISoundType.On);
                }
                // The tab index is the toggle's position in toggleList, which must match the order
                // of subModuleList.
                int tabIndex = toggleList.IndexOf(clickedToggle);
                activeSubModule(tabIndex);
            }
        }

        /// <summary>
        /// 如果主界面有未上阵的hero 上阵界面有空位，就红点提示
        /// </summary>
        public void ResetReminder()
        {
            List<uint> tempArrangeList = ArrangeHeroController.instance.GetTempSortieHeroIDList(_sortieHeroType);
            List<uint> tempSupportList = ArrangeSupportHeroController.instance.GetTempSupportHeroIDList(_sortieHeroType);

            // Each dot is evaluated separately for its own list type, using both temporary lists.
            m_spSortieReminder.gameObject.SetActive(ArrangeHeroUtil.HasUnusedHeroAndEmptySlot(tempArrangeList, tempSupportList, _sortieHeroType, EArrangeHeroType.Sortie));
            m_spSupportReminder.gameObject.SetActive(ArrangeHeroUtil.HasUnusedHeroAndEmptySlot(tempArrangeList, tempSupportList, _sortieHeroType, EArrangeHeroType.Support));
        }
    }
}
