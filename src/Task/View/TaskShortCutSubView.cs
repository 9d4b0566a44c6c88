/*
 * Shows the shortcut task list and rebuilds it every time TaskProxy raises
 * refreshShortCutTaskHandler. It subscribes in Start and unsubscribes in OnDestroy, so
 * TaskProxy.instance must exist for that whole lifetime.
 */
using Zenlavio.Game;
using Zenlavio.Task.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zenlavio.Task.View
{
	public class TaskShortCutSubView : MonoBehaviour
	{
		public UITable tblQuests;
		public GameObject goQuestTemplate;
		private void Start()
		{
			this.RegisterDelegates();
			this.RefreshTasks();
		}
		private void OnDestroy()
		{
			this.UnregisterDelegates();
		}
		protected void RegisterDelegates()
		{
			// Removal with a new delegate works because delegates compare equal by target and
			// method.
			TaskProxy.instance.refreshShortCutTaskHandler += new DelegatesDefine.VOID_VOID_delegate(this.RefreshTasks);
		}
		protected void UnregisterDelegates()
		{
			TaskProxy.instance.refreshShortCutTaskHandler -= new DelegatesDefine.VOID_VOID_delegate(this.RefreshTasks);
		}
		/// <summary>
		/// Clears the old rows, then clones the template once per shortcut task, which gives zero
		/// to two rows. Each clone is set to unit scale and activated after its data is set, and
		/// the table is repositioned last.
		/// </summary>
		private void RefreshTasks()
		{
			TransformUtil.ClearChildren(this.tblQuests.transform, true);
			List<TaskInfo> shortCutTasks = TaskProxy.instance.GetShortCutTasks();
			int i = 0;
			int count = shortCutTasks.Count;
			while (i < count)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.goQuestTemplate) as GameObject;
				gameObject.transform.SetParent(this.tblQuests.transform);
				gameObject.transform.localScale = Vector3.one;
				gameObject.GetComponent<TaskShortCutTemplate>().SetData(shortCutTasks[i]);
				gameObject.SetActive(true);
				i++;
			}
			this.tblQuests.Reposition();
		}
		/// <summary>
		/// Opens the task window with its first tab selected.
		/// </summary>
		public void ClickShortCut()
		{
			TaskView taskView = UIMgr.instance.Open<TaskView>(TaskView.PrefabPath);
			taskView.defaultSelectedIndex = 0;
		}
	}
}
