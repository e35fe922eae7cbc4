// Stand-in for the ad and rating SDKs (Appodeal's listener, AMenu): no ad network here; each placement is printed,
// a rewarded video counts as watched, exitGame quits.
using System;
using UnityEngine;

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoClosed(bool finished);
        void onRewardedVideoFinished(int amount, string name);
    }
}

public class AMenu
{
    public static AMenu mInstance;

    public static void CreateInstance()
    {
        if (mInstance == null) mInstance = new AMenu();
    }

    public void rateShowCenter(int id) { Debug.Log("AMenu.rateShowCenter " + id); }
    public void showRateCenter(int id) { Debug.Log("AMenu.showRateCenter " + id); }
    public void exitGame() { Application.Quit(); }

    public void showVideo(Action<bool> callback)
    {
        Debug.Log("AMenu.showVideo");
        callback(true);
    }
}
