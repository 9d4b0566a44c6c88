/*
 * Shows a star rating as a row of sprites: assigning StarNum lights the first StarNum icons and
 * enables any tween on them, and the remaining icons are either grayed or hidden depending on
 * disableWithGrayColor. The two flags are read only at assignment time, so set them before
 * assigning StarNum.
 */
using UnityEngine;
using Zenlavio.Util;
namespace Zenlavio.Hero.View
{
public class StarView : MonoBehaviour {
	public UISprite[] starIconArr;
	
	private byte _starNum;
	/// <summary>
	/// Values above the icon count are clamped for display only. For example, 7 with 5 icons lights
	/// all 5, while the getter still returns 7.
	/// </summary>
	public byte StarNum
	{
		get 
		{ 
			return _starNum;
		}
		
		set 
		{
			_starNum = value;
			int arrNum = starIconArr.Length;
			int nowNum = Mathf.Min(starIconArr.Length, _starNum);
			
			if (disableWithGrayColor)
			{
				for (int i = 0; i < nowNum; i++)
				{
					starIconArr[i].gameObject.SetActive(true);
					starIconArr[i].color = Color.white;
					UITweener tween = starIconArr[i].GetComponent<UITweener>();
					if (tween != null)
					{
						tween.enabled = true;
					}
				}
				
				for (int i = nowNum; i < arrNum; i++)
				{
					starIconArr[i].gameObject.SetActive(true);
					starIconArr[i].color = UIUtil.GrayColor;
				}
			}
			else
			{
				for (int i = 0; i < nowNum; i++)
				{
					starIconArr[i].gameObject.SetActive(true);
					UITweener tween = starIconArr[i].GetComponent<UITweener>();
					if (tween != null)
					{
						tween.enabled = true;
					}
				}
				
				for (int i = nowNum; i < arrNum; i++)
				{
					starIconArr[i].gameObject.SetActive(false);
				}
				
				// Hidden icons would leave gaps, so the first UIGrid found under this object
				// (inactive ones included) is enabled and repositioned to pack the visible stars.
				if (autoAlignCenter) 
				{
					UIGrid[] grids = this.GetComponentsInChildren<UIGrid>(true);
					if (grids.Length > 0)
					{
						UIGrid grid = grids[0];
						grid.enabled = true;
						grid.Reposition();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Read only in the hide mode, where shown stars may need re-centering.
	/// </summary>
	public bool autoAlignCenter = false;
	
	public bool disableWithGrayColor = true;
}
}
