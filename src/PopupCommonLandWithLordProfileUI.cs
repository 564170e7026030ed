/*
 * A land profile card that also shows a lord portrait taken from m_HeroUnitData. Awake caches the
 * children, sets every child's layer to its parent's, removes this object's UIPanel, wires the
 * profile click, and fills the card. UpdateUIData refills it after Awake. The land sprite always
 * keeps the prefab's atlas. Only the lord sprite gets a hero atlas, loaded per hero, and its depth
 * is raised by that atlas's number. A click plays a sound and passes m_LandData to
 * m_ProfileClickCallBack when a callback is set.
 */
using UnityEngine;
using System;

[AddComponentMenu("Project/Popup/Common/PopupCommonLandWithLordProfileUI")]
public class PopupCommonLandWithLordProfileUI : MonoBehaviour {
  public KingdomData.LandData m_LandData;
  public Action<KingdomData.LandData> m_ProfileClickCallBack;
  public GLEnum.KingdomActionType m_KingdomActionType;
  public HeroUnitData m_HeroUnitData;
  /// <summary>
  /// Assigned here but not read by any code in this class.
  /// </summary>
  public string m_UserNickName;

  private GameObject m_ProfileSpriteObj;
  private GameObject m_ProfileNameLabelObj;
  private GameObject m_LordProfileSpriteObj;
  private UISprite m_ProfileSprite;
  private UILabel m_ProfileNameLabel;
  private UISprite m_LordProfileSprite;
  /// <summary>
  /// Reloaded on every refresh that shows a lord, for the current hero's sprite name.
  /// </summary>
  private UIAtlas m_HeroProfileAtlas;

  // NOTE: 프로필 이미지의 기본 depth 값을 유지하자.
  private int m_DefaultProfileDepth;

  //------------------------------------ Logic --------------------------------
  private void Awake() {
    FindGameObject();
    InitScripts();
    SetUIData();
  }

  /// <summary>
  /// UI 값을 업데이트 한다
  /// </summary>
  public void UpdateUIData() {
    // LOGIC : 현재 있으면 UI Data를 셋팅한다
    if(m_ProfileSprite != null)
      SetUIData();
  }

  public void ShowLandInfoPopup(KingdomData.LandData landData) {
    KingdomLandInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<KingdomLandInfoPopup>();
    popup.SelectedLandData = landData;
  }

  /// <summary>
  /// GameObject 를 찾는다
  /// </summary>
  private void FindGameObject() {
    m_ProfileSpriteObj = transform.Find("ProfileSprite").gameObject;
    m_ProfileNameLabelObj = transform.Find("LabelOffset/NameLabel").gameObject;
    m_LordProfileSpriteObj = transform.Find("LordProfileSprite").gameObject;

    m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();
    m_ProfileNameLabel = m_ProfileNameLabelObj.GetComponent<UILabel>();
    m_LordProfileSprite = m_LordProfileSpriteObj.GetComponent<UISprite>();

    // Read once, before SetUIData changes the depth, so each refresh adds to the same base: base 5
    // with atlas number 2 gives 7 every time, not 9 on the second call.
    m_DefaultProfileDepth = m_LordProfileSprite.depth;
  }

  /// <summary>
  /// 스크립트를 초기화 한다
  /// </summary>
  private void InitScripts() {
    // LOGIC : Caching --> 상위 panel의 layer로 맞춘다
    if(transform.parent != null && gameObject.layer != transform.parent.gameObject.layer) {
      Transform[] objs = GetComponentsInChildren<Transform>();

      // LOGIC : 모두 레이어를 변경한다
      foreach(Transform tf in objs)
        tf.gameObject.layer = transform.parent.gameObject.layer;
    }

    // LOGIC : 기존 UIPanel을 파괴한다; 현재 UI는 Dependency를 위해 PopupCommonFrameUI에 하위에 존재한다.
    DestroyImmediate(GetComponent<UIPanel>());

    // LOGIC : 버튼 스크립트를 설치한다
    GL.Inst.InstallButtonMsg(m_ProfileSpriteObj, gameObject, "OnProfileClick");
  }

  /// <summary>
  /// Fills the land sprite and name first, then shows or hides the lord portrait independently of
  /// the action type.
  /// </summary>
  private void SetUIData() {
    // LOGIC : 지역 정보를 이용해서 지역의 프로필을 셋팅한다
    gameObject.SetActive(m_LandData != null);
    // A null land hides the card here and, further down, also hides the lord portrait.
    if(m_LandData == null) {
    }
    else if(m_KingdomActionType == GLEnum.KingdomActionType.Capture) {
      // Unlike the land-only card, there is no Intercept branch, and ProfileSprite's atlas is
      // never changed.
      m_ProfileSprite.spriteName = SNConst.GetCaptureLandProfileSpriteName();

      m_ProfileNameLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCaptureField);
    }
    else if(m_KingdomActionType == GLEnum.KingdomActionType.TotalExploration) {
      m_ProfileSprite.spriteName = SNConst.GetTotalExplorationLandProfileSpriteName();

      m_ProfileNameLabel.text = m_LandData.LandNameForUI;
    }
    else if(m_KingdomActionType == GLEnum.KingdomActionType.LostBase) {
      m_ProfileSprite.spriteName = SNConst.GetLandLoserProfileSpriteName();

      m_ProfileNameLabel.text = m_LandData.LandNameForUI;
    }
    else {
      // Every action type not matched above uses the default sprite, chosen from the land type,
      // emptiness and normal state.
      m_ProfileSprite.spriteName = SNConst.GetKingdomLandProfileSpriteName(m_LandData.LandType, m_LandData.IsEmpty, m_LandData.IsNormalState);

      m_ProfileNameLabel.text = m_LandData.LandNameForUI;
    }

    // LOGIC : 등록된 HeroUnit에 따라서 프로필 이미지를 설정한다.
    if(m_LandData == null || m_HeroUnitData == null) {
      // The portrait is hidden when either the land or the hero is missing.
      m_LordProfileSpriteObj.SetActive(false);
    }
    else {
      m_LordProfileSpriteObj.SetActive(true);
      String profileSpriteName = m_HeroUnitData.ProfileSpriteName;

      m_HeroProfileAtlas = GL.Inst.LoadResMgrHeroProfileAtlas(m_HeroUnitData.ProfileSpriteName);
      m_LordProfileSprite.atlas = m_HeroProfileAtlas;
      // If the loaded atlas lacks the hero's sprite, the name falls back to "TransParent".
      m_LordProfileSprite.spriteName = GL.Inst.HasAtlasSprite(m_HeroProfileAtlas, profileSpriteName) ?
                                       profileSpriteName : "TransParent";

      // The atlas number is added to the base depth; for example, base 10 with atlas 3 gives depth
      // 13.
      m_LordProfileSprite.depth = m_DefaultProfileDepth + GL.Inst.GetAtlasNumber(m_HeroProfileAtlas);
    }
  }

  private void OnProfileClick() {
    // With no callback set, a click does nothing, not even the sound.
    if(m_ProfileClickCallBack != null) {
      GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
      m_ProfileClickCallBack(m_LandData);
    }
  }
}
