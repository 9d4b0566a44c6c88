/*
 * Keeps one instance of each UI prefab open at a time, keyed by its path, and stacks these
 * instances by assigning each a numeric layer that shifts its panel sorting orders, depths,
 * renderer orders and z position. Three dictionaries share the state: path to object, layer bucket
 * to paths, and object to assigned layer. Layers 100–699 collapse into bucket 100, whose list
 * order is the on-screen stack. Open(path) places a new view 20 above the current top, and
 * reopening an open view moves it back to the top. Each new open or close then updates home hiding
 * flags and, one frame later, moves covered views off-screen. Awake must run before any other
 * call.
 */
using System.Collections.Generic;
using UnityEngine;
using GameBase.Language;
using Observers;
using Zenlavio.Game;
using Zenlavio.MainUI;
using Zenlavio.Home.Model;
using System;
using Zenlavio.Helper;
using Zenlavio.NewHand.View;


namespace Zenlavio.UI
{
	public class UIMgr : MonoBehaviour
	{

        #region constants
        public const string NOTIFICATION_MAIN_UI_CLOSE_SUB_MENU = "NOTIFICATION_MAIN_UI_CLOSE_SUB_MENU";
		public const string NOTIFICATION_MAIN_UI_CHANGE_BTN_STAT_WHEN_LELVEL_CHANGED = "NOTIFICATION_MAIN_UI_CHANGE_BTN_STAT";

		public const string MAIN_ATLAS_NAME = "main";
		public const string BATTLE_ATLAS_NAME = "battle";
		public const string BASE_RES_ATLAS_NAME = "item_6";

		/// <summary>
		/// Sent with the path as its body after each newly created view, in addition to the
		/// per-path "open" notification.
		/// </summary>
		public const string OPEN_ONE_VIEW = "UIMGR_OPEN_ONE_VIEW";

        #endregion



        #region instance
        /// <summary>
        /// Set in Awake; a second component instance throws instead of replacing it.
        /// </summary>
        public static UIMgr instance { get; private set; }
        #endregion



        #region Member Variables

        /// <summary>
        /// Parent of every view; SetParent with false keeps the prefab's local transform values.
        /// </summary>
        public UnityEngine.Transform root;
		/// <summary>
		/// Keyed by prefab path, which is also the instance's name, so a path can be open only
		/// once.
		/// </summary>
		private Dictionary<string, GameObject> _uiDic;

		//每个UI所在的图层
		private Dictionary<int, List<string>> _layerDic;
		//每个UI所在的图层
		private Dictionary<GameObject, int> _goLayerDic;

		/// <summary>
		/// Spacing between stacked layers; with 20 the empty-stack base is 80 and the first auto
		/// layer is 100.
		/// </summary>
		private int _interval = 20;

		public Camera uiCamera;

	    private static int _toggleGroupIndex = 33000;

	    public static int ToggleGroupIndex
	    {
	        // Each read returns the current value and then increments it, so reads give 33000,
	        // 33001, and so on, shared across all instances.
	        get { return _toggleGroupIndex++; }
	    }
	    #endregion



	    #region unity messages
	    void Awake()
		{
			if (instance != null)
			{
				throw new Exception("UIMgr must be singleton");
			}

			_uiDic = new Dictionary<string, GameObject>();
			_layerDic = new Dictionary<int, List<string>>();
			_goLayerDic = new Dictionary<GameObject, int>();

			instance = this;
		}

        #endregion

        #region Public Methods

        public UIAtlas GetAtlas(string atlasName)
		{
			// The config folder is tried first and the plain atlas folder is used as the fallback;
			// null if neither loads.
			var prefab = GameBase.ResMgr.ResMgr.instance.Load<GameObject>("uiatlas_can_config/" + atlasName);
			if (prefab == null)
			{
				prefab = GameBase.ResMgr.ResMgr.instance.Load<GameObject>("uiatlas/" + atlasName);
			}
			if (prefab == null)
			{
				return null;
			}
			return prefab.GetComponent<UIAtlas>();
		}

		//获得UI开启前的图层
		public int GetOriginalLayer(string prefabPath)
		{
			// Returns 0 both for paths that are not open and for views opened with an explicit
			// layer, since only Open(path) records one.
			if (!_uiDic.ContainsKey(prefabPath))
			{
				return 0;
			}
			return GetOriginalLayer(_uiDic[prefabPath]);
		}

		//获得UI开启前的图层
		public int GetOriginalLayer(GameObject go)
		{
			if (!_goLayerDic.ContainsKey(go))
			{
				return 0;
			}
			return _goLayerDic[go];
		}

		public bool HasOpendPanel()
		{
			List<string> lstUiPath;
			// Only bucket 100 is counted, so views opened at layers outside 100–699 are ignored
			// here.
			if (_layerDic.TryGetValue(100, out lstUiPath))
			{
				return lstUiPath.Count > 0;
			}
			return false;
		}

		public T Open<T>(string uiPath, EUILayer layer) where T : MonoBehaviour
		{
			var go = Open(uiPath, layer);
			return go.GetComponent<T>();
		}

		public GameObject Open(string uiPath, EUILayer layer)
		{
			return Open(uiPath, (int)layer);
		}

		public bool HasOpenedUI(string uiPath)
		{
			return _uiDic.ContainsKey(uiPath);
		}

		public GameObject Open(string uiPath, int layer)
		{
			GameObject ui = null;
			// For an already open path the layer argument is ignored; the view is only re-sorted
			// to the top.
			if (_uiDic.TryGetValue(uiPath, out ui))
			{
				// 已经开启的面板，要检查图层是否最顶层
				SortingOrder(uiPath, ui);
				return ui;
			}

			// 实例化
			var preObj = Language.instance.Load<GameObject>(uiPath);

			if (preObj == null)
			{
				return null;
			}

			ui = Instantiate(preObj) as GameObject;
			ui.transform.SetParent(root, false);
			ui.name = uiPath;
			// A fresh instance has no previous offset, so 0 is passed as the original layer.
			SetSortingOrder(ui, layer, 0);

			_uiDic.Add(uiPath, ui);

			// Example: a view at layer 140 is listed in bucket 100, after every view opened before
			// it.
			if (layer >= 100 && layer <= 699)
			{
				layer = 100;
			}
			if (!_layerDic.ContainsKey(layer))
			{
				_layerDic[layer] = new List<string>();
			}
			_layerDic[layer].Add(uiPath);

			// The notification name is the path itself, with the object as body and "open" as
			// type.
			Facade.Instance.SendNotification(uiPath, ui, "open");

		    Facade.Instance.SendNotification(OPEN_ONE_VIEW, uiPath);

		    OpenOrCloseView(true, uiPath);

			return ui;
		}

		public BaseView GetTopUI(out bool hasChildView)
		{
			List<string> lstUiPath;
			// With no recorded layers this returns 80, which is not collapsed, so bucket 80 is
			// looked up.
			var topLayer = GetMaxLayer();
			if (topLayer >= 100 && topLayer <= 699) topLayer = 100;
			_layerDic.TryGetValue(topLayer, out lstUiPath);
			hasChildView = false;
			if (lstUiPath != null)
			{
				var uiPath = lstUiPath[lstUiPath.Count - 1];
				Debug.Log(uiPath);
				// hasChildView is true when the top view has a BaseView; otherwise it is true
				// whenever any bucket exists, even an empty one.
				var baseView = Get<BaseView>(uiPath);
				if (baseView != null)
				{
					hasChildView = true;
				}
				else
				{
					if (_layerDic != null)
					{
						if (_layerDic.Count > 0)
						{
							hasChildView = true;
						}
					}
				}

				return baseView;
			}
			return null;
		}

		public bool HasChildUIDisplaying()
		{
			if (_layerDic != null)
			{
			    foreach (var layer in _layerDic.Keys)
				{
					// Layer-0 views are not counted as child UI.
					if (layer > 0)
					{
						if (_layerDic[layer].Count > 0)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		public string GetTopUIPath()
		{
			List<string> lstUiPath;
			var topLayer = GetMaxLayer();
			if (topLayer >= 100 && topLayer <= 699) topLayer = 100;
			_layerDic.TryGetValue(topLayer, out lstUiPath);
			Debug.Log(lstUiPath);
			if (lstUiPath != null)
			{
				return lstUiPath[lstUiPath.Count - 1];
			}
			return null;
		}

		public T Open<T>(string uiPath) where T : MonoBehaviour
		{
			var go = Open(uiPath);
			return go.GetComponent<T>();
		}
		

		public GameObject Open(string uiPath)
		{
			// An already open path keeps layer 0 here, which also skips recording a layer below.
			int layer = 0;
			if (!_uiDic.ContainsKey(uiPath))
			{
				//新开一个面板,必须加进图层
				layer = PlusLayer();
			}
			var ui = Open(uiPath, layer);
			if (layer != 0 && ui != null)
			{
				// Only views opened through this overload get a layer in _goLayerDic, and only
				// these take part in re-sorting.
				_goLayerDic[ui] = layer;
			}
			return ui;
		}
		
		public bool IsOpening(string uiPath)
		{
			return _uiDic.ContainsKey(uiPath);
		}

		public T Get<T>(string uiPath) where T : MonoBehaviour
		{
			if (!_uiDic.ContainsKey(uiPath))
			{
				return null;
			}
			return _uiDic[uiPath].GetComponent<T>();
		}

		public GameObject Get(string uiPath)
		{
			if (!_uiDic.ContainsKey(uiPath))
			{
				return null;
			}
			return _uiDic[uiPath];
		}

		/// <summary>
		/// 关闭最顶层面板
		/// </summary>
		/// <returns>是否关闭了面板。false表示该次调用没有执行任何操作。</returns>
		public bool CloseTopPanel()
		{
			// Closes the most recently added screen in the stacked bucket, which is the last index.
			if (!_layerDic.ContainsKey(100)) return false;
			if (_layerDic[100].Count <= 0) return false;
			// The removal inside Close shortens this same list.
			instance.Close(_layerDic[100][_layerDic[100].Count - 1]);
			return true;
		}

		public void CloseAll()
		{

			// Each view gets a "close" notification, but no memory release runs here, unlike
			// Close.
			foreach (var view in _uiDic)
			{
				Destroy(view.Value);
				Facade.Instance.SendNotification(view.Key, null, "close");
			}
			_uiDic.Clear();
			_layerDic.Clear();
			_goLayerDic.Clear();
			// With every dictionary empty and a null path, this clears HideHomeAll and
			// HideHomeDecoration and restores nothing.
			OpenOrCloseView(false, null);
		}

		public void Close(string uiPath)
		{
			Close(uiPath, false);
		}

		private void Close(string uiPath, bool immediate)
		{
			GameObject ui;
			// Unknown paths are ignored silently.
			if (!_uiDic.TryGetValue(uiPath, out ui))
			{
				return;
			}

			//从管理器删除
			_uiDic.Remove(uiPath);
			if (_goLayerDic.ContainsKey(ui))
			{
				_goLayerDic.Remove(ui);
			}
			// A path sits in only one bucket, so the search stops at the first match.
			foreach (var list in _layerDic)
			{
				if (list.Value.Contains(uiPath))
				{
					list.Value.Remove(uiPath);
					break;
				}
			}

			// The public Close always passes false, so destruction is deferred to the end of the
			// frame.
			if(immediate)
				DestroyImmediate(ui);
			else
				Destroy(ui);

			// Runs after the dictionaries are updated, so the hiding flags and the view to restore
			// are chosen from the remaining views.
			OpenOrCloseView(false, uiPath);
			
			GameController.instance.ReleaseMemory(false);

		    if (Facade.Instance != null)
		    {
		        Facade.Instance.SendNotification(uiPath, null, "close");
		    }
			
		}

		public void Close(EUILayer layer)
		{
			Close((int) layer);
		}

	    public void Close(int layer)
		{
			if (!_layerDic.ContainsKey(layer)) return;
			List<string> uis = _layerDic[layer];
			// Loops on index 0 because each Close removes that path from this list; for stacked
			// views pass 100, since 140 has no bucket.
			while (uis.Count > 0)
			{
				Close(uis[0]);
			}
		}

		private int PlusLayer()
		{
			var maxLayer = GetMaxLayer();
			//图层为null时
			maxLayer += _interval;
			return maxLayer;
		}

		//将界面置于顶层
		private void SortingOrder(string uiPath, GameObject target)
		{
			int originalLayer;
			_goLayerDic.TryGetValue(target, out originalLayer);

			// Views without a recorded layer (opened with an explicit layer) are left where they
			// are.
			if (!_goLayerDic.ContainsKey(target))
			{
				return;
			}
			var maxLayer = GetMaxLayer();
			var lastLayer = 0;

			Dictionary<GameObject, int> tempUis = new Dictionary<GameObject, int>();
			// Every view above the target drops one interval, with a floor of 80. Example: A=100,
			// B=120, C=140; reopening A gives B=100, C=120, A=140.
			foreach (var ui in _goLayerDic)
			{
				if (ui.Value > originalLayer)
				{
					lastLayer = ui.Value;
					lastLayer -= _interval;
                    if (lastLayer < 100 - _interval) {
                        lastLayer = 100 - _interval;
                    }
					// The old value is passed so the shift is relative to the offset already
					// applied.
					SetSortingOrder(ui.Key, lastLayer, ui.Value);
					// New values are gathered separately because the dictionary cannot be changed
					// while it is being enumerated.
					tempUis.Add(ui.Key, lastLayer);
				}
			}
			foreach (var item in tempUis)
			{
				_goLayerDic[item.Key] = item.Value;
			}
			tempUis.Clear();

			// The target takes the previous maximum, which the shifted views have just vacated.
			_goLayerDic[target] = maxLayer;
			SetSortingOrder(target, maxLayer, originalLayer);

			//UI层移到最顶上
			List<string> lstLayerUi;
			if (originalLayer >= 100 && originalLayer < 699)
			{
				if (_layerDic.TryGetValue(100, out lstLayerUi))
				{
					// Moving the path to the end keeps the bucket list order matching the stack.
					lstLayerUi.Remove(uiPath);
					lstLayerUi.Add(uiPath);
				}
			}

		}

		//获得最大图层
		private int GetMaxLayer()
		{
			var maxLayer = 0;
			foreach (var ui in _goLayerDic)
			{
				if (ui.Value > maxLayer)
				{
					maxLayer = ui.Value;
				}
			}
			// Also returns 80 when every recorded layer is 0 or below.
			if (maxLayer == 0)
			{
				maxLayer = (100 - _interval);
			}

			return maxLayer;
		}

		//设置预设的sortingOrder
		public GameObject SetSortingOrder(GameObject target, int newlayer, int originalLayer)
		{
			// Each value is shifted relatively: the old layer is subtracted and the new one added,
			// so the offsets inside the prefab are kept.
			var allPanels = target.GetComponentsInChildren<UIPanel>(true);
			foreach (var item in allPanels)
			{
				var order = item.sortingOrder;
				order -= originalLayer;
				order += newlayer;
				item.sortingOrder = order;

				var depth = item.depth;
				depth -= originalLayer;
				depth += newlayer;
				item.depth = depth;
			}
			var allRenderers = target.GetComponentsInChildren<Renderer>(true);
			foreach (var item in allRenderers)
			{
				var order = item.sortingOrder;
				order -= originalLayer;
				// Renderers get one more than the panels of the same layer, so they draw above
				// them.
				order += newlayer + 1;
				item.sortingOrder = order;
			}
			var allCustomRenderChangers = target.GetComponentsInChildren<RenderChanger>(true);
			foreach (var item in allCustomRenderChangers)
			{
				var order = item.sortingOrder;
				order -= originalLayer;
				order += newlayer + 1;
				item.sortingOrder = order;
			}

			// 设置z-order depth. 界面前后层级通过这个方法其实还是有问题的，不过大部分界面没什么组件，还可以应付。
			target.transform.localPosition = new Vector3(0, 0, newlayer * -18);

			return target;
		}

        #endregion

        #region Notify UIMgr Open One View

        /// <summary>
        /// Views that can be open without setting HideHomeDecoration.
        /// </summary>
        private HashSet<string> _smallViewPrefabPathSet = new HashSet<string> {
            NewHandView.PrefabPath,
            "ui/alert/alert_view",
            "ui/alert/select_view",
            "ui/home/auto_findpath_view",
            Zenlavio.Notice.View.NoticeView.PrefabPath,
            Zenlavio.Tips.View.TipsView.m_strPrefabPath,
            "ui/loading/waiting_view",
            MainUIView.PrefabPath,
            "ui/uncharted/uncharted_buy_buff_view",
            "ui/uncharted/uncharted_choose_diff_view",
            "ui/uncharted/uncharted_open_box_view",
            "ui/uncharted/uncharted_current_buffs_view",
            "ui/uncharted/uncharted_purchase_onsale_goods_view"
        };

        /// <summary>
        /// Any open view from this set hides the main UI and sets HideHomeAll.
        /// </summary>
        private HashSet<string> _fullScreenViewPrefabPathSet = new HashSet<string> {
            "ui/server_war/zhengba_view",
            "ui/server_war/jifen_view",
            "ui/arena/arena_view",
            "ui/official_rank/official_rank_view",
            "ui/activity/activity_view",
            Zenlavio.Hero.View.HeroView.PrefabPath,
            "ui/map/arrange_hero_main_view",
            "ui/team_battle/team_battle_main_view",
            "ui/loading/loading_view",
            "ui/server_war/server_war_loading_view",
            "ui/map/select_chapter_view",
            "ui/world_boss/world_boss_main_view",
            "ui/treasure/treasure_view",
            "ui/server_war/server_war_view",
            "ui/server_team_war/server_team_main_view",
            "ui/search_dragon_get_gold/search_dragon_get_gold_view",
            "ui/lottery/lottery_view",
            "ui/guild/guild_view",
            "ui/guild/guild_territory_list_view",
            "ui/map/select_challenge_chapter_view",
            "ui/crusade/crusade_view"
        };

        private void OpenOrCloseView(bool isOpen, string uiPath)
        {
            #region hide main ui

            bool isHide = false;
            // Scans every open view, not just the one that changed.
            foreach (var pair in _uiDic)
            {
                if (_fullScreenViewPrefabPathSet.Contains(pair.Key))
                {
                    isHide = true;
                    break;
                }
            }

            HidePrevUI(isHide, MainUIView.PrefabPath);
            HomeProxy.HideHomeAll = isHide;

            #endregion

            #region Hide home decoration

            // When a full-screen view is open, HideHomeDecoration keeps its previous value.
            if (!isHide) {  // false means current isHide is not display full screen
                foreach (var pair in _uiDic) {
                    if (!_smallViewPrefabPathSet.Contains(pair.Key)) {
                        isHide = true;
                        break;
                    }
                }
                HomeProxy.HideHomeDecoration = isHide;
            }

            #endregion

            TryHidePrevUI(uiPath, isOpen);
        }

		/// <summary>
		/// hide carries isOpen, so opening hides earlier views and closing restores them.
		/// </summary>
		private void TryHidePrevUI(string uiPath, bool hide)
		{
            switch (uiPath) {
                case "ui/get_award/get_award_view":
                    // Opening or closing this view never hides or restores anything.
                    return;
                case "ui/map/select_chapter_view":
                case "ui/arena/arena_view":
                case "ui/treasure/treasure_view":
                case "ui/team_battle/team_battle_main_view":
                case "ui/map/select_challenge_chapter_view":
                case "ui/crusade/crusade_view":
                case "ui/world_boss/world_boss_main_view":
                case "ui/server_war/server_war_view":
                case "ui/server_team_war/server_team_main_view":
                case "ui/search_dragon_get_gold/search_dragon_get_gold_view":
                    // These views cover the battle-type selection screen while they are open.
                    HidePrevUI(hide, "ui/map/select_battle_type_view");
                    break;
            }

            #region trick code
            // 假设面板有2级，这部分代码会判断上一级的面板是哪个.
            List<string> lstUiPath;
            if (_layerDic.TryGetValue(100, out lstUiPath))
            {
                if (hide)
                {
                    //  3级面板时, 隐藏的是第1级
                    if (lstUiPath.Count > 2)
                    {
                        // The new view is already in the list, so with [A,B,C] only A is moved
                        // off-screen and B stays visible beneath C.
                        HidePrevUI(hide, lstUiPath[lstUiPath.Count - 3]);
                    }
                }
                else
                {
                    //  2级面板
                    if (lstUiPath.Count > 1)
                    {
                        // After a close the path is already removed, so with [A,B] left, A (hidden
                        // when the third view opened) is restored.
                        HidePrevUI(hide, lstUiPath[lstUiPath.Count - 2]);
                    }

                    //  1级面板
                    if (lstUiPath.Count == 1)
                    {
                        // With one view left, that view is restored.
                        HidePrevUI(hide, lstUiPath[0]);
                    }
                }
            }
            #endregion

        }

        private void HidePrevUI(bool hide, string uiPath)
        {
            // Runs as a coroutine on this component, so it stops if this component is disabled or
            // destroyed.
            StartCoroutine(HidePrevUICoroutine(hide, uiPath));
        }

        private System.Collections.IEnumerator HidePrevUICoroutine(bool hide, string uiPath)
        {
            // Waits one frame, so a view closed in the meantime is simply not found.
            yield return null;
            GameObject obj = null;
            if (_uiDic.TryGetValue(uiPath, out obj))
            {
                var trans = obj.transform;
                // Only y changes (2000 off-screen, 0 back), keeping the x and the z set by the
                // layer.
                trans.localPosition = new Vector3(trans.localPosition.x, hide ? 2000 : 0, trans.localPosition.z);
            }
        }
        #endregion
    }
}
