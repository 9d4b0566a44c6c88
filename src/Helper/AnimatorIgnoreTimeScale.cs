/*
 * Switches every Animator under this object, inactive ones included, between unscaled and normal
 * time: MEnable true makes them ignore Time.timeScale, and false makes them follow it. _ingoreType
 * remembers the mode last applied, so the child search runs only when the mode changes. Enabling,
 * disabling and setting MEnable all reset it to Null, so the next Update applies the mode again
 * and picks up any animators added since.
 */
using UnityEngine;

namespace Zenlavio.Helper
{
	public class AnimatorIgnoreTimeScale : MonoBehaviour
	{
		private enum EIngoreType
		{
			Null,
			Ingore,
			Consider
		}
		
		private AnimatorIgnoreTimeScale.EIngoreType _ingoreType;
		private bool _mEnable = true;
		
		public void OnEnable()
		{
			_ingoreType = AnimatorIgnoreTimeScale.EIngoreType.Null;
		}
		
		public void OnDisable()
		{
			_ingoreType = AnimatorIgnoreTimeScale.EIngoreType.Null;
		}
		
		public bool MEnable
		{
			get
			{
				return this._mEnable;
			}
			set
			{
				this._mEnable = value;
				this._ingoreType = AnimatorIgnoreTimeScale.EIngoreType.Null;
			}
		}
		
		private void Update()
		{
			if (!this._mEnable)
			{
				if (this._ingoreType != AnimatorIgnoreTimeScale.EIngoreType.Consider)
				{
					this._ingoreType = AnimatorIgnoreTimeScale.EIngoreType.Consider;
					Animator[] animatorArr = base.GetComponentsInChildren<Animator>(true);
					for (int i = 0, size = animatorArr.Length; i < size; i++)
					{
						animatorArr[i].updateMode = AnimatorUpdateMode.Normal;
					}
				}
			}
			else if (this._ingoreType != AnimatorIgnoreTimeScale.EIngoreType.Ingore)
			{
				this._ingoreType = AnimatorIgnoreTimeScale.EIngoreType.Ingore;
				Animator[] animatorArr2 = base.GetComponentsInChildren<Animator>(true);
				for (int i = 0, size = animatorArr2.Length; i < size; i++)
				{
					animatorArr2[i].updateMode = AnimatorUpdateMode.UnscaledTime;
				}
			}
		}
	}
}
