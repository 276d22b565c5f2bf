/*
 * Wraps a VideoPlayer with load, play, pause, seek, loop, mute and speed controls. Event handlers
 * are attached in OnEnable and removed in OnDisable, so player events reach this component only
 * while it is enabled. OnSkip shows the shared Preloader, and the prepare, seek and end-of-clip
 * handlers hide it. isDone is set when the clip ends and cleared after a prepare or seek.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class VideoController : MonoBehaviour
{
    public bool IsFullScreen;
    public VideoPlayer video;
    public Slider slider;
    public GameObject skipBtn;
    bool isDone = false;
    AudioSource audioSource;
    RawImage image;

    void Awake()
    {
    }

    public bool IsPlaying { get { return video.isPlaying; } }
    public bool IsLooping { get { return video.isLooping; } }
    public bool IsPrepared { get { return video.isPrepared; } }
    public bool IsDone { get { return isDone; } }
    public double Time { get { return video.time; } }
    /// <summary>
    /// The ulong cast truncates to whole seconds, so 250 frames at 30 fps gives 8, not 8.33.
    /// </summary>
    public ulong Duration { get { return (ulong)(video.frameCount / video.frameRate); } }
    /// <summary>
    /// A clip shorter than a second has Duration 0, so the double division gives infinity or NaN
    /// instead of throwing.
    /// </summary>
    public double NTime { get { return Time / Duration; } }

    void OnEnable()
    {
        video.errorReceived += ErrorReceived;
        video.frameReady += FrameReady;
        video.loopPointReached += LoopPointReached;
        video.prepareCompleted += PrepareCompleted;
        video.seekCompleted += SeekCompleted;
        video.started += Started;
    }
    void OnDisable()
    {
        video.errorReceived -= ErrorReceived;
        video.frameReady -= FrameReady;
        video.loopPointReached -= LoopPointReached;
        video.prepareCompleted -= PrepareCompleted;
        video.seekCompleted -= SeekCompleted;
        video.started -= Started;
    }

    public void OnSkip()
    {
        Preloader.Inst.Show();
        PauseVideo();
        // The seek's completion handler hides the preloader shown above.
        Seek(0);
        video.targetTexture.DiscardContents();
        skipBtn.SetActive(false);
    }

    public void OnBack()
    {
        // If any step fails, for example when the Canvas component or target texture is missing,
        // the error is logged and the later steps are skipped.
        try
        {
            PauseVideo();
            Seek(0);
            video.targetTexture.DiscardContents();
            skipBtn.SetActive(false);
            GetComponent<Canvas>().enabled = false;
        }
        catch(System.Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    void ErrorReceived(VideoPlayer video, string msg)
    {
        print("Videoplayer Error->" + msg);
    }

    void FrameReady(VideoPlayer v, long fram)
    {
    }

    void LoopPointReached(VideoPlayer v)
    {
        print("Videoplayer Looppointreached");
        Preloader.Inst.Hide();
        isDone = true;
    }

    void PrepareCompleted(VideoPlayer v)
    {
        print("Videoplayer prepare completed");
        Preloader.Inst.Hide();
        isDone = false;
    }

    void SeekCompleted(VideoPlayer v)
    {
        print("videoplayer seekCompleted");
        Preloader.Inst.Hide();
        isDone = false;
    }

    void Started(VideoPlayer v)
    {
        // The skip button appears only after playback has actually started.
        if (skipBtn != null)
        {
            skipBtn.SetActive(true);
        }
    }

    void Update()
    {
    }

    public void LoadLiveVideo(string url)
    {
        // This rewinds the current clip, if one is prepared, before the new url replaces it.
        Seek(0);
        video.url = url;
        video.Prepare();
    }

    public void LoadVideo(string nameWithExtention)
    {
        string path = Application.dataPath + "/Videos/" + nameWithExtention;
        // A path that is already set means that clip is loaded or preparing, so it is not prepared
        // again.
        if (video.url == path)
            return;
        video.url = path;
        video.Prepare();
    }

    public void PlayVideo()
    {
        video.Play();
    }

    public void PauseVideo()
    {
        if (!IsPlaying)
            return;
        video.Pause();
    }

    public void RestartVideo()
    {
        // The clip is left paused at the start, and only PlayVideo resumes it.
        if (!IsPrepared)
            return;
        PauseVideo();
        Seek(0);
    }

    public void LoopVideo(bool toggle)
    {
        if (!IsPrepared)
            return;
        video.isLooping = toggle;
    }

    public void Seek(float nTime)
    {
        if (!video.canSetTime)
            return;
        if (!IsPrepared)
            return;
        // For example, 0.5 with an 8-second Duration seeks to 4 seconds; values outside 0 to 1 are
        // clamped.
        nTime = Mathf.Clamp(nTime, 0, 1);
        video.time = nTime * Duration;
    }

    public void IncrementPlayBackSpeed()
    {
        if (!video.canSetPlaybackSpeed)
            return;
        // Speed moves in whole steps and stays between 0 and 10, so from 10 it stays at 10.
        video.playbackSpeed += 1;
        video.playbackSpeed = Mathf.Clamp(video.playbackSpeed, 0, 10);
    }

    public void Mute()
    {
        // Track index 0 is the clip's first, and for an ordinary clip its only, audio track.
        video.SetDirectAudioMute(0, true);
    }

    public void DecrementPlayBackSpeed()
    {
        if (!video.canSetPlaybackSpeed)
            return;
        // From 1, one decrement reaches 0.
        video.playbackSpeed -= 1;
        video.playbackSpeed = Mathf.Clamp(video.playbackSpeed, 0, 10);
    }
}
