/*
 * Offers a row of rewards as toggles and reports which one the player picked. Open sizes the grid
 * by reward count and switches between a single-button layout and a multi-button layout with a
 * count picker. Assigning the list builds one TemplateSelectAward per reward. Confirm passes the
 * chosen index and count to the callback, then plays the close animation before UIMgr closes the
 * view. TemplateSelectAward and templateAward, the item GetAwardView uses, each render one
 * GameResData through a GameResBigView created once on first use.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.UI.Component;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Game.Model;
using Zenlavio.Mgr;
using Zenlavio.Game;
using Zenlavio.Item.View;
using Zenlavio.EquipNew.View;
using GameBase;

namespace Zenlavio.GetAward.View {
	public class GetSelectAwardView : MonoBehaviour {
		
		public UILabel title;
        public UILabel tip;
        public UILabel confim;
        public UILabel confimMutil;
		public UIGrid grid;
		public UIScrollView scrollView;
		public GameObject mutliBtn;
		public GameObject btn;
		public GameObject mutliBtnBG;
		public GameObject bg;
		public static string PrefabPath = "ui/get_award/get_select_award_view";

		public GameObject core;
		public TemplateSelectAward template;
		private List<GameResData> _gameResList;
		private List<UIToggle> toggleList;
		public SelectNumView selectNum;
		public List<GameResData> GameResList
		{
			set
			{
				_gameResList = value;
				// Init runs only for a non-empty list; a null or empty list leaves the previous
				// items in place.
				if (_gameResList != null && _gameResList.Count > 0)
				{
					Init();
				}
			}
		}

		/// <summary>
		/// -1 means nothing is selected, and confirm refuses to proceed while it stays -1.
		/// </summary>
		private int selectIndex = -1;
		public System.Action<int,int> SelectAwardAction;


		/// <summary>
		/// Must be set before the list is assigned, because Init reads it while building the
		/// toggles.
		/// </summary>
		private int _defaultSelectedIndex = -1;
		public int DefaultSelectedIndex{
			set{ _defaultSelectedIndex = value;}
		}

		public void Open(System.Action<int,int> select, List<GameResData> res,bool isSetNum = false,int max = 1,uint itemId = 0)
		{
			SelectAwardAction = select;
			if(res != null && res.Count > 0)
			{
				// Two rewards get 227-wide cells and three get 170, with the grid moved left. Four
				// or more use 136 and keep the grid's current position.
				if(res.Count == 2)
				{
					grid.transform.localPosition = new Vector3(-114f,0f,0f);
					grid.cellWidth = 227;
				}
				else if(res.Count == 3)
				{
					grid.transform.localPosition = new Vector3(-169f,0f,0f);
					grid.cellWidth = 170;
				}
				else if(res.Count == 4)
				{
					grid.cellWidth = 136;
				}
				else
				{
					grid.cellWidth = 136;
				}

				// When isSetNum is false, the single button shows and the count picker is hidden.
				// When it is true, the multi button and the picker show instead.
				if(!isSetNum)
				{
					if(selectNum != null)
						selectNum.gameObject.SetActive(false);
					mutliBtn.SetActive(false);
					btn.SetActive(true);
					mutliBtnBG.SetActive(false);
					bg.gameObject.SetActive(true);
				}
				else
				{
					mutliBtn.SetActive(true);
					btn.SetActive(false);
					mutliBtnBG.SetActive(true);
					bg.gameObject.SetActive(false);
					if(selectNum != null)
						selectNum.gameObject.SetActive(true);
				}
			}
			// The picker is initialised even when res is null or empty.
			if(selectNum != null)
				selectNum.Init(1,null,max,itemId);
			GameResList = res;
		}
		void Start()
        {
            title.text = GameBase.Language.Language.GetLanguageById(10032020u);
            tip.text = GameBase.Language.Language.GetLanguageById(10032021u);
            confim.text = GameBase.Language.Language.GetLanguageById(10010001u);
            confimMutil.text = GameBase.Language.Language.GetLanguageById(10010001u);
        }
		/// <summary>
		/// 只对使用面板时长度固定的初始化
		/// </summary>
		public void Init(){
			TransformUtil.ClearChildren(grid.transform, true);
			
			// Every toggle shares one group index from UIMgr, so checking one unchecks the others.
			var toggleGroupIndex = UIMgr.ToggleGroupIndex;
			if (toggleList == null) {
				toggleList = new List<UIToggle>();
			}

			for (int i = 0, count = _gameResList.Count; i < count; i++) {
				var selectAward = CreateAward().GetComponent<TemplateSelectAward>();
				selectAward.gameObject.SetActive(true);
				selectAward.SetInfo(_gameResList[i]);
				
				var uiToggle = selectAward.gameObject.GetComponent<UIToggle>();
				uiToggle.group = toggleGroupIndex;
				toggleList.Add(uiToggle);

				if (i == _defaultSelectedIndex) {
					// Sets the value field directly so no change handler fires, so selectIndex is
					// set here to match the default.
					uiToggle.mValue = true;
					selectIndex = i;
				}
			}
			grid.Reposition();
			scrollView.ResetPosition();
		}

		public void ClickToggleHandler(UIToggle uiToggle){
			// Toggles in a group also call this when they turn off; only the toggle turning on
			// updates selectIndex.
			if(!uiToggle.value){
				return ;
			}

			var index = toggleList.IndexOf(uiToggle);
			selectIndex = index;
		}
		private GameObject CreateAward()
		{
			return NGUITools.AddChild(grid.gameObject,template.gameObject);   
		}
		
		public void ClickConfimHandler()
		{
			if(selectIndex == -1)
			{
				Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(135100002));
				return;
			}
			if(SelectAwardAction != null)
			{
				int num = 1;
				// Without a count picker, the count sent is 1.
				if(selectNum != null)
				    num = selectNum.resultNum;
				SelectAwardAction(selectIndex,num);
			}
			CloseHandler();
		}

		public void CloseHandler()
        {
            // The method name is passed as a string here, so renaming RealClose also requires
            // changing this string.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose");
        }

        public void RealClose()
        {
			UIMgr.instance.Close(PrefabPath);
        }
	}

	public class TemplateSelectAward : MonoBehaviour
	{
		public Transform iconRoot;
		private GameResBigView resBigView;

		public void SetInfo(GameResData gameResData)
		{
			// The icon view is made once per template and reused on later SetInfo calls.
			if (null == resBigView)
			{
				resBigView = GameResUtil.GetBaseResBigView(iconRoot, true);
			}

			resBigView.isShowName = true;
			resBigView.isShowCount = true;
			// Equipment and heroes show only a name; other types also show their count.
			switch (gameResData.eGameResType)
			{
                case EGameResType.EQUIP:
                case EGameResType.HERO:
				    resBigView.isShowCount = false;
				    break;
			}
			resBigView.GameResData = gameResData;
		}
	}

	public class templateAward : MonoBehaviour
	{
		GameResData tempResData = null;
		public Transform spriteIconRoot;
		public GameObject uiEffectGO;
		public EquipNewSuitEffect effect;
		private GameResBigView bigView;

		public bool ShowUIEffect
		{
			set
			{
				if(uiEffectGO != null)
					uiEffectGO.SetActive(value);
			}
		}
		public void ShowEquipSuitEffect(EQuality _quality){
			if(effect != null)
			{
				effect.gameObject.SetActive(true);
				effect.Show(_quality);
			}
		}

		public GameResData GetResData()
		{
			return tempResData;
		}

		public void SetData(GameResData res)
		{
			tempResData = res;
			// The name and count flags are set only when the view is first created.
			if (bigView == null)
			{
				bigView = GameResUtil.GetBaseResBigView(spriteIconRoot, true);
				bigView.isShowName = true;
                bigView.isShowCount = true;
			}

			bigView.GameResData = res;

			// Hides any suit effect left by an earlier ShowEquipSuitEffect, so a reused item
			// starts without it.
			if(effect!=null)
				effect.gameObject.SetActive(false);
		}

		public void ClickRelease()
		{
			UIMgr.instance.Close(Tips.View.TipsView.m_strPrefabPath);
		}

		public void OpenResTip()
		{
			ResSystemTips.ResSystemTips.ShowResTips(tempResData, ResTipsType.Normal);
		}
	}
}
