/*
 * Routes reward events from both the SDK and InApps into the player's cash total.
 */
using UnityEngine;
using Assets.Source.DataControl.Profile;

public class Subscriber : MonoBehaviour
{
    void Start()
    {
        SDK.Rewarded += GetReward;
        InApps.Rewarded += GetReward;
    }

    public void GetReward(int value)
    {
        ProfileDataContainer.instance.addUserCash (value);
    }
}
