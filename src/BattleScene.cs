
/*
 * Runs the battle scene's lifecycle on top of FadableScene. Loading builds the BattleRoot prefab,
 * fits its camera and attaches a BattleUI wired back to this scene; LateLoadScene hides the
 * loading popup and fades in, and DestroyScene removes the root. Leaving for territory, shrine or
 * kingdom first requests fresh data from the server, and the scene only changes from the reply
 * callback.
 */
using UnityEngine;

public class BattleScene : FadableScene
{
	//*** constants
	private const string SCENE_RES_PATH = "Prefabs/BattleScene/";

	//*** private var
	private GameObject m_BattleRootObj;
	private GameObject m_BattleCamObj;
	private GameObject m_BattleUIObj;

	private Camera m_BattleCam;
	private BattleUI m_BattleUI;
	

	//______________________________________________________________________
	// public function
	//______________________________________________________________________
	public override void LoadScene()
	{
		base.LoadScene();

		// Must run before the camera adjustment and InitScripts, which use the camera and UI
		// objects found in the newly instantiated root.
		FindGameObjects();

		// adjust camera rect>>>>
		GL.Inst.AdjustCameraPixelRect(m_BattleCam);

		InitScripts();
	}

	// imgLoad 다 된 처리는 이곳에서....
	public override void LateLoadScene()
	{
		GL.Inst.HideLoadingPopup();
		DoFadeIn();
	}

	//______________________________________________________________________
	public override void DestroyScene()
	{
		// The instantiated root is destroyed before the base cleanup runs.
		Destroy(m_BattleRootObj);

		base.DestroyScene();
	}

	//______________________________________________________________________
	public override void UpdateScene()
	{
		base.UpdateScene();
	}

	//______________________________________________________________________
	public override void OnApplicationQuit()
	{
	}

	//______________________________________________________________________
	public override void LaunchNextScene(GLEnum.SceneType nextSceneType, bool isReload)
	{
		switch ( nextSceneType )
		{
			// Both territory and shrine targets request territory info; on success the callback
			// launches TerritoryScene.
			case GLEnum.SceneType.TerritoryScene:
			case GLEnum.SceneType.ShrineScene:
				GL.Inst.HttpNetMgr.TerritoryInfo(TerritoryInfoCallBack);
				break;

			case GLEnum.SceneType.KingdomScene:
				// Requests the user's current kingdom; the scene changes only if the reply passes
				// the common check.
				GL.Inst.HttpNetMgr.KingdomInfo(DM.Inst.UserInfoData.CurrKingdomID, KingdomInfoCallBack);
				break;

			case GLEnum.SceneType.WorldScene:
				base.LaunchNextScene(nextSceneType, isReload);
				break;

			default:
				base.LaunchNextScene(nextSceneType, isReload);
				break;
		}
	}

	//*****************************************************************
	//___________________________ internal _________________________
	//*****************************************************************

	//______________________________________________________________________	
	void FindGameObjects()
	{
		// Loads BattleRoot from Resources under Prefabs/BattleScene/ and keeps it as the root that
		// DestroyScene removes.
		m_BattleRootObj = Instantiate(Resources.Load(SCENE_RES_PATH + "BattleRoot")) as GameObject;
		m_BattleCamObj = m_BattleRootObj.transform.Find("BattleCamera").gameObject;
		m_BattleUIObj = m_BattleRootObj.transform.Find("BattlePanel/BattleUI").gameObject;

		// find script>>>>
		m_BattleCam = m_BattleCamObj.GetComponent<Camera>();
	}

	void InitScripts()
	{
		// BattleUI is added at runtime and given the scene and camera right after.
		m_BattleUI = m_BattleUIObj.AddComponent<BattleUI>();
		m_BattleUI.m_BattleScene = this;
		m_BattleUI.m_BattleCamera = m_BattleCam;
	}

	//_________________________________ Noti __________________________________
	// territory 관련 공통 noti 처리
	void TerritoryInfoCallBack(CommonCBData cbData)
	{
		// A failed check leaves the battle scene in place. While the user's KingdomType is still
		// None, one more request runs first and its callback makes the switch.
		if ( GL.Inst.CheckNTCommonCBData(cbData) ) // OK
		{
			if ( DM.Inst.UserInfoData.KingdomType == GLEnum.KingdomType.None )
				GL.Inst.HttpNetMgr.CheckTerrKingdomType(CheckTerrKingdomTypeCallBack);
			else
				base.LaunchNextScene(GLEnum.SceneType.TerritoryScene, false);
		}
	}

	//_________________________________ Noti __________________________________
	// territory 관련 공통 noti 처리
	void CheckTerrKingdomTypeCallBack(CommonCBData cbData)
	{
		if ( GL.Inst.CheckNTCommonCBData(cbData) ) // OK
		{
			base.LaunchNextScene(GLEnum.SceneType.TerritoryScene, false);
		}
	}

	//_________________________________ Noti __________________________________
	// kingdom 관련 공통 noti 처리
	void KingdomInfoCallBack(CommonCBData cbData)
	{
		if ( GL.Inst.CheckNTCommonCBData(cbData) ) // OK
		{
			base.LaunchNextScene(GLEnum.SceneType.KingdomScene, false);
		}
	}
}
