/*
 * Two field-less actions requesting an interstitial or a video advert.
 */
using UnityEngine;

public class AdvertismentActions
{
    public struct ShowInterstitial : IAction
    {
    }

    public struct ShowVideo : IAction
    {
    }
}
