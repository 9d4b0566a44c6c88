/*
 * Provides LZMA compression for byte arrays, either synchronously through the static methods or on
 * a background thread. Async requests go into a locked wait queue, which a worker thread drains.
 * The worker converts each file, calls its in-thread callback, and moves it to a locked complete
 * queue. A coroutine on Unity's main thread takes at most one finished file per frame and calls
 * its main-thread callback. The first request starts the thread and the coroutine; ProcessEnd,
 * also called from OnDestroy, stops them both.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using SevenZip.Compression.LZMA;
using System.Threading;
using GameBase.ResMgr;
using UnityEngine;

namespace GameBase.Core
{
    /// <summary>
    /// Meant as a single instance reachable through the static field. A second Awake throws.
    /// </summary>
    public class SevenZipUtil:MonoBehaviour
    {
        private Queue<SevenZipFile>     _waitQueue;
        private Queue<SevenZipFile>     _completeQueue;
        private Thread                  _processThread;
        private bool                    _isProcessing;

        /// <summary>
        /// Starts signaled so the worker's first pass does not block.
        /// </summary>
        private ManualResetEvent        _waitSend;

        public static SevenZipUtil      instance;

        #region unity

        private void  Awake()
        {
            if (instance != null)
            {
                throw new Exception("SevenZipUtil must be singleton");
            }

            instance = this;

            _waitQueue = new Queue<SevenZipFile>();
            _completeQueue = new Queue<SevenZipFile>();
            _waitSend = new ManualResetEvent(true);
        }

        private void OnDestroy()
        {
            ProcessEnd();
        }

        #endregion

        #region 接口

        /// <summary>
        /// Output layout is the LZMA properties written by WriteCoderProperties, then the original
        /// length as 8 bytes in platform byte order, then the compressed stream. Decompress reads
        /// this same header back.
        /// </summary>
        public static byte[] Compress(byte[] data)
        {
            byte[] returnBytes;
            Encoder encoder = new Encoder();
            MemoryStream inStream = new MemoryStream(data);
            MemoryStream outStreamA = new MemoryStream();
            encoder.WriteCoderProperties(outStreamA);
            outStreamA.Write(BitConverter.GetBytes(inStream.Length), 0, 8);
            encoder.Code(inStream, outStreamA, inStream.Length, -1, null);
            inStream.Flush();
            returnBytes = outStreamA.ToArray();
            outStreamA.Close();
            inStream.Close();
            return returnBytes;
        }

        public static byte[] Decompress(byte[] data)
        {
            byte[] returnBytes;
            SevenZip.Compression.LZMA.Decoder decoder = new SevenZip.Compression.LZMA.Decoder();
            MemoryStream inStream = new MemoryStream(data);
            MemoryStream outStreamB = new MemoryStream();

            byte[] properties = new byte[5];
            // Reads the header written by Compress: 5 property bytes, then 8 bytes of original
            // length.
            inStream.Read(properties, 0, 5);

            byte[] fileLengthBytes = new byte[8];
            inStream.Read(fileLengthBytes, 0, 8);
            long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);

            decoder.SetDecoderProperties(properties);
            // The stored length tells the decoder exactly how many bytes to produce.
            decoder.Code(inStream, outStreamB, inStream.Length, fileLength, null);
            outStreamB.Flush();
            returnBytes = outStreamB.ToArray();
            outStreamB.Close();
            inStream.Close();
            return returnBytes;
        }

        public void CompressAsync(SevenZipFile sevenZipFile)
        {
            // The flag records the current form of data. False means plain, so the worker will
            // compress it.
            sevenZipFile.isSevenZip = false;
            lock (_waitQueue)
            {
                _waitQueue.Enqueue(sevenZipFile);
            }
            // Signaling after enqueueing guarantees the woken worker finds the item.
            _waitSend.Set();

            // Starts the thread and coroutine only if they are not already running.
            ProcessStart();
        }

        public void DecompressAsync(SevenZipFile sevenZipFile)
        {
            sevenZipFile.isSevenZip = true;
            lock (_waitQueue)
            {
                _waitQueue.Enqueue(sevenZipFile);
            }
            _waitSend.Set();

            ProcessStart();
        }

        private void ProcessStart()
        {
            if (!_isProcessing)
            {
                _isProcessing = true;
                _processThread = new Thread(ProcessThread);
                _processThread.Priority = System.Threading.ThreadPriority.BelowNormal;
                _processThread.Start();

                // The coroutine is started by name so that ProcessEnd can stop it with the same
                // string.
                StartCoroutine("ProcessCoroutine");
            }
        }

        public void ProcessEnd()
        {
            if (_isProcessing)
            {
                // Clearing the flag makes the worker leave on its next check, and Set wakes it if
                // it is blocked in WaitOne. Items still queued stay queued, and a batch already
                // taken may still be processed.
                _isProcessing = false;
                _processThread = null;
                _waitSend.Set();

                StopCoroutine("ProcessCoroutine");
            }
        }

        private void ProcessThread()
        {
            try
            {
                while(true)
                {
                    if (!_isProcessing)
                    {
                        break;
                    }
                    
                    // Callers enqueue before calling Set, and the queue is drained only after
                    // Reset. An item whose signal is cleared here is therefore still picked up in
                    // this pass.
                    _waitSend.WaitOne();
                    _waitSend.Reset();
                    List<SevenZipFile> waitList = null;
                    // The whole queue is copied out under the lock, so conversion runs without
                    // holding it and callers can keep enqueuing.
                    lock (_waitQueue)
                    {
                        if (_waitQueue.Count > 0)
                        {
                            waitList = new List<SevenZipFile>();
                            while (_waitQueue.Count > 0)
                            {
                                waitList.Add(_waitQueue.Dequeue());
                            }
                        }
                    }
                    if (waitList != null)
                    {
                        int waitCount = waitList.Count;
                        for (int iwait = 0; iwait < waitCount; iwait++)
                        {
                            SevenZipFile sevenZipFile = waitList[iwait];
                            // The flag chooses the direction and is then flipped, so it keeps
                            // describing data's current form.
                            if (sevenZipFile.isSevenZip)
                            {
                                sevenZipFile.data = Decompress(sevenZipFile.data);
                                sevenZipFile.isSevenZip = false;
                            }
                            else
                            {
                                sevenZipFile.data = Compress(sevenZipFile.data);
                                sevenZipFile.isSevenZip = true;
                            }

                            // Runs on the worker thread before the file reaches the main thread,
                            // and is cleared so it fires only once.
                            if (sevenZipFile.complateActionInThread != null)
                            {
                                sevenZipFile.complateActionInThread(sevenZipFile);
                                sevenZipFile.complateActionInThread =null;
                            }
                            lock (_completeQueue)
                            {
                                _completeQueue.Enqueue(sevenZipFile);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, such as malformed input to Decompress, is logged and clears the
                // flag. The coroutine then stops on its next frame, and the next async request
                // starts both again.
                UnityEngine.Debug.LogError("MException:" + e);
                _isProcessing = false;
            }
            

        }

        private IEnumerator ProcessCoroutine()
        {
            while (true)
            {
                if (!_isProcessing)
                    break;

                // Takes one file per frame. Frames with an empty queue just yield.
                SevenZipFile sevenZipFile = null;
                lock(_completeQueue)
                {
                    if (_completeQueue.Count > 0)
                    {
                        sevenZipFile = _completeQueue.Dequeue();
                    }
                }

                // Finished files without a main-thread callback are dequeued and dropped.
                if (sevenZipFile != null && (sevenZipFile.complateAction != null))
                {
                    // Runs on the main thread inside the coroutine, unlike complateActionInThread.
                    sevenZipFile.complateAction(sevenZipFile);
                    sevenZipFile.complateAction = null;
                }

                yield return null;
            }
        }

        #endregion

    }

    /// <summary>
    /// Job record passed through the queues. data is replaced by the converted bytes, and each
    /// callback is cleared after it runs.
    /// </summary>
    public class SevenZipFile
    {
        public byte[] data;

        internal bool isSevenZip;

        public Action<SevenZipFile> complateAction;

        public Action<SevenZipFile> complateActionInThread;

        /// <summary>
        /// Not read in this file. It travels with the job for the callbacks' use.
        /// </summary>
        public ManifestInfo manifestInfo;

        public SevenZipFile(byte[] data, Action<SevenZipFile> complateAction, Action<SevenZipFile> complateActionInThread)
        {
            this.data = data;
            this.complateAction = complateAction;
            this.complateActionInThread = complateActionInThread;
        }
    }
}
