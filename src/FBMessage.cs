/*
 * Keeps one persistent object that starts the Facebook SDK, logs app activation at startup and on
 * every resume, and forwards boolean-returning calls to the current Android activity. Awake must
 * run before callers rely on instance.
 */
using UnityEngine;
using Facebook.Unity;

public class FBMessage : MonoBehaviour {
	public static FBMessage instance = null;

	private static bool isExist;
	public static bool isFacebook = false;
	AndroidJavaObject m_AndroidObject;

	void Awake()
	{
		// A later copy, for example one created when a scene is loaded again, destroys itself, so
		// only the first object survives across scene loads.
		if(isExist)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			isExist = true;
			DontDestroyOnLoad(gameObject);
		}

		instance = this;

		if(!FB.IsInitialized)
		{
			FB.Init(InitCallback,null,null);
		}
		else
		{
			FB.ActivateApp();
		}

	}

	////////////////////////////////////////////////////////////

	public bool Call_bool(string MethonName, params object[] args)
	{
		// The activity is looked up on the first call and kept for later ones.
		if (m_AndroidObject == null)
		{
			m_AndroidObject = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		}
		return m_AndroidObject.Call<bool>(MethonName, args);
	}

	private void InitCallback()
	{
		if (FB.IsInitialized)
		{
			FB.ActivateApp();
		}
		else
		{
		}
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus)
		{
			// app resume
			if (FB.IsInitialized)
			{
				FB.ActivateApp();
			}
			else
			{
				FB.Init(InitCallback,null,null);
			}
		}
	}
}
