// Stand-in for the Facebook SDK for Unity's FB (Facebook.Unity). See README.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// The SDK initialises on the frame loop. There is no Facebook account and no network here: a
    /// login answers "cancelled" (the user stays logged out) and a Graph API call answers with an
    /// error, since there is no session to call it with. Answers come on the next frame, as the
    /// SDK's do.
    /// </summary>
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        /// <summary>
        /// Initialises the SDK and then calls onInitComplete. onHideUnity is called when a Facebook
        /// dialog covers the game; no dialog is ever shown here. authResponse is for web builds only.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            PluginRunner.OnNextUpdate(() =>
            {
                IsInitialized = true;
                if (onInitComplete != null)
                {
                    onInitComplete();
                }
            });
        }

        /// <summary>Would send the app-activation event to Facebook; there is no network here.</summary>
        public static void ActivateApp()
        {
            if (!IsInitialized)
            {
                throw new System.InvalidOperationException("Facebook object is not yet loaded. Did you call FB.Init()?");
            }
            Debug.Log("FB.ActivateApp: offline, the app-activation event is not sent");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            AnswerLoginCancelled(callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            AnswerLoginCancelled(callback);
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            AnswerNotLoggedIn(query, method, callback);
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
        {
            AnswerNotLoggedIn(query, method, callback);
        }

        private static void AnswerLoginCancelled(FacebookDelegate<ILoginResult> callback)
        {
            PluginRunner.OnNextUpdate(() =>
            {
                if (callback != null)
                {
                    callback(new Result(null, true, "{\"cancelled\":true}"));
                }
            });
        }

        private static void AnswerNotLoggedIn(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            string error = "Not logged in: no access token (no Facebook session here) for Graph API " + method + " " + query;
            PluginRunner.OnNextUpdate(() =>
            {
                if (callback != null)
                {
                    callback(new Result(error, false, null));
                }
            });
        }

        private class Result : ILoginResult, IGraphResult
        {
            public Result(string error, bool cancelled, string rawResult)
            {
                Error = error;
                Cancelled = cancelled;
                RawResult = rawResult;
            }

            public string Error { get; private set; }

            public bool Cancelled { get; private set; }

            public string RawResult { get; private set; }

            /// <summary>The picture a Graph call fetched; a failed call fetched none.</summary>
            public Texture2D Texture
            {
                get { return null; }
            }
        }
    }
}
