using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Streams the promo video from the remote URL into a RawImage, and shows the activity indicator
/// while it loads.
/// </summary>
public class PlayAd : MonoBehaviour
{
    public RawImage video;
    public VideoClip videoToPlay;
    public bool shouldLoop;
    public bool shouldPlayOnStart;
    public CrossPromoButton crossPromoButton;

    public Button ButtonForClick;

    public ScaleTween tweenObject;

    public bool shouldShowLoading = true;
    public UnityEvent onDoneEvent;
    bool hasEnabledOnce;
    VideoPlayer videoPlayer;
    VideoSource videoSource;
    static bool isLoading = false;

    void Start()
    {
        video.enabled = false;
    }

    void OnEnable()
    {
        // The object is destroyed when a game is running. Destroy takes effect at the end of the
        // frame, so the method returns here rather than load the video.
        if (GameManager.instance.isGameRunning)
        {
            stopLoading();
            Destroy(this.gameObject);   
            return;
        }
            
        // Shown before the video is asked for, so that a close or a ready video stops it.
        showLoading();
        PlayVideoCaller();

        if (!GameManager.instance.IsConnectionAvailable())
        {
            ButtonForClick.gameObject.SetActive(true);
        }
    }

    void OnDisable()
    {
        hasEnabledOnce = true;
    }

    public void PlayVideoCaller()
    {
        // The string "Null" as the remote value means there is no promo video, so the cross-promo
        // closes at once.
        if(ReferenceManager.instance.remoteSettingsManager._RemoteSettings[1].value[ReferenceManager.instance.remoteSettingsManager.currentIndex].Equals("Null")
            && crossPromoButton !=null)
        {
            stopLoading();
            crossPromoButton.onClose(false);
            return;
        }
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        // A coroutine cannot start on an inactive object.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(playVideo());
        }
    }

    IEnumerator playVideo()
    {
        if (videoPlayer == null)
        {
            videoPlayer = gameObject.AddComponent<VideoPlayer>();
            // A url that fails to load ends the wait for the video below, and the loading with it.
            videoPlayer.errorReceived += (source, message) => { StopAllCoroutines(); stopLoading(); };
        }

        //Disable Play on Awake for both Video and Audio
        videoPlayer.playOnAwake = false;

        //We want to play from url
        videoPlayer.isLooping = shouldLoop;
        videoPlayer.source = VideoSource.Url;
        videoPlayer.url = ReferenceManager.instance.remoteSettingsManager._RemoteSettings[1].value[ReferenceManager.instance.remoteSettingsManager.currentIndex];
        //Set Audio Output to AudioSource
        if (shouldShowLoading)
        {
            videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
            //Assign the Audio from Video to AudioSource to be played
            if (GetComponent<AudioSource>() == null)
            {
                gameObject.AddComponent<AudioSource>();
            }
            videoPlayer.SetTargetAudioSource(0, GetComponent<AudioSource>());
            videoPlayer.EnableAudioTrack(0, true);
        }else
        {
            videoPlayer.audioOutputMode = VideoAudioOutputMode.None;
        }
        

        //Set video To Play then prepare Audio to prevent Buffering
        videoPlayer.Prepare();

        //Wait until video is prepared
        while (!videoPlayer.isPrepared)
        {
            yield return null;
        }

        video.texture = videoPlayer.texture;
        //Play Video
        videoPlayer.Play();

        onDone();

        if (ButtonForClick != null)
        {
            ButtonForClick.interactable = true;
        }
    }

    void onDone()
    {
        onDoneEvent.Invoke();
        stopLoading();

        tweenObject.PlayTween();
    }

    void showLoading()
    {
        if (shouldShowLoading)
        {
            isLoading = true;
            Handheld.StartActivityIndicator();
        }
    }

    void stopLoading()
    {
        Handheld.StopActivityIndicator();
        isLoading = false;
    }
}
