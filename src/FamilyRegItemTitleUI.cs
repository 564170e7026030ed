/*
 * Header row for the family register list. On Awake it runs the base setup, then fills four column
 * labels with localized button strings. It extends the base FindGameObject with four label lookups
 * and wraps the base DoStretch to adjust the background collider.
 */
using UnityEngine;
using static GLEnum;

public class FamilyRegItemTitleUI : PopupCommonItemUIBase
{
  private	GameObject	m_VIPLabelObj;		
  private	GameObject	m_LordNameLabelObj;	
  private	GameObject	m_ReputationLabelObj;	
  private	GameObject	m_ActionLabelObj;	

  private UILabel		m_VIPLabel;					
  private UILabel		m_LordNameLabel;			
  private UILabel		m_ReputationLabel;			
  private UILabel		m_ActionLabel;				

  protected override void Awake()
  {
    base.Awake();
    SetUIData();
  }

  /// <summary>
  /// The four labels are found under m_AnchorLOffsetObj after base.FindGameObject has run.
  /// </summary>
  protected override void FindGameObject()
  {
    base.FindGameObject();
    m_VIPLabelObj		= m_AnchorLOffsetObj.transform.Find("LabelOffset/VIPLabel").gameObject;		
    m_LordNameLabelObj	= m_AnchorLOffsetObj.transform.Find("LabelOffset/LordNameLabel").gameObject;	
    m_ReputationLabelObj= m_AnchorLOffsetObj.transform.Find("LabelOffset/ReputationLabel").gameObject;	
    m_ActionLabelObj	= m_AnchorLOffsetObj.transform.Find("LabelOffset/ActionLabel").gameObject;	

    m_VIPLabel			= m_VIPLabelObj.GetComponent<UILabel>();				
    m_LordNameLabel		= m_LordNameLabelObj.GetComponent<UILabel>();			
    m_ReputationLabel	= m_ReputationLabelObj.GetComponent<UILabel>();		
    m_ActionLabel		= m_ActionLabelObj.GetComponent<UILabel>();			

  }

  /// <summary>
  /// The collider size is saved before the base stretch, and only its width is taken from
  /// afterwards, so the collider keeps its earlier height.
  /// </summary>
  protected override void DoStretch()
  {
    BoxCollider bC = m_BGSpriteObj.GetComponent<BoxCollider>();
    Vector2 bCSize = bC.size;

    base.DoStretch();

		bCSize.x = bC.size.x;
		bC.size  = bCSize;
  }

  void SetUIData()
  {
    m_VIPLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.FamilyTitleVIP);		
    m_LordNameLabel.text= GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.FamilyTitleLordName);		
    m_ReputationLabel.text= GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.FamilyTitleReputation);	
    m_ActionLabel.text	= GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.FamilyTitleAction);			
  }

  

}
