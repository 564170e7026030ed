/*
 * Drives a loading bar and message label, moving the bar toward a target value over several frames
 * instead of jumping straight to it. Setting ProgressValue clamps the target to 0..1 and takes one
 * step at once. Update then keeps stepping while the shown value and the target differ. Message
 * writes straight to the label, and both setters rely on Start having cached the slider and label.
 */
using UnityEngine;

/// <summary>
/// 로그인 프로그레스 UI
/// </summary>
[AddComponentMenu("Project/Scenes/LoginScene/UI/LoginSceneProgressUI")]
public class LoginSceneProgressUI : MonoBehaviour
{
	private const float VALUE_CHANGE_SPEED = 2f;


	private GameObject 		m_ProgressBarObj;
	private GameObject 		m_MessageLabelObj;

	private UISlider		m_ProgressBar;
	private UILabel			m_MessageLabel;
	
	/// <summary>
	/// Target value in 0..1.
	/// </summary>
	private float			m_ProgressValue;
	/// <summary>
	/// Value currently shown on the bar, which chases m_ProgressValue.
	/// </summary>
	private float			m_PrevProgValue;


	void Start()
	{
		m_ProgressValue = 0f;
		m_PrevProgValue = 0f;

		FindGameObjects();

		InitScripts();


		m_ProgressBar.value = 0f;
		m_MessageLabel.text = string.Empty;
	}


	void Update()
	{
		if (m_ProgressValue != m_PrevProgValue)
		{
			UpdateProgress();
		}
	}


	/// <summary>
	/// 메시지 설정
	/// </summary>
	public string Message
	{
		set
		{
			m_MessageLabel.text = value;
		}
	}


	/// <summary>
	/// 진행상황 설정 (0f ~ 1f)
	/// </summary>
	public float ProgressValue
	{
		get
		{
			// Returns the shown value, which can lag behind the value last set.
			return m_ProgressBar.value;
		}
		set
		{
			m_ProgressValue = Mathf.Clamp01(value);
			UpdateProgress();
		}
	}
	


	//========== 초기화 함수들 시작 ==========//

	/// <summary>
	/// 게임 오브젝트 찾기
	/// </summary>
	void FindGameObjects()
	{
		m_ProgressBarObj 	= transform.Find("ProgressBar").gameObject;
		m_MessageLabelObj 	= m_ProgressBarObj.transform.Find("LabelOffset/MessageLabel").gameObject;

		m_ProgressBar	= m_ProgressBarObj.GetComponent<UISlider>();
		m_MessageLabel	= m_MessageLabelObj.GetComponent<UILabel>();
	}


	/// <summary>
	/// 개별 스크립트 초기화
	/// </summary>
	void InitScripts()
	{

	}
	
	//========== 초기화 함수들 끝 ==========//



	/// <summary>
	/// 진행도를 서서이 변경
	/// </summary>
	void UpdateProgress()
	{
		float diffValue = m_ProgressValue - m_PrevProgValue;
		bool isIncrease = diffValue > 0f;

		// Each step covers a share of the remaining gap. With target 0.5, shown 0 and deltaTime
		// 0.1, it moves 0.5*2*0.1 = 0.1, then 0.4*0.2 = 0.08 to 0.18, slowing as it nears the
		// target.
		m_PrevProgValue += diffValue * VALUE_CHANGE_SPEED * Time.deltaTime;

		// Snap to the target on overshoot so the bar never passes it and Update's inequality check
		// can stop.
		if (isIncrease && (m_PrevProgValue >= m_ProgressValue))
		{
			m_PrevProgValue = m_ProgressValue;
		}
		
		if (!isIncrease && (m_PrevProgValue <= m_ProgressValue))
		{
			m_PrevProgValue = m_ProgressValue;
		}

		// Targets of exactly 0 or 1 are shown at once, with no easing.
		if (m_ProgressValue >= 1f || m_ProgressValue <= 0f)
		{
			m_PrevProgValue = m_ProgressValue;
		}

		m_ProgressBar.value = m_PrevProgValue;
	}
}
