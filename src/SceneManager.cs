using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Owns the current scene: switches scenes after the outgoing scene's fade-out, and drives
/// UpdateScene every frame. Lives on a child of GL's persistent root.
/// </summary>
public class SceneManager : MonoBehaviour
{
	private SceneBase			m_CurrScene;
	private GLEnum.SceneType	m_CurrSceneType	= GLEnum.SceneType.None;
	private GLEnum.SceneType	m_PrevSceneType	= GLEnum.SceneType.None;
	private bool				m_IsLaunching;

	/// <summary>
	/// Called with (previous, current) once a new scene has finished loading.
	/// </summary>
	public Action<GLEnum.SceneType, GLEnum.SceneType> SceceUpdateCallback;

	public SceneBase CurrScene
	{
		get { return m_CurrScene; }
	}

	public GLEnum.SceneType CurrSceneType
	{
		get { return m_CurrSceneType; }
	}

	public GLEnum.SceneType PrevSceneType
	{
		get { return m_PrevSceneType; }
	}

	/// <summary>
	/// Switches to sceneType after delay seconds (the outgoing scene keeps updating meanwhile, so
	/// its fade-out can finish). A request while a switch is pending is ignored.
	/// isReload needs no handling here: the scene is always built anew.
	/// </summary>
	public void LaunchScene(GLEnum.SceneType sceneType, float delay, bool isReload)
	{
		if (m_IsLaunching)
			return;

		m_IsLaunching = true;
		StartCoroutine(DoLaunchScene(sceneType, delay));
	}

	private IEnumerator DoLaunchScene(GLEnum.SceneType sceneType, float delay)
	{
		if (delay > 0f)
			yield return new WaitForSeconds(delay);

		if (m_CurrScene != null)
		{
			m_CurrScene.DestroyScene();
			Destroy(m_CurrScene.gameObject);
			m_CurrScene = null;
		}

		// Leaving LogoScene starts the history anew: the LoginScene reached from the logo sees
		// PrevSceneType None, and LoginScene.LateLoadScene then forgets LastServerID, so a cold
		// start (or a restart through LogoScene) loads the code data and auto-login again.
		m_PrevSceneType = m_CurrSceneType == GLEnum.SceneType.LogoScene ? GLEnum.SceneType.None : m_CurrSceneType;
		m_CurrSceneType = sceneType;

		// The scene constructor reads Prev/CurrSceneType, so both are set before it runs.
		GameObject sceneObj = new GameObject(sceneType.ToString());
		sceneObj.transform.parent = transform;
		m_CurrScene = sceneObj.AddComponent(GetSceneClass(sceneType)) as SceneBase;
		m_IsLaunching = false;

		m_CurrScene.LoadScene();

		// LateLoadScene waits a frame, so the components that LoadScene added have had Start.
		yield return null;
		if (m_CurrScene == null || m_CurrScene.gameObject != sceneObj)
			yield break;
		m_CurrScene.LateLoadScene();

		yield return null;
		if (m_CurrScene == null || m_CurrScene.gameObject != sceneObj)
			yield break;
		m_CurrScene.LateLoadSceneInterval();

		if (SceceUpdateCallback != null)
			SceceUpdateCallback(m_PrevSceneType, m_CurrSceneType);
	}

	/// <summary>
	/// The scene class is found by the SceneType name, so scenes written later need no change here.
	/// </summary>
	private static Type GetSceneClass(GLEnum.SceneType sceneType)
	{
		Type type = typeof(SceneManager).Assembly.GetType(sceneType.ToString());
		if (type == null || typeof(SceneBase).IsAssignableFrom(type) == false)
			throw new InvalidOperationException("SceneManager: no scene class for " + sceneType);
		return type;
	}

	private void Update()
	{
		if (m_CurrScene != null)
			m_CurrScene.UpdateScene();
	}
}
