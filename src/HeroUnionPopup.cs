/*
 * Creates the hero union popup from a prefab under the game UI root and attaches a
 * HeroUnionPopupContentsUI to its ContentsUI child. InitScripts copies the territory data, the
 * list of heroes to convert into experience, and the target hero into that component, so these
 * fields must be set before InitScripts runs. m_CanClose is shared with the contents component,
 * which clears it while a union request or its animation is in progress. While it is false, both
 * DestroyPopup and the background click return without acting.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 장수 통합 팝업.
/// </summary>
public class HeroUnionPopup : ScalablePopupBase
{
	//
	// Member Variables
	//

	// 영지 데이터.
	public TerritoryData m_TerritoryData = null;

	// 경험치로 전환할 장수 목록.
	public List<TerritoryHeroData> m_ExpHeroUnitDataList = null;

	// 타겟 장수.
	public TerritoryHeroData m_TargetHeroUnitData = null;

	// 컨텐츠 UI.
	private GameObject m_ContentsUIObj = null;
	private HeroUnionPopupContentsUI m_ContentsUI = null;

	/// <summary>
	/// While false, DestroyPopup and OnBGClick return at once. The contents UI sets it false before
	/// sending the request and sets it back to true on completion or error.
	/// </summary>
	public bool m_CanClose = true;


	public override void LoadPopup()
	{
		base.LoadPopup();
	}


	public override void LateLoadPopup()
	{
		base.LateLoadPopup();
	}


	public override void DestroyPopup()
	{
		if (!m_CanClose)
		{
			return;
		}

		base.DestroyPopup();
	}


	/// <summary>
	/// A background click plays the normal button sound and hides the popup, unless closing is
	/// currently blocked.
	/// </summary>
	protected override void OnBGClick()
	{
		if (!m_CanClose)
		{
			return;
		}

		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		HidePopup();
	}


	// 게임 오브젝트를 찾는다.
	protected override void FindGameObjects()
	{
		// The lookups below depend on this prefab's hierarchy. Transform.Find returns null for a
		// missing child, so the following .gameObject access would throw.
		m_PopupRootObj = Object.Instantiate(Resources.Load("Prefabs/Popup/HeroUnionPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
		// The root and panel are assigned here before the base call runs.
		base.FindGameObjects();
	}


	// 스크립트 변수들을 초기화한다.
	protected override void InitScripts()
	{
		// The component is added at runtime, so its Start runs later than this method. That is why
		// the references assigned below are already in place when its Start reads them.
		m_ContentsUI = m_ContentsUIObj.AddComponent <HeroUnionPopupContentsUI>();
		m_ContentsUI.m_HeroUnionPopup = this;
		m_ContentsUI.m_TerritoryData = m_TerritoryData;
		m_ContentsUI.m_ExpHeroUnitDataList = m_ExpHeroUnitDataList;
		m_ContentsUI.m_TargetHeroUnitData = m_TargetHeroUnitData;

		base.InitScripts();
	}
}
