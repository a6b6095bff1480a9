// Stand-in for the Facebook SDK for Unity's AccessToken (Facebook.Unity). See README.
using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>
    /// The token of the logged-in user. There is no Facebook account here and every login answers
    /// "cancelled", so no token is ever made and CurrentAccessToken stays null.
    /// </summary>
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; private set; }

        public IEnumerable<string> Permissions { get; private set; }
    }
}
