/*
 * Makes the inherited hero picker hire a lord: the constructor routes the chosen hero to
 * HireLordHero, which shows the loading popup and sends the hero's hired ID. The static callback
 * checks the common reply, hides the loading popup and maps HireLordResCode to an alert, with 0
 * silent, 1 to 3 as specific messages and anything else as the generic one.
 */
using System;

/// <summary>
/// Hero picker that makes the chosen hero the territory's lord (HireLordHero); the list and the
/// choice are HeroSelectPopup's.
/// </summary>
public class LordSelectPopup : HeroSelectPopup
{
	public LordSelectPopup() : base()
	{
		SelectHeroCallBack = HireLordHero;
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.LordSelectPopup);
		m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.LordSelectPopup, 0);
	}

	private void HireLordHero(TerritoryHeroData heroData)
	{
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.HireLordHero(heroData.HiredID, new Action<CommonCBData>(HireLordHeroCallBack));
	}

	private static void HireLordHeroCallBack(CommonCBData cbData)
	{
		// On a failed common check the method returns before HideLoadingPopup.
		if (!GL.Inst.CheckNTCommonCBData(cbData))
			return;
		GL.Inst.HideLoadingPopup();

		// The cast assumes a passing reply is a HireLordHeroCBData.
		switch ((cbData as HireLordHeroCBData).HireLordResCode)
		{
		case 0:
			break;
		case 1:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HiringLordWaitingTitle, GLEnum.MessageStringType.HiringLordWaitingMessage);
			break;
		case 2:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.AlreadyHiredHeroTitle, GLEnum.MessageStringType.CantLordOrDeployedHeroMessage);
			break;
		case 3:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.InvalidTargetTitle, GLEnum.MessageStringType.InvalidTargetMessage);
			break;
		default:
			GL.Inst.ShowNoResCodeAlertPopup();
			break;
		}
	}
}
