/*
 * Uploads one voice file as a form post to the remote chat path with "upload" appended, sending
 * the file name in a name field and PostData as binary userfile. Load validates the ChatObj and
 * the READY state, starts the UpLoadFile coroutine, and raises start, progress, completion or
 * error events. Failures wait a second and call Load again until MaxTryLoadNum is exceeded; a
 * value of zero leaves the count uncapped. After success or final failure the component destroys
 * itself, and OnDestroy clears all handlers and stops its coroutines.
 */
using System.Collections;
using UnityEngine;
using System;



namespace Zenlavio.Chat
{
    /// <summary>
    /// 聊天内容上传类
    /// </summary>
    public sealed class ChatUpLoader : MonoBehaviour
    {

        #region Static and Constant

        /// <summary>
        /// 开始加载处理器
        /// </summary>
        public delegate void StartHandler(ChatUpLoader target);

        /// <summary>
        /// 完成加载处理器
        /// </summary>
        public delegate void CompleteHandler(ChatUpLoader target);

        /// <summary>
        /// 加载错误时使用的处理器
        /// </summary>
        public delegate void ErrorHandler(ChatUpLoader target);

        /// <summary>
        /// 加载进度变化使用的处理器
        /// </summary>
        public delegate void ProgressHandler(ChatUpLoader target, float progress);

        /// <summary>
        /// 常量 错误时间差
        /// </summary>
        private const float ERR_TIMEOUT = float.MaxValue;

        #endregion
        #region Field
        /// <summary>
        /// 语音获取对象
        /// </summary>
        private ChatObj _resUpLoaderObj;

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
        /// Starts at 1 and is increased by Load before every attempt, so the first upload runs with
        /// 2, and the retry check compares that value.
        /// </summary>
        private int _reLoadNum = 1;

        /// <summary>
        /// 开始上传处理器
        /// </summary>
        private StartHandler _startHandler;

        /// <summary>
        /// 上传过程中状态处理处理器
        /// </summary>
        private ProgressHandler _progressHandler;

        /// <summary>
        /// 上传完成处理器
        /// </summary>
        private CompleteHandler _completeHandler;

        /// <summary>
        /// 上传错误使用的处理器；
        /// </summary>
        private ErrorHandler _errorHandler;

        #endregion
        #region Event

        /// <summary>
        ///开始上传事件
        /// </summary>
        public event StartHandler startHandler
        {
            add { _startHandler += value; }
            remove { _startHandler -= value; }
        }

        /// <summary>
        /// 上传进度改变事件
        /// </summary>
        public event ProgressHandler progressHandler
        {
            add { _progressHandler += value; }
            remove { _progressHandler -= value; }
        }

        /// <summary>
        /// 上传完成事件
        /// </summary>
        public event CompleteHandler completeHandler
        {
            add { _completeHandler += value; }
            remove { _completeHandler -= value; }
        }

        /// <summary>
        /// 上传错误事件
        /// </summary>
        public event ErrorHandler errorHandler
        {
            add { _errorHandler += value; }
            remove { _errorHandler -= value; }
        }
        #endregion
        #region Properties
        /// <summary>
        /// 获取上传对象
        /// </summary>
        public ChatObj ResUpLoaderObj
        {
            get { return _resUpLoaderObj; }
            set { _resUpLoaderObj = value; }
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
        /// 获取上传的进度
        /// </summary>
        public float CurrentProgress
        {
            get
            {
                return _currentProgress;
            }
            // An equal value raises no progress event. Instead it marks Error once no change has
            // been seen for longer than ERR_TIMEOUT, which stops the polling loop in UpLoadFile.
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
            if (_resUpLoaderObj == null)
            {
                throw new Exception("ResLoader:: you must set ResObj before Load");
            }

            // Load throws unless the state is READY; the retry path sets READY just before calling
            // Load again.
            if (_state != EResUpLoaderState.READY)
            {
                throw new Exception("ResLoader:: is loading you can not reload it");
            }

            _state = EResUpLoaderState.Loading;
            _reLoadNum++;
            // Starting below any real progress makes the first polled value, even 0, notify the
            // progress handler.
            _currentProgress = -1f;
            // The coroutine is started by its name string, so UpLoadFile must keep that name.
            StartCoroutine("UpLoadFile");
        }
        #endregion

        #region Private

        #region Unity Method

        void OnDestroy()
        {
            _resUpLoaderObj = null;
            _startHandler = null;
            _progressHandler = null;
            _completeHandler = null;
            _errorHandler = null;
            StopAllCoroutines();
        }
        #endregion
        /// <summary>
        /// 开始上传
        /// </summary>
        private IEnumerator UpLoadFile()
        {
            if (_startHandler != null) _startHandler(this);

            WWWForm form = new WWWForm();
            form.AddField("name", _resUpLoaderObj.FileName);
            // The bytes are sent as the userfile field, with the file name as the upload's name,
            // alongside a plain name field holding the same file name.
            form.AddBinaryData("userfile", _resUpLoaderObj.PostData, _resUpLoaderObj.FileName);
            string url =  GameBase.ResMgr.ResUtil.GetRemoteChatPath() + "upload";
            WWW www = new WWW(url, form);
            www.threadPriority = ThreadPriority.High;
            while (!www.isDone)
            {
                // Leaves the loop early when the stall check in CurrentProgress has set Error.
                if (_state == EResUpLoaderState.Error) break;
                CurrentProgress = www.progress;
                yield return 1;
            }
            // Either a non-empty WWW error or a state already set to Error leads into the failure
            // branch.
            if (!string.IsNullOrEmpty(www.error)) _state = EResUpLoaderState.Error;
            if (_state == EResUpLoaderState.Error)
            {
                // The failed request is disposed before the retry check. With MaxTryLoadNum 2,
                // attempts run with _reLoadNum 2 and 3; after the second failure 3 > 2 holds, the
                // error handler fires, and no further attempt is made.
                www.Dispose();
                www = null;
                //加载出错
                if (_resUpLoaderObj.MaxTryLoadNum > 0 && _reLoadNum > _resUpLoaderObj.MaxTryLoadNum)
                {
                    //超过最大尝试次数就不尝试加载
                    if (_errorHandler != null)
                    {
                        _errorHandler(this);
                    }
                    // Destroy(this) removes only this component from the shared upload root;
                    // OnDestroy then clears the handlers.
                    Destroy(this);
                }
                else
                {
                    // 失败以后重新加载
                    GameBase.MDebug.LogError(string.Format("{0}加载失败…第{1}次尝试加载", _resUpLoaderObj, _reLoadNum));
                    yield return new WaitForSeconds(1);
                    _state = EResUpLoaderState.READY;
                    // Load starts a new UpLoadFile coroutine and this one finishes right after, so
                    // each uploader has one request active at a time.
                    Load();
                }
            }
            else
            {
                //加载完成
                _state = EResUpLoaderState.Complete;
                // Progress is forced to 1 before the completion event, so listeners get a final
                // progress update whenever the last polled value was lower.
                CurrentProgress = 1f;
                if (_completeHandler != null)
                {
                    // Completion carries no server response; the handler only learns which
                    // uploader finished.
                    _completeHandler(this);
                }
                Destroy(this);
            }
        }

        #endregion

        #region Handler Implements
        #endregion

       #endregion
    }
}
