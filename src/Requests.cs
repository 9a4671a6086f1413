using System;
using System.Json;
using System.Net;

namespace CalneZa
{
    /// <summary>
    /// A request to the web service: JSON both ways, with the session token when there is one.
    /// </summary>
    abstract class JsonRequest : DataRequest
    {
        private string token;

        protected JsonRequest(string url, string token, string data)
        {
            this.url = url;
            this.token = token;
            this.postedData = data;
        }

        protected override void InitHeader(HttpWebRequest request)
        {
            base.InitHeader(request);
            request.ContentType = "application/json";
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers["Authorization"] = "Token " + token;
            }
        }

        /// <summary>
        /// The named strings of a 200 answer, nulls for any other. A 200 answer without them
        /// becomes an error.
        /// </summary>
        protected string[] ReadValues(params string[] names)
        {
            string[] values = new string[names.Length];
            if (resultCode == 200)
            {
                try
                {
                    JsonObjectCollection answer = (JsonObjectCollection)new JsonTextParser().Parse(responseData);
                    for (int k = 0; k < names.Length; k++)
                    {
                        values[k] = ((JsonStringValue)answer[names[k]]).Value;
                    }
                }
                catch (Exception ex)
                {
                    resultCode = 0;
                    resultDescription = ex.Message;
                }
            }
            return values;
        }
    }

    class SignInRequest : JsonRequest
    {
        internal string AuthToken { get; private set; }

        internal SignInRequest(string email, string password, string url)
            : base(url, null, SignInData(email, password))
        {
        }

        private static string SignInData(string email, string password)
        {
            JsonObjectCollection data = new JsonObjectCollection();
            data.Add(new JsonStringValue("email", email));
            data.Add(new JsonStringValue("password", password));
            return data.ToString();
        }

        internal override void Execute()
        {
            base.Execute();
            AuthToken = ReadValues("token")[0];
        }
    }

    /// <summary>
    /// Ends the session of the token: 204 when it did.
    /// </summary>
    class SignOutRequest : JsonRequest
    {
        internal SignOutRequest(string token, string url)
            : base(url, token, "{}")
        {
        }

        protected override void InitHeader(HttpWebRequest request)
        {
            base.InitHeader(request);
            request.Method = "DELETE";
        }
    }

    /// <summary>
    /// Uploads the reply JSON with the signed-in token; Url is the reply page the service made.
    /// </summary>
    class ReplyRequest : JsonRequest
    {
        internal string Url { get; private set; }

        internal ReplyRequest(string data, string url)
            : base(url, Credentials.Instance.Token, data)
        {
        }

        internal override void Execute()
        {
            base.Execute();
            Url = ReadValues("url")[0];
        }
    }

    /// <summary>
    /// Asks for the newest version of the add-in and the address of its MSI.
    /// </summary>
    class UpdatesRequest : JsonRequest
    {
        internal string Version { get; private set; }
        internal string Url { get; private set; }

        internal UpdatesRequest(string url)
            : base(url, null, "{}")
        {
        }

        internal override void Execute()
        {
            base.Execute();
            string[] values = ReadValues("version", "url");
            Version = values[0];
            Url = values[1];
        }
    }
}
