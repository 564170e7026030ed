/*
 * A popup frame whose backgrounds span the UI camera's width, with a title, a tip bar and a close
 * button. Start caches the children by fixed paths, removes this object's UIPanel, wires the close
 * button and stretches the widgets. The Title, Tip, TipSpace and ActiveTip setters use fields
 * filled in Start, so setting them earlier hits null references. The close button only invokes
 * m_CloseBtnClickCallBack; the frame does not hide itself.
 */
using UnityEngine;
using System;

[AddComponentMenu("Project/Popup/Common/PopupCommonMain2FrameUI")]
public class PopupCommonMain2FrameUI : MonoBehaviour {
  public Action m_CloseBtnClickCallBack;

  private GameObject m_BaseBGSpriteObj;
  private GameObject m_TitleLabelObj;

  private GameObject m_TipUIObj;
  private GameObject m_TipLabelObj;
  private GameObject m_TipBGSpriteObj;

  private GameObject m_CloseBtnObj;

  private GameObject m_FrameBGSpriteObj;

  private UISprite m_BaseBGSprite;
  private UILabel m_TitleLabel;
  private UILabel m_TipLabel;
  private UISprite m_TipBGSprite;
  private UISprite m_FrameBGSprite;

  //------------------------------------ Logic --------------------------------
  void Start() {
    // LOGIC : GameObject 를 찾는다.
    FindGameObjects();

    // LOGIC : Script 를 초기화한다.
    InitScripts();

    // LOGIC : Stretch 한다.
    DoStretch();
  }

  //--------------------------- Setter & Getter -------------------------------
  public string Title {
    set {
      m_TitleLabel.text = value;
    }
  }

  public string Tip {
    set {
      m_TipLabel.text = value;
    }
  }

  /// <summary>
  /// The tip label's width becomes the screen width minus 480 minus value; at width 1280, a value
  /// of 100 gives 700. A value of 0 matches the width DoStretch sets.
  /// </summary>
  public float TipSpace {
    set {
      GL.Inst.StretchUIWidget(m_TipLabel, GL.Inst.UICameraScreenSize.x - (480 + value));
    }
  }

  public bool ActiveTip {
    set {
      m_TipUIObj.SetActive(value);
    }
  }
  //-------------------------------------------------------------------------

  /// <summary>
  /// GameObject 를 찾는다
  /// </summary>
  private void FindGameObjects() {
    // All paths are fixed; a missing child makes .gameObject throw.
    m_FrameBGSpriteObj = transform.Find("Anchor_TL/Offset/BGSprite").gameObject;
    m_BaseBGSpriteObj = transform.Find("Anchor_TL/Offset/BaseUI/BGSprite").gameObject;
    m_TitleLabelObj = transform.Find("Anchor_TL/Offset/TitleUI/LabelOffset/TitleLabel").gameObject;

    m_TipUIObj = transform.Find("Anchor_TL/Offset/BaseUI/TipUI").gameObject;
    m_TipLabelObj = m_TipUIObj.transform.Find("LabelOffset/TipLabel").gameObject;
    m_TipBGSpriteObj = m_TipUIObj.transform.Find("BGSprite").gameObject;

    m_CloseBtnObj = transform.Find("Anchor_TR/Offset/CloseBtn").gameObject;

    m_FrameBGSprite = m_FrameBGSpriteObj.GetComponent<UISprite>();
    m_BaseBGSprite = m_BaseBGSpriteObj.GetComponent<UISprite>();
    m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
    m_TipLabel = m_TipLabelObj.GetComponent<UILabel>();
    m_TipBGSprite = m_TipBGSpriteObj.GetComponent<UISprite>();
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
    GL.Inst.StretchUIWidget(m_FrameBGSprite, GL.Inst.UICameraScreenSize.x);
    // The tip background is 335 narrower than the screen, and the label 480 narrower; at width
    // 1280 that is 945 and 800.
    GL.Inst.StretchUIWidget(m_TipBGSprite, GL.Inst.UICameraScreenSize.x - 335);
    GL.Inst.StretchUIWidget(m_BaseBGSprite, GL.Inst.UICameraScreenSize.x);
    GL.Inst.StretchUIWidget(m_TipLabel, GL.Inst.UICameraScreenSize.x - 335 - 145);
  }

  /// <summary>
  /// With no callback set, the click is ignored.
  /// </summary>
  private void OnCloseBtnClick() {
    if(m_CloseBtnClickCallBack != null)
      m_CloseBtnClickCallBack();
  }
}
