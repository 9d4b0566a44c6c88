/*
 * Main treasure screen: a grid of treasure entries built from the proxy's treasure dictionary, a
 * debris panel for the selected treasure, and a countdown that replaces the avoid button while it
 * runs. Awake builds the grid and subscribes to the proxy handlers, and OnDestroy unsubscribes the
 * same seven. Clicking an entry goes through ClickTreasureBtnView, which updates the debris panel,
 * moves the selection highlight and stores the choice in TreasureProxy.LastTreasureData. Proxy
 * events add, remove or refresh entries by treasure id through _treasureTempletDic, and a
 * successful combine request shows a mask that HideCombineEffctHandler removes.
 */
namespace Zenlavio.Treasure.View
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using Zenlavio.UI;
    using Zenlavio.Treasure.Model;
    using Zenlavio.Util;

    public class TreasureMainUiView : MonoBehaviour
    {
        public const string PrefabPath = "ui/treasure/treasure_view";
        private const string BACKGROUND = "duobao_bg";
        public GameObject core;

        public TreasureDebrisView m_treasureDebris;
        public UIGrid m_gridTreasure;
        public UIScrollView m_scrollTreasure;
        public TreasureTempletView m_tempTreasure;
        public UILabel m_lbFreeWarTimer;
        public UILabel m_lbTitle;
        public UIButton m_btnAvoid;
        public UILabel m_lbCombine;
        public UILabel m_lbFree;

        public UITexture m_textureBg;

        /// <summary>
        /// Holds the dictionary returned by GetAllTreasureDic, fetched again on every
        /// InitTreasureList.
        /// </summary>
        private Dictionary<uint, TreasureData> _treasureList;
        private TreasureData _selectTreasureData;

        /// <summary>
        /// Maps each treasure id to its row view so handlers can find a row without searching the
        /// grid.
        /// </summary>
        private Dictionary<uint, TreasureTempletView> _treasureTempletDic;
        private string _avoidTimeTitleStr;

        /// <summary>
        /// Holds the entry picked by InitTreasureList, which is selected again after a treasure is
        /// removed.
        /// </summary>
        private TreasureData _defaultTreasureData;

        void Awake()
        {
            this.m_tempTreasure.gameObject.SetActive(false);
            _avoidTimeTitleStr = GameBase.Language.Language.GetLanguageById(14600102);
            m_lbTitle.text = GameBase.Language.Language.GetLanguageById(14600101);
            m_lbCombine.text = GameBase.Language.Language.GetLanguageById(14600103);
            m_lbFree.text = GameBase.Language.Language.GetLanguageById(14600107);
            _treasureTempletDic = new Dictionary<uint, TreasureTempletView>();
            InitTreasureList();
            RegisterDelegate();
            StartAvoidTimeHandler();
        }

        void Start()
        {
            m_textureBg.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/" + BACKGROUND);
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);
        }

        void OnDestroy()
        {
            DestroyDelegate();
        }

        void RegisterDelegate()
        {
            TreasureProxy.instance.removeTreasureFromList += RemoveTreasureFromList;
            TreasureProxy.instance.addTreasureToList += AddTreasureHandler;
            TreasureProxy.instance.updataDebrisHandler += UpdataDebrisNum;
            TreasureProxy.instance.startAvoidTimeHandler += StartAvoidTimeHandler;
            TreasureProxy.instance.endAvoidTimeHandler += EndAvoidTimeHandler;
            TreasureProxy.instance.showCombineEffctHandler += ShowCombineEffctHandler;
            TreasureProxy.instance.hideCombineEffctHandler += HideCombineEffctHandler;
        }

        void DestroyDelegate()
        {
            TreasureProxy.instance.removeTreasureFromList -= RemoveTreasureFromList;
            TreasureProxy.instance.addTreasureToList -= AddTreasureHandler;
            TreasureProxy.instance.updataDebrisHandler -= UpdataDebrisNum;
            TreasureProxy.instance.startAvoidTimeHandler -= StartAvoidTimeHandler;
            TreasureProxy.instance.endAvoidTimeHandler -= EndAvoidTimeHandler;
            TreasureProxy.instance.showCombineEffctHandler -= ShowCombineEffctHandler;
            TreasureProxy.instance.hideCombineEffctHandler -= HideCombineEffctHandler;
        }

        void AddTreasureHandler(TreasureData treasureData)
        {
            // The whole grid is rebuilt rather than one row added, and the selection moves to the
            // proxy's last treasure data. The treasureData argument itself is not used.
            Util.TransformUtil.ClearChildren(m_gridTreasure.transform, true);
            InitTreasureList();
            TreasureData data = TreasureProxy.instance.GetLastTreasureData();
            ClickTreasureBtnView(data);
        }

        void StartAvoidTimeHandler()
        {
            // The avoid button is hidden while the countdown runs. EndAvoidTimeHandler restores it
            // and stops the coroutine by the same name.
            m_btnAvoid.gameObject.SetActive(false);
            m_lbFreeWarTimer.gameObject.SetActive(true);
            StartCoroutine("StartAvoidTime");
        }

        void EndAvoidTimeHandler()
        {
            m_btnAvoid.gameObject.SetActive(true);
            m_lbFreeWarTimer.gameObject.SetActive(false);
            StopCoroutine("StartAvoidTime");
        }

        IEnumerator StartAvoidTime()
        {
            WaitForSeconds waitForSeconds = new WaitForSeconds(1);
            while (true)
            {
                string avoidTime = TreasureProxy.instance.GetAvoidTime();
                m_lbFreeWarTimer.text = _avoidTimeTitleStr + avoidTime;
                yield return waitForSeconds;
            }
        }

        void UpdataDebrisNum(TreasureData treasureData)
        {
            // The debris panel is refreshed only for the selected treasure, while the row for the
            // id is updated whenever one exists.
            if (treasureData.id == _selectTreasureData.id)
            {
                m_treasureDebris.SetDebrisData(treasureData);
            }
            TreasureTempletView temp = null;
            _treasureTempletDic.TryGetValue(treasureData.id, out temp);
            if (null != temp)
            {
                temp.SetData(treasureData);
            }
        }

        void ShowCombineEffctHandler()
        {
            m_treasureDebris.ShowUIEffect = true;
        }

        void HideCombineEffctHandler()
        {
            Alert.HideMaskView();
            m_treasureDebris.ShowUIEffect = false;
        }

        void InitTreasureList()
        {
            _treasureList = TreasureProxy.instance.GetAllTreasureDic();

            // Keys are copied before the loop because AddTreasureToList removes and re-adds
            // entries in _treasureList, which would break enumeration of the dictionary itself.
            List<uint> list = new List<uint>(_treasureList.Keys);

            for (int i = 0, Count = list.Count; i < Count; ++i)
            {
                TreasureData temp = null;
                if (_treasureList.TryGetValue(list[i], out temp))
                {
                    AddTreasureToList(temp);
                    // This picks the fourth entry from the end of the key list; with 6 keys it is
                    // i = 2. With fewer than 4 keys no default is set here, and
                    // _defaultTreasureData keeps any earlier value.
                    if ((i + 4) == list.Count)
                    {
                        _defaultTreasureData = temp;
                    }
                }
            }
            m_gridTreasure.Reposition();
            m_scrollTreasure.ResetPosition();
        }

        void AddTreasureToList(TreasureData treasureData)
        {
            GameObject gameObj = Instantiate(m_tempTreasure.gameObject) as GameObject;
            gameObj.SetActive(true);
            gameObj.transform.SetParent(m_gridTreasure.transform, false);
            TreasureTempletView temp = gameObj.GetComponent<TreasureTempletView>();
            temp.SetData(treasureData);

            TreasureData tempData = null;
            // The entry for this id is removed and added again with the value TryGetValue
            // returned, so the dictionary holds the id exactly once.
            if (_treasureList.TryGetValue(treasureData.id, out tempData))
            {
                _treasureList.Remove(treasureData.id);
            }
            _treasureList.Add(treasureData.id, tempData);

            AddTempToDic(treasureData, temp);
        }

        void AddTempToDic(TreasureData treasureData, TreasureTempletView temp)
        {
            // When the grid is rebuilt the same ids come back, so an old mapping is dropped first.
            // Otherwise Add would throw on the duplicate key.
            if (_treasureTempletDic.ContainsKey(treasureData.id))
            {
                RemoveTempFromDic(treasureData.id);
            }
            _treasureTempletDic.Add(treasureData.id, temp);
        }

        void RemoveTempFromDic(uint key)
        {
            if (_treasureTempletDic.ContainsKey(key))
            {
                _treasureTempletDic.Remove(key);
            }
        }

        void RemoveTreasureFromList(TreasureData treasureData)
        {
            TreasureTempletView temp = null;
            _treasureTempletDic.TryGetValue(treasureData.id, out temp);
            // The row is detached from the grid before it is destroyed, and then its id mapping is
            // removed.
            m_gridTreasure.RemoveChild(temp.transform);
            Destroy(temp.gameObject);
            RemoveTempFromDic(treasureData.id);
            // After a removal the default treasure from the last InitTreasureList is selected, if one was set.
            if (_defaultTreasureData != null)
            {
                ClickTreasureBtnView(_defaultTreasureData);
            }
        }

        public void ClickTreasureBtnView(TreasureData treasureData)
        {
            m_treasureDebris.SetDebrisData(treasureData);
            // ResetTreasureData clears the previous highlight before the new one is set, so
            // clicking the already selected treasure leaves it selected.
            ResetTreasureData(treasureData);

            TreasureTempletView temp = null;
            _treasureTempletDic.TryGetValue(treasureData.id, out temp);
            if (temp != null)
            {
                temp.SetSelected(true);
            }
        }

        private void ResetTreasureData(TreasureData treasureData)
        {
            // A null treasure leaves both the current selection and LastTreasureData unchanged.
            if (treasureData == null)
            {
                return;
            }

            TreasureTempletView temp = null;
            if (_selectTreasureData != null)
            {
                _treasureTempletDic.TryGetValue(_selectTreasureData.id, out temp);
                if (null != temp)
                {
                    temp.SetSelected(false);
                }
            }

            _selectTreasureData = treasureData;
            TreasureProxy.instance.LastTreasureData = treasureData;
        }

        public void ClickBackHandler()
        {
            UIUtil.m_ChapterInfoView = null;
            // UIUtil.m_ChapterInfoView is cleared before the close. RealClose is referred to only
            // by this string, so the two names must match.
            UIUtil.PlayCloseViewAni(core, this.gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }

        void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        public void ClickCombineHandler()
        {
            // The mask is shown only when the combine request reports success, and
            // HideCombineEffctHandler hides it again.
            bool isSuccess = Controller.TreasureController.instance.RequestTreasureCombine(_selectTreasureData.id);
            if (isSuccess)
            {
                Alert.ShowMaskView();
            }
        }
    }
}
