/*
 * A clickable land profile card. On Awake it loads the arm-unit profile atlas, caches its
 * children, sets every child's layer to its parent's, removes its own UIPanel, wires the profile
 * sprite's click, and fills the sprite and name from m_LandData and m_KingdomActionType. Fields
 * changed after Awake show up only once UpdateUIData is called; that call does nothing before the
 * children are cached. Land cases draw from the atlas the ProfileSprite starts with. The Intercept
 * case swaps in a hero profile atlas and may show a corps flag. A click plays a button sound and
 * passes m_LandData to m_ProfileClickCallBack.
 */
using UnityEngine;
using System;

[AddComponentMenu("Project/Popup/Common/PopupCommonLandProfileUI")]
public class PopupCommonLandProfileUI : MonoBehaviour {
  public KingdomData.LandData m_LandData;
  public Action<KingdomData.LandData> m_ProfileClickCallBack;
  public GLEnum.KingdomActionType m_KingdomActionType;
  public HeroUnitData m_InterceptHeroData;
  /// <summary>
  /// -1 leaves the corps flag hidden; any other value selects the flag sprite in the Intercept
  /// case.
  /// </summary>
  public int m_InterceptCorpsFlagID;

  /// <summary>
  /// Used only for the corps flag sprite.
  /// </summary>
  private UIAtlas m_ProfileAtlas;
  /// <summary>
  /// Taken from ProfileSprite before any swap, so land cases can put back the atlas that an
  /// Intercept refresh replaced.
  /// </summary>
  private UIAtlas m_LandProfileAtlas;
  private GameObject m_ProfileSpriteObj;
  private GameObject m_CorpsFlagSpriteObj;
  private GameObject m_ProfileNameLabelObj;
  private UISprite m_ProfileSprite;
  private UISprite m_CorpsFlagSprite;
  private UILabel m_ProfileNameLabel;

  //------------------------------------ Logic --------------------------------
  private void Awake() {
    // Must be loaded before FindGameObject, which assigns it to the corps flag sprite.
    m_ProfileAtlas = GL.Inst.LoadResMgrArmUnitProfileAtlas();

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

  /// <summary>
  /// Opens a KingdomLandInfoPopup through the popup manager and hands it the given land.
  /// </summary>
  public void ShowLandInfoPopup(KingdomData.LandData landData) {
    KingdomLandInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<KingdomLandInfoPopup>();
    popup.SelectedLandData = landData;
  }

  /// <summary>
  /// GameObject 를 찾는다
  /// </summary>
  private void FindGameObject() {
    m_ProfileSpriteObj = transform.Find("ProfileSprite").gameObject;
    m_CorpsFlagSpriteObj = transform.Find("CorpsFlagSprite").gameObject;
    m_ProfileNameLabelObj = transform.Find("LabelOffset/NameLabel").gameObject;

    m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();
    m_CorpsFlagSprite = m_CorpsFlagSpriteObj.GetComponent<UISprite>();
    m_ProfileNameLabel = m_ProfileNameLabelObj.GetComponent<UILabel>();

    // Read before SetUIData ever changes the atlas, so it always holds the prefab's own land
    // atlas.
    m_LandProfileAtlas = m_ProfileSprite.atlas;
    m_CorpsFlagSprite.atlas = m_ProfileAtlas;
  }

  /// <summary>
  /// 스크립트를 초기화 한다
  /// </summary>
  private void InitScripts() {
    // LOGIC : Caching --> 상위 panel의 layer로 맞춘다
    if(transform.parent != null && gameObject.layer != transform.parent.gameObject.layer) {
      // The result includes this object's own transform, so the root gets the parent's layer as
      // well.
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
  /// Every call first hides the flag, then re-enables it only in the Intercept branch, so a flag
  /// from an earlier refresh does not linger.
  /// </summary>
  private void SetUIData() {
    // LOGIC : 지역 정보를 이용해서 지역의 프로필을 셋팅한다
    m_CorpsFlagSpriteObj.SetActive(false);
    // A null land deactivates the whole card, and the branches below are skipped.
    gameObject.SetActive(m_LandData != null);
    if(m_LandData == null) {
      // A null land hides the whole card (above); the click callback can then no longer fire.
    }
    else if(m_KingdomActionType == GLEnum.KingdomActionType.Capture) {
      // The atlas is set again in each land branch, because an earlier Intercept refresh may have
      // left the hero atlas on ProfileSprite.
      m_ProfileSprite.atlas = m_LandProfileAtlas;

      m_ProfileSprite.spriteName = SNConst.GetCaptureLandProfileSpriteName();

      // For Capture, the label shows a fixed message string, not the land's name.
      m_ProfileNameLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroCaptureField);
    }
    else if(m_KingdomActionType == GLEnum.KingdomActionType.TotalExploration) {
      m_ProfileSprite.atlas = m_LandProfileAtlas;

      m_ProfileSprite.spriteName = SNConst.GetTotalExplorationLandProfileSpriteName();

      m_ProfileNameLabel.text = m_LandData.LandNameForUI;
    }
    else if(m_KingdomActionType == GLEnum.KingdomActionType.LostBase) {
      m_ProfileSprite.atlas = m_LandProfileAtlas;

      m_ProfileSprite.spriteName = SNConst.GetLandLoserProfileSpriteName();

      m_ProfileNameLabel.text = m_LandData.LandNameForUI;
    }
    else if(m_KingdomActionType == GLEnum.KingdomActionType.Intercept && m_InterceptHeroData != null) {
      // Intercept applies only with hero data; with a null hero, control falls through to the
      // generic land branch.
      UIAtlas profileAtlas = GL.Inst.LoadResMgrHeroProfileAtlas(m_InterceptHeroData.ProfileSpriteName);
      m_ProfileSprite.atlas = profileAtlas;

      // If the hero atlas lacks the hero's sprite, the sprite name falls back to "TransParent".
      m_ProfileSprite.spriteName = GL.Inst.HasAtlasSprite(profileAtlas, m_InterceptHeroData.ProfileSpriteName) ?
                                   m_InterceptHeroData.ProfileSpriteName : "TransParent";

      m_ProfileNameLabel.text = m_InterceptHeroData.Name;

      if(m_InterceptCorpsFlagID != -1) {
        m_CorpsFlagSprite.spriteName = SNConst.GetCorpFlagSpriteName(m_InterceptCorpsFlagID);
        m_CorpsFlagSpriteObj.SetActive(true);
      }
    }
    else {
      m_ProfileSprite.atlas = m_LandProfileAtlas;

      // The default land sprite is chosen from the land type, whether the land is empty and
      // whether it is in its normal state.
      m_ProfileSprite.spriteName = SNConst.GetKingdomLandProfileSpriteName(m_LandData.LandType, m_LandData.IsEmpty, m_LandData.IsNormalState);

      m_ProfileNameLabel.text = m_LandData.LandNameForUI;
    }
  }

  private void OnProfileClick() {
    // With no callback set, a click is ignored and no sound plays.
    if(m_ProfileClickCallBack != null) {
      GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
      m_ProfileClickCallBack(m_LandData);
    }
  }
}
