/*
 * Fades every material under this object by writing one alpha into its _TintColor or _EmisColor
 * property. When useAnimation is false, OnEnable records the start time and the spans, and Update
 * derives alpha from a fade-in, hold, fade-out timeline. When useAnimation is true, the public
 * alpha field is applied as it stands. Nothing is written while alpha matches the last applied
 * value.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Helper
{
	public class AlphaAnimation : MonoBehaviour
	{
		private List<Material> _materialList;
		
		public float showTimeStart;
		public float showTimeStartAlpha;

		public float showTimeEnd;
		public float showTimeEndAlpha = 1.0f;

		public float hideTimeStart;
		public float hideTimeStartAlpha = 1.0f;

		public float hideTimeEnd;
		public float hideTimeEndAlpha;

		public float alpha = 1f;
		public bool useAnimation = true;
		
		private float _startTime;
		private float _elapseTime;

		/// <summary>
		/// Spans are cached at enable. A zero span is never divided by, because the strict bounds
		/// in Update leave that interval empty.
		/// </summary>
		private float _spanShow;
		private float _spanShowAlpha;
		private float _spanHide;
		private float _spanHideAlpha;
		private string[] _possibleColorNameArr = new string[] { "_TintColor", "_EmisColor" };
		/// <summary>
		/// Starts at -1, outside the clamped range, so the first Update always writes.
		/// </summary>
		private float _prevFrameAlpha = -1f;
		
		void Awake()
		{
			Renderer[] rendererArr = transform.GetComponentsInChildren<Renderer>(true);
			_materialList = new List<Material>();
			for (int i = 0, size = rendererArr.Length; i < size; i++)
			{
				// Per-renderer material instances are changed, so other objects using the same
				// material are not affected.
				_materialList.AddRange(rendererArr[i].materials);
			}
		}
		
		void OnEnable()
		{
			if (!useAnimation)
			{
				_startTime = Time.time;
				_elapseTime = 0f;
				this._spanShow = showTimeEnd - showTimeStart;
				this._spanShowAlpha = showTimeEndAlpha - showTimeStartAlpha;
				this._spanHide = hideTimeEnd - hideTimeStart;
				this._spanHideAlpha = hideTimeEndAlpha - hideTimeStartAlpha;
			}
		}
		
		void Update()
		{
			if (!this.useAnimation)
			{
				this._elapseTime = Time.time - this._startTime;
				if (this._elapseTime > this.showTimeStart && this._elapseTime < this.showTimeEnd)
				{
					// Linear fade. With showTimeStart 0, showTimeEnd 2 and alphas 0 to 1, an
					// elapsed 0.5 gives 0 + 0.5 / 2 * 1 = 0.25. Before showTimeStart, or exactly
					// on a boundary, no branch matches and alpha keeps its last value.
					this.alpha = this.showTimeStartAlpha + (this._elapseTime - this.showTimeStart) / this._spanShow * this._spanShowAlpha;
				}
				else if (this._elapseTime > this.showTimeEnd && this._elapseTime < this.hideTimeStart)
				{
					this.alpha = this.showTimeEndAlpha;
				}
				else if (this._elapseTime > this.hideTimeStart && this._elapseTime < this.hideTimeEnd)
				{
					this.alpha = this.hideTimeStartAlpha + (this._elapseTime - this.hideTimeStart) / this._spanHide * this._spanHideAlpha;
				}
				else if (this._elapseTime > this.hideTimeEnd)
				{
					this.alpha = this.hideTimeEndAlpha;
				}
			}
			
			if (Mathf.Approximately(this.alpha, this._prevFrameAlpha))
			{
				return;
			}
			if (this.alpha > 1f)
			{
				this.alpha = 1f;
			}
			else if (this.alpha < 0f)
			{
				this.alpha = 0f;
			}
			_prevFrameAlpha = this.alpha;
			int colorNameCount = _possibleColorNameArr.Length;
			for (int i = 0, size = _materialList.Count; i < size; i++)
			{
				Material m = _materialList[i];
				for (int j = 0; j < colorNameCount; j++)
				{
					string colorName = _possibleColorNameArr[j];
					if (m.HasProperty(colorName))
					{
						Color c = m.GetColor(colorName);
						c.a = this.alpha;
						m.SetColor(colorName, c);
					}
				}
			}
		}
	}
}
