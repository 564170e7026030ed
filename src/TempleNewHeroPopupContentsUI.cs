/*
 * Fills and animates the contents of the new-hero popup. Start runs these steps once, in this
 * order: FindGameObjects resolves fixed child paths and loads the hero profile UI under ProfileUI;
 * InitScripts binds the OK button; SetUIData fills the labels by popup type and attaches the hero
 * profile; SetEffect plays a sound and grade-based effects. The owning popup must set the popup,
 * territory, hero and background sprite fields before Start. The owner calls DestroyEffect when it
 * hides, and OK closes the popup through the owner.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/TempleInfoPopup/TempleNewHeroPopupcontentsUI")]
public class TempleNewHeroPopupContentsUI : MonoBehaviour
{
    public TempleNewHeroPopup m_TempleNewHeroPopup;
    public TerritoryData m_TerritoryData;

    public HeroUnitData m_HeroUnitData;

    //GameObject
    private GameObject m_TitleUIObj;
    private GameObject m_HeroProfileParentObj;
    private GameObject m_HeroProfileUIObj;
    private GameObject m_LabelUIObj;
    private GameObject m_ButtonUIObj;
    private GameObject m_EffectUIObj;

    private GameObject m_TitleLabelObj;
    private GameObject m_MainLabelObj;
    private GameObject m_SubLabelObj;
    private GameObject m_OKBtnObj;
    private GameObject m_OKBtnLabelObj;

    private GameObject m_BrightSpriteObj;
    private GameObject m_StarSprite1Obj;
    private GameObject m_StarSprite2Obj;
    private GameObject m_StarSprite3Obj;
    private GameObject m_StarSprite4Obj;


    //UILabel
    private UILabel m_TitleLabel;
    private UILabel m_MainLabel;
    private UILabel m_SubLabel;
    private UILabel m_OKBtnLabel;

    //Sprite
    public UISprite m_PopupBGPlaneSprite;

    //Script
    PopupCommonHeroProfileUI m_HeroProfileUI;

    #region Start And Functions

    void Start()
    {
        FindGameObjects();
        InitScripts();

        SetUIData();
        SetEffect();
    }

    void FindGameObjects()
    {
        // Each Find here depends on the prefab hierarchy; a missing child returns null, and
        // reading .gameObject from it throws.
        m_HeroProfileParentObj = base.transform.transform.Find("ProfileUI").gameObject;
        m_HeroProfileUIObj = GL.Inst.LoadCommonHeroProfileUI(m_HeroProfileParentObj);

        m_TitleUIObj = base.transform.Find("TitleUI").gameObject;
        m_LabelUIObj = base.transform.Find("LabelUI").gameObject;
        m_ButtonUIObj = base.transform.Find("ButtonUI").gameObject;
        m_EffectUIObj = base.transform.Find("EffectUI").gameObject;

        m_OKBtnObj = m_ButtonUIObj.transform.Find("OKBtn").gameObject;

        //Text
        m_TitleLabelObj = m_TitleUIObj.transform.Find("LabelOffset/TitleLabel").gameObject;
        m_MainLabelObj = m_LabelUIObj.transform.Find("LabelOffset/MainLabel").gameObject;
        m_SubLabelObj = m_LabelUIObj.transform.Find("LabelOffset/SubLabel").gameObject;
        m_OKBtnLabelObj = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_BrightSpriteObj = m_EffectUIObj.transform.Find("ProfileBackUI/BrightSprite").gameObject;
        m_StarSprite1Obj = m_EffectUIObj.transform.Find("ProfileBackUI/StarSprite1").gameObject;
        m_StarSprite2Obj = m_EffectUIObj.transform.Find("ProfileBackUI/StarSprite2").gameObject;
        m_StarSprite3Obj = m_EffectUIObj.transform.Find("ProfileBackUI/StarSprite3").gameObject;
        m_StarSprite4Obj = m_EffectUIObj.transform.Find("ProfileBackUI/StarSprite4").gameObject;


        m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
        m_MainLabel = m_MainLabelObj.GetComponent<UILabel>();
        m_SubLabel = m_SubLabelObj.GetComponent<UILabel>();
        m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();
    }

    void InitScripts()
    {
        // The handler is passed by name as a string, so OnBtnOKClick must keep exactly this name.
        GL.Inst.InstallButtonMsg(m_OKBtnObj, this.gameObject, "OnBtnOKClick");
    }

    void SetUIData()
    {
        // Only Collect gets its own title and main message; Hire, the default, uses the popup
        // title and the generic new-hero message. The sub label and OK text are the same for both.
        if (m_TempleNewHeroPopup.m_NewHeroType == TempleNewHeroPopup.NewHeroType.Collect)
        {
            m_TitleLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NewCollectHeroTitle);
            m_MainLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NewCollectHeroMessage);
        }
        else
        {
            m_TitleLabel.text = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.NewHeroPopup);
            m_MainLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NewHeroMessage);
        }
            

        m_SubLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NewHeroTip);
        m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);

        //프로필 기본 세팅
        m_HeroProfileUIObj.SetActive(false);

        // The profile object is inactive while this component is added and filled. Its Awake and
        // OnEnable therefore run only on the reactivation below, after every field is set.
        m_HeroProfileUI = m_HeroProfileUIObj.AddComponent<PopupCommonHeroProfileUI>();
        m_HeroProfileUI.m_TerritoryData = m_TerritoryData;
        m_HeroProfileUI.m_HeroUnitData = m_HeroUnitData;
        // This requires m_TerritoryData and its UserInfoData to be non-null.
        m_HeroProfileUI.m_UserNickName = m_TerritoryData.UserInfoData.NickName;
        // A click on the profile calls the profile component's own ShowProfilePopup.
        m_HeroProfileUI.m_ProfileClickCallBack = m_HeroProfileUI.ShowProfilePopup;

        m_HeroProfileUIObj.SetActive(true);
    }
   
    void SetEffect()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_Action_NewHero);
        // Tiers by grade: 7 and up get all three effects, 5 to 6 get profile back plus background,
        // and 3 to 4 get background only. Below 3, only the sound plays. For example, grade 6
        // fails the first test, passes the second, and gets two effects.
        if (m_HeroUnitData.Grade >= 7)
        {
            //배경 효과
            DisplayBackEffect();

            //프로필 카드 효과
            DisplayProfileBackEffect();

            //반짝이 효과
            DisplayShineEffect();
        }

        else if (m_HeroUnitData.Grade >= 5)
        {
            DisplayProfileBackEffect();

            //배경 효과
            DisplayBackEffect();
        }

        else if (m_HeroUnitData.Grade >= 3)
        {
            //배경 효과
            DisplayBackEffect();
        }

    }

    void DisplayShineEffect()
    {
        // Columns as SetShineEffect reads them: x, y, uniform scale, a float passed as the fourth
        // data item, and the start delay. For example, the first row places a shine at (-270, -15,
        // 0) with scale 2 and no delay.
        object[] effectList =
        {
            new object[] { -270.0f, -15.0f, 2.0f, 0.7f, 0.0f },
            new object[] { -215.0f, 190.0f, 1.2f, 0.4f, 0.2f },
            new object[] { 375.0f, -35.0f, 1.8f, 0.5f, 0.2f },
            new object[] { 250.0f, 240.0f, 1.4f, 0.4f, 0.4f },
            new object[] { 235.0f, -150.0f, 1.3f, 0.3f, 0.4f },
            new object[] { 260.0f, -274.0f, 0.8f, 0.6f, 0.4f },
            new object[] { -330.0f, 230.0f, 1.0f, 0.4f, 0.6f },
            new object[] { -220.0f, -224.0f, 1.5f, 0.4f, 0.6f },
        };

        SetShineEffect(effectList);
    }

    void SetShineEffect(object[] effectList)
    {
        foreach (object[] setList in effectList)
        {
            object[] dataList = null;
            Vector3 pos = Vector3.zero;
            // pos starts at zero, so the row offsets become the position itself. The same end
            // scale fills both scale slots, and the rotate flag is true for every row.
            Vector3 endScale = (Vector3.one * (float)setList[2]);
            pos.x += (float)setList[0];
            pos.y += (float)setList[1];

            bool _bRotate = true;

            dataList =
                   new object[] { pos, endScale, endScale, (float)setList[3], _bRotate };
            // The row's last column becomes the delay argument, so shines appear at staggered
            // times of 0, 0.2, 0.4 and 0.6.
            GL.Inst.EffectMgr.ShowEffect(this.gameObject, GLEnum.EffectType.ShineEffect, dataList, (float)setList[4]);

        }
    }

    void DisplayBackEffect()
    {
        object[] dataList = null;

        Vector3 _velocity = Vector3.zero;

        // The effect attaches to the background sprite, so m_PopupBGPlaneSprite must be set. It
        // gets a zero vector, a uniform 2.2 end scale and 1.0 as its data.
        Vector3 _endScale = new Vector3(2.20f, 2.20f, 2.20f);

        dataList = new object[]
            {
                _velocity,  _endScale,1.0f
            };
        GL.Inst.EffectMgr.ShowEffect(this.m_PopupBGPlaneSprite.gameObject, GLEnum.EffectType.BackShineEffect, dataList, 0.0f);
    }

    void DisplayProfileBackEffect()
    {
        float _duration = 0.30f;
        float _minValue = 0.30f;
        float _maxValue = 0.80f;

        GameObject[] objs = {
                                        m_BrightSpriteObj, m_StarSprite1Obj, m_StarSprite2Obj, m_StarSprite3Obj, m_StarSprite4Obj
                                    };

        // Delays of i * 0.2 start the bright sprite and the four stars at 0, 0.2, 0.4, 0.6 and 0.8
        // seconds. Each one then ping-pongs its alpha between 0.3 and 0.8 every 0.3 seconds
        // without stopping.
        for (int i = 0; i < objs.Length; i++)
        {
            GameObject _obj = objs[i];

            TweenAlpha tweenAlpha = _obj.AddComponent<TweenAlpha>();
            tweenAlpha.from = _minValue;
            tweenAlpha.to = _maxValue;
            tweenAlpha.duration = _duration;
            tweenAlpha.delay = i * 0.2f;
            tweenAlpha.method = UITweener.Method.Linear;
            tweenAlpha.style = UITweener.Style.PingPong;
            // With ignoreTimeScale false, changing Time.timeScale slows or pauses these tweens.
            tweenAlpha.ignoreTimeScale = false;
        }

        // The effect root is switched on only here, so for grades below 5 it keeps whatever active
        // state the prefab gives it.
        m_EffectUIObj.SetActive(true);
    }

    void HideProfileBackEffect()
    {
        TweenAlpha tweenAlpha = m_EffectUIObj.AddComponent<TweenAlpha>();
        tweenAlpha.from = 1.0f;
        tweenAlpha.to = 0.0f;
        tweenAlpha.duration = 0.2f;
        tweenAlpha.method = UITweener.Method.Linear;
        tweenAlpha.ignoreTimeScale = false;
        tweenAlpha.eventReceiver = this.gameObject;

        tweenAlpha.callWhenFinished = "HideProfileBackEffectEnd";
    }

    void HideProfileBackEffectEnd()
    {
        m_EffectUIObj.SetActive(false);

        GameObject[] objs = {
                                        m_BrightSpriteObj, m_StarSprite1Obj, m_StarSprite2Obj, m_StarSprite3Obj, m_StarSprite4Obj
                                    };
        for (int i = 0; i < objs.Length; i++)
        {
            GameObject _obj = objs[i];

            if (i == 0)
                Destroy(_obj.GetComponent("TweenScale"));

            Destroy(_obj.GetComponent("TweenAlpha"));
        }

        Destroy(m_EffectUIObj.GetComponent("TweenAlpha"));
    }

    #endregion


    #region Click Functions

    void OnBtnOKClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // Closing goes through the owning popup, whose HidePopup calls DestroyEffect on this
        // component.
        m_TempleNewHeroPopup.ClosePopup();
    }

    #endregion

    public void DestroyEffect()
    {
        // Shine effects are cleared by type alone, with no owner object. The back effect is
        // cleared for the background sprite, and the null check skips that step when the sprite
        // was never assigned.
        GL.Inst.EffectMgr.DestoryEffects(GLEnum.EffectType.ShineEffect);

        if (m_PopupBGPlaneSprite != null)
            GL.Inst.EffectMgr.DestoryEffect(m_PopupBGPlaneSprite.gameObject, GLEnum.EffectType.BackShineEffect);
    }
}
