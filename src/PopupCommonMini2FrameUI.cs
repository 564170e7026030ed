using UnityEngine;
using System;

/// <summary>
/// Centered small popup laid out from m_PopupWidth and m_PopupHeight, which must be set before
/// Start.
/// </summary>
[AddComponentMenu("Project/Popup/Common/PopupCommonMini2FrameUI")]
public class PopupCommonMini2FrameUI : MonoBehaviour {
  public Action m_CloseBtnClickCallBack;

  public float m_PopupWidth;
  public float m_PopupHeight;

  private GameObject m_BGSpriteObj;
  private GameObject m_CloseBtnObj;

  private GameObject m_TitleUIObj;
  private GameObject m_TitleLabelObj;

  private UISprite m_BGSprite;
  private UILabel m_TitleLabel;

  //------------------------------------ Logic --------------------------------
  void Start() {
    // LOGIC : GameObject 를 찾는다.
    FindGameObjects();

    // LOGIC : Script 를 초기화한다.
    InitScripts();

    // LOGIC : Stretch 한다.
    DoStretch();
  }
  //----------------------------- Setter & Getter -----------
  public string Title {
    // Relies on the label found in Start and throws if set before it.
    set {
      m_TitleLabel.text = value;
    }
  }
  //---------------------------------------------------------

  /// <summary>
  /// GameObject 를 찾는다
  /// </summary>
  private void FindGameObjects() {
    m_BGSpriteObj = transform.Find("Anchor_MM/Offset/BGSprite").gameObject;
    m_CloseBtnObj = transform.Find("Anchor_MM/Offset/CloseBtn").gameObject;
    m_TitleUIObj = transform.Find("Anchor_MM/Offset/TitleUI").gameObject;
    m_TitleLabelObj = m_TitleUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;

    m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();
    m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
  }

  /// <summary>
  /// 스크립트를 초기화 한다
  /// </summary>
  private void InitScripts() {
    // LOGIC : 기존 UIPanel을 파괴한다; 현재 UI는 Dependency를 위해 PopupCommonFrameUI에 하위에 존재한다.
    DestroyImmediate(GetComponent<UIPanel>());

    // LOGIC : 버튼 스크립트를 설치한다
    GL.Inst.InstallButtonMsg(m_CloseBtnObj, gameObject, "OnCloseBtnClick");
  }

  private void DoStretch() {
    // 95 is taken off the height for the background and it is moved 25 down, leaving room above it
    // for the title.
    GL.Inst.StretchUIWidget(m_BGSprite, m_PopupWidth, m_PopupHeight - 95);

    Vector3 pos = Vector3.zero;
    // LOGIC : BG Sprite
    pos = m_BGSprite.transform.localPosition;
    pos.x = 0;
    pos.y = -25;
    m_BGSprite.transform.localPosition = pos;

    // LOGIC : Title UI
    pos = m_TitleUIObj.transform.localPosition;
    // Example: a 600 by 400 popup puts the title at (-160, 170) and the close button at (255,
    // 130).
    pos.x = -(m_PopupWidth / 2 - 140);
    pos.y = m_PopupHeight / 2 - 30;
    m_TitleUIObj.transform.localPosition = pos;

    // LOGIC : 닫기 버튼
    pos = m_CloseBtnObj.transform.localPosition;
    pos.x = m_PopupWidth / 2 - 45;
    pos.y = m_PopupHeight / 2 - 70;
    m_CloseBtnObj.transform.localPosition = pos;
  }

  private void OnCloseBtnClick() {
    if(m_CloseBtnClickCallBack != null)
      m_CloseBtnClickCallBack();
  }
}
