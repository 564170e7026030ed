/*
 * Builds the territory scene from a prefab, hooks the main UI buttons and a runtime TerritoryUI
 * component to this scene, and turns building actions into server requests. LoadScene runs first:
 * it instantiates the root, finds the camera, background and UI children, sets the button handler
 * and adds TerritoryUI. LateLoadScene then relies on m_MainUIMgr, which LoadScene sets. The
 * building list and the info popups feed the same construction methods. Each of those shows the
 * loading popup, sends an HttpNetMgr request, and in the callback maps a result code either to
 * closing the popup it came from or to an alert.
 */
using System;
using UnityEngine;

/// <summary>
/// Scene for the player's own territory: its lands and buildings, the main UI, and the building
/// actions (construct, upgrade, finish at once, cancel, shorten, demolish) asked for by the lands,
/// the building popups and the main UI.
/// </summary>
public class TerritoryScene : TerrShriScene
{
	/// <summary>
	/// Folder prefix under Resources; the root prefab is loaded as SCENE_RES_PATH +
	/// "TerritoryRoot".
	/// </summary>
	const string SCENE_RES_PATH = "Prefabs/TerritoryScene/";

	/// <summary>
	/// Fills the inherited kingdom and world fields from this territory's data just before the base
	/// handler runs, so the base navigation acts on this territory.
	/// </summary>
	private class MainButtonEventHandler : MainButtonHndrAdapter
	{
		/// <summary>
		/// Read at click time, so each click uses the scene's current m_TerritoryData.
		/// </summary>
		protected TerritoryScene m_TerritoryScene;

		public MainButtonEventHandler(TerritoryScene territoryScene)
		{
			m_TerritoryScene = territoryScene;
		}

		public override void OnBtnKingdomClick()
		{
			// Must come before the base call, which is what acts on m_KingdomID.
			m_KingdomID = m_TerritoryScene.m_TerritoryData.KingdomID;
			base.OnBtnKingdomClick();
		}

		public override void OnBtnWorldClick()
		{
			// Both the world id and the kingdom address are set before the base call runs.
			m_WorldID = m_TerritoryScene.m_TerritoryData.WorldID;
			m_KingdomAddress = m_TerritoryScene.m_TerritoryData.KingdomAddress;
			base.OnBtnWorldClick();
		}

		/// <summary>
		/// Opens the building list with no land chosen; the building picked there is then placed
		/// by tapping a land.
		/// </summary>
		public override void OnBtnBuildingClick()
		{
			base.OnBtnBuildingClick();
			// The base handler runs first, then the list opens with no land chosen.
			m_TerritoryScene.ShowBuildingPopup();
		}
	}

	//--Remove Scene Objects on Destroy
	GameObject m_TerritoryRootObj;
	/// <summary>
	/// These children are found under m_TerritoryRootObj in FindGameObjects, so destroying the root
	/// in DestroyScene takes them with it.
	/// </summary>
	GameObject m_TerritoryCamObj;
	GameObject m_TerritoryBGObj;
	GameObject m_TerritoryUIObj;

	/// <summary>
	/// Also copied into the base fields m_Camera and m_BGTexture.
	/// </summary>
	Camera m_TerritoryCam;
	UITexture m_TerritoryBGTexture;

	/// <summary>
	/// Added at runtime in InitScripts; its SelectedBuilding carries a building picked without a
	/// land until a land is tapped.
	/// </summary>
	TerritoryUI m_TerritoryUI;

	//--Scene Part
	public override void LoadScene()
	{
		// The order matters: FindGameObjects sets m_TerritoryCam and m_TerritoryUIObj, and the
		// camera adjustment and InitScripts both need them.
		base.LoadScene();

		FindGameObjects();
		LoadMainUI();

		// Needs m_TerritoryCam, so it must run after FindGameObjects.
		GL.Inst.AdjustCameraPixelRect(m_TerritoryCam);

		InitScripts();
	}

	public override void LateLoadScene()
	{
		// m_MainUIMgr is set by LoadMainUI during LoadScene, so this method only works after
		// LoadScene.
		m_MainUIMgr.SetSceneType(GLEnum.SceneType.TerritoryScene);
		m_MainUIMgr.CurrTerritoryData = m_TerritoryData;

		// The bars are attached to the territory UI object found in FindGameObjects.
		LoadBars(m_TerritoryUIObj);

		GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.Loop, GLEnum.TerritorySceneSound.BGM_TerritoryScene);

		// The loading popup is hidden last, after the UI, the bars and the music are set up.
		GL.Inst.HideLoadingPopup();
	}

	public override void DestroyScene()
	{
		// Destroying the root also removes the camera, background, UI objects and the TerritoryUI
		// component that was added to its child.
		UnityEngine.Object.Destroy(m_TerritoryRootObj);

		base.DestroyScene();
	}

	private void FindGameObjects()
	{
		// The child lookups below use paths relative to this instance. If a child is missing,
		// Transform.Find returns null and the .gameObject access throws.
		m_TerritoryRootObj = UnityEngine.Object.Instantiate(Resources.Load(SCENE_RES_PATH + "TerritoryRoot")) as GameObject;

		m_TerritoryCamObj = m_TerritoryRootObj.transform.Find("TerritoryCamera").gameObject;
		m_TerritoryBGObj = m_TerritoryRootObj.transform.Find("TerritoryBGPanel/TerritoryBG").gameObject;
		m_TerritoryUIObj = m_TerritoryRootObj.transform.Find("TerritoryPanel/TerritoryUI").gameObject;

		m_TerritoryBGTexture = m_TerritoryBGObj.GetComponent<UITexture>();
		// The background texture is loaded by name into the UITexture on the background object.
		m_TerritoryBGTexture.mainTexture = GL.Inst.LoadResMgrInGameBGTexture("Territory_BG");

		m_TerritoryCam = m_TerritoryCamObj.GetComponent<Camera>();

		// The base scene reads these for CameraMaxZoom.
		m_Camera = m_TerritoryCam;
		m_BGTexture = m_TerritoryBGTexture;
	}

	private void LoadMainUI()
	{
		// The main UI manager is a shared instance, so the button handler is replaced on each load
		// to point the buttons at this scene.
		m_MainUIMgr = MainUIManager.Inst;
		m_MainUIMgr.MainBtnUI.ButtonEventHandler = new MainButtonEventHandler(this);
	}

	private void InitScripts()
	{
		// Set before TerritoryUI's Start, which hands them to every land.
		m_TerritoryUI = m_TerritoryUIObj.AddComponent<TerritoryUI>();
		// Both fields are assigned right after AddComponent, before Unity calls the component's
		// Start.
		m_TerritoryUI.m_TerritoryScene = this;
		m_TerritoryUI.m_TerritoryData = m_TerritoryData;
	}

	#region Building Popups
	/// <summary>
	/// The building list with no land chosen (main UI building button).
	/// </summary>
	public void ShowBuildingPopup()
	{
		// No land object and a land type of None mark the list as opened without a land; it starts
		// on the Grassland tab. Its callbacks are the public BuildingPopup* methods below.
		BuildingPopup popup = GL.Inst.PopupMgr.ShowPopup<BuildingPopup>();

		popup.SelectedLandObject = null;
		popup.SelectedLandType = GLEnum.TerritoryLandType.None;
		popup.ActiveTab = GLEnum.TerritoryLandType.Grassland;
		popup.BuildBtnClickCallBack = BuildingPopupBuildCallBack;
		popup.ImmediateBtnClickCallBack = BuildingPopupImmediateCallBack;
		popup.CancelBtnClickCallBack = BuildingPopupCancelCallBack;
		popup.ReduceBtnClickCallBack = BuildingPopupReduceCallBack;
	}

	/// <summary>
	/// Opens the info popup of the building of that type. Upgrade opens its State tab, Detail the
	/// building's own tab; subTabIndex picks a page inside it where the popup has pages.
	/// </summary>
	public void ShowBuildingInfoPopup(GLEnum.BuildingType buildingType, GLEnum.BuildingInfoTabType tabType, int subTabIndex = 0)
	{
		// The land is looked up by building type. If no land has a building of this type, the
		// method returns and no popup opens.
		TerritoryData.LandData landData = m_TerritoryData.GetLandData(buildingType);
		if (landData == null)
		{
			return;
		}

		// Detail selects each popup's own working tab, and any other tabType selects State. For
		// example, Temple with Detail opens Employ, while Temple with Upgrade opens State.
		bool isDetail = (tabType == GLEnum.BuildingInfoTabType.Detail);

		switch (buildingType)
		{
			case GLEnum.BuildingType.BarracksPrimary:
			case GLEnum.BuildingType.BarracksSecondary:
				{
					BarracksInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<BarracksInfoPopup>();
					popup.SelectedLandData = landData;
					popup.ActiveTab = isDetail ? GLEnum.BarracksInfoType.Drill : GLEnum.BarracksInfoType.State;
					popup.BuildBtnClickCallBack = InfoPopupBuildCallBack;
					popup.ImmediateBtnClickCallBack = InfoPopupImmediateCallBack;
					popup.CancelBtnClickCallBack = InfoPopupCancelCallBack;
					popup.ReduceBtnClickCallBack = InfoPopupReduceCallBack;
					popup.DestroyBtnClickCallBack = InfoPopupDestroyCallBack;
				}
				break;

			case GLEnum.BuildingType.Temple:
				{
					TempleInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<TempleInfoPopup>();
					popup.SelectedLandData = landData;
					popup.ActiveTab = isDetail ? GLEnum.TempleInfoType.Employ : GLEnum.TempleInfoType.State;
					popup.BuildBtnClickCallBack = InfoPopupBuildCallBack;
					popup.ImmediateBtnClickCallBack = InfoPopupImmediateCallBack;
					popup.CancelBtnClickCallBack = InfoPopupCancelCallBack;
					popup.ReduceBtnClickCallBack = InfoPopupReduceCallBack;
					popup.DestroyBtnClickCallBack = InfoPopupDestroyCallBack;
				}
				break;

			case GLEnum.BuildingType.Market:
				{
					MarketInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<MarketInfoPopup>();
					popup.SelectedLandData = landData;
					popup.ActiveTab = isDetail ? GLEnum.MarketInfoType.BuyResource : GLEnum.MarketInfoType.State;
					popup.BuildBtnClickCallBack = InfoPopupBuildCallBack;
					popup.ImmediateBtnClickCallBack = InfoPopupImmediateCallBack;
					popup.CancelBtnClickCallBack = InfoPopupCancelCallBack;
					popup.ReduceBtnClickCallBack = InfoPopupReduceCallBack;
					popup.DestroyBtnClickCallBack = InfoPopupDestroyCallBack;
				}
				break;

			case GLEnum.BuildingType.Laboratory:
				{
					LaboratoryInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<LaboratoryInfoPopup>();
					popup.SelectedLandData = landData;
					popup.ActiveTab = isDetail ? GLEnum.LaboratoryInfoType.BasicTech : GLEnum.LaboratoryInfoType.State;
					popup.BuildBtnClickCallBack = InfoPopupBuildCallBack;
					popup.ImmediateBtnClickCallBack = InfoPopupImmediateCallBack;
					popup.CancelBtnClickCallBack = InfoPopupCancelCallBack;
					popup.ReduceBtnClickCallBack = InfoPopupReduceCallBack;
					popup.DestroyBtnClickCallBack = InfoPopupDestroyCallBack;
				}
				break;

			case GLEnum.BuildingType.TrainingHero:
				{
					TrainingHeroInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<TrainingHeroInfoPopup>();
					popup.SelectedLandData = landData;
					// Only the hero training popup takes subTabIndex; the other building types
					// ignore it.
					popup.m_SubTabIndex = subTabIndex;
					popup.ActiveTab = isDetail ? GLEnum.TrainingHeroInfoType.Training : GLEnum.TrainingHeroInfoType.State;
					popup.BuildBtnClickCallBack = InfoPopupBuildCallBack;
					popup.ImmediateBtnClickCallBack = InfoPopupImmediateCallBack;
					popup.CancelBtnClickCallBack = InfoPopupCancelCallBack;
					popup.ReduceBtnClickCallBack = InfoPopupReduceCallBack;
					popup.DestroyBtnClickCallBack = InfoPopupDestroyCallBack;
				}
				break;

			case GLEnum.BuildingType.Castle:
				{
					CastleInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<CastleInfoPopup>();
					popup.SelectedLandData = landData;
					popup.ActiveTab = isDetail ? GLEnum.CastleInfoType.BuildingHero : GLEnum.CastleInfoType.State;
					popup.BuildBtnClickCallBack = InfoPopupBuildCallBack;
					popup.ImmediateBtnClickCallBack = InfoPopupImmediateCallBack;
					popup.CancelBtnClickCallBack = InfoPopupCancelCallBack;
					popup.ReduceBtnClickCallBack = InfoPopupReduceCallBack;
					popup.DestroyBtnClickCallBack = InfoPopupDestroyCallBack;
				}
				break;

			case GLEnum.BuildingType.Warehouse:
				{
					WarehouseInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<WarehouseInfoPopup>();
					popup.SelectedLandData = landData;
					popup.ActiveTab = isDetail ? GLEnum.WarehouseInfoType.Resource : GLEnum.WarehouseInfoType.State;
					popup.BuildBtnClickCallBack = InfoPopupBuildCallBack;
					popup.ImmediateBtnClickCallBack = InfoPopupImmediateCallBack;
					popup.CancelBtnClickCallBack = InfoPopupCancelCallBack;
					popup.ReduceBtnClickCallBack = InfoPopupReduceCallBack;
					popup.DestroyBtnClickCallBack = InfoPopupDestroyCallBack;
				}
				break;

			case GLEnum.BuildingType.TradingPost:
				{
					TradePostInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<TradePostInfoPopup>();
					popup.SelectedLandData = landData;
					popup.ActiveTab = isDetail ? GLEnum.TradePostInfoType.TradeManage : GLEnum.TradePostInfoType.State;
					popup.BuildBtnClickCallBack = InfoPopupBuildCallBack;
					popup.ImmediateBtnClickCallBack = InfoPopupImmediateCallBack;
					popup.CancelBtnClickCallBack = InfoPopupCancelCallBack;
					popup.ReduceBtnClickCallBack = InfoPopupReduceCallBack;
					popup.DestroyBtnClickCallBack = InfoPopupDestroyCallBack;
				}
				break;

			// Farm, mine and logging area have only the common state page.
			default:
				{
					// This popup has no tab, so both tabType and subTabIndex are ignored.
					BuildingInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<BuildingInfoPopup>();
					popup.SelectedLandData = landData;
					popup.BuildBtnClickCallBack = InfoPopupBuildCallBack;
					popup.ImmediateBtnClickCallBack = InfoPopupImmediateCallBack;
					popup.CancelBtnClickCallBack = InfoPopupCancelCallBack;
					popup.ReduceBtnClickCallBack = InfoPopupReduceCallBack;
					popup.DestroyBtnClickCallBack = InfoPopupDestroyCallBack;
				}
				break;
		}
	}

	/// <summary>
	/// The market's buy page (resource info popup's resource button); without a market nothing
	/// opens.
	/// </summary>
	public void ShowMarketInfoPopup()
	{
		ShowBuildingInfoPopup(GLEnum.BuildingType.Market, GLEnum.BuildingInfoTabType.Detail);
	}
	#endregion

	#region Building Popup CallBacks
	/// <summary>
	/// Build button of the building list: with a land chosen the building goes up there at once;
	/// without one every free land of its kind shows a preview and the next land tap builds it.
	/// </summary>
	public void BuildingPopupBuildCallBack(GameObject landObj, BuildingData buildingData, PopupBase popup)
	{
		if (landObj != null)
		{
			TerritoryLandUI landUI = landObj.GetComponent<TerritoryLandUI>();
			// The land's data supplies the land index for the request. The popup is passed along
			// so it closes only after the server accepts.
			StartConstruction(landUI.m_LandData, buildingData, popup);
		}
		else
		{
			popup.ClosePopup();
			// No request is sent here. The popup closes and the chosen building waits on
			// TerritoryUI until a land is tapped.
			m_TerritoryUI.SelectedBuilding = buildingData;
		}
	}

	public void BuildingPopupImmediateCallBack(BuildingData buildingData)
	{
		// The building list only knows the building, so the land is found by building type. If no
		// land has that building yet, the lookup gives null and the construction method returns
		// without a request.
		ImmediateConstruction(m_TerritoryData.GetLandData(buildingData.BuildingType));
	}

	public void BuildingPopupCancelCallBack(BuildingData buildingData, PopupBase popup)
	{
		// Same lookup by building type; a null land makes CancelConstruction return without
		// sending anything.
		CancelConstruction(m_TerritoryData.GetLandData(buildingData.BuildingType), popup);
	}

	public void BuildingPopupReduceCallBack(BuildingData buildingData)
	{
		ReduceConstruction(m_TerritoryData.GetLandData(buildingData.BuildingType));
	}

	private void InfoPopupBuildCallBack(TerritoryData.LandData landData, PopupBase popup)
	{
		// The info popup builds the land's current building again, so its Build button works as an
		// upgrade of that same type.
		StartConstruction(landData, landData.Building, popup);
	}

	private void InfoPopupImmediateCallBack(TerritoryData.LandData landData)
	{
		ImmediateConstruction(landData);
	}

	private void InfoPopupCancelCallBack(TerritoryData.LandData landData, PopupBase popup)
	{
		CancelConstruction(landData, popup);
	}

	private void InfoPopupReduceCallBack(TerritoryData.LandData landData)
	{
		ReduceConstruction(landData);
	}

	/// <summary>
	/// Demolition is asked once more before it is sent.
	/// </summary>
	private void InfoPopupDestroyCallBack(TerritoryData.LandData landData, PopupBase popup)
	{
		// The popup is captured in the callback, so it closes only if the player confirms and the
		// server then reports success. Choosing cancel sends nothing.
		GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.DestroyBuildingTitle, GLEnum.MessageStringType.DestroyBuildingMessage, (bool isOK) =>
		{
			if (isOK)
			{
				DestroyConstruction(landData, popup);
			}
		});
	}
	#endregion

	#region Construction
	/// <summary>
	/// Builds (or upgrades) the building on the land; the popup it came from, if any, closes once
	/// the server accepts.
	/// </summary>
	public void StartConstruction(TerritoryData.LandData landData, BuildingData buildingData, PopupBase popup)
	{
		// Checked before the loading popup is shown, so an early return leaves no loader on
		// screen.
		if (landData == null || buildingData == null)
		{
			return;
		}

		// The loader is hidden inside the callback, and only after the common check passes. When
		// the check fails, the callback returns before the result code is read or the popup is
		// touched.
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.StartConstruction(landData.LandIndex, buildingData.BuildingType, (CommonCBData cbData) =>
		{
			if (GL.Inst.CheckNTCommonCBData(cbData) == false)
			{
				return;
			}
			GL.Inst.HideLoadingPopup();

			// Code 0 closes the popup. Codes 1 to 3 show an alert and leave the popup open: for
			// example, code 3 reports the construction line is full. Any other code gets the
			// generic alert.
			StartConstructionCBData constCBData = cbData as StartConstructionCBData;
			switch (constCBData.ConstResCode)
			{
				case 0:
					ClosePopup(popup);
					break;
				case 1:
					GL.Inst.ShowLackResourceConfirmPopup();
					break;
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LackConditionsTitle, GLEnum.MessageStringType.LackConditionsMessage);
					break;
				case 3:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ExceedConstructionLineTitle, GLEnum.MessageStringType.ExceedConstructionLineMessage);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		});
	}

	private void ImmediateConstruction(TerritoryData.LandData landData)
	{
		if (landData == null)
		{
			return;
		}

		GL.Inst.ShowLoadingPopup();
		// The land's build start time and required time are sent with the land index, describing
		// the build as the client holds it.
		GL.Inst.HttpNetMgr.ImmediateConstruction(landData.LandIndex, landData.BuildStartTime, landData.BuildReqTime, (CommonCBData cbData) =>
		{
			if (GL.Inst.CheckNTCommonCBData(cbData) == false)
			{
				return;
			}
			GL.Inst.HideLoadingPopup();

			ImmediateConstructionCBData constCBData = cbData as ImmediateConstructionCBData;
			switch (constCBData.ConstResCode)
			{
				case 0:
					// Success closes nothing, since this action has no popup parameter; the popup
					// that asked stays open.
					break;
				case 1:
					GL.Inst.ShowLackDiamondConfirmPopup();
					break;
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		});
	}

	private void CancelConstruction(TerritoryData.LandData landData, PopupBase popup)
	{
		if (landData == null)
		{
			return;
		}

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.CancelConstruction(landData.LandIndex, landData.BuildStartTime, landData.BuildReqTime, (CommonCBData cbData) =>
		{
			if (GL.Inst.CheckNTCommonCBData(cbData) == false)
			{
				return;
			}
			GL.Inst.HideLoadingPopup();

			CancelConstructionCBData cancelCBData = cbData as CancelConstructionCBData;
			// Cancel results go through ShowTargetResult, which closes the given popup on code 0.
			ShowTargetResult(cancelCBData.CancelResCode, popup);
		});
	}

	private void ReduceConstruction(TerritoryData.LandData landData)
	{
		if (landData == null)
		{
			return;
		}

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.ReduceConstruction(landData.LandIndex, landData.BuildStartTime, landData.BuildReqTime, (CommonCBData cbData) =>
		{
			if (GL.Inst.CheckNTCommonCBData(cbData) == false)
			{
				return;
			}
			GL.Inst.HideLoadingPopup();

			ReduceConstructionCBData reduceCBData = cbData as ReduceConstructionCBData;
			// Null is passed, so a successful reduce closes no popup; ClosePopup skips null.
			ShowTargetResult(reduceCBData.ReduceResCode, null);
		});
	}

	private void DestroyConstruction(TerritoryData.LandData landData, PopupBase popup)
	{
		// The building is needed as well, because the request sends its building type.
		if (landData == null || landData.Building == null)
		{
			return;
		}

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.DestroyConstruction(landData.LandIndex, landData.Building.BuildingType, (CommonCBData cbData) =>
		{
			if (GL.Inst.CheckNTCommonCBData(cbData) == false)
			{
				return;
			}
			GL.Inst.HideLoadingPopup();

			DestroyConstructionCBData destroyCBData = cbData as DestroyConstructionCBData;
			// Destroy results are read from ConstResCode and handled like cancel and reduce.
			ShowTargetResult(destroyCBData.ConstResCode, popup);
		});
	}

	/// <summary>
	/// 0 succeeds (and closes the popup given); 1 means the building is no longer in the state
	/// the request was made for.
	/// </summary>
	private void ShowTargetResult(int resCode, PopupBase popup)
	{
		// Shared by cancel, reduce and destroy. Start and immediate construction use their own
		// code tables instead.
		switch (resCode)
		{
			case 0:
				ClosePopup(popup);
				break;
			case 1:
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
				break;
			default:
				GL.Inst.ShowNoResCodeAlertPopup();
				break;
		}
	}

	private void ClosePopup(PopupBase popup)
	{
		// The popup may be gone by the time the reply arrives, so it is closed only while the
		// popup manager still holds it; null is skipped.
		if (popup != null && GL.Inst.PopupMgr.IsExistPopup(popup))
		{
			popup.ClosePopup();
		}
	}
	#endregion
}
