/*
 * Checks GooglePlayCenterWrapper through the lines the host prints: on Android each static call
 * prints one line of the Java prefix, method and arguments, while elsewhere the calls print
 * nothing and no line starts with "java ". Calls captures only lines printed while its action
 * runs, so output from loading scenes is not counted. The listener test covers events with and
 * without subscribers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GooglePlayTests
{
    /// <summary>
    /// Prefix shared by every expected Java line; the method name and arguments follow directly.
    /// </summary>
    const string Java = "java com.sdk.unity.google.gamecenter.GoogleGameCenter.";

    static void OpenMenuOnAndroid()
    {
        Game.Load("inters");
        // After the inters scene loads, host commands switch the platform to Android, load Menu
        // and wait 0.02 s, so the menu starts as on Android.
        Program.Run("platform Android");
        Program.Run("load Menu");
        Program.Run("wait 0.02");
    }

    static string[] Calls(System.Action calls)
    {
        int before = Driver.Lines.Count;
        calls();
        return Driver.Lines.Skip(before).ToArray();
    }

    static void AllCalls()
    {
        GooglePlayCenterWrapper.beginSignIn();
        GooglePlayCenterWrapper.showAcievements();
        GooglePlayCenterWrapper.showLeaderboard("board");
        GooglePlayCenterWrapper.unlockAchievement("first");
        GooglePlayCenterWrapper.SubmitScore("board", 42);
    }

    [Fact]
    public void StartOnAndroidPassesTheObjectNameAsCallbackHandler()
    {
        OpenMenuOnAndroid();
        Assert.Equal("GooglePlay", GooglePlayCenterWrapper.callbackName);
        Assert.Contains(Java + "instance()", Driver.Lines);
        Assert.Contains(Java + "SetCallbackHandlerName(GooglePlay)", Driver.Lines);
    }

    [Fact]
    public void OffAndroidStartOnlyLogsAndNoCallReachesJava()
    {
        Game.Load("Menu");
        Assert.Contains("*** Unity : GooglePlayCenter Initializing () ", Driver.Lines);
        Assert.Empty(Calls(AllCalls));
        Assert.DoesNotContain(Driver.Lines, l => l.StartsWith("java "));
    }

    [Fact]
    public void OnAndroidEachCallReachesJavaWithItsArguments()
    {
        OpenMenuOnAndroid();
        // Five calls print six lines, since an isSignedIn line comes before beginSignIn's own
        // line.
        Assert.Equal(new[] {
            Java + "isSignedIn()", Java + "beginSignIn()", Java + "ShowAchievements()", Java + "ShowScore(board)",
            Java + "UnlockAchievement(first)", Java + "SubmitScore(board, 42)" }, Calls(AllCalls));
    }

    [Fact]
    public void ListenersRaiseTheirEventsForSubscribersAndOnlyLogWithout()
    {
        Game.Load("Menu");
        GooglePlayCenterWrapper wrapper = Game.Find<GooglePlayCenterWrapper>("GooglePlay");
        string raised = "";
        System.Action succeeded = () => raised += "succeeded ", failed = () => raised += "failed ", error = () => raised += "error";
        GooglePlayCenterWrapper.onSignInSucceededEvent += succeeded;
        GooglePlayCenterWrapper.onSignInFailedEvent += failed;
        GooglePlayCenterWrapper.hasSignInErrorEvent += error;
        wrapper.onSignInSucceededEventListener();
        wrapper.onSignInFailedEventListener();
        wrapper.hasSignInErrorEventListener();
        Assert.Equal("succeeded failed error", raised);
        // The events are static, so the handlers are removed before the second half, which expects
        // listeners with no subscriber to print only their log lines.
        GooglePlayCenterWrapper.onSignInSucceededEvent -= succeeded;
        GooglePlayCenterWrapper.onSignInFailedEvent -= failed;
        GooglePlayCenterWrapper.hasSignInErrorEvent -= error;
        Assert.Equal(new[] { " *** Unity :  Google Sign-In Successfull", " *** Unity :  Google Sign-In Failed", " *** Unity :  Has Sign In Failed Event Listener" },
            Calls(() =>
            {
                wrapper.onSignInSucceededEventListener();
                wrapper.onSignInFailedEventListener();
                wrapper.hasSignInErrorEventListener();
            }));
    }
}
