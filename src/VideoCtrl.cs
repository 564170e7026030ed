/*
 * Owns a VideoPlayer and an AudioSource added to its own game object. Init configures the player
 * to render into a texture stretched to fit, sends its sound to the AudioSource, takes the URL
 * from the HTTP net manager, and mutes the sound when BGM is off. VideoFrameLoad connects audio
 * track 0, then starts and pauses the player. VideoPlay needs a target texture already assigned to
 * the player; it resizes that texture to 722 by 406 and plays. Destroying the component stops
 * playback and destroys both components and the game object.
 */
using UnityEngine;
using UnityEngine.Video;

public class VideoCtrl : MonoBehaviour
{
    private AudioSource m_AudioSource;

    public VideoPlayer m_VideoPlayer{ get; private set;}
    public RenderTexture m_VideoRenderTexture{ get; private set;}

    public void Init()
    {
        m_VideoPlayer = gameObject.AddComponent<VideoPlayer>();
        m_VideoPlayer.playOnAwake = false;
        m_VideoPlayer.isLooping = false;
        m_VideoPlayer.renderMode = VideoRenderMode.RenderTexture;
        m_VideoPlayer.aspectRatio = VideoAspectRatio.Stretch;
        m_VideoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;

        m_VideoPlayer.url = GL.Inst.HttpNetMgr.VideoUrl;

        m_AudioSource = gameObject.AddComponent<AudioSource>();
        m_AudioSource.playOnAwake = false;
        m_AudioSource.mute = !DM.Inst.ConfigData.BGMOn;
    }

    public void VideoFrameLoad()
    {
        m_VideoPlayer.controlledAudioTrackCount += 1;
        m_VideoPlayer.SetTargetAudioSource(0, m_AudioSource);
        m_VideoPlayer.SetDirectAudioVolume((ushort)0, 1f);

        m_VideoPlayer.Play();
        m_VideoPlayer.Pause();
    }

    public void VideoPlay()
    {
        m_VideoPlayer.targetTexture.width = 722;
        m_VideoPlayer.targetTexture.height = 406;

        m_VideoPlayer.Play();
    }

    public void VideoPause() => m_VideoPlayer.Pause();

    public void VideoStop()
    {
        m_VideoPlayer.Stop();
    }
    void OnDestroy()
    {
        if(m_VideoPlayer != null)
        {
            if(m_VideoPlayer.isPlaying)
            {
                m_VideoPlayer.Stop();
            }
        }
        Destroy(m_AudioSource);
        m_AudioSource = null;
        Destroy(m_VideoPlayer);
        m_VideoPlayer = null;
        Destroy(m_VideoRenderTexture);
        m_VideoRenderTexture = null;
        Destroy(this.gameObject);
    }
}
