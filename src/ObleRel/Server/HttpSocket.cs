/*
 * Sends HTTP POST requests whose body is either form-encoded parameters or the raw bytes of a
 * file. The synchronous path writes the body, copies the whole response into a MemoryStream
 * rewound to its start, and returns it. The asynchronous path chains BeginGetRequestStream into
 * BeginGetResponse. HttpWebRequestAsyncState carries the request, body, callback and caller state
 * between the two stages. The caller's callback receives an HttpWebRequestCallbackState holding
 * either the response stream or the exception that was caught.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Collections.Specialized;
using System.Text;

namespace ObleRel.Server
{
    public static class HttpSocket
    {
        /// <summary>
        /// WebRequest.Create throws for a malformed URL or an unsupported scheme. The cast assumes
        /// the URL yields an HttpWebRequest, as http and https do.
        /// </summary>
        private static HttpWebRequest CreateHttpWebRequest(string url, string httpMethod, string contentType)
        {
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.ContentType = contentType;
            httpWebRequest.Method = httpMethod;
            return httpWebRequest;
        }
        private static byte[] GetRequestBytes(NameValueCollection postParameters)
        {
            // No parameters produces an empty body, so the request is sent with ContentLength 0
            // rather than failing.
            if (postParameters == null || postParameters.Count == 0)
                return new byte[0];

            var parameters = new List<string>();
            // Keys and values are form-encoded, then joined as UTF-8. For example, {a=1, b="2 3"}
            // becomes "a=1&b=2+3". A key with several values yields them comma-joined, as in
            // "k=x%2Cy".
            Array.ForEach(postParameters.AllKeys, key => parameters.Add(string.Format("{0}={1}", WebUtility.UrlEncode(key), WebUtility.UrlEncode(postParameters[key]))));
            var requestBytes = Encoding.UTF8.GetBytes(string.Join("&", parameters));
            return requestBytes;
        }
        private static byte[] GetRequestBytes(string fileName)
        {
            // A missing file also yields an empty body: the POST still goes out, with zero bytes,
            // and no exception is raised.
            if (!File.Exists(fileName))
                return new byte[0];

            var requestBytes = File.ReadAllBytes(fileName);
            return requestBytes;
        }

        /// <summary>
        /// ToArray copies the whole buffer whatever the current position, and every byte is decoded
        /// as UTF-8.
        /// </summary>
        public static string GetResponseText(MemoryStream responseStream)
        {
            responseStream.Seek(0, SeekOrigin.Begin);
            string resultString;

            var resultBytes = responseStream.ToArray();
            resultString = Encoding.UTF8.GetString(resultBytes);

            return resultString;
        }

        /// <summary>
        /// First asynchronous stage: ends the request-stream call, writes the body, then starts the
        /// response stage. If the state object was recovered, any failure is passed to the caller's
        /// callback. Otherwise the exception is rethrown on the callback thread.
        /// </summary>
        private static void BeginGetRequestStreamCallback(IAsyncResult asyncResult)
        {
            HttpWebRequestAsyncState httpWebRequestAsyncState = null;
            try
            {
                httpWebRequestAsyncState = ((HttpWebRequestAsyncState)asyncResult.AsyncState);
                using (var requestStream = httpWebRequestAsyncState.HttpWebRequest.EndGetRequestStream(asyncResult))
                    requestStream.Write(httpWebRequestAsyncState.RequestBytes, 0, httpWebRequestAsyncState.RequestBytes.Length);
                // The state for the next stage drops RequestBytes, since the body has already been
                // written.
                httpWebRequestAsyncState.HttpWebRequest.BeginGetResponse(BeginGetResponseCallback,
                    new HttpWebRequestAsyncState
                    {
                        HttpWebRequest = httpWebRequestAsyncState.HttpWebRequest,
                        ResponseCallback = httpWebRequestAsyncState.ResponseCallback,
                        State = httpWebRequestAsyncState.State
                    });
            }
            catch (Exception ex)
            {
                if (httpWebRequestAsyncState != null)
                    httpWebRequestAsyncState.ResponseCallback(new HttpWebRequestCallbackState(ex));
                else throw;
            }
        }
        /// <summary>
        /// Second asynchronous stage. EndGetResponse throws WebException for error status codes,
        /// and that exception reaches the callback. The response and its stream are disposed as
        /// soon as the callback returns, so the callback must read ResponseStream before returning.
        /// An exception thrown by the callback itself is caught here, so the callback is then
        /// invoked a second time with that exception.
        /// </summary>
        private static void BeginGetResponseCallback(IAsyncResult asyncResult)
        {
            HttpWebRequestAsyncState httpWebRequestAsyncState = null;
            try
            {
                httpWebRequestAsyncState = ((HttpWebRequestAsyncState)asyncResult.AsyncState);
                using (var response = httpWebRequestAsyncState.HttpWebRequest.EndGetResponse(asyncResult))
                    using (var responseStream = response.GetResponseStream())
                    {
                        var httpWebRequestCallbackState = new HttpWebRequestCallbackState(responseStream, httpWebRequestAsyncState.State);
                        httpWebRequestAsyncState.ResponseCallback(httpWebRequestCallbackState);
                    }
            }
            catch (Exception ex)
            {
                if (httpWebRequestAsyncState != null)
                    httpWebRequestAsyncState.ResponseCallback(new HttpWebRequestCallbackState(ex));
                else
                    throw;
            }
        }

        public static void PostAsync(string url, NameValueCollection postParameters,
            Action<HttpWebRequestCallbackState> responseCallback = null, object state = null,
            string contentType = "application/x-www-form-urlencoded")
        {
            var httpWebRequest = CreateHttpWebRequest(url, "POST", contentType);
            var requestBytes = GetRequestBytes(postParameters);
            PostAsync(httpWebRequest, requestBytes, responseCallback, state);
        }
        public static void PostAsync(string url, string fileName,
            Action<HttpWebRequestCallbackState> responseCallback = null, object state = null,
            string contentType = "application/octet-stream")
        {
            var httpWebRequest = CreateHttpWebRequest(url, "POST", contentType);
            var requestBytes = GetRequestBytes(fileName);
            PostAsync(httpWebRequest, requestBytes, responseCallback, state);        
        }
        private static void PostAsync(HttpWebRequest httpWebRequest, byte[] requestBytes, Action<HttpWebRequestCallbackState> responseCallback, object state)
        {
            // ContentLength must be set before the request stream is requested.
            httpWebRequest.ContentLength = requestBytes.Length;
            // Without a callback, successes are ignored and failures are rethrown from the
            // callback thread instead of being returned to the caller.
            if (responseCallback == null)
                responseCallback = callbackState =>
                {
                    if (callbackState.Exception != null)
                        throw callbackState.Exception;
                };

            httpWebRequest.BeginGetRequestStream(BeginGetRequestStreamCallback,
                new HttpWebRequestAsyncState
                {
                    RequestBytes = requestBytes,
                    HttpWebRequest = httpWebRequest,
                    ResponseCallback = responseCallback,
                    State = state
                });
        }

        /// <summary>
        /// The declared return type is Stream, but the value is the MemoryStream built by the
        /// private overload.
        /// </summary>
        public static Stream PostSync(string url, NameValueCollection postParameters, string contentType = "application/x-www-form-urlencoded")
        {
            var httpWebRequest = CreateHttpWebRequest(url, "POST", contentType);            
            var requestBytes = GetRequestBytes(postParameters);
            var stream = PostSync(httpWebRequest, requestBytes);
            return stream;
        }
        public static MemoryStream PostSync(string url, string fileName, string contentType = "application/octet-stream")
        {
            var httpWebRequest = CreateHttpWebRequest(url, "POST", contentType);
            var requestBytes = GetRequestBytes(fileName);
            var stream = PostSync(httpWebRequest, requestBytes);
            return stream;        
        }
        /// <summary>
        /// Blocking version: GetResponse throws WebException on error status codes. The response is
        /// copied fully into memory and rewound to position 0, so the returned stream stays
        /// readable after the response is disposed.
        /// </summary>
        private static MemoryStream PostSync(HttpWebRequest httpWebRequest, byte[] requestBytes)
        {
            httpWebRequest.ContentLength = requestBytes.Length;
            using (var requestStream = httpWebRequest.GetRequestStream())
                requestStream.Write(requestBytes, 0, requestBytes.Length);
            using (var response = (HttpWebResponse)httpWebRequest.GetResponse())
            using (var responseStream = response.GetResponseStream())
            {
                var ms = new MemoryStream();
                responseStream.CopyTo(ms);
                ms.Seek(0, SeekOrigin.Begin);
                response.Close();
                return ms;
            }
        }
    }

    /// <summary>
    /// Per-request data handed from PostAsync through both callbacks. The finalizer only clears
    /// references.
    /// </summary>
    class HttpWebRequestAsyncState
    {
        public byte[] RequestBytes { get; set; }
        public HttpWebRequest HttpWebRequest { get; set; }
        public Action<HttpWebRequestCallbackState> ResponseCallback { get; set; }
        public object State { get; set; }

        ~HttpWebRequestAsyncState()
        {
            RequestBytes = null;
            HttpWebRequest = null;
            ResponseCallback = null;
            State = null;
        }
    }
    /// <summary>
    /// Holds either a response stream with the caller's state, on success, or an exception, on
    /// failure. The exception constructor leaves State null, so the caller's state is not passed
    /// back on failure.
    /// </summary>
    public class HttpWebRequestCallbackState
    {
        public Stream ResponseStream { get; private set; }
        public Exception Exception { get; private set; }
        public object State { get; set; }

        /// <summary>
        /// If a stream is still referenced when the object is finalized, it is disposed here.
        /// </summary>
        ~HttpWebRequestCallbackState()
        {
            if (ResponseStream != null)
            {
                ResponseStream.Dispose();
                ResponseStream = null;
            }
            Exception = null;
            State = null;
        }

        public HttpWebRequestCallbackState(Stream responseStream, object state) 
        {
            ResponseStream = responseStream;
            State = state;
        }
        public HttpWebRequestCallbackState(Exception exception) 
        {
            Exception = exception;
        }
    }
}
