/*
 * Sends HTTP POST requests whose body is either form-encoded name/value pairs or the raw bytes of
 * a file, in a blocking form or a callback-driven form. Each public entry point builds an
 * HttpWebRequest, turns its input into a byte array and hands both to a private worker that sets
 * ContentLength and writes the body. The blocking worker buffers the whole response into a
 * MemoryStream. The asynchronous worker chains BeginGetRequestStream and BeginGetResponse, passing
 * an HttpWebRequestAsyncState between the two stages. It ends by giving the caller's callback an
 * HttpWebRequestCallbackState that holds either the response stream or the exception.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.IO;
using System.Text;

namespace ObleRel.Client
{ 

    public static class HttpSocket
    {
        /// <summary>
        /// Only configures the request; nothing goes on the wire until a worker sets ContentLength
        /// and opens the request stream.
        /// </summary>
        private static HttpWebRequest CreateHttpWebRequest(String url, string httpMethod, string contentType)
        {
            var httpWebRequest = (HttpWebRequest) HttpWebRequest.Create(url);
            httpWebRequest.ContentType = contentType;
            httpWebRequest.Method = httpMethod;
            return httpWebRequest;
        }

        /// <summary>
        /// Builds a UTF-8 body like "a=1&amp;b=x+y" from {a:1, b:"x y"}, with keys and values
        /// form-encoded. A key holding several values yields them comma-joined. A null or empty collection
        /// gives an empty body.
        /// </summary>
        private static Byte[] GetRequestBytes(NameValueCollection postParameters)
        {
            if (postParameters == null || postParameters.Count == 0)
            {
                return new Byte[0];
            }

            var parameters = new List<string>();
            Array.ForEach(
                postParameters.AllKeys, 
                k => parameters.Add(string.Format("{0}={1}", WebUtility.UrlEncode(k), WebUtility.UrlEncode(postParameters[k]))));
            var requestBytes = Encoding.UTF8.GetBytes(string.Join("&", parameters));
            return requestBytes;
        }

        /// <summary>
        /// A path that does not exist yields an empty body, so the POST is still sent with
        /// ContentLength 0 instead of failing.
        /// </summary>
        private static Byte[] GetRequestBytes(string fileName)
        {
            if(!File.Exists(fileName))
            {
                return new Byte[0];
            }
            var requestBytes = File.ReadAllBytes(fileName);
            return requestBytes;
        }

        /// <summary>
        /// MemoryStream.ToArray copies the whole buffer whatever the current position, so the
        /// result is the full content decoded as UTF-8; the stream is left rewound to 0.
        /// </summary>
        public static string GetResponseText(MemoryStream responseStream)
        {
            responseStream.Seek(0, SeekOrigin.Begin);
            string responseText;
            byte[] responseBytes = responseStream.ToArray();
            responseText = Encoding.UTF8.GetString(responseBytes);
            return responseText;
        }

        #region Asynchroneous Post Methods

        /// <summary>
        /// First asynchronous stage: writes the whole body, closes the request stream through the
        /// using block, then starts the response stage. The state for that stage carries the
        /// request, the callback and the caller's state but not the body, which is no longer
        /// needed.
        /// </summary>
        private static void BeginGetRequestStreamCallback(IAsyncResult asyncResult)
        {
            HttpWebRequestAsyncState httpWebRequestAsyncState = null;
            try
            {
                httpWebRequestAsyncState = (HttpWebRequestAsyncState)asyncResult.AsyncState;
                using (Stream postStream = httpWebRequestAsyncState.HttpWebRequest.EndGetRequestStream(asyncResult))
                {
                    postStream.Write(httpWebRequestAsyncState.RequestBytes, 0, httpWebRequestAsyncState.RequestBytes.Length);
                }

                httpWebRequestAsyncState.HttpWebRequest.BeginGetResponse(BeginGetResponseCallback,
                                                                            new HttpWebRequestAsyncState
                                                                            {
                                                                                HttpWebRequest = httpWebRequestAsyncState.HttpWebRequest,
                                                                                ResponseCallback = httpWebRequestAsyncState.ResponseCallback,
                                                                                State = httpWebRequestAsyncState.State
                                                                            });
            }
            catch (Exception exception)
            {
                if (httpWebRequestAsyncState != null)
                {
                    // The error object is built from the exception alone, so the callback sees
                    // State as null on failure.
                    httpWebRequestAsyncState.ResponseCallback(new HttpWebRequestCallbackState(exception));
                }
                else
                {
                    // The state could not be cast, so there is no callback to report to and the
                    // exception escapes on the completion thread.
                    throw;
                }
            }
        }

        /// <summary>
        /// Second asynchronous stage. The response and its stream are disposed as soon as the
        /// callback returns, so the callback must read ResponseStream before returning and must not
        /// keep it.
        /// </summary>
        private static void BeginGetResponseCallback(IAsyncResult asyncResult)
        {
            HttpWebRequestAsyncState httpWebRequestAsyncState = null;
            try
            {
                httpWebRequestAsyncState = (HttpWebRequestAsyncState)asyncResult.AsyncState;
                using (var webResponse = httpWebRequestAsyncState.HttpWebRequest.EndGetResponse(asyncResult))
                {
                    using (var responseStream = webResponse.GetResponseStream())
                    {
                        var httpWebRequestCallbackState = new HttpWebRequestCallbackState(responseStream, httpWebRequestAsyncState.State);
                        httpWebRequestAsyncState.ResponseCallback(httpWebRequestCallbackState);
                    }
                }
            }
            catch (Exception exception)
            {
                if (httpWebRequestAsyncState != null)
                {
                    httpWebRequestAsyncState.ResponseCallback(new HttpWebRequestCallbackState(exception));
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns as soon as the request is queued; the outcome arrives later through
        /// responseCallback, on the thread that completes the operation.
        /// </summary>
        public static void PostAsync(String url, NameValueCollection postParameters, Action<HttpWebRequestCallbackState> responseCallback = null, Object state = null, string contentType = "application/x-www-form-urlencoded")
        {
            var httpWebRequest = CreateHttpWebRequest(url, "POST", contentType);
            var requestBytes = GetRequestBytes(postParameters);            
            PostAsync(httpWebRequest, requestBytes, responseCallback, state);          
        }

        public static void PostAsync(String url, string fileName, Action<HttpWebRequestCallbackState> responseCallback = null, Object state = null, string contentType = "application/octet-stream")
        {
            var httpWebRequest = CreateHttpWebRequest(url, "POST", contentType);
            var requestBytes = GetRequestBytes(fileName);
            PostAsync(httpWebRequest, requestBytes, responseCallback, state);
        }

        /// <summary>
        /// ContentLength must be set before the request stream is opened, which is why it comes
        /// first.
        /// </summary>
        private static void PostAsync(HttpWebRequest httpWebRequest, Byte[] requestBytes, Action<HttpWebRequestCallbackState> responseCallback, Object state)
        {
            httpWebRequest.ContentLength = requestBytes.Length;
            if (responseCallback == null)
            {
                // With no callback given, success is ignored and a failure is rethrown from inside
                // the completion callback.
                responseCallback = delegate(HttpWebRequestCallbackState callbackState)
                {
                    if (callbackState.Exception != null)
                    {
                        throw callbackState.Exception;
                    }
                };
            }

            httpWebRequest.BeginGetRequestStream(BeginGetRequestStreamCallback,
                                                 new HttpWebRequestAsyncState()
                                                     {
                                                         RequestBytes = requestBytes,
                                                         HttpWebRequest = httpWebRequest,
                                                         ResponseCallback = responseCallback,
                                                         State = state
                                                     });
        }

        #endregion

        #region Synchroneous Post Methods

        /// <summary>
        /// The returned Stream is the MemoryStream from the worker, already fully read from the
        /// network and positioned at 0.
        /// </summary>
        public static Stream PostSync(String url, NameValueCollection postParameters, string contentType = "application/x-www-form-urlencoded")
        {
            var httpWebRequest = CreateHttpWebRequest(url, "POST", contentType);
            var requestBytes = GetRequestBytes(postParameters);            
            var responseStream = PostSync(httpWebRequest, requestBytes);
            return responseStream;
        }

        public static MemoryStream PostSync(String url, string fileName, string contentType = "application/octet-stream")
        {
            var httpWebRequest = CreateHttpWebRequest(url, "POST", contentType);
            var requestBytes = GetRequestBytes(fileName);
            var responseStream = PostSync(httpWebRequest, requestBytes);
            return responseStream;
        }
        
        /// <summary>
        /// Blocks through both the upload and the whole download. Errors from GetRequestStream or
        /// GetResponse, such as a WebException for a failing status, reach the caller. The caller
        /// owns the returned stream.
        /// </summary>
        private static MemoryStream PostSync(HttpWebRequest httpWebRequest, Byte[] requestBytes)
        {
            httpWebRequest.ContentLength = requestBytes.Length;
            using (var postStream = httpWebRequest.GetRequestStream())
            {
                postStream.Write(requestBytes, 0, requestBytes.Length);
            }

            MemoryStream memoryStream;
            using (HttpWebResponse webResponse = (HttpWebResponse) httpWebRequest.GetResponse())
            {
                using (Stream responseStream = webResponse.GetResponseStream())
                {
                    // Copying into memory lets the response and connection be closed here while
                    // the caller can still read the data.
                    memoryStream = new MemoryStream();
                    responseStream.CopyTo(memoryStream);
                    // Rewinds so the caller reads from the first byte without seeking.
                    memoryStream.Seek(0, SeekOrigin.Begin);
                }
                webResponse.Close();
            }
            return memoryStream;
        }

        #endregion
    }

    /// <summary>
    /// Carries the request, body, callback and caller state from PostAsync through both
    /// asynchronous stages via the IAsyncResult.AsyncState.
    /// </summary>
    class HttpWebRequestAsyncState
    {
        public Byte[] RequestBytes { get; set; }
        public HttpWebRequest HttpWebRequest { get; set; }
        public Action<HttpWebRequestCallbackState> ResponseCallback { get; set; }
        public Object State { get; set; }

        ~HttpWebRequestAsyncState()
        {
            RequestBytes = null;
            HttpWebRequest = null;
            ResponseCallback = null;
            State = null;
        }
    }

    /// <summary>
    /// Result handed to the callback: a non-null Exception means failure; otherwise ResponseStream
    /// and State are set.
    /// </summary>
    public class HttpWebRequestCallbackState
    {
        public Stream ResponseStream { get; private set; }
        public Exception Exception { get; private set; }
        public Object State { get; set; }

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

        public HttpWebRequestCallbackState(Stream responseStream, Object state)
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
