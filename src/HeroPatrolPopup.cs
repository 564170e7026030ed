/*
 * Reuses HeroSelectPopup's list and changes only the frame texts and what a choice does. Choosing
 * a hero shows the loading popup and sends its single HiredID in a patrol deploy request, and the
 * static callback turns the result code into an alert.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Hero picker that sends the chosen hero out on patrol; the list and the choice are
/// HeroSelectPopup's.
/// </summary>
public class HeroPatrolPopup : HeroSelectPopup
{
	public HeroPatrolPopup() : base()
	{
		SelectHeroCallBack = DeployPatrolHero;
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.HeroPatrolPopup);
		m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.HeroPatrolPopup, 0);
	}

	private void DeployPatrolHero(TerritoryHeroData heroData)
	{
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.HeroPatrolDeploy(true, new List<long> { heroData.HiredID }, new Action<CommonCBData>(HeroPatrolDeployCallBack));
	}

	private static void HeroPatrolDeployCallBack(CommonCBData cbData)
	{
		// When the common check fails, this returns before the loading popup is hidden here.
		if (!GL.Inst.CheckNTCommonCBData(cbData))
			return;
		GL.Inst.HideLoadingPopup();

		switch ((cbData as HeroPatrolDeployCBData).DeployResCode)
		{
		// Code 0 shows no alert. Codes 1 to 4 each show their own message, with 4 filling in the
		// patrol limit from ManageData, and any other code shows the generic alert.
		case 0:
			break;
		case 1:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.HeroCorpsErrorInvalidHero);
			break;
		case 2:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.CantLordOrDeployedHeroMessage);
			break;
		case 3:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.CorpsHeroUnableMessage);
			break;
		case 4:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroPatrolMax, new object[] { DM.Inst.ManageData.PatrolHeroMaxCount }));
			break;
		default:
			GL.Inst.ShowNoResCodeAlertPopup();
			break;
		}
	}
}
