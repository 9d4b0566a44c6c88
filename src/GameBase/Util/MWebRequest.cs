/*
 * Runs a single asynchronous HTTP GET and reports the result through onCompleteAction as a success
 * flag and the body text, or the exception text on failure. Request starts the call and registers
 * a wait on the thread pool that aborts the request after its timeout. RespCallback then reads the
 * whole response as UTF-8, closes it and invokes the action once. The action runs on a pool
 * thread, not the thread that called Request.
 */
using System.Net;
using System.IO;
using System.Text;
using System;
using System.Threading;

namespace GameBase.Util
{

    public class MWebRequest
    {
        /// <summary>
        /// Set this before calling Request, because RespCallback reads it once the response
        /// arrives.
        /// </summary>
        public System.Action<bool, string> onCompleteAction;
        string _url;

        public void Request(string url)
        {
            Request(url, true);
        }

        public void Request(string url, bool addVer)
        {
            if (_url != null)
            {
                throw new System.Exception("MWebRequest can not be Request once!");
            }
            if (string.IsNullOrEmpty(url))
            {
                throw new System.Exception("MWebRequest url can not be null or empty!");
            }
            RequestState state = new RequestState();

            if (addVer)
            {
                // Appending the current tick count makes each request URL different.
                url = url + "?v=" + DateTime.Now.Ticks;
            }
            try
            {
                WebRequest request = HttpWebRequest.Create(url);
                // Five seconds, used both by the request and by the pool wait registered below.
                request.Timeout = 5000;
                request.Method = "GET";
                state.request = request;
                state.mWebRequest = this;
                IAsyncResult result = request.BeginGetResponse(new AsyncCallback(RespCallback), state);
                // When the wait times out, TimeoutCallback aborts the request. This makes
                // EndGetResponse throw, so the action gets false and the exception text.
                ThreadPool.RegisterWaitForSingleObject(result.AsyncWaitHandle, new WaitOrTimerCallback(TimeoutCallback), request, request.Timeout, true);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        private static void TimeoutCallback(object state, bool timedOut)
        {
            if (timedOut)
            {
                WebRequest request = state as WebRequest;
                if (request != null)
                {
                    request.Abort();
                }
            }
        }

        private class RequestState
        {
            public WebRequest request;
            public WebResponse response;
            public MWebRequest mWebRequest;
        }

        private static void RespCallback(IAsyncResult asynchronousResult)
        {
            RequestState state = (RequestState)(asynchronousResult.AsyncState);
            if (state.mWebRequest.onCompleteAction == null)
            {
                // With no action set, the response is neither read nor reported.
                return;
            }
            StringBuilder SB = new StringBuilder();
            bool success = true;
            try
            {
                state.response = state.request.EndGetResponse(asynchronousResult);
                if (state.mWebRequest.onCompleteAction != null)
                {
                    Stream responseStream = state.response.GetResponseStream();
                    byte[] read = new byte[8192];   //8K byte buffer
                    string tempStr = null;
                    // A single Decoder keeps its state between reads, so a UTF-8 character split
                    // across two 8 KB chunks still decodes correctly.
                    Decoder decoder = Encoding.UTF8.GetDecoder();
                    // Sized by GetMaxCharCount so one full chunk always fits.
                    char[] chars = new char[Encoding.UTF8.GetMaxCharCount(read.Length)];
                    int count = 0;
                    do
                    {
                        count = responseStream.Read(read, 0, read.Length);
                        if (count != 0)
                        {
                            tempStr = new string(chars, 0, decoder.GetChars(read, 0, count, chars, 0));
                            SB.Append(tempStr);
                        }

                    }
                    while (count > 0);
                }
            }
            catch (System.Exception ex)
            {
                success = false;
                SB.Append(ex);
            }
            finally
            {
                if (state.response != null)
                {
                    state.response.Close();
                }
                // The action runs in finally, so a failed read is reported too. It is then cleared
                // so it cannot fire a second time.
                state.mWebRequest.onCompleteAction(success, SB.ToString());
                state.mWebRequest.onCompleteAction = null;
            }
        }
    }
}
