using UnityEngine;

/// <summary>
/// Base of every scene. The scene manager adds the scene to its own object, then calls LoadScene,
/// LateLoadScene at least a frame later (after the Start of what LoadScene added),
/// LateLoadSceneInterval a frame after that, and UpdateScene every frame until DestroyScene.
/// </summary>
public class SceneBase : MonoBehaviour
{
	// Orthographic size of a scene camera that shows the 720-unit-high screen one to one.
	protected const float	CAMERA_ZOOM_DEF	= 360f;

	// Set by the map scenes in FindGameObjects; CameraMaxZoom reads them.
	protected Camera		m_Camera;
	protected UITexture		m_BGTexture;

	public SceneBase()
	{
	}

	/// <summary>
	/// The largest camera size at which the background still covers the whole view.
	/// </summary>
	protected float CameraMaxZoom
	{
		get
		{
			if (m_BGTexture == null)
				return CAMERA_ZOOM_DEF;

			float aspect = (float)Screen.width / (float)Screen.height;
			float maxZoom = Mathf.Min(m_BGTexture.height * 0.5f, m_BGTexture.width * 0.5f / aspect);
			return Mathf.Max(maxZoom, CAMERA_ZOOM_DEF);
		}
	}

	public virtual void LoadScene()
	{
	}

	public virtual void LateLoadScene()
	{
	}

	public virtual void LateLoadSceneInterval()
	{
	}

	public virtual void UpdateScene()
	{
	}

	public virtual void DestroyScene()
	{
	}

	public virtual void OnApplicationPause(bool pause)
	{
	}

	public virtual void OnApplicationQuit()
	{
	}

	public virtual void LaunchNextScene(GLEnum.SceneType nextSceneType, bool isReload = false)
	{
		if (GL.Inst.SceneMgr.CurrSceneType != nextSceneType || isReload)
			GL.Inst.SceneMgr.LaunchScene(nextSceneType, 0f, isReload);
	}
}
