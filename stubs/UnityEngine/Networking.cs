// Stand-in for Unity's web requests (UnityEngine.Networking.UnityWebRequest, DownloadHandler, UnityEngine.WWW,
// WWWForm); see README. The machine is offline: every request ends at once with a network error, as on a
// phone without a connection.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        public string text { get { return ""; } }

        public byte[] data { get { return new byte[0]; } }

        public bool isDone { get { return true; } }

        public void Dispose()
        {
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private readonly UnityWebRequest m_Request;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            m_Request = request;
        }

        public UnityWebRequest webRequest { get { return m_Request; } }
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";

        private string m_Url;
        private string m_Method;
        private string m_Error;
        private bool m_Done;
        private DownloadHandler m_DownloadHandler = new DownloadHandler();

        public UnityWebRequest(string url, string method)
        {
            m_Url = url;
            m_Method = method;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, kHttpVerbGET);
        }

        public string url { get { return m_Url; } set { m_Url = value; } }
        public string method { get { return m_Method; } set { m_Method = value; } }
        public string error { get { return m_Error; } }
        public bool isDone { get { return m_Done; } }
        public bool isNetworkError { get { return m_Error != null; } }
        public bool isHttpError { get { return false; } }
        public long responseCode { get { return 0; } }
        public float downloadProgress { get { return m_Done ? 1f : 0f; } }

        public DownloadHandler downloadHandler
        {
            get { return m_DownloadHandler; }
            set { m_DownloadHandler = value; }
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            m_Done = true;
            m_Error = "Cannot resolve destination host";
            return new UnityWebRequestAsyncOperation(this);
        }

        [Obsolete("UnityWebRequest.Send() has been renamed to SendWebRequest().")]
        public AsyncOperation Send()
        {
            return SendWebRequest();
        }

        public void SetRequestHeader(string name, string value)
        {
        }

        public void Abort()
        {
        }

        public void Dispose()
        {
        }
    }
}

namespace UnityEngine
{
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            m_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> f in m_Fields)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append('&');
                    }
                    sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value ?? ""));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly string m_Url;

        public WWW(string url)
        {
            m_Url = url;
        }

        public WWW(string url, WWWForm form)
        {
            m_Url = url;
        }

        public WWW(string url, byte[] postData)
        {
            m_Url = url;
        }

        public string url { get { return m_Url; } }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public string error { get { return "Cannot resolve destination host"; } }
        public string text { get { return ""; } }
        public byte[] bytes { get { return new byte[0]; } }
        public Texture2D texture { get { return new Texture2D(8, 8); } }

        public override bool keepWaiting { get { return false; } }

        public void Dispose()
        {
        }
    }
}
