/*
 * A base MonoBehaviour for popup item rows. On Awake it looks up its fixed child objects by name
 * and then lays them out for the width in m_StretchXWidth. Awake must call FindGameObject before
 * DoStretch, because DoStretch uses the cached sprites and anchors; subclasses that override
 * either method must keep that order. The ShadowBGSprite child is optional and switches DoStretch
 * between the shadowed and plain background layouts. SetIconTextUI lets subclasses place an
 * icon-and-text child under any parent, or reuse one already there.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/Common/PopupCommonItemUIBase")]
public class PopupCommonItemUIBase : MonoBehaviour {

  #region Definition
  /// <summary>
  /// Width taken off the main background when a shadow sprite exists, so the background comes out
  /// narrower than the shadow.
  /// </summary>
  private const float SHADOW_OFFSET = 8f;
  #endregion


  //------------------------------ Member Variable ----------------------------
  public float m_StretchXWidth;
  /// <summary>
  /// Subtracted twice, once per side, from the width given to the background sprites.
  /// </summary>
  public float m_MarginOffset;

  /// <summary>
  /// All of these are filled by FindGameObject and stay null until Awake runs.
  /// </summary>
  protected GameObject m_BGSpriteObj;
  /// <summary>
  /// Stays null, along with m_ShadowBGSprite, when there is no ShadowBGSprite child; DoStretch
  /// branches on this.
  /// </summary>
  protected GameObject m_ShadowBGSpriteObj;
  protected GameObject m_AnchorLObj;
  protected GameObject m_AnchorLOffsetObj;
  protected GameObject m_AnchorMObj;
  protected GameObject m_AnchorMOffsetObj;
  protected GameObject m_AnchorRObj;
  protected GameObject m_AnchorROffsetObj;
  protected UISprite m_BGSprite;
  protected UISprite m_ShadowBGSprite;

  //------------------------------------ Logic --------------------------------
  protected virtual void Awake() {
    FindGameObject();
    DoStretch();
  }

  protected virtual void Start() {
  }

  protected virtual void Update() {
  }

  /// <summary>
  /// UI GameObject 를 찾는다
  /// </summary>
  protected virtual void FindGameObject() {
    // transform.Find returns null for a missing child, so reading .gameObject throws; BGSprite,
    // the three anchors and their Offset children must exist.
    m_BGSpriteObj = transform.Find("BGSprite").gameObject;

    Transform shadowBGSpriteTf = transform.Find("ShadowBGSprite");
    // Only the shadow is optional; when it is missing, both shadow fields keep their null.
    if(shadowBGSpriteTf != null) {
      m_ShadowBGSpriteObj = transform.Find("ShadowBGSprite").gameObject;
      m_ShadowBGSprite = m_ShadowBGSpriteObj.GetComponent<UISprite>();
    }

    m_AnchorLObj = transform.Find("Anchor_L").gameObject;
    m_AnchorLOffsetObj = m_AnchorLObj.transform.Find("Offset").gameObject;
    m_AnchorMObj = transform.Find("Anchor_M").gameObject;
    m_AnchorMOffsetObj = m_AnchorMObj.transform.Find("Offset").gameObject;
    m_AnchorRObj = transform.Find("Anchor_R").gameObject;
    m_AnchorROffsetObj = m_AnchorRObj.transform.Find("Offset").gameObject;

    m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();
  }

  protected virtual void DoStretch() {
    // LOGIC : 인벤토리 BG 를 설정된 값으로 늘인다
    float changedWidth = m_StretchXWidth;

    // LOGIC : 위치 조정
    Vector3 pos = transform.localPosition;
    // The item's local x becomes half the width; for example, width 400 gives x = 200.
    pos.x = changedWidth / 2;
    transform.localPosition = pos;

    // LOGIC : BG Sprite 를 stretch 한다
    if(m_ShadowBGSpriteObj) {
      // With width 400 and margin 10, the background gets 400 - 20 - 8 = 372 and the shadow gets
      // 380.
      GL.Inst.StretchUIWidget(m_BGSprite, changedWidth - m_MarginOffset * 2 - SHADOW_OFFSET, true);
      GL.Inst.StretchUIWidget(m_ShadowBGSprite, changedWidth - m_MarginOffset * 2);
    }
    else {
      // With no shadow, the background takes the full inner width; width 400 and margin 10 give
      // 380.
      GL.Inst.StretchUIWidget(m_BGSprite, changedWidth - m_MarginOffset * 2, false);
    }

    // LOGIC : AnchorL의 위치를 조정
    pos = m_AnchorLObj.transform.localPosition;
    // Left and right anchors sit at minus and plus half the width around the item's centre, -200
    // and 200 for width 400; Anchor_M is not moved.
    pos.x = -changedWidth / 2;
    m_AnchorLObj.transform.localPosition = pos;

    // LOGIC : AnchorR의 위치를 조정
    pos = m_AnchorRObj.transform.localPosition;
    pos.x = changedWidth / 2;
    m_AnchorRObj.transform.localPosition = pos;

    // LOGIC : AnchorL 아이템의 Offset을 조정한다
    float itemOffset = 20;

    // LOGIC : AnchorL의 아이템 오프셋 조정
    pos = m_AnchorLOffsetObj.transform.localPosition;
    // Each Offset child moves 20 units in from its anchor's edge, +20 on the left and -20 on the
    // right.
    pos.x = itemOffset;
    m_AnchorLOffsetObj.transform.localPosition = pos;

    // LOGIC : AnchorR의 아이템 오프셋 조정
    pos = m_AnchorROffsetObj.transform.localPosition;
    pos.x = -itemOffset;
    m_AnchorROffsetObj.transform.localPosition = pos;
  }

  protected void SetIconTextUI(GameObject parentObj, GLEnum.PopupIconType iconType, GLEnum.ButtonStringType textStringType) {
    // LOGIC : 아이콘 UI를 세팅한다
    // LOGIC : 기존 Icon이 존재하는지 확인
    GameObject iconTextUIObj;
    // An existing child named CommonIconTextUI is reused, so repeated calls do not stack copies; a
    // newly loaded one gets that name so the next call finds it.
    Transform iconTextUITf = parentObj.transform.Find("CommonIconTextUI");
    if(iconTextUITf == null) {
      iconTextUIObj = GL.Inst.LoadCommonIconTextUI(parentObj);
      iconTextUIObj.name = "CommonIconTextUI";
    }
    else {
      iconTextUIObj = iconTextUITf.gameObject;
    }

    // Unity defers Awake for a component added to an inactive object until it is activated, so the
    // fields below are in place before the new component first runs.
    iconTextUIObj.SetActive(false);

    PopupCommonIconTextUI iconTextUI = iconTextUIObj.GetComponent<PopupCommonIconTextUI>();
    // A new component gets centre alignment and 1.2 text scale. An existing one keeps its
    // alignment and scale and only takes the new icon and text through UpdateUIData.
    if(iconTextUI == null) {
      iconTextUI = iconTextUIObj.AddComponent<PopupCommonIconTextUI>();

      iconTextUI.m_Align = PopupCommonIconTextUI.Align.Center;
      iconTextUI.m_IconName = SNConst.GetPopupIconSpriteName(iconType);
      iconTextUI.m_Text = GL.Inst.LocalStringMgr.GetButtonString(textStringType);
      iconTextUI.m_TextScale = 1.2f;
    }
    else {
      iconTextUI.m_IconName = SNConst.GetPopupIconSpriteName(iconType);
      iconTextUI.m_Text = GL.Inst.LocalStringMgr.GetButtonString(textStringType);
      iconTextUI.UpdateUIData();
    }

    iconTextUIObj.SetActive(true);
  }

}
