/*
 * Shows the user's VIP tier in a fixed 720 by 480 popup. FindGameObjects instantiates the prefab
 * under the game UI root and looks up the icon and four labels before calling base. InitScripts
 * reads the user's VIP point, looks up the matching tier and fills every label before
 * base.InitScripts runs. SetCommonFrameUIData sets only the title.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// Shows the user's VIP tier (the highest tier whose point the user's VIP point reaches): its
/// icon, level, the user's points, its description and its bonus effects.
/// </summary>
public class VIPInfoPopup : MiniFramePopupBase
{
	private const float POPUP_WIDTH = 720.0f;
	private const float POPUP_HEIGHT = 480.0f;

	private GameObject m_ContentsUIObj;

	private UISprite m_IconSprite;
	private UILabel m_LevelLabel;
	private UILabel m_PointLabel;
	private UILabel m_DescLabel;
	private UILabel m_EffectLabel;

	protected override void InitVariables()
	{
		// Base runs first, so the size assigned below replaces any value it sets.
		base.InitVariables();

		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;
	}

	protected override void FindGameObjects()
	{
		// The root and panel are assigned here, before base.FindGameObjects runs.
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/VIPInfoPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		Transform infoUI = m_ContentsUIObj.transform.Find("InfoUI");
		m_IconSprite = infoUI.Find("VIPIconSprite").GetComponent<UISprite>();
		m_LevelLabel = infoUI.Find("LabelOffset/LevelLabel").GetComponent<UILabel>();
		m_PointLabel = infoUI.Find("LabelOffset/PointLabel").GetComponent<UILabel>();
		m_DescLabel = infoUI.Find("LabelOffset/DescLabel").GetComponent<UILabel>();
		m_EffectLabel = infoUI.Find("LabelOffset/EffectLabel").GetComponent<UILabel>();

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		int vipPoint = DM.Inst.UserInfoData.VIPPoint;
		VIPInfoData vipInfoData = DM.Inst.GetVIPInfoDataByPoint(vipPoint);

		// The point line is shown whether or not a tier is found.
		m_PointLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.VIPPoint) + " " + vipPoint.ToString();
		// With no tier reached, the level reads 0, the icon is hidden and both texts are cleared.
		if (vipInfoData == null)
		{
			m_LevelLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.VIP_Title) + " 0";
			m_IconSprite.gameObject.SetActive(false);
			m_DescLabel.text = string.Empty;
			m_EffectLabel.text = string.Empty;
		}
		else
		{
			m_LevelLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.VIP_Title) + " " + vipInfoData.VIPLevel.ToString();
			m_IconSprite.spriteName = vipInfoData.IconSprite;
			m_DescLabel.text = vipInfoData.Description;

			// One line per bonus effect: its name and value.
			StringBuilder effectText = new StringBuilder();
			foreach (VIPInfoData.EffectData effectData in vipInfoData.GetEffectDataList())
			{
				effectText.AppendLine(effectData.EffectName + " " + effectData.EffectValue.ToString());
			}
			// AppendLine leaves a newline after the last effect, and TrimEnd removes it; "A 5\nB
			// 10\n" becomes "A 5\nB 10". An empty effect list gives an empty label.
			m_EffectLabel.text = effectText.ToString().TrimEnd();
		}

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.VIPInfoPopup);
	}
}
