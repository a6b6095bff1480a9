// Stand-in for Unity's web requests (UnityEngine.Networking.UnityWebRequest, DownloadHandler, UnityEngine.WWWForm);
// see README. The machine is offline: every request ends at once with a network error, as on a phone without a
// connection.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get { return ""; } }
    }

    public class UnityWebRequest
    {
        private string m_Error;
        private readonly DownloadHandler m_DownloadHandler = new DownloadHandler();

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest();
        }

        public string error { get { return m_Error; } }

        public DownloadHandler downloadHandler { get { return m_DownloadHandler; } }

        [Obsolete("UnityWebRequest.Send() has been renamed to SendWebRequest().")]
        public AsyncOperation Send()
        {
            m_Error = "Cannot resolve destination host";
            return new AsyncOperation();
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
    }
}
