using UnityEngine;

/// <summary>
/// Scene that replays a battle on the field view. Loads the battle field root and hands BattleFieldUI
/// this scene and its camera; leaving goes through FadableScene.LaunchNextScene.
/// </summary>
public class BattleFieldScene : FadableScene
{
	private const string SCENE_RES_PATH = "Prefabs/BattleFieldScene/";

	private GameObject m_BattleFieldRootObj;
	private GameObject m_BattleFieldCamObj;
	private GameObject m_BattleFieldUIObj;

	private Camera m_BattleFieldCam;
	private BattleFieldUI m_BattleFieldUI;

	public override void LoadScene()
	{
		base.LoadScene();

		FindGameObjects();

		GL.Inst.AdjustCameraPixelRect(m_BattleFieldCam);

		InitScripts();
	}

	public override void LateLoadScene()
	{
		GL.Inst.HideLoadingPopup();
		DoFadeIn();
	}

	public override void DestroyScene()
	{
		Destroy(m_BattleFieldRootObj);

		base.DestroyScene();
	}

	private void FindGameObjects()
	{
		m_BattleFieldRootObj = Instantiate(Resources.Load(SCENE_RES_PATH + "BattleFieldRoot")) as GameObject;
		m_BattleFieldCamObj = m_BattleFieldRootObj.transform.Find("BattleFieldCamera").gameObject;
		m_BattleFieldUIObj = m_BattleFieldRootObj.transform.Find("BattleFieldPanel/BattleFieldUI").gameObject;

		m_BattleFieldCam = m_BattleFieldCamObj.GetComponent<Camera>();
	}

	private void InitScripts()
	{
		m_BattleFieldUI = m_BattleFieldUIObj.AddComponent<BattleFieldUI>();
		m_BattleFieldUI.m_BattleScene = this;
		m_BattleFieldUI.m_BattleCamera = m_BattleFieldCam;
	}
}
