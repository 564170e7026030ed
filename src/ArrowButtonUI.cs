using UnityEngine;
using System;

/// <summary>
/// 메뉴 버튼
/// </summary>
[AddComponentMenu("Project/Scenes/MainUI/ArrowButtonUI")]
public class ArrowButtonUI : MonoBehaviour
{
	private GameObject 		m_BtnObj;		// 버튼
	public Action BtnClickCallBack
	{
		get { return m_BtnClickCallBack; }
		set { m_BtnClickCallBack = value; }
	}

    //==================================================================//
    //                  초기화 코드. 유니티의 기본 함수들
    //==================================================================//
    void Start()
	{
		FindGameObjects();
		InitScripts();
	}

	/// <summary>
	/// 게임 오브젝트 찾기
	/// </summary>
	void FindGameObjects()
	{
		m_BtnObj = transform.Find("ArrowBtn").gameObject;
	}

	/// <summary>
	/// 개별 스크립트 초기화
	/// </summary>
	void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_BtnObj, this.gameObject, "OnBtnClick");
	}
	
	//==================================================================//
	//                      버튼을 눌렀을 경우
	//==================================================================//

	void OnBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // The callback is optional; with none set the click only plays the sound.
        if(m_BtnClickCallBack != null)
			m_BtnClickCallBack();
    }

	/// <summary>
	/// Set through BtnClickCallBack; null until something assigns it.
	/// </summary>
	private Action m_BtnClickCallBack;
}
