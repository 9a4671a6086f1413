/*
 * Sends the UTF-8 bytes of postedData as a POST to url and stores the reply body, content type,
 * HTTP status code and status description in protected fields for subclasses and callers.
 * Subclasses fill url and postedData, and can override InitHeader or Execute. Failures after the
 * request is built are not thrown; they become resultCode and resultDescription values instead.
 * Response raises OnResponse separately, because Execute never raises it.
 */
using System;
using System.Text;
using System.IO;
using System.Net;

namespace CalneZa
{
    class DataRequest
    {
        protected string postedData;
        protected string responseData;
        protected string url;
        protected int resultCode;
        protected string resultDescription;
        protected string contentType = string.Empty;

        internal event EventHandler OnResponse;
        internal int ResultCode { get { return resultCode; } }
        internal string ResultDescription { get { return resultDescription; } }

        internal DataRequest()
        {
        }
        /// <summary>
        /// Default headers are a POST with a 10,000 ms timeout. Overrides that replace this must
        /// set the method themselves.
        /// </summary>
        protected virtual void InitHeader(HttpWebRequest request)
        {
            request.Method = "POST";
            request.Timeout = 10000;
        }

        /// <summary>
        /// For an HTTP error status such as 404, WebException still carries the server's reply, so
        /// its body and code are read as usual. When there is no reply, as on a timeout, this
        /// returns null.
        /// </summary>
        private WebResponse GetResponse(WebRequest request)
        {
            try { return request.GetResponse(); }
            catch (WebException e)
            {
                resultCode = 0;
                resultDescription = e.Message;
                return e.Response;
            }
        }


        internal virtual void Execute()
        {
            // These ServicePointManager settings are process-wide and affect every later request
            // in the application, not just this one.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            ServicePointManager.ServerCertificateValidationCallback = delegate(object obj, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors)
            {
                return errors == System.Net.Security.SslPolicyErrors.None;
            };
            // The url and postedData fields must be set first. Exceptions from these lines happen
            // outside the try blocks and reach the caller.
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            InitHeader(request);
            responseData = string.Empty;
            request.Credentials = CredentialCache.DefaultCredentials;
            byte[] dataArray = new System.Text.UTF8Encoding().GetBytes(postedData);
            request.ContentLength = dataArray.Length;
            try
            {
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(dataArray, 0, dataArray.Length);
                    requestStream.Close();
                }
                System.Threading.Thread.Sleep(100);
                try
                {
                    HttpWebResponse response = (HttpWebResponse)GetResponse(request);
                    if (response != null)
                    {
                        contentType = response.ContentType;
                        using (StreamReader reader = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8))
                        {
                            responseData = reader.ReadToEnd();
                        }
                        // This overwrites the 0 that GetResponse set, so a 404 reply ends with
                        // resultCode 404.
                        resultCode = (int)response.StatusCode;
                        resultDescription = response.StatusDescription;
                        response.Close();
                    }
                    else
                    {
                        // A null reply, as after a timeout, is reported as 400, not 0.
                        resultCode = (int)HttpStatusCode.BadRequest;
                        resultDescription = "Remote server is not response.";
                    }
                }
                catch (Exception ex)
                {
                    resultCode = 0;
                    resultDescription = ex.Message;
                }
            }
            catch (Exception ex)
            {
                // A failure while writing the body, such as a refused connection, is also reported
                // as 400.
                resultCode = (int)HttpStatusCode.BadRequest;
                resultDescription = ex.Message;
            }
        }
        internal virtual void Response()
        {
            if (OnResponse != null)
                OnResponse(this, null);
        }




    }
}
