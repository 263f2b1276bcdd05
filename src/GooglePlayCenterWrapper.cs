/*
 * Static bridge from Unity to an Android Java class. Start stores this GameObject's name, then
 * Instance gets the Java singleton and hands it that name, so the Java side can call back into the
 * three listener methods, which re-raise static C# events. The other static methods forward calls
 * to the Java object.
 */
using System;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine;
public class GooglePlayCenterWrapper : MonoBehaviour {
    public static string app_id = "YOUR_APP_ID";
    public static string leaderboard_kill_board = "YOUR_LEADERBOARD_ID";
    /// <summary>
    /// Empty until Start sets it, so Instance must run after that.
    /// </summary>
    public static string callbackName = string.Empty;
	public static ArrayList achievementList;
    public static AndroidJavaObject googlePlayObject;
    public static AndroidJavaClass googlePlayClass;


    /// <summary>
    /// Raised by the listener methods below; the null checks skip raising an event that has no
    /// subscriber.
    /// </summary>
    public static event Action onSignInSucceededEvent;

	public static event Action onSignInFailedEvent;

    public static event Action hasSignInErrorEvent;

	void Start(){
        callbackName = gameObject.name;

        achievementList = new ArrayList();
        Debug.Log("GooglePlayeCenter Wrapper  ");
        Instance();
    }

    public static void Instance(){
        if (Application.platform == RuntimePlatform.Android)
        {
            googlePlayClass = new AndroidJavaClass("com.sdk.unity.google.gamecenter.GoogleGameCenter");
            googlePlayObject = googlePlayClass.CallStatic<AndroidJavaObject>("instance");
            SetCallbackHandler(callbackName);
        }

        Debug.Log("*** Unity : GooglePlayCenter Initializing () ");
    }

    public static void SetCallbackHandler(string handlerName)
    {
        googlePlayObject.Call("SetCallbackHandlerName", handlerName);
    }

	/// <summary>
	/// Invoked by name on the GameObject given to SetCallbackHandler.
	/// </summary>
	public void onSignInSucceededEventListener(){
        Debug.Log(" *** Unity :  Google Sign-In Successfull");

		if (onSignInSucceededEvent != null){
			onSignInSucceededEvent();
		}
	}

	public void onSignInFailedEventListener(){
        Debug.Log(" *** Unity :  Google Sign-In Failed");

		if (onSignInFailedEvent != null){
			onSignInFailedEvent();
		}
	}

	public void hasSignInErrorEventListener(){
        Debug.Log(" *** Unity :  Has Sign In Failed Event Listener");

		if (hasSignInErrorEvent!= null){
			hasSignInErrorEvent();
		}
	}




    /// <summary>
    /// Has no platform check, so it needs Instance to have run on Android first.
    /// </summary>
    public static bool isSignedIn()
    {
        return googlePlayObject.Call<bool>("isSignedIn");
    }

    public static void beginSignIn()
    {
        // && short-circuits, so isSignedIn is only called on Android, and sign-in begins only when
        // not already signed in.
        if (Application.platform == RuntimePlatform.Android && !isSignedIn())
            googlePlayObject.Call("beginSignIn");
    }

    public static void showAcievements()
    {
        if (Application.platform == RuntimePlatform.Android)
            googlePlayObject.Call("ShowAchievements");
    }

    public static void showLeaderboard(string leaderboardId)
    {
        if (Application.platform == RuntimePlatform.Android)
            googlePlayObject.Call("ShowScore", leaderboardId);
    }

    public static void unlockAchievement(string achievementId)
    {
        if (Application.platform == RuntimePlatform.Android)
            googlePlayObject.Call("UnlockAchievement", achievementId);
    }

    public static void SubmitScore(string leaderBoardId, int score)
    {

        if (Application.platform == RuntimePlatform.Android)
            googlePlayObject.Call("SubmitScore", leaderBoardId, score);
    }

	

}
