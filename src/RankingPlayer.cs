/*
 * Holds one leaderboard entry and can fetch that player's profile picture through the Facebook
 * Graph API.
 */
using UnityEngine;
using System;
using Facebook.Unity;

public class RankingPlayer
{
    public string m_ID;
    public string m_Name;
    public int m_Score;
    /// <summary>
    /// 头像
    /// </summary>
    public Texture m_Head;
    public int m_Index;
    public string m_Country;
    public Action<Texture> ActionHandleIcon;
    public RankingPlayer()
    {
    }

    public void DoRankingPlayer()
    {
        // Requests "{m_ID}/picture"; the result arrives asynchronously in ProfilePhotoCallback.
        FB.API(m_ID + "/picture", HttpMethod.GET, ProfilePhotoCallback);

    }
    private void ProfilePhotoCallback(IGraphResult result)
    {
        // On an error or a missing texture nothing is stored, and ActionHandleIcon is not called
        // for that request.
        if (string.IsNullOrEmpty(result.Error) && result.Texture != null)
        {
            m_Head = result.Texture;
            if (ActionHandleIcon != null)
            {
                ActionHandleIcon(m_Head);
            }
        }
    }
}
