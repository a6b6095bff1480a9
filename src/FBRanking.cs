/*
 * Drives Facebook login and score sharing. GetRankingList and SendScore call the Graph API, and
 * the results arrive in callbacks. Successful ranking or login responses request publish
 * permission and then broadcast through EventDispatcher. Start initialises the SDK, and IsLoginFB
 * starts a read-permission login when the SDK is ready but no user is logged in.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;
using System.Linq;
using System;

public class FBRanking : MonoBehaviour {

	public static FBRanking instance;
	private string Status = "NON";
	private GUIStyle style = new GUIStyle();

	// Use this for initialization

	void Awake() 
	{
		instance = this;
	}

	void Start () {
		Status = "NON";

		if(!FB.IsInitialized)
		{
			FB.Init(InitCallback);
		}
		else
		{
			FB.ActivateApp();
		}
	}

	private void InitCallback()
	{
		if (FB.IsInitialized)
		{
			FB.ActivateApp();
		}
		else
		{
			// When initialisation did not succeed, Init is called again with this same callback,
			// so each failed attempt starts another one.
			FB.Init(InitCallback);
		}
	}

	public bool IsLoginFB()
	{
		if(FB.IsInitialized && FB.IsLoggedIn)
		{
			return true;
		}
		if(FB.IsInitialized)
		{
			CallFBLogin();
		}
		return false;
	}

	public void SendScore(int mScore)
	{
		Debug.Log("SendScore : "+mScore);
		// The score is posted only when the current token already holds publish_actions; otherwise
		// the call just logs and sends nothing.
		if( AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions") ) 
		{
			WWWForm scoreInfo = new WWWForm();
			scoreInfo.AddField("score", mScore.ToString( ) );
			FB.API("me/scores", Facebook.Unity.HttpMethod.POST, HandleResult, scoreInfo);
		}
	}

	public void GetRankingList()
	{
		if(FB.IsLoggedIn)
		{
			FB.API("app/scores?fields=user,score", HttpMethod.GET, HandleResult_GetRankingList);
			Status = "Get score";
		}
	}

	protected void HandleResult_GetRankingList(IResult result)
	{
		if (result == null)
		{
			Debug.Log("Null Response");
			return;
		}
		
		if (!string.IsNullOrEmpty(result.Error))
		{
			Debug.Log("Error Response:\n" + result.Error);
			return;
		}
		else if (result.Cancelled)
		{
			Debug.Log("Cancelled Response:\n" + result.RawResult);
			return;
		}
		else if (!string.IsNullOrEmpty(result.RawResult))
		{
			Debug.Log("Success Response:\n" + result.RawResult);
		}
		// Reached on success, including a success with an empty RawResult, and the event then
		// carries that raw JSON text unparsed.
		CallFBLoginForPublish();

		EventDispatcher.Instance.InvokeTrigger(EventNameList.e_HandleFBRankingList,result.RawResult);

	}

	private void CallFBLogin()
	{
		List<string> permission = new List<string>();
		permission.Add("public_profile");
		permission.Add("email");
		permission.Add("user_friends");
		FB.LogInWithReadPermissions(permission, HandleResult_Login);
	}

	protected void HandleResult_Login(IResult result)
	{
		Debug.Log(" FB.IsLoggedIn == "+FB.IsLoggedIn);
		if (result == null)
		{
			Debug.Log("Null Response");
			return;
		}
		
		if (!string.IsNullOrEmpty(result.Error))
		{
			Debug.Log("Error Response:\n" + result.Error);
			return;
		}
		else if (result.Cancelled)
		{
			Debug.Log("Cancelled Response:\n" + result.RawResult);
			return;
		}
		else if (!string.IsNullOrEmpty(result.RawResult))
		{
			Debug.Log("Success Response:\n" + result.RawResult);
		}
		CallFBLoginForPublish();

		// Listeners get the login state at this moment, while the publish permission request
		// started just above may still be pending.
		EventDispatcher.Instance.InvokeTrigger(EventNameList.e_refreshFBLogin,FB.IsLoggedIn);
	}
	
	private void CallFBLoginForPublish()
	{
		// Asks for publish_actions only if the token is missing or lacks it, so later successes do
		// not reopen the dialog once it has been granted.
		if( AccessToken.CurrentAccessToken == null || !AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions") ) 
		{

			List<string> permission = new List<string>();
			permission.Add("publish_actions");
			FB.LogInWithPublishPermissions(permission, HandleResult);
		}
	}
	protected void HandleResult(IResult result)
	{
		Debug.Log("HandleResult : "+result);
	}
}
