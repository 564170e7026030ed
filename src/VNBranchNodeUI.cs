using UnityEngine;

/// <summary>
/// One choice button of a branch scene, cloned from Branches/BranchNode/NodeSrc by VisualNovelUI.
/// Shows the branch text across the branch background's width; a click hands the branch back to
/// VisualNovelUI.OnBranchNodeClick. In replay mode the branch chosen before is marked.
/// </summary>
[AddComponentMenu("Project/Scenes/VisualNovelScene/UI/VNBranchNodeUI")]
public class VNBranchNodeUI : MonoBehaviour
{
	public VisualNovelUI m_VisualNovelUI = null;
	public VNSceneBranchData m_BranchData = null;
	public int m_BGWidth = 0;
	public VisualNovelLogData m_LogData = null;		// リプレイモード：選ばれた分岐

	private GameObject m_BGSpriteObj;
	private GameObject m_SelectSpriteObj;
	private UISprite m_BGSprite;
	private UILabel m_ContentLabel;

	void Start()
	{
		FindGameObjects();
		InitScripts();
		SetUIData();
	}

	private void FindGameObjects()
	{
		m_BGSpriteObj = transform.Find("BGSprite").gameObject;
		m_SelectSpriteObj = transform.Find("SelectSprite").gameObject;
		m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();
		m_ContentLabel = transform.Find("LabelOffset/ContentLabel").GetComponent<UILabel>();
	}

	private void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_BGSpriteObj, gameObject, "OnNodeClick");
	}

	private void SetUIData()
	{
		GL.Inst.StretchUIWidget(m_BGSprite, m_BGWidth, true);
		m_ContentLabel.text = DM.Inst.UserInfoData.GetVNContentsReplacedString(m_BranchData.Content);
		m_SelectSpriteObj.SetActive(m_LogData != null && m_LogData.BranchNodeID == m_BranchData.ID);
	}

	private void OnNodeClick()
	{
		m_VisualNovelUI.OnBranchNodeClick(m_BranchData);
	}
}
