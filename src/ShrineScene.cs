/*
 * LoadScene instantiates the shrine root prefab, hands its camera and background to the base for
 * CameraMaxZoom, puts the shrine's handler on the main buttons and adds ShrineUI. LateLoadScene, a
 * frame later and after ShrineUI's Start, sets the main UI to this scene, loads the bars, starts
 * the music and hides the loading popup. DestroyScene removes the root and with it everything the
 * scene created. ShowBuildingInfoPopup maps a building type to its popup and page.
 */
using UnityEngine;

/// <summary>
/// Scene for a shrine territory (FadableScene picks it instead of TerritoryScene when the current
/// territory is a shrine): its lands and buildings, the main UI, and the shrine building popups.
/// </summary>
public class ShrineScene : TerrShriScene
{
	const string SCENE_RES_PATH = "Prefabs/ShrineScene/";

	/// <summary>
	/// Fills the kingdom and world targets from the shrine's territory data before the base handler
	/// acts on the click.
	/// </summary>
	private class MainButtonEventHandler : MainButtonHndrAdapter
	{
		protected ShrineScene m_ShrineScene;

		public MainButtonEventHandler(ShrineScene shrineScene)
		{
			m_ShrineScene = shrineScene;
		}

		public override void OnBtnKingdomClick()
		{
			// The territory data is read at click time, so the values always come from the scene's
			// current territory.
			m_KingdomID = m_ShrineScene.m_TerritoryData.KingdomID;
			base.OnBtnKingdomClick();
		}

		public override void OnBtnWorldClick()
		{
			m_WorldID = m_ShrineScene.m_TerritoryData.WorldID;
			m_KingdomAddress = m_ShrineScene.m_TerritoryData.KingdomAddress;
			base.OnBtnWorldClick();
		}
	}

	//--Remove Scene Objects on Destroy
	GameObject m_ShrineRootObj;
	GameObject m_ShrineCamObj;
	GameObject m_ShrineBGObj;
	GameObject m_ShrineUIObj;

	Camera m_ShrineCam;
	UITexture m_ShrineBGTexture;

	ShrineUI m_ShrineUI;

	//--Scene Part
	public override void LoadScene()
	{
		base.LoadScene();

		FindGameObjects();
		LoadMainUI();

		// Runs after FindGameObjects, because it needs the shrine camera that FindGameObjects
		// fetches.
		GL.Inst.AdjustCameraPixelRect(m_ShrineCam);

		// ShrineUI is added last, with the scene and territory data it needs already set; its
		// Start runs before LateLoadScene.
		InitScripts();
	}

	public override void LateLoadScene()
	{
		// m_MainUIMgr was set in LoadMainUI during LoadScene.
		m_MainUIMgr.SetSceneType(GLEnum.SceneType.ShrineScene);
		m_MainUIMgr.CurrTerritoryData = m_TerritoryData;

		LoadBars(m_ShrineUIObj);

		GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.Loop, GLEnum.ShrineSceneSound.BGM_TerritoryScene);

		GL.Inst.HideLoadingPopup();
	}

	public override void DestroyScene()
	{
		// The cameras, background and UI are all children of the root, so one Destroy removes them
		// all.
		UnityEngine.Object.Destroy(m_ShrineRootObj);

		base.DestroyScene();
	}

	/// <summary>
	/// Opens the info popup of the shrine building of that type on the page tabIndex (the
	/// shrine's lord page is 1).
	/// </summary>
	public void ShowBuildingInfoPopup(GLEnum.BuildingType buildingType, int tabIndex)
	{
		TerritoryData.LandData landData = m_TerritoryData.GetLandData(buildingType);
		// A building type with no land in this territory opens no popup.
		if (landData == null)
		{
			return;
		}

		switch (buildingType)
		{
			case GLEnum.BuildingType.Shrine:
				{
					ShrineInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<ShrineInfoPopup>();
					popup.SelectedLandData = landData;
					// tabIndex is cast straight into each popup's own tab enum, so one number can
					// name a different page in each popup.
					popup.ActiveTab = (GLEnum.ShrineInfoType)tabIndex;
				}
				break;

			case GLEnum.BuildingType.HellGate:
				{
					HellgateInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<HellgateInfoPopup>();
					popup.SelectedLandData = landData;
					popup.ActiveTab = (GLEnum.HellgateInfoType)tabIndex;
				}
				break;

			case GLEnum.BuildingType.Delphi:
				{
					DelphiInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<DelphiInfoPopup>();
					popup.SelectedLandData = landData;
					popup.ActiveTab = (GLEnum.DelphiInfoType)tabIndex;
				}
				break;

			// All three of these types open the same barracks popup.
			case GLEnum.BuildingType.BarracksPrimary:
			case GLEnum.BuildingType.BarracksSecondary:
			case GLEnum.BuildingType.AngelHoly:
				{
					BarracksInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<BarracksInfoPopup>();
					popup.SelectedLandData = landData;
					popup.ActiveTab = (GLEnum.BarracksInfoType)tabIndex;
				}
				break;

			case GLEnum.BuildingType.TaxOffice:
				{
					TaxOfficeInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<TaxOfficeInfoPopup>();
					popup.SelectedLandData = landData;
					popup.ActiveTab = (GLEnum.TaxOfficeInfoType)tabIndex;
				}
				break;

			default:
				{
					// Other buildings get a generic popup that has no tab to set.
					ShrineBuildingInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<ShrineBuildingInfoPopup>();
					popup.SelectedLandData = landData;
				}
				break;
		}
	}

	private void FindGameObjects()
	{
		m_ShrineRootObj = UnityEngine.Object.Instantiate(Resources.Load(SCENE_RES_PATH + "ShrineRoot")) as GameObject;

		m_ShrineCamObj = m_ShrineRootObj.transform.Find("ShrineCamera").gameObject;
		m_ShrineBGObj = m_ShrineRootObj.transform.Find("ShrineBGPanel/ShrineBG").gameObject;
		m_ShrineUIObj = m_ShrineRootObj.transform.Find("ShrinePanel/ShrineUI").gameObject;

		m_ShrineBGTexture = m_ShrineBGObj.GetComponent<UITexture>();
		m_ShrineBGTexture.mainTexture = GL.Inst.LoadResMgrInGameBGTexture("Shrine_BG");

		m_ShrineCam = m_ShrineCamObj.GetComponent<Camera>();

		// These feed the base CameraMaxZoom: for a 2048x1024 background on a 16:9 screen it gives
		// min(512, 1024 / 1.78 = 576) = 512, and max(512, 360) = 512.
		m_Camera = m_ShrineCam;
		m_BGTexture = m_ShrineBGTexture;
	}

	private void LoadMainUI()
	{
		m_MainUIMgr = MainUIManager.Inst;
		// The main UI singleton's button handler is replaced, so kingdom and world clicks now use
		// this shrine's territory.
		m_MainUIMgr.MainBtnUI.ButtonEventHandler = new MainButtonEventHandler(this);
	}

	private void InitScripts()
	{
		m_ShrineUI = m_ShrineUIObj.AddComponent<ShrineUI>();
		m_ShrineUI.m_ShrineScene = this;
		m_ShrineUI.m_TerritoryData = m_TerritoryData;
	}
}
