/*
 * Singleton that queues voice uploads and downloads. Each queue runs at most NUM_UPLOADING_MAX or
 * NUM_LOADING_MAX transfers at once, and both are 1. The Push methods add a ChatUpLoader or
 * ChatLoader component to a child root object, append it to a waiting list and call the matching
 * Try method. That method moves the first waiting item to the active list, hooks its events and
 * starts it. The complete and error handlers unhook the item, free its slot, raise the public
 * Action callbacks and call Try again, so each queue drains in push order. Voice data is also
 * written to a local chat folder whose file count is capped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


namespace Zenlavio.Chat
{
    public sealed class ChatMgr : MonoBehaviour
    {
        #region Static and Constant
        /// <summary>
        /// 单例
        /// </summary>
        public static ChatMgr instance;

        /// <summary>
        /// Upper bound on uploads running at once. With 1, uploads run strictly one after another
        /// in push order.
        /// </summary>
        private byte NUM_UPLOADING_MAX = 1;

        private byte NUM_LOADING_MAX = 1;

       #endregion
       #region Field

        #region 上传资源
        
        /// <summary>
        /// 上传完成处理器
        /// </summary>
        public Action<ChatObj> uploaderCompleteAction;

        /// <summary>
        /// 进度变化时执行的处理器
        /// 响应消息格式fileid（不带后缀的文件名）|progress
        /// </summary>
        public Action<string, float> uploaderProgressAction;

        /// <summary>
        /// 加载错误是使用的处理器
        /// 响应消息格式fileid（不带后缀的文件名）|obj
        /// </summary>
        public Action<string, ChatObj> uploaderErrorAction;

        /// <summary>
        /// 资源上传的根节点
        /// </summary>
        private GameObject _uploaderRoot;

        /// <summary>
        /// 等待上传的内容
        /// </summary>
        private List<ChatUpLoader> _waitingUploadList;

        /// <summary>
        /// 正在上传的
        /// </summary>
        private List<ChatUpLoader> _uploadingList;
        #endregion

        #region 下载资源
        /// <summary>
        /// 加载完成处理器
        /// </summary>
        public Action<string, ChatObj> loaderCompleteAction;

        /// <summary>
        /// 进度变化时执行的处理器
        /// 响应消息格式fileid（不带后缀的文件名）|progress
        /// </summary>
        public Action<string, float> loaderProgressAction;

        /// <summary>
        /// 加载错误是使用的处理器
        /// 响应消息格式fileid（不带后缀的文件名）|obj
        /// </summary>
        public Action<string, ChatObj> loaderErrorAction;

        /// <summary>
        /// 资源加载的根节点
        /// </summary>
        private GameObject _loaderRoot;

        /// <summary>
        /// 等待加载的内容
        /// </summary>
        private List<ChatLoader> _waitingloadList;

        /// <summary>
        /// 正在加载的
        /// </summary>
        private List<ChatLoader> _loadingList;
        #endregion

       #endregion
       #region Method

        #region Unity Method
        private void Awake()
        {
            // A second ChatMgr throws during Awake, so only the first one becomes instance.
            // OnDestroy clears instance so that a later ChatMgr can register.
            if (instance != null) throw new Exception("ResMgr must be singleton");

            instance = this;
            //上传的逻辑
            _uploaderRoot = new GameObject("_uploaderRoot");
            // Transfer components are added to these two child objects, so every queued transfer
            // lives on one of two shared GameObjects below the manager.
            _uploaderRoot.transform.parent = transform;
            _waitingUploadList = new List<ChatUpLoader>();
            _uploadingList = new List<ChatUpLoader>();

            //下载的逻辑
            _loaderRoot = new GameObject("_loaderRoot");
            _loaderRoot.transform.parent = transform;
            _waitingloadList = new List<ChatLoader>();
            _loadingList = new List<ChatLoader>();
        }

        void OnDestroy()
        {
            instance = null;
        }
        #endregion

        #region Public
        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="resUploaderObj">语音上传业务对象</param>
        public void PushUploaderChatRes(ChatObj resUploaderObj)
        {
            ChatUpLoader chatLoader;

            // The uploader is created and queued before it starts; TryUpLoadChat decides whether
            // it runs now or waits.
            chatLoader = _uploaderRoot.AddComponent<ChatUpLoader>();
            chatLoader.ResUpLoaderObj = resUploaderObj;

            _waitingUploadList.Add(chatLoader);
            TryUpLoadChat();
        }

        /// <summary>
        /// 上传功能
        /// </summary>
        /// <param name="resUploaderObj">语音上传业务对象</param>
        public void UpLoad(ChatObj resUploaderObj)
        {
            PushUploaderChatRes(resUploaderObj);
            // The local copy is written after queueing. A file name that IsChatFileName rejects is
            // still queued for upload but is not written to disk.
            SetChatToDisk(resUploaderObj);
        }

        /// <summary>
        /// 保存语音信息到本地
        /// </summary>
        /// <param name="resUploaderObj"></param>
        /// <returns></returns>
        private bool SetChatToDisk(ChatObj resUploaderObj)
        {
            // The name is checked before any path is built, so only a plain name can become a file
            // directly inside the chat folder.
            if (!IsChatFileName(resUploaderObj.FileName)) return false;
            string chatPath = GameBase.ResMgr.ResUtil.GetLocalChatPath();
            if (!System.IO.Directory.Exists(chatPath)) Directory.CreateDirectory(chatPath);
            // WriteAllBytes replaces a file of the same name, so saving an existing name does not
            // add to the file count.
            File.WriteAllBytes(chatPath + resUploaderObj.FileName, resUploaderObj.PostData);

            //----- 如果超过文件数量直接覆盖
            DirectoryInfo direct = new DirectoryInfo(chatPath);
            FileInfo[] chatFiles = direct.GetFiles();
            FileInfo overWriteFile = null;

            // Only one file is deleted per save. With maxStorageNumber 50, saving the 51st file
            // removes the file with the earliest creation time and leaves 50.
            if (chatFiles.Length > Zenlavio.Game.Model.GameData.GetGameData().maxStorageNumber)
            {
                foreach (FileInfo chatFile in chatFiles)
                {
                    DateTime time = chatFile.CreationTime;
                    long curTimeSec = Util.TimeUtil.CurrentTime(time);
                    // Because the comparison is strict, the first of several files with the same
                    // time, in GetFiles order, is the one chosen.
                    if (overWriteFile == null || (Util.TimeUtil.CurrentTime(overWriteFile.CreationTime) > curTimeSec))
                    {
                        overWriteFile = chatFile;
                    }
                }
                overWriteFile.Delete();//删除最早的一条语音
            }
            return true;
        }

        /// <summary>
        /// 尝试上传内容
        /// </summary>
        private void TryUpLoadChat()
        {
            // Returns without starting anything when the queue is empty or the active limit is
            // reached. A finishing upload calls this again to pull the next item.
            if (_waitingUploadList.Count <= 0 || _uploadingList.Count >= NUM_UPLOADING_MAX) return;

            //取出当前资源
            ChatUpLoader chatUpLoader = _waitingUploadList[0];
            _waitingUploadList.RemoveAt(0);
            _uploadingList.Add(chatUpLoader);
            // The start handler unhooks itself on its first call; the other three handlers are
            // unhooked when the upload completes or fails.
            chatUpLoader.startHandler += OneUploaderChatStartHandler;
            chatUpLoader.progressHandler += OneUploaderChatProgressHandler;
            chatUpLoader.completeHandler += OneUploaderChatCompleteHandler;
            chatUpLoader.errorHandler += OneUploaderChatErrorHandler;
            chatUpLoader.Load();
        }

        /// <summary>
        /// 小结资源上传 开始上传
        /// </summary>
        /// <param name="target"></param>
        private void OneUploaderChatStartHandler(ChatUpLoader target)
        {
            // Unhooking here makes the start callback fire only once, even when the uploader
            // retries and runs its coroutine again.
            target.startHandler -= OneUploaderChatStartHandler;
        }

        /// <summary>
        /// 资源上传 上传进度改变
        /// </summary>
        /// <param name="target"></param>
        private void OneUploaderChatProgressHandler(ChatUpLoader target,float progress)
        {
            if (uploaderProgressAction != null)
            {
                uploaderProgressAction(target.ResUpLoaderObj.FileName , progress);
            }
        }

        /// <summary>
        /// 资源上传 完成
        /// </summary>
        /// <param name="target"></param>
        private void OneUploaderChatCompleteHandler(ChatUpLoader target)
        {
            // Removing the uploader from the active list first frees the slot for the
            // TryUpLoadChat call at the end.
            _uploadingList.Remove(target);
            target.progressHandler -= OneUploaderChatProgressHandler;
            target.completeHandler -= OneUploaderChatCompleteHandler;
            target.errorHandler -= OneUploaderChatErrorHandler;
            if (uploaderCompleteAction != null)
            {
                uploaderCompleteAction(target.ResUpLoaderObj);
            }
            TryUpLoadChat();
        }

        /// <summary>
        /// 资源上传 出现错误
        /// </summary>
        /// <param name="target"></param>
        private void OneUploaderChatErrorHandler(ChatUpLoader target)
        {
            // Reached only after the uploader's retries are used up. The error is reported by file
            // name, and the queue moves on to the next upload.
            _uploadingList.Remove(target);
            target.progressHandler -= OneUploaderChatProgressHandler;
            target.completeHandler -= OneUploaderChatCompleteHandler;
            target.errorHandler -= OneUploaderChatErrorHandler;
            if (uploaderErrorAction != null)
            {
                uploaderErrorAction(target.ResUpLoaderObj.FileName, target.ResUpLoaderObj);
            }
            TryUpLoadChat();
        }

        /// <summary>
        /// 下载资源
        /// </summary>
        /// <param name="resObj">只能从我们的服务器上下载</param>
        public void PushloaderChatRes(ChatObj resObj)
        {
            ChatLoader resLoader;

            // Every download gets its own component on the shared loader root, and that component
            // destroys itself when it finishes.
            resLoader = _loaderRoot.AddComponent<ChatLoader>();
            resLoader.ResObj = resObj;

            _waitingloadList.Add(resLoader);
            TryLoadChat();
        }

        /// <summary>
        /// 尝试下载内容
        /// </summary>
        private void TryLoadChat()
        {
            // Same gate as for uploads: with NUM_LOADING_MAX at 1, only the head of the waiting
            // list is downloaded at a time.
            if (_waitingloadList.Count <= 0 || _loadingList.Count >= NUM_LOADING_MAX) return;

            //取出当前资源
            ChatLoader chatLoader = _waitingloadList[0];
            _waitingloadList.RemoveAt(0);
            _loadingList.Add(chatLoader);
            chatLoader.startHandler += OneloaderChatStartHandler;
            chatLoader.progressHandler += OneloaderChatProgressHandler;
            chatLoader.completeHandler += OneloaderChatCompleteHandler;
            chatLoader.errorHandler += OneloaderChatErrorHandler;
            chatLoader.Load();
        }

        /// <summary>
        /// 语音下载 开始加载
        /// </summary>
        /// <param name="target"></param>
        private void OneloaderChatStartHandler(ChatLoader target)
        {
            target.startHandler -= OneloaderChatStartHandler;
        }

        /// <summary>
        /// 语音加载 进度改变
        /// </summary>
        /// <param name="target"></param>
        private void OneloaderChatProgressHandler(ChatLoader target, float progress)
        {
            if (loaderProgressAction != null)
            {
                loaderProgressAction(target.ResObj.FileName, progress);
            }
        }

        /// <summary>
        /// 语音加载 加载完成
        /// </summary>
        /// <param name="target">当前业务上下文</param>
        /// <param name="result">数据</param>
        private void OneloaderChatCompleteHandler(ChatLoader target, byte[] result)
        {
            _loadingList.Remove(target);
            target.progressHandler -= OneloaderChatProgressHandler;
            target.completeHandler -= OneloaderChatCompleteHandler;
            target.errorHandler -= OneloaderChatErrorHandler;
            // A new ChatObj carries the downloaded bytes as PostData so that SetChatToDisk can
            // write them. Because it is built with the shorter constructor, its MaxTryLoadNum is
            // 0.
            ChatObj resObj = (new ChatObj(target.ResObj.FileName, result, target.ResObj.ChatType, target.ResObj.Time));
            SetChatToDisk(resObj);
            if (loaderCompleteAction != null)
            {
                // The callback receives the original request object, not the one holding the
                // downloaded bytes. Those bytes are stored under the same file name, so
                // GetChatFromDisk can read them.
                loaderCompleteAction(target.ResObj.FileName, target.ResObj);
            }
            TryLoadChat();
        }

        /// <summary>
        /// 语音加载 加载错误
        /// </summary>
        /// <param name="target"></param>
        private void OneloaderChatErrorHandler(ChatLoader target)
        {
            _loadingList.Remove(target);
            target.progressHandler -= OneloaderChatProgressHandler;
            target.completeHandler -= OneloaderChatCompleteHandler;
            target.errorHandler -= OneloaderChatErrorHandler;
            if (loaderErrorAction != null)
            {
                loaderErrorAction(target.ResObj.FileName, target.ResObj);
            }
            TryLoadChat();
        }

        /// <summary>
        /// 从磁盘获取语音
        /// </summary>
        /// <param name="resUploaderObj"></param>
        /// <returns></returns>
        public byte[] GetChatFromDisk(ChatObj resUploaderObj)
        {
            // Returns null when IsChatFileName rejects the name or no such file exists, so callers
            // must check for null before using the bytes.
            if (!IsChatFileName(resUploaderObj.FileName)) return null;
            string path = GameBase.ResMgr.ResUtil.GetLocalChatPath() + resUploaderObj.FileName;
            if (!File.Exists(path)) return null;
            return File.ReadAllBytes(path);
        }

        #endregion

        #region Private

        /// <summary>
        /// 语音文件名只能指向语音目录下的单个文件
        /// </summary>
        private static bool IsChatFileName(string fileName)
        {
            // For example, "a.amr" passes, while "", "." and ".." fail here. A name with a slash
            // such as "sub/a.amr" fails further below.
            if (string.IsNullOrEmpty(fileName) || fileName == "." || fileName == "..") return false;
            if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0) return false;
            // Slashes and backslashes are both rejected, so a name can never point into a
            // subfolder, whatever GetInvalidFileNameChars returns on the platform.
            return fileName.IndexOf('/') < 0 && fileName.IndexOf('\\') < 0;
        }

        #endregion

        #region Handler Implements
        #endregion

       #endregion
    }
}
