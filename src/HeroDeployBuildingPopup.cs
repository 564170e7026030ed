using System;

/// <summary>
/// Hero picker that deploys the chosen hero to the land of m_BuildingData (the caller sets it right
/// after ShowPopup); the list and the choice are HeroSelectPopup's.
/// </summary>
public class HeroDeployBuildingPopup : HeroSelectPopup
{
	public BuildingData m_BuildingData;

	public HeroDeployBuildingPopup() : base()
	{
		SelectHeroCallBack = DeployHero;
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.HeroDeployBuildingPopup);
		m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.HeroDeployBuildingPopup, 0);
	}

	/// <summary>
	/// The land is looked up from the current territory by the building type, as the release does.
	/// </summary>
	private void DeployHero(TerritoryHeroData heroData)
	{
		if (m_BuildingData == null)
			return;

		TerritoryData.LandData landData = DM.Inst.UserInfoData.CurrTerritoryData.GetLandData(m_BuildingData.BuildingType);
		if (landData == null)
			return;

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.HeroBuildingDeploy(landData.LandIndex, heroData.HiredID, new Action<CommonCBData>(HeroBuildingDeployCallBack));
	}

	private static void HeroBuildingDeployCallBack(CommonCBData cbData)
	{
		if (!GL.Inst.CheckNTCommonCBData(cbData))
			return;
		GL.Inst.HideLoadingPopup();

		switch ((cbData as HeroBuildingDeployCBData).DeployResCode)
		{
		case 0:
			break;
		case 1:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
			break;
		case 2:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.HeroCorpsErrorInvalidHero);
			break;
		case 3:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.CantLordOrDeployedHeroMessage);
			break;
		case 4:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.CorpsHeroUnableMessage);
			break;
		default:
			GL.Inst.ShowNoResCodeAlertPopup();
			break;
		}
	}
}
