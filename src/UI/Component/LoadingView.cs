using System;
using UnityEngine;

namespace Zenlavio.UI.Component
{
	/// <summary>
	/// Loading bar of scene changes and the game server login. The bar never moves back; unless
	/// isDiscrete, it runs towards the set progress at a fixed speed.
	/// </summary>
	public class LoadingView : MonoBehaviour, ILoadingView
	{
		public const string PrefabPath = "ui/loading/loading_view";
		private const float DEFAULT_SPEED = 0.5f;
		private const float CLOSE_SPEED = 2f;

		public UISlider slider;
		public UILabel progressLabel;

		public bool isDiscrete;

		private float _speed = DEFAULT_SPEED;
		private float _progress;
		private float _shownProgress;
		private int _totalNum;
		private int _currentNum;
		private bool _closing;
		private Action _closedAction;

		public int TotalNum
		{
			get { return _totalNum; }
		}

		public float Progress
		{
			get { return _progress; }
			set
			{
				if (value < _progress)
					return;
				_progress = Mathf.Clamp01(value);
				if (isDiscrete)
					Show(_progress);
			}
		}

		public void SetTotalNum(int totalNum)
		{
			_totalNum += totalNum;
		}

		public void SetCurrNum(int currNum)
		{
			_currentNum += currNum;
			if (_totalNum > 0)
				Progress = _currentNum / (float)_totalNum;
		}

		public void Clear()
		{
			_totalNum = 0;
			_currentNum = 0;
			_progress = 0;
			Show(0);
		}

		public void ResetSpeed()
		{
			_speed = DEFAULT_SPEED;
		}

		/// <summary>
		/// Fills the bar, closes the view and then calls closedAction.
		/// </summary>
		public void CloseView(Action closedAction)
		{
			_closing = true;
			_closedAction = closedAction;
			_speed = CLOSE_SPEED;
			Progress = 1f;
		}

		void Update()
		{
			if (_shownProgress < _progress)
				Show(Mathf.MoveTowards(_shownProgress, _progress, _speed * Time.deltaTime));
			if (_closing && _shownProgress >= 1f)
			{
				_closing = false;
				UIMgr.instance.Close(PrefabPath);
				if (_closedAction != null)
					_closedAction();
			}
		}

		private void Show(float progress)
		{
			_shownProgress = progress;
			slider.value = progress;
			progressLabel.text = Mathf.CeilToInt(progress * 100) + "%";
		}
	}
}
