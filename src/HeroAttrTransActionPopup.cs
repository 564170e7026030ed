/*
 * Hosts the hero attribute transfer popup. It clones the popup prefab under the game UI root,
 * attaches the contents component and hands it the territory, both heroes, both skills and both
 * slot IDs. The contents component runs the transfer and writes m_CanClose and m_CanParentClose
 * back here. Those flags decide whether a background tap closes the popup and whether
 * m_CloseAction runs when the popup is destroyed.
 */
using UnityEngine;

public class HeroAttrTransActionPopup : ScalablePopupBase
{
	public TerritoryData m_TerritoryData = null;
	public TerritoryHeroData m_TransHeroData = null;
	public TerritoryHeroData m_TargetHeroData = null;
	public HeroSkillData m_TransSkillData = null;
	public HeroSkillData m_TargetSkillData = null;
	public int m_TransSlotID = 0;
	public int m_TargetSlotID = 0;
	public System.Action m_CloseAction;
	
	private GameObject m_ContentsUIObj;
	private HeroAttrTransActionPopupContentsUI m_ContentsUI;
	
	/// <summary>
	/// The contents UI clears this while the transfer request and animation run, so OnBGClick
	/// ignores taps then.
	/// </summary>
	public bool m_CanClose;//13.08.19:추가:닫힘플래그
	/// <summary>
	/// Within these two classes only the success display sets this true; a failed transfer sets it
	/// false before closing.
	/// </summary>
	public bool m_CanParentClose;//13.08.19:추가:부모팝업닫힘플래그
	
	public HeroAttrTransActionPopup()
	{
		this.m_CanClose = true;//13.08.19:추가:종료플래그
		this.m_CanParentClose = false;//13.08.19:추가:부모팝업종료플래그
		this.m_CloseAction = null;	//콜백
	}
	
	public override void 
	LoadPopup()
	{
		base.LoadPopup();
	}
	
	public override void  
	LateLoadPopup()
	{
		base.LateLoadPopup();
	}
	
	public override void  
	DestroyPopup()
	{
		//추가:콜백종료시처리
		if (this.m_CloseAction != null && this.m_CanParentClose)	{
			this.m_CloseAction();
			this.m_CloseAction = null;	//중복호출방지
		}
		
		base.DestroyPopup();
	}
	
	protected override void 
	OnBGClick()
	{
		if (!this.m_CanClose) {
			return;
		}	//닫기불가
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot,
			GLEnum.GlobalSound.EFM_ButtonNormal);
		this.HidePopup();
	}
	
	protected override void 
	FindGameObjects()
	{
		// InitScripts reads m_ContentsUIObj found here, so it depends on this method having run
		// first.
		this.m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/HeroAttrTransActionPopup")) as GameObject;
		this.m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		
		//찾기
		this.m_PopupPanelObj = this.m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		this.m_ContentsUIObj = this.m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
		
		base.FindGameObjects();
	}
	
	protected override void 
	InitScripts()
	{
		//스크립트구성
		this.m_ContentsUI = this.m_ContentsUIObj.AddComponent<HeroAttrTransActionPopupContentsUI>();
		this.m_ContentsUI.m_HeroAttrTransActionPopup = this;
		this.m_ContentsUI.m_TerritoryData = this.m_TerritoryData;
		this.m_ContentsUI.m_TransHeroData = this.m_TransHeroData;
		this.m_ContentsUI.m_TargetHeroData = this.m_TargetHeroData;
		this.m_ContentsUI.m_TransSkillData = this.m_TransSkillData;
		this.m_ContentsUI.m_TargetSkillData = this.m_TargetSkillData;
		this.m_ContentsUI.m_TransSlotID = this.m_TransSlotID;
		this.m_ContentsUI.m_TargetSlotID = this.m_TargetSlotID;
		
		base.InitScripts();
	}
}
