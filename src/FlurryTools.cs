/*
 * Forwards Flurry event logging to methods named FlurryLogEvent on the current Android activity,
 * with or without a value string.
 */
using UnityEngine;


public class FlurryTools : MonoBehaviour {
	public static FlurryTools m_instance = null;
	
	static AndroidJavaObject mActivity;

	void Awake(){
		m_instance = this;
	}

	void Start () {
		GetActivity();
	}
	
	/// <summary>
	/// The activity is cached statically on first use and shared by every instance, and Start
	/// triggers the lookup early.
	/// </summary>
	static AndroidJavaObject GetActivity() { //取得AndroidJavaObject
		if (mActivity == null) {
			AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			mActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		}           
		return mActivity;
	}

	public void FlurryLogEvent(string mEventID){

		GetActivity ().Call ("FlurryLogEvent",mEventID);
	}
    public void FlurryLogEvent(string mEventID, string mEventValue)
    {

        GetActivity().Call("FlurryLogEvent", mEventID, mEventValue);
    }
}
