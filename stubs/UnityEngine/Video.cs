// Stand-in for the Unity engine (a host program, not rebuilt): the video player, which only prepares a url on a later frame, or reports an error there while the device is offline.
namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip, Url }
    public enum VideoAudioOutputMode { None, AudioSource, Direct }

    public class VideoClip : Object { }

    public class VideoPlayer : Behaviour
    {
        public bool playOnAwake = true;
        public bool isLooping;
        public VideoSource source;
        public string url;
        public VideoAudioOutputMode audioOutputMode;
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public Texture texture { get; private set; }
        bool preparing;

        public delegate void ErrorEventHandler(VideoPlayer source, string message);
        public event ErrorEventHandler errorReceived;

        public void EnableAudioTrack(ushort trackIndex, bool enabled) { }
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }
        public void Prepare() { preparing = true; }
        public void Play() { isPlaying = true; Debug.Log("[Video] playing " + url); }

        void Update()
        {
            if (preparing && !PlayerLoop.Online) { preparing = false; errorReceived?.Invoke(this, "Cannot read " + url); }
            else if (preparing && !string.IsNullOrEmpty(url)) { preparing = false; isPrepared = true; texture = new Texture2D(16, 9); }
        }
    }
}
