/*
 * Immutable description of one voice message: file name, raw bytes, chat type, time, an optional
 * chat name and a maximum retry count. All values are set once in a constructor and exposed
 * through read-only properties. The uploader sends PostData under FileName, the downloader
 * requests FileName, and both compare their attempt counter against MaxTryLoadNum.
 */
using System;

namespace Zenlavio.Chat
{
    /// <summary>
    /// 上传语音对象
    /// </summary>
    public class ChatObj
    {
        #region Field

        /// <summary>
        /// 公开的bytes数组
        /// </summary>
        private byte[] _postData;

        /// <summary>
        /// 文件名
        /// </summary>
        private string _fileName;

        /// <summary>
        /// 聊天（文件）名字
        /// </summary>
        private string _chatName;

        /// <summary>
        /// 聊天类型
        /// </summary>
        private uint _chatType;

        /// <summary>
        /// 时间
        /// </summary>
        private int _time;

        /// <summary>
        /// 最大尝试加载次数
        /// </summary>
        private Byte _maxTryLoadNum;

       #endregion
       #region Properties

        public byte[] PostData
        {
            get { return _postData; }
        }

        public string FileName
        {
            get { return _fileName; }
        }

        public string ChatName
        {
            get { return _chatName; }
        }

        public uint ChatType
        {
            get { return _chatType; }
        }

        public int Time
        {
            get { return _time; }
        }

        /// <summary>
        /// 0 lets the loaders retry without limit; a positive value caps the number of attempts at
        /// that value.
        /// </summary>
        public Byte MaxTryLoadNum
        {
            get { return _maxTryLoadNum; }
        }
        #endregion
       #region Method

        #region Public
        /// <summary>
        /// In this constructor the retry count is the third argument, before chatType; the shorter
        /// constructor below omits it and passes 0.
        /// </summary>
        public ChatObj(string fileName, byte[] postData,Byte maxTryLoadNum,uint chatType, int time,string chatName="")
        {
           _fileName = fileName;
            _postData = postData;
            _maxTryLoadNum = maxTryLoadNum;
            _chatType = chatType;
            _time = time;
            _chatName = chatName;
        }

        /// <summary>
        /// 创建语音对象（不限重试次数）
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="postData"></param>
        /// <param name="chatType"></param>
        /// <param name="time"></param>
        /// <param name="chatName"></param>
        public ChatObj(string fileName, byte[] postData, uint chatType, int time, string chatName = "")
            : this(fileName, postData, 0, chatType, time, chatName)
        {
        }

        #endregion
       #endregion
    }
}
