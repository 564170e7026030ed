// Stands in for the Unity engine: UnityEngine.Video. The player keeps its settings and plays nothing.
namespace UnityEngine.Video
{
	public class VideoPlayer : Behaviour
	{
		bool m_Playing;

		public string url { get; set; }
		public VideoClip clip { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isLooping { get; set; }
		public bool isPlaying { get { return m_Playing; } }
		/// <summary>
		/// This stub always returns true and Prepare does nothing. In Unity, isPrepared is true
		/// only once preparing has finished.
		/// </summary>
		public bool isPrepared { get { return true; } }
		public VideoRenderMode renderMode { get; set; }
		public VideoAspectRatio aspectRatio { get; set; }
		public VideoAudioOutputMode audioOutputMode { get; set; }
		public ushort controlledAudioTrackCount { get; set; }
		public RenderTexture targetTexture { get; set; }
		public Camera targetCamera { get; set; }

		public void Play() { m_Playing = true; }
		public void Pause() { m_Playing = false; }
		public void Stop() { m_Playing = false; }
		public void Prepare() { }
		public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }
		public void SetDirectAudioVolume(ushort trackIndex, float volume) { }
	}

	public class VideoClip : Object
	{
	}

	public enum VideoRenderMode
	{
		CameraFarPlane,
		CameraNearPlane,
		RenderTexture,
		MaterialOverride,
		APIOnly,
	}

	public enum VideoAspectRatio
	{
		NoScaling,
		FitVertically,
		FitHorizontally,
		FitInside,
		FitOutside,
		Stretch,
	}

	public enum VideoAudioOutputMode
	{
		None,
		AudioSource,
		Direct,
	}
}
