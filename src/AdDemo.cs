using UnityEngine;

/// <summary>
/// This is a test screen. Each button calls the ads manager directly with its placement index in
/// Constants' order: 0 for static, 1 for video, 2 for rewarded.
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
        adsManager.ShowVideoInterstitial(Constants.AdVideoPlacementIndex);
    }
    public void showStaticInterstitial()
    {
        adsManager.ShowStaticInterstitial(Constants.AdStaticPlacementIndex);
    }
    public void ShowRewardedVideo()
    {
        adsManager.ShowRewardedVideoInterstitial(Constants.adRewardedVideoPlacementIndex);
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
