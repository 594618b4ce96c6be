// Stand-in for the ad service: it only keeps whether the banner shows.
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager Instance;
    public bool bannerShown;

    void Awake()
    {
        Instance = this;
    }

    public void ShowBanner()
    {
        bannerShown = true;
    }
}
