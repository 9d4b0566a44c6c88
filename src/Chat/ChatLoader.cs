/*
 * Downloads one voice file from the remote chat path by posting its file name in a form field. It
 * reports start, progress, completion with the received bytes, or error through four events. Load
 * checks that a ChatObj is set and that the state is READY, then runs the LoadFile coroutine. On
 * failure the coroutine waits a second and calls Load again until the object's MaxTryLoadNum is
 * exceeded; a value of zero means no cap. After success or final failure the component destroys
 * itself, and OnDestroy clears every handler and stops its coroutines.
 */
using System;
using System.Collections;
using UnityEngine;


namespace Zenlavio.Chat
{
    /// <summary>
    /// 语音下载类
    /// </summary>
    public sealed class ChatLoader : MonoBehaviour
    {

        #region Static and Constant

        /// <summary>
        /// 开始加载处理器
        /// </summary>
        public delegate void StartHandler(ChatLoader target);

        /// <summary>
        /// 完成加载处理器
        /// </summary>
        public delegate void CompleteHandler(ChatLoader target, byte[] result);

        /// <summary>
        /// 加载错误时使用的处理器
        /// </summary>
        public delegate void ErrorHandler(ChatLoader target);

        /// <summary>
        /// 加载进度变化使用的处理器
        /// </summary>
        public delegate void ProgressHandler(ChatLoader target,float progress);

        /// <summary>
        /// 常量 错误时间差
        /// </summary>
        private const float ERR_TIMEOUT = float.MaxValue;

       #endregion
       #region Field
        /// <summary>
        /// 语音获取对象
        /// </summary>
        private ChatObj _resObj;

        /// <summary>
        /// 是否来自本地 参数1
        /// </summary>
        private bool _formLocal;

        /// <summary>
        ///读取状态  参数1
        /// </summary>
        private EResUpLoaderState _state;

        /// <summary>
        /// 当前进度
        /// </summary>
        private float _currentProgress;

        /// <summary>
        /// 最后的时间
        /// </summary>
        private float _lastProgressTime = 0.0f;

        /// <summary>
        /// Attempt counter, starting at 1. Load increments it before each attempt, so during the
        /// first attempt it is already 2.
        /// </summary>
        private int _reLoadNum = 1;

        /// <summary>
        /// 开始下载处理器
        /// </summary>
        private StartHandler _startHandler;

        /// <summary>
        /// 下载过程中状态处理处理器
        /// </summary>
        private ProgressHandler _progressHandler;

        /// <summary>
        /// 下载完成处理器
        /// </summary>
        private CompleteHandler _completeHandler;

        /// <summary>
        /// 下载错误使用的处理器；
        /// </summary>
        private ErrorHandler _errorHandler;

        #endregion
        #region Event

        /// <summary>
        ///开始下载事件
        /// </summary>
        public event StartHandler startHandler
        {
            add { _startHandler += value; }
            remove { _startHandler -= value; }
        }

        /// <summary>
        /// 下载进度改变事件
        /// </summary>
        public event ProgressHandler progressHandler
        {
            add { _progressHandler += value; }
            remove { _progressHandler -= value; }
        }

        /// <summary>
        /// 下载完成事件
        /// </summary>
        public event CompleteHandler completeHandler
        {
            add { _completeHandler += value; }
            remove { _completeHandler -= value; }
        }

        /// <summary>
        /// 下载错误事件
        /// </summary>
        public event ErrorHandler errorHandler
        {
            add { _errorHandler += value; }
            remove { _errorHandler -= value; }
        }
        #endregion
        #region Properties
        /// <summary>
        /// 获取下载对象
        /// </summary>
        public ChatObj ResObj
        {
            get { return _resObj; }
            set { _resObj = value; }
        }

        public bool FormLocal
        {
            get { return _formLocal; }
        }

        public int ReLoadNum
        {
            get { return _reLoadNum; }
        }

        public EResUpLoaderState State
        {
            get { return _state; }
        }

        /// <summary>
        /// 获取下载的进度
        /// </summary>
        public float CurrentProgress
        {
            get
            {
                return _currentProgress;
            }
            // Assigning an unchanged value sends no notification. Instead it checks whether
            // progress has stalled for longer than ERR_TIMEOUT since the last change, and if so
            // marks the loader as Error so the polling loop in LoadFile stops.
            private set
            {
                if (_currentProgress != value)
                {
                    _lastProgressTime = Time.time;
                    _currentProgress = value;
                    if (_progressHandler != null)
                    {
                        _progressHandler(this, _currentProgress);
                    }
                }
                else
                {
                    if (Time.time - _lastProgressTime > ERR_TIMEOUT)
                    {
                        _state = EResUpLoaderState.Error;
                    }
                }
            }
        }
        #endregion

        #region Method

        #region Public
        /// <summary>
        /// 加载资源 设置ResObj之后，必须加载
        /// </summary>
        public void Load()
        {
            if (_resObj == null)
            {
                throw new Exception("ResLoader:: you must set ResObj before Load");
            }

            // Load can only start from READY. That is why the retry path in LoadFile resets the
            // state to READY just before calling Load.
            if (_state != EResUpLoaderState.READY)
            {
                throw new Exception("ResLoader:: is loading you can not reload it");
            }

            _state = EResUpLoaderState.Loading;
            _reLoadNum++;
            // -1 cannot equal a real progress value, so the first progress read, even 0, counts as
            // a change and reaches the progress handler.
            _currentProgress = -1f;

            // The coroutine is started by its name string, so renaming LoadFile would break this
            // call.
            StartCoroutine("LoadFile");
        }

        #endregion

        #region Private
        
        #region Unity Method

        void OnDestroy()
        {
            _resObj = null;
            _startHandler = null;
            _progressHandler = null;
            _completeHandler = null;
            _errorHandler = null;
            StopAllCoroutines();
        }
        #endregion

        /// <summary>
        /// 开始下载
        /// </summary>
        private IEnumerator LoadFile()
        {
            if (_startHandler != null) _startHandler(this);

            WWWForm form = new WWWForm();
            // The server receives only the file name, in the userfile field; no file body is sent
            // for a download.
            form.AddField("userfile", _resObj.FileName);

            WWW www = new WWW(GameBase.ResMgr.ResUtil.GetRemoteChatPath() + "download", form);
            www.threadPriority = ThreadPriority.High;
            while (!www.isDone)
            {
                // An Error state set by the stall check in CurrentProgress makes the polling loop
                // exit early.
                if (_state == EResUpLoaderState.Error) break;
                CurrentProgress = www.progress;
                yield return 1;
            }
            // Waiting on the WWW again ensures the request has finished before its error and bytes
            // are read, even after an early break.
            yield return www;
            if (!string.IsNullOrEmpty(www.error)) _state = EResUpLoaderState.Error;
            if (_state == EResUpLoaderState.Error)
            {
                //加载出错
                www.Dispose();
                www = null;
                // Worked example with MaxTryLoadNum 3: the attempts run with _reLoadNum 2, 3 and
                // 4, and only after the third failure does 4 > 3 hold and the error handler fire.
                // With MaxTryLoadNum 0 this branch is never taken, and failed downloads retry
                // every second.
                if (_resObj.MaxTryLoadNum > 0 && _reLoadNum > _resObj.MaxTryLoadNum)
                {
                    //超过最大尝试次数就不尝试加载
                    if (_errorHandler != null)
                    {
                        _errorHandler(this);
                    }
                    // Destroy(this) removes only this component, not the shared GameObject;
                    // OnDestroy then drops all handlers.
                    Destroy(this);
                }
                else
                {
                    // 失败以后重新加载
                    GameBase.MDebug.LogError(string.Format("{0}加载失败…第{1}次尝试加载", _resObj, _reLoadNum));
                    yield return new WaitForSeconds(1);
                    _state = EResUpLoaderState.READY;
                    // Load starts a fresh LoadFile coroutine and this one ends right after, so
                    // each loader runs one request at a time.
                    Load();
                }
            }
            else
            {
                //加载完成
                _state = EResUpLoaderState.Complete;
                // Setting progress to 1 before completion sends a final progress notification
                // whenever the last polled value was lower.
                CurrentProgress = 1f;
                if (_completeHandler != null)
                {
                    // The raw response bytes go to the completion handler before the component
                    // destroys itself.
                    _completeHandler(this, www.bytes);
                }
                Destroy(this);
            }
        }

        #endregion

        #endregion

        #region Handler Implements
        #endregion
    }
}
