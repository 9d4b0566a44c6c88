/*
 * Number picker. Init sets the starting value, the upper limit, the item id and an optional change
 * callback. The add handler clamps resultNum to maxLimit and the minus handler clamps it to at
 * least 1. Both handlers then refresh the label and pass the step, not the new value, to the
 * callback.
 */
using UnityEngine;
using System;

using Zenlavio.Util;
using Zenlavio.Game.Model;

namespace Zenlavio.Item.View {
	public class SelectNumView : MonoBehaviour {
		
		public UILabel lbAddBtn;
		public UILabel lbReduceBtn;

        public uint mid;
        public int m_one = 1;
        public int m_ten = 10;
        /**最后的数量值*/
        [HideInInspector]
        public int resultNum;

        [HideInInspector]
        public int maxLimit;
		
		public UILabel lbCurrNum;
		
		public System.Action<int> numChangeAction;
		
		public void Init(int startNum, System.Action<int> action, int max,uint id)
		{
			resultNum = startNum;
			numChangeAction = action;
            mid = id;
			lbAddBtn.text = "+" + m_ten;
			lbReduceBtn.text = "-" + m_ten;
			lbCurrNum.text = resultNum.ToString();
			maxLimit = max;
		}
		
		public void ClickAddtionMultipeHandler(int num)
		{
            // For the two protection items named in GameData, the add button changes nothing and
            // fires no callback.
            if (mid == GameData.GetGameData().normalRobAvoidItem.subId || mid == GameData.GetGameData().highRobAvoidItem.subId)
            {//普通免抢保护符或者通天免抢保护符
                return;
            }
			resultNum+=num;
			if(resultNum > maxLimit)
				resultNum = maxLimit;
			
			lbCurrNum.text = resultNum.ToString();
	        
			// The callback receives num, the step size, even when clamping changed the value by
			// less than that.
			if(numChangeAction != null)
				numChangeAction(num);
		}
        
        public void ClickMinusMultipeHandler(int num)
		{
			resultNum-=num;
			
			if(resultNum < 1)
				resultNum = 1;
			
			lbCurrNum.text = resultNum.ToString();
			
			if(numChangeAction != null)
			    numChangeAction(num);
		}
	}
}
