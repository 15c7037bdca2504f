using UnityEngine;

/// <summary>
/// This is a test screen. Each button calls the ads manager directly with a fixed placement index:
/// 0 for video, 1 for static, 2 for rewarded.
/// </summary>
public class AdDemo : MonoBehaviour
{
    public AdsManager adsManager;
    public GameObject rewardPanel;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void showInterstitial()
    {
        adsManager.ShowVideoInterstitial(0);
    }
    public void showStaticInterstitial()
    {
        adsManager.ShowStaticInterstitial(1);
    }
    public void ShowRewardedVideo()
    {
        adsManager.ShowRewardedVideoInterstitial(2);
    }

    public void ShowBanner()
    {
        adsManager.ShowBanner();
    }
    public void LoadMoreApps()
    {
        adsManager.LoadMoreApps();
    }
    public void ShowMoreApps()
    {
        adsManager.ShowMoreApps();
    }
    /// <summary>
    /// Only shows the reward panel. No currency is granted here.
    /// </summary>
    public void OnRewardedVideo()
    {
        rewardPanel.SetActive(true);

    }
}
