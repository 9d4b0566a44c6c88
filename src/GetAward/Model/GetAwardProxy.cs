/*
 * Holds the list of awards a popup shows and notifies listeners when that list is replaced, added
 * to or removed from. InitAward copies a whole new list in, AddAward appends one entry and
 * RemoveAward drops one. Each change fires its matching handler only after the list has been
 * updated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Game.Model;

namespace Zenlavio.GetAward.Model {
	public class GetAwardProxy : MonoBehaviour {
	    #region - const -
	    #endregion : const

	    #region - enum -
	    #endregion : enum

	    #region - struct -
	    #endregion : struct

	    #region - static -

	    public static GetAwardProxy instance;

	    #endregion : static

	    #region - field -

		/// <summary>
		/// Live list: GetAwardList returns this same object, so holders such as GetAwardView see
		/// any later changes.
		/// </summary>
		private List<GameResData> _getAwardList;
	    #endregion : field

	    #region - property -
	    #endregion : property

	    #region - event / delegate -
		public delegate void InitedAwardProxyHandler(List<GameResData> listGetAwardList);
		public InitedAwardProxyHandler initedAwardHandler;

		public delegate void AddAwardHandler(GameResData res);
		public AddAwardHandler addAwardHandler;

		public delegate void RemoveAwardProxyHandler(GameResData res);
		public event RemoveAwardProxyHandler removeAwardProxyHandler;
	    #endregion : event / delegae

	    #region - MonoBehaviour -

	    private void Awake()
	    {
	        if (null != instance)
	        {
	            throw new System.Exception("GetAwardProxy must be singleton");
	        }

	        instance = this;

			_getAwardList = new List<GameResData>();
	    }

	    #endregion : MonoBehaviour

	    #region - function -

		public List<GameResData> GetAwardList()
		{
			return _getAwardList;
		}

		public void InitAward(List<GameResData> listGetAwardList)
		{
			// Clears and then copies, so later edits to the caller's list do not reach this one.
			// The handler still receives the caller's list, not the copy.
			_getAwardList.Clear();
			for (int i = 0, listCount = listGetAwardList.Count; i < listCount; i++)
			{
				_getAwardList.Add(listGetAwardList[i]);
			}

			if (initedAwardHandler != null)
			{
				initedAwardHandler(listGetAwardList);
			}
		}

	    public bool AddAward(GameResData res)
	    {
	        // An entry that is already present is removed first, firing the remove event, and then
	        // appended. Re-adding therefore moves it to the end and fires both handlers. The
	        // method returns true in every case.
	        if (_getAwardList.Contains(res))
	        {
	            RemoveAward(res);
	        }

	        _getAwardList.Add(res);

	        if (addAwardHandler != null)
	        {
	            addAwardHandler(res);
	        }

	        return true;
	    }

	    public bool RemoveAward(GameResData res)
	    {
	        // Remove drops only the first match; when res is absent the method returns false and
	        // fires nothing.
	        if (_getAwardList.Contains(res))
	        {
	            _getAwardList.Remove(res);

	            if (removeAwardProxyHandler != null)
	            {
	                removeAwardProxyHandler(res);
	            }
				
	            return true;
	        }

	        return false;
	    }
	    #endregion : function

	}
}
