// Stand-in for the Unity Ads service, which can't be reached here: a rewarded video counts as
// shown and watched to its end, which the service reports to the game.
using UnityEngine;

public class UnityAds
{
    public static UnityAds instance = new UnityAds();

    public void ShowRewardedAd(bool rewarded)
    {
        Debug.Log("ads: rewarded video shown");
        SceneController.instance.videoSuccess();
    }
}
