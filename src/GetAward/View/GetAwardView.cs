/*
 * Shows the award popup. On start it reads GetAwardProxy's list, creates one hidden item per award
 * and reveals the items one after another with a scale tween. After the last item, the mask is
 * hidden and the popup closes itself 2 s later. Clicks close it only after 0.5 s, and destroying
 * it runs onFinishAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.UI.Component;
using Zenlavio.UI;
using Zenlavio.Mgr;
using Zenlavio.Game.Model;
using Zenlavio.GetAward.Model;
using Zenlavio.Util;
using Zenlavio.Item.View;
using Zenlavio.Equip.View;
using Zenlavio.EquipNew.View;

namespace Zenlavio.GetAward.View {
	public class GetAwardView : MonoBehaviour {
	    #region - const -
	    public const string PrefabPath = "ui/get_award/get_award_view";
	    #endregion : const

	    #region - property -
	    #endregion : property

	    #region - field -
	    public GameObject core;

        public UIGrid grid;

        public GameObject template;

		public System.Action onFinishAction;
	    #endregion : field

	    #region - property -
		private List<GameResData> _listAward;
	    private bool _canClose = false;
	    #endregion : property

	    #region - MonoBehaviour -

		public UnityEngine.Transform titleLabelT;

		private void Awake()
		{
			Util.Alert.HideMaskView();
			Util.Alert.ShowMaskView();
		}

	    void Start()
	    {
			Util.UIUtil.SetText(titleLabelT, GameBase.Language.Language.GetLanguageById(100100140));
			_listAward = GetAwardProxy.instance.GetAwardList();
			// Invoke calls methods by name, so EnableClose and CloseHandler must keep these names.
			base.Invoke("EnableClose", 0.5f);
			DynamicCreateObj();
	    }

		/// <summary>
		/// The finish callback runs however the view closes, including the automatic close.
		/// </summary>
		private void OnDestroy()
		{
			OnShowComplete();

			if (onFinishAction != null)
			{
				onFinishAction();
			}
		}

	    private void EnableClose()
	    {
	        _canClose = true;
	    }

	    public void CloseHandler()
	    {
	        if (_canClose)
	        {
	            RealClose();
	        }
	    }

	    private void RealClose()
	    {
	        UIMgr.instance.Close(PrefabPath);
	    }
	
		public void ClickConfirmHandler()
		{
			CloseHandler();
		}

	    #endregion : MonoBehaviour

	    #region - function -

	    private void DynamicCreateObj()
		{
			TransformUtil.ClearChildren(grid.transform, true);
			ShowNextRewardItem();
	    }
		private void ShowNextRewardItem()
		{
			for(int i = 0, listCount = _listAward.Count; i < listCount; i++)
			{
				DynamicCreateAward(_listAward[i]);
			}
			grid.Reposition();
			transformList = grid.GetChildList();

			int index = 0;
			// With an empty list no reveal chain starts, so the popup stays open until a click
			// after 0.5 s.
			if(transformList != null && index < transformList.Count)
			{
				PlayerNextCartton(transformList[index],index);
			}
			// Hides the mask right after the first item starts; the end of the chain hides it
			// again.
			OnShowComplete();
		}

		private void PlayerNextCartton(Transform transform,int index)
		{
			transform.gameObject.SetActive(true);
			// Each item scales from 3 to 1 over 0.4 s while the next starts 0.2 s later, so the
			// tweens overlap. With 3 items they start at 0, 0.2 and 0.4 s, the chain ends at 0.6 s
			// and CloseHandler is invoked at 2.6 s.
			TweenScale tween = TweenScale.Begin(transform.gameObject,0.4f,Vector3.one);
			tween.from = new Vector3(3f,3f);
			index++;
			StartCoroutine(WaitingPlayer(index));
		}

		IEnumerator WaitingPlayer(int index)
		{
			yield return new WaitForSeconds(0.2f);   
			if(index >= transformList.Count)
			{
				Alert.HideMaskView();
				base.Invoke("CloseHandler",2f);
			}
			else
			{
				PlayerNextCartton(transformList[index],index);
			}
		}

		private void OnShowComplete()
		{
			Alert.HideMaskView();
		}

		List<Transform> transformList;
	    private void DynamicCreateAward(GameResData res)
	    {
	        // Clones start inactive so the reveal chain can show them one by one; the get-item
	        // sound plays once for each award here.
	        GameObject temp = Instantiate(template) as GameObject;
	        temp.SetActive(false);
	        temp.transform.SetParent(grid.transform, false);

			templateAward award = temp.GetComponent<templateAward>();
			if (null != award)
			{
				award.SetData(res);
				award.ShowUIEffect = true;
			}

			SoundMgr.PlayEff(UIMgr.instance.gameObject,GameData.GetGameData().soundUIgetItem);
	    }
	    #endregion : function
	}
}
